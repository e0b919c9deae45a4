using System;
using System.Collections;
using Welririx.Core.Business;

namespace Welririx.Core.Data
{
	/// <summary>
	/// A condition of a search: the value at a property path (its first segment the searched component's id) equals this one.
	/// </summary>
	public class IDOperativeByCommonID
	{
		private string m_Path;
		private object m_Value;

		public IDOperativeByCommonID(string module, string path, object value)
		{
			m_Path = path.Substring(path.IndexOf('.') + 1);
			m_Value = value;
		}

		public bool Matches(object component)
		{
			return string.Equals(Converter.CastToString(Component.ReadPath(component, m_Path)), Converter.CastToString(m_Value), StringComparison.OrdinalIgnoreCase);
		}
	}

	public class DBOperativeCollection : ArrayList
	{
		public bool Matches(object component)
		{
			foreach (IDOperativeByCommonID operative in this)
			{
				if (!operative.Matches(component))
					return false;
			}
			return true;
		}
	}
}
