/*
 * Points the detail page selection applet at building inspection details. m_MONIKER gives the full
 * type name, and m_BIND gives the same name without its namespace.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.AssetManagement;
	using Welririx.Core.Data;
	using Welririx.Core;
	
	/// <summary>
	///		Summary description for BLDGServiceDetailPageSelectApplet.
	/// </summary>
	public class BLDGServiceDetailPageSelectApplet : Welririx.AssetManagement.AssetServiceDetailPageSelectApplet
	{
		
		override protected string m_MONIKER
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionDetail"; }
		}

		override protected string m_BIND
		{
			get { return "BLDGServiceInspectionDetail"; }
		}
	}
}
