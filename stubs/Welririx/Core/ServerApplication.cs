// Stand-in for the Welririx platform: the server application's component factory and clock.
using System;
using System.IO;
using System.Reflection;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Data;

namespace Welririx.Core
{
	public static class ServerApplication
	{
		public static DateTime GetDateNow() { return DateTime.Now; }

		/// <summary>Creates a component by moniker (its full class name) for the first user given.</summary>
		public static IComponent NewComponent(string moniker, params object[] args)
		{
			Type type = FindType(moniker);
			if (type == null) return null;
			IComponent c = (IComponent)Activator.CreateInstance(type);
			foreach (object a in args ?? new object[0])
			{
				if (!(a is IUserInfo)) continue;
				BusinessComponent bc = c as BusinessComponent;
				if (bc != null) bc.UserInfo = (IUserInfo)a;
				PropertyInfo p = type.GetProperty("UserInfo");
				if (bc == null && p != null && p.CanWrite) p.SetValue(c, a, null);
				break;
			}
			return c;
		}

		/// <summary>Creates the class that implements interface T (ICashDrawer -> CashDrawer).</summary>
		public static T NewComponent<T>(params object[] args)
		{
			return (T)NewComponent(ClassOf(typeof(T)).FullName, args);
		}

		public static Result NewUserComponent(Database provider, ref IAccessUser user)
		{
			user = new AccessUser();
			return Result.Success;
		}

		internal static Type ClassOf(Type type)
		{
			if (!type.IsInterface) return type;
			string name = type.Namespace + "." + type.Name.Substring(1);
			return type.Assembly.GetType(name) ?? FindType(name);
		}

		/// <summary>A type by full name, or a component class by its short name, in the Welririx assemblies.</summary>
		public static Type FindType(string name)
		{
			Type t = Search(name);
			if (t != null) return t;
			string bin = AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory;
			foreach (string file in Directory.GetFiles(bin, "Welririx*.dll"))
				Assembly.Load(AssemblyName.GetAssemblyName(file));
			return Search(name);
		}

		private static Type Search(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!a.GetName().Name.StartsWith("Welririx")) continue;
				Type t = a.GetType(name);
				if (t != null) return t;
				if (name.IndexOf('.') >= 0) continue;
				foreach (Type c in a.GetTypes())
					if (c.Name == name && typeof(BusinessComponent).IsAssignableFrom(c) && !c.IsAbstract) return c;
			}
			return null;
		}
	}
}
