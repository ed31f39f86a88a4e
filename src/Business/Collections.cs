// The collections of cashiering components, and the generation of new drawers.
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Cashiering
{
	public class CashDrawerCollection : BusinessCollection<CashDrawer>, ICashDrawerCollection
	{
		public int CashDrawerKey { get; set; }

		/// <summary>
		/// Copies the caller's criteria, treating null as none. When CashDrawerKey is nonzero, it
		/// appends a separate operative collection holding a key condition.
		/// </summary>
		public override Result Load(params DBOperativeCollection[] criteria)
		{
			List<DBOperativeCollection> all = new List<DBOperativeCollection>(criteria ?? new DBOperativeCollection[0]);
			if (CashDrawerKey != 0)
			{
				DBOperativeCollection key = new DBOperativeCollection();
				key.Add(new IDOperativeByCommonID("Cashiering", "CashDrawer.CashDrawerKey", ComparisonOperator.Equals, CashDrawerKey));
				all.Add(key);
			}
			return base.Load(all.ToArray());
		}

		public Result LoadDrawersToMonitor(string filter, CashDrawerStatus[] statuses)
		{
			DBOperativeCollection ops = new DBOperativeCollection();
			// Both calls always run; the status operative goes into a fresh collection, which is
			// then loaded.
			return AddDrawersToMonitorOperatives(statuses, ops) + Load(ops);
		}

		public Result AddDrawersToMonitorOperatives(CashDrawerStatus[] statuses, DBOperativeCollection ops)
		{
			ops.Add(new IDOperativeByCommonID("Cashiering", "CashDrawer.DrawerStatus", ComparisonOperator.In, statuses));
			return Result.Success;
		}
	}

	public class DrawerGenerationCollection : BusinessCollection<CashDrawer>, IDrawerGenerationCollection
	{
		/// <summary>
		/// Cashier and register are looked up by ID; a blank ID clears the reference, and any
		/// failed lookup returns before saving. The new number is one past the highest numeric
		/// drawer number, so drawers 7 and 12 give 13. The key is cleared and the status set to
		/// NEW.
		/// </summary>
		public Result GenerateDrawer(IDrawerBatchGroup group, ICashDrawer drawer, DateTime start, DateTime stop)
		{
			Result res = Resolve(drawer.Cashier, drawer.Cashier.EmployeeID, "Cashier");
			if (drawer.Cashier.EmployeeID.Trim() == "")
				drawer.Cashier = null;
			res += Resolve(drawer.CashRegister, drawer.CashRegister.RegisterID, "Register");
			if (drawer.CashRegister.RegisterID.Trim() == "")
				drawer.CashRegister = null;
			if (!res.IsSuccess)
				return res;

			int number = 0;
			foreach (CashDrawer d in ComponentStore.Select(typeof(CashDrawer)))
				number = Math.Max(number, Converter.CastToInt(d.CashDrawerNumber));
			drawer.CashDrawerKey = 0;
			drawer.CashDrawerNumber = (number + 1).ToString();
			drawer.DrawerStatus = CashDrawerStatus.NEW;
			drawer.StartDateTime = start;
			drawer.StopDateTime = stop;
			// A null group keeps the drawer's existing batch group.
			if (group != null)
				drawer.UtilityPaymentBatch = group;
			return drawer.Update();
		}

		private static Result Resolve(IComponent component, string id, string what)
		{
			// Reads as a blank ID, or a load that succeeded and left the component loaded. A blank
			// ID skips the load entirely, and a failure gives code -1 with a message such as
			// Register R2 does not exist.
			if (id.Trim() == "" || component.LoadByID().IsSuccess && component.IsLoaded)
				return Result.Success;
			return new Result(-1, what + " " + id + " does not exist.");
		}
	}

	public class DrawerTransactionCollection : BusinessCollection<DrawerTransaction>, IDrawerTransactionCollection
	{
	}

	public class CashieringSetupCollection : BusinessCollection<CashieringSetup>, ICashieringSetupCollection
	{
	}

	public class RegisterTransactionCollection : BusinessCollection<RegisterTransaction>, IRegisterTransactionCollection
	{
	}
}
