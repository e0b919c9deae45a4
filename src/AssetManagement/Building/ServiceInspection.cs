/*
 * Components for a recorded service inspection. The header row references its inspection type, its
 * asset and a component-type code. It owns observation, index value, sample unit and resource
 * usage rows, each linked back through an Inspection property on insp_key. Observations point at
 * the type's observation and severity definitions, and index history rows at the type's indexes,
 * so each recorded value is tied to a definition. Delete clears the four child tables by insp_key
 * before removing the header.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.AssetManagement.Building
{
	/// <summary>
	/// A service inspection of a building (or of one of its components): its observations, index history,
	/// sample units and resource usage.
	/// </summary>
	[Table("bldg_service_insp", "insp_key")]
	public class BLDGServiceInspection : Component, IBLDGServiceInspection
	{
		private BLDGServiceInspectionType m_Type;
		private Asset m_Asset;
		private CodeValue m_ComponentType = new CodeValue("bldg_component_type");
		private BLDGServiceInspectionObservationCollection m_Observations;
		private BLDGIndexHistoryCollection m_IndexHistories;
		private BLDGInspectionSampleUnitCollection m_SampleUnits;
		private BLDGInspectionResourceUsageCollection m_ResourceUsages;

		/// <summary>
		/// Starts at 1 like the other keys here. This is the insp_key value Delete uses and the
		/// property IBLDGServiceInspection lets callers set.
		/// </summary>
		[Column("insp_key")] public int InspectionNumber { get; set; } = 1;
		[Column("insp_type_key")] public BLDGServiceInspectionType InspectionType { get { return Ref(ref m_Type); } }
		[Column("asset_key")] public Asset Asset { get { return Ref(ref m_Asset); } }
		/// <summary>
		/// Filled for an inspection of one building component. The component inspection applet
		/// accepts it only if its Code equals the code of one of the asset's linked components.
		/// </summary>
		[Column("component_type")] public CodeValue ComponentType { get { return m_ComponentType; } }
		[Column("description")] public string Description { get; set; } = "";
		[Column("schedule_date")] public DateTime ScheduleDate { get; set; }
		[Column("start_date")] public DateTime StartDate { get; set; }
		[Column("completed_date")] public DateTime CompletedDate { get; set; }
		[Column("expire_date")] public DateTime ExpireDate { get; set; }
		[Column("completed_by")] public string CompletedBy { get; set; } = "";
		[Column("crew")] public string Crew { get; set; } = "";
		[Column("crew_leader")] public string CrewLeader { get; set; } = "";
		/// <summary>
		/// Lengths and widths are stored as numbers with free-text units beside them; no conversion
		/// between units happens in these classes.
		/// </summary>
		[Column("length")] public double Length { get; set; }
		[Column("length_unit")] public string LengthUnit { get; set; } = "";
		[Column("width")] public double Width { get; set; }
		[Column("width_unit")] public string WidthUnit { get; set; } = "";
		[Column("plan_key")] public string PlanKey { get; set; } = "";
		[Column("service_request")] public string ServiceRequest { get; set; } = "";
		[Column("comments")] public string Comments { get; set; } = "";

		/// <summary>
		/// All four collections are owned through the child's Inspection property, which maps to
		/// insp_key in each child table.
		/// </summary>
		public BLDGServiceInspectionObservationCollection Observations { get { return Owned(ref m_Observations, "Inspection"); } }
		public BLDGIndexHistoryCollection IndexHistories { get { return Owned(ref m_IndexHistories, "Inspection"); } }
		public BLDGInspectionSampleUnitCollection SampleUnits { get { return Owned(ref m_SampleUnits, "Inspection"); } }
		public BLDGInspectionResourceUsageCollection ResourceUsages { get { return Owned(ref m_ResourceUsages, "Inspection"); } }

		// the inspection with all that it holds
		public override Result Delete()
		{
			// Runs one parameterised DELETE per child table, only the key being a parameter (@p0).
			// Rows that were never loaded into the owned collections are removed too. Children go
			// first and base.Delete removes the header last, so no child row is left pointing at a
			// removed inspection.
			foreach (string table in new[] { "bldg_insp_obs", "bldg_index_history", "bldg_insp_sample_unit", "bldg_insp_resource" })
				Database.Execute("DELETE FROM " + table + " WHERE insp_key = @p0", InspectionNumber);
			return base.Delete();
		}
	}

	[Table("bldg_insp_obs", "insp_obs_key")]
	public class BLDGServiceInspectionObservation : Component
	{
		private BLDGServiceInspection m_Inspection;
		private BLDGServiceInspectionTypeObservation m_Observation;
		private BLDGServiceInspectionTypeObSeverity m_Severity;
		private CodeValue m_ComponentType = new CodeValue("bldg_component_type");

		[Column("insp_obs_key")] public int InspectionObservationKey { get; set; } = 1;
		[Column("insp_key")] public BLDGServiceInspection Inspection { get { return Ref(ref m_Inspection); } }
		/// <summary>
		/// Both reference definition rows of the inspection type: which observation was seen and
		/// how severe it was.
		/// </summary>
		[Column("obs_key")] public BLDGServiceInspectionTypeObservation TypeObservation { get { return Ref(ref m_Observation); } }
		[Column("sev_key")] public BLDGServiceInspectionTypeObSeverity Severity { get { return Ref(ref m_Severity); } }
		[Column("component_type")] public CodeValue ComponentType { get { return m_ComponentType; } }
		[Column("comments")] public string Comments { get; set; } = "";
	}

	public class BLDGServiceInspectionObservationCollection : ComponentCollection<BLDGServiceInspectionObservation>
	{
	}

	[Table("bldg_index_history", "history_key")]
	public class BLDGIndexHistory : Component
	{
		private BLDGServiceInspection m_Inspection;
		private BLDGServiceInspectionTypeIndex m_Index;

		[Column("history_key")] public int HistoryKey { get; set; } = 1;
		[Column("insp_key")] public BLDGServiceInspection Inspection { get { return Ref(ref m_Inspection); } }
		/// <summary>
		/// Points at an index defined on the inspection type; Value is the reading recorded for
		/// that index in this inspection.
		/// </summary>
		[Column("index_key")] public BLDGServiceInspectionTypeIndex Index { get { return Ref(ref m_Index); } }
		[Column("value")] public double Value { get; set; }
	}

	public class BLDGIndexHistoryCollection : ComponentCollection<BLDGIndexHistory>
	{
	}

	[Table("bldg_insp_sample_unit", "sample_key")]
	public class BLDGInspectionSampleUnit : Component
	{
		private BLDGServiceInspection m_Inspection;

		[Column("sample_key")] public int SampleKey { get; set; } = 1;
		[Column("insp_key")] public BLDGServiceInspection Inspection { get { return Ref(ref m_Inspection); } }
		[Column("unit_number")] public string UnitNumber { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
		[Column("length")] public double Length { get; set; }
		[Column("width")] public double Width { get; set; }
		/// <summary>
		/// Area is its own column and is not computed from Length and Width here.
		/// </summary>
		[Column("area")] public double Area { get; set; }
	}

	public class BLDGInspectionSampleUnitCollection : ComponentCollection<BLDGInspectionSampleUnit>
	{
	}

	[Table("bldg_insp_resource", "usage_key")]
	public class BLDGInspectionResourceUsage : Component
	{
		private BLDGServiceInspection m_Inspection;

		[Column("usage_key")] public int UsageKey { get; set; } = 1;
		[Column("insp_key")] public BLDGServiceInspection Inspection { get { return Ref(ref m_Inspection); } }
		[Column("resource")] public string Resource { get; set; } = "";
		/// <summary>
		/// Resource is free text, and Quantity a plain number with no unit column.
		/// </summary>
		[Column("quantity")] public double Quantity { get; set; }
	}

	public class BLDGInspectionResourceUsageCollection : ComponentCollection<BLDGInspectionResourceUsage>
	{
	}
}
