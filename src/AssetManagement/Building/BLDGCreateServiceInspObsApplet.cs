/*
 * Configures the applet that adds an observation to a service inspection, using building values.
 * The three applet overrides name the building severity, observation and component-type search
 * applets. The other overrides name building inspection types. SetDefaultValues adds the building
 * observation type to CompList after the base defaults.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.AssetManagement;
	
	/// <summary>
	///		Summary description for BLDGCreateServiceInspObsApplet.
	/// </summary>
	public class BLDGCreateServiceInspObsApplet : Welririx.AssetManagement.AssetCreateServiceInspObsApplet
	{

		protected override string m_APP_SEVERSEARCH
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceObsSeveritySearchApplet"; }
		}

		protected override string m_APP_OBSSEARCH
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceObsSearchApplet"; }
		}

		protected override string m_APP_COMPTYPESEARCH
		{
			get { return "Welririx.AssetManagement.Building.BLDGCompTypeSearchApplet"; }
		}

		protected override string m_MON_SERVINSPTYPEOBS
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservation"; }
		}

		protected override string m_MON_SERVINSPTYPESEV
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObSeverity"; }
		}

		protected override string m_MON_SERVINSP
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspection"; }
		}

		protected override string m_MON_SAMPLEUNIT
		{
			get { return "Welririx.AssetManagement.Building.BLDGInspectionSampleUnit"; }
		}

		protected override Result SetDefaultValues()
		{
			// The base result is returned as it is, and the entry below is added even when that
			// result reports a failure.
			Result result = base.SetDefaultValues();

			this.CompList.Add("Welririx.AssetManagement.Building.BLDGServiceInspectionObservation", "ServiceInspObservation");

			return result;
		}
	}
}
