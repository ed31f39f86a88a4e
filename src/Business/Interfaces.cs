// The cashiering business component interfaces.
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Data;
using Welririx.Resources;

namespace Welririx.Cashiering
{
	/// <summary>
	/// The drawer contract used by the applets and collections. CurrentState and Balances are
	/// computed on each read rather than stored.
	/// </summary>
	public interface ICashDrawer : IComponent
	{
		int CashDrawerKey { get; set; }
		string CashDrawerNumber { get; set; }
		string Type { get; set; }
		CashDrawerStatus DrawerStatus { get; set; }
		DateTime StatusDateTime { get; set; }
		DateTime StartDateTime { get; set; }
		DateTime StopDateTime { get; set; }
		DateTime CountedOutDateTime { get; set; }
		decimal CashInAmount { get; set; }
		decimal CashOutAmount { get; set; }
		decimal CheckAmount { get; set; }
		decimal CreditCardAmount { get; set; }
		decimal DebitCardAmount { get; set; }
		decimal EscrowAmount { get; set; }
		decimal MiscellaneousAmount { get; set; }
		IEmployee Cashier { get; set; }
		IEmployee CountedInBy { get; set; }
		IEmployee CountedOutBy { get; set; }
		ICashRegister CashRegister { get; set; }
		IRegisterGroupSetup DefaultRegisterGroup { get; set; }
		IDrawerBatchGroup UtilityPaymentBatch { get; set; }
		CurrentState CurrentState { get; }
		Balances Balances { get; }
		Result RefreshState();
		Result CountIn(decimal amount);
		Result LogIn();
		Result LogOut();
		Result CountOut();
		Result Close();
		/// <summary>
		/// Takes a drawer transaction only as a carrier for its six per-tender totals.
		/// </summary>
		Result Adjust(IDrawerTransaction totals);
		Result SwapExistingBatchGroup();
		/// <summary>
		/// Returns drawer keys in a one-column table through drawers; the CashDrawer version
		/// ignores db.
		/// </summary>
		Result GetDrawersByRegisterKey(Database db, int registerKey, CashDrawerStatus status, ref DataSet drawers);
	}

	/// <summary>
	/// Void state, drawer, author, reversal link and void reason are read-only here. They change
	/// only through the class, for example in ReverseDrawerTransaction.
	/// </summary>
	public interface IDrawerTransaction : IComponent
	{
		int TransactionNumber { get; set; }
		CashDrawerTranType TransactionType { get; set; }
		CashDrawerTender Tender { get; set; }
		decimal TransactionAmount { get; set; }
		DateTime TransactionDateTime { get; set; }
		bool IsVoided { get; }
		ICashDrawer CashDrawer { get; }
		ICashRegister CashRegister { get; set; }
		IEmployee TransactionBy { get; }
		IDrawerAdjustmentType AdjustmentType { get; set; }
		IDrawerTransaction ReferenceTransactionNumber { get; }
		IVoidReason VoidReason { get; }
		decimal CashTotal { get; set; }
		decimal CheckTotal { get; set; }
		decimal CreditTotal { get; set; }
		decimal DebitTotal { get; set; }
		decimal EscrowTotal { get; set; }
		decimal MiscTotal { get; set; }
		Result AddDrawerTransaction();
		/// <summary>
		/// The first character of tenderCode picks the tender whose balance is returned in sum.
		/// </summary>
		Result AmountSums(Database db, int drawerKey, string tenderCode, out decimal sum);
		/// <summary>
		/// number receives the new reversal's transaction number, and user, when given, becomes the
		/// reversal's author.
		/// </summary>
		Result ReverseDrawerTransaction(Database db, ref decimal number, IUserInfo user, IVoidReason reason);
	}

