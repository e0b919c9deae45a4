/*
 * Maps the building's rows onto components: the building as an asset, its floors, its rooms, and
 * the links that list which component types a building has. Each Column property is read from and
 * written to its named column by the shared Component code. Each collection type fixes
 * ComponentCollection to one item type, and its int setters become load filters. Deleting a floor
 * removes that floor's rooms with a direct statement before deleting the floor's own row.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.AssetManagement.Building
{
	/// <summary>
	/// The building (asset type 96): the asset row itself, with its floors and rooms.
	/// </summary>
	public class Building : Asset, IBuilding
	{
		public Building()
		{
			// Every Building created here already has type 96 in its AssetType, before any row is
			// loaded or saved.
			AssetType.AssetType = 96;
		}

		public Asset Asset
		{
			// The building is its own Asset, so IBuilding callers get this same object back.
			get { return this; }
		}
	}

	[Table("bldg_floor", "floor_key", "building_key", "floor_id")]
	public class BuildingFloor : Component, IBuildingFloor
	{
		private Building m_Building;
		/// <summary>
		/// The code-valued fields are created with the object, so their getters never return null.
		/// </summary>
		private CodeValue m_AreaUnit = new CodeValue(), m_BuildingUse = new CodeValue(), m_ConstructionType = new CodeValue();

		/// <summary>
		/// A key value of 1 is the default, and the collection code treats a KeyValue of 1 or less
		/// as not yet saved: Save adds such items instead of updating them.
		/// </summary>
		[Column("floor_key")] public int FloorDetailKey { get; set; } = 1;
		[Column("building_key")] public Building Building { get { return Ref(ref m_Building); } }
		[Column("floor_id")] public string FloorID { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
		[Column("position")] public int Position { get; set; }
		[Column("area_size")] public double AreaSize { get; set; }
		[Column("area_unit")] public CodeValue AreaSizeUnitOfMeasure { get { return m_AreaUnit; } }
		[Column("building_use")] public CodeValue BuildingUse { get { return m_BuildingUse; } }
		[Column("construction_type")] public CodeValue ConstructionType { get { return m_ConstructionType; } }
		[Column("comments")] public string Comments { get; set; } = "";

		// the floor with its rooms
		public Result DeleteFloor()
		{
			// The rooms go first so that no bldg_room row is left with a floor_key that no longer
			// exists; only the Result of the floor's own Delete is returned.
			Database.Execute("DELETE FROM bldg_room WHERE floor_key = @p0", FloorDetailKey);
			return Delete();
		}
	}

	public class BuildingFloorCollection : ComponentCollection<BuildingFloor>, IBuildingFloorCollection
	{
		public int Building
		{
			// This is a filter for Load. With Building = 42, the query adds AND on the mapped
			// column = @p0 with 42, while a value of 1 drops the filter. Floors added before a
			// save get the same value set on them.
			set { SetProperty("Building", value); }
		}
	}

	[Table("bldg_room", "room_key", "building_key", "room_id")]
	public class BuildingRoom : Component, IBuildingRoom
	{
		private Building m_Building;
		private BuildingFloor m_Floor;
		private CodeValue m_Type = new CodeValue(), m_BuildingUse = new CodeValue(), m_FlooringType = new CodeValue(),
			m_CeilingType = new CodeValue(), m_ConstructionType = new CodeValue(), m_AreaUnit = new CodeValue();

		[Column("room_key")] public int RoomDetailKey { get; set; } = 1;
		[Column("building_key")] public Building Building { get { return Ref(ref m_Building); } }
		[Column("floor_key")] public IBuildingFloor Floor { get { return Ref(ref m_Floor); } set { m_Floor = (BuildingFloor)value; } }
		[Column("room_id")] public string RoomID { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
		[Column("room_type")] public CodeValue Type { get { return m_Type; } }
		[Column("building_use")] public CodeValue BuildingUse { get { return m_BuildingUse; } }
		[Column("flooring_type")] public CodeValue FlooringType { get { return m_FlooringType; } }
		[Column("ceiling_type")] public CodeValue CeilingType { get { return m_CeilingType; } }
		[Column("ceiling_height")] public double CeilingHeight { get; set; }
		[Column("construction_type")] public CodeValue ConstructionType { get { return m_ConstructionType; } }
		[Column("depth")] public double Depth { get; set; }
		[Column("width")] public double Width { get; set; }
		[Column("maximum_occupancy")] public int MaximumOccupancy { get; set; }
		[Column("area_size")] public double AreaSize { get; set; }
		[Column("area_unit")] public CodeValue AreaSizeUnitOfMeasure { get { return m_AreaUnit; } }
		[Column("comments")] public string Comments { get; set; } = "";

		public Result AddRoom()
		{
			return Add();
		}

		public Result UpdateRoom()
		{
			return Update();
		}
	}

	public class BuildingRoomCollection : ComponentCollection<BuildingRoom>, IBuildingRoomCollection
	{
		public int Building
		{
			set { SetProperty("Building", value); }
		}

		public int Floor
		{
			// This is ANDed with the Building filter, so setting both loads the rooms of one
			// floor, while an unset filter or one set to 1 filters nothing.
			set { SetProperty("Floor", value); }
		}
	}

	[Table("bldg_link_component", "link_key", "asset_key", "component_type")]
	public class BLDGLinkComponent : Component, IBLDGLinkComponent
	{
		private Asset m_Asset;
		/// <summary>
		/// ValidateInspection compares this Code with the inspection's component type to decide
		/// whether the building has that component.
		/// </summary>
		private CodeValue m_ComponentType = new CodeValue("bldg_component_type");

		[Column("link_key")] public int LinkKey { get; set; } = 1;
		[Column("asset_key")] public Asset Asset { get { return Ref(ref m_Asset); } set { m_Asset = value; } }
		[Column("component_type")] public CodeValue ComponentType { get { return m_ComponentType; } }

		public Result DeleteLinkComponent()
		{
			return Delete();
		}
	}

	public class BLDGLinkComponentCollection : ComponentCollection<BLDGLinkComponent>
	{
	}
}
