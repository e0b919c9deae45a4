using System;
using System.Collections;
using System.Globalization;

namespace Welririx.Core
{
	/// <summary>
	/// The context of one applet instance: its id, the control that raised the current rule,
	/// its control values and the user's shared session table.
	/// </summary>
	public class Context
	{
		public string InstanceId;
		public string SourceID;
		public Hashtable ControlValues = new Hashtable();
		public Hashtable Session;
		public string CurrentUser;
	}

	public static class NullDefault
	{
		public static string StringDefault = "";
	}

	public static class Converter
	{
		public static int CastToInt(object value)
		{
			return (int)ChangeType(value, typeof(int));
		}

		public static string CastToString(object value)
		{
			return (string)ChangeType(value, typeof(string));
		}

		// empty text becomes the type's default; text that does not convert throws FormatException
		public static object ChangeType(object value, Type type)
		{
			if (value == null || value is DBNull || (value is string && ((string)value).Trim() == "" && type != typeof(string)))
				return type == typeof(string) ? "" : (type.IsValueType ? Activator.CreateInstance(type) : null);
			if (type.IsInstanceOfType(value))
				return value;
			if (type == typeof(string))
				return value is DateTime ? FormatDate((DateTime)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
			if (type == typeof(DateTime))
				return DateTime.Parse(value.ToString().Trim(), CultureInfo.InvariantCulture);
			if (type == typeof(bool) && value is string)
				return ((string)value) == "1" || ((string)value).ToLower() == "true" || ((string)value).ToLower() == "on";
			return Convert.ChangeType(value is string ? ((string)value).Trim() : value, type, CultureInfo.InvariantCulture);
		}

		public static string FormatDate(DateTime value)
		{
			return value == DateTime.MinValue ? "" : value.ToString(value.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}
}