	/// <summary>
	/// Apart from its key, the setup is read-only through this interface; a key of 0 is replaced by
	/// 1000 when loading.
	/// </summary>
	public interface ICashieringSetup : IComponent
	{
		int CashieringSetupKey { get; set; }
		CashDrawerStyle CashDrawerStyle { get; }
		decimal CoinDenomination1 { get; }
		decimal CoinDenomination2 { get; }
		decimal CoinDenomination3 { get; }
		decimal CoinDenomination4 { get; }
		decimal CoinDenomination5 { get; }
		decimal CoinDenomination6 { get; }
		decimal CoinDenomination7 { get; }
		decimal CoinDenomination8 { get; }
		decimal CoinRoll1 { get; }
		decimal CoinRoll2 { get; }
		decimal CoinRoll3 { get; }
		decimal CoinRoll4 { get; }
		decimal CoinRoll5 { get; }
		decimal CoinRoll6 { get; }
		decimal CoinRoll7 { get; }
		decimal CoinRoll8 { get; }
		decimal BillDenomination1 { get; }
		decimal BillDenomination2 { get; }
		decimal BillDenomination3 { get; }
		decimal BillDenomination4 { get; }
		decimal BillDenomination5 { get; }
		decimal BillDenomination6 { get; }
		decimal BillDenomination7 { get; }
		decimal BillDenomination8 { get; }
	}

	public interface ICashRegister : IComponent
	{
		int CashRegisterKey { get; set; }
		string RegisterID { get; set; }
		/// <summary>
		/// Returns the group component, not a number.
		/// </summary>
		IRegisterGroupSetup RegisterGroupSetupKey { get; set; }
	}

	public interface IRegisterGroupSetup : IComponent
	{
		int RegisterGroupSetupKey { get; set; }
		string RegisterGroup { get; set; }
	}

	public interface IDrawerAdjustmentType : IComponent
	{
		string Code { get; set; }
		AdjustmentType AdjustmentDesignation { get; }
	}

	public interface IVoidReason : IComponent
	{
		string Code { get; set; }
	}

	/// <summary>
	/// Number is read-only here; SwapExistingBatchGroup copies only Code into the new group.
	/// </summary>
	public interface IDrawerBatchGroup : IComponent
	{
		int Number { get; }
		string Code { get; set; }
	}

	public interface IChargeSetup : IComponent
	{
		string ChargeType { get; set; }
	}

	public interface IRegisterTransaction : IComponent
	{
		int RegisterTransactionNumber { get; set; }
		CashRegTranType TransactionType { get; }
		bool IsVoided { get; }
		ICashRegister CashRegister { get; }
		IVoidReason VoidReason { get; set; }
		/// <summary>
		/// Marks the transaction voided through its status and saves it, without adding a reversing
		/// entry.
		/// </summary>
		Result VoidTransaction(IUserInfo user, IVoidReason reason);
	}

	/// <summary>
	/// A nonzero CashDrawerKey adds a key condition to every Load.
	/// </summary>
	public interface ICashDrawerCollection : IComponentCollection
	{
		int CashDrawerKey { get; set; }
		Result LoadDrawersToMonitor(string filter, CashDrawerStatus[] statuses);
		/// <summary>
		/// Appends the status condition to the caller's collection without loading. Callers can
		/// therefore add their own conditions first, as the log-in applet does with the cashier.
		/// </summary>
		Result AddDrawersToMonitorOperatives(CashDrawerStatus[] statuses, DBOperativeCollection ops);
	}

	public interface IDrawerGenerationCollection : IComponentCollection
	{
		/// <summary>
		/// Saves the drawer as a NEW drawer with the next drawer number, or returns the lookup
		/// error for an unknown cashier or register.
		/// </summary>
		Result GenerateDrawer(IDrawerBatchGroup group, ICashDrawer drawer, DateTime start, DateTime stop);
	}

	/// <summary>
	/// The transaction, setup and register transaction collections add nothing to
	/// IComponentCollection.
	/// </summary>
	public interface IDrawerTransactionCollection : IComponentCollection
	{
	}

	public interface ICashieringSetupCollection : IComponentCollection
	{
	}

	public interface IRegisterTransactionCollection : IComponentCollection
	{
	}
}
