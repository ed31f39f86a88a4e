// Stand-in for the Welririx platform: the component and user contracts the module calls.
using System.Collections;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;
using Welririx.Resources;

namespace Welririx.Core.Business
{
	/// <summary>A business component: one row of the platform's store.</summary>
	public interface IComponent
	{
		Result Load();
		Result LoadByKey();
		Result LoadByID();
		Result Update();
		Result Clear();
		bool IsLoaded { get; }
		bool AutoLoad { get; set; }
		/// <summary>The user the component was created for.</summary>
		IUserInfo UserInfo { get; }
	}

	/// <summary>A collection of business components loaded by criteria.</summary>
	public interface IComponentCollection : IComponent, IEnumerable
	{
		int Count { get; }
		object this[int index] { get; }
		Result Load(params DBOperativeCollection[] criteria);
	}
}

namespace Welririx.Core.AccessControl
{
	public interface IUserInfo
	{
		string UserName { get; set; }
		int UserKey { get; set; }
		IEmployee Employee { get; set; }
	}

	public interface IAccessUser : IComponent, IUserInfo
	{
		Welririx.Data.Database GetProvider();
		bool HaveAccRight(string path);
		Result ComparePassword(string password, ref bool matches);
		bool HasLicense(string license);
		bool HasPurchasedServerLicense(string license);
	}
}

namespace Welririx.Resources
{
	public interface IEmployee : IComponent
	{
		string EmployeeID { get; set; }
		string Name { get; set; }
		bool IsSupervisor { get; set; }
	}
}
