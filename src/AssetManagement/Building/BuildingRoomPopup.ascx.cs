using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.Building {


	/// <summary>
	/// Fields here are filled by the ASP.NET parser from markup controls with the same ID; renaming
	/// one without its tag leaves it null.
	/// </summary>
	public class BuildingRoomPopup : System.Web.UI.UserControl {
		protected Welririx.UI.Web.Controls.SearchGridLayout AssetPopup;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.GridColumn gcFloorID;
		protected Welririx.UI.Web.Controls.GridColumn gcFloorKey;
		protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
		protected Welririx.UI.Web.Controls.GridColumn gcRoomID;
		protected Welririx.UI.Web.Controls.Grid gAssetPopup;

		/// <summary>
		/// Still subscribed to Load in InitializeComponent, so delete both together.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) {}
		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e) {
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}		
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.Load += new System.EventHandler(this.Page_Load);
		}


		#endregion
	}
}
