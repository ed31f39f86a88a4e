// Stand-in for the Welririx platform: the in-memory data store, seeded from web/App_Data/Cashiering.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Welririx.Core.Business
{
	public static class ComponentStore
	{
		internal static readonly object Lock = new object();
		private static Dictionary<Type, List<BusinessComponent>> m_Tables;

		/// <summary>The seed file; found from the web application's root, or above the running binaries.</summary>
		public static string SeedPath;

		/// <summary>Drops all rows: the next use seeds the store again.</summary>
		public static void Reset()
		{
			lock (Lock) m_Tables = null;
		}

		/// <summary>Copies of all stored rows of a class.</summary>
		public static List<BusinessComponent> Select(Type type)
		{
			List<BusinessComponent> rows = new List<BusinessComponent>();
			lock (Lock)
				foreach (BusinessComponent r in Table(type)) rows.Add(BusinessComponent.Copy(r));
			return rows;
		}

		internal static List<BusinessComponent> Table(Type type)
		{
			if (m_Tables == null) Seed();
			List<BusinessComponent> table;
			if (!m_Tables.TryGetValue(type, out table)) m_Tables[type] = table = new List<BusinessComponent>();
			return table;
		}

		private static void Seed()
		{
			m_Tables = new Dictionary<Type, List<BusinessComponent>>();
			XmlDocument doc = new XmlDocument();
			doc.Load(SeedPath ?? FindSeed());
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				if (node.NodeType != XmlNodeType.Element) continue;
				Type type = ServerApplication.FindType(node.Name);
				if (type == null) throw new InvalidOperationException("No component class " + node.Name);
				BusinessComponent row = (BusinessComponent)Activator.CreateInstance(type);
				foreach (XmlAttribute a in node.Attributes) PropertyPath.Set(row, a.Name, a.Value);
				Table(type).Add(row);
			}
		}

		private static string FindSeed()
		{
			string root = null;
			try { root = System.Web.HttpRuntime.AppDomainAppPath; } catch (Exception) { }
			if (root != null) return Path.Combine(root, "App_Data/Cashiering.xml");
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "web/App_Data/Cashiering.xml");
				if (File.Exists(p)) return p;
			}
			throw new FileNotFoundException("web/App_Data/Cashiering.xml");
		}
	}
}
