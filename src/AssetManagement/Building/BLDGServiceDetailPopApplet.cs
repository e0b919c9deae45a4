/*
 * Configures the detail pop-up applet for buildings. The overrides name the building inspection
 * detail type and the building page-select and create-detail applets. SetDefaultValues registers
 * the detail type in CompList after the base defaults. BLDGCreateServiceTypeDetailApplet names
 * this applet in turn, so the two refer to each other by name.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.AssetManagement;
	
	/// <summary>
	///		Summary description for BLDGServiceDetailPopApplet.
	/// </summary>
	public class BLDGServiceDetailPopApplet : Welririx.AssetManagement.AssetServiceDetailPopApplet
	{
		
	
		protected override string m_MON_SERVINSPDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionDetail"; }
		}

		protected override string m_APP_SERVINSPDETAILPAGESEL
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceDetailPageSelectApplet"; }			
		}

		protected override string m_APP_SERVINSPCREATEDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGCreateServiceTypeDetailApplet"; }				
		}
		
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionDetail", "ServiceInspDetail");
			return result;
		}
	}
}
