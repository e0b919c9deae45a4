namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.Core.Business;

	/// <summary>
	/// Summary description for AddCollBuildingFloorApplet.
	/// </summary>
	public class AddCollBuildingFloorApplet : BuildingFloorApplet
	{
		/// <summary>
		/// No asset key is stored here. This variant works on the parent applet's in-memory floor
		/// collection, before the building exists.
		/// </summary>
		public override Result InitView()
		{
			Result result = Result.Success;
			result = this.OpenModalWindow(PagePath + "/Building/BuildingFloorAdd.aspx", 600, 536, "Building Floor");
			return result;
		}

		/// <summary>
		/// Add the new BuildingFloor to the database
		/// </summary>
		/// <returns></returns>
		public Result OnSaveFloor()
		{
			Result myResult = Result.Success;
			bool FloorPass = true;

			if (this.ValidatePageControls())
			{
				// This is the parent's FloorCollection property, which is the building component's
				// own collection. A floor added here becomes part of the building when it is
				// saved.
				IBuildingFloorCollection collection = (IBuildingFloorCollection)this.GetDelegateProperty(this.ParentDelegate, "FloorCollection");
				//move floor in to new floor
				IBuildingFloor floor = (IBuildingFloor)this.CompList.GetByID(m_FLOOR);
				//check for unique primary key FloorID
				if (floor != null && collection != null)
				{
					foreach (IBuildingFloor fl in collection)
					{
						// Case-sensitive FloorID match, the same as in the database variant.
						if (fl.FloorID == floor.FloorID)
						{
							FloorPass = false;
							base.SetValidationMessage ("ebFloorID","Duplicate Floor ID found");
							break;
						}
					}

					//proceed if Floor ok
					if (FloorPass) 
					{
						// Position is always 1, as in AddBuildingFloorApplet.
						floor.Position = 1;
						myResult = collection.Add(floor);

						myResult += this.CloseModalView();
					}
				}
			}

			return myResult;
		}
	}
}
