// Stand-in for the Welririx platform: reads and writes dotted property paths of components.
using System;
using System.Globalization;
using System.Reflection;

namespace Welririx.Core.Business
{
	public static class PropertyPath
	{
		public static PropertyInfo Find(Type type, string name)
		{
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.Name == name && p.GetIndexParameters().Length == 0) return p;
			foreach (Type i in type.GetInterfaces())
			{
				PropertyInfo p = i.GetProperty(name);
				if (p != null) return p;
			}
			return null;
		}

		public static object Get(object root, string path)
		{
			object o = root;
			foreach (string name in path.Split('.'))
			{
				if (o == null) return null;
				PropertyInfo p = Find(o.GetType(), name);
				if (p == null) return null;
				o = p.GetValue(o, null);
			}
			return o;
		}

		public static bool Set(object root, string path, object value)
		{
			int dot = path.LastIndexOf('.');
			object owner = dot < 0 ? root : Get(root, path.Substring(0, dot));
			PropertyInfo p = owner == null ? null : Find(owner.GetType(), path.Substring(dot + 1));
			if (p == null || !p.CanWrite) return false;
			p.SetValue(owner, ConvertTo(value, p.PropertyType), null);
			return true;
		}

		/// <summary>Converts a value to a property's type; an enum takes a member name or a one-letter code.</summary>
		public static object ConvertTo(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			string s = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
			if (type.IsEnum)
			{
				if (value is char || s.Length == 1) return Enum.ToObject(type, (int)s[0]);
				return Enum.Parse(type, s, true);
			}
			if (type == typeof(string)) return s;
			if (s == "") return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(decimal)) return decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture);
			if (type == typeof(DateTime)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
			if (type == typeof(bool)) return s == "1" || s.ToLower() == "true" || s.ToLower() == "on";
			return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}
	}
}
