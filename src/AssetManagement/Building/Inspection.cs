/*
 * Defines the components behind inspection types. A type row, per asset type and code, owns index,
 * observation and component-type collections, and each observation owns its severities. Detail
 * rows attach to observations directly and to types through separate link rows. Each child points
 * to its parent through a Ref-backed property whose name is the one the parent passes to Owned.
 * Every key property starts at 1, and the applets of this module treat a key of 1 or less as
 * nothing selected.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.AssetManagement.Building
{
	/// <summary>
	/// Exposes only a setter for the inspection key; BLDGServiceInspection satisfies it with its
	/// insp_key property.
	/// </summary>
	public interface IBLDGServiceInspection : IBusinessComponent
	{
		int InspectionNumber { set; }
	}

	/// <summary>
	/// An inspection type of an asset type: its indexes, observations (with severities), component types and detail links.
	/// </summary>
	[Table("bldg_insp_type", "insp_type_key", "asset_type", "code")]
	public class BLDGServiceInspectionType : Component
	{
		private BLDGServiceInspectionTypeIndexCollection m_Indexes;
		private BLDGServiceInspectionTypeObservationCollection m_Observations;
		private BLDGServiceInspectionTypeCompCollection m_Components;

		[Column("insp_type_key")] public int InspectionType { get; set; } = 1;
		/// <summary>
		/// Defaults to 96, the code BaseClassUtil maps to the Building class, so a new type belongs
		/// to buildings unless set otherwise.
		/// </summary>
		[Column("asset_type")] public int AssetType { get; set; } = 96;
		[Column("code")] public string Code { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
		[Column("instructions")] public string Instructions { get; set; } = "";

		/// <summary>
		/// Each collection is linked through the child's InspectionType property. No collection of
		/// BLDGServiceInspectionTypeDetail links is owned here.
		/// </summary>
		public BLDGServiceInspectionTypeIndexCollection Indexes { get { return Owned(ref m_Indexes, "InspectionType"); } }
		public BLDGServiceInspectionTypeObservationCollection Observations { get { return Owned(ref m_Observations, "InspectionType"); } }
		public BLDGServiceInspectionTypeCompCollection Components { get { return Owned(ref m_Components, "InspectionType"); } }
	}

	public class BLDGServiceInspectionTypeCollection : ComponentCollection<BLDGServiceInspectionType>
	{
	}

	[Table("bldg_insp_type_index", "index_key")]
	public class BLDGServiceInspectionTypeIndex : Component
	{
		private BLDGServiceInspectionType m_Type;

		[Column("index_key")] public int IndexKey { get; set; } = 1;
		[Column("insp_type_key")] public BLDGServiceInspectionType InspectionType { get { return Ref(ref m_Type); } }
		[Column("code")] public string Code { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
	}

	public class BLDGServiceInspectionTypeIndexCollection : ComponentCollection<BLDGServiceInspectionTypeIndex>
	{
	}

	/// <summary>
	/// Observation codes sit under a type. The observation info applet matches loaded rows by
	/// ObservationCode when assigning a detail, so rows sharing a code receive the same detail.
	/// </summary>
	[Table("bldg_insp_type_obs", "obs_key", "insp_type_key", "obs_code")]
	public class BLDGServiceInspectionTypeObservation : Component
	{
		private BLDGServiceInspectionType m_Type;
		private BLDGServiceInspectionDetail m_Detail;
		private BLDGServiceInspectionTypeObSeverityCollection m_Severities;

		[Column("obs_key")] public int ObservationKey { get; set; } = 1;
		[Column("insp_type_key")] public BLDGServiceInspectionType InspectionType { get { return Ref(ref m_Type); } }
		[Column("obs_code")] public string ObservationCode { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
		/// <summary>
		/// An observation's own link to one detail, set by key through SetProperty("Detail", ...)
		/// in the observation info applet.
		/// </summary>
		[Column("detail_key")] public BLDGServiceInspectionDetail Detail { get { return Ref(ref m_Detail); } }

		/// <summary>
		/// Owned with ObservationDefinitionKey, the severity's back-reference, which holds the
		/// observation object despite its name.
		/// </summary>
		public BLDGServiceInspectionTypeObSeverityCollection Severities { get { return Owned(ref m_Severities, "ObservationDefinitionKey"); } }
	}

	public class BLDGServiceInspectionTypeObservationCollection : ComponentCollection<BLDGServiceInspectionTypeObservation>
	{
	}

	[Table("bldg_insp_type_sev", "sev_key", "obs_key", "sev_code")]
	public class BLDGServiceInspectionTypeObSeverity : Component
	{
		private BLDGServiceInspectionTypeObservation m_Observation;

		[Column("sev_key")] public int SeverityKey { get; set; } = 1;
		[Column("obs_key")] public BLDGServiceInspectionTypeObservation ObservationDefinitionKey { get { return Ref(ref m_Observation); } }
		[Column("sev_code")] public string SeverityCode { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
	}

	public class BLDGServiceInspectionTypeObSeverityCollection : ComponentCollection<BLDGServiceInspectionTypeObSeverity>
	{
	}

	[Table("bldg_insp_type_comp", "type_comp_key")]
	public class BLDGServiceInspectionTypeComp : Component
	{
		private BLDGServiceInspectionType m_Type;
		/// <summary>
		/// A CodeValue named bldg_component_type, the same code list used by the service inspection
		/// and its observations. It is created with the object and read-only.
		/// </summary>
		private CodeValue m_ComponentType = new CodeValue("bldg_component_type");

		[Column("type_comp_key")] public int TypeCompKey { get; set; } = 1;
		[Column("insp_type_key")] public BLDGServiceInspectionType InspectionType { get { return Ref(ref m_Type); } }
		[Column("component_type")] public CodeValue ComponentType { get { return m_ComponentType; } }
	}

	public class BLDGServiceInspectionTypeCompCollection : ComponentCollection<BLDGServiceInspectionTypeComp>
	{
	}

	/// <summary>
	/// Lookup of component codes; AssetCompTypeSearchApplet keeps only those whose Code appears
	/// among the codes of the links it loaded.
	/// </summary>
	[Table("bldg_component_type", "type_key", "code")]
	public class BLDGComponentType : Component
	{
		[Column("type_key")] public int TypeKey { get; set; } = 1;
		[Column("code")] public string Code { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
	}

	[Table("bldg_insp_detail", "detail_key", "detail_code")]
	public class BLDGServiceInspectionDetail : Component
	{
		[Column("detail_key")] public int DetailKey { get; set; } = 1;
		[Column("detail_code")] public string DetailCode { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
	}

	/// <summary>
	/// Link between a type and a detail. AssetCreateServiceTypeDetailApplet.LinkDetail creates one
	/// by setting InspectionType and Detail to keys.
	/// </summary>
	[Table("bldg_insp_type_detail", "type_detail_key")]
	public class BLDGServiceInspectionTypeDetail : Component
	{
		private BLDGServiceInspectionType m_Type;
		private BLDGServiceInspectionDetail m_Detail;

		[Column("type_detail_key")] public int TypeDetailKey { get; set; } = 1;
		[Column("insp_type_key")] public BLDGServiceInspectionType InspectionType { get { return Ref(ref m_Type); } }
		[Column("detail_key")] public BLDGServiceInspectionDetail Detail { get { return Ref(ref m_Detail); } }
	}

	public class BLDGServiceInspectionTypeDetailCollection : ComponentCollection<BLDGServiceInspectionTypeDetail>
	{
	}
}
