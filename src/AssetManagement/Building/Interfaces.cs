/*
 * These are the views through which callers reach the building, its floors, its rooms and its
 * component links. Several of them are narrower than the classes that implement them: a property
 * with a setter in the class may be get-only or set-only here. The collection interfaces expose
 * just the filters and calls that a caller needs before loading.
 */
using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.AssetManagement.Building
{
	public interface IBuilding : IBaseAsset
	{
		Asset Asset { get; }
		IBuildingFloor BuildingFloor { get; }
		IBuildingRoom BuildingRoom { get; }
		IAssetCollection AssociatedAssets { get; }
		Result LoadByID();
		Result AddAsset();
	}

	public interface IBuildingFloor : IBusinessComponent
	{
		string FloorID { get; set; }
		int FloorDetailKey { get; set; }
		/// <summary>
		/// Through this interface a floor's position can be set but not read.
		/// </summary>
		int Position { set; }
		string Description { get; }
		Building Building { get; }
		Result DeleteFloor();
	}

	public interface IBuildingFloorCollection : IEnumerable
	{
		/// <summary>
		/// This value is stored as a load filter, so it must be set before Load for that call to
		/// narrow the rows.
		/// </summary>
		int Building { set; }
		Result Load();
		Result Add(IComponent item);
		Result Remove(IComponent item);
	}

	public interface IBuildingRoom : IBusinessComponent
	{
		string RoomID { get; set; }
		int RoomDetailKey { get; set; }
		IBuildingFloor Floor { get; set; }
		Building Building { get; }
		string Description { get; }
		CodeValue Type { get; }
		CodeValue BuildingUse { get; }
		CodeValue FlooringType { get; }
		CodeValue CeilingType { get; }
		CodeValue ConstructionType { get; }
		CodeValue AreaSizeUnitOfMeasure { get; }
		double CeilingHeight { get; }
		double Depth { get; }
		double Width { get; }
		double AreaSize { get; }
		int MaximumOccupancy { get; }
		string Comments { get; }
		Result AddRoom();
		Result UpdateRoom();
	}

	public interface IBuildingRoomCollection : IEnumerable
	{
		int Building { set; }
		int Floor { set; }
		int Count { get; }
		Result Load();
	}

	public interface IBLDGLinkComponent : IBusinessComponent
	{
		CodeValue ComponentType { get; }
		Asset Asset { get; set; }
		Result DeleteLinkComponent();
	}
}
