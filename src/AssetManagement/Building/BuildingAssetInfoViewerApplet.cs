/*
 * Drives the info viewer for one building asset. SetDefaultValues registers a building component
 * in the shared component list under the "Building" ID. InitView loads that component by key and
 * opens the viewer page, and the tab, floor, room, address and associated-asset handlers later
 * fetch it again by the same ID. Tab rules load user controls into the tab pane when they are
 * requested. The popup and editing handlers open child applets and get their results through
 * EventDelegate callbacks, which then reload the building and refresh the affected grid states.
 * The current page name, the selected asset keys and the floor key awaiting deletion are kept in
 * applet state between requests, and CleanUpStateSettings clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.AssetManagement;

namespace Welririx.AssetManagement.Building
{
	//This applet renders the InfoViewer for building assets.

	public class BuildingAssetInfoViewerApplet:  AssetInfoViewerApplet
	{
		#region Variables

		/// <summary>
		/// ID under which the building component is stored in CompList and passed to
		/// InitInfoViewer; every lookup of the building in this class uses it, so it must match
		/// what SetDefaultValues adds.
		/// </summary>
		private const string m_ASSET = "Building";
		/// <summary>
		/// Kept in applet state so it survives between requests; InitialLoad sets grid column
		/// defaults only while it equals the viewer page name, which InitView, OnSaveFloorRoom and
		/// OnCancelFloorRoom assign.
		/// </summary>
		protected string CurrentPage
		{
			get{return (string)GetStateValue("CurrentPage");}
			set {SaveStateValue("CurrentPage", value);}
		}
		protected override string m_APP_CREATESERVINSP
		{
			get { return "Welririx.AssetManagement.Building.BLDGCreateServiceInspApplet"; }
		}

		//Implementation: Infoviewer
		protected override string m_APP_CREATECOMPINSP
		{
			get { return "Welririx.AssetManagement.Building.BLDGCreateComponentInspectionApplet"; }
		}

		//Create Asset
        //Implementation: page
        protected override string m_APP_CREATEASSET
        {
			get { return "Welririx.AssetManagement.Building.BuildingAssetApplet"; }
        }

		//infoviewer page path
        protected override string m_PAGE_INFOVIEWER
        {
			// Same path that InitView builds inline when it opens the window, so a change to the
			// page location has to be made in both places.
			get{ return PagePath + @"/Building/BuildingAssetInfoViewer.aspx";}
        }
		#endregion

		#region implementation


		/// <summary>
		/// SetDefaultValues
		/// </summary>
		protected override Result SetDefaultValues()
		{
			// Runs the base defaults first, then adds the building component that the rest of the
			// class looks up by m_ASSET; the result of the Add is not checked, so the returned
			// result is the base one unless an exception is reported.
			Result result = Result.Success;

			try
			{
				result = base.SetDefaultValues();

				//Create required component property
				//for use in Grid Controls

				CompList.Add(NewComponent("Welririx.AssetManagement.Building.Building",
									Context.CurrentUser), m_ASSET);
			}
			catch (Exception e)
			{
				OpenErrorBox(e);
			}

			return result;
		}

		/// <summary>
		/// Creates a new asset based on the key passed to it
		/// </summary>
		/// <param name="objKey"></param>
		/// <returns>Result</returns>
		public override Result InitView(Object objKey)
		{
			// Initializes the viewer with the same component ID, then fetches the building from
			// the list, sets its key and loads it; the window opens only if that load succeeded,
			// and otherwise a message box is shown and the load result is returned.
			Result result = Result.Success;

			try
			{
				//load all components on the page and create control value states
				InitInfoViewer(objKey, m_ASSET);



				//load the current asset
				int iAssetKey = Converter.CastToInt(objKey);
				IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
				building.AssetKey = iAssetKey;
				result = building.LoadByKey();

				//open the infoviewer page
				if (result.IsSuccess)
				{
					result = OpenWindow(PagePath + @"/Building/BuildingAssetInfoViewer.aspx", Width, Height);
				}
				else
				{
					OpenMessageBox("Could not open InfoViewer: failed to load Building.");
				}
				// Assigned whether or not the load succeeded, so InitialLoad still treats the
				// viewer page as current after a failed open.
				CurrentPage = @"BuildingAssetInfoViewer.aspx";
			}
			catch (Exception e)
			{
				OpenErrorBox(e);
			}

			return result;
		}



		/// <summary>
		/// Load each component with incoming Owner and AssetKey to populate fields.
		/// </summary>
		/// <returns>Result</returns>
		protected override Result InitialLoad()
		{
			// If no building component is registered, nothing is loaded and Success is returned.
			Result result = Result.Success;


			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				//Loop through the Grid Controls and set
				//the default value for insert conditions
				if (CurrentPage == @"BuildingAssetInfoViewer.aspx")
				{
					//For Floor Grid
					object foundControl = FindControl("gdFloor");
					// Finds the Floor grid column bound to Building.AssetKey and sets its default
					// to the current building key, so rows inserted in that grid carry this
					// building; a missing or non-Grid control is skipped, and only the first
					// matching column is set.
					if (foundControl is Welririx.UI.Web.Controls.Grid)
					{
						foreach (Welririx.UI.Web.Controls.GridColumn gridCol in (foundControl as Welririx.UI.Web.Controls.Grid).Columns)
						{
							if (gridCol.Bind == "Building.AssetKey")
							{
								gridCol.DefaultValue = building.AssetKey.ToString();
								break;
							}
						}
					}

					//For Room Grid
					foundControl = FindControl("gdRoom");
					// Same default-key setup for the Room grid column bound to Building.AssetKey.
					if (foundControl is Welririx.UI.Web.Controls.Grid)
					{
						foreach (Welririx.UI.Web.Controls.GridColumn gridCol in (foundControl as Welririx.UI.Web.Controls.Grid).Columns)
						{
							if (gridCol.Bind == "Building.AssetKey")
							{
								gridCol.DefaultValue = building.AssetKey.ToString();
								break;
							}
						}
					}
				}

				//load tab pane pages
				TabPane tpViewer = (TabPane)FindControl("TPViewer");
				// Each tab page is tied to this applet instance. Only the page whose Method is
				// Rule_swpLocation gets its content loaded here; the other tabs are filled later
				// by their Rule_swp methods. That LoadContent result replaces the running result.
				if (tpViewer != null)
				{
					foreach (TabPage tpPage in tpViewer.Controls)
					{
						tpPage.AppletId = VContext.InstanceId;
						switch (tpPage.Method)
						{
							case "Rule_swpLocation":
								result = tpPage.LoadContent(PagePath + @"/Building/BLDGViewer_Location.ascx");
								break;
						}
					}
				}

				// The same value 96 is passed to the associated-asset popup in AssetPopupRule; the
				// base overload receives it together with the building key, and its result is
				// combined with the tab result.
				m_AssetCode = 96;

				result += InitialLoad(building.AssetKey, m_AssetCode);
			}
			return result;
		}

		protected override void CleanUpStateSettings()
		{
			// Base cleanup runs first, then the three state keys this class saves itself are
			// removed.
			base.CleanUpStateSettings ();
			ClearStateValue("CurrentPage");
			ClearStateValue("SelectedKeysList");
			ClearStateValue("FloorKey");
		}

		/// <summary>
		/// Default save rule for Building Asset
		/// </summary>
		/// <returns></returns>
		public override Result DefaultUpdateRule()
		{
			// A duplicate asset ID blocks the save. The validation message goes on the EBUnitID
			// field and its text is loaded from the "IDExists" local string. The returned result
			// then reflects only that string lookup, so the duplicate is reported through the
			// field rather than as a failed result.
			Result result = Result.Success;

			try
			{

				IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
				if (building != null)
				{
					//check if asset ID Exists
					if (IsDuplicateID(building))
					{
						result = Result.Success;

						string msg = "";
						result += LoadLocalString(ref msg, "IDExists");
						SetValidationMessage("EBUnitID", msg);
					}
					else
					{
						result = base.DefaultUpdateRule();
					}
				}
			}
			catch (Exception exc)
			{
				OpenErrorBox(exc);
			}
			return result;
		}

		/// <summary>
		/// Called when the user elects to delete one or more records from GridState
		/// </summary>
		/// <returns>Result</returns>
		public Result DeleteGridData()
		{
			// Handles a delete from the grid named by VContext.SourceID. The matching link is
			// first removed from the bound in-memory collection, then deleted from the database if
			// a stored row exists. After that the grid's edits are accepted and the grid is
			// refreshed, and each step runs only if the previous one succeeded.
			Result result = Result.Success;
			bool bCommitChanges = true;

			// Get the state; the gridID we've been told to delete from will be the SourceID
			GridState sourceState = GetControlValue(VContext.SourceID) as GridState;
			// A missing grid state or a missing bound collection produces an error result naming
			// the grid ID or bind path, and nothing is deleted.
			if (sourceState != null)
			{
				ComponentCollection collection = GetComponentProperty(sourceState.Bind) as ComponentCollection;
				if (collection != null)
				{
					// Only the first deleted key is handled, and the list must hold at least one
					// key; links are matched by comparing ComponentType.Code with the key's string
					// form, so a key 12 matches code "12".
					object code = sourceState.DeletedKeys[0];

					//remove the link with the deleted code from the collection
					foreach (IComponent component in collection)
					{
						IBLDGLinkComponent link = component as IBLDGLinkComponent;
						if (link.ComponentType.Code == code.ToString())
						{
							// The scan stops at the first successful removal; a failed Remove
							// leaves a failed result and scanning goes on.
							result = collection.Remove(component);
							if (result.IsSuccess)
							{
								//it's been deleted...
								break;
							}
						}
					}

					//the components are already deleted from gridstate
					//now check if there's still a record in the database
					//if there is, we have to delete them from there also!
					if (result.IsSuccess)
					{
						IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
						if (building != null)
						{
							// A fresh link component is built for the building's asset and the
							// deleted code so the database row can be found by Load independently
							// of the in-memory collection.
							IBLDGLinkComponent link = (IBLDGLinkComponent)NewComponent("Welririx.AssetManagement.Building.BLDGLinkComponent", CurrentUser);
							if (link != null)
							{
								link.Asset = building.Asset;
								link.ComponentType.Code = code.ToString();
								result = link.Load();
								
								// The database delete runs only when Load actually found a stored
								// link; a link that existed only in memory needs nothing more.
								if (result.IsSuccess && !result.IsNoDataFound)
								{
									result = link.DeleteLinkComponent();
								}

							}
						}
					}


					if (result.IsSuccess)
					{
						if (bCommitChanges)
						{
							// Grid edits are accepted only after both the collection removal and
							// the database delete succeeded, so a failure leaves the grid's
							// pending deletion in place.
							result = sourceState.AcceptEdits();
						}
					}
					if (result.IsSuccess)
					{
						sourceState.Refresh(true);
					}


				}
				else
				{
					result = new Result(30136, ResultSeverity.Error, "Could not find component collection " + sourceState.Bind);
				}
			}
			else
			{
				result = new Result(30135, ResultSeverity.Error, "Could not find grid " + VContext.SourceID);
			}


			return result;

		}

		#endregion

		#region Swap Panel Rules

		/// <summary>
		/// Loads Building Location tab and its consequent info
		/// </summary>
		/// <param name="keys"></param>
		public Result Rule_swpLocation(params object[] keys)
		{
			Result result = Result.Success;

			// keys[0] is cast to string and handed to FillTab with the tab ID from
			// VContext.SourceID and the control path; the other Rule_swp methods repeat this
			// pattern and differ only in the control file.
			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_Location.ascx");
			return result;
		}

		/// <summary>
		/// Loads Associated Building tab and it's info
		/// </summary>
		/// <param name="keys"></param>
		public Result Rule_swpAssociated(params object[] keys)
		{
			Result result = Result.Success;

			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_Associated.ascx");
			// The Associated tab also loads the safety message collection, and both results are
			// combined.
			result += LoadSafetyMessageCollection();
			return result;
		}



		/// <summary>
		/// Loads Attachements tab
		/// </summary>
		/// <param name="keys"></param>
		public Result Rule_swpAttach(params object[] keys)
		{
			Result result = Result.Success;

			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_Attachment.ascx");
			return result;
		}

		/// <summary>
		/// Loads Comments tab
		/// </summary>
		/// <param name="keys"></param>
		public Result Rule_swpComments(params object[] keys)
		{
			Result result = Result.Success;

			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_Comments.ascx");
			return result;
		}



		/// <summary>
		/// Load Buildiing Floor tab 
		/// </summary>
		/// <param name="keys"></param>
		public Result Rule_swpFloor(params object[] keys)
		{
			Result result = Result.Success;

			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_Floor.ascx");
			return result;
		}

		/// <summary>
		/// Load Building Room tab
		/// </summary>
		/// <param name="keys"></param>
		public Result Rule_swpRoom(params object[] keys)
		{
			Result result = Result.Success;

			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_Room.ascx");
			return result;
		}
		/// <summary>
		/// Loads the associated-assets control, whose grid is maintained by AssetPopupRule,
		/// RefreshAssetGrid and DeleteAssetLinkRule.
		/// </summary>
		public Result Rule_swpAssocAsset(params object[] keys)
		{
			Result result = Result.Success;

			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_AssocAssets.ascx");
			return result;
		}

		/// <summary>
		/// Load Addresses tab
		/// </summary>
		/// <param name="keys"></param>
		public Result Rule_swpAddresses(params object[] keys)
		{
			Result result = Result.Success;

			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_Addresses.ascx");
			return result;
		}


		/// <summary>
		/// Load Components tab
		/// </summary>
		/// <param name="keys"></param>
		public Result Rule_swpComponents(params object[] keys)
		{
			Result result = Result.Success;

			result = FillTab(VContext.SourceID, (string)keys[0], PagePath + @"/Building/BLDGViewer_Components.ascx");
			return result;
		}
		#endregion

		#region Building Address Tab page
		/// <summary>
		/// open address popup screen
		/// </summary>
		public Result AddressPopupRule()
		{
			// Opens the address popup with an empty argument; OnAddrPopupClose receives whatever
			// it returns.
			return CallChildApplet("Welririx.Property.AddressPopupApplet", new EventDelegate(OnAddrPopupClose), "");
		}
		//refresh address grid
		public Result RefreshAddressGrid()
		{
			// Refreshes the grid state stored under exactly "gAddressesGrid" and reloads the
			// building. If no GridState is stored under that key, it refreshes every GridState
			// among the control values instead, reloading the building once per grid.
			Result result = Result.NoDataFound;
			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				object stateObj = GetControlValue("gAddressesGrid");
				if (stateObj is GridState)
				{
					(stateObj as GridState).Refresh(true);
					building.LoadByKey();
				}
				else
				{
					System.Collections.IDictionaryEnumerator ide = VContext.ControlValues.GetEnumerator();
					if (ide != null)
					{
						while (ide.MoveNext())
						{
							if (ide.Value is Welririx.UI.Web.Controls.GridState)
							{
								GridState gridState = ide.Value as Welririx.UI.Web.Controls.GridState;
								gridState.Refresh(true);
								building.LoadByKey();
							}
						}
					}
				}
			}
			return result;
		}
		public Result OnAddrPopupClose(params object[] keys)
		{
			Result result = Result.Success;
			// Defaults to 1, and only keys greater than 1 are acted on, so closing the popup
			// without a selection changes nothing.
			int iAddressKey = 1;
			object objReturn;
			if ((keys != null) && (keys.Length > 0))
			{
				objReturn = keys[0];
				if (objReturn is Welririx.UI.Web.Controls.GridState)
				{
					Welririx.UI.Web.Controls.GridState gridState = objReturn as Welririx.UI.Web.Controls.GridState;
					// The popup may return either its grid state, whose SelectedKey is cast to
					// int, or a plain int key.
					iAddressKey = (int)gridState.SelectedKey;
				}
				else if (objReturn is int)
				{
					iAddressKey = (int)objReturn;
				}
			}
			else
				objReturn = null;

			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				// Example: the popup returns 57. If no existing address link has AddressKey 57, a
				// new one is created, added and saved; if one does, nothing is written.
				if (iAddressKey > 1)
				{
					bool bFoundMatch = false;
					IAssetAddressCollection assetAddrs = building.Asset.AssetAddresses;
					foreach (IAssetAddress assetAddr in building.Asset.AssetAddresses)
					{
						if (assetAddr.Address.AddressKey == iAddressKey)
						{
							bFoundMatch = true;
							break;
						}
					}
					if (!bFoundMatch)
					{
						// The new link's address is loaded by key before it is added to the
						// asset's address collection.
						IAssetAddress assetAddr = (IAssetAddress)NewComponent("Welririx.AssetManagement.AssetAddress");
						assetAddr.Address.AddressKey = iAddressKey;
						assetAddr.Address.LoadByKey();

						//link associated asset component with main asset
						assetAddrs.Add(assetAddr);

						// Recursive collection processing makes the asset Update also save the
						// newly added address link; commit or rollback of the "AddAssetAddress"
						// transaction depends only on Update's result.
						building.Asset.ProcessCollectionsRecursively = true;
						result = building.Asset.BeginTransaction("AddAssetAddress");
						result = building.Asset.Update();

						if (result.IsSuccess)
						{
							building.Asset.CommitTransaction("AddAssetAddress");
							RefreshAddressGrid();
						}
						else
						{
							building.Asset.RollBackTransaction("AddAssetAddress");
						}
					}
				}
			}

			return result;
		}
		public Result DeleteAddressLinkRule()
		{
			// Handles an address grid delete using only the first deleted key; an empty key list
			// or a source that is not a GridState returns NoDataFound.
			Result result = Result.NoDataFound;
			object objAddr = GetControlValue(VContext.SourceID);
			if (objAddr is GridState)
			{
				GridState objAddrGridState = (GridState)objAddr;
				ArrayList alAssetAddrKeys = objAddrGridState.DeletedKeys;
				if (alAssetAddrKeys.Count > 0)
				{
					IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
					if (building != null)
					{
						//its a collection component to get a collection of addresses linked to this
						//asset component
						foreach (IAssetAddress assetAddr in building.Asset.AssetAddresses)
						{
							if (assetAddr.Address.AddressKey == (int)alAssetAddrKeys[0])
							{
								// The link is removed from the in-memory collection and its record
								// is deleted in its own "DeleteAddressLink" transaction; the loop
								// ends right after, so enumeration does not continue over the
								// collection it just changed.
								building.Asset.AssetAddresses.Remove(assetAddr);

								result = assetAddr.BeginTransaction("DeleteAddressLink");
								result = assetAddr.Delete();
								if (result.IsSuccess)
								{
									result = assetAddr.CommitTransaction("DeleteAddressLink");
								}
								else
								{
									result = assetAddr.RollBackTransaction("DeleteAddressLink");
								}
								break;
							}
						}
					}
				}
			}


			return result;
		}
		#endregion

		#region Floor page
		public Result OnFloorAdd()
		{
			Result result = Result.Success;
			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				object[] arguments = new object[1];
				arguments[0] = building.AssetKey;
				// The child add-floor applet gets the building key, and OnFloorLoadGrid reloads
				// the floor grid when it closes.
				result = CallChildApplet("Welririx.AssetManagement.Building.AddBuildingFloorApplet", new EventDelegate(OnFloorLoadGrid), arguments);
			}
			return result;
		}
		public Result OnFloorUpd(int FloorKey)
		{
			Result result = Result.Success;
			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				object[] arguments = new object[1];
				arguments[0] = FloorKey;
				// Unlike OnRoomUpd, only the floor key is passed to the update applet.
				result = CallChildApplet("Welririx.AssetManagement.Building.UpdateBuildingFloorApplet", new EventDelegate(OnFloorLoadGrid), arguments);
			}
			return result;
		}
		public Result OnFloorDel()
		{
			// Takes the first deleted floor key, or 0 if the source is not a grid state. It saves
			// the key to state because the confirmation path deletes in a later callback. A floor
			// with no rooms is deleted at once; otherwise an OK/Cancel box asks first.
			Result result = Result.NoDataFound;
			int iFloorKey = 0;
			object objGrid = GetControlValue(VContext.SourceID);
			if (objGrid is GridState)
			{
				ArrayList al = (objGrid as GridState).DeletedKeys;
				iFloorKey = (int)al[0];
			}
			SaveStateValue("FloorKey", iFloorKey);
			IBuildingRoomCollection bldgroomColl = (IBuildingRoomCollection)NewComponent("Welririx.AssetManagement.Building.BuildingRoomCollection");
			bldgroomColl.Floor = iFloorKey;
			bldgroomColl.Load();
			if (bldgroomColl.Count == 0)
			{
				//no rooms, straight deletion
				OnDelBldgFloorGrid();
				UpdateGridStates();
			}
			else
			{
				//there are rooms, so ask user to confirm
				string sFloorDeleteMessage = "RemoveFloorAssocWithRooms";
				// The message variable is passed by reference and receives the localized text for
				// the "RemoveFloorAssocWithRooms" key; the box is shown only if that lookup
				// succeeded.
				result += LoadLocalString(ref sFloorDeleteMessage, "RemoveFloorAssocWithRooms");
				if (result.IsSuccess)
				{
					result += OpenMessageBox(sFloorDeleteMessage, CmdShowMessageBox.MessageBoxType.OKCancel,
						new EventDelegate(OnDeleteFloorConfirmationClose), CmdShowMessageBox.MessageBoxButton.Ok);
				}
			}
			return result;
		}
		public Result OnDelBldgFloorGrid()
		{
			Result result = Result.NoDataFound;
			IBuildingFloor bldgfloor = (IBuildingFloor)NewComponent("Welririx.AssetManagement.Building.BuildingFloor");
			// Reads the floor key saved by OnFloorDel, so it must run after OnFloorDel has stored
			// it; the building is reloaded only when DeleteFloor succeeds, so its floor data
			// reflects the removal.
			int iFloorKey = (int)GetStateValue("FloorKey");
			bldgfloor.FloorDetailKey = iFloorKey;
			bldgfloor.LoadByKey();
			result = bldgfloor.DeleteFloor();
			if (result.IsSuccess)
			{
				IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
				building.LoadByKey();
			}
			return result;
		}
		public Result OnDeleteFloorConfirmationClose(params object[] p_ButtonPressed)
		{
			// The callback fires for every button, but the floor is deleted only when the first
			// parameter's string is "Ok"; grid states are updated either way, including after
			// Cancel.
			Result result = Result.Success;
			if (p_ButtonPressed != null)
			{
				//This event will be triggered for all buttons.

				// but only perform the delete when the OK
				// button is pressed.
				if ((Converter.CastToString(p_ButtonPressed[0]).Equals("Ok")))
				{
					result += OnDelBldgFloorGrid();
				}
			}

			UpdateGridStates();
			return result;
		}
		public Result OnFloorLoadGrid(params object[] val)
		{
			Result result = Result.Success;
			string sCompKey = GetStateValue("InfoViewerComponentName").ToString();
			// Called when the add or update floor applet closes; the building is reloaded before
			// the grid state refreshes so the grid reflects the changed floors.
			GridState objState = (GridState)GetControlValueContaining("gdFloor");
			if (objState != null)
			{
				IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
				if (building != null)
				{
					building.LoadByKey();
					objState.Refresh(true);
				}
			}

			return result;
		}
		#endregion

		#region Room page
		public Result OnRoomAdd()
		{
			Result result = Result.Success;
			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				object[] arguments = new object[1];
				arguments[0] = building.AssetKey;
				// The child add-room applet gets the building key, and OnRoomLoadGrid reloads the
				// room grid when it closes.
				result = CallChildApplet("Welririx.AssetManagement.Building.AddBuildingRoomApplet", new EventDelegate(OnRoomLoadGrid), arguments);
			}
			return result;
		}
		public Result OnRoomUpd(int RoomKey)
		{
			Result result = Result.Success;
			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				// The update applet receives the building key first and the room key second.
				object[] arguments = new object[2];
				arguments[0] = building.AssetKey;
				arguments[1] = RoomKey;
				result = CallChildApplet("Welririx.AssetManagement.Building.UpdateBuildingRoomApplet", new EventDelegate(OnRoomLoadGrid), arguments);
			}
			return result;
		}
		public Result OnRoomLoadGrid(params object[] val)
		{
			Result result = Result.Success;
			string sCompKey = GetStateValue("InfoViewerComponentName").ToString();
			// Same reload-then-refresh sequence as OnFloorLoadGrid, for the grid state found with
			// "gdRoom".
			GridState objState = (GridState)GetControlValueContaining("gdRoom");
			if (objState != null)
			{
				IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
				if (building != null)
				{
					building.LoadByKey();
					objState.Refresh(true);
				}
			}
			return result;
		}
		#endregion
		#region Associated Assets Page
		public Result AssetPopupRule()
		{
			// The value 96 matches the m_AssetCode set in InitialLoad; the popup's selection comes
			// back through OnAssocAssetPopupClose.
			return CallChildApplet("Welririx.AssetManagement.AssocAssetPopupApplet", new EventDelegate(OnAssocAssetPopupClose), 96);
		}
		public Result RefreshAssetGrid()
		{
			Result result = Result.NoDataFound;
			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				// Uses FindGridState, which also matches prefixed control IDs; if no grid is
				// found, every GridState among the control values is refreshed.
				object stateObj = FindGridState("gAssocAssets");
				if (stateObj is GridState)
				{
					(stateObj as GridState).Refresh(true);
					building.LoadByKey();
				}
				else
				{
					System.Collections.IDictionaryEnumerator ide = VContext.ControlValues.GetEnumerator();
					if (ide != null)
					{
						while (ide.MoveNext())
						{
							if (ide.Value is Welririx.UI.Web.Controls.GridState)
							{
								GridState gridState = ide.Value as Welririx.UI.Web.Controls.GridState;
								gridState.Refresh(true);
								building.LoadByKey();
							}
						}
					}
				}
			}
			return result;
		}
		public Result OnAssocAssetPopupClose(params object[] keys)
		{
			Result result = Result.Success;
			// Collects the chosen asset keys. A returned grid state supplies its selected keys,
			// and a plain int counts only when it is greater than 1. The list is saved to state
			// because OnSaveFloorRoom reads it after the floor and room picker returns.
			ArrayList alSelectedAssetKeys = new ArrayList();
			object objReturn;
			if ((keys != null) && (keys.Length > 0))
			{
				objReturn = keys[0];
				if (objReturn is GridState)
				{
					alSelectedAssetKeys = GetSelectedKeys((GridState)objReturn);
				}
				else if (objReturn is int)
				{
					if ((int)objReturn > 1)
						alSelectedAssetKeys.Add((int)objReturn);
				}
			}
			else
				objReturn = null;

			if (alSelectedAssetKeys != null && alSelectedAssetKeys.Count > 0)
			{
				SaveStateValue("SelectedKeysList", alSelectedAssetKeys);

				// The picker gets the current building, and OnFloorSiteClose handles the floor and
				// room chosen there.
				IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
				//now have to call to choose floor and room
				CallChildApplet("Welririx.AssetManagement.Building.BuildingFloorRoomSiteApplet", new EventDelegate(OnFloorSiteClose), building);
			}

			return result;
		}
		///handles the return from the floor room site component select
		public Result OnFloorSiteClose(params object[] keys)
		{
			// The picker returns a building whose floor and room are set. Both are loaded under
			// the current building's key and copied into the viewer's building. OnSaveFloorRoom
			// then applies them to the selected assets, and on success the building is reloaded
			// and the associated-asset grid is refreshed.
			Result result = Result.Success;
			if ((keys != null) && (keys.Length > 0))
			{
				object objReturn = keys[0];
				if (objReturn is IBuilding)
				{
					//keys[0] is a Building with Bldg key and floor, room populated
					//need to pick those up and update the selected asset now!
					//get the bldg this asset comes under
					IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
					if (building != null)
					{
						IBuilding newbuilding = (objReturn as IBuilding);
						//floor and room key are normal 1 if no room or floor is selected
						newbuilding.BuildingFloor.Building.AssetKey = building.AssetKey;
						newbuilding.BuildingFloor.Load();
						newbuilding.BuildingRoom.Building.AssetKey = building.AssetKey;
						newbuilding.BuildingRoom.Load();

						building.BuildingRoom.CopyFrom(newbuilding.BuildingRoom);
						// load the room too, otherwise only the Room object is assigned but not the Floor
						building.BuildingRoom.LoadByKey();
				
						//just in case
						if (newbuilding.BuildingRoom.RoomDetailKey > 1)
						{
							// A chosen room decides the floor: with room key 14 the floor is taken
							// from that room's Floor, while with room key 1 the floor chosen
							// separately in the picker is used.
							building.BuildingFloor.CopyFrom(newbuilding.BuildingRoom.Floor);
							building.BuildingFloor.LoadByKey();
						}
						else
						{
							building.BuildingFloor.CopyFrom(newbuilding.BuildingFloor);
							building.BuildingFloor.LoadByKey();
						}

						result = OnSaveFloorRoom();
						if (result.IsSuccess)
						{
							//bugfix for refresh lookup on floor and room
							building.LoadByKey();

							//and call refresh on the assoc asset grid state so it
							//contains the updated list now!
							RefreshAssetGrid();
						}
					}
				}
			}
			return result;
		}
		///update the asset with a new site relationship
		private Result UpdateAssetWithSite(IComponent assocAsset, int BldgKey, int FloorKey, int RoomKey)
		{
			// Sets the site, floor and room keys through property paths inside an "UpdateSite"
			// transaction, and commits only if the combined begin and update results succeeded.
			Result result = Result.Success;
			result = assocAsset.BeginTransaction("UpdateSite");
			assocAsset.SetProperty("Site.AssetKey", BldgKey);
			assocAsset.SetProperty("BuildingFloor.FloorDetailKey", FloorKey);
			assocAsset.SetProperty("BuildingRoom.RoomDetailKey", RoomKey);
			result += assocAsset.Update();
			if (result.IsSuccess)
			{
				assocAsset.CommitTransaction("UpdateSite");
			}
			else
			{
				assocAsset.RollBackTransaction("UpdateSite");
			}
			return result;
		}
		public Result DeleteAssetLinkRule()
		{
			// Detaches the first deleted associated asset. Its typed detail component is resolved
			// from the asset type code and loaded, its site, floor and room keys are reset to 1,
			// and it is updated without a transaction. Only the first match is handled.
			Result result = Result.NoDataFound;
			object objAssoc = GetControlValue(VContext.SourceID);
			if (objAssoc is GridState)
			{
				GridState objAssocGridState = (GridState)objAssoc;
				ArrayList alAssocAssetKeys = objAssocGridState.DeletedKeys;
				if (alAssocAssetKeys.Count > 0)
				{
					IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
					if (building != null)
					{
						//its a collection component to get a collection of asset objects linked to this
						//site asset
						foreach (IAsset assocAsst in building.AssociatedAssets)
						{
							if (assocAsst.AssetKey == (int)alAssocAssetKeys[0])
							{
								string moniker = BaseClassUtil.GetAssetMonikerFromTypeCode(assocAsst.AssetType.AssetType);
								IComponent detail = NewComponent(moniker);
								if (detail != null)
								{
									detail.SetProperty("AssetKey", assocAsst.AssetKey);
									detail.LoadByKey();
									detail.SetProperty("Site.AssetKey", 1);
									detail.SetProperty("BuildingFloor.FloorDetailKey", 1);
									detail.SetProperty("BuildingRoom.RoomDetailKey", 1);

									result += detail.Update();
									break;
								}
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Applies the building's current floor and room to each key saved in SelectedKeysList.
		/// Keys already among the building's associated assets are skipped. Example: with selected
		/// keys 5 and 9 where 5 is already associated, only asset 9 is updated.
		/// </summary>
		public Result OnSaveFloorRoom()
		{
			Result result = Result.Success;

			CurrentPage = @"BuildingAssetInfoViewer.aspx";
			ArrayList alAssetKeys = (ArrayList)GetStateValue("SelectedKeysList");
			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				bool bFoundMatch;
				IAsset asset;
				string moniker;
				IComponent detail;
				foreach (int selectedAssetKey in alAssetKeys)
				{
					bFoundMatch = false;
					foreach (IAsset assocAsset in building.AssociatedAssets)
					{
						if (assocAsset.AssetKey == selectedAssetKey)
						{
							bFoundMatch = true;
							break;
						}
					}
					if (!bFoundMatch)
					{
						//need to add link from chosen grid value
						asset = (IAsset)NewComponent("Welririx.AssetManagement.Asset");
						asset.AssetKey = selectedAssetKey;
						// A generic asset is loaded first only to learn its type, which selects
						// the typed detail component that is actually updated; if no component is
						// created for that type, the key is skipped.
						asset.LoadByKey();

						moniker = BaseClassUtil.GetAssetMonikerFromTypeCode(asset.AssetType.AssetType);
						detail = NewComponent(moniker);
						if (detail != null)
						{
							detail.SetProperty("AssetKey", asset.AssetKey);
							detail.LoadByKey();
							// update existing asset component
							result += UpdateAssetWithSite(detail, building.AssetKey, 
                				building.BuildingFloor.FloorDetailKey,
				                building.BuildingRoom.RoomDetailKey);
						}
					}
				}
			}
			return result;
		}

		public Result OnCancelFloorRoom()
		{
			Result result = Result.Success;
			CurrentPage = @"BuildingAssetInfoViewer.aspx";
			// Restores the current page, closes the modal picker and refreshes the asset grid;
			// only the refresh result is returned.
			result = CloseModalView();

			result = RefreshAssetGrid();

			return result;
		}

		/// <summary>
		/// Matches a control value whose key is exactly the grid ID or contains the ID prefixed by
		/// an underscore. The value's type must be exactly GridState by full name. The first match
		/// in enumeration order is returned, and null if there is none.
		/// </summary>
		private GridState FindGridState(string sGridID)
		{
			string sGridSub = "_" + sGridID;
			IDictionaryEnumerator ide = VContext.ControlValues.GetEnumerator();
			while (ide.MoveNext())
			{
				if ((ide.Key.ToString() == sGridID) || (ide.Key.ToString().IndexOf(sGridSub) != -1))
				{
					if (ide.Value.GetType().FullName == "Welririx.UI.Web.Controls.GridState")
					{
						return ((GridState)ide.Value);
					}
				}
			}
			return null;
		}


		#endregion

		/// <summary>
		/// Open an applet for moving selected assets to a new location
		/// </summary>
		public Result OnMoveAssets()
		{
			Result result = Result.Success;
			IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
			if (building != null)
			{
				object[] arguments = new object[1];
				arguments[0] = building.AssetKey;
				// No callback delegate is passed, so nothing in this viewer is refreshed when the
				// move applet closes.
				result += CallChildApplet("Welririx.AssetManagement.Building.MoveBuildingAssetsApplet", null, arguments);
			}

			return result;
		}
	}
}
