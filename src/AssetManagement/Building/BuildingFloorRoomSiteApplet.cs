/*
 * Runs a modal dialog for choosing a floor, and optionally a room, of a building. InitView applies
 * the caller's building to the "Building" component and opens BuildingFloorRoomSite.aspx.
 * InitialLoad shows the building ID, and for an asset key of 1 or less it refills the building's
 * floors and rooms with copies of the parent's FloorCollection and RoomCollection. The popup
 * handlers pass this building to the floor and room popup applets, which list its floors or rooms,
 * and their close handlers write the picked IDs into BuildingFloor and BuildingRoom.
 * OnSaveFloorRoom resolves those IDs to detail keys and closes with the building.
 */
using System;

namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Events;

	/// <summary>
	/// Summary description for BuildingFloorRoomSiteApplet.
	/// </summary>
	public class BuildingFloorRoomSiteApplet : ChildVisualApplet
	{
		#region Set Default Values
		/// <summary>
		/// Once the base defaults succeed, a Building component is registered under "Building";
		/// every handler below fetches it by that key.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result myResult = base.SetDefaultValues();

			if (myResult.IsSuccess)
			{
				this.CompList.Add("Welririx.AssetManagement.Building.Building", "Building");
			}

			return myResult;
		}
		#endregion

		#region Initialise and Load Views
		/// <summary>
		/// Set up and open the windowing applets
		/// </summary>
		public override Result InitView(object o)
		{
			Result myResult = Result.Success;

			// An argument that is not an IBuilding opens nothing and returns Success.
			if( o is IBuilding )
			{
				IBuilding building = (IBuilding)this.CompList.GetByID("Building");
				if( building != null )
				{
					// The caller's building is applied through CopyFrom to the registered
					// component, which the later handlers read.
					building.CopyFrom( (IBuilding)o );
				}
				string OperationSummary = "BuildingFloorRoomSite";
				// The window title is looked up with the key "BuildingFloorRoomSite", starting
				// from that same text.
				myResult += this.LoadLocalString(ref OperationSummary, OperationSummary);

				myResult = this.OpenModalWindow(PagePath + "/Building/BuildingFloorRoomSite.aspx", 400, 236, OperationSummary);
			}

			return myResult;
		}
		#endregion

		protected override Result InitialLoad()
		{
			Result myResult = Result.Success;

			IBuilding building = (IBuilding)this.CompList.GetByID("Building");

			if( building != null )
			{
				Label label = (Label)this.FindControl("lbBuildingID");
				if (label != null)
				{
					label.Text = "Building ID: " + building.ID;
				}
			}

			// For a key of 1 or less, the building's floors and rooms are rebuilt from the
			// parent's in-memory collections, so the popups list the parent's entries.
			if (building.AssetKey <= 1)
			{
				// clear the collections
				building.Asset.BuildingRooms.Clear();

				// need to copy the collections in
				System.Collections.ArrayList rooms = (System.Collections.ArrayList)this.GetDelegateProperty
																					(this.ParentDelegate,
																					"RoomCollection");
				// RoomCollection is read as an ArrayList; a null or empty list leaves the building
				// with no rooms.
				if (rooms != null && rooms.Count > 0)
				{
					foreach (IBuildingRoom room in rooms)
					{
						IBuildingRoom newroom = (IBuildingRoom)this.NewComponent("Welririx.AssetManagement.Building.BuildingRoom");
						newroom.CopyFrom(room);
						// The floor ID is set on each copy because the room popup filters rooms by
						// Floor.FloorID and OnSaveFloorRoom matches on it.
						newroom.Floor.FloorID = room.Floor.FloorID;
						myResult += building.Asset.BuildingRooms.Add(newroom);
					}
				}

				// clear the collections
				building.Asset.BuildingFloors.Clear();

				// copy the BuildingFloorCollection
				IBuildingFloorCollection floors = (IBuildingFloorCollection)this.GetDelegateProperty
																			(this.ParentDelegate,
																			"FloorCollection");
				foreach (IBuildingFloor floor in floors)
				{
					IBuildingFloor newfloor = (IBuildingFloor)this.NewComponent("Welririx.AssetManagement.Building.BuildingFloor");
					newfloor.CopyFrom(floor);
					myResult += building.Asset.BuildingFloors.Add(newfloor);
				}
			}
			// Base loading runs only after the collections are in place.
			myResult += base.InitialLoad();
			return myResult;
		}

		public Result OnFloorPopup()
		{
			Result myResult = Result.Success;

			IBuilding building = (IBuilding)this.CompList.GetByID("Building");
			if( building != null )
			{
				// The popup receives this building and reports its choice back through
				// OnFloorPopupClose.
				myResult = this.CallChildApplet("Welririx.AssetManagement.Building.BuildingFloorPopupApplet",
					new EventDelegate(OnFloorPopupClose),
					building);
			}

			return myResult;
		}

		public Result OnFloorPopupClose(params object[] keys)
		{
			Result myResult = Result.Success;

			string strFloorID = null;
			object key;

			// check if an asset has been selected and then go to display
			if (keys != null && keys.Length > 0)
			{
				key = keys[0];

				// A grid state gives its SelectedKey as the floor ID, and a non-empty string is
				// taken as it is. Anything else, including no arguments, leaves strFloorID null
				// and the building unchanged.
				if (key is GridState)
				{
					strFloorID = (string)((GridState)key).SelectedKey;
				}	// a string should be returned by popup
				else if (key is String &&
					(string)key != null &&
					((string)key).Length > 0)
				{
					strFloorID = (string)key;
				}
			}
			else
			{
				key = null;
			}

			IBuilding building = (IBuilding)this.CompList.GetByID("Building");

			if( building != null && strFloorID != null )
			{
				building.BuildingFloor.FloorID = strFloorID;
			}

			return myResult;
		}

		public Result OnRoomPopup()
		{
			Result myResult = Result.Success;

			IBuilding building = (IBuilding)this.CompList.GetByID("Building");
			if( building != null )
			{
				myResult = this.CallChildApplet( "Welririx.AssetManagement.Building.BuildingRoomPopupApplet",
					new EventDelegate(OnRoomPopupClose),
					building);
			}

			return myResult;
		}

		public Result OnRoomPopupClose(params object[] keys)
		{
			Result myResult = Result.Success;
			object key;

			IBuilding building = (IBuilding)this.CompList.GetByID("Building");

			// check if an asset has been selected and then go to display
			if (building != null)
			{
				if (keys != null && keys.Length > 0)
				{
					key = keys[0];

					// Every selected row is scanned, so with several rows the last matching cells
					// win; for example, rows (F1, R1) then (F2, R7) leave floor F2 and room R7.
					if (key is GridState)
					{
						GridState grid = keys[0] as GridState;

						if( grid != null )
						{
							if( grid.SelectedRows.Count > 0)
							{
								foreach (GridState.GridRow row in grid.SelectedRows)
								{
									foreach(GridState.GridCell cell in row.Cells)
									{
										// only add if the column exists
										if(cell.Column.ID != null)
										{
											// These bind names equal the column captions that
											// BuildingRoomPopupApplet sets.
											if( cell.Column.Bind.CompareTo("RoomID") == 0 )
											{
												building.BuildingRoom.RoomID = cell.Value.ToString();
											}
											else if( cell.Column.Bind.CompareTo("Floor.FloorID") == 0 )
											{
												building.BuildingFloor.FloorID = cell.Value.ToString();
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					key = null;
				}
			}

			return myResult;
		}

		public Result OnCancelFloorRoom()
		{
			// Cancel closes with -1, whereas a successful save closes with the building.
			return base.CloseModalView(-1);
		}

		public Result OnSaveFloorRoom()
		{
			Result myResult = Result.Success;

			IBuilding building = (IBuilding)this.CompList.GetByID("Building");

			string strRoomID = building.BuildingRoom.RoomID;
			string strFloorID = building.BuildingFloor.FloorID;

			bool blnRoomFound = false;
			bool blnFloorFound = false;
			bool blnAllowClose = false;

			if (building != null)
			{
				// A room ID takes precedence, and the room must match on both room ID and floor
				// ID, ignoring case; for example, room "r1" on floor "f2" matches a stored room
				// "R1" on floor "F2".
				if (strRoomID != NullDefault.StringDefault)
				{
					// get the RoomDetailKey
					foreach (IBuildingRoom room in building.Asset.BuildingRooms)
					{
						if (room.RoomID.ToUpper().Equals(strRoomID.ToUpper()) &&
							room.Floor.FloorID.ToUpper().Equals(strFloorID.ToUpper()))
						{
							// Save the RoomDetailKey as RoomDKey
							building.BuildingRoom.RoomDetailKey = room.RoomDetailKey;
							blnRoomFound = true;
							blnAllowClose = true;
							break;
						}
					}

					// With no match a message box opens, blnAllowClose stays false, and the dialog
					// remains open.
					if (!blnRoomFound)
					{
						string strRoomNotValid = "Session Expired";
						myResult += this.LoadLocalString(ref strRoomNotValid, "FloorRoomNotValid");
						// should always have a valid room selected anyway
						// validation is not really required here.
						base.OpenMessageBox(strRoomNotValid);
					}
				}
				else if (strFloorID != NullDefault.StringDefault)
				{
					// get the FloorDetailKey
					foreach (IBuildingFloor floor in building.Asset.BuildingFloors)
					{
						// With only a floor ID, the first floor whose ID matches, ignoring case,
						// supplies its FloorDetailKey.
						if (floor.FloorID.ToUpper().Equals(strFloorID.ToUpper()))
						{
							// Save the FloorDetailKey
							building.BuildingFloor.FloorDetailKey = floor.FloorDetailKey;
							blnFloorFound = true;
							blnAllowClose = true;
							break;
						}
					}

					if (!blnFloorFound)
					{
						string strFloorNotValid = "";
						myResult += this.LoadLocalString(ref strFloorNotValid, "InvalidFloor");
						base.OpenMessageBox(strFloorNotValid);
					}
				}
				else
				{
					// if no Room or Floor entered then can exit
					blnAllowClose = true;
				}

				// The dialog closes only for a resolved room, a resolved floor or no selection at
				// all, and it hands the building back as its result.
				if (blnAllowClose)
				{
					myResult += this.CloseModalView(building);
				}
			}
			return myResult;
		}
	}
}
