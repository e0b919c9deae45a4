/*
 * Points the open-instruction applet at buildings. Its only override returns the name of the
 * building service inspection type.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core;
	using Welririx.AssetManagement;

	/// <summary>
	///		Summary description for BLDGOpenInstructionApplet.
	/// </summary>
	public class BLDGOpenInstructionApplet : Welririx.AssetManagement.AssetOpenInstructionApplet
	{
		
		protected override string m_MON_SERVINSP
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionType"; }
		}
	}
}
