using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;


namespace Welririx.AssetManagement.Building
{
	/// <summary>
	/// This class provides the Update features of the Building Room object based on the controller that spawned it.
	/// </summary>
	public class UpdateBuildingRoomApplet : BuildingRoomApplet
	{
		#region Control Methods
		/// <summary>
		/// This method will initialize the view, sets the header title and launches the default room view
		/// </summary>
		/// <param name="AssetKey"></param>
		/// <param name="RoomKey"></param>
		/// <returns></returns>
		public Result InitView(object AssetKey, object RoomKey)
		{
			Result result = Result.Success;

			// The base OnPopupFloor reads this value to choose between loading the building by key
			// and copying the parent's floors.
			SaveStateValue("ASSETKEY", AssetKey);
			
			IBuildingRoom dbRoom = (IBuildingRoom)CompList.GetByID(m_ROOM);
			if(dbRoom!=null)
			{
				// RoomKey must be a boxed int, or the cast throws.
				dbRoom.RoomDetailKey = (int)RoomKey;
				result = dbRoom.LoadByKey();
				// Only a missing row keeps the window closed. Any other result still opens it.
				if(!result.IsNoDataFound)
				{
					// Build the asset popup control target, set the header and target page
					result  = OpenModalWindow(PagePath + "/Building/BuildingRoomAdd.aspx", 600, 586, "Building Room");
				}
			}
			return result;
		}
		#endregion
		#region Page setup
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			IBuildingRoom dbRoom = (IBuildingRoom)CompList.GetByID(m_ROOM);
			if(dbRoom!=null)
			{
				//need to disable the room id textbox
				EditBox roomID = (EditBox)FindControl("ebRoomID");
				if (roomID != null)
				{
					roomID.Enabled = false;
				}

				//need to populate the floor
				EditBox buildingFloor = (EditBox)FindControl("ebFloorID");
				if(buildingFloor!=null)
				{
					// dbRoom.Floor must be set by the load, or this line throws.
					buildingFloor.Text = dbRoom.Floor.FloorID;
				}
			}
			result = base.InitialLoad();
			
			return result;
		}
		#endregion

	

		/// <summary>
		/// This method will save the Building Room and then close the current view.
		/// </summary>
		/// <returns></returns>
		public Result OnSaveRoom()
		{
			Result result = Result.Success;
			bool blnValidFloor = true;

			if (ValidatePageControls())
			{
				IBuildingRoom dbRoom = (IBuildingRoom)CompList.GetByID(m_ROOM);
				if(dbRoom!=null)
				{
					// Get Floor ID
					string strFloorID = GetControlValue("ebFloorID").ToString();
					// An empty floor ID skips the check, and the room is saved with its current
					// floor.
					if(strFloorID!=null && strFloorID.Length>0)
					{
						// Get Floor Key
						bool blnFoundFloor = false;
						IBuildingFloorCollection floorCollection = (IBuildingFloorCollection) NewComponent("Welririx.AssetManagement.Building.BuildingFloorCollection");
						if (floorCollection != null)
						{
							// Floors are read from the database for the room's building, not taken
							// from the parent view.
							floorCollection.Building = dbRoom.Building.AssetKey;
							result = floorCollection.Load();
							foreach(IBuildingFloor floor in floorCollection)
							{
								// The match ignores case, so "f1" finds "F1", and the room takes
								// the loaded floor object.
								if (floor.FloorID.ToUpper()==strFloorID.ToUpper())
								{
									dbRoom.Floor = floor;
									blnFoundFloor = true;
									break;
								}
							}
							if (!blnFoundFloor)
							{
								string strError = "InvalidFloor";
								// The message text is looked up by the key "InvalidFloor". The
								// field is marked and the room is not saved.
								LoadLocalString(ref strError, strError);
								SetValidationMessage("ebFloorID", strError);
								blnValidFloor = false;
							}
						}
					}
					if (blnValidFloor)
					{
						result += dbRoom.UpdateRoom();
						if (result.IsSuccess)
						{
							// The window closes only when the update succeeded.
							result += CloseModalView();
						}
					}
				}
			}
			return result;
		}
	}
}
