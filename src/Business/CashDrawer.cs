// The cash drawer: its life from definition to close, its available actions and its balances.
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Data;
using Welririx.Resources;

namespace Welririx.Cashiering
{
	/// <summary>
	/// A cash drawer component. Every state-changing method ends by saving through Update, and
	/// status changes go through SetStatus so the status time is stamped with them.
	/// </summary>
	public class CashDrawer : BusinessComponent, ICashDrawer
	{
		private IEmployee m_Cashier;
		private IEmployee m_CountedInBy;
		private IEmployee m_CountedOutBy;
		private ICashRegister m_CashRegister;
		private IRegisterGroupSetup m_DefaultRegisterGroup;
		private IDrawerBatchGroup m_UtilityPaymentBatch;

		protected override string KeyProperty { get { return "CashDrawerKey"; } }
		protected override string IDProperty { get { return "CashDrawerNumber"; } }

		public int CashDrawerKey { get; set; }
		public string CashDrawerNumber { get; set; }
		public string Type { get; set; }
		public CashDrawerStatus DrawerStatus { get; set; }
		public DateTime StatusDateTime { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime StopDateTime { get; set; }
		public DateTime CountedInDateTime { get; set; }
		public DateTime CountedOutDateTime { get; set; }
		public decimal CashInAmount { get; set; }
		public decimal CashOutAmount { get; set; }
		public decimal CheckAmount { get; set; }
		public decimal CreditCardAmount { get; set; }
		public decimal DebitCardAmount { get; set; }
		public decimal EscrowAmount { get; set; }
		public decimal MiscellaneousAmount { get; set; }
		public IEmployee Cashier { get { return Ref(ref m_Cashier); } set { m_Cashier = value; } }
		public IEmployee CountedInBy { get { return Ref(ref m_CountedInBy); } set { m_CountedInBy = value; } }
		public IEmployee CountedOutBy { get { return Ref(ref m_CountedOutBy); } set { m_CountedOutBy = value; } }
		public ICashRegister CashRegister { get { return Ref(ref m_CashRegister); } set { m_CashRegister = value; } }
		public IRegisterGroupSetup DefaultRegisterGroup { get { return Ref(ref m_DefaultRegisterGroup); } set { m_DefaultRegisterGroup = value; } }
		public IDrawerBatchGroup UtilityPaymentBatch { get { return Ref(ref m_UtilityPaymentBatch); } set { m_UtilityPaymentBatch = value; } }

		/// <summary>
		/// Built anew on each read from the current DrawerStatus, so the action list always matches
		/// the status at the time of the read.
		/// </summary>
		public CurrentState CurrentState { get { return new CurrentState(this); } }
		/// <summary>
		/// Recomputed on each read by scanning the drawer's open transactions, so every read
		/// repeats that scan.
		/// </summary>
		public Balances Balances { get { return new Balances(this); } }

		public Result RefreshState()
		{
			return CurrentState.RefreshState(this);
		}

		/// <summary>
		/// Records the starting cash, the time and, when a user is known, who counted in, then
		/// makes the drawer ACTIVE. The amount becomes the cash float that Balances adds to the
		/// cash total.
		/// </summary>
		public Result CountIn(decimal amount)
		{
			CashInAmount = amount;
			CountedInDateTime = ServerApplication.GetDateNow();
			if (UserInfo != null)
				CountedInBy = UserInfo.Employee;
			return SetStatus(CashDrawerStatus.ACTIVE);
		}

		public Result LogIn()
		{
			return SetStatus(CashDrawerStatus.ACTIVE);
		}

		public Result LogOut()
		{
			return SetStatus(CashDrawerStatus.INACTIVE);
		}

		/// <summary>
		/// A count-out time or counter that is already set is kept, so a repeated count-out does
		/// not overwrite them. The drawer then waits in PENDING, where only Adjust and Close are
		/// offered.
		/// </summary>
		public Result CountOut()
		{
			if (CountedOutDateTime == DateTime.MinValue)
				CountedOutDateTime = ServerApplication.GetDateNow();
			if (CountedOutBy.EmployeeID.Trim() == "" && UserInfo != null)
				CountedOutBy = UserInfo.Employee;
			return SetStatus(CashDrawerStatus.PENDING);
		}

		public Result Close()
		{
			StopDateTime = ServerApplication.GetDateNow();
			return SetStatus(CashDrawerStatus.CLOSED);
		}

		/// <summary>
		/// Status and status time change together and are saved at once; the caller gets Update's
		/// result.
		/// </summary>
		private Result SetStatus(CashDrawerStatus status)
		{
			DrawerStatus = status;
			StatusDateTime = ServerApplication.GetDateNow();
			return Update();
		}

		/// <summary>
		/// Saves the drawer, then books one adjustment per tender equal to the counted amount minus
		/// the recorded total. For example, CashOutAmount 100 against CashTotal 95 gives a +5 cash
		/// adjustment. Cash compares the count-out amount, not CashInAmount.
		/// </summary>
		public Result Adjust(IDrawerTransaction totals)
		{
			Result res = Update();
			res += AddAdjustment(CashDrawerTender.Cash, CashOutAmount - totals.CashTotal);
			res += AddAdjustment(CashDrawerTender.Check, CheckAmount - totals.CheckTotal);
			res += AddAdjustment(CashDrawerTender.Credit, CreditCardAmount - totals.CreditTotal);
			res += AddAdjustment(CashDrawerTender.Debit, DebitCardAmount - totals.DebitTotal);
			res += AddAdjustment(CashDrawerTender.Escrow, EscrowAmount - totals.EscrowTotal);
			res += AddAdjustment(CashDrawerTender.Misc, MiscellaneousAmount - totals.MiscTotal);
			return res;
		}

		private Result AddAdjustment(CashDrawerTender tender, decimal amount)
		{
			// A tender that already balances produces no transaction, so a drawer that matches on
			// every tender gets none.
			if (amount == 0)
				return Result.Success;
			DrawerTransaction tran = new DrawerTransaction();
			tran.UserInfo = UserInfo;
			tran.TransactionType = CashDrawerTranType.DrawerAdjustment;
			tran.Tender = tender;
			tran.TransactionAmount = amount;
			tran.TransactionDateTime = ServerApplication.GetDateNow();
			tran.CashDrawer = this;
			tran.CashRegister = CashRegister;
			if (UserInfo != null)
				tran.TransactionBy = UserInfo.Employee;
			return tran.AddDrawerTransaction();
		}

		/// <summary>
		/// Creates and saves a new batch group with the current group's Code, points the drawer at
		/// it and saves the drawer. The old group object is left unchanged.
		/// </summary>
		public Result SwapExistingBatchGroup()
		{
			DrawerBatchGroup group = new DrawerBatchGroup();
			group.Code = UtilityPaymentBatch.Code;
			Result res = group.Update();
			UtilityPaymentBatch = group;
			return res + Update();
		}

		/// <summary>
		/// Filters the in-memory drawer rows rather than querying db, and returns a one-column
		/// CashDrawerKey table. When nothing matches, the table is empty and the result is still a
		/// success.
		/// </summary>
		public Result GetDrawersByRegisterKey(Database db, int registerKey, CashDrawerStatus status, ref DataSet drawers)
		{
			DataTable table = new DataTable();
			table.Columns.Add("CashDrawerKey", typeof(int));
			foreach (CashDrawer d in Rows<CashDrawer>())
				if (d.CashRegister.CashRegisterKey == registerKey && d.DrawerStatus == status)
					table.Rows.Add(d.CashDrawerKey);
			drawers = new DataSet();
			drawers.Tables.Add(table);
			return Result.Success;
		}
	}

