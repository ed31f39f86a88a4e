// A register transaction: completed ('C'), voided ('V') or pending (any other status).
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;

namespace Welririx.Cashiering
{
	public class RegisterTransaction : BusinessComponent, IRegisterTransaction
	{
		private ICashRegister m_CashRegister;
		private ICashDrawer m_CashDrawer;
		private IVoidReason m_VoidReason;

		protected override string KeyProperty { get { return "RegisterTransactionNumber"; } }
		protected override string IDProperty { get { return "RegisterTransactionNumber"; } }

		public int RegisterTransactionNumber { get; set; }
		public string Status { get; set; }
		public CashRegTranType TransactionType { get; set; }
		/// <summary>
		/// Voided state is derived from Status rather than stored, so setting Status to anything
		/// but V makes the transaction not voided.
		/// </summary>
		public bool IsVoided { get { return Status == "V"; } }
		public ICashRegister CashRegister { get { return Ref(ref m_CashRegister); } set { m_CashRegister = value; } }
		/// <summary>
		/// Links to the drawer. IRegisterTransaction does not expose it, so it is reachable only
		/// through the class.
		/// </summary>
		public ICashDrawer CashDrawer { get { return Ref(ref m_CashDrawer); } set { m_CashDrawer = value; } }
		public IVoidReason VoidReason { get { return Ref(ref m_VoidReason); } set { m_VoidReason = value; } }

		/// <summary>
		/// Voiding only sets the status and reason and saves. Unlike a drawer transaction, no
		/// negated copy is inserted.
		/// </summary>
		public Result VoidTransaction(IUserInfo user, IVoidReason reason)
		{
			Status = "V";
			VoidReason = reason;
			return Update();
		}
	}
}
