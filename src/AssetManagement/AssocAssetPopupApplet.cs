using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Search;
using Welririx.UI.Web;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Lists the assets other than the caller's; several can be checked; closes with the grid state (key: AssetKey).
	/// </summary>
	public class AssocAssetPopupApplet : SearchApplet
	{
		public override Result InitView(object assetType)
		{
			Result result = Result.Success;
			AssetCollection assets = new AssetCollection();
			result = assets.Load();
			foreach (object component in ((ComponentList)GetDelegateProperty(ParentDelegate, "CompList")).Items)
			{
				foreach (IAsset asset in assets)
				{
					if (component is IBaseAsset && asset.AssetKey == ((IBaseAsset)component).AssetKey)
						assets.Remove(asset);
				}
			}
			CompList.Add(assets, "Assets");
			result += OpenModalWindow(PagePath + "/AssetManagement/AssocAssetPopup.ascx", Width, Height, "Associated Assets");
			return result;
		}
	}
}