	/// <summary>
	/// Maps a drawer status to the actions it allows. NEW allows only CountIn, and ACTIVE and
	/// INACTIVE differ only in LogOut versus LogIn. PENDING allows Adjust and Close, and CLOSED or
	/// any other value allows nothing.
	/// </summary>
	public class CurrentState
	{
		public List<CashDrawerAction> AvailableActions { get; private set; }

		public CurrentState(ICashDrawer drawer)
		{
			RefreshState(drawer);
		}

		public Result RefreshState(ICashDrawer drawer)
		{
			switch (drawer.DrawerStatus)
			{
				case CashDrawerStatus.NEW:
					AvailableActions = new List<CashDrawerAction> { CashDrawerAction.CountIn };
					break;
				case CashDrawerStatus.ACTIVE:
					AvailableActions = new List<CashDrawerAction> { CashDrawerAction.Deposit, CashDrawerAction.VoidDeposit, CashDrawerAction.Adjust,
						CashDrawerAction.LogOut, CashDrawerAction.CountOut };
					break;
				case CashDrawerStatus.INACTIVE:
					AvailableActions = new List<CashDrawerAction> { CashDrawerAction.LogIn, CashDrawerAction.Deposit, CashDrawerAction.VoidDeposit,
						CashDrawerAction.Adjust, CashDrawerAction.CountOut };
					break;
				case CashDrawerStatus.PENDING:
					AvailableActions = new List<CashDrawerAction> { CashDrawerAction.Adjust, CashDrawerAction.Close };
					break;
				default:
					AvailableActions = new List<CashDrawerAction>();
					break;
			}
			return Result.Success;
		}
	}

