namespace Welririx.AssetManagement.Building
{
	#region Using
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Events;
	#endregion

	/// <summary>
	/// Summary description for UpdateBuildingFloorApplet.
	/// </summary>
	public class UpdateBuildingFloorApplet : BuildingFloorApplet
	{
		/// <summary>
		/// Load the requested BuildingFloor record of the active Asset
		/// </summary>
		/// <param name="FloorKey"></param>
		/// <returns></returns>
		public override Result InitView(object FloorKey)
		{
			Result myResult = Result.Success;
			IBuildingFloor floor = (IBuildingFloor)this.CompList.GetByID(m_FLOOR);
			if(floor != null)
			{
				// FloorKey must be a boxed int, or the cast throws.
				floor.FloorDetailKey = (int)FloorKey;
				myResult = floor.LoadByKey();
				// The window opens only when a row was found. On NoDataFound that result is
				// returned and no window is shown.
				if (myResult.IsSuccess && !myResult.IsNoDataFound)
				{
					myResult = this.OpenModalWindow(PagePath + "/Building/BuildingFloorAdd.aspx", 600, 536, "Building Floor");
				}
			}
			return myResult;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			// disable edit
			EditBox edit = (EditBox)this.FindControl("ebFloorID");
			// The floor ID identifies the record and stays read-only while updating.
			if (edit != null)
			{
				edit.Enabled = false;
			}
			result = base.InitialLoad ();

			return result;
		}
		/// <summary>
		/// Update the changes to the BuildingFloor record
		/// </summary>
		/// <returns></returns>
		public Result OnSaveFloor()
		{
			Result myResult = Result.Success;
			if (this.ValidatePageControls())
			{
				IBuildingFloor floor = (IBuildingFloor)this.CompList.GetByID(m_FLOOR);
				if (floor != null)
				{
					// start update transaction
					myResult = floor.BeginTransaction("AddFloor");
					if (myResult.IsSuccess)
					{
						myResult += floor.Update();

						if(myResult.IsSuccess)
						{
							//Commit the changes
							myResult += floor.CommitTransaction("AddFloor");
							// The window closes only after a successful commit. On a failed update
							// the window stays open with the result after rollback.
							myResult += this.CloseModalView();
						}
						else
						{
							myResult += floor.RollBackTransaction("AddFloor");
						}
					}
				}
			}

			return myResult;
		}
	}
}
