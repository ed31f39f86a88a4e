// Stand-in for the Welririx platform: users, employees and the data provider, kept in the seed.
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Data;
using Welririx.Resources;

namespace Welririx.Core.AccessControl
{
	public class AccessUser : BusinessComponent, IAccessUser
	{
		private IEmployee m_Employee;

		protected override string KeyProperty { get { return "UserKey"; } }
		protected override string IDProperty { get { return "UserName"; } }

		public int UserKey { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		/// <summary>The user's access rights, separated by ';'.</summary>
		public string Rights { get; set; }
		public IEmployee Employee { get { return Ref(ref m_Employee); } set { m_Employee = value; } }
		public override IUserInfo UserInfo { get { return this; } set { } }

		public Database GetProvider() { return new Database(); }

		public bool HaveAccRight(string path)
		{
			return Array.IndexOf(Rights.Split(';'), path) >= 0;
		}

		public Result ComparePassword(string password, ref bool matches)
		{
			matches = Password == password;
			return Result.Success;
		}

		/// <summary>The licence stand-in: no licence is ever held.</summary>
		public bool HasLicense(string license) { return false; }
		public bool HasPurchasedServerLicense(string license) { return false; }
	}
}

namespace Welririx.Resources
{
	public class Employee : BusinessComponent, IEmployee
	{
		protected override string KeyProperty { get { return "EmployeeKey"; } }
		protected override string IDProperty { get { return "EmployeeID"; } }

		public int EmployeeKey { get; set; }
		public string EmployeeID { get; set; }
		public string Name { get; set; }
		public bool IsSupervisor { get; set; }
	}
}

namespace Welririx.Data
{
	/// <summary>The data provider a user hands to business calls.</summary>
	public class Database
	{
		public int GetInt(object value) { return Converter.CastToInt(value); }
	}
}