	public class BalanceAmount
	{
		public decimal Total { get; set; }
	}

	/// <summary>
	/// One tender's figures: Total and Count cover payments, and Balance adds deposits and
	/// adjustments, for example 200 + 50 + (-5) = 245.
	/// </summary>
	public class TenderBalance : BalanceAmount
	{
		public int Count { get; set; }
		public BalanceAmount Deposits { get; private set; }
		public BalanceAmount Adjustments { get; private set; }
		public decimal Balance { get { return Total + Deposits.Total + Adjustments.Total; } }

		public TenderBalance()
		{
			Deposits = new BalanceAmount();
			Adjustments = new BalanceAmount();
		}
	}

	/// <summary>
	/// Holds the per-tender balances, and its own inherited fields carry the grand totals over all
	/// tenders.
	/// </summary>
	public class Balances : TenderBalance
	{
		private Dictionary<CashDrawerTender, TenderBalance> m_Tenders = new Dictionary<CashDrawerTender, TenderBalance>();

		public Balances(CashDrawer drawer)
		{
			// Only open transactions count. Payment adds to the count and total, Deposit and
			// DrawerAdjustment add to their own sums, and Void or CountOut types are ignored.
			foreach (DrawerTransaction t in DrawerTransaction.OpenTransactions(drawer.CashDrawerKey))
			{
				TenderBalance b = this[t.Tender];
				if (t.TransactionType == CashDrawerTranType.Payment)
				{
					b.Count++;
					b.Total += t.TransactionAmount;
				}
				else if (t.TransactionType == CashDrawerTranType.Deposit)
					b.Deposits.Total += t.TransactionAmount;
				else if (t.TransactionType == CashDrawerTranType.DrawerAdjustment)
					b.Adjustments.Total += t.TransactionAmount;
			}
			// The counted-in float goes into cash before the roll-up, so the grand Total includes
			// it. Touching Cash also creates the cash entry when there were no cash transactions.
			Cash.Total += drawer.CashInAmount;
			foreach (TenderBalance b in m_Tenders.Values)
			{
				Count += b.Count;
				Total += b.Total;
				Deposits.Total += b.Deposits.Total;
				Adjustments.Total += b.Adjustments.Total;
			}
		}

		/// <summary>
		/// Reading an unseen tender adds an empty balance, so it returns zeros instead of failing.
		/// Entries added after the constructor do not change the grand totals.
		/// </summary>
		public TenderBalance this[CashDrawerTender tender]
		{
			get
			{
				TenderBalance b;
				if (!m_Tenders.TryGetValue(tender, out b))
					m_Tenders[tender] = b = new TenderBalance();
				return b;
			}
		}

		public TenderBalance Cash { get { return this[CashDrawerTender.Cash]; } }
		public TenderBalance Check { get { return this[CashDrawerTender.Check]; } }
		public TenderBalance Credit { get { return this[CashDrawerTender.Credit]; } }
		public TenderBalance Debit { get { return this[CashDrawerTender.Debit]; } }
		public TenderBalance Escrow { get { return this[CashDrawerTender.Escrow]; } }
		public TenderBalance Misc { get { return this[CashDrawerTender.Misc]; } }
	}
}
