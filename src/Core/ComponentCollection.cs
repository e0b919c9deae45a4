using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Components of one type, loaded by the filters set on it (property name = value; a key of 1 is no filter;
	/// text ending in % matches by prefix).
	/// Save adds new items with the filter values (their owner's key), updates the rest and deletes the removed ones.
	/// </summary>
	public class ComponentCollection : Transactional, IComponent, IEnumerable
	{
		private ArrayList m_Items = new ArrayList();
		private ArrayList m_Removed = new ArrayList();
		private Hashtable m_Filters = new Hashtable();
		private Type m_ItemType;
		internal bool Stale = true;
		internal bool Saved = true;
		internal string OwnerProperty;

		public ComponentCollection(Type itemType)
		{
			m_ItemType = itemType;
		}

		public Type ItemType
		{
			get { return m_ItemType; }
		}

		public int Count
		{
			get { return m_Items.Count; }
		}

		// nothing added, changed or removed since it was loaded or saved
		internal bool IsClean
		{
			// An item with a key of 1 or less has never been stored, so it counts as a change.
			get { return m_Removed.Count == 0 && !m_Items.Cast<Component>().Any(item => item.KeyValue <= 1 || item.Dirty); }
		}

		public IEnumerator GetEnumerator()
		{
			// Enumeration runs over a copy, so Add or Remove during a foreach does not throw, and
			// the running loop does not see those changes.
			return ((ArrayList)m_Items.Clone()).GetEnumerator();
		}

		public Result Add(IComponent item)
		{
			m_Items.Add(item);
			// Adding an item back takes it off the delete list.
			m_Removed.Remove(item);
			return Result.Success;
		}

		public Result Remove(IComponent item)
		{
			// Only held items go to the delete list, so removing an item twice, or one never
			// added, does nothing.
			if (m_Items.Contains(item))
			{
				m_Items.Remove(item);
				m_Removed.Add(item);
			}
			return Result.Success;
		}

		public void Clear()
		{
			// Clear counts as removing every item, and the next Save deletes the stored ones.
			m_Removed.AddRange(m_Items);
			m_Items.Clear();
		}

		public Result SetProperty(string name, object value)
		{
			m_Filters[name] = value;
			return Result.Success;
		}

		public virtual Result Load()
		{
			Result result = Result.Success;
			Component.Map map = Component.MapOf(m_ItemType);
			string where = "1 = 1";
			ArrayList values = new ArrayList();
			foreach (DictionaryEntry filter in m_Filters)
			{
				// A component used as a filter value stands for its key.
				object value = filter.Value is Component ? ((Component)filter.Value).KeyValue : filter.Value;
				// Example: filters {OwnerTable = "building", OwnerKey = 1} give "1 = 1 AND
				// owner_table = @p0", because the key of 1 is skipped.
				if (!(value is int && (int)value == 1))
				{
					where += " AND " + map.ByName[filter.Key] + (value is string && ((string)value).EndsWith("%") ? " LIKE @p" : " = @p") + values.Count;
					values.Add(value);
				}
			}
			DataTable table = Database.Query("SELECT * FROM " + map.Table + " WHERE " + where + " ORDER BY " + map.Attribute.Key, values.ToArray());
			// A load replaces the items and drops any pending removals.
			m_Items.Clear();
			m_Removed.Clear();
			foreach (DataRow row in table.Rows)
			{
				Component item = (Component)Activator.CreateInstance(m_ItemType);
				item.Fill(row);
				m_Items.Add(item);
			}
			if (table.Rows.Count == 0)
				result = Result.NoDataFound;
			return result;
		}

		// the rows of the criteria's type whose text columns start with the criteria's non-empty texts
		public static ComponentCollection Like(Component criteria)
		{
			// Example: a criteria name of " Ab " becomes the filter "Ab%". Blank texts add no
			// filter.
			ComponentCollection results = new ComponentCollection(criteria.GetType());
			foreach (PropertyInfo property in Component.MapOf(criteria.GetType()).Columns)
			{
				object value = criteria.StoredValue(property);
				if (value is string && ((string)value).Trim() != "")
					results.SetProperty(property.Name, ((string)value).Trim() + "%");
			}
			return results;
		}

		public Result LoadByKey()
		{
			return Load();
		}

		public Result Update()
		{
			// An owner key of 1 leaves the owner filter as it is.
			return Save(1);
		}

		// a new item takes the collection's filter values, the owner's key among them
		internal Result Save(int ownerKey)
		{
			Result result = Result.Success;
			// The owner key is recorded as a filter so that new items take it.
			if (OwnerProperty != null && ownerKey > 1)
				m_Filters[OwnerProperty] = ownerKey;
			foreach (Component item in m_Removed)
			{
				// Removed items that were never stored are simply dropped.
				if (item.KeyValue > 1)
					result += item.Delete();
			}
			m_Removed.Clear();
			foreach (Component item in m_Items)
			{
				// Stored items take no filter values. New items take all filter values except
				// prefix patterns ending in %.
				foreach (DictionaryEntry filter in item.KeyValue > 1 ? new Hashtable() : m_Filters)
				{
					if (!(filter.Value is string && ((string)filter.Value).EndsWith("%")))
						item.SetProperty((string)filter.Key, filter.Value);
				}
				result += item.KeyValue > 1 ? item.Update() : item.Add();
			}
			return result;
		}
	}

	public class ComponentCollection<T> : ComponentCollection where T : Component
	{
		public ComponentCollection() : base(typeof(T))
		{
		}
	}
}
