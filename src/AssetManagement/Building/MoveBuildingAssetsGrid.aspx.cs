/*
 * Code-behind for the grid form of the Move Assets page, with the same controls as
 * MoveBuildingAssets. Its only behaviour is setting the header title on load.
 */
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.Building
{
	public class MoveBuildingAssetsGrid : Page
	{
		protected Welririx.UI.Web.Controls.Label lbBuildingID;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.EditBox ebFloor;
		protected Welririx.UI.Web.Controls.EditBox ebRoom;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;

		#region Page Setup

		private void Page_Load(object sender, System.EventArgs e)
		{
			HeaderTitle = "Move Assets";
		}

		override protected void OnInit(System.EventArgs e)
		{
			// Page_Load is wired before the base init, so the title is set when the page loads.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
	}

}
