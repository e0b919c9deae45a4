using System;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.Building
{
	/// <summary>
	/// This class provides the Add features of the Building Room View based on the controller that spawned it.
	/// </summary>
	public class AddBuildingRoomApplet : BuildingRoomApplet
	{
		#region Control Methods
		/// <summary>
		/// This method will initialize the view, sets the header title and launches the default room view
		/// </summary>
		/// <param name="AssetKey"></param>
		/// <returns></returns>
		public override Result InitView(object AssetKey)
		{
			Result result = Result.Success;
			
			// OnSaveRoom casts this value back to int, so InitView must run first.
			SaveStateValue("ASSETKEY", AssetKey);
			
			// Build the asset popup control target, set the header and target page
			result  = OpenModalWindow(PagePath + "/Building/BuildingRoomAdd.aspx", 600, 586, "Building Room");
			return result;
		}

		/// <summary>
		/// This method will add a new Building Room/Add the selected Room ID/Floor ID onto the system with the currently selected asset.
		/// </summary>
		/// <returns></returns>
		public Result OnSaveRoom()
		{
			Result result = Result.Success;
			bool blnValid = true;
			// Unboxing fails unless InitView stored an int under ASSETKEY.
			int assetKey = (int)GetStateValue("ASSETKEY");
			
			if (ValidatePageControls())
			{
				IBuildingRoom dbRoom = (IBuildingRoom) CompList.GetByID(m_ROOM);
				// Add to the database
				if (dbRoom !=null && assetKey > 1)
				{
					// Get Floor ID
					string strFloorID = GetControlValue("ebFloorID").ToString();
					// When the floor ID is empty, the lookup is skipped and the room keeps
					// whatever Floor it already has. The room can still be added.
					if(strFloorID!=null && strFloorID.Length>0)
					{
						// Get Floor Key
						bool blnFoundFloor = false;
						IBuildingFloorCollection floorCollection = (IBuildingFloorCollection) NewComponent("Welririx.AssetManagement.Building.BuildingFloorCollection");
						if (floorCollection != null)
						{
							floorCollection.Building = assetKey;
							// The load result is kept in result and later combined with the result
							// of AddRoom.
							result = floorCollection.Load();
							foreach(IBuildingFloor floor in floorCollection)
							{
								// Floor IDs are matched ignoring case. The room-ID duplicate check
								// below uses plain ==.
								if (floor.FloorID.ToUpper()==strFloorID.ToUpper())
								{
									dbRoom.Floor = floor;
									blnFoundFloor = true;
									break;
								}
							}
							// Text for an unknown floor comes from the localised string
							// "InvalidFloor". The room is then not added.
							if (!blnFoundFloor)
							{
								string strError = "InvalidFloor";
								LoadLocalString(ref strError, strError);
								SetValidationMessage("ebFloorID", strError);
								blnValid = false;
							}
						}
					}


					if (blnValid)
					{
						IBuildingRoomCollection compCol = (IBuildingRoomCollection) NewComponent("Welririx.AssetManagement.Building.BuildingRoomCollection");
						if (compCol != null)
						{
							//load all rooms
							compCol.Building = assetKey;
							compCol.Load();
							
							//check for duplicate roomid
							foreach(IBuildingRoom room in compCol)
							{
								// Case-sensitive comparison, so "r1" and "R1" count as different
								// rooms.
								if (room.RoomID==dbRoom.RoomID)
								{
									blnValid = false;
									SetValidationMessage("ebRoomID", "Duplicate Room ID found");
									break;
								}
							}
						}
					}

					if (blnValid)
					{
						// The building key is set only now, after both checks have passed.
						dbRoom.Building.AssetKey = assetKey;
						result += dbRoom.AddRoom();
						// The popup closes only when the add succeeds. Otherwise it stays open and
						// the failed result is returned.
						if (result.IsSuccess)
						{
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
