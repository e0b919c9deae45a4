/*
 * Specializes the shared asset lookup applet for buildings: it passes the base its asset kind,
 * moniker and view control path, and switches the search tab pane to its List tab before each
 * search runs.
 */
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.Building
{
	public class LookupBuildingAsset : Welririx.AssetManagement.AssetLookupBaseApplet
	{
		public const string m_ASSET = "Building";
		protected override string AssetMoniker
		{
			get
			{
				return "Welririx.AssetManagement.Building.Building";
			}
		}

		protected override Result SetDefaultValues()
		{
			return base.SetDefaultValues(m_ASSET);
		}

		public override Result PerformSearch()
		{
			// The tab switch is queued on the page before the base search executes.
			Page.AddCommand(new CmdSetCurrentTab("_ctl0_gdSearchTabPane","List"));
			return base.PerformSearch ();
		}
		public override Result InitView()
		{
			return base.InitView(base.PagePath+"/Building/BuildingAssetLookup.ascx");
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad ();
			return result;
		}
	}
}
