/*
 * Configures the severity info applet for buildings. The override names the building severity
 * type, and SetDefaultValues adds the matching severity collection to CompList under ObsSeverity
 * after the base defaults.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;
	
	/// <summary>
	///		Summary description for BLDGServiceInspTypeObsSevInfoApplet.
	/// </summary>
	public class BLDGServiceInspTypeObsSevInfoApplet : Welririx.AssetManagement.AssetServiceInspTypeObsSevInfoApplet
	{
		

		protected override string m_MON_SERVINSPTYPEOBSEV
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObSeverity"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();

			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObSeverityCollection", "ObsSeverity");

			return result;
		}
	}
}
