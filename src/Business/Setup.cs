// The cashiering setup and the code tables: registers, register groups, adjustment types, void reasons, batch groups, charges.
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Cashiering
{
	/// <summary>
	/// Holds eight coin denominations, eight coin rolls and eight bill denominations along with the
	/// drawer style. All are settable here but read-only through ICashieringSetup.
	/// </summary>
	public class CashieringSetup : BusinessComponent, ICashieringSetup
	{
		/// <summary>
		/// Key and ID both name CashieringSetupKey, so the setup has no separate code.
		/// </summary>
		protected override string KeyProperty { get { return "CashieringSetupKey"; } }
		protected override string IDProperty { get { return "CashieringSetupKey"; } }

		public int CashieringSetupKey { get; set; }
		public CashDrawerStyle CashDrawerStyle { get; set; }
		public decimal CoinDenomination1 { get; set; }
		public decimal CoinDenomination2 { get; set; }
		public decimal CoinDenomination3 { get; set; }
		public decimal CoinDenomination4 { get; set; }
		public decimal CoinDenomination5 { get; set; }
		public decimal CoinDenomination6 { get; set; }
		public decimal CoinDenomination7 { get; set; }
		public decimal CoinDenomination8 { get; set; }
		public decimal CoinRoll1 { get; set; }
		public decimal CoinRoll2 { get; set; }
		public decimal CoinRoll3 { get; set; }
		public decimal CoinRoll4 { get; set; }
		public decimal CoinRoll5 { get; set; }
		public decimal CoinRoll6 { get; set; }
		public decimal CoinRoll7 { get; set; }
		public decimal CoinRoll8 { get; set; }
		public decimal BillDenomination1 { get; set; }
		public decimal BillDenomination2 { get; set; }
		public decimal BillDenomination3 { get; set; }
		public decimal BillDenomination4 { get; set; }
		public decimal BillDenomination5 { get; set; }
		public decimal BillDenomination6 { get; set; }
		public decimal BillDenomination7 { get; set; }
		public decimal BillDenomination8 { get; set; }

		public override Result LoadByKey()
		{
			// A setup with no key loads the record with key 1000 instead, and the key stays 1000
			// afterwards.
			if (CashieringSetupKey == 0)
				CashieringSetupKey = 1000;
			return base.LoadByKey();
		}
	}

	/// <summary>
	/// A register is keyed by CashRegisterKey, which GetDrawersByRegisterKey matches on. It is
	/// identified by RegisterID, which GenerateDrawer resolves through LoadByID.
	/// </summary>
	public class CashRegister : BusinessComponent, ICashRegister
	{
		private IRegisterGroupSetup m_RegisterGroupSetupKey;

		protected override string KeyProperty { get { return "CashRegisterKey"; } }
		protected override string IDProperty { get { return "RegisterID"; } }

		public int CashRegisterKey { get; set; }
		public string RegisterID { get; set; }
		public IRegisterGroupSetup RegisterGroupSetupKey { get { return Ref(ref m_RegisterGroupSetupKey); } set { m_RegisterGroupSetupKey = value; } }
	}

	/// <summary>
	/// A register group is keyed by RegisterGroupSetupKey and identified by its RegisterGroup name.
	/// </summary>
	public class RegisterGroupSetup : BusinessComponent, IRegisterGroupSetup
	{
		protected override string KeyProperty { get { return "RegisterGroupSetupKey"; } }
		protected override string IDProperty { get { return "RegisterGroup"; } }

		public int RegisterGroupSetupKey { get; set; }
		public string RegisterGroup { get; set; }
	}

	public class DrawerAdjustmentType : BusinessComponent, IDrawerAdjustmentType
	{
		protected override string KeyProperty { get { return "DrawerAdjustmentTypeKey"; } }
		protected override string IDProperty { get { return "Code"; } }

		public int DrawerAdjustmentTypeKey { get; set; }
		public string Code { get; set; }
		/// <summary>
		/// Whether the adjustment type credits or debits, stored as the C or D code of
		/// AdjustmentType.
		/// </summary>
		public AdjustmentType AdjustmentDesignation { get; set; }
	}

	/// <summary>
	/// A void reason, passed to both drawer transaction and register transaction voids.
	/// </summary>
	public class VoidReason : BusinessComponent, IVoidReason
	{
		protected override string KeyProperty { get { return "VoidReasonKey"; } }
		protected override string IDProperty { get { return "Code"; } }

		public int VoidReasonKey { get; set; }
		public string Code { get; set; }
	}

	/// <summary>
	/// A batch group is keyed by Number and identified by Code. SwapExistingBatchGroup saves a new
	/// group with the same Code rather than changing this one.
	/// </summary>
	public class DrawerBatchGroup : BusinessComponent, IDrawerBatchGroup
	{
		protected override string KeyProperty { get { return "Number"; } }
		protected override string IDProperty { get { return "Code"; } }

		public int Number { get; set; }
		public string Code { get; set; }
	}

	public class ChargeSetup : BusinessComponent, IChargeSetup
	{
		protected override string KeyProperty { get { return "ChargeSetupKey"; } }
		protected override string IDProperty { get { return "ChargeType"; } }

		public int ChargeSetupKey { get; set; }
		public string ChargeType { get; set; }

		public override Result LoadByKey()
		{
			// Without a key, the charge is loaded by its ChargeType instead, so setting only
			// ChargeType is enough to load it.
			return ChargeSetupKey == 0 ? LoadByID() : base.LoadByKey();
		}
	}
}
