/*
 * Configures the create-service-inspection applet for buildings. Every override returns a
 * constant: a page path built from the inherited PagePath, the bare page name, an asset name and
 * type label, an access-group path, and the fully qualified names of building inspection types and
 * of the building applets this one opens. SetDefaultValues adds five building types to CompList
 * under short names, on top of the base defaults. Changing any string here changes which type or
 * page the base applet works with, so each one must match an existing class or file.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.AssetManagement;

	/// <summary>
	///		Summary description for BLDGCreateServiceInspApplet.
	/// </summary>
	public class BLDGCreateServiceInspApplet : Welririx.AssetManagement.AssetCreateServiceInspApplet
	{
		
		/// <summary>
		/// Joins the inherited PagePath to the Building folder. For example, a PagePath of "/x"
		/// gives "/x/Building/BLDGCreateServiceInspection.aspx". The next override returns the same
		/// name on its own, so the two must stay in step.
		/// </summary>
		protected override string m_PAGE_CREATESERVINSP
		{
			get { return PagePath + "/Building/BLDGCreateServiceInspection.aspx"; }
		}

		protected override string m_PAGE_CREATESERVINSPNAME
		{
			get { return "BLDGCreateServiceInspection.aspx"; }
		}

		protected override string m_ASSETNAME
		{
			get { return "Building"; }
		}

		protected override string m_ASSETTYPE
		{
			get { return "buildingasset"; }
		}

		/// <summary>
		/// Ends in a slash. BLDGUpdateServiceInspApplet returns the same path string.
		/// </summary>
		protected override string m_InspTypeAccessGroupPath
		{
			get { return "Asset Management/Building/Building/Inspections/"; }
		}

		protected override string m_MON_SERVINSPTYPE
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionType"; }
		}

		protected override string m_MON_SERVINSPTYPEDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeDetail"; }
		}

		protected override string m_MON_SERVINSP
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspection"; }
		}

		protected override string m_MON_INDXHIST
		{
			get { return "Welririx.AssetManagement.Building.BLDGIndexHistory"; }
		}

		protected override string m_MON_SERVINSPTYPEINDX
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeIndex"; }
		}

		protected override string m_MON_SERVINSPTYPEOBS
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservation"; }
		}

		protected override string m_MON_SERVINSPTYPESEV
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObSeverity"; }
		}

		protected override string m_MON_SERVINSPOBS
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionObservation"; }
		}

		protected override string m_MON_SAMPLEUNIT
		{
			get { return "Welririx.AssetManagement.Building.BLDGInspectionSampleUnit"; }
		}

		protected override string m_APP_INFOVIEWER
		{
			get { return "Welririx.AssetManagement.Building.BLDGUpdateServiceInspApplet"; }
		}

		protected override string m_APP_INFOBUTTON
		{
			get { return "Welririx.AssetManagement.Building.BLDGOpenInstructionApplet"; }
		}

		protected override string m_APP_SEVERSEARCH
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceObsSeveritySearchApplet"; }
		}//end m_APP_SEVERSEARCH

		protected override string m_APP_OBSSEARCH
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceObsSearchApplet"; }
		}//end m_APP_OBSSEARCH

		protected override string m_APP_COMPTYPESEARCH
		{
			get { return "Welririx.AssetManagement.Building.BLDGCompTypeSearchApplet"; }
		}//end m_APP_COMPTYPESEARCH

		protected override Result SetDefaultValues()
		{
			// The base defaults are set first, and their result is returned unchanged. The five
			// entries below are added whatever that result holds.
			Result result = base.SetDefaultValues();

			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspection", "ServiceInsp");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGIndexHistoryCollection", "IndexHistories");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionType", "ServiceInspType");
			// The observation collection and the single observation type are both registered, each
			// under its own short name.
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionObservationCollection", "ServiceInspObservations");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionObservation", "ServiceInspObservation");

			return result;
		}
	}
}
