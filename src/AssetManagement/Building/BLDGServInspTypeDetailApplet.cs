/*
 * Extends the inspection-type detail applet's defaults for buildings. After the base defaults are
 * set, it adds the building service inspection type to CompList under InspType.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;

	/// <summary>
	/// Summary description for BLDGServInspTypeDetailApplet.
	/// </summary>
	public class BLDGServInspTypeDetailApplet : Welririx.AssetManagement.AssetServInspTypeDetailApplet
	{
		
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();

			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionType","InspType");
			return result;
		}
	}
}
