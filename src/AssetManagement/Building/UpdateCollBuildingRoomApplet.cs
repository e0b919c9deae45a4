/*
 * Edits a room in a building's in-memory room list owned by the parent applet. InitView remembers
 * the room ID in state, copies the matching room into the single room component and opens the
 * modal window. InitialLoad locks the Room ID box and fills the floor box. OnSaveRoom checks the
 * floor against the parent's floors and swaps the edited room in for the entry with the remembered
 * ID.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.AssetManagement.Building
{
	public class UpdateCollBuildingRoomApplet : BuildingRoomApplet
	{

		#region Control Methods
		public override Result InitView(object RoomID)
		{
			Result result = Result.Success;
			
			SaveStateValue("ROOMID", RoomID);

			ArrayList roomCol = (ArrayList)GetDelegateProperty(ParentDelegate, "RoomCollection");
			IBuildingRoom dbRoom = (IBuildingRoom)CompList.GetByID(m_ROOM);

			if (dbRoom!=null && roomCol !=null)
			{
				foreach(IBuildingRoom room in roomCol)
				{
					// Rooms match by exact string. If none matches, the component keeps its
					// defaults and the window still opens.
					if (room.RoomID==RoomID.ToString())
					{
						dbRoom.CopyFrom(room);
						dbRoom.Floor.FloorID = room.Floor.FloorID;
						break;
					}
				}
			}
			result  = OpenModalWindow(PagePath + "/Building/BuildingRoomAdd.aspx", 600, 586, "Building Room");
			return result;
		}
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			
			EditBox roomID = (EditBox)FindControl("ebRoomID");
			if (roomID != null)
			{
				// The Room ID is locked because OnSaveRoom finds the entry to replace by the ID
				// stored in InitView.
				roomID.Enabled = false;
			}

			IBuildingRoom dbRoom = (IBuildingRoom)CompList.GetByID(m_ROOM);
			if(dbRoom!=null)
			{
				EditBox buildingFloor = (EditBox)FindControl("ebFloorID");
				if(buildingFloor!=null)
				{
					buildingFloor.Text = dbRoom.Floor.FloorID;
				}
			}
			result = base.InitialLoad();
			
			return result;
		}

		public Result OnSaveRoom()
		{
			Result result = Result.Success;
			string strRoomID = GetStateValue("ROOMID").ToString();
			bool blnValidFloor = true;
			if (ValidatePageControls())
			{
				ArrayList roomCol = (ArrayList)GetDelegateProperty(ParentDelegate, "RoomCollection");
				IBuildingRoom dbRoom = (IBuildingRoom)CompList.GetByID(m_ROOM);
				if (dbRoom != null)
				{
					// Get the Floor ID
					string strFloorID = GetControlValue("ebFloorID").ToString() ;
					// An empty Floor ID skips the floor check.
					if (strFloorID.Length > 0)
					{
						blnValidFloor = false;
						IBuildingFloorCollection floorCol = (IBuildingFloorCollection)GetDelegateProperty(ParentDelegate, "FloorCollection");
						foreach (IBuildingFloor floor in floorCol)
						{
							// This floor match is case-sensitive, so "f2" does not match "F2".
							if (floor.FloorID==strFloorID)
							{
								dbRoom.Floor.FloorID = strFloorID;
								blnValidFloor = true;
								break;
							}
						}
						if (!blnValidFloor)
						{
							SetValidationMessage("ebFloorID", "Invalid Floor ID");
						}
					}
					if (blnValidFloor)
					{
						foreach(IBuildingRoom room in roomCol)
						{
							if (room.RoomID==strRoomID)
							{
								// The loop breaks right after Remove, so the list is not
								// enumerated after it changes. The edited room is appended, so it
								// moves to the end of the list. If no entry matches, nothing
								// changes and the window stays open.
								roomCol.Remove(room);
								if (!result.IsSuccess)
								{
									break;
								}
								roomCol.Add(dbRoom);
								result += CloseModalView();
								break;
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
