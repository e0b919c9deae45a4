using System;

namespace Welririx.AssetManagement.Building
{
	/// <summary>
	/// Summary description for BuildingFloorRoomSite.
	/// </summary>
	public class BuildingFloorRoomSite : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.Label lbBuildingID;
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load handler is attached in time.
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

		/// <summary>
		/// ASP.NET fills these fields from the markup controls with the same IDs.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.EditBox ebFloor;
		protected Welririx.UI.Web.Controls.EditBox ebRoom;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
}
}
