/*
 * Configures the component info applet for buildings. m_MON_SERVTYPES names the building
 * inspection type, and SetDefaultValues adds that same type to CompList under InspType after the
 * base defaults.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;
	
	/// <summary>
	///		Summary description for BLDGServiceInspCompInfoApplet.
	/// </summary>
	public class BLDGServiceInspCompInfoApplet : Welririx.AssetManagement.AssetServiceInspCompInfoApplet
	{
		

		protected override string m_MON_SERVTYPES
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionType"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();

			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionType", "InspType");

			return result;
		}
	}
}
