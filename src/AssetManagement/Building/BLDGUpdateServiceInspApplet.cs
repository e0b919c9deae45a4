/*
 * Configures the update-service-inspection applet for buildings and supplies its tab handlers. The
 * overrides give the control path and bare name, the access-group path, and building type and
 * applet names. SetDefaultValues adds three building types to CompList. Each SwapRule_ method
 * loads one tab's Building control into the tab whose id arrives as keys[0], passing
 * VContext.SourceID and a path built from PagePath. Only the usage tab does more: it refreshes its
 * grid after a successful load.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.AssetManagement;
	
	/// <summary>
	///		Summary description for BLDGUpdateServiceInspApplet.
	/// </summary>
	public class BLDGUpdateServiceInspApplet : Welririx.AssetManagement.AssetUpdateServiceInspApplet
	{
		

		/// <summary>
		/// This property and m_PAGE_UPDATESERVINSPNAME name the same control, once with PagePath
		/// and the folder, once bare.
		/// </summary>
		protected override string PageUrl
		{
			get { return PagePath + "/Building/BLDGUpdateServiceInsp.ascx";}
		}

		protected override string m_PAGE_UPDATESERVINSPNAME
		{
			get{return "BLDGUpdateServiceInsp.ascx";}
		}

		protected override string m_InspTypeAccessGroupPath
		{
			get { return "Asset Management/Building/Building/Inspections/"; }
		}

		protected override string m_MON_INDXHIST
		{
			get { return "Welririx.AssetManagement.Building.BLDGIndexHistory"; }
		}

		protected override string m_MON_SERVINSPTYPEINDX
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeIndex"; }
		}

		protected override string m_MON_SERVINSPTYPEDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeDetail"; }
		}

		protected override string m_APP_CREATEOBS
		{
			get { return "Welririx.AssetManagement.Building.BLDGCreateServiceInspObsApplet"; }
		}

		protected override string m_APP_INFOBUTTON
		{
			get { return "Welririx.AssetManagement.Building.BLDGOpenInstructionApplet"; }
		}


		protected override Result SetDefaultValues()
		{
			// The base defaults are set first, and their result is returned unchanged even though
			// the three entries are always added.
			Result result = base.SetDefaultValues();

			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspection", "ServiceInsp");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGIndexHistoryCollection", "IndexHistories");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionType", "ServiceInspType");

			return result;
		}
		
		//For information tab, load page under Building path
		public Result SwapRule_Information(params object[] keys)
		{
			// This Success value is overwritten by FillTab's result. As in every SwapRule_ method,
			// keys must start with a string: an empty array throws IndexOutOfRangeException and a
			// non-string throws InvalidCastException.
			Result result = Result.Success;

			result = base.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/Building/BLDGUpdateServiceInsp_Info.ascx");
				
			return result;
		}//end SwapRule_Information

		//For safety tab, load page under Building path
		public Result SwapRule_Safety(params object[] keys)
		{
			Result result = Result.Success;

			result = base.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/Building/BLDGUpdateServiceInsp_Safety.ascx");
				
			return result;
		}


		public Result SwapRule_Attachments(params object[] keys)
		{
			Result result = Result.Success;

			result = base.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/Building/BLDGUpdateServiceInsp_Attach.ascx");
				
			return result;
		}//end SwapRule_Attachments


		public Result SwapRule_Comments(params object[] keys)
		{
			Result result = Result.Success;

			result = base.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/Building/BLDGUpdateServiceInsp_Comments.ascx");
				
			return result;
		}//end SwapRule_Comments

		//For resource usage tab, load page under Building path
		public Result SwapRule_Usage(params object[] keys)
		{
			Result result = Result.Success;

			result = base.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/Building/BLDGUpdateServiceInsp_Usage.ascx");
			// The grid is refreshed only after the tab control has loaded, and the refresh result
			// is merged in with +=. If FillTab fails, its result is returned without any refresh.
			if (result.IsSuccess)
			{
				result += RefreshResourceUsageGrid();
			}
			return result;
		}//end SwapRule_Usage

		//For schedules tab, load page under Building path
		public Result SwapRule_Schedules(params object[] keys)
		{
			Result result = Result.Success;

			result = base.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/Building/BLDGUpdateServiceInsp_Schedules.ascx");
				
			return result;
		}//end SwapRule_Schedules
	}
}
