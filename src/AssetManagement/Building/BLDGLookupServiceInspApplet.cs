/*
 * Configures the service inspection lookup for buildings. It supplies the asset type value, the
 * path of the lookup control, and a delete that loads a building inspection by number before
 * removing it.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.AssetManagement;
	using Welririx.AssetManagement.Building;
	
	/// <summary>
	///		Summary description for BLDGLookupServiceInspApplet.
	/// </summary>
	public class BLDGLookupServiceInspApplet : Welririx.AssetManagement.LookupServiceInspApplet
	{
		
		protected override int m_AssetType
		{
			get { return 96; }
		}

		protected override string PageUrl
		{
			get{return PagePath + "/Building/BLDGLookupServiceInsp.ascx"; }
		}

		/// <summary>
		/// Deletes only when the load succeeds and finds a row. For example, for a number with no
		/// row, LoadByKey's no-data result is returned and Delete is never called.
		/// </summary>
		protected override Result DeleteInspection(int InspKey)
		{
			Result result = Result.Success;

			IBLDGServiceInspection obj = (IBLDGServiceInspection)NewComponent("Welririx.AssetManagement.Building.BLDGServiceInspection", CurrentUser);
			obj.InspectionNumber = InspKey;
			result = obj.LoadByKey();
			
			if (result.IsSuccess && result.IsNoDataFound == false)
			{
				result = obj.Delete();
			}

			return result;
		}
	}
}
