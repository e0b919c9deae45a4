namespace Welririx.AssetManagement.Building
{
	#region Using
	using Welririx.Core;
	using Welririx.Core.Business;
	#endregion

	/// <summary>
	/// Summary description for AddBuildingFloorApplet.
	/// </summary>
	public class AddBuildingFloorApplet : BuildingFloorApplet
	{
		/// <summary>
		/// Stores the building key in view state before the popup opens. OnSaveFloor reads it back
		/// with an int cast, so the key must be a boxed int.
		/// </summary>
		public override Result InitView(object AssetKey)
		{
			Result result = Result.Success;
			//Load the Floors storing the Building Key in State
			this.SaveStateValue("ASSETKEY",AssetKey);

			result = this.OpenModalWindow(PagePath + "/Building/BuildingFloorAdd.aspx", 600, 536, "Building Floor");
			return result;
		}

		/// <summary>
		/// Removes ASSETKEY once the applet is done, so the next InitView starts without the
		/// previous building's key.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings ();
			this.ClearStateValue("ASSETKEY");
		}
		/// <summary>
		/// Add the new BuildingFloor to the database
		/// </summary>
		/// <returns></returns>
		public Result OnSaveFloor()
		{
			// If page validation fails, Success is still returned. The problems are reported as
			// validation messages on the controls.
			Result myResult = Result.Success;
			bool FloorPass = true;
			//Check Buildingkey
			int intBuildingkey = (int)this.GetStateValue("ASSETKEY");
			if (this.ValidatePageControls())
			{
				// Unless a key above 1 is in state, no floor is added and error 30137 is returned.
				// Key values of 1 or less count as not set, since new floor and room keys default
				// to 1. The same error is returned when no floor component is found.
				IBuildingFloor floor = (IBuildingFloor)this.CompList.GetByID(m_FLOOR);

				//check for unique primary key FloorID
				if (floor != null && intBuildingkey > 1)
				{
					// Checks that FloorID is unique among the floors already saved for this
					// building. The comparison uses string ==, so it is case-sensitive.
					IBuildingFloorCollection col = (IBuildingFloorCollection)this.NewComponent("Welririx.AssetManagement.Building.BuildingFloorCollection");
					if (col != null)
					{
						col.Building = intBuildingkey;
						col.Load();
						foreach (IBuildingFloor fl in col)
						{
							if (fl.FloorID == floor.FloorID)
							{
								FloorPass = false;
								base.SetValidationMessage ("ebFloorID","Duplicate Floor ID found");
								break;
							}
						}
					}

					//proceed if Floor ok
					if (FloorPass) 
					{
						// set apppropriate default if not supplied
						floor.Building.AssetKey = intBuildingkey;
						// Every floor added here gets Position 1.
						floor.Position = 1;

						// start add transaction
						myResult = floor.BeginTransaction("AddFloor");
						// Add only runs after the transaction has started. A failed Add is rolled
						// back. The popup closes only after a commit.
						if (myResult.IsSuccess)
						{
							myResult += floor.Add();

							if(myResult.IsSuccess)
							{
								//Commit the changes
								myResult += floor.CommitTransaction("AddFloor");
								myResult += this.CloseModalView();
							}
							else
							{
								myResult += floor.RollBackTransaction("AddFloor");
							}
						}
					}
				}
				else
					myResult = new Result(30137, ResultSeverity.Error, "No building to add the floor to");

			}

			return myResult;
		}
	}
}
