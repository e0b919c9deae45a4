/*
 * Configures the applet that creates a service inspection type detail, using building values. One
 * override names the building detail type and another names the building detail pop-up applet.
 * SetDefaultValues adds the building inspection detail type to CompList after the base defaults.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;

	/// <summary>
	/// Summary description for BLDGCreateServiceTypeDetailApplet.
	/// </summary>
	public class BLDGCreateServiceTypeDetailApplet : Welririx.AssetManagement.AssetCreateServiceTypeDetailApplet
	{
		

		protected override string m_MON_SERVINSPTYPEDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeDetail"; }
		}

		protected override string m_APP_SERVDETAILPOP
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceDetailPopApplet"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionDetail", "ServiceInspDetail");
			return result;
		}
	}
}
