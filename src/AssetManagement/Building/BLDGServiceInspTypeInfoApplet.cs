namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;

	/// <summary>
	///		Summary description for BLDGServiceInspTypeInfoApplet.
	/// </summary>
	public class BLDGServiceInspTypeInfoApplet : Welririx.AssetManagement.AssetServiceInspTypeInfoApplet
	{
		
		protected override int m_InspTypeParentAccessGroupKey
		{
			get { return 3788; }//top level asset inspection access group key for building			
		}

		protected override string m_InspTypeAccessGroupPath
		{
			// BLDGUpdateServiceInspApplet returns the same path, so change both together.
			get { return "Asset Management/Building/Building/Inspections/"; }//top Access Group for Asset Inspections		
		}

		protected override string m_MON_SERVINSPTYPE
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionType"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			
			// The single type and its collection are both registered, under different keys.
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionType","InspType");
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeCollection","InspTypes");

			return result;
		}
	}
}
