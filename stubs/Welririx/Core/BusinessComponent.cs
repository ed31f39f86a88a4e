// Stand-in for the Welririx platform: the business-component base over an in-memory store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
	public abstract class BusinessComponent : IComponent
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private IUserInfo m_UserInfo;
		private bool m_AutoLoad = true;
		private bool m_IsLoaded;

		protected BusinessComponent()
		{
			foreach (PropertyInfo p in GetType().GetProperties())
				if (p.PropertyType == typeof(string) && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetValue(this, null) == null)
					p.SetValue(this, "", null);
		}

		/// <summary>Name of the int key property.</summary>
		protected abstract string KeyProperty { get; }
		/// <summary>Name of the property holding the code users type.</summary>
		protected abstract string IDProperty { get; }

		public int ComponentKey
		{
			get { return Converter.CastToInt(PropertyPath.Get(this, KeyProperty)); }
			set { PropertyPath.Set(this, KeyProperty, value); }
		}

		public virtual IUserInfo UserInfo { get { return m_UserInfo; } set { m_UserInfo = value; } }
		public bool AutoLoad { get { return m_AutoLoad; } set { m_AutoLoad = value; } }
		public bool IsLoaded { get { return m_IsLoaded; } }

		private string ID { get { return Convert.ToString(PropertyPath.Get(this, IDProperty)).Trim(); } }

		public virtual Result Load() { return ComponentKey != 0 ? LoadByKey() : LoadByID(); }
		public virtual Result LoadByKey() { return LoadWhere(r => r.ComponentKey == ComponentKey, 3); }
		public virtual Result LoadByID()
		{
			string id = ID;
			return LoadWhere(r => string.Equals(r.ID, id, StringComparison.OrdinalIgnoreCase), 3);
		}

		public virtual Result Update()
		{
			lock (ComponentStore.Lock)
			{
				List<BusinessComponent> table = ComponentStore.Table(GetType());
				if (ComponentKey == 0)
				{
					int max = 0;
					foreach (BusinessComponent r in table) max = Math.Max(max, r.ComponentKey);
					ComponentKey = max + 1;
				}
				int i = table.FindIndex(r => r.ComponentKey == ComponentKey);
				if (i < 0) table.Add(Copy(this)); else table[i] = Copy(this);
			}
			m_IsLoaded = true;
			return Result.Success;
		}

		/// <summary>Stores this as a new row with a new key.</summary>
		protected Result Insert()
		{
			ComponentKey = 0;
			return Update();
		}

		public virtual Result Clear()
		{
			CopyFields((BusinessComponent)Activator.CreateInstance(GetType()), this);
			m_IsLoaded = false;
			return Result.Success;
		}

		/// <summary>A reference property that is never null.</summary>
		protected T Ref<T>(ref T field) where T : class
		{
			if (field == null)
				field = (T)(object)ServerApplication.NewComponent(ServerApplication.ClassOf(typeof(T)).FullName, UserInfo);
			return field;
		}

		/// <summary>Copies of all stored rows of T.</summary>
		protected static List<T> Rows<T>() where T : BusinessComponent
		{
			List<T> rows = new List<T>();
			foreach (BusinessComponent r in ComponentStore.Select(typeof(T))) rows.Add((T)r);
			return rows;
		}

		internal Result LoadWhere(Predicate<BusinessComponent> match, int depth)
		{
			BusinessComponent row;
			lock (ComponentStore.Lock)
				row = ComponentStore.Table(GetType()).Find(match);
			if (row == null)
			{
				m_IsLoaded = false;
				return Result.NoDataFound;
			}
			CopyFields(Copy(row), this);
			m_IsLoaded = true;
			Resolve(this, depth);
			return Result.Success;
		}

		/// <summary>Loads each reference component by its key, else by its ID.</summary>
		internal static void Resolve(BusinessComponent c, int depth)
		{
			if (depth <= 0) return;
			foreach (FieldInfo f in DataFields(c.GetType()))
			{
				BusinessComponent r = f.GetValue(c) as BusinessComponent;
				if (r == null) continue;
				if (r.ComponentKey != 0) r.LoadWhere(x => x.ComponentKey == r.ComponentKey, depth - 1);
				else if (r.ID != "") { string id = r.ID; r.LoadWhere(x => string.Equals(x.ID, id, StringComparison.OrdinalIgnoreCase), depth - 1); }
			}
		}

		internal static BusinessComponent Copy(BusinessComponent c)
		{
			BusinessComponent copy = (BusinessComponent)c.MemberwiseClone();
			foreach (FieldInfo f in DataFields(c.GetType()))
			{
				BusinessComponent r = f.GetValue(c) as BusinessComponent;
				if (r != null) f.SetValue(copy, Copy(r));
			}
			return copy;
		}

		private static void CopyFields(BusinessComponent from, BusinessComponent to)
		{
			foreach (FieldInfo f in DataFields(to.GetType())) f.SetValue(to, f.GetValue(from));
		}

		/// <summary>The fields of the component classes, not those of this base.</summary>
		private static IEnumerable<FieldInfo> DataFields(Type t)
		{
			for (; t != typeof(BusinessComponent); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
					yield return f;
		}
	}

	public class BusinessCollection<T> : IComponentCollection where T : BusinessComponent
	{
		public List<T> Items = new List<T>();
		private IUserInfo m_UserInfo;

		public IUserInfo UserInfo { get { return m_UserInfo; } set { m_UserInfo = value; } }
		public bool AutoLoad { get; set; }
		public bool IsLoaded { get; private set; }
		public int Count { get { return Items.Count; } }
		public object this[int index] { get { return Items[index]; } }
		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }

		/// <summary>Keeps the stored rows that match all the criteria.</summary>
		public virtual Result Load(params DBOperativeCollection[] criteria)
		{
			Items.Clear();
			foreach (T row in ComponentStore.Select(typeof(T)))
			{
				row.UserInfo = m_UserInfo;
				BusinessComponent.Resolve(row, 3);
				bool match = true;
				foreach (DBOperativeCollection c in criteria ?? new DBOperativeCollection[0])
					match = match && c.Matches(row);
				if (match) Items.Add(row);
			}
			IsLoaded = Items.Count > 0;
			return IsLoaded ? Result.Success : Result.NoDataFound;
		}

		public virtual Result Load() { return Load(new DBOperativeCollection[0]); }
		public Result LoadByKey() { return Load(); }
		public Result LoadByID() { return Load(); }
		public Result Update() { return Result.Success; }
		public Result Clear() { Items.Clear(); IsLoaded = false; return Result.Success; }
	}
}
