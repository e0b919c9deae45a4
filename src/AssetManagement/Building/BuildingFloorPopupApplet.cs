/*
 * Opens a popup grid listing a building's floors. InitView acts only on an IBuilding argument, and
 * only when the "Building" component registered in SetDefaultValues exists. It then builds a
 * two-column DataTable from the passed building's floors and shows BuildingFloorPopup.ascx with
 * that table. OnCancelFloor closes the popup with false.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.Search;
	using System.Data;

	/// <summary>
	/// Summary description for BuildingFloorPopupApplet.
	/// </summary>
	public class BuildingFloorPopupApplet : SearchApplet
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
					myResult += this.InitView(true, false, PagePath + "/Building/BuildingFloorPopup.ascx", table);
				}
			}

			return myResult;
		}
		#endregion

		private Result SetupDataTable(IBuilding oAsset, DataTable TempTable)
		{
			// Each row array below must give the floor ID first and the description second,
			// matching this column order.
			TempTable.Columns.Add("gcFloorID", typeof(string));
			TempTable.Columns.Add("gcDescription", typeof(string));

			TempTable.Columns[0].Caption = "FloorID";
			TempTable.Columns[1].Caption = "Description";

			// One row is added per floor in the building's BuildingFloors, so an empty collection
			// gives an empty grid.
			foreach (IBuildingFloor floor in oAsset.Asset.BuildingFloors)
			{
				TempTable.Rows.Add( new object[]{ floor.FloorID.ToString(),
													floor.Description
												} );
			}

			return Result.Success;
		}

		public Result OnCancelFloor()
		{
			return base.CloseModalView(false);
		}
	}
}
