/*
 * Code-behind for a building lookup user control. It declares protected fields for the search
 * controls, which ASP.NET binds to markup controls with the same IDs: edit boxes, a status
 * drop-down, a search range, a search grid with two columns, a navigation bar and a map
 * coordinator control. The control has no logic of its own, and its Load handler does nothing.
 */
using System;

namespace Welririx.AssetManagement.Building 
{
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;

	public abstract class BuildingAssetLookup : System.Web.UI.UserControl
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent attaches the empty Load handler during Init, before the Load
			// event it listens for is raised.
			base.OnInit(e);
		}
		private void InitializeComponent()
		{   
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		// Ui Controls
		protected Welririx.UI.Web.Controls.EditBox EBServiceStatus;
		/// <summary>
		/// These fields stay null unless the markup declares a control with a matching ID.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox EBMapNo;
		protected Welririx.UI.Web.Controls.EditBox EBLocation;
		protected Welririx.UI.Web.Controls.EditBox EBDistrict;
		protected Welririx.UI.Web.Controls.SearchRange SearchRange1;
		protected Welririx.UI.Web.Controls.Label Label1;
		protected Welririx.UI.Web.Controls.EditBox EBSubArea;
		protected Welririx.UI.Web.Controls.EditBox EBArea;
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
		protected Welririx.UI.Web.Controls.UserControlContainer UserControlContainer2;
		protected Welririx.UI.Web.Controls.Label lblAddress;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn2;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
		protected Welririx.UI.Web.Controls.EditBox EBBuildingID;
		protected Welririx.UI.Web.Controls.EditBox EBBuildingType;
		protected Welririx.UI.Web.Controls.GroupBox GBBuildingLookup;
		protected Welririx.UI.Web.Controls.GridMapCoordinatorControl GridMapCoordinatorControl1;
		protected Welririx.UI.Web.Controls.DropDownBox ddbStatus;
		/// <summary>
		/// gdSearch is the result grid that the search layout, navigation bar and map coordinator
		/// work with.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gdSearch;
	}
}
