/*
 * Runs the wizard that creates a building asset. The building component is registered in the
 * component list under m_ASSET. Pending rooms and associated-asset placements are held in fields
 * that are saved to and read back from state between requests. Grid handlers and popup callbacks
 * edit those collections and rebuild the floor, room and associated-asset grids. FinishRule writes
 * everything in one "AddNewBuilding" transaction: first the building, then the rooms under its new
 * asset key, then it reloads the building and points each associated asset at it.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using Welririx.AssetManagement.Building;
using Welririx.AssetManagement;
using Welririx.Core; 
using Welririx.Core.Business;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web;
using System.Data;

namespace Welririx.AssetManagement.Building
{
	public class BuildingAssetApplet : Welririx.AssetManagement.AssetManagementApplet
	{
		/// <summary>
		/// Associated assets chosen so far, keyed by asset key, with AssocAsset values carrying the
		/// floor and room IDs each asset is to be placed in; RefreshAssocGrid displays them and
		/// UpdateAssocAsset writes them at finish.
		/// </summary>
		private System.Collections.Hashtable _AssocAssetList = new System.Collections.Hashtable();
		/// <summary>
		/// Asset keys picked in the asset popup that have not yet been given a floor and room;
		/// OnFloorSiteClose moves each one into _AssocAssetList and then clears this list.
		/// </summary>
		private System.Collections.ArrayList _CurAssocAssetList = new System.Collections.ArrayList();
        /// <summary>
        /// Pending building rooms, kept only in memory and state until FinishRule adds them through
        /// AddBldgRoom once the building has an asset key; the room grid is built from this list.
        /// </summary>
        public System.Collections.ArrayList m_BldgRoomList;

        /// <summary>
        /// Component-list ID of the building being created; every handler fetches the building with
        /// this value, so it must match the ID used in SetDefaultValues.
        /// </summary>
        protected override string m_ASSET
        {
            get { return "Building"; }
        }

        #region IApplet interface properties
        public override string CreatePageURL
        {
            get
            {
                return PagePath + "/Building/CreateBuildingAsset.aspx";
            }
        }

        public override string AddPageURL
        {
            get
            {
                return PagePath + "/Building/BuildingAssetAdd.aspx";
            }
        }
        #endregion

        #region Data Collections
        protected string SessionPopupSource
        {
            get
            {
                return VContext.InstanceId + "_SOURCE";
            }
        }
        /// <summary>
        /// Read from the building component on each access rather than cached, so it reflects the
        /// floor collection as it currently stands.
        /// </summary>
        public object FloorCollection
        {
            get
            {
                IBuilding bldg = (IBuilding) CompList.GetByID(m_ASSET);
                return bldg.Asset.BuildingFloors;
            }
        }

        /// <summary>
        /// Rooms come from the saved state value, not from the building component, because they are
        /// only attached to the building when FinishRule runs.
        /// </summary>
        public object RoomCollection
        {
            get
            {
                return GetStateValue("BldgRoomList");
            }
        }
        #endregion

        #region Utility Functions

        /// <summary>
        /// Loads a separate building by the given ID and counts any result other than no-data-found
        /// as existing, so a load that fails for another reason also reports the ID as taken.
        /// </summary>
        protected bool DoesUnitIDExist(string UnitID)
        {
            Result result = Result.Success;

            IBuilding bldg = (IBuilding)NewComponent("Welririx.AssetManagement.Building.Building");
            bldg.ID = UnitID;
            result = bldg.LoadByID();

            return (!result.IsNoDataFound);
        }
        #endregion

		/// <summary>
		/// Link components are recreated from their type code only, while floors and addresses are
		/// copied with CopyFrom. The results of every add and copy are accumulated with += and
		/// combined with the base class's duplicated collections.
		/// </summary>
		protected override Result DuplicateCollections(IAsset oDestAsset, IAsset oSrcAsset)
		{
			Result result = Result.Success;

			foreach (IBLDGLinkComponent component in oSrcAsset.BLDGLinkComponents)
			{
				IBLDGLinkComponent copiedComp= (IBLDGLinkComponent)NewComponent("Welririx.AssetManagement.Building.BLDGLinkComponent");
				copiedComp.ComponentType.Code=component.ComponentType.Code;
				result+=oDestAsset.BLDGLinkComponents.Add(copiedComp);
			}
				
			foreach (IBuildingFloor floor in oSrcAsset.BuildingFloors)
			{
				IBuildingFloor copiedFloor = (IBuildingFloor)NewComponent("Welririx.AssetManagement.Building.BuildingFloor");
				result+=copiedFloor.CopyFrom(floor,false);
				result+=oDestAsset.BuildingFloors.Add(copiedFloor);
			}
            {
                // Rooms are not copied onto the destination asset: the source's own room instances
                // are appended to the pending room list, and AddBldgRoom adds them at finish.
                ArrayList roomList = (ArrayList)RoomCollection;
                foreach (IBuildingRoom bldgRoom in oSrcAsset.BuildingRooms)
                {
                    roomList.Add(bldgRoom);
                }
            }
			foreach (IAssetAddress address in oSrcAsset.AssetAddresses)
			{
				IAssetAddress copiedAddress = (IAssetAddress)NewComponent("Welririx.AssetManagement.AssetAddress");
				result+=copiedAddress.CopyFrom(address,false);
				result+=oDestAsset.AssetAddresses.Add(copiedAddress);
			}
			result += base.DuplicateCollections(oDestAsset, oSrcAsset);

			return result;
		}

        #region Applet Events
        protected override Result SetDefaultValues()
        {
            // Only after the base defaults succeed are the building and a spare room component
            // registered under "Building" and "BuildingRoom", and the room list started empty;
            // later handlers fetch these by ID and get null without them.
            Result result = base.SetDefaultValues();

            if (result.IsSuccess)
            {
                IBuilding genl = (IBuilding)NewComponent("Welririx.AssetManagement.Building.Building");
                genl.AutoLoad = false;
                CompList.Add(genl, m_ASSET);
                CompList.Add(NewComponent("Welririx.AssetManagement.Building.BuildingRoom"), "BuildingRoom");
                m_BldgRoomList = new ArrayList();
            }
            return result;
        }

        protected override Result InitialLoad()
		{
			Result res = Result.Success;

            // On the create page, the associated-asset and room grids are rebuilt from the
            // restored collections before the base load runs; the value 96 passed here is also
            // what AssetPopupRule sends to its popup.
            SetViewTabTitle(GetLocalString("CreateAssetTitle"));
            if (Page.ViewPage == "CreateBuildingAsset.aspx")
            {
                RefreshAssocGrid();
                OnLoadBldgRoomGrid();
            }
			res += base.InitialLoad(96);
			return res;
		}
		// State Settings
		protected override Result RetrieveStateSettings()
		{
			Result res = Result.Success;

			// Base settings are restored first; the three collections are then read back under the
			// same keys that SaveStateSettings writes and CleanUpStateSettings clears, replacing
			// the field initialisers.
			res = base.RetrieveStateSettings();

			_AssocAssetList = (Hashtable) GetStateValue("AssocAssetList");
			_CurAssocAssetList = (ArrayList) GetStateValue("CurAssocAssetList");
            m_BldgRoomList = (ArrayList)GetStateValue("BldgRoomList");
			return res;
		}

		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings (final);
			// RoomCollection reads the "BldgRoomList" key directly, so renaming a key here means
			// changing it in every place that uses it.
			SaveStateValue("AssocAssetList",_AssocAssetList);
			SaveStateValue("CurAssocAssetList",_CurAssocAssetList);
            SaveStateValue("BldgRoomList", m_BldgRoomList);
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings ();
			ClearStateValue("AssocAssetList");
			ClearStateValue("CurAssocAssetList");
			ClearStateValue("BldgRoomList");
		}
        #endregion

        #region RULES

        public override Result OnNextFromCreateAsset()
        {
            Result res = Result.Success;

            // The base step is only reached when no stored building has the typed ID; otherwise
            // the localized "IDExists" text is attached to the EBUnitID control and the wizard
            // stays on this step.
            if (ValidatePageControls())
            {
                IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);


                if (building != null)
                {
                    if (DoesUnitIDExist(building.ID))
                    {
                        res = Result.Success;
                        string locString = "";
                        res += LoadLocalString(ref locString, "IDExists");

                        SetValidationMessage("EBUnitID", locString);
                    }
                    else
                        res = base.OnNextFromCreateAsset();
                }

            }
            return res;

        }

		/// <summary>
		/// Saves the new building in this order: validate the page and child applets, recheck the
		/// ID, then inside one transaction add the asset, add the pending rooms, reload, link the
		/// associated assets and commit. A failed step rolls back, and an exception rolls back and
		/// opens an error box.
		/// </summary>
		public Result FinishRule()
		{		
			Result result = Result.Success;

			try
			{
				if (ValidatePageControls())
				{
					result=ValidateChildApplets();
					// Both checks must pass; a result carrying any severity other than Success
					// stops the save here.
					if (result.IsSuccess&&result.Severity==ResultSeverity.Success)
					{
                        IBuilding bldg = (IBuilding)CompList.GetByID(m_ASSET);

                        if (bldg != null)
                        {
                            
                            if (DoesUnitIDExist(bldg.ID))
                            {
                                result = Result.Success;
                                string locString = "";
                                result += LoadLocalString(ref locString, "IDExists");

                                OpenMessageBox(locString);
                            }
                            else
                            {
                                result += bldg.BeginTransaction("AddNewBuilding");
                                bldg.ProcessCollectionsRecursively = true;
                                // Plain assignment, so the BeginTransaction result is replaced by
                                // AddAsset's result rather than combined with it.
                                result = bldg.AddAsset();

                                if (result.IsSuccess)	// if the building was SUCCESSFULLY added
                                {
                                    // Rooms need the asset key that AddAsset produced, so they can
                                    // only be added after it succeeds.
                                    result += AddBldgRoom(bldg.AssetKey);
                                }

                                if (result.IsSuccess)
                                {
                                    // The building is reloaded by its new key before
                                    // UpdateAssocAsset looks up floor and room detail keys from
                                    // its collections.
                                    result += bldg.LoadByKey();     // load the Building Assset whith the asset_key
                                    result += UpdateAssocAsset(bldg.AssetKey);  // update the assocaited asset
                                }


                                if (result.IsSuccess)
                                {
                                    // The commit comes before any navigation. Outside a popup the
                                    // applet returns home and then still opens the status applet,
                                    // passing the new key and ID with a link to the building
                                    // viewer.
                                    result += bldg.CommitTransaction("AddNewBuilding");
                                    // if this is NOT a pop up, then redirect to Home Page.
                                    if (!IsNewWindow)
                                    {
                                        ReturnToHomePage();
                                    }

                                    string success, ID;
                                    int assetNo;

                                    assetNo = bldg.AssetKey;
                                    ID = bldg.ID;

                                    success = "";
                                    result += LoadLocalString(ref success, "SuccessAdded");

                                    // Call Child Applet (AssetMangementStatusApplet)
                                    CallChildApplet(
                                        "Welririx.AssetManagement.AssetManagementStatusApplet",
                                            null,
                                            true,       // IsReturnTo - calling applet will have a return link
                                            assetNo,
                                        success,
                                        ID,
                                        "Welririx.AssetManagement.Building.BuildingAssetInfoViewerApplet",
                                        assetNo
                                        );

                                    IsClean = true;
                                }
                                else
                                {
                                    result += bldg.RollBackTransaction("AddNewBuilding");
                                }
                            }
                        }			
					}
				}
			}
			catch(System.Exception exception)
			{
				((IBuilding)CompList.GetByID(m_ASSET)).RollBackTransaction("AddNewBuilding");
				OpenErrorBox(exception);
			}

			return result;
		}

		/// <summary>
		/// Serves whichever grid raised the event. It finds the collection bound to that grid,
		/// removes the first link component whose type code equals the first deleted key, accepts
		/// the edits and refreshes. If no item matches, the result stays Success and the edits are
		/// still accepted.
		/// </summary>
		public Result DeleteGridData()
		{
			Result result = Result.Success;

			GridState gridState = GetControlValue(VContext.SourceID) as GridState;
			bool needAcceptEdits = true;

			if (gridState != null)
			{
				// get the bind String
				Welririx.Core.Business.ComponentCollection collection = GetComponentProperty(gridState.Bind) as Welririx.Core.Business.ComponentCollection;
				if (collection != null)
				{
					// Only the first deleted key is handled, even if several rows were deleted.
					object deleteID = gridState.DeletedKeys[0];

				
					foreach( IComponent comp in collection)
					{			
						IBLDGLinkComponent linkComp = comp as IBLDGLinkComponent;
										
						// The loop breaks right after a successful Remove, so the enumeration
						// never continues over the changed collection.
						if( linkComp.ComponentType.Code == deleteID.ToString()  )
						{						
							// call business component delete method
							result = collection.Remove(comp);

							// delete is successfull. no need to iteration more.
							if (result.IsSuccess)
								break;
						}				
					}

					// accept edits only if remove is successful
					if (result.IsSuccess)
					{				
						if (needAcceptEdits)
							result = gridState.AcceptEdits();
					}

					// refresh grid
					if (result.IsSuccess)
					{
						result = gridState.Refresh(true);
					}
				}
				else
					result = new Result(30136, ResultSeverity.Error, "Could not find component collection " + gridState.Bind);
			}
			else
				result = new Result(30135, ResultSeverity.Error, "Could not find grid " + VContext.SourceID);


			return result;
		}

		#endregion

		#region Grid - Address Link

		/// <summary>
		/// OnAddrPopupClose receives the address the user picks in the popup.
		/// </summary>
		public Result AddressPopupRule()
		{			
			return CallChildApplet("Welririx.Property.AddressPopupApplet",new Welririx.UI.Web.Events.EventDelegate(OnAddrPopupClose),"");
		}

		/// <summary>
		/// Accepts either a grid state (its selected key) or a plain int. A key of 1 or less is
		/// ignored, and so is the default when nothing is passed. For keys = {42}: addrkey is 42,
		/// and if no linked address has key 42, a new AssetAddress loaded by that key is added and
		/// the grid refreshed.
		/// </summary>
		public Result OnAddrPopupClose(params object[] keys)
		{
			Result result = Result.Success;

			object key;
			int addrkey = 1;
			if (keys!=null&&keys.Length>0)
			{
				key = keys[0];
				if (key is GridState)
				{
					addrkey = (int)((GridState)key).SelectedKey; 
				}
				else if (key is System.Int32)
				{
					addrkey = (int)key; 
				}
			}
			else
			{
				key = null;
			}

			IBuilding bldg = (IBuilding) CompList.GetByID(m_ASSET);
			if (bldg!=null&&addrkey>1)
			{
				// check current grid for this address.
				bool found = false;
				IAssetAddressCollection addresses = bldg.Asset.AssetAddresses;
				foreach (IAssetAddress address in bldg.Asset.AssetAddresses)
				{
					if (address.Address.AddressKey==addrkey)
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					IAssetAddress newAssetAddress = (IAssetAddress)NewComponent("Welririx.AssetManagement.AssetAddress");
					newAssetAddress.Address.AddressKey=addrkey;
					newAssetAddress.Address.LoadByKey();
					addresses.Add(newAssetAddress);

					RefreshCurrentGrid();
				}
			}

			return result;
		}

        /// <summary>
        /// Removes the linked address whose key equals the first deleted grid key; the key is
        /// unboxed with an int cast, so the grid must supply integer keys.
        /// </summary>
        public Result DeleteAddressLinkRule()
        {
            Result res = Result.NoDataFound;
            object sender = GetControlValue(VContext.SourceID);

            if (sender is GridState)
            {
                ArrayList DeletedKeys = ((GridState)sender).DeletedKeys;
                if (DeletedKeys.Count > 0)
                {
                    IBuilding genl = (IBuilding)CompList.GetByID(m_ASSET);
                    if (genl != null)
                    {
						foreach (IAssetAddress address in genl.Asset.AssetAddresses)
                        {
                            if (address.Address.AddressKey == (int)DeletedKeys[0])
                            {
                                // The break right after Remove keeps the foreach from advancing
                                // over the modified collection.
                                genl.Asset.AssetAddresses.Remove(address);
                                break;
                            }
                        }
                    }
                }
            }
            return res;
        }
		/// <summary>
		/// Refreshes the address grid when it is among the control values; otherwise it refreshes
		/// every grid in the view, reloading the building by key after each refresh.
		/// </summary>
		public Result RefreshCurrentGrid()
		{
			Result result = Result.NoDataFound;

			IBuilding genl = (IBuilding) CompList.GetByID(m_ASSET);
			if (genl != null)
			{
				object sender = GetControlValue("gAddressesGrid");
				if (sender is GridState)
				{
					// just refresh the address fields that the user can't edit.
					((GridState)sender).Refresh(true);
					genl.LoadByKey();
				}
				else
				{
					// loop through all grids!
					System.Collections.IDictionaryEnumerator enumer = VContext.ControlValues.GetEnumerator();
					if (enumer!=null&&genl!=null)
					{
						while (enumer.MoveNext())
						{
							if (enumer.Value is GridState)
							{
								GridState gState = enumer.Value as GridState;
								gState.Refresh(true);
								genl.LoadByKey();
							}
						}
					}
				}
			}

			return result;
		}
		#endregion

        #region Floor Grid
        /// <summary>
        /// Adding or updating a floor runs in a child applet, and OnFloorLoadGrid refreshes the
        /// floor grid when it closes; the update form also receives the floor ID.
        /// </summary>
        public Result OnFloorAdd()
        {
            Result result = Result.Success;

            result = CallChildApplet("Welririx.AssetManagement.Building.AddCollBuildingFloorApplet",
                    new EventDelegate(OnFloorLoadGrid));

            return result;
        }
        public Result OnFloorUpd(string FloorID)
        {
            Result result = Result.Success;
            result = CallChildApplet("Welririx.AssetManagement.Building.UpdateCollBuildingFloorApplet",
                new EventDelegate(OnFloorLoadGrid),FloorID);
            return result;
        }
        /// <summary>
        /// Removes the floor matching the first deleted key, together with every pending room on
        /// that floor. For example, deleting floor "2" drops each room whose Floor.FloorID is "2".
        /// The room list is walked through a clone because removing from the list being enumerated
        /// would throw.
        /// </summary>
        public Result OnFloorDel()
        {
            Result result = Result.NoDataFound;
            GridState gridState = FindGridState("gdFloor");
            if (gridState != null)
            {
                ArrayList DeletedKeys = gridState.DeletedKeys;
                if (DeletedKeys.Count > 0)
                {
                    IBuilding bldgAssetObject = (IBuilding)CompList.GetByID(m_ASSET);
                    if (bldgAssetObject != null)
                    {
						foreach (IBuildingFloor bldgfloor in bldgAssetObject.Asset.BuildingFloors)
                        {
                            if (bldgfloor.FloorID == DeletedKeys[0].ToString())
                            {
								result += bldgAssetObject.Asset.BuildingFloors.Remove(bldgfloor);
                                break;
                            }
                        }
                        {
                            ArrayList rooms = (ArrayList)m_BldgRoomList.Clone();
                            foreach (IBuildingRoom room in rooms)
                            {
                                if (room.Floor.FloorID == DeletedKeys[0].ToString())
                                    m_BldgRoomList.Remove(room);
                            }
                        }
                    }
                }
            }
            // The room grid is rebuilt even when nothing was deleted, so it always matches
            // m_BldgRoomList.
            OnLoadBldgRoomGrid();
            return result;
        }

        public Result OnFloorLoadGrid( params object[] val)
        {
            Result res = Result.Success;

            GridState gState = (GridState)GetControlValueContaining("gdFloor");
            
            if (gState != null)
            {
                gState.Refresh(true );
            }
            return res;
        }
        #endregion  

        #region Building Room Grid

        /// <summary>
        /// Room add and update child applets return through OnLoadBldgRoomGrid, which rebuilds the
        /// room grid from m_BldgRoomList; the update form receives the room ID.
        /// </summary>
        public Result OnBldgRoomAdd()
        {
            Result result = Result.Success;

            result = CallChildApplet("Welririx.AssetManagement.Building.AddCollBuildingRoomApplet",
                    new EventDelegate(OnLoadBldgRoomGrid));

            return result;
        }
        // RoomID is the uid
        public Result OnBldgRoomUpd(string RoomID)
        {
            Result result = Result.Success;
            result = CallChildApplet("Welririx.AssetManagement.Building.UpdateCollBuildingRoomApplet",
                new EventDelegate(OnLoadBldgRoomGrid), RoomID);
            return result;
        }

        public Result OnBldgRoomDel()
        {
            Result result = Result.Success;
            GridState gState = FindGridState("gdRoom");

            // The first deleted key is cast to string before comparing with RoomID, and the break
            // right after Remove stops enumeration of the changed list.
            if (gState != null && gState.DeletedKeys != null)
            {
                string tmpDeletedKey = (string)gState.DeletedKeys[0];

                if ((m_BldgRoomList != null) && (m_BldgRoomList.Count > 0))
                {
                    foreach (IBuildingRoom bldgRoom in m_BldgRoomList)
                    {
                        if (bldgRoom.RoomID == tmpDeletedKey)
                        {
                            m_BldgRoomList.Remove(bldgRoom);
                            break;
                        }
                    }
                }
            }
            OnLoadBldgRoomGrid();

            return result;
        }

        /// <summary>
        /// Rebuilds the room grid from the pending list. Each row's values must follow the order in
        /// which the columns are added, and an empty or null list gives an empty table that clears
        /// the grid. The table is bound to the grid state when one exists, otherwise to the Grid
        /// control found on the page.
        /// </summary>
        public Result OnLoadBldgRoomGrid( params object[] val)
        {
            Result result = Result.Success;

            GridState gState = (GridState) GetControlValue("gdRoom");

            //	set up the table to hold the building rooms
            DataTable dt = new DataTable();
            dt.Columns.Add("gcRoomID", typeof(string));
            dt.Columns.Add("gcRoomDesc", typeof(string));
            dt.Columns.Add("gcRoomsFloorID", typeof(string));
            dt.Columns.Add("gcRoomType", typeof(string));
            dt.Columns.Add("gcRoomBuildingUse", typeof(string));
            dt.Columns.Add("gcFlooringType", typeof(string));
            dt.Columns.Add("gcCeilingType", typeof(string));
            dt.Columns.Add("gcCeilingHeight", typeof(double));
            dt.Columns.Add("gcRoomConstType", typeof(string));
            dt.Columns.Add("gcRoomDepth", typeof(double));
            dt.Columns.Add("gcRoomWidth", typeof(double));
            dt.Columns.Add("gcOccupancy", typeof(System.Int32)); // Integer column
            dt.Columns.Add("gcAreaSize", typeof(double));
            dt.Columns.Add("gcRoomAreaUM", typeof(string));
            dt.Columns.Add("gcRoomComments", typeof(string));


            if ((m_BldgRoomList != null) && (m_BldgRoomList.Count > 0))
            {
                // load up the collection
                foreach (IBuildingRoom bldgRoom in m_BldgRoomList)
                {
                    dt.Rows.Add(new object[] {	bldgRoom.RoomID.ToString(),
                        bldgRoom.Description.ToString(),
										 bldgRoom.Floor.FloorID.ToString(),
                        bldgRoom.Type.Code.ToString(),
                        bldgRoom.BuildingUse.Code.ToString(),
                        bldgRoom.FlooringType.Code.ToString(),
                        bldgRoom.CeilingType.Code.ToString(),
												 bldgRoom.CeilingHeight,
                        bldgRoom.ConstructionType.Code.ToString(),
                        bldgRoom.Depth,
                        bldgRoom.Width,
                        bldgRoom.MaximumOccupancy,
                        bldgRoom.AreaSize,
                        bldgRoom.AreaSizeUnitOfMeasure.Code.ToString(),
                        bldgRoom.Comments.ToString()
                                     });
                }
            }

            if (gState == null)
            {
                Grid grid = (Grid)FindControl("gdRoom");
                if (grid != null)
                {
                    grid.AddData(dt, false);
                }
            }
            if (gState != null)
            {
                gState.ClearData();
                gState.AddData(dt, false);
            }

            return result;
        }

        /// <summary>
        /// Adds each pending room to the store under the new building's key; nothing is added when
        /// the key is 1 or less or the list is empty.
        /// </summary>
        public Result AddBldgRoom(int AssetKey)
        {
            Result result = Result.Success;

            IBuilding bldgAsset = (IBuilding)CompList.GetByID(m_ASSET);

            if ((bldgAsset != null) && (m_BldgRoomList != null) && (AssetKey > 1) && (m_BldgRoomList.Count > 0))
            {
                foreach (IBuildingRoom bldgRoom in m_BldgRoomList)
                {
                    if (bldgRoom != null)
                    {
                        try
                        {
                            bldgRoom.Building.AssetKey = AssetKey;
                            // The room's Floor is swapped for the building's own floor object with
                            // the same FloorID, so the room is saved against that floor.
                            string sFloorID = bldgRoom.Floor.FloorID;

                            foreach (IBuildingFloor bldgFloor in bldgAsset.Asset.BuildingFloors)
                            {
                                if (bldgFloor.FloorID == sFloorID)
                                {
                                    bldgRoom.Floor = bldgFloor;
                                    break;
                                }
                            }
                            result += bldgRoom.AddRoom();
                        }
                        catch (System.Exception e)
                        {
                            // An exception on one room is recorded as fatal result 2254005, and
                            // the loop moves on to the next room.
                            result += new Result(2254005, ResultSeverity.Fatal, e);
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        public Result AssetPopupRule()
        {
            // OnAssocPopupClose receives the assets chosen in this popup.
            return CallChildApplet("Welririx.AssetManagement.AssocAssetPopupApplet",new EventDelegate(OnAssocPopupClose),
                96 ); 
        }

		/// <summary>
		/// Loads every entry of _AssocAssetList by key to fill a row of the associated-asset grid.
		/// The result is overwritten on each load, so only the last load's outcome is returned, and
		/// Hashtable enumeration gives no defined row order.
		/// </summary>
		public Result RefreshAssocGrid()
		{
			Result result = Result.Success;

			GridState gState = (GridState)GetControlValue("gBldgAssocAssets");

			// set up the table to hold the associated assets
			System.Data.DataTable dt = new System.Data.DataTable();
			dt.Columns.Add("gcAssetType",typeof(string));
			dt.Columns.Add("gcUnitID",typeof(string));
			dt.Columns.Add("gcUnitDesc",typeof(string));
            dt.Columns.Add("gcExpired", typeof(DateTime));
            dt.Columns.Add("gcQualifier", typeof(string));
            dt.Columns.Add("gcAssetsKey", typeof(int)); // Integer column

			if (_AssocAssetList != null && _AssocAssetList.Count > 0)
			{
				// load up the collection
				IDictionaryEnumerator enumer = _AssocAssetList.GetEnumerator();
				while (enumer.MoveNext())
				{
					IAsset assetObj = (IAsset)NewComponent ("Welririx.AssetManagement.Asset"); 
					assetObj.AssetKey = ((AssocAsset)enumer.Value).Key;
					result = assetObj.LoadByKey(); 	

					dt.Rows.Add(new object[] {	assetObj.AssetType.Description,
												 assetObj.FormattedAssetId,
												 assetObj.UnitDesc,
												 assetObj.ExpireDate,
												 assetObj.AddressQualifier,
												 assetObj.AssetKey
											 });

				}
			}

			// bind the new table.
			if (gState == null)
			{
				Grid grid = (Grid)FindControl("gBldgAssocAssets");
				if (grid != null)
				{
					grid.AddData(dt,false); 
				}
			}
			if (gState != null)
			{
				gState.ClearData();
				gState.AddData(dt,false);
			}		

			return result;
		}

		/// <summary>
		/// Gathers the chosen keys, either the selected grid rows or a single int above 1. It
		/// queues each key not already associated with the building into _CurAssocAssetList, then
		/// opens the floor and room popup with the building. The popup opens even when every chosen
		/// key was already associated.
		/// </summary>
		public Result OnAssocPopupClose(params object[] keys)
		{		
			Result result = Result.Success;

			object key;
			int[] assetKeys =null;
			if (keys!=null&&keys.Length>0)
			{
				key = keys[0];
				if (key is GridState)
				{
					assetKeys = GetSelectedKeys((GridState)key); 
				}
				else if (key is System.Int32)
				{
					if ((int) key > 1)
					{
						assetKeys = new int[1];
						assetKeys[0] = (int)key;
					}
				}
			}
			else
			{
				key = null;
			}

			// add the new assets to the AssocAssetList  
			if (assetKeys != null && assetKeys.Length > 0)
			{
				// get the comp list
				IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
				if (building != null)
				{
					foreach (int myKey in assetKeys)
					{
						// check current grid for this key.
						bool found = false;
						foreach (IAsset asset in building.AssociatedAssets)
						{
							if (asset.AssetKey == myKey)
							{
								found = true;
								break;
							}
						}
						if (!found)
						{
							_CurAssocAssetList.Add(myKey);
						}
					}

					if (result.IsSuccess)
					{
						// close processed - call the detach site pop-up
						CallChildApplet("Welririx.AssetManagement.Building.BuildingFloorRoomSiteApplet",new EventDelegate(OnFloorSiteClose), building);
					}		
				}
			}

			return result;
		}

		/// <summary>
		/// Gives every queued key the floor and room IDs of the building the popup returns,
		/// overwriting existing entries so that choosing an asset again moves it. For a queue {15,
		/// 22} with floor "1" and room "101", both keys map to AssocAsset(key, "1", "101"). The
		/// grid is then refreshed and the queue cleared.
		/// </summary>
		public Result OnFloorSiteClose(params object[] keys)
		{
			Result result = Result.Success;

			// save the bldg floor and bldg room	to the _CurAssocAssetList 
			if (keys != null && keys.Length > 0)
			{
				object key = keys[0];
				if (key is IBuilding)
				{
					IBuilding building = (IBuilding)CompList.GetByID(m_ASSET);
					if (building != null)
					{
						string newFloor = ((IBuilding)key).BuildingFloor.FloorID;
						string newRoom = ((IBuilding)key).BuildingRoom.RoomID;
						AssocAsset tempAsset;
						foreach (int AssetKey in _CurAssocAssetList)
						{						
							tempAsset = new AssocAsset(AssetKey,newFloor,newRoom);
							if (!_AssocAssetList.Contains(AssetKey))
							{
								_AssocAssetList.Add(AssetKey,tempAsset);
							}
							else
							{
								_AssocAssetList[AssetKey] = tempAsset;
							}
						}

						// refresh the associated assets grid
						if (result.IsSuccess)
						{
							RefreshAssocGrid(); 
							_CurAssocAssetList.Clear();
						}
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Hashtable compares boxed keys by value and type, so the deleted key must be an int to
		/// match the int keys stored by OnFloorSiteClose. The grid is rebuilt whether or not an
		/// entry was removed.
		/// </summary>
		public Result DeleteAssetLinkRule()
		{
			Result result = Result.NoDataFound;	
		
			object key = GetControlValue(VContext.SourceID);
			if (key is GridState)
			{
				ArrayList DeletedKeys = ((GridState)key).DeletedKeys;
				if (DeletedKeys.Count > 0)
				{
					if (_AssocAssetList.Contains(DeletedKeys[0]))
						_AssocAssetList.Remove(DeletedKeys[0]);
				}
			}

			result = RefreshAssocGrid();

			return result;
		}


		#region Grid Handling - Supporting Functions

		/// <summary>
		/// Returns one key per selected row, taken from the first cell whose bound column ends with
		/// "AssetKey", and null when no row is selected. A row without such a cell leaves its slot
		/// at 0, and int.Parse throws on non-numeric values.
		/// </summary>
		private int[] GetSelectedKeys(GridState gridState)
		{
			int[] keys=null;
			if (gridState.SelectedRows.Count>0)
			{
				keys = new int[gridState.SelectedRows.Count];
				int j = 0;
				foreach (GridState.GridRow grow in gridState.SelectedRows)
				{
					foreach (GridState.GridCell gcell in grow.Cells)
					{
						if (gcell.Column.ID!=null&&gcell.Column.Bind.EndsWith("AssetKey"))
						{
							keys[j++]=int.Parse(gcell.Value.ToString());
							break;
						}
					}
				}
			}

			return keys;
		}
		#endregion

       #region UpdateAssocAsset

        // Update AssocAsset(s) - Link to the Building Floor and Building Room
        private Result UpdateAssocAsset(int BldgKey)
        {
            // Each associated asset is first loaded as a generic asset to learn its type. The
            // component for that type is then created, loaded, pointed at the building through
            // Site.AssetKey and at the floor and room detail keys found by ID, and updated. A
            // floor or room that isn't found leaves its key at 1.
            Result result = Result.Success;

            int bldgfloorkey = 1;
            int bldgroomkey = 1;

            IBuilding bldg = (IBuilding)CompList.GetByID(m_ASSET);

            if (bldg != null)
            {
                {
                    IDictionaryEnumerator enumer = _AssocAssetList.GetEnumerator();

                    while (enumer.MoveNext())
                    {
                        string moniker;

                        IAsset assetObj = (IAsset)NewComponent("Welririx.AssetManagement.Asset");

                        if (assetObj != null)
                        {
                            assetObj.AssetKey = ((AssocAsset)enumer.Value).Key;
                            assetObj.LoadByKey();
                            moniker = AssetManagement.BaseClassUtil.GetAssetMonikerFromTypeCode(assetObj.AssetType.AssetType);
                            IComponent asset = NewComponent(moniker);
                            if (asset != null)
                            {
                                asset.SetProperty("AssetKey", ((AssocAsset)enumer.Value).Key);
                                asset.LoadByKey();
                                // Reset for every asset, so one asset's floor or room key never
                                // carries over to the next.
                                bldgfloorkey = bldgroomkey = 1;

								foreach (IBuildingFloor fl in bldg.Asset.BuildingFloors)
                                {
                                    if (fl.FloorID == ((AssocAsset)enumer.Value).Floor)
                                    {
                                        bldgfloorkey = fl.FloorDetailKey;
                                        break;
                                    }
                                }
								foreach (IBuildingRoom rm in bldg.Asset.BuildingRooms)
                                {
                                    if (rm.RoomID == ((AssocAsset)enumer.Value).Room)
                                    {
                                        bldgroomkey = rm.RoomDetailKey;
                                        break;
                                    }
                                }

                                asset.SetProperty("Site.AssetKey", BldgKey);
                                asset.SetProperty("BuildingFloor.FloorDetailKey", bldgfloorkey);
                                asset.SetProperty("BuildingRoom.RoomDetailKey", bldgroomkey);

                                result += asset.Update();
                            }
                        }
                    }
                }
            }
            return result;
        }

		#endregion 

		#region Helper Methods

		/// <summary>
		/// Matches a control key equal to the ID or containing "_" plus the ID, so "x_gdRoom"
		/// matches "gdRoom". Returns the first such value that is a GridState, compared by type
		/// name, or null when none is found.
		/// </summary>
		private GridState FindGridState(string sGridID)
		{
			string sGridSrch = "_" + sGridID;
			System.Collections.IDictionaryEnumerator enumer = VContext.ControlValues.GetEnumerator();

			while (enumer.MoveNext())
			{
				if (enumer.Key.ToString() == sGridID || enumer.Key.ToString().IndexOf(sGridSrch) != -1)
				{
						if (enumer.Value.GetType().FullName == "Welririx.UI.Web.Controls.GridState")
							return (GridState) enumer.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first control key ending with the given name, or an empty string when no key
		/// matches.
		/// </summary>
		private string GetGridName(string sName)
		{
			string sGridKey = "";
			string tmpKeyID = "";
			// Find the control value

			System.Collections.IDictionaryEnumerator enumer = VContext.ControlValues.GetEnumerator();
			if (enumer != null)
			{
				while (enumer.MoveNext())
				{
					tmpKeyID = enumer.Key.ToString();
				
					if (tmpKeyID.EndsWith(sName))
					{
						sGridKey = tmpKeyID;
						break;
					}
				}
			}
			return sGridKey;
		}
		#endregion
	}
}
