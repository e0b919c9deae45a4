/*
 * Limits the severity search to building severities of one inspection type, optionally narrowed
 * further to a single observation code.
 */
namespace Welririx.AssetManagement.Building
{
	using System;
	using Welririx.Core.Data;
	using Welririx.Core;
	using Welririx.AssetManagement;

	/// <summary>
	///		Summary description for BLDGServiceObsSeveritySearchApplet.
	/// </summary>
	public class BLDGServiceObsSeveritySearchApplet : Welririx.AssetManagement.AssetObsSeveritySearchApplet
	{
		
		protected override string m_MONIKER
		{
			get { return "Welririx.AssetManagement.Building.BLDGServiceInspectionTypeObSeverity"; }
		}

		protected override string m_BIND
		{
			get{return "BLDGServiceInspectionTypeObSeverity";}
		} 

		/// <summary>
		/// Both filters reach the severity through its ObservationDefinitionKey path. The first
		/// filter always applies m_ParentKey.
		/// </summary>
		public override Result PerformSearch()
		{
			Result result = Result.Success;
			DBOperativeCollection  ops = new DBOperativeCollection();

			//************************ parameter setting ***************************
			ops.Add(new IDOperativeByCommonID("AssetManagement.Building", "BLDGServiceInspectionTypeObSeverity.ObservationDefinitionKey.InspectionType.InspectionType", m_ParentKey));
			// The code filter is added only for non-blank text. A null, "" or "  " leaves the
			// search filtered on m_ParentKey alone, while "A1" adds a second filter on
			// ObservationCode.
			if(m_ObsCode != null && (m_ObsCode.Trim() != "")) 
			{
				ops.Add(new IDOperativeByCommonID("AssetManagement.Building", "BLDGServiceInspectionTypeObSeverity.ObservationDefinitionKey.ObservationCode", m_ObsCode));
			}
			//***********************************************************************


			result += PerformSearchAddingWhereOps(ops);

			return result;
		}
	}
}
