using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Looks up assets by the criteria bound to the asset component: text by prefix, case-insensitive.
	/// The results (CompList "SearchResults") fill the result grid; selecting a row opens the asset's InfoViewer.
	/// </summary>
	public class AssetLookupBaseApplet : ChildVisualApplet
	{
		private string m_Asset;

		protected virtual string AssetMoniker
		{
			get { return "Welririx.AssetManagement.Asset"; }
		}

		protected virtual string InfoViewerMoniker
		{
			get { return AssetMoniker + "AssetInfoViewerApplet"; }
		}

		protected Result SetDefaultValues(string asset)
		{
			Result result = base.SetDefaultValues();
			m_Asset = asset;
			CompList.Add(AssetMoniker, asset);
			return result;
		}

		public Result InitView(string url)
		{
			return OpenWindow(url, Width, Height);
		}

		public virtual Result PerformSearch()
		{
			Result result = Result.Success;
			ComponentCollection results = ComponentCollection.Like((Component)CompList.GetByID(m_Asset));
			result = results.Load();
			CompList.Add(results, "SearchResults");
			UpdateGridStates();
			if (result.IsNoDataFound)
				OpenMessageBox("No records found.");
			return result;
		}

		public Result OnOpenAsset()
		{
			GridState state = (GridState)GetControlValue(VContext.SourceID);
			return CallChildApplet(InfoViewerMoniker, null, state.SelectedKey);
		}
	}
}
