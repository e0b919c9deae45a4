/*
 * Opens a popup grid of a building's rooms. InitView acts only on an IBuilding argument, and only
 * when the "Building" component registered in SetDefaultValues exists. It then builds a DataTable
 * from the passed building's rooms, narrowed to its selected floor if one is set, and shows
 * BuildingRoomPopup.ascx with that table. OnCancelRoom closes the popup with false.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.Search;
	using System.Data;
	/// <summary>
	/// Summary description for BuildingRoomPopupApplet.
	/// </summary>
	public class BuildingRoomPopupApplet : SearchApplet
	{
		#region Set Default Values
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

			if( o is IBuilding )
			{
				IBuilding building = (IBuilding)this.CompList.GetByID("Building");
				if( building != null )
				{
					// The registered component only gates this path; the table is built from the
					// building passed in.
					building = (IBuilding)o;

					// create the data needed by the control
					DataTable table = new DataTable();
					this.SetupDataTable( building, table );

					// open up the Applet
					myResult += this.InitView(true, false, PagePath + "/Building/BuildingRoomPopup.ascx", table);
				}
			}

			return myResult;
		}
		#endregion

		private Result SetupDataTable(IBuilding oAsset, DataTable TempTable)
		{
			string strFloorID = null;

			// Each row array below must follow this column order: floor ID, room ID, detail key,
			// description.
			TempTable.Columns.Add("gcFloorID", typeof(string));
			TempTable.Columns.Add("gcRoomID", typeof(string));
			TempTable.Columns.Add("gcRoomKey", typeof(int));
			TempTable.Columns.Add("gcDescription", typeof(string));

			// The captions "Floor.FloorID" and "RoomID" equal the bind names that
			// BuildingFloorRoomSiteApplet compares when the popup closes.
			TempTable.Columns[0].Caption = "Floor.FloorID";
			TempTable.Columns[1].Caption = "RoomID";
			TempTable.Columns[2].Caption = "RoomDetailKey";
			TempTable.Columns[3].Caption = "Description";

			// Building Floor is optional so no worries if it's not set
			strFloorID = oAsset.BuildingFloor.FloorID;

			foreach (IBuildingRoom room in oAsset.Asset.BuildingRooms)
			{
				// A null or empty floor ID lists every room. Otherwise only rooms whose floor ID
				// is exactly equal, case included, are listed; for floor "F2", a room on "F2"
				// appears and a room on "f2" does not.
				if (strFloorID == null ||
					strFloorID == "" ||
					(strFloorID != null && strFloorID.Length > 0 && room.Floor.FloorID == strFloorID))
					TempTable.Rows.Add( new object[]{ room.Floor.FloorID.ToString(),
													room.RoomID.ToString(),
													room.RoomDetailKey,
													room.Description
													} );
			}

			return Result.Success;
		}

		public Result OnCancelRoom()
		{
			return base.CloseModalView(false);
		}
	}
}
