/*
 * Limits the observation search to building inspection-type observations that belong to one
 * inspection type.
 */
namespace Welririx.AssetManagement.Building
{
	using Welririx.Core.Data;
	using Welririx.Core;
	using Welririx.AssetManagement;
	
	/// <summary>
	///		Summary description for BLDGServiceObsSearchApplet.
	/// </summary>
	public class BLDGServiceObsSearchApplet : Welririx.AssetManagement.AssetObsSearchApplet
	{
		
		protected override string m_MONIKER
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObservation"; }
		}

		protected override string m_BIND
		{
			get{return "BLDGServiceInspectionTypeObservation";}
		} 

		/// <summary>
		/// Builds a single filter that matches the observation's InspectionType.InspectionType path
		/// against m_ParentKey. It then passes the filter to PerformSearchAddingWhereOps and merges
		/// that call's result into the starting success value with +=.
		/// </summary>
		public override Result PerformSearch()
		{
			Result result = Result.Success;
			DBOperativeCollection ops = new DBOperativeCollection();

			//************************ parameter setting ***************************
			ops.Add(new IDOperativeByCommonID("AssetManagement.Building", "BLDGServiceInspectionTypeObservation.InspectionType.InspectionType", m_ParentKey));
			//***********************************************************************

			result += PerformSearchAddingWhereOps(ops);

			return result;
		}
	}
}
