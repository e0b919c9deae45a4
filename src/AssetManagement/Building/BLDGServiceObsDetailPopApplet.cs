/*
 * Configures the observation detail pop-up for buildings with three names: the building inspection
 * observation type, and the building page-select and create-detail applets.
 * BLDGServiceDetailPopApplet names those two applets as well.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.AssetManagement;

	/// <summary>
	///		Summary description for BLDGServiceObsDetailPopApplet.
	/// </summary>
	public class BLDGServiceObsDetailPopApplet : Welririx.AssetManagement.AssetServiceObsDetailPopApplet
	{
		
		protected override string m_MON_SERVINSPOBS
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionObservation"; }
		}

		protected override string m_APP_SERVINSPDETAILPAGESEL
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceDetailPageSelectApplet"; }			
		}

		protected override string m_APP_SERVINSPCREATEDETAIL
		{
			get { return "Welririx.AssetManagement.Building.BLDGCreateServiceTypeDetailApplet"; }				
		}
	}
}
