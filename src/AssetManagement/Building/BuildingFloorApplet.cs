/*
 * Base for the floor add and update applets. SetDefaultValues empties the component list and
 * registers one new BuildingFloor under the key m_FLOOR, and the subclasses fetch it with
 * GetByID(m_FLOOR).
 */
using System;

namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;

	/// <summary>
	/// Summary description for BuildingFloorApplet.
	/// </summary>
	public abstract class BuildingFloorApplet : ChildVisualApplet
	{
		protected const string m_FLOOR = "BuildingFloor";
		protected string SessionPopupSource
		{
			get
			{
				return this.VContext.InstanceId + "_SOURCE";
			}
		}

		protected override Result SetDefaultValues()
		{
			Result myResult = Result.Success;
			try
			{
				myResult = base.SetDefaultValues();
				// remove default add non-spatial asset
				if (this.CompList != null)
				{
					// The list is emptied first so m_FLOOR is the only component the floor pages
					// bind to.
					this.CompList.Clear();
				}
				// add default BuildingFloor
				this.CompList.Add(this.NewComponent("Welririx.AssetManagement.Building.BuildingFloor", this.Context.CurrentUser), BuildingFloorApplet.m_FLOOR);
			}
			catch (Exception ex)
			{
				// An exception is shown in an error box, and the method still returns the base
				// result.
				base.OpenErrorBox(ex);
			}
			return myResult;
		}
	}
}
