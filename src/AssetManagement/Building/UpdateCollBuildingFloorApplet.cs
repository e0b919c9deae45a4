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
	/// Summary description for UpdateCollBuildingFloorApplet.
	/// </summary>
	public class UpdateCollBuildingFloorApplet : BuildingFloorApplet
	{
		/// <summary>
		/// Load the requested BuildingFloor record of the active Asset
		/// </summary>
		/// <param name="FloorID"></param>
		/// <returns></returns>
		public override Result InitView(object FloorID)
		{
			Result result = Result.Success;
			// OnSaveFloor uses this ID to find the entry to replace, since the ID field is
			// disabled in this view.
			this.SaveStateValue("FLOORID",FloorID);
			//load the floor in memory
			IBuildingFloorCollection collection = (IBuildingFloorCollection)this.GetDelegateProperty(this.ParentDelegate, "FloorCollection");
			IBuildingFloor floor = (IBuildingFloor)this.CompList.GetByID(m_FLOOR);
			if (floor != null && collection != null)
			{
				foreach (IBuildingFloor fl in collection)
				{
					// The compare is exact and case-sensitive. With no match, the component keeps
					// its earlier values and the window still opens.
					if (fl.FloorID == FloorID.ToString())
					{
						floor.CopyFrom(fl);
						break;
					}
				}
			}

			result = this.OpenModalWindow(PagePath + "/Building/BuildingFloorAdd.aspx", 600, 536, "Building Floor");
			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			// disable edit
			EditBox edit = (EditBox)this.FindControl("ebFloorID");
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
			// State must hold FLOORID from InitView, or ToString throws.
			string strFloorID = this.GetStateValue("FLOORID").ToString();
			if (this.ValidatePageControls())
			{
				// The collection must not be null here, because the foreach below does not check
				// it.
				IBuildingFloorCollection collection = (IBuildingFloorCollection)this.GetDelegateProperty(this.ParentDelegate, "FloorCollection");
				IBuildingFloor floor = (IBuildingFloor)this.CompList.GetByID(m_FLOOR);
				if (floor != null)
				{
					//move floor from collection and put new floor in
					foreach (IBuildingFloor fl in collection)
					{
						if (fl.FloorID == strFloorID)
						{
							// The loop always breaks right after changing the collection, so
							// enumeration never continues over it. If Remove fails, nothing is
							// added back.
							myResult = collection.Remove(fl);
							if (!myResult.IsSuccess) break;

							// Move it to position one.
							floor.Position = 1;

							myResult = collection.Add(floor);
							break;
						}
					}

					// The window closes even when no entry matched the stored ID.
					myResult += this.CloseModalView();
				}
			}

			return myResult;
		}
	}
}
