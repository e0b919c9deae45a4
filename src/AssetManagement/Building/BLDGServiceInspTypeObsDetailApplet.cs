/*
 * Extends the observation detail applet's defaults for buildings. Once the base defaults are in
 * place, it adds the building inspection-type observation to CompList under InspTypeObs.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;
	
	/// <summary>
	///		Summary description for BLDGServiceInspTypeObsDetailApplet.
	/// </summary>
	public class BLDGServiceInspTypeObsDetailApplet : Welririx.AssetManagement.AssetServiceInspTypeObsDetailApplet
	{
		
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservation","InspTypeObs");
			return result;
		}
	}
}
