/*
 * Configures the type detail page applet for buildings. The override names the building
 * create-detail applet, and SetDefaultValues adds the building inspection-type detail collection
 * to CompList under DetailLinks after the base defaults.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;
	
	/// <summary>
	///		Summary description for BLDGServiceTypeDetailPageApplet.
	/// </summary>
	public class BLDGServiceTypeDetailPageApplet : Welririx.AssetManagement.AssetServiceTypeDetailPageApplet
	{
		

		protected override string m_APP_CREATESERVDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGCreateServiceTypeDetailApplet"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeDetailCollection", "DetailLinks");
			return result;
		}
	}
}
