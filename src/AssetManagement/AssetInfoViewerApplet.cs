/*
 * Base for an asset's InfoViewer. InitInfoViewer records the component id in applet state, and
 * InfoViewerComponent looks it up in CompList on every access. InitInfoViewer must therefore run
 * before InitialLoad, the update rule, the safety-message load or the inspection handlers. Saving
 * validates the page, then updates the component in a transaction and refreshes the grids. The
 * inspection handlers open child applets, named by subclass overrides, with the asset's key.
 */
using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// An asset's InfoViewer: its component (by the id InitInfoViewer names) loaded by key, saved with its collections.
	/// </summary>
	public class AssetInfoViewerApplet : ChildVisualApplet
	{
		protected int m_AssetCode;

		protected virtual string m_APP_CREATESERVINSP
		{
			get { return ""; }
		}

		protected virtual string m_APP_CREATECOMPINSP
		{
			get { return ""; }
		}

		protected virtual string m_APP_CREATEASSET
		{
			get { return ""; }
		}

		protected virtual string m_PAGE_INFOVIEWER
		{
			get { return ""; }
		}

		protected IBusinessComponent InfoViewerComponent
		{
			get { return (IBusinessComponent)CompList.GetByID((string)GetStateValue("InfoViewerComponentName")); }
		}

		protected Result InitInfoViewer(object key, string componentId)
		{
			// Only the id is kept, through SaveStateValue; the key argument is not stored.
			SaveStateValue("InfoViewerComponentName", componentId);
			return Result.Success;
		}

		protected Result InitialLoad(int assetKey, int assetCode)
		{
			InfoViewerComponent.KeyValue = assetKey;
			return InfoViewerComponent.LoadByKey();
		}

		// another asset of the same type has this ID
		protected bool IsDuplicateID(IBaseAsset asset)
		{
			// Builds an empty component of the same runtime type, copies the asset's values into
			// it and loads. A found row with a different AssetKey counts as a duplicate; no data,
			// or the same asset's own row, does not.
			IBaseAsset other = (IBaseAsset)NewComponent(asset.GetType().FullName);
			other.CopyFrom(asset);
			Result result = other.Load();
			return !result.IsNoDataFound && other.AssetKey != asset.AssetKey;
		}

		public virtual Result DefaultUpdateRule()
		{
			Result result = Result.Success;
			if (ValidatePageControls())
			{
				// The grids are refreshed only after a successful update. If validation fails,
				// Success is still returned, with nothing saved.
				result = UpdateInTransaction(InfoViewerComponent);
				if (result.IsSuccess)
					UpdateGridStates();
			}
			return result;
		}

		// the asset's safety messages, for the grid bound to them
		protected Result LoadSafetyMessageCollection()
		{
			Result result = Result.Success;
			// Only a null SafetyMessages reports NoDataFound; grid states are refreshed either
			// way.
			if (InfoViewerComponent.GetProperty("SafetyMessages") == null)
				result = Result.NoDataFound;
			UpdateGridStates();
			return result;
		}

		// the menu's inspections of this asset
		public Result OnCreateServiceInspection()
		{
			return CallChildApplet(m_APP_CREATESERVINSP, null, InfoViewerComponent.KeyValue);
		}

		public Result OnCreateComponentInspection()
		{
			return CallChildApplet(m_APP_CREATECOMPINSP, null, InfoViewerComponent.KeyValue);
		}

		protected ArrayList GetSelectedKeys(GridState state)
		{
			ArrayList keys = new ArrayList();
			foreach (GridState.GridRow row in state.SelectedRows)
				keys.Add(Converter.CastToInt(row.Key));
			return keys;
		}
	}
}
