/*
 * Checks the cash drawer rules in process against the seed data: the actions each status allows,
 * per-tender and drawer-wide balances, and how deposits, reversals and adjustments are stored. It
 * also covers a drawer's life from count-in to close, drawer generation, and a load that finds
 * nothing. Results are read back from a freshly loaded drawer, so the stored state is what gets
 * checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Cashiering;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Cashiering.Tests
{
	/// <summary>The business rules the jobs rest on, in-process over the seed data.</summary>
	public class DrawerRulesTests
	{
		public DrawerRulesTests()
		{
			// xUnit makes a new instance for each test, so each test starts from the seed data.
			ComponentStore.Reset();
		}

		private static IAccessUser User(string name)
		{
			IAccessUser user = null;
			ServerApplication.NewUserComponent(null, ref user);
			user.UserName = name;
			user.Load();
			return user;
		}

		private static ICashDrawer Drawer(int key)
		{
			// A key that matches nothing also loads with success, as the last test shows, so this
			// assertion alone does not prove the drawer exists.
			ICashDrawer drawer = ServerApplication.NewComponent<ICashDrawer>(User("cashier"));
			drawer.CashDrawerKey = key;
			Assert.True(drawer.LoadByKey().IsSuccess);
			return drawer;
		}

		private static IDrawerTransaction AddTransaction(int drawerKey, CashDrawerTranType type, CashDrawerTender tender, decimal amount)
		{
			IDrawerTransaction tran = ServerApplication.NewComponent<IDrawerTransaction>();
			tran.CashDrawer.CashDrawerKey = drawerKey;
			tran.TransactionType = type;
			tran.Tender = tender;
			tran.TransactionAmount = amount;
			Assert.True(tran.AddDrawerTransaction().IsSuccess);
			return tran;
		}

		[Fact]
		public void AvailableActionsFollowTheStatus()
		{
			ICashDrawer drawer = ServerApplication.NewComponent<ICashDrawer>();
			Dictionary<CashDrawerStatus, CashDrawerAction[]> expected = new Dictionary<CashDrawerStatus, CashDrawerAction[]>
			{
				{ CashDrawerStatus.NEW, new[] { CashDrawerAction.CountIn } },
				{ CashDrawerStatus.ACTIVE, new[] { CashDrawerAction.Deposit, CashDrawerAction.VoidDeposit, CashDrawerAction.Adjust, CashDrawerAction.LogOut, CashDrawerAction.CountOut } },
				{ CashDrawerStatus.INACTIVE, new[] { CashDrawerAction.LogIn, CashDrawerAction.Deposit, CashDrawerAction.VoidDeposit, CashDrawerAction.Adjust, CashDrawerAction.CountOut } },
				{ CashDrawerStatus.PENDING, new[] { CashDrawerAction.Adjust, CashDrawerAction.Close } },
				{ CashDrawerStatus.CLOSED, new CashDrawerAction[0] },
			};
			// Arrays are compared element by element, so the order of the actions counts; the
			// state is refreshed after each status change before its actions are read.
			foreach (KeyValuePair<CashDrawerStatus, CashDrawerAction[]> e in expected)
			{
				drawer.DrawerStatus = e.Key;
				drawer.CurrentState.RefreshState(drawer);
				Assert.Equal(e.Value, drawer.CurrentState.AvailableActions.ToArray());
			}
		}

		[Fact]
		public void BalancesSumPaymentsDepositsAndAdjustmentsPerTenderAndDrawerWide()
		{
			AddTransaction(2, CashDrawerTranType.Deposit, CashDrawerTender.Cash, -20m);
			AddTransaction(2, CashDrawerTranType.DrawerAdjustment, CashDrawerTender.Check, 5m);
			AddTransaction(3, CashDrawerTranType.Payment, CashDrawerTender.Cash, 999m);

			Balances b = Drawer(2).Balances;

			// Drawer 3's payment stays out of these figures. Cash payments total 140.50, and with
			// the -20 deposit the cash balance is 120.50. Check is 40 plus the 5 adjustment, 45,
			// and credit is 60. Drawer-wide: 140.50 + 40 + 60 = 240.50, and 240.50 - 20 + 5 =
			// 225.50.
			Assert.Equal(2, b.Cash.Count);
			Assert.Equal(140.50m, b.Cash.Total);
			Assert.Equal(-20m, b.Cash.Deposits.Total);
			Assert.Equal(120.50m, b.Cash.Balance);
			Assert.Equal(45m, b.Check.Balance);
			Assert.Equal(60m, b.Credit.Balance);
			Assert.Equal(240.50m, b.Total);
			Assert.Equal(-20m, b.Deposits.Total);
			Assert.Equal(5m, b.Adjustments.Total);
			Assert.Equal(225.50m, b.Balance);

			decimal sum;
			// With "C", AmountSums for drawer 2 gives 120.50, the cash balance.
			Assert.True(ServerApplication.NewComponent<IDrawerTransaction>().AmountSums(null, 2, "C", out sum).IsSuccess);
			Assert.Equal(120.50m, sum);
		}

		[Fact]
		public void DepositIsStoredNegativeForEachTenderTyped()
		{
			// Outside a web request the applet lives in AppletHost's static store; the amounts are
			// set straight on the view context instead of being posted.
			CashDrawerDepositApplet applet = (CashDrawerDepositApplet)AppletHost.Start("Welririx.Cashiering.CashDrawerDepositApplet", "cashier", 2);
			applet.VContext.ControlValues = new Hashtable { { "ebCashAmount", 30m }, { "ebCheckAmount", 0m }, { "ebCreditAmount", 10m },
				{ "ebDebitAmount", 0m }, { "ebEscrowAmount", 0m }, { "ebMiscAmount", 0m } };

			Assert.True(applet.OnSaveClicked().IsSuccess);

			Balances b = Drawer(2).Balances;
			// Positive typed amounts are stored negative: 30 cash gives -30 and 10 credit gives
			// -10; zero tenders add nothing.
			Assert.Equal(-30m, b.Cash.Deposits.Total);
			Assert.Equal(-10m, b.Credit.Deposits.Total);
			Assert.Equal(0m, b.Check.Deposits.Total);
		}

		[Fact]
		public void ReversalVoidsTheOriginalAndNetsToZero()
		{
			IDrawerTransaction deposit = AddTransaction(2, CashDrawerTranType.Deposit, CashDrawerTender.Cash, -20m);
			decimal number = 0;

			Assert.True(deposit.ReverseDrawerTransaction(null, ref number, User("cashier"), null).IsSuccess);

			IDrawerTransaction reversal = ServerApplication.NewComponent<IDrawerTransaction>();
			reversal.TransactionNumber = (int)number;
			Assert.True(reversal.LoadByKey().IsSuccess);
			// The reversal carries +20 and refers back to the deposit, which is voided; -20 + 20
			// leaves deposits at 0.
			Assert.Equal(20m, reversal.TransactionAmount);
			Assert.Equal(deposit.TransactionNumber, reversal.ReferenceTransactionNumber.TransactionNumber);
			IDrawerTransaction original = ServerApplication.NewComponent<IDrawerTransaction>();
			original.TransactionNumber = deposit.TransactionNumber;
			original.LoadByKey();
			Assert.True(original.IsVoided);
			Assert.Equal(0m, Drawer(2).Balances.Deposits.Total);
		}

		[Fact]
		public void AdjustAddsTheDifferenceOfEachCountedTender()
		{
			ICashDrawer drawer = Drawer(2);
			drawer.CashOutAmount = 150m;
			drawer.CheckAmount = 40m;
			drawer.CreditCardAmount = 55m;
			IDrawerTransaction totals = ServerApplication.NewComponent<IDrawerTransaction>();
			totals.CashTotal = drawer.Balances.Cash.Balance;
			totals.CheckTotal = drawer.Balances.Check.Balance;
			totals.CreditTotal = drawer.Balances.Credit.Balance;

			Assert.True(drawer.Adjust(totals).IsSuccess);

			Balances b = Drawer(2).Balances;
			// The totals were captured from the balances before adjusting, and each adjustment is
			// counted minus balance: cash 150 - 140.50 = 9.50, check 40 - 40 = 0, credit 55 - 60 =
			// -5. After that the balances equal the counts.
			Assert.Equal(9.50m, b.Cash.Adjustments.Total);
			Assert.Equal(0m, b.Check.Adjustments.Total);
			Assert.Equal(-5m, b.Credit.Adjustments.Total);
			Assert.Equal(150m, b.Cash.Balance);
			Assert.Equal(55m, b.Credit.Balance);
		}

		[Fact]
		public void DrawerLifeGoesFromCountInToClose()
		{
			ICashDrawer drawer = Drawer(3);

			// Statuses follow the action table above: NEW allows CountIn, ACTIVE allows LogOut and
			// CountOut, INACTIVE allows LogIn, and PENDING allows Close; the acting user is
			// recorded as employee CASH1.
			Assert.True(drawer.CountIn(50m).IsSuccess);
			Assert.Equal(CashDrawerStatus.ACTIVE, Drawer(3).DrawerStatus);
			Assert.Equal(50m, Drawer(3).CashInAmount);
			Assert.Equal("CASH1", Drawer(3).CountedInBy.EmployeeID);

			drawer.LogOut();
			Assert.Equal(CashDrawerStatus.INACTIVE, Drawer(3).DrawerStatus);
			drawer.LogIn();
			Assert.Equal(CashDrawerStatus.ACTIVE, Drawer(3).DrawerStatus);

			drawer.CashOutAmount = 50m;
			drawer.CountOut();
			Assert.Equal(CashDrawerStatus.PENDING, Drawer(3).DrawerStatus);
			Assert.Equal(50m, Drawer(3).CashOutAmount);
			Assert.Equal("CASH1", Drawer(3).CountedOutBy.EmployeeID);

			drawer.Close();
			Assert.Equal(CashDrawerStatus.CLOSED, Drawer(3).DrawerStatus);
			Assert.NotEqual(DateTime.MinValue, Drawer(3).StopDateTime);
		}

		[Fact]
		public void GenerateDrawerNumbersTheDrawerAndResolvesTheTypedCashierAndRegister()
		{
			IDrawerGenerationCollection generation = ServerApplication.NewComponent<IDrawerGenerationCollection>();
			ICashDrawer drawer = ServerApplication.NewComponent<ICashDrawer>();
			drawer.Cashier.EmployeeID = "CASH1";
			drawer.CashRegister.RegisterID = "REG2";

			// Only the cashier's employee id and the register id are given; generation resolves
			// both to stored records and saves the drawer as NEW under number 6.
			Assert.True(generation.GenerateDrawer(null, drawer, new DateTime(2026, 2, 1), new DateTime(2026, 2, 2)).IsSuccess);

			ICashDrawer stored = ServerApplication.NewComponent<ICashDrawer>();
			stored.CashDrawerNumber = "6";
			Assert.True(stored.LoadByID().IsSuccess);
			Assert.Equal(CashDrawerStatus.NEW, stored.DrawerStatus);
			Assert.Equal(2, stored.CashRegister.CashRegisterKey);
			Assert.Equal("Front Cashier", stored.Cashier.Name);

			ICashDrawer unknown = ServerApplication.NewComponent<ICashDrawer>();
			unknown.CashRegister.RegisterID = "NOPE";
			// An unknown register id makes generation fail.
			Assert.False(generation.GenerateDrawer(null, unknown, DateTime.Now, DateTime.Now).IsSuccess);
		}

		[Fact]
		public void LoadThatFindsNothingAnswersNoDataFound()
		{
			ICashDrawer drawer = ServerApplication.NewComponent<ICashDrawer>();
			drawer.CashDrawerKey = 999;
			Result res = drawer.LoadByKey();

			// Finding nothing is a success flagged IsNoDataFound, and the drawer stays unloaded.
			Assert.True(res.IsSuccess);
			Assert.True(res.IsNoDataFound);
			Assert.False(drawer.IsLoaded);

			CashDrawerStatusApplet status = (CashDrawerStatusApplet)AppletHost.Start("Welririx.Cashiering.CashDrawerStatusApplet", "cashier");
			// The status applet, started without a key, passes the same result on for that
			// unloaded drawer.
			Assert.True(status.InitView(drawer).IsNoDataFound);
		}
	}
}
