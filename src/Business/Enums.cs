// The cashiering codes: enum values are the one-letter codes stored with the components.
namespace Welririx.Cashiering
{
	/// <summary>
	/// Aliases share the same stored code, so InProcess equals INACTIVE and OutStanding equals NEW;
	/// either name compares the same.
	/// </summary>
	public enum CashDrawerStatus
	{
		NEW = 'N', New = NEW, OutStanding = NEW,
		ACTIVE = 'A', Open = ACTIVE,
		INACTIVE = 'I', InProcess = INACTIVE,
		PENDING = 'P', Pending = PENDING,
		CLOSED = 'C', Settled = CLOSED
	}

	public enum CashDrawerTender
	{
		Cash = 'C', Check = 'K', Credit = 'R', Debit = 'D', Escrow = 'E', Misc = 'M', Miscellaneous = Misc
	}

	public enum CashDrawerTranType
	{
		Payment = 'P', Deposit = 'D', DrawerAdjustment = 'A', Void = 'V', CountOut = 'C'
	}

	public enum AdjustmentType
	{
		Credit = 'C', Debit = 'D'
	}

	public enum CashDrawerStyle
	{
		Employee = 'E', Register = 'R', DrawerGroup = 'G'
	}

	public enum CashRegTranType
	{
		Payment = 'P'
	}

	/// <summary>
	/// Actions carry no stored codes; their values are ordinals used only in CurrentState's lists.
	/// </summary>
	public enum CashDrawerAction
	{
		CountIn, Deposit, VoidDeposit, Adjust, LogIn, LogOut, CountOut, Close
	}
}
