/*
 * Maps the asset table and its child tables (safety messages, asset-to-address links) onto
 * components. Each property is bound to a column by a Column attribute, and each class to its
 * table and key columns by a Table attribute. Single references such as site, floor and room
 * expose only a getter that passes a backing field to Ref. Owned child collections go through
 * Owned, together with the name of the child's reference back to the owner. An asset's type code,
 * held in AssetTypeCode, picks through BaseClassUtil the component class that Detail builds over
 * the same key.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.AssetManagement.Building;

namespace Welririx.AssetManagement
{
	public static class BaseClassUtil
	{
		public static string GetAssetMonikerFromTypeCode(int assetType)
		{
			// Code 96 yields the Building class name. Every other code, including the 0 that an
			// empty AssetTypeCode reads as, yields Asset. The name is namespace-qualified but
			// names no assembly, and Detail passes it to Type.GetType.
			return assetType == 96 ? "Welririx.AssetManagement.Building.Building" : "Welririx.AssetManagement.Asset";
		}
	}

	public class AssetTypeCode : CodeValue
	{
		public AssetTypeCode() : base("asset_type")
		{
		}

		public int AssetType
		{
			// An empty code reads as 0 instead of going to Converter.CastToInt; any other text is
			// cast, so "96" gives 96.
			get { return Code == "" ? 0 : Converter.CastToInt(Code); }
			// Stores decimal text, so setting 96 writes "96" and reading it back returns 96.
			set { Code = value.ToString(); }
		}
	}

	/// <summary>
	/// Any asset: one row of the asset table, with its site, floor and room and its collections.
	/// </summary>
	[Table("asset", "asset_key", "asset_type", "unit_id")]
	public class Asset : Component, IAsset
	{
		/// <summary>
		/// Created with the object and exposed read-only, so callers change the type through
		/// AssetType.AssetType (as the create wizard does by property path) rather than replacing
		/// it.
		/// </summary>
		private AssetTypeCode m_AssetType = new AssetTypeCode();
		private Asset m_Site;
		private BuildingFloor m_BuildingFloor;
		private BuildingRoom m_BuildingRoom;
		private BLDGLinkComponentCollection m_Links;
		private BuildingFloorCollection m_Floors;
		private BuildingRoomCollection m_Rooms;
		private AssetAddressCollection m_Addresses;
		private AssetCollection m_Associated;
		private SafetyMessageCollection m_SafetyMessages;

		[Column("asset_key")] public int AssetKey { get; set; } = 1;
		[Column("asset_type")] public AssetTypeCode AssetType { get { return m_AssetType; } }
		[Column("unit_id")] public string ID { get; set; } = "";
		[Column("description")] public string Description { get; set; } = "";
		[Column("status")] public string Status { get; set; } = "";
		[Column("installed_date")] public DateTime InstalledDate { get; set; }
		[Column("expire_date")] public DateTime ExpireDate { get; set; }
		[Column("expired_by")] public string ExpiredBy { get; set; } = "";
		[Column("ownership")] public string Ownership { get; set; } = "";
		[Column("as_built")] public string AsBuilt { get; set; } = "";
		[Column("budget_number")] public string BudgetNumber { get; set; } = "";
		[Column("area")] public string Area { get; set; } = "";
		[Column("sub_area")] public string SubArea { get; set; } = "";
		[Column("district")] public string District { get; set; } = "";
		[Column("location")] public string Location { get; set; } = "";
		[Column("map_number")] public string MapNumber { get; set; } = "";
		[Column("parcel")] public string Parcel { get; set; } = "";
		[Column("x_coordinate")] public double XCoordinate { get; set; }
		[Column("y_coordinate")] public double YCoordinate { get; set; }
		[Column("z_coordinate")] public double ZCoordinate { get; set; }
		[Column("address_qualifier")] public string AddressQualifier { get; set; } = "";
		[Column("comments")] public string Comments { get; set; } = "";
		/// <summary>
		/// Floor and room are exposed as interfaces while their fields hold the concrete classes
		/// that Ref is given.
		/// </summary>
		[Column("site_key")] public Asset Site { get { return Ref(ref m_Site); } }
		[Column("floor_key")] public IBuildingFloor BuildingFloor { get { return Ref(ref m_BuildingFloor); } }
		[Column("room_key")] public IBuildingRoom BuildingRoom { get { return Ref(ref m_BuildingRoom); } }

		public string FormattedAssetId { get { return ID; } }
		public string UnitDesc { get { return Description; } }

		// the component of this asset's type over the same row
		public IComponent Detail
		{
			get
			{
				// Every read builds a new instance by name, copies this asset's key and loads it
				// from the database. If Type.GetType cannot resolve the name it returns null, and
				// CreateInstance then throws.
				Component detail = (Component)Activator.CreateInstance(Type.GetType(BaseClassUtil.GetAssetMonikerFromTypeCode(AssetType.AssetType)));
				detail.KeyValue = AssetKey;
				detail.LoadByKey();
				return detail;
			}
		}

		/// <summary>
		/// Where the child class is shown, the name given to Owned is its property pointing back
		/// here: Asset for SafetyMessage and AssetAddress. AssociatedAssets uses Asset.Site, so it
		/// is keyed by site.
		/// </summary>
		public BLDGLinkComponentCollection BLDGLinkComponents { get { return Owned(ref m_Links, "Asset"); } }
		public BuildingFloorCollection BuildingFloors { get { return Owned(ref m_Floors, "Building"); } }
		public BuildingRoomCollection BuildingRooms { get { return Owned(ref m_Rooms, "Building"); } }
		public AssetAddressCollection AssetAddresses { get { return Owned(ref m_Addresses, "Asset"); } }
		public IAssetCollection AssociatedAssets { get { return Owned(ref m_Associated, "Site", false); } }
		public SafetyMessageCollection SafetyMessages { get { return Owned(ref m_SafetyMessages, "Asset"); } }

		public Result LoadByID()
		{
			return Load();
		}

		public Result AddAsset()
		{
			return Add();
		}

		public Result UpdateAsset()
		{
			return Update();
		}
	}

	public class AssetCollection : ComponentCollection<Asset>, IAssetCollection
	{
		/// <summary>
		/// Write-only; the value goes to SetProperty under Site, the same name AssociatedAssets
		/// gives Owned.
		/// </summary>
		public int Site
		{
			set { SetProperty("Site", value); }
		}
	}

	[Table("asset_safety_message", "message_key")]
	public class SafetyMessage : Component
	{
		private Asset m_Asset;

		[Column("message_key")] public int MessageKey { get; set; } = 1;
		[Column("asset_key")] public Asset Asset { get { return Ref(ref m_Asset); } }
		[Column("sort_order")] public int SortOrder { get; set; }
		[Column("message")] public string Message { get; set; } = "";
	}

	public class SafetyMessageCollection : ComponentCollection<SafetyMessage>
	{
	}

	/// <summary>
	/// Link row joining an asset to an address from Welririx.Property; the Table attribute lists
	/// both foreign-key columns after the row key.
	/// </summary>
	[Table("asset_address", "asset_address_key", "asset_key", "address_key")]
	public class AssetAddress : Component, IAssetAddress
	{
		private Asset m_Asset;
		private Welririx.Property.Address m_Address;

		[Column("asset_address_key")] public int AssetAddressKey { get; set; } = 1;
		[Column("asset_key")] public Asset Asset { get { return Ref(ref m_Asset); } }
		[Column("address_key")] public Welririx.Property.Address Address { get { return Ref(ref m_Address); } }
	}

	public class AssetAddressCollection : ComponentCollection<AssetAddress>, IAssetAddressCollection
	{
	}
}
