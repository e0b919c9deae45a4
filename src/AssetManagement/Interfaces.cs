/*
 * Declares the contracts the asset module works through: a base asset with a key and an ID, a full
 * asset with its type, formatted ID, expiry, detail component and its building link, floor, room
 * and address collections, an asset address, and collections of addresses and assets that add and
 * remove items, take filter values and load.
 */
using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.AssetManagement.Building;

namespace Welririx.AssetManagement
{
	public interface IBaseAsset : IBusinessComponent
	{
		int AssetKey { get; set; }
		string ID { get; set; }
	}

	public interface IAsset : IBaseAsset
	{
		AssetTypeCode AssetType { get; }
		string FormattedAssetId { get; }
		string UnitDesc { get; }
		DateTime ExpireDate { get; }
		string AddressQualifier { get; }
		IComponent Detail { get; }
		BLDGLinkComponentCollection BLDGLinkComponents { get; }
		BuildingFloorCollection BuildingFloors { get; }
		BuildingRoomCollection BuildingRooms { get; }
		AssetAddressCollection AssetAddresses { get; }
	}

	public interface IAssetAddress : IBusinessComponent
	{
		Welririx.Property.Address Address { get; }
	}

	public interface IAssetAddressCollection : IEnumerable
	{
		Result Add(IComponent item);
		Result Remove(IComponent item);
	}

	public interface IAssetCollection : IEnumerable
	{
		/// <summary>
		/// Write-only: callers can set the site but never read it back through this interface.
		/// </summary>
		int Site { set; }
		/// <summary>
		/// Sets a filter value by name; Load then reads the matching assets.
		/// </summary>
		Result SetProperty(string name, object value);
		Result Load();
	}
}
