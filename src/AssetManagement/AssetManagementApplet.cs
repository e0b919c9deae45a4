using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// The create-asset wizard: the create page, then the add page (Previous goes back), then the subclass's Finish.
	/// </summary>
	public class AssetManagementApplet : ChildVisualApplet
	{
		protected virtual string m_ASSET
		{
			get { return "Asset"; }
		}

		public virtual string CreatePageURL
		{
			get { return ""; }
		}

		public virtual string AddPageURL
		{
			get { return ""; }
		}

		public override Result InitView()
		{
			return OpenWindow(CreatePageURL, Width, Height);
		}

		protected virtual Result InitialLoad(int assetType)
		{
			Result result = Result.Success;
			IComponent asset = CompList.GetByID(m_ASSET) as IComponent;
			if (asset != null)
				result = asset.SetProperty("AssetType.AssetType", assetType);
			return result;
		}

		protected virtual Result DuplicateCollections(IAsset oDestAsset, IAsset oSrcAsset)
		{
			return Result.Success;
		}

		public virtual Result OnNextFromCreateAsset()
		{
			Result result = Result.Success;
			if (ValidatePageControls())
				result = SetViewPage(AddPageURL);
			return result;
		}

		public Result OnPreviousToCreateAsset()
		{
			return SetViewPage(CreatePageURL);
		}
	}

	/// <summary>
	/// The page after an asset was added: its message and ID, and a button that opens the asset's InfoViewer.
	/// </summary>
	public class AssetManagementStatusApplet : ChildVisualApplet
	{
		private string m_InfoViewer;
		private object m_InfoViewerKey;

		public Result InitView(object isReturnTo, object assetKey, object message, object id, object infoViewer, object infoViewerKey)
		{
			m_InfoViewer = (string)infoViewer;
			m_InfoViewerKey = infoViewerKey;
			SetControlValue("lbMessage", message);
			SetControlValue("lbID", id);
			return OpenWindow(PagePath + "/AssetManagement/AssetManagementStatus.aspx", Width, Height);
		}

		public Result OnOpenInfoViewer()
		{
			return CallChildApplet(m_InfoViewer, null, m_InfoViewerKey);
		}
	}
}
