/*
 * Runs a two-step modal wizard that moves the assets of one building from a floor and/or room to
 * another floor and/or room. InitView stores the building key and opens the entry page. OnNextPage
 * turns the typed floor and room IDs into keys, then shows the grid page listing the matching
 * assets. OnMoveAssets writes the destination keys onto each selected asset. Five integer keys
 * carry the wizard across requests through the applet's state store, and the floor and room lookup
 * popups pass the source control's ID through a per-instance session entry.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.AssetManagement;
using Welririx.UI.Web.Events;

namespace Welririx.AssetManagement.Building
{
	public class MoveBuildingAssetsApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region Constants
		private const string SESSION_POPUP_SOURCE="_SOURCE";
		/// <summary>
		/// The instance ID is used as a prefix, so two open instances of this applet keep separate
		/// popup-source entries in the shared session.
		/// </summary>
		protected string SessionPopupSource
		{
			get { return VContext.InstanceId+MoveBuildingAssetsApplet.SESSION_POPUP_SOURCE; }
		}
		#endregion
		#region Member Variables
		/// <summary>
		/// Throughout the applet the value 1 means "no floor or room chosen": validation treats a
		/// key still at 1 as not found, and SetEditBoxes only fills boxes for keys above 1.
		/// </summary>
		protected int m_AssetKey = 1;
		protected int m_FromFloorKey = 1;
		protected int m_FromRoomKey = 1;
		protected int m_ToFloorKey = 1;
		protected int m_ToRoomKey = 1;
		#endregion 

		#region Overriden Functions
		
		/// <summary>
		/// Persists the five keys between requests; RetrieveStateSettings reads back the same five
		/// names and CleanUpStateSettings clears them, so all three must stay in step.
		/// </summary>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings (final);
			SaveStateValue("ASSETKEY",m_AssetKey);
			SaveStateValue("FROMFLOORKEY",m_FromFloorKey);
			SaveStateValue("FROMROOMKEY",m_FromRoomKey);
			SaveStateValue("TOFLOORKEY",m_ToFloorKey);
			SaveStateValue("TOROOMKEY",m_ToRoomKey);
		}

		/// <summary>
		/// Converter.CastToInt turns each stored object back into an int before the base class
		/// restores its own state.
		/// </summary>
		protected override Result RetrieveStateSettings()
		{
			this.m_AssetKey = Converter.CastToInt(GetStateValue("ASSETKEY"));
			this.m_FromFloorKey = Converter.CastToInt(GetStateValue("FROMFLOORKEY"));
			this.m_FromRoomKey = Converter.CastToInt(GetStateValue("FROMROOMKEY"));
			this.m_ToFloorKey = Converter.CastToInt(GetStateValue("TOFLOORKEY"));
			this.m_ToRoomKey = Converter.CastToInt(GetStateValue("TOROOMKEY")); 
			return base.RetrieveStateSettings();
		}
		protected override void CleanUpStateSettings()
		{
			ClearStateValue("ASSETKEY");
			ClearStateValue("FROMFLOORKEY");
			ClearStateValue("FROMROOMKEY");
			ClearStateValue("TOFLOORKEY");
			ClearStateValue("TOROOMKEY");
			base.CleanUpStateSettings ();
		}

		/// <summary>
		/// <para>This function initializes the view.</para>
		/// </summary>
		/// <param name="AssetKey">
		/// <para>The key of the building whose assets are to be moved.</para>
		/// </param>
		/// <returns>
		/// <para>The result of opening the modal window.</para>
		/// </returns>
		public override Result InitView(object AssetKey)
		{
			Result result = Result.Success ;
			// A key that is not an int is ignored, leaving m_AssetKey at 1.
			if (AssetKey is int)
				m_AssetKey = (int) AssetKey;
			string res="MoveBuildingAssets";
			result += LoadLocalString(ref res,res);
			// The modal title is the localized "MoveBuildingAssets" string, looked up with the
			// resource name itself as the default text.
			result = OpenModalWindow(base.PagePath + "/Building/MoveBuildingAssets.aspx",600,586,res);
			return result;
		}

		protected override Result SetDefaultValues()
		{
			Result result = Result.Success ;
			result= base.SetDefaultValues ();
			// Registers the asset collection under "Assets"; LoadAssetsGrid and the grid page look
			// it up by that ID, so this must run first.
			IAssetCollection coll = (IAssetCollection)NewComponent("Welririx.AssetManagement.AssetCollection");
			CompList.Add(coll,"Assets");
			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			// Edit boxes are filled only on the entry page; the grid page has no floor or room
			// boxes.
			if(Page.ViewPage == "MoveBuildingAssets.aspx")
				result = SetEditBoxes();
			result+= base.InitialLoad();
			return result;
		}

		public Result OnNextPage()
		{
			Result result = Result.Success;
			// When validation fails, the view stays on the entry page and the validation messages
			// set on the boxes are shown.
			if(ValidateFloorAndRooms())
			{
				result+= SetViewPage(PagePath + "/Building/MoveBuildingAssetsGrid.aspx");
				result += LoadAssetsGrid();
			}
			return result;
		}

		public Result OnPreviousPage()
		{
			Result result = Result.Success;
			result+= SetViewPage(PagePath + "/Building/MoveBuildingAssets.aspx");
			// Refills the entry boxes from the keys resolved earlier, because the typed text is
			// not kept once the view moves to the grid.
			result += SetEditBoxes();
			return result;
		}
		/// <summary>
		/// Returns true only when each side names at least one of floor or room and every entered
		/// ID resolves to a key in the building. Every failing check adds its own validation
		/// message instead of stopping at the first one.
		/// </summary>
		private bool ValidateFloorAndRooms()
		{
			bool valid = true;
			string from_floor =  (GetControlValue("ebFromFloor")).ToString();
			string from_room = (GetControlValue("ebFromRoom")).ToString();
			string to_floor = (GetControlValue("ebToFloor")).ToString();
			string to_room = (GetControlValue("ebToRoom")).ToString();
			#region Required Field Validation

			// For each side, one of floor or room is enough; only both empty is rejected.
			if(from_floor == "" && from_room == "")
			{
				string res = "FromRequired";
				LoadLocalString(ref res,res);
				SetValidationMessage("ebFromFloor",res);
				valid = false;
			}
			if(to_floor == "" && to_room =="")
			{
				string res = "ToRequired";
				LoadLocalString(ref res,res);
				SetValidationMessage("ebToFloor",res);
				valid = false;
			}
			#endregion  Required Field Validation
			if(valid)
			{
				// The keys are reset before lookup, so a side left blank passes 1, and IDs found
				// on an earlier attempt are not reused.
				m_FromFloorKey = 1;
				m_FromRoomKey = 1;
				m_ToFloorKey = 1;
				m_ToRoomKey = 1;
				// If the building component cannot be created, validation passes with all four
				// keys left at 1.
				IBuilding building = (IBuilding)NewComponent("Welririx.AssetManagement.Building.Building");
				if(building != null)
				{
					building.AssetKey = m_AssetKey;
					building.LoadByKey();
					if(from_floor != "")
					{
						foreach(IBuildingFloor floor in building.Asset.BuildingFloors)
						{
							// IDs are compared case-insensitively by upper-casing both sides, so
							// "b2" matches floor "B2".
							if(floor.FloorID.ToUpper() == from_floor.ToUpper())
							{
								m_FromFloorKey = floor.FloorDetailKey;
								break;
							}
						}
						if(m_FromFloorKey == 1)
						{
							valid = false;
							string fl = "FloorInvalid";
							LoadLocalString(ref fl,fl);
							SetValidationMessage("ebFromFloor",fl);
						}
					}
					if(from_room != "")
					{
						foreach(IBuildingRoom room in building.Asset.BuildingRooms)
						{
							if(room.RoomID.ToUpper() == from_room.ToUpper())
							{
								m_FromRoomKey = room.RoomDetailKey;
								// A room that exists but sits on a different floor than the one
								// entered is rejected. Its key is still recorded, so the following
								// not-found check does not fire as well.
								if(from_floor != "" && room.Floor.FloorID.ToUpper() != from_floor.ToUpper())
								{
									valid = false;
									string rf = "RoomNotOnFloor";
									LoadLocalString(ref rf,rf);
									SetValidationMessage("ebFromRoom",rf);
								}
								break;
							}
						}
						// The key is still 1 only when no room ID matched.
						if(m_FromRoomKey == 1)
						{
							valid = false;
							string rm = "RoomInvalid";
							LoadLocalString(ref rm,rm);
							SetValidationMessage("ebFromRoom",rm);
						}
					}
					if(to_floor != "")
					{
						foreach(IBuildingFloor floor in building.Asset.BuildingFloors)
						{
							if(floor.FloorID.ToUpper() == to_floor.ToUpper())
							{
								m_ToFloorKey = floor.FloorDetailKey;
								break;
							}
						}
						if(m_ToFloorKey == 1)
						{
							valid = false;
							string fl = "FloorInvalid";
							LoadLocalString(ref fl,fl);
							SetValidationMessage("ebToFloor",fl);
						}
					}
					if(to_room != "")
					{
						foreach(IBuildingRoom room in building.Asset.BuildingRooms)
						{
							if(room.RoomID.ToUpper() == to_room.ToUpper())
							{
								m_ToRoomKey = room.RoomDetailKey;
								if(to_floor != "" && room.Floor.FloorID.ToUpper() != to_floor.ToUpper())
								{
									valid = false;
									string rf = "RoomNotOnFloor";
									LoadLocalString(ref rf,rf);
									SetValidationMessage("ebToRoom",rf);
								}
								break;
							}
						}
						if(m_ToRoomKey == 1)
						{
							valid = false;
							string rm = "RoomInvalid";
							LoadLocalString(ref rm,rm);
							SetValidationMessage("ebToRoom",rm);
						}
					}
				}
			}
			return valid;
		}
		public Result LoadAssetsGrid()
		{
			Result res = Result.Success ;
			// Lists the assets of the building held in m_AssetKey, filtered by the source floor
			// and room keys. A side left blank passes 1 for that filter.
			IAssetCollection coll = (IAssetCollection) CompList.GetByID("Assets");
			coll.Site = m_AssetKey;
			coll.SetProperty("BuildingFloor",m_FromFloorKey);
			coll.SetProperty("BuildingRoom",m_FromRoomKey);
			res+=coll.Load();
			return res;
		}
		/// <summary>
		/// One floor component and one room component are reused for the source and destination
		/// lookups; each is reloaded by key before its ID is copied into the box.
		/// </summary>
		private Result SetEditBoxes()
		{
			Result result = Result.Success;
			IBuildingFloor floor = (IBuildingFloor)NewComponent("Welririx.AssetManagement.Building.BuildingFloor");
			IBuildingRoom room = (IBuildingRoom)NewComponent("Welririx.AssetManagement.Building.BuildingRoom");
			if(m_FromFloorKey >1)
			{
				floor.FloorDetailKey = m_FromFloorKey;
				floor.LoadByKey();
				UI.Web.Controls.EditBox ebFromFloor = (UI.Web.Controls.EditBox)FindControl("ebFromFloor");
				if(ebFromFloor!=null)
					ebFromFloor.Text = floor.FloorID;
			}
			if(m_FromRoomKey >1)
			{
				room.RoomDetailKey = m_FromRoomKey;
				room.LoadByKey();
				UI.Web.Controls.EditBox ebFromRoom = (UI.Web.Controls.EditBox)FindControl("ebFromRoom");
				if(ebFromRoom!=null)
					ebFromRoom.Text = room.RoomID;
			}
			if(m_ToFloorKey >1)
			{
				floor.FloorDetailKey = m_ToFloorKey;
				floor.LoadByKey();
				UI.Web.Controls.EditBox ebToFloor = (UI.Web.Controls.EditBox)FindControl("ebToFloor");
				if(ebToFloor!=null)
					ebToFloor.Text = floor.FloorID;
			}
			if(m_ToRoomKey >1)
			{
				room.RoomDetailKey = m_ToRoomKey;
				room.LoadByKey();
				UI.Web.Controls.EditBox ebToRoom = (UI.Web.Controls.EditBox)FindControl("ebToRoom");
				if(ebToRoom!=null)
					ebToRoom.Text = room.RoomID;
			}
			return result;
		}
		public Result OnMoveAssets()
		{
			Result result = Result.Success;
			UI.Web.Controls.GridState grid = (UI.Web.Controls.GridState)GetControlValue("gAssets");
			if(grid!=null)
			{
				IAsset asset = (IAsset)NewComponent("Welririx.AssetManagement.Asset");
				if(asset != null)
				{
					// A single asset component is reused for every selected row, reloaded by the
					// key read from the row's AssetKey cell.
					if(grid.SelectedRows.Count >0)
					{
						foreach(UI.Web.Controls.GridState.GridRow row in grid.SelectedRows)
						{
							int assetKey = Converter.CastToInt(row.Cells.GetByInternalColumnID("AssetKey").Value);
							asset.AssetKey = assetKey;
							Result loaded = asset.LoadByKey();
							result += loaded;
							// Rows whose asset fails to load or returns no data are skipped. A
							// load failure is still added to the result, so the dialog stays open.
							if(loaded.IsSuccess && !loaded.IsNoDataFound)
							{
								IComponent comp = asset.Detail;
								// Both destination keys are written even when that side was left
								// blank, in which case the value is 1.
								comp.SetProperty("BuildingFloor.FloorDetailKey",m_ToFloorKey);
								comp.SetProperty("BuildingRoom.RoomDetailKey",m_ToRoomKey);
								// Finds the first public UpdateAsset method taking no parameters
								// on the detail's runtime type, invokes it, and casts the returned
								// object to Result.
								Type t = comp.GetType();
								System.Reflection.MethodInfo[] methods = t.GetMethods();
								foreach(System.Reflection.MethodInfo method in methods)
								{
									if(method.Name == "UpdateAsset" && method.GetParameters().Length == 0)
									{
										result+= (Result)method.Invoke(comp,null);
										break;
									}
								}
							}
						}
						// The success message and modal close happen only when every load and
						// update succeeded.
						if(result.IsSuccess)
						{
							string mes = "SuccessfullyMovedAssets";
							LoadLocalString(ref mes,mes);
							OpenMessageBox(mes);
							result+=CloseModalView();
						}
					}
					else
					{
						string mes = "Select Asset(s) to Move";
						OpenMessageBox(mes);
					}
				}
			}
			return result;
		}

		public Result OnCancelFloorRoom()
		{
			return CloseModalView(true);
		}

		public Result OnFloorPopup()
		{
			Result result = Result.Success;
			IBuilding b = (IBuilding)NewComponent("Welririx.AssetManagement.Building.Building");
			if(b!=null)
			{
				b.AssetKey = m_AssetKey;
				result = b.LoadByKey();
				// Records which control opened the popup, so OnFloorPopupClose knows which box to
				// fill; the loaded building is passed to the popup applet.
				VContext.Session[SessionPopupSource] = VContext.SourceID;
				CallChildApplet("Welririx.AssetManagement.Building.BuildingFloorPopupApplet",new Welririx.UI.Web.Events.EventDelegate(OnFloorPopupClose),new object[]{b});
			}
			return result;
		}

		public Result OnFloorPopupClose(params object[] keys)
		{
			Result result = Result.Success;
			// Does nothing unless the popup returned at least one value and the session still
			// holds the source control ID, which is removed here so a later close cannot reuse it.
			if( keys != null && keys.Length > 0 && VContext.Session[SessionPopupSource] != null)
			{
				string field;
				object key;
				string searchResult=null;
				field = (string) VContext.Session[SessionPopupSource];
				VContext.Session.Remove(SessionPopupSource);
				key = keys[0];
				// A grid result supplies its selected key; a non-empty string is used as is; any
				// other value passes null to the source control.
				if (key is UI.Web.Controls.GridState) 
				{
					searchResult = (string) ((UI.Web.Controls.GridState) key).SelectedKey;
				} 
				else if (key is string && ((string) key) != null && ((string) key).Length > 0)
				{
					searchResult = (string) key;
				}
				SetControlValue(field,searchResult);
			}
			return result;
		}

		public Result OnRoomPopup()
		{
			Result result = Result.Success;
			IBuilding b = (IBuilding)NewComponent("Welririx.AssetManagement.Building.Building");
			if(b!=null)
			{
				b.AssetKey = m_AssetKey;
				result = b.LoadByKey();
				VContext.Session[SessionPopupSource] = VContext.SourceID;
				// Uses the same session slot as the floor popup, so only one lookup popup can be
				// pending per applet instance.
				CallChildApplet("Welririx.AssetManagement.Building.BuildingRoomPopupApplet",new Welririx.UI.Web.Events.EventDelegate(OnRoomPopupClose),new object[]{b});
			}
			return result;
		}

		public Result OnRoomPopupClose(params object[] keys)
		{
			Result result = Result.Success;
			if( keys != null && keys.Length > 0 && VContext.Session[SessionPopupSource] != null)
			{
				string field;
				field = (string) VContext.Session[SessionPopupSource];
				VContext.Session.Remove(SessionPopupSource);
				object key = keys[0];
				if (key is UI.Web.Controls.GridState) 
				{
					UI.Web.Controls.GridState grid = keys[0] as UI.Web.Controls.GridState;
					if(grid != null && grid.SelectedRows.Count > 0)
					{
						// For every selected row, the room ID goes to the source control. The
						// floor ID goes to the control whose ID has "Room" replaced by "Floor",
						// for example from ebFromRoom to ebFromFloor. With several rows selected,
						// the last row's values remain.
						foreach(UI.Web.Controls.GridState.GridRow row in grid.SelectedRows)
						{
							foreach(UI.Web.Controls.GridState.GridCell cell in row.Cells)
							{
								if(cell.Column.ID != null)
								{
									// Cells are matched by their bind path, not their column ID;
									// only cells whose column has an ID are examined.
									if(cell.Column.Bind.CompareTo("Floor.FloorID") == 0)
										SetControlValue(field.Replace("Room","Floor"),cell.Value.ToString());
									if(cell.Column.Bind.CompareTo("RoomID") == 0)
										SetControlValue(field,cell.Value.ToString());
								}
							}
						}
					}
				}
			}
			return result;
		}
		#endregion
	}
}
