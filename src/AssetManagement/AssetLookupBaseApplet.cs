using System;
using Welririx.Core;
using Welririx.Search;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Looks up assets by the criteria bound to the asset component (text by prefix, case-insensitive);
	/// selecting a result opens the asset's InfoViewer.
	/// </summary>
	public class AssetLookupBaseApplet : SearchApplet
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

		protected override string m_MONIKER
		{
			get { return AssetMoniker; }
		}

		protected override string m_BIND
		{
			get { return m_Asset; }
		}

		protected Result SetDefaultValues(string asset)
		{
			m_Asset = asset;
			return base.SetDefaultValues();
		}

		public Result InitView(string url)
		{
			return OpenWindow(url, Width, Height);
		}

		public Result OnOpenAsset()
		{
			GridState state = (GridState)GetControlValue(VContext.SourceID);
			return CallChildApplet(InfoViewerMoniker, null, state.SelectedKey);
		}
	}
}
