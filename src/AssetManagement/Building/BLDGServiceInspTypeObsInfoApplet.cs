/*
 * Configures the observation info applet for buildings. It names the building observation type and
 * the building observation detail pop-up applet, and registers two building types in CompList.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;
	
	/// <summary>
	///		Summary description for BLDGServiceInspTypeObsInfoApplet.
	/// </summary>
	public class BLDGServiceInspTypeObsInfoApplet : Welririx.AssetManagement.AssetServiceInspTypeObsInfoApplet
	{
		

		protected override string m_MON_SERVINSPTYPEOBS
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservation"; }
		}

		protected override string m_APP_SERVDETAILPOP
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceObsDetailPopApplet"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			
			// The short names come from the inherited m_CL_SERVINSPTYPEOBS and m_CL_OBSERVATION,
			// not from literals. The collection and the single observation are therefore listed
			// under whatever names those members hold.
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservationCollection", m_CL_SERVINSPTYPEOBS);
			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservation", m_CL_OBSERVATION);

			return result;
		}
	}
}
