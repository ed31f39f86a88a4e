// A drawer transaction: payments, deposits and adjustments of a cash drawer, and their reversal.
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Data;
using Welririx.Resources;

namespace Welririx.Cashiering
{
	/// <summary>
	/// A single money movement on a drawer; its tender and type decide where Balances adds its
	/// amount.
	/// </summary>
	public class DrawerTransaction : BusinessComponent, IDrawerTransaction
	{
		private ICashDrawer m_CashDrawer;
		private ICashRegister m_CashRegister;
		private IEmployee m_TransactionBy;
		private IDrawerAdjustmentType m_AdjustmentType;
		/// <summary>
		/// Points a reversal at the transaction it reverses; a transaction whose referenced number
		/// is 0 is an original.
		/// </summary>
		private IDrawerTransaction m_ReferenceTransactionNumber;
		private IVoidReason m_VoidReason;

		protected override string KeyProperty { get { return "TransactionNumber"; } }
		protected override string IDProperty { get { return "TransactionNumber"; } }

		public int TransactionNumber { get; set; }
		public CashDrawerTranType TransactionType { get; set; }
		public CashDrawerTender Tender { get; set; }
		public decimal TransactionAmount { get; set; }
		public DateTime TransactionDateTime { get; set; }
		public bool IsVoided { get; set; }
		public ICashDrawer CashDrawer { get { return Ref(ref m_CashDrawer); } set { m_CashDrawer = value; } }
		public ICashRegister CashRegister { get { return Ref(ref m_CashRegister); } set { m_CashRegister = value; } }
		public IEmployee TransactionBy { get { return Ref(ref m_TransactionBy); } set { m_TransactionBy = value; } }
		public IDrawerAdjustmentType AdjustmentType { get { return Ref(ref m_AdjustmentType); } set { m_AdjustmentType = value; } }
		public IDrawerTransaction ReferenceTransactionNumber { get { return Ref(ref m_ReferenceTransactionNumber); } set { m_ReferenceTransactionNumber = value; } }
		public IVoidReason VoidReason { get { return Ref(ref m_VoidReason); } set { m_VoidReason = value; } }
		/// <summary>
		/// Per-tender totals that CashDrawer.Adjust reads as the recorded amounts to compare the
		/// drawer's counted amounts against.
		/// </summary>
		public decimal CashTotal { get; set; }
		public decimal CheckTotal { get; set; }
		public decimal CreditTotal { get; set; }
		public decimal DebitTotal { get; set; }
		public decimal EscrowTotal { get; set; }
		public decimal MiscTotal { get; set; }

		public Result AddDrawerTransaction()
		{
			return Insert();
		}

		public Result AmountSums(Database db, int drawerKey, string tenderCode, out decimal sum)
		{
			CashDrawer drawer = new CashDrawer();
			drawer.CashDrawerKey = drawerKey;
			Result res = drawer.LoadByKey();
			// The tender is the first character of tenderCode, so K selects Check. db is not used,
			// and sum is set from the loaded balances even when the load result is a failure.
			sum = drawer.Balances[(CashDrawerTender)tenderCode[0]].Balance;
			return res;
		}

		/// <summary>
		/// Inserts a shallow copy with the amount negated and a reference to this transaction, and
		/// hands its new number back through number. It then marks this one voided and saves it.
		/// </summary>
		public Result ReverseDrawerTransaction(Database db, ref decimal number, IUserInfo user, IVoidReason reason)
		{
			DrawerTransaction reversal = (DrawerTransaction)MemberwiseClone();
			reversal.TransactionAmount = -TransactionAmount;
			reversal.TransactionDateTime = ServerApplication.GetDateNow();
			reversal.ReferenceTransactionNumber = this;
			reversal.VoidReason = reason;
			if (user != null)
				reversal.TransactionBy = user.Employee;
			Result res = reversal.Insert();
			number = reversal.TransactionNumber;
			IsVoided = true;
			VoidReason = reason;
			return res + Update();
		}

		/// <summary>
		/// Open means not voided and not itself a reversal. After a 50 payment is voided, the
		/// original is marked voided and the -50 copy references it, so neither enters Balances.
		/// </summary>
		internal static List<DrawerTransaction> OpenTransactions(int drawerKey)
		{
			return Rows<DrawerTransaction>().FindAll(t => t.CashDrawer.CashDrawerKey == drawerKey && !t.IsVoided
				&& t.ReferenceTransactionNumber.TransactionNumber == 0);
		}
	}
}
