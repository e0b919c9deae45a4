/*
 * Web applets that maintain inspection types and their parts. AssetInspectionTypeApplet is the
 * hub: it lists the types of one asset type and tracks a selected type and observation in CompList
 * entries. It opens child applets named by its virtual properties and reloads everything when a
 * child closes. The AssetInspectionInfoApplet family shares one flow: InitView filters a
 * collection or keys a single component, loads it and opens a modal view; grid deletes remove
 * items in memory, and OnSave writes in a transaction. The remaining applets pick or create
 * inspection details, search observations, severities and component types, and close with the
 * chosen key.
 */
using System;
using System.Collections;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Search;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.AssetManagement
{
	/// <summary>
	/// The inspection module's record applets: the records (CompList m_RECORDS: a collection filtered by the key it is
	/// opened with, or one component loaded by that key) shown in m_VIEW, grid rows deleted, Save.
	/// </summary>
	public class AssetInspectionInfoApplet : ChildVisualApplet
	{
		/// <summary>
		/// The key InitView was opened with, kept for later handlers such as OnAddLink that pass it
		/// on.
		/// </summary>
		protected object m_Key;

		protected virtual string m_RECORDS
		{
			get { return ""; }
		}

		protected virtual string m_FILTER
		{
			get { return "InspectionType"; }
		}

		protected virtual string m_VIEW
		{
			get { return ""; }
		}

		protected IComponent Records
		{
			get { return (IComponent)CompList.GetByID(m_RECORDS); }
		}

		public override Result InitView(object key)
		{
			Result result = Result.Success;
			m_Key = key;
			// A collection is filtered by setting its m_FILTER property to the key (InspectionType
			// unless overridden, AssetType for the types list). A single component takes the key
			// cast to int instead. Both then load through LoadByKey.
			if (Records is ComponentCollection)
				Records.SetProperty(m_FILTER, key);
			else
				((IBusinessComponent)Records).KeyValue = Converter.CastToInt(key);
			result = Records.LoadByKey();
			// Results are combined with +=, so the window opens even when the load reports no
			// data.
			result += OpenModalWindow(PagePath + m_VIEW, Width, Height, "");
			return result;
		}

		// the deleted row's item leaves its collection; Save deletes it
		public Result OnDeleteRecord()
		{
			GridState state = (GridState)GetControlValue(VContext.SourceID);
			// Finds the item at DeletedIndex by the collection's enumeration order, so that order
			// must match the grid rows. Nothing is deleted in the database until Save.
			state.Collection.Remove((IComponent)state.Collection.Cast<object>().ElementAt(state.DeletedIndex));
			return state.Refresh(false);
		}

		public Result OnSave()
		{
			Result result = SaveRecords();
			// If ValidatePageControls fails, SaveRecords still returns Success. In that case only
			// the ValidationMessages check keeps the view open.
			if (result.IsSuccess && ValidationMessages.Count == 0)
				result = CloseModalView();
			return result;
		}

		// the records with their collections, when the page's values are valid
		protected Result SaveRecords()
		{
			Result result = Result.Success;
			if (ValidatePageControls())
				result = UpdateInTransaction(Records);
			return result;
		}
	}

	/// <summary>
	/// The hub: the inspection types of m_AssetType and the observations of the selected one; its buttons open,
	/// for the selection, the applets that edit each part (OnOpen with the applet's property name).
	/// </summary>
	public class AssetInspectionTypeApplet : ChildVisualApplet
	{
		/// <summary>
		/// Monikers and applet ids default to empty strings and the asset type to 0. OnOpen reads
		/// these properties by name, so a subclass overrides the ones its buttons use.
		/// </summary>
		protected virtual int m_AssetType { get { return 0; } }
		protected virtual string m_MON_SERVINSPTYPEOBS { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPESEV { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPE { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPENDX { get { return ""; } }
		protected virtual string m_APP_SERVINSPINFO { get { return ""; } }
		protected virtual string m_APP_SERVINSPTYPEINFO { get { return ""; } }
		protected virtual string m_APP_SERVINSPTYPENDXINFO { get { return ""; } }
		protected virtual string m_APP_SERVINSPTYPEDETAIL { get { return ""; } }
		protected virtual string m_APP_SERVINSPTYPEOBSINFO { get { return ""; } }
		protected virtual string m_APP_SERVINSPTYPEOBSDETAIL { get { return ""; } }
		protected virtual string m_APP_SERVINSPTYPESEVINFO { get { return ""; } }
		protected virtual string m_APP_SERVINSPTYPECOMPINFO { get { return ""; } }

		private IBusinessComponent Selected(string id)
		{
			return (IBusinessComponent)CompList.GetByID(id);
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			// Passing true makes Type.GetType throw when no type by that name is found. The
			// collection is filtered by m_AssetType and registered as InspTypes, which
			// OnChildClose reloads.
			ComponentCollection types = new ComponentCollection(Type.GetType(m_MON_SERVINSPTYPE, true));
			types.SetProperty("AssetType", m_AssetType);
			CompList.Add(types, "InspTypes");
			return result;
		}

		public override Result InitView()
		{
			// Runs the reload first, so the page opens with the types and any selection already
			// read.
			Result result = OnChildClose();
			result += OpenWindow(PagePath + "/AssetManagement/InspectionTypes.aspx", Width, Height);
			return result;
		}

		public Result OnSelectType()
		{
			// The grid's selected key becomes the type selection. The observation is reset because
			// it belonged to the previous type, and then everything is reloaded.
			Selected("ServiceInspType").KeyValue = Converter.CastToInt(((GridState)GetControlValue(VContext.SourceID)).SelectedKey);
			ClearObservation();
			return OnChildClose();
		}

		public Result OnSelectObservation()
		{
			Selected("ServInspTypeObs").KeyValue = Converter.CastToInt(((GridState)GetControlValue(VContext.SourceID)).SelectedKey);
			return Selected("ServInspTypeObs").LoadByKey();
		}

		// the applet named by the property, for the asset type, the selected type or the selected observation
		public Result OnOpen(string applet)
		{
			Result result = Result.Success;
			// The detail and severity applets work on the selected observation. Every other applet
			// works on the selected type, except m_APP_SERVINSPINFO, which receives m_AssetType.
			bool forObservation = applet == "m_APP_SERVINSPTYPEOBSDETAIL" || applet == "m_APP_SERVINSPTYPESEVINFO";
			int key = applet == "m_APP_SERVINSPINFO" ? m_AssetType : Selected(forObservation ? "ServInspTypeObs" : "ServiceInspType").KeyValue;
			// A key of 1 or less means nothing is selected, since components start at 1. For
			// example, opening the severity applet while ServInspTypeObs is still at 1 shows the
			// observation message instead. The applet id is read from this object's property of
			// that name, and OnChildClose is passed as the close callback.
			if (key > 1 || applet == "m_APP_SERVINSPINFO")
				result = CallChildApplet((string)Component.ReadPath(this, applet), new EventDelegate(OnChildClose), key);
			else
				OpenMessageBox(forObservation ? "Select an observation first." : "Select an inspection type first.");
			return result;
		}

		// the types and the selection read again
		public Result OnChildClose(params object[] keys)
		{
			// Reloads the types list, then each selection only if it is keyed above 1. An
			// observation that no longer loads, for example deleted in a child, is cleared so its
			// old values are not shown.
			Result result = ((IComponent)CompList.GetByID("InspTypes")).Load();
			if (Selected("ServiceInspType").KeyValue > 1)
				Selected("ServiceInspType").LoadByKey();
			if (Selected("ServInspTypeObs").KeyValue > 1 && Selected("ServInspTypeObs").LoadByKey().IsNoDataFound)
				ClearObservation();
			UpdateGridStates();
			return result;
		}

		// no observation selected: the record shown is a new one
		private void ClearObservation()
		{
			// Copies in a new instance of the same runtime type, returning the selection's values
			// to a new object's defaults.
			Selected("ServInspTypeObs").CopyFrom((IBusinessComponent)Activator.CreateInstance(Selected("ServInspTypeObs").GetType()));
		}
	}

	public class AssetServiceInspTypeInfoApplet : AssetInspectionInfoApplet
	{
		protected virtual int m_InspTypeParentAccessGroupKey { get { return 1; } }
		protected virtual string m_InspTypeAccessGroupPath { get { return ""; } }
		protected virtual string m_MON_SERVINSPTYPE { get { return ""; } }
		/// <summary>
		/// Loads InspTypes filtered by AssetType, so this applet is opened with an asset type; the
		/// hub's OnOpen passes m_AssetType for m_APP_SERVINSPINFO.
		/// </summary>
		protected override string m_RECORDS { get { return "InspTypes"; } }
		protected override string m_FILTER { get { return "AssetType"; } }
		protected override string m_VIEW { get { return "/AssetManagement/InspTypeInfo.ascx"; } }
	}

	public class AssetServInspTypeDetailApplet : AssetInspectionInfoApplet
	{
		protected override string m_RECORDS { get { return "InspType"; } }
		protected override string m_VIEW { get { return "/AssetManagement/InspTypeDetail.ascx"; } }
	}

	public class AssetServiceInspIndexInfoApplet : AssetInspectionInfoApplet
	{
		protected virtual int m_AssetType { get { return 0; } }
		protected virtual string m_MON_SERVINSPNDX { get { return ""; } }
		protected override string m_RECORDS { get { return "InspIndexes"; } }
		protected override string m_VIEW { get { return "/AssetManagement/InspIndexInfo.ascx"; } }
	}

	/// <summary>
	/// A type's observations; a row's Detail link picks its detail through m_APP_SERVDETAILPOP.
	/// </summary>
	public class AssetServiceInspTypeObsInfoApplet : AssetInspectionInfoApplet
	{
		/// <summary>
		/// Two CompList ids: the observations being edited, and a single holder whose
		/// ObservationCode records which row asked for a detail while the popup is open.
		/// </summary>
		protected const string m_CL_SERVINSPTYPEOBS = "InspTypeObservations";
		protected const string m_CL_OBSERVATION = "InspTypeObservation";
		protected virtual string m_MON_SERVINSPTYPEOBS { get { return ""; } }
		protected virtual string m_APP_SERVDETAILPOP { get { return ""; } }
		protected override string m_RECORDS { get { return m_CL_SERVINSPTYPEOBS; } }
		protected override string m_VIEW { get { return "/AssetManagement/InspTypeObsInfo.ascx"; } }

		public Result OnObservationDetail(string observationCode)
		{
			((IBusinessComponent)CompList.GetByID(m_CL_OBSERVATION)).SetProperty("ObservationCode", observationCode);
			return CallChildApplet(m_APP_SERVDETAILPOP, new EventDelegate(OnDetailChosen));
		}

		public Result OnDetailChosen(params object[] keys)
		{
			object code = ((IBusinessComponent)CompList.GetByID(m_CL_OBSERVATION)).GetProperty("ObservationCode");
			foreach (IBusinessComponent observation in (ComponentCollection)Records)
			{
				// Only an int first key counts as a chosen detail. Every loaded observation whose
				// code equals the stored one receives it, and nothing is written until OnSave.
				if (keys.Length > 0 && keys[0] is int && observation.GetProperty("ObservationCode").Equals(code))
					observation.SetProperty("Detail", keys[0]);
			}
			UpdateGridStates();
			return Result.Success;
		}
	}

	public class AssetServiceInspTypeObsDetailApplet : AssetInspectionInfoApplet
	{
		protected override string m_RECORDS { get { return "InspTypeObs"; } }
		protected override string m_VIEW { get { return "/AssetManagement/InspTypeObsDetail.ascx"; } }
	}

	public class AssetServiceInspTypeObsSevInfoApplet : AssetInspectionInfoApplet
	{
		protected virtual string m_MON_SERVINSPTYPEOBSEV { get { return ""; } }
		protected override string m_RECORDS { get { return "ObsSeverity"; } }
		/// <summary>
		/// Severities are filtered by their observation reference, so this applet is opened with an
		/// observation key, which the hub passes for m_APP_SERVINSPTYPESEVINFO.
		/// </summary>
		protected override string m_FILTER { get { return "ObservationDefinitionKey"; } }
		protected override string m_VIEW { get { return "/AssetManagement/InspTypeSevInfo.ascx"; } }
	}

	public class AssetServiceInspCompInfoApplet : AssetInspectionInfoApplet
	{
		protected virtual string m_MON_SERVTYPES { get { return ""; } }
		protected override string m_RECORDS { get { return "InspType"; } }
		protected override string m_VIEW { get { return "/AssetManagement/InspTypeCompInfo.ascx"; } }
	}

	/// <summary>
	/// A type's detail links: delete, Save; Add links one through m_APP_CREATESERVDETAIL.
	/// </summary>
	public class AssetServiceTypeDetailPageApplet : AssetInspectionInfoApplet
	{
		protected virtual string m_APP_CREATESERVDETAIL { get { return ""; } }
		protected override string m_RECORDS { get { return "DetailLinks"; } }
		protected override string m_VIEW { get { return "/AssetManagement/TypeDetailLinks.ascx"; } }

		public Result OnAddLink()
		{
			// Passes the type key this applet was opened with, so the child links the detail it
			// creates to that type.
			return CallChildApplet(m_APP_CREATESERVDETAIL, new EventDelegate(OnLinkAdded), m_Key);
		}

		public Result OnLinkAdded(params object[] keys)
		{
			// The child wrote the link itself, so the list is read again to show it.
			Result result = Records.Load();
			UpdateGridStates();
			return result;
		}
	}

	/// <summary>
	/// Creates a detail, or takes one picked through m_APP_SERVDETAILPOP; links it to the type it was opened for
	/// (none: only creates it) and closes with the detail's key.
	/// </summary>
	public class AssetCreateServiceTypeDetailApplet : ChildVisualApplet
	{
		/// <summary>
		/// 1 means no type: LinkDetail then skips the link and only closes with the detail key.
		/// </summary>
		private int m_TypeKey = 1;
		protected virtual string m_MON_SERVINSPTYPEDETAIL { get { return ""; } }
		protected virtual string m_APP_SERVDETAILPOP { get { return ""; } }

		public override Result InitView()
		{
			return OpenModalWindow(PagePath + "/AssetManagement/CreateTypeDetail.ascx", Width, Height, "Inspection Detail");
		}

		public override Result InitView(object typeKey)
		{
			m_TypeKey = Converter.CastToInt(typeKey);
			return InitView();
		}

		public Result OnCreateDetail()
		{
			Result result = Result.Success;
			if (ValidatePageControls())
			{
				IBusinessComponent detail = (IBusinessComponent)CompList.GetByID("ServiceInspDetail");
				// The detail is added first so its key exists for the link. LinkDetail runs
				// whatever Add returned, and both results are combined.
				result = detail.Add();
				result += LinkDetail(detail.KeyValue);
			}
			return result;
		}

		public Result OnPickDetail()
		{
			return CallChildApplet(m_APP_SERVDETAILPOP, new EventDelegate(OnDetailPicked));
		}

		public Result OnDetailPicked(params object[] keys)
		{
			// A popup closed without an int key leaves this applet open and returns Success.
			return keys.Length > 0 && keys[0] is int ? LinkDetail((int)keys[0]) : Result.Success;
		}

		private Result LinkDetail(int detailKey)
		{
			Result result = Result.Success;
			// Adds a link row only for a type key above 1. For example, opened with 42, the link
			// gets InspectionType 42 and the detail key. Either way the view then closes, handing
			// the detail key to the caller.
			if (m_TypeKey > 1)
			{
				IBusinessComponent link = (IBusinessComponent)NewComponent(m_MON_SERVINSPTYPEDETAIL);
				link.SetProperty("InspectionType", m_TypeKey);
				link.SetProperty("Detail", detailKey);
				result = link.Add();
			}
			return result + CloseModalView(detailKey);
		}
	}

	/// <summary>
	/// Picks a detail by a search (m_APP_SERVINSPDETAILPAGESEL) or creates one (m_APP_SERVINSPCREATEDETAIL);
	/// closes with its key.
	/// </summary>
	public class AssetServiceDetailPopApplet : ChildVisualApplet
	{
		protected virtual string m_MON_SERVINSPDETAIL { get { return ""; } }
		protected virtual string m_APP_SERVINSPDETAILPAGESEL { get { return ""; } }
		protected virtual string m_APP_SERVINSPCREATEDETAIL { get { return ""; } }

		public override Result InitView()
		{
			return OpenModalWindow(PagePath + "/AssetManagement/DetailPop.ascx", Width, Height, "Inspection Detail");
		}

		public Result OnSearchDetails()
		{
			return CallChildApplet(m_APP_SERVINSPDETAILPAGESEL, new EventDelegate(OnDetailChosen));
		}

		public Result OnNewDetail()
		{
			return CallChildApplet(m_APP_SERVINSPCREATEDETAIL, new EventDelegate(OnDetailChosen));
		}

		public Result OnDetailChosen(params object[] keys)
		{
			// Accepts a GridState from the search page, using its SelectedKey, or a bare key from
			// the create applet. Only an int closes this popup with it; no key or a non-int key
			// leaves it open.
			object key = keys.Length == 0 ? null : keys[0] is GridState ? ((GridState)keys[0]).SelectedKey : keys[0];
			return key is int ? CloseModalView(key) : Result.Success;
		}
	}

	public class AssetServiceObsDetailPopApplet : AssetServiceDetailPopApplet
	{
		protected virtual string m_MON_SERVINSPOBS { get { return ""; } }
	}

	public class AssetServiceDetailPageSelectApplet : SearchApplet
	{
		public override Result InitView()
		{
			// Searches before the window opens, so the page shows results immediately.
			Result result = PerformSearch();
			result += OpenModalWindow(PagePath + "/AssetManagement/DetailSelect.ascx", Width, Height, "Inspection Details");
			return result;
		}
	}

	/// <summary>
	/// The observations of the inspection type m_ParentKey.
	/// </summary>
	public class AssetObsSearchApplet : SearchApplet
	{
		protected int m_ParentKey = 1;

		public override Result InitView(object typeKey)
		{
			// The type key is stored before the search runs.
			m_ParentKey = Converter.CastToInt(typeKey);
			Result result = PerformSearch();
			result += OpenModalWindow(PagePath + "/AssetManagement/ObsSearch.ascx", Width, Height, "Observations");
			return result;
		}
	}

	/// <summary>
	/// The severities of the inspection type m_ParentKey, of the observation m_ObsCode when one is given.
	/// </summary>
	public class AssetObsSeveritySearchApplet : SearchApplet
	{
		protected int m_ParentKey = 1;
		protected string m_ObsCode;

		public Result InitView(object typeKey, object observationCode)
		{
			m_ParentKey = Converter.CastToInt(typeKey);
			// The observation code may be empty; the fields are set before the search runs.
			m_ObsCode = Converter.CastToString(observationCode);
			Result result = PerformSearch();
			result += OpenModalWindow(PagePath + "/AssetManagement/SevSearch.ascx", Width, Height, "Severities");
			return result;
		}
	}

	/// <summary>
	/// The component types (m_MONIKER) of the inspection type through m_MON_INSPTYPECOMP, or else of the asset
	/// through m_MON_ASSETLINK, matched by their code at m_COMPTYPE.
	/// </summary>
	public class AssetCompTypeSearchApplet : SearchApplet
	{
		protected virtual string m_MON_ASSETLINK { get { return ""; } }
		protected virtual string m_MON_INSPTYPECOMP { get { return ""; } }
		protected virtual string m_COMPTYPE { get { return ""; } }

		public Result InitView(object assetKey, object typeKey)
		{
			// A type key above 1 lists component types linked to that inspection type; otherwise
			// those linked to the asset. For example, typeKey 1 and assetKey 7 load
			// m_MON_ASSETLINK rows whose Asset is 7.
			bool ofType = Converter.CastToInt(typeKey) > 1;
			ComponentCollection links = new ComponentCollection(Type.GetType(ofType ? m_MON_INSPTYPECOMP : m_MON_ASSETLINK, true));
			links.SetProperty(ofType ? "InspectionType" : "Asset", Converter.CastToInt(ofType ? typeKey : assetKey));
			links.Load();
			ArrayList codes = new ArrayList();
			foreach (IComponent link in links)
				codes.Add(Component.ReadPath(link, m_COMPTYPE));
			ComponentCollection types = new ComponentCollection(Type.GetType(m_MONIKER, true));
			Result result = types.Load();
			foreach (IBusinessComponent type in types)
			{
				// All component types are loaded, then those whose Code is not among the link
				// codes are removed. ArrayList.Contains compares with Equals, so the codes must
				// match in type and case.
				if (!codes.Contains(type.GetProperty("Code")))
					types.Remove(type);
			}
			// Registered as SearchResults directly instead of coming from PerformSearch.
			CompList.Add(types, "SearchResults");
			result += OpenModalWindow(PagePath + "/AssetManagement/CompTypeSearch.ascx", Width, Height, "Component Types");
			return result;
		}
	}
}
