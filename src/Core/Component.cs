/*
 * Maps component classes to database rows through their [Table] and [Column] attributes, with one
 * cached map per type built by reflection. Load and LoadByKey build a parameterized SELECT from
 * the map and copy the first row into the properties; a reference property gets only its key and a
 * stale mark, and it loads when Ref next reads it. Owned collections are marked stale on each fill
 * and reload with the owner's key when Owned next returns them. Add, Update and Delete build their
 * statements from the same map, and Add and Update can save owned collections too. Dotted paths
 * are read and written through reflection, and transactions go to Database.
 */
using System;
using System.Collections;
using System.Data;
using System.Reflection;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
	[AttributeUsage(AttributeTargets.Class)]
	public class TableAttribute : Attribute
	{
		public string Name;
		public string Key;
		public string[] NaturalKey;

		/// <summary>
		/// The key column identifies a row for LoadByKey, Update and Delete; the natural key
		/// columns are what Load matches on.
		/// </summary>
		public TableAttribute(string name, string key, params string[] naturalKey)
		{
			Name = name;
			Key = key;
			NaturalKey = naturalKey;
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class ColumnAttribute : Attribute
	{
		public string Name;

		/// <summary>
		/// The column that Fill reads and Add and Update write for this property.
		/// </summary>
		public ColumnAttribute(string name)
		{
			Name = name;
		}
	}

	// what a component and a collection of them both do
	public interface IComponent
	{
		Result SetProperty(string path, object value);
		Result LoadByKey();
		Result Load();
		Result Update();
		Result BeginTransaction(string name);
		Result CommitTransaction(string name);
		Result RollBackTransaction(string name);
	}

	// one row
	public interface IBusinessComponent : IComponent
	{
		int KeyValue { get; set; }
		bool AutoLoad { get; set; }
		bool ProcessCollectionsRecursively { get; set; }
		object GetProperty(string path);
		Result Add();
		Result Delete();
		Result CopyFrom(IBusinessComponent other, bool includeKey = true);
	}

	/// <summary>
	/// The transactions of components and collections: nested names count, the outermost commit commits.
	/// </summary>
	public abstract class Transactional
	{
		public Result BeginTransaction(string name)
		{
			Database.Begin();
			return Result.Success;
		}

		public Result CommitTransaction(string name)
		{
			Database.Commit();
			return Result.Success;
		}

		public Result RollBackTransaction(string name)
		{
			Database.Rollback();
			return Result.Success;
		}
	}

	/// <summary>
	/// A code stored in one column; its description comes from a code table (code, description) when one is named.
	/// </summary>
	public class CodeValue
	{
		private string m_Table;

		public CodeValue(string table = null)
		{
			m_Table = table;
		}

		/// <summary>
		/// The stored value; it is empty, never null, when created or filled from a null column.
		/// </summary>
		public string Code { get; set; } = "";

		public string Description
		{
			get
			{
				// A query runs only when a table was named and the code is not empty; otherwise
				// the description is "".
				DataTable table = m_Table == null || Code == "" ? null : Database.Query("SELECT description FROM " + m_Table + " WHERE code = @p0", Code);
				return table == null || table.Rows.Count == 0 ? "" : table.Rows[0][0].ToString();
			}
		}

		public override string ToString()
		{
			return Code;
		}
	}

	/// <summary>
	/// A business component: one row of the table its [Table] names, a [Column] property per stored column.
	/// References are child components stored by key; they load their values when first read after their owner loaded.
	/// </summary>
	public abstract class Component : Transactional, IBusinessComponent
	{
		/// <summary>
		/// ByName holds both directions in one table: a column name maps to its PropertyInfo, and a
		/// property name maps to its column name.
		/// </summary>
		internal class Map
		{
			public string Table;
			public TableAttribute Attribute;
			public ArrayList Columns = new ArrayList();
			public PropertyInfo KeyProperty;
			public Hashtable ByName = new Hashtable();
		}

		/// <summary>
		/// The maps are shared by all threads. s_Filling is per thread, so a Fill on one thread
		/// does not stop lazy loads on another.
		/// </summary>
		private static Hashtable s_Maps = Hashtable.Synchronized(new Hashtable());
		[ThreadStatic] private static bool s_Filling;
		/// <summary>
		/// Set on a reference when its key is assigned; the next Ref read clears it and loads.
		/// </summary>
		private bool m_Stale;
		/// <summary>
		/// Set by WritePath, cleared by Fill, Add and Update.
		/// </summary>
		internal bool Dirty;
		private ArrayList m_Collections = new ArrayList();

		// references and collections load lazily, when first read with a key: nothing loads ahead of that
		public bool AutoLoad { get; set; } = true;
		public bool ProcessCollectionsRecursively { get; set; }

		internal static Map MapOf(Type type)
		{
			Map map = (Map)s_Maps[type];
			if (map == null)
			{
				map = new Map();
				map.Attribute = (TableAttribute)Attribute.GetCustomAttribute(type, typeof(TableAttribute));
				map.Table = map.Attribute.Name;
				foreach (PropertyInfo property in type.GetProperties())
				{
					ColumnAttribute column = (ColumnAttribute)Attribute.GetCustomAttribute(property, typeof(ColumnAttribute));
					// When two properties share a column name, the first one found keeps it and
					// the other is not mapped.
					if (column != null && !map.ByName.Contains(column.Name))
					{
						map.Columns.Add(property);
						map.ByName[column.Name] = property;
						map.ByName[property.Name] = column.Name;
						// The key property is the one whose column name equals the table's Key.
						if (column.Name == map.Attribute.Key)
							map.KeyProperty = property;
					}
				}
				s_Maps[type] = map;
			}
			return map;
		}

		internal static string ColumnName(PropertyInfo property)
		{
			return ((ColumnAttribute)Attribute.GetCustomAttribute(property, typeof(ColumnAttribute))).Name;
		}

		private Map MyMap
		{
			get { return MapOf(GetType()); }
		}

		public int KeyValue
		{
			get { return (int)MyMap.KeyProperty.GetValue(this, null); }
			set { MyMap.KeyProperty.SetValue(this, value, null); }
		}

		// a reference: created when first read, loaded when its owner set its key since
		protected T Ref<T>(ref T reference) where T : Component, new()
		{
			if (reference == null)
				reference = new T();
			// Ignored while a Fill is running, because Fill itself sets reference keys and reading
			// them must not load.
			if (reference.m_Stale && !s_Filling)
			{
				reference.m_Stale = false;
				// Fill stores 1 for a null column, so only keys above 1 are loaded.
				if (reference.KeyValue > 1)
					reference.LoadByKey();
			}
			return reference;
		}

		// a collection of this component's children, filtered by their property that holds this key
		protected T Owned<T>(ref T collection, string ownerProperty, bool saved = true) where T : ComponentCollection, new()
		{
			// Registered on first access so that Fill can mark it stale and SaveCollections can
			// save it.
			if (collection == null)
			{
				collection = new T();
				collection.Saved = saved;
				collection.OwnerProperty = ownerProperty;
				m_Collections.Add(collection);
			}
			if (collection.Stale)
			{
				collection.Stale = false;
				// The filter is set to the owner's key even when nothing loads; a new owner, whose
				// key is 1 or below, gets an empty, unloaded collection.
				collection.SetProperty(ownerProperty, KeyValue);
				if (KeyValue > 1)
					collection.Load();
			}
			return collection;
		}

		/// <summary>
		/// The value written to the database: a reference gives its key and a code gives its code
		/// string.
		/// </summary>
		internal object StoredValue(PropertyInfo property)
		{
			object value = property.GetValue(this, null);
			if (value is Component)
				return ((Component)value).KeyValue;
			if (value is CodeValue)
				return ((CodeValue)value).Code;
			return value;
		}

		internal void Fill(DataRow row)
		{
			// The finally block clears the flag even when a conversion throws.
			s_Filling = true;
			try
			{
				foreach (PropertyInfo property in MyMap.Columns)
				{
					// A column missing from the row throws here, through the DataRow indexer.
					object value = row[ColumnName(property)];
					object current = property.GetValue(this, null);
					if (current is Component)
					{
						((Component)current).KeyValue = value is DBNull ? 1 : Convert.ToInt32(value);
						((Component)current).m_Stale = true;
					}
					else if (current is CodeValue)
						((CodeValue)current).Code = value is DBNull ? "" : value.ToString();
					else
						property.SetValue(this, Converter.ChangeType(value, property.PropertyType), null);
				}
			}
			finally
			{
				s_Filling = false;
			}
			// After a reload, every owned collection reloads against the current key the next time
			// Owned returns it.
			foreach (ComponentCollection collection in m_Collections)
				collection.Stale = true;
			Dirty = false;
		}

		private Result LoadWhere(string[] columns)
		{
			Result result = Result.Success;
			string where = "";
			object[] values = new object[columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				where += (i > 0 ? " AND " : "") + columns[i] + " = @p" + i;
				// Each column name leads through ByName to its property. For the columns {"code",
				// "type"} the clause is "code = @p0 AND type = @p1".
				values[i] = StoredValue((PropertyInfo)MyMap.ByName[columns[i]]);
			}
			DataTable table = Database.Query("SELECT * FROM " + MyMap.Table + " WHERE " + where, values);
			if (table.Rows.Count == 0)
				result = Result.NoDataFound;
			else
				Fill(table.Rows[0]);
			return result;
		}

		public virtual Result LoadByKey()
		{
			return LoadWhere(new string[] { MyMap.Attribute.Key });
		}

		// by the natural key the caller filled
		public virtual Result Load()
		{
			return LoadWhere(MyMap.Attribute.NaturalKey);
		}

		public virtual Result Add()
		{
			Result result = Result.Success;
			ArrayList names = new ArrayList(), values = new ArrayList();
			foreach (PropertyInfo property in MyMap.Columns)
			{
				// The key column is left out of the insert; the row's key comes back from Execute
				// and is cast to int.
				if (property != MyMap.KeyProperty)
				{
					names.Add(ColumnName(property));
					values.Add(StoredValue(property));
				}
			}
			string parameters = "";
			for (int i = 0; i < values.Count; i++)
				parameters += (i > 0 ? ", " : "") + "@p" + i;
			Dirty = false;
			KeyValue = (int)Database.Execute("INSERT INTO " + MyMap.Table + " (" + string.Join(", ", (string[])names.ToArray(typeof(string))) + ") VALUES (" + parameters + ")", values.ToArray());
			// Collections are saved after the key is set, so each child gets the new owner key.
			if (ProcessCollectionsRecursively)
				result += SaveCollections();
			return result;
		}

		public virtual Result Update()
		{
			Result result = Result.Success;
			ArrayList values = new ArrayList();
			string sets = "";
			foreach (PropertyInfo property in MyMap.Columns)
			{
				// Every mapped column is set, the key included. With three columns this gives "a =
				// @p0, b = @p1, c = @p2" and a WHERE clause on @p3, which is the key added next.
				sets += (values.Count > 0 ? ", " : "") + ColumnName(property) + " = @p" + values.Count;
				values.Add(StoredValue(property));
			}
			values.Add(KeyValue);
			Dirty = false;
			Database.Execute("UPDATE " + MyMap.Table + " SET " + sets + " WHERE " + MyMap.Attribute.Key + " = @p" + (values.Count - 1), values.ToArray());
			if (ProcessCollectionsRecursively)
				result += SaveCollections();
			return result;
		}

		public virtual Result Delete()
		{
			Database.Execute("DELETE FROM " + MyMap.Table + " WHERE " + MyMap.Attribute.Key + " = @p0", KeyValue);
			return Result.Success;
		}

		private Result SaveCollections()
		{
			Result result = Result.Success;
			foreach (ComponentCollection collection in m_Collections)
			{
				// Collections created with saved false are never written from here.
				if (collection.Saved)
					result += collection.Save(KeyValue);
			}
			return result;
		}

		public Result CopyFrom(IBusinessComponent other, bool includeKey = true)
		{
			foreach (PropertyInfo property in MyMap.Columns)
			{
				if (property == MyMap.KeyProperty && !includeKey)
					continue;
				object value = property.GetValue(other, null), current = property.GetValue(this, null);
				// References are copied by key and marked stale rather than shared, so each
				// component keeps its own child object; a CodeValue is copied by code. With
				// includeKey false the key is left as it was.
				if (current is Component)
				{
					((Component)current).KeyValue = ((Component)value).KeyValue;
					((Component)current).m_Stale = true;
				}
				else if (current is CodeValue)
					((CodeValue)current).Code = ((CodeValue)value).Code;
				else
					property.SetValue(this, value, null);
			}
			return Result.Success;
		}

		public Result SetProperty(string path, object value)
		{
			WritePath(this, path, value);
			return Result.Success;
		}

		public object GetProperty(string path)
		{
			return ReadPath(this, path);
		}

		public static PropertyInfo FindProperty(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				// DeclaredOnly plus the walk through base types finds the most derived declaration
				// first, including non-public ones.
				PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (property != null)
					return property;
			}
			return null;
		}

		// "Asset.BuildingFloors": each segment a property of the one before
		public static object ReadPath(object root, string path)
		{
			object value = root;
			foreach (string name in path.Split('.'))
			{
				PropertyInfo property = value == null ? null : FindProperty(value.GetType(), name);
				value = property == null ? null : property.GetValue(value, null);
			}
			return value;
		}

		// a reference or code given a plain value takes it as its key or code; the component is then changed
		public static void WritePath(object root, string path, object value)
		{
			// Only the root is marked changed, even when the path writes into a reference.
			if (root is Component)
				((Component)root).Dirty = true;
			int dot = path.LastIndexOf('.');
			// Everything before the last dot is read to find the object that owns the final
			// property.
			object owner = dot < 0 ? root : ReadPath(root, path.Substring(0, dot));
			PropertyInfo property = FindProperty(owner.GetType(), path.Substring(dot + 1));
			object current = property.GetValue(owner, null);
			// A plain value given to a reference becomes its key and marks it stale; a Component
			// value replaces the reference object itself through SetValue.
			if (current is Component && !(value is Component))
			{
				((Component)current).KeyValue = Converter.CastToInt(value);
				((Component)current).m_Stale = true;
			}
			else if (current is CodeValue && !(value is CodeValue))
				((CodeValue)current).Code = Converter.CastToString(value);
			else
				property.SetValue(owner, Converter.ChangeType(value, property.PropertyType), null);
		}
	}
}
