/*
 * Configures the inspection-type applet for buildings. m_AssetType returns the fixed value 96. The
 * string overrides name the building observation, severity, inspection-type and index types, plus
 * the building applets opened for info, detail, observation, severity and component views.
 * SetDefaultValues adds four building types to CompList under short names after the base defaults.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;
	
	/// <summary>
	/// Summary description for BLDGInspectionTypeApplet.
	/// </summary>
	public class BLDGInspectionTypeApplet : Welririx.AssetManagement.AssetInspectionTypeApplet
	{
		

		/// <summary>
		/// BLDGLookupServiceInspApplet and BLDGServiceInspIndexInfoApplet return the same 96.
		/// Changing only one of them would leave the building applets returning different values.
		/// </summary>
		protected override int m_AssetType
		{
			get { return 96; }
		}

		protected override string m_MON_SERVINSPTYPEOBS
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservation"; }
		}

		protected override string m_MON_SERVINSPTYPESEV
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObSeverity"; }
		}

		protected override string m_MON_SERVINSPTYPE
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionType"; }
		}

		/// <summary>
		/// This property is spelled NDX, while BLDGCreateServiceInspApplet uses INDX, because each
		/// overrides a member of its own base class. Both return the same type name.
		/// </summary>
		protected override string m_MON_SERVINSPTYPENDX
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeIndex"; }
		}

		protected override string m_APP_SERVINSPINFO
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspTypeInfoApplet"; }
		}

		protected override string m_APP_SERVINSPTYPEINFO
		{
			get { return "Welririx.AssetManagement.Building.BLDGServInspTypeDetailApplet"; }
		}

		protected override string m_APP_SERVINSPTYPENDXINFO
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspIndexInfoApplet"; }
		}

		protected override string m_APP_SERVINSPTYPEDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceTypeDetailPageApplet"; }
		}

		protected override string m_APP_SERVINSPTYPEOBSINFO
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspTypeObsInfoApplet"; }
		}

		protected override string m_APP_SERVINSPTYPEOBSDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspTypeObsDetailApplet"; }
		}

		protected override string m_APP_SERVINSPTYPESEVINFO
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspTypeObsSevInfoApplet"; }
		}

		protected override string m_APP_SERVINSPTYPECOMPINFO
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspCompInfoApplet"; }
		}

		
		protected override Result SetDefaultValues()
		{
			// The base defaults come first and their result is returned unchanged. Three of the
			// four names added below repeat the values of m_MON_SERVINSPTYPEOBS,
			// m_MON_SERVINSPTYPESEV and m_MON_SERVINSPTYPE.
			Result result = base.SetDefaultValues();
			
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservation", "ServInspTypeObs");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObSeverity", "ServInspTypeSev");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionType", "ServiceInspType");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeComp", "ServInspTypeComp");

			return result;
		}
	}
}
