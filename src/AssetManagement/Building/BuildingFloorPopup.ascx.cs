using System;

namespace Welririx.AssetManagement.Building 
{
	/// <summary>
	/// Summary description for BuildingFloorPopup.
	/// </summary>
	public class BuildingFloorPopup : System.Web.UI.UserControl
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// The Load handler is wired here, before base.OnInit, so Page_Load is attached before
		/// Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		protected Welririx.UI.Web.Controls.SearchGridLayout AssetPopup;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		/// <summary>
		/// gcFloorID matches the column name the floor popup applet adds to its data table.
		/// </summary>
		protected Welririx.UI.Web.Controls.GridColumn gcFloorID;
		protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected Welririx.UI.Web.Controls.Grid gAssetPopup;
	}
}
