/*
 * Code-behind for the room entry page. It declares fields for the room and floor IDs, the room,
 * floor and ceiling types, ceiling height, depth, width, maximum occupancy, area size and area
 * unit, and building use. It has no logic beyond setting the header title and attaching an empty
 * Load handler during Init.
 */
using System;

namespace Welririx.AssetManagement.Building
{
	#region Using
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Events;
	#endregion 

	public class BuildingRoomAdd : Welririx.UI.Web.Controls.Page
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
			base.OnInit(e);
		}
		/// <summary>
		/// The header title is "Building Floor", the same text the floor entry page uses.
		/// </summary>
		private void InitializeComponent()
		{
			this.HeaderTitle = "Building Floor";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		// UI Controls
		protected Welririx.UI.Web.Controls.Grid gAssocAssets;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
		protected Welririx.UI.Web.Controls.EditBox ebBuildingUse;
		protected Welririx.UI.Web.Controls.EditBox ebConstType;
		protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;
		protected Welririx.UI.Web.Controls.EditBox ebRoomID;
		protected Welririx.UI.Web.Controls.GroupBox gbRoom;
		/// <summary>
		/// ebFloorID holds the floor a room belongs to, next to ebRoomID.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebFloorID;
		protected Welririx.UI.Web.Controls.EditBox ebRoomType;
		protected Welririx.UI.Web.Controls.EditBox ebFloorType;
		protected Welririx.UI.Web.Controls.EditBox ebCeilingType;
		protected Welririx.UI.Web.Controls.EditBox ebCeilingHt;
		protected Welririx.UI.Web.Controls.EditBox ebRoomDepth;
		protected Welririx.UI.Web.Controls.EditBox ebRoomWidth;
		protected Welririx.UI.Web.Controls.EditBox ebMaxOcc;
		protected Welririx.UI.Web.Controls.EditBox ebAreaSize;
		protected Welririx.UI.Web.Controls.EditBox ebAreaUOM;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
	}
}
