/*
 * Shared base for the room add and update applets. It keeps one room component in the component
 * list under m_ROOM and the building's asset key in state, and it runs the floor picker.
 * OnPopupFloor saves in session which control should receive the chosen floor, then opens the
 * floor popup with OnPopupFloorClose as its close handler. OnPopupFloorClose reads that session
 * entry back and fills that control.
 */
using System;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;

namespace Welririx.AssetManagement.Building
{
	public abstract class BuildingRoomApplet : ChildVisualApplet
	{
		#region Constants
		protected const string m_ROOM = "BuildingRoom";
		#endregion
		#region Attributes
		/// <summary>
		/// 1 is the default. OnPopupFloor treats only values above 1 as a stored building key, and
		/// otherwise reads floors from the parent.
		/// </summary>
		protected int m_AssetKey = 1;
		#endregion
		#region Properties
		protected string SessionPopupSource
		{
			// The key is built from the applet instance, so each instance has its own session slot
			// for the popup's source control.
			get { return VContext.InstanceId + "_SOURCE"; }
		}
		#endregion
		#region Setup
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			try
			{
				// Resets the asset key to the default of 1 until an InitView stores a real one.
				SaveStateValue("ASSETKEY", 1);

				result = base.SetDefaultValues();
				//revert the default behaviour
				if(CompList!=null)
				{
					// The base defaults are cleared so that the list holds only the one room
					// component added next under m_ROOM.
					CompList.Clear();
				}

				CompList.Add(NewComponent("Welririx.AssetManagement.Building.BuildingRoom", Context.CurrentUser), m_ROOM);
			}
			catch (System.Exception exception)
			{
				// Exceptions are shown in an error box, and the result reached before the failure
				// is returned.
				OpenErrorBox(exception);
			}

			return result;
		}
		#endregion

		#region Control Methods

		/// <summary>
		/// This method will pop up an asset grid to select the floor from.
		/// </summary>
		/// <returns></returns>
		public Result OnPopupFloor()
		{
			Result result = Result.Success;

			m_AssetKey = (int)GetStateValue("ASSETKEY");
			IBuilding building = (IBuilding)NewComponent("Welririx.AssetManagement.Building.Building");


			if(building!=null)
			{
				//as needed, pre load the correct asset information
				if(m_AssetKey>1)
				{
					building.AssetKey = m_AssetKey;
					result = building.LoadByKey();
				}
				else
				{
					//load the information in memory if needed
					IBuildingFloorCollection dbFloorCollection = (IBuildingFloorCollection)GetDelegateProperty(ParentDelegate, "FloorCollection");
					// With no stored building, floors come from the parent's FloorCollection, and
					// each is copied into a new floor component for the popup. Only the result of
					// the last Add is kept.
					foreach(IBuildingFloor dbFloor in dbFloorCollection)
					{
						IBuildingFloor newFloor = (IBuildingFloor)NewComponent("Welririx.AssetManagement.Building.BuildingFloor");
						newFloor.CopyFrom(dbFloor);
						result = building.Asset.BuildingFloors.Add(newFloor);
					}
				}

				if(result.IsSuccess && !(result.IsNoDataFound))
				{
					// Saves the source control ID so that OnPopupFloorClose knows which box to
					// fill.
					VContext.Session[SessionPopupSource] = VContext.SourceID;

					EventDelegate eventDelegate = new EventDelegate(OnPopupFloorClose);
					result = 
						CallChildApplet("Welririx.AssetManagement.Building.BuildingFloorPopupApplet","Welririx.AssetManagement.Building.BuildingFloorPopupApplet",false,eventDelegate,new Object[] {building});
				}
			}
			return result;
		}

		/// <summary>
		/// On Close handler for the popup that will populate the assetid that has been selected onto the asset popup control.
		/// </summary>
		/// <param name="keys"></param>
		/// <returns></returns>
		public Result OnPopupFloorClose(params Object[] keys)
		{
			Result result = Result.Success;

			if(keys!=null && keys.Length>0)
			{
				if(keys[0] is GridState && VContext.Session[SessionPopupSource] != null)
				{
					String SourceFocus = (String)VContext.Session[SessionPopupSource];

					// The entry is removed before use, so a later close with no new popup finds
					// nothing and changes nothing.
					VContext.Session.Remove(SessionPopupSource);

					GridState state = keys[0] as GridState;
					if(state!=null && state.SelectedRows.Count>0)
					{
						foreach(GridState.GridRow row in state.SelectedRows)
						{
							foreach(GridState.GridCell cell in row.Cells)
							{
								// Only cells bound to FloorID are written, and each match is
								// written into the same control in turn.
								if (cell.Column.ID != null && (cell.Column.Bind.CompareTo("FloorID")==0))
								{
									SetControlValue(SourceFocus, cell.Value.ToString());
								}
							}
						}
					}
				}
			}

			// Returns success whatever the keys held.
			return Result.Success;
		}

		#endregion
		
		protected override void CleanUpStateSettings()
		{
			ClearStateValue("ASSETKEY");
			ClearStateValue("ROOMID");
			base.CleanUpStateSettings();
		}
	}
}
