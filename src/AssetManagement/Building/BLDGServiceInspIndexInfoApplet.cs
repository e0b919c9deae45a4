/*
 * Configures the index info applet for buildings. It supplies the asset type value 96, the name of
 * the building inspection-type index type, and a CompList entry for the matching index collection,
 * added after the base defaults.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;

	/// <summary>
	/// Summary description for BLDGServiceInspIndexInfoApplet.
	/// </summary>
	public class BLDGServiceInspIndexInfoApplet : Welririx.AssetManagement.AssetServiceInspIndexInfoApplet
	{
		

		protected override int m_AssetType
		{
			get { return 96; }
		}

		protected override string m_MON_SERVINSPNDX
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeIndex"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeIndexCollection", "InspIndexes");

			return result;
		}
	}
}
