/*
 * Adds a room to a building that is still held only in memory. The entered room goes into the
 * parent applet's RoomCollection list instead of being saved, after its Room ID and Floor ID are
 * checked against the parent's room and floor lists. The modal window then closes.
 */
using System;
using System.Collections;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.Building
{
	public class AddCollBuildingRoomApplet : BuildingRoomApplet
	{
		#region Control Methods
		public override Result InitView()
		{
			Result result = Result.Success;
			
			result  = OpenModalWindow(PagePath + "/Building/BuildingRoomAdd.aspx", 600, 586, "Building Room");
			return result;
		}

		public Result OnSaveRoom()
		{
			Result result = Result.Success;
			bool blnValid = true;

			if (ValidatePageControls())
			{
				ArrayList roomCol = (ArrayList)GetDelegateProperty(ParentDelegate, "RoomCollection");
				IBuildingRoom dbRoom = (IBuildingRoom)CompList.GetByID(m_ROOM);
				if (dbRoom !=null && roomCol !=null)
				{
					if (roomCol !=null && roomCol.Count > 0)
					{
						foreach(IBuildingRoom room in roomCol)
						{
							// Room IDs compare case-insensitively, so "r101" counts as a duplicate
							// of an existing "R101".
							if (room.RoomID.ToUpper()==dbRoom.RoomID.ToUpper())
							{
								blnValid = false;
								SetValidationMessage("ebRoomID", "Duplicate Room ID found");
								break;
							}
						}
					}
					if (blnValid)
					{
						// Get the Floor ID
						string strFloorID = GetControlValue("ebFloorID").ToString();
						// An empty Floor ID skips the floor check, and the room is still added.
						if (strFloorID.Length > 0)
						{
							blnValid = false;
							IBuildingFloorCollection floorCol = (IBuildingFloorCollection)GetDelegateProperty(ParentDelegate, "FloorCollection");
							foreach (IBuildingFloor floor in floorCol)
							{
								if (floor.FloorID.ToUpper() == strFloorID.ToUpper())
								{
									// The listed floor's own spelling is stored, so typing "f2"
									// against floor "F2" keeps "F2".
									dbRoom.Floor.FloorID = floor.FloorID;
									blnValid = true;
									break;
								}
							}
							if (!blnValid)
							{
								SetValidationMessage("ebFloorID", "Invalid Floor ID");
							}
						}
						if (blnValid)
						{
							roomCol.Add(dbRoom);
							result += CloseModalView();
						}
					}
				}
			}
			return result;
		}
		#endregion

	}
}
