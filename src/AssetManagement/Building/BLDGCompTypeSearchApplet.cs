/*
 * Points the component-type search applet at building types. Each override returns a fixed string
 * for a member the base class declares: the searched type, its bind name, the link and
 * inspection-type component types, and the code field.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core;
	
	/// <summary>
	/// Summary description for BLDGCompTypeSearchApplet.
	/// </summary>
	public class BLDGCompTypeSearchApplet : Welririx.AssetManagement.AssetCompTypeSearchApplet
	{
		
		protected override string m_MONIKER
		{
			get { return "Welririx.AssetManagement.Building.BLDGComponentType"; }
		}

		protected override string m_BIND
		{
			get{return "BLDGComponentType";}
		} 

		protected override string m_MON_ASSETLINK
		{
			get { return "Welririx.AssetManagement.Building.BLDGLinkComponent"; }
		}

		protected override string m_MON_INSPTYPECOMP
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeComp"; }
		}
		
		protected override string m_COMPTYPE
		{
			// Unlike the other overrides, this is a dotted path, ComponentType then Code, and not
			// a type name.
			get { return "ComponentType.Code"; }
		}
	}
}
