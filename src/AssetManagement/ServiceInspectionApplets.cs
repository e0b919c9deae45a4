/*
 * Web applets for service inspections: creating one with its observations, adding observations to
 * an existing one, editing it in tabs, showing a type's instructions, and looking inspections up.
 * The create applets keep the inspection in CompList under "ServiceInsp" and read its type key
 * from there. Searches save the control that raised them in state, so that OnSearchClose can write
 * the picked key back to the right component property or box. An observation is added only after
 * its code, and its severity code if one is given, load as records of the inspection's type.
 * Saving a new inspection inserts it, its saved collections and one index history row per index of
 * its type in one transaction.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Search;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// Adds an observation to an inspection (CompList "ServiceInsp"): the type's observation and its severity by code,
	/// typed or picked through the search popups, the component type and comments.
	/// </summary>
	public class AssetCreateServiceInspObsApplet : Welririx.UI.Web.ChildVisualApplet
	{
		/// <summary>
		/// Type and applet names that derived classes supply; they are passed on to CompList,
		/// NewComponent and CallChildApplet.
		/// </summary>
		protected virtual string m_APP_SEVERSEARCH { get { return ""; } }
		protected virtual string m_APP_OBSSEARCH { get { return ""; } }
		protected virtual string m_APP_COMPTYPESEARCH { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPEOBS { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPESEV { get { return ""; } }
		protected virtual string m_MON_SERVINSP { get { return ""; } }
		protected virtual string m_MON_SAMPLEUNIT { get { return ""; } }

		/// <summary>
		/// The component registered under "ServiceInsp" in SetDefaultValues; every other member
		/// reads the inspection through this property.
		/// </summary>
		protected IBusinessComponent Inspection
		{
			get { return (IBusinessComponent)CompList.GetByID("ServiceInsp"); }
		}

		protected int InspectionTypeKey
		{
			// Reads the key through the inspection's InspectionType reference, so it is only
			// meaningful once that reference holds a key.
			get { return Converter.CastToInt(Inspection.GetProperty("InspectionType.InspectionType")); }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			// The base defaults run first, then a new inspection component is registered under the
			// ID that Inspection reads.
			CompList.Add(m_MON_SERVINSP, "ServiceInsp");
			return result;
		}

		public override Result InitView(object inspectionKey)
		{
			// The modal window opens even when the load finds no row, and its result is added to
			// the load's result.
			Inspection.KeyValue = Converter.CastToInt(inspectionKey);
			Result result = Inspection.LoadByKey();
			result += OpenModalWindow(PagePath + "/AssetManagement/CreateInspObservation.ascx", Width, Height, "Add Observation");
			return result;
		}

		// what the searches and the observation need first
		protected virtual bool Prepare()
		{
			return true;
		}

		public Result OnObsSearch()
		{
			// The ternary calls Prepare before it reads InspectionTypeKey; in the create applet,
			// Prepare is what sets the inspection's type. When Prepare refuses, no search opens
			// and Success is returned, so only the validation message shows.
			return Prepare() ? Search(m_APP_OBSSEARCH, InspectionTypeKey) : Result.Success;
		}

		public Result OnSevSearch()
		{
			// The observation box's current text is passed as a third argument after the type key.
			return Prepare() ? Search(m_APP_SEVERSEARCH, InspectionTypeKey, GetControlValue("ebObservation")) : Result.Success;
		}

		// the type's component types; for the inspection's own component, the asset's
		public Result OnCompTypeSearch()
		{
			// The second argument is the asset key; when the search comes from "ebInspComponent",
			// 1 is passed where the type key would go.
			return Prepare() ? Search(m_APP_COMPTYPESEARCH, Inspection.GetProperty("Asset.AssetKey"), VContext.SourceID == "ebInspComponent" ? 1 : InspectionTypeKey) : Result.Success;
		}

		private Result Search(string applet, params object[] args)
		{
			// OnSearchClose reads this back to find which box the pick belongs to.
			SaveStateValue("SearchSource", VContext.SourceID);
			return CallChildApplet(applet, new EventDelegate(OnSearchClose), args);
		}

		// the code picked goes into the box the search was for
		public Result OnSearchClose(params object[] keys)
		{
			string source = (string)GetStateValue("SearchSource");
			// "ebInspComponent" writes ServiceInsp.ComponentType, and "ebComponentType" writes
			// ServiceInspObservation.ComponentType. Any other source, such as "ebObservation" or
			// "ebSeverity", has no binding, so the key goes straight into that control.
			string bind = source == "ebInspComponent" ? "ServiceInsp.ComponentType" : source == "ebComponentType" ? "ServiceInspObservation.ComponentType" : null;
			// If the search closes with no arguments, or the first one is not a GridState, nothing
			// changes and Success is still returned.
			if (keys.Length > 0 && keys[0] is GridState)
			{
				object code = ((GridState)keys[0]).SelectedKey;
				if (bind != null)
					SetComponentProperty(bind, code);
				else
					SetControlValue(source, code);
			}
			return Result.Success;
		}

		// the observation entered joins the inspection's observations when its codes are the type's
		protected bool AddObservation()
		{
			bool valid = true;
			// Both codes are trimmed; a blank severity skips the severity check entirely.
			string observationCode = Converter.CastToString(GetControlValue("ebObservation")).Trim(), severityCode = Converter.CastToString(GetControlValue("ebSeverity")).Trim();
			IBusinessComponent observation = (IBusinessComponent)NewComponent(m_MON_SERVINSPTYPEOBS);
			observation.SetProperty("InspectionType", InspectionTypeKey);
			observation.SetProperty("ObservationCode", observationCode);
			// Created before the checks because its KeyValue is written to the entered observation
			// even when no severity code was given.
			IBusinessComponent severity = (IBusinessComponent)NewComponent(m_MON_SERVINSPTYPESEV);
			// Load matches on the values just set through the natural key; no row means the code
			// is not one of this type's observations.
			if (observation.Load().IsNoDataFound)
			{
				SetValidationMessage("ebObservation", "Not an observation of this inspection type.");
				valid = false;
			}
			else if (severityCode != "")
			{
				severity.SetProperty("ObservationDefinitionKey", observation.KeyValue);
				severity.SetProperty("SeverityCode", severityCode);
				if (severity.Load().IsNoDataFound)
				{
					SetValidationMessage("ebSeverity", "Not a severity of this observation.");
					valid = false;
				}
			}
			if (valid)
			{
				// If any check failed, nothing below runs, and the boxes keep their text next to
				// the validation messages.
				IBusinessComponent entered = (IBusinessComponent)CompList.GetByID("ServiceInspObservation");
				entered.SetProperty("TypeObservation", observation.KeyValue);
				entered.SetProperty("Severity", severity.KeyValue);
				((ComponentCollection)Inspection.GetProperty("Observations")).Add(entered);
				// A fresh component of the same type replaces the one just added to the
				// collection, so the next observation entered does not change the object already
				// in it.
				CompList.Add(NewComponent(entered.GetType().FullName), "ServiceInspObservation");
				SetControlValue("ebObservation", "");
				SetControlValue("ebSeverity", "");
				// Refreshes the grids so the new row shows.
				UpdateGridStates();
			}
			return valid;
		}

		public Result OnSaveObservation()
		{
			Result result = Result.Success;
			if (AddObservation())
			{
				// Only the Observations collection is written, not the inspection row. The modal
				// closes only when that write succeeds; otherwise its result is returned.
				result = ((IComponent)Inspection.GetProperty("Observations")).Update();
				if (result.IsSuccess)
					result = CloseModalView();
			}
			return result;
		}
	}

	/// <summary>
	/// Creates a service inspection of an asset: the type by code, the fields, sample units and observations;
	/// Save adds it with an index history row per index of its type and opens it in m_APP_INFOVIEWER.
	/// </summary>
	public class AssetCreateServiceInspApplet : AssetCreateServiceInspObsApplet
	{
		/// <summary>
		/// Names that derived classes supply, as in the base applet.
		/// </summary>
		protected virtual string m_PAGE_CREATESERVINSP { get { return ""; } }
		protected virtual string m_PAGE_CREATESERVINSPNAME { get { return ""; } }
		protected virtual string m_ASSETNAME { get { return ""; } }
		protected virtual string m_ASSETTYPE { get { return ""; } }
		protected virtual string m_InspTypeAccessGroupPath { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPE { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPEDETAIL { get { return ""; } }
		protected virtual string m_MON_INDXHIST { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPEINDX { get { return ""; } }
		protected virtual string m_MON_SERVINSPOBS { get { return ""; } }
		protected virtual string m_APP_INFOVIEWER { get { return ""; } }
		protected virtual string m_APP_INFOBUTTON { get { return ""; } }

		/// <summary>
		/// Only the asset is set, with no load by key, because the inspection does not exist yet.
		/// </summary>
		public override Result InitView(object assetKey)
		{
			Inspection.SetProperty("Asset", assetKey);
			return OpenWindow(m_PAGE_CREATESERVINSP, Width, Height);
		}

		// the type whose code is in the type box; an unknown code is refused
		protected override bool Prepare()
		{
			// The component registered as "ServiceInspType" is looked up by the code typed in the
			// type box.
			IBusinessComponent type = (IBusinessComponent)CompList.GetByID("ServiceInspType");
			type.SetProperty("Code", Converter.CastToString(GetControlValue("inspTypeEditBox")).Trim());
			// A match copies the type's key onto the inspection, which is where InspectionTypeKey
			// reads it.
			bool found = !type.Load().IsNoDataFound;
			if (found)
				Inspection.SetProperty("InspectionType", type.KeyValue);
			else
				SetValidationMessage("inspTypeEditBox", "Unknown inspection type.");
			return found;
		}

		protected virtual bool ValidateInspection()
		{
			return true;
		}

		public Result OnAddObservation()
		{
			// The type must resolve before AddObservation can check codes against it. Success is
			// returned either way, and any failure shows only as validation messages.
			if (Prepare())
				AddObservation();
			return Result.Success;
		}

		public Result OnInstructions()
		{
			// The instructions applet receives the resolved type key.
			return Prepare() ? CallChildApplet(m_APP_INFOBUTTON, null, InspectionTypeKey) : Result.Success;
		}

		public Result OnSaveInspection()
		{
			Result result = Result.Success;
			// Short-circuit order: page validation, then the type code, then the
			// ValidateInspection hook; a later check does not run when an earlier one fails.
			if (ValidatePageControls() && Prepare() && ValidateInspection())
			{
				// With this flag set, Add also saves the inspection's owned collections marked
				// Saved, using the key of the new row.
				Inspection.ProcessCollectionsRecursively = true;
				result = Inspection.BeginTransaction("AddInspection");
				result += Inspection.Add();
				// The true argument makes Type.GetType throw when the type name does not resolve.
				// The collection loads the indexes whose InspectionType matches.
				ComponentCollection indexes = new ComponentCollection(Type.GetType(m_MON_SERVINSPTYPEINDX, true));
				indexes.SetProperty("InspectionType", InspectionTypeKey);
				indexes.Load();
				foreach (IBusinessComponent index in indexes)
				{
					IBusinessComponent history = (IBusinessComponent)NewComponent(m_MON_INDXHIST);
					// Inspection.KeyValue holds the new key, because Add set it from the insert.
					history.SetProperty("Inspection", Inspection.KeyValue);
					history.SetProperty("Index", index.KeyValue);
					result += history.Add();
				}
				// A failure in the begin, the inspection add or any history add rolls all of them
				// back. On success the commit comes first, and then the new inspection opens in
				// the viewer.
				if (result.IsSuccess)
				{
					Inspection.CommitTransaction("AddInspection");
					result = CallChildApplet(m_APP_INFOVIEWER, null, Inspection.KeyValue);
				}
				else
					Inspection.RollBackTransaction("AddInspection");
			}
			return result;
		}
	}

	/// <summary>
	/// An inspection in PageUrl with its tabs (Information first), Save, add observation, instructions.
	/// </summary>
	public class AssetUpdateServiceInspApplet : AssetInspectionInfoApplet
	{
		protected virtual string PageUrl { get { return ""; } }
		protected virtual string m_PAGE_UPDATESERVINSPNAME { get { return ""; } }
		protected virtual string m_InspTypeAccessGroupPath { get { return ""; } }
		protected virtual string m_MON_INDXHIST { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPEINDX { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPEDETAIL { get { return ""; } }
		protected virtual string m_APP_CREATEOBS { get { return ""; } }
		protected virtual string m_APP_INFOBUTTON { get { return ""; } }
		/// <summary>
		/// AssetInspectionInfoApplet loads the records named here; the InitView below reads them as
		/// the inspection.
		/// </summary>
		protected override string m_RECORDS { get { return "ServiceInsp"; } }
		/// <summary>
		/// Cuts PagePath's length off the front of PageUrl. For example, PagePath "/app" and
		/// PageUrl "/app/AssetManagement/X.ascx" give "/AssetManagement/X.ascx", so PageUrl has to
		/// start with PagePath.
		/// </summary>
		protected override string m_VIEW { get { return PageUrl.Substring(PagePath.Length); } }

		private IBusinessComponent InspectionType
		{
			get { return (IBusinessComponent)CompList.GetByID("ServiceInspType"); }
		}

		public override Result InitView(object inspectionKey)
		{
			Result result = base.InitView(inspectionKey);
			// After the base applet loads the inspection, its type's key is copied into
			// "ServiceInspType" and loaded, so OnInstructions can use it.
			InspectionType.KeyValue = Converter.CastToInt(((IBusinessComponent)Records).GetProperty("InspectionType.InspectionType"));
			result += InspectionType.LoadByKey();
			return result;
		}

		protected override Result InitialLoad()
		{
			// The Information tab's control path comes from the page path, so "X.ascx" becomes
			// "X_Info.ascx".
			return FillTab("tpInspViewer", "tpInfo", PageUrl.Replace(".ascx", "_Info.ascx"));
		}

		protected Result RefreshResourceUsageGrid()
		{
			UpdateGridStates();
			return Result.Success;
		}

		public Result OnSaveInspection()
		{
			Result result = SaveRecords();
			// The grids refresh whether or not the save succeeded.
			UpdateGridStates();
			return result;
		}

		public Result OnAddObservation()
		{
			// The create-observation applet gets the inspection key; its InitView loads the
			// inspection by that key.
			return CallChildApplet(m_APP_CREATEOBS, null, ((IBusinessComponent)Records).KeyValue);
		}

		public Result OnInstructions()
		{
			return CallChildApplet(m_APP_INFOBUTTON, null, InspectionType.KeyValue);
		}
	}

	/// <summary>
	/// Shows the instructions page for a record registered under "InspType" as a component of
	/// m_MON_SERVINSP.
	/// </summary>
	public class AssetOpenInstructionApplet : AssetInspectionInfoApplet
	{
		protected virtual string m_MON_SERVINSP { get { return ""; } }
		protected override string m_RECORDS { get { return "InspType"; } }
		protected override string m_VIEW { get { return "/AssetManagement/Instructions.ascx"; } }

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add(m_MON_SERVINSP, "InspType");
			return result;
		}
	}

	/// <summary>
	/// Looks up the service inspections of m_AssetType: by number, type code, asset ID (prefix), scheduled and
	/// completed date ranges; opens one in the update applet, deletes one.
	/// </summary>
	public class LookupServiceInspApplet : SearchApplet
	{
		/// <summary>
		/// The asset type that every match must have.
		/// </summary>
		protected virtual int m_AssetType { get { return 0; } }
		protected virtual string PageUrl { get { return ""; } }

		protected virtual Result DeleteInspection(int inspKey)
		{
			return Result.Success;
		}

		// the module's applet or component of that name, beside this applet
		private string Moniker(string name)
		{
			// Works from the runtime type's full name, so "N.LookupServiceInspApplet" with
			// "ServiceInspection" becomes "N.ServiceInspection".
			return GetType().FullName.Replace("LookupServiceInspApplet", name);
		}

		public override Result InitView()
		{
			return OpenWindow(PageUrl, Width, Height);
		}

		public override Result PerformSearch()
		{
			Result result = Result.Success;
			if (ValidatePageControls())
				result = ShowResults(new ComponentCollection(Type.GetType(Moniker("ServiceInspection"), true)), Matches);
			return result;
		}

		private string Criterion(string id)
		{
			return Converter.CastToString(GetControlValue(id)).Trim();
		}

		/// <summary>
		/// All criteria are joined with AND, and a blank criterion always passes. The number is
		/// compared as text, so "42" matches key 42 but "042" does not. The type code must match
		/// exactly, ignoring case. The asset ID only has to start with the text entered, and an
		/// empty prefix matches every asset.
		/// </summary>
		private bool Matches(object inspection)
		{
			string number = Criterion("ebInspNum"), type = Criterion("inspTypeEditBox");
			return Converter.CastToInt(Component.ReadPath(inspection, "InspectionType.AssetType")) == m_AssetType
				&& (number == "" || Converter.CastToString(((IBusinessComponent)inspection).KeyValue) == number)
				&& (type == "" || string.Equals(Converter.CastToString(Component.ReadPath(inspection, "InspectionType.Code")), type, StringComparison.OrdinalIgnoreCase))
				&& Converter.CastToString(Component.ReadPath(inspection, "Asset.ID")).StartsWith(Criterion("ebAssetID"), StringComparison.OrdinalIgnoreCase)
				&& InRange((DateTime)Component.ReadPath(inspection, "ScheduleDate"), "srSchedDate")
				&& InRange((DateTime)Component.ReadPath(inspection, "CompletedDate"), "srCompDate");
		}

		private bool InRange(DateTime date, string range)
		{
			string from = Criterion(range + "From"), to = Criterion(range + "To");
			// A range with both bounds blank always passes. Otherwise a date equal to
			// DateTime.MinValue fails, and each bound that is given is inclusive: with only From
			// set, any date on or after it passes.
			return from + to == "" || date != DateTime.MinValue && (from == "" || date >= (DateTime)Converter.ChangeType(from, typeof(DateTime))) && (to == "" || date <= (DateTime)Converter.ChangeType(to, typeof(DateTime)));
		}

		public Result OnOpenInspection()
		{
			// Opens the selected row of the grid that raised the event in the update applet found
			// beside this one.
			return CallChildApplet(Moniker("UpdateServiceInspApplet"), null, ((GridState)GetControlValue(VContext.SourceID)).SelectedKey);
		}

		public Result OnDeleteInspection()
		{
			// Only the first deleted key is passed on, and the search runs again afterwards so the
			// grid reflects the deletion.
			Result result = DeleteInspection(Converter.CastToInt(((GridState)GetControlValue(VContext.SourceID)).DeletedKeys[0]));
			result += PerformSearch();
			return result;
		}
	}
}
