/*
 * Drives the cashiering jobs end to end through a scripted Browser against the shared ./serve
 * fixture, then checks grids, field values, messages and open windows. Most tests open a window
 * with b.Start or LookupAction, fill fields through the window indexer, and fire a named rule with
 * b.Call, passing the control that triggers it. A rule that opens a popup leaves it as b.Last, and
 * closing one takes it out of b.Windows. Results are checked in the window that stays open or by
 * opening a fresh CashDrawerModifyViewerApplet or lookup window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Cashiering.Tests
{
	/// <summary>Each job of JOBS.md over HTTP, on one ./serve with the seed data, as the client script drives it.
	/// The seed's drawers 1 to 5 have the keys 2 to 6: on this platform a key of 1 stands for none.</summary>
	[Collection("serve")]
	public class JobsTests : IDisposable
	{
		/// <summary>
		/// Built anew for each test, because xUnit creates one class instance per test, while the
		/// ServeFixture is shared by the whole "serve" collection.
		/// </summary>
		private readonly Browser b;

		public JobsTests(ServeFixture serve)
		{
			b = new Browser(serve);
		}

		public void Dispose() { b.Dispose(); }

		/// <summary>
		/// Grids are held by id, so the grid name is first mapped through w.Id.
		/// </summary>
		private static List<string[]> Rows(Window w, string grid) { return w.Rows[w.Id(grid)]; }

		/// <summary>The lookup row of a drawer: key, then Key, Drawer, Status, Cashier, Register, Start, Stop.</summary>
		private static string[] Row(Window w, object key) { return Rows(w, "grdDrawerLookup").FirstOrDefault(r => r[0] == key.ToString()); }

		/// <summary>
		/// Opens the lookup as the given user, selects the drawer row by key and fires the rule
		/// from btnAction. Returns the lookup window; callers read the window the action opened
		/// from b.Last.
		/// </summary>
		private Window LookupAction(object key, string rule, string user = "cashier")
		{
			Window w = b.Start("LookupCashDrawer", null, user);
			w.Select("grdDrawerLookup", key);
			b.Call(w, rule, "btnAction");
			return w;
		}

		[Fact]
		public void Job02_FindDrawersAndTheirActions()
		{
			Window w = b.Start("LookupCashDrawer");
			Assert.NotEmpty(Rows(w, "grdDrawerLookup"));
			// The default search leaves out closed drawers; Job11 needs cbShowClosed to see them.
			Assert.DoesNotContain(Rows(w, "grdDrawerLookup"), r => r[3] == "C");

			w["DDDrawerStatus"] = "A";
			b.Call(w, "PerformSearch", "DDDrawerStatus");
			Assert.NotEmpty(Rows(w, "grdDrawerLookup"));
			Assert.All(Rows(w, "grdDrawerLookup"), r => Assert.Equal("A", r[3]));

			// Column 2 holds the drawer number, so searching "5" must leave exactly one row, that
			// of drawer 5.
			w["EBCashDrawer"] = "5";
			b.Call(w, "PerformSearch", "NBCashDrawerLookup_btnSearch");
			Assert.Equal(new[] { "5" }, Rows(w, "grdDrawerLookup").Select(r => r[2]));

			w.Select("grdDrawerLookup", Rows(w, "grdDrawerLookup")[0][0]);
			b.Call(w, "UpdateAvailableActions", "grdDrawerLookup");
			// Both sides are sorted, so only the set of enabled actions is compared, not their
			// order.
			Assert.Equal(new[] { "CountOut", "Deposit", "LogOut", "VoidDeposit", "Adjust" }.OrderBy(a => a), w.Actions.Where(a => a.Value).Select(a => a.Key).OrderBy(a => a));
		}

		[Fact]
		public void Job02_ActionWithNoRowSelected()
		{
			Window w = b.Start("LookupCashDrawer");
			b.Call(w, "CallCountInDrawer", "btnAction");
			Assert.Contains("Select a cash drawer.", b.Messages);
		}

		[Fact]
		public void Job03_CountIn()
		{
			// Key 3 is drawer 2. Saving the count-in must close the window, set the lookup row to
			// status A and store 80 as the starting amount.
			Window lookup = LookupAction(3, "CallCountInDrawer");
			Window w = b.Last;
			Assert.Equal("CASH1", w["ebCountInBy"]);
			Assert.NotEqual("", w["ebCountInDate"]);
			// The count-in opens prefilled with the current cashier and a date, so only the cash
			// amount is entered here.
			w["ebCashInDrawer"] = "80";
			b.Call(w, "OnSaveClicked", "NavigationBar1_btnSave");

			Assert.DoesNotContain(w, b.Windows);
			Assert.Equal("A", Row(lookup, 3)[3]);
			Assert.Equal(80m, decimal.Parse(b.Start("CashDrawerModifyViewerApplet", 3)["ebStartingCashAmount"]));
		}

		[Fact]
		public void Job01_DefineCashDrawer()
		{
			Window w = b.Start("CashDrawerApplet");
			w["EBStartDateTime"] = "02/01/2026 08:00";
			w["EBStopDateTime"] = "02/01/2026 17:00";
			b.Call(w, "OnRegisterIdClicked", "EBRegisterID");
			// grdSearch row 2 is expected to yield REG2, which the popup writes back into
			// EBRegisterID of the applet.
			b.Last.Select("grdSearch", 2);
			b.Call(b.Last, "OnSelectClicked", "btnSelect");
			Assert.Equal("REG2", w["EBRegisterID"]);
			b.Call(w, "CashierPopupSearch", "EBCashier");
			b.Last.Select("grdInspector", "CASH1");
			b.Call(b.Last, "OnSelect", "btnSelect");
			Assert.Equal("CASH1", w["EBCashier"]);

			b.Call(w, "OnCashDrawerFinishClick", "button1");
			Window added = b.Last;
			// Reads the new drawer number from the confirmation page's HTML: the capture group
			// takes the text between the label tag's '>' and the next '<'.
			string number = Regex.Match(added.Html, "id=\"lblCashDrawerNum\"[^>]*>([^<]*)<").Groups[1].Value;
			Assert.NotEqual("", number);
			Assert.Contains("REG2", added.Html);
			b.Call(added, "OnCashDrawerKeyClicked", "button3");
			Assert.Equal(number, b.Last["ebCashDrawerNum"]);
			Assert.Equal("REG2", b.Last["ebRegisterID"]);

			// Starting a new drawer from the confirmation must open a blank applet, which the
			// empty register field shows.
			b.Call(added, "OnNewDrawerClicked", "button2");
			Assert.Equal("", b.Last["EBRegisterID"]);
		}

		[Fact]
		public void Job01_RequiredFieldLeftEmptyStopsFinish()
		{
			Window w = b.Start("CashDrawerApplet");
			w["EBStartDateTime"] = "02/01/2026 08:00";
			w["EBStopDateTime"] = "02/01/2026 17:00";
			// No register is set, so Finish must only report the message and keep the applet open.
			b.Call(w, "OnCashDrawerFinishClick", "button1");
			Assert.Contains("Register ID is required.", b.Messages);
			Assert.Contains(w, b.Windows);
		}

		[Fact]
		public void Job09_CountOutWithNoKeyPicksOneOfTheUsersDrawersFirst()
		{
			Window pick = b.Start("CashDrawerCountOutApplet");
			Assert.Contains(Rows(pick, "grdCashDrawers"), r => r[0] == "2");
			// In this grid column 2 is the status, and drawers in status N or P must not be
			// offered.
			Assert.DoesNotContain(Rows(pick, "grdCashDrawers"), r => r[2] == "N" || r[2] == "P");
			pick.Select("grdCashDrawers", 2);
			b.Call(pick, "OnSelectClicked", "btnSelect");

			Assert.DoesNotContain(pick, b.Windows);
			// Picking key 2 must close the pick list and open the count-out of drawer 1.
			Assert.Equal("1", b.Last["ebCashDrawerNum"]);
		}

		[Fact]
		public void Job04_CountCashByDenomination()
		{
			Window w = b.Start("CashDrawerCountInApplet", 2);
			b.Call(w, "OnCashCounterPopup", "button1");
			Window counter = b.Last;
			counter["ebCoinDenomination4"] = "8";
			b.Call(counter, "OnCoinCountChanged", "ebCoinDenomination4");
			counter["ebBillDenomination3"] = "3";
			b.Call(counter, "OnBillCountChanged", "ebBillDenomination3");
			// Each count change refreshes its own total; with 2 from coins and 15 from bills the
			// cash amount is 2 + 15 = 17.
			Assert.Equal(2m, decimal.Parse(counter["ebCoinTotal"]));
			Assert.Equal(15m, decimal.Parse(counter["ebBillTotal"]));
			Assert.Equal(17m, decimal.Parse(counter["ebCashAmount"]));

			// Selecting must close the counter and copy 17 into the count-in's cash field.
			b.Call(counter, "OnSelect", "btnSelect");
			Assert.DoesNotContain(counter, b.Windows);
			Assert.Equal(17m, decimal.Parse(w["ebCashInDrawer"]));
		}

		[Fact]
		public void Job05_DepositAsksBeforeExceedingTheBalance()
		{
			LookupAction(2, "CallDrawerDeposit");
			Window w = b.Last;
			w["ebCashAmount"] = "10";
			b.Call(w, "OnSaveClicked", "btnSave");
			string first = w["ebCashTransactionNum"];

			// Clearing before the second deposit makes the total start from zero: 5 + 1000 = 1005.
			b.Call(w, "DefaultClearRule", "btnClear");
			w["ebCashAmount"] = "5";
			b.Call(w, "AddToTotalAmount", "ebCashAmount");
			w["ebCheckAmount"] = "1000";
			b.Call(w, "AddToTotalAmount", "ebCheckAmount");
			Assert.Equal(1005m, decimal.Parse(w["ebAmountTotal"]));

			// The save must stop with a question naming the check amount; answering Yes lets it go
			// through.
			b.Call(w, "OnSaveClicked", "btnSave");
			Assert.Contains(b.Messages, m => m.Contains("exceed") && m.Contains("Check"));
			b.Answer(w, "Yes");

			// Deposits are kept as negative amounts in column 6, and cash and check get their own
			// transaction numbers: -10, -5 and -1000 here.
			List<string[]> rows = Rows(b.Start("CashDrawerModifyViewerApplet", 2), "grdDrawerTrans");
			Assert.Contains(rows, r => r[0] == first && decimal.Parse(r[6]) == -10m);
			Assert.Contains(rows, r => r[0] == w["ebCashTransactionNum"] && decimal.Parse(r[6]) == -5m && r[2] != "" && r[8] == "CASH1");
			Assert.Contains(rows, r => r[0] == w["ebCheckTransactionNum"] && decimal.Parse(r[6]) == -1000m);
		}

		[Fact]
		public void Job06_VoidDeposit()
		{
			// Key 6 is drawer 5, whose only deposit has key 7.
			Window w = b.Start("VoidDrawerDepositApplet", 6);
			Assert.Equal(new[] { "7" }, Rows(w, "grdDeposits").Select(r => r[0]));
			w.Select("grdDeposits", 7);
			w["ebVoidReason"] = "ERR";
			w["ebUserName"] = "supervisor";
			w["ebPassword"] = "wrong";
			// A bad password must leave deposit 7 in the grid; the retry with a valid sign-in must
			// remove it.
			b.Call(w, "DefaultFinishRule", "btnFinish");
			Assert.Contains("Password entered is not valid.", b.Messages);
			Assert.Contains(Rows(w, "grdDeposits"), r => r[0] == "7");

			w["ebUserName"] = "cashier";
			w["ebPassword"] = "_DEFAULT_";
			b.Call(w, "DefaultFinishRule", "btnFinish");
			Assert.DoesNotContain(Rows(w, "grdDeposits"), r => r[0] == "7");
		}

		[Fact]
		public void Job06_VoidWithNoRowSelected()
		{
			Window w = b.Start("VoidDrawerDepositApplet", 6);
			b.Call(w, "DefaultFinishRule", "btnFinish");
			Assert.Contains("Select a transaction to void.", b.Messages);
		}

		[Fact]
		public void Job07_AdjustBySignOfTheAdjustmentType()
		{
			LookupAction(2, "CallAdjustDrawer");
			Window w = b.Last;
			w["ebCashAmount"] = "3";
			// Entering the amount refreshes the total: 3 here.
			b.Call(w, "OnAmountEntered", "ebCashAmount");
			Assert.Equal(3m, decimal.Parse(w["ebTotalAmount"]));
			b.Call(w, "OnAdjustmentTypeClicked", "ebCashAdjType");
			b.Last.Select("grdInspector", "SHORT");
			b.Call(b.Last, "OnSelect", "btnSelect");
			Assert.Equal("SHORT", w["ebCashAdjType"]);

			// A SHORT adjustment of 3 must be stored as -3, while Job07_AmountWithNoTypeStopsSave
			// expects OVER to keep its sign.
			b.Call(w, "OnSaveClicked", "nvbAdjustment_btnSave");

			Window viewer = b.Start("CashDrawerModifyViewerApplet", 2);
			Assert.Contains(Rows(viewer, "grdDrawerTrans"), r => r[0] == w["ebCashTransNum"] && r[4] == "SHORT" && decimal.Parse(r[6]) == -3m);
		}

		[Fact]
		public void Job07_AmountWithNoTypeStopsSave()
		{
			LookupAction(6, "CallAdjustDrawer");
			Window w = b.Last;
			w["ebCashAmount"] = "5";
			b.Call(w, "OnAmountEntered", "ebCashAmount");
			b.Call(w, "OnSaveClicked", "nvbAdjustment_btnSave");
			// Without an adjustment type, nothing must be saved and no transaction number
			// assigned.
			Assert.Contains("ebCashAdjType is required.", b.Messages);
			Assert.Equal("", w["ebCashTransNum"]);

			w["ebCashAdjType"] = "OVER";
			b.Call(w, "OnSaveClicked", "nvbAdjustment_btnSave");
			// Exactly one row with column 3 equal to "A" may exist, and it must be the new OVER of
			// +5. A row that does not match shows as "wrong", so a failure tells which row broke
			// the rule.
			Assert.Equal(new[] { w["ebCashTransNum"] }, Rows(b.Start("CashDrawerModifyViewerApplet", 6), "grdDrawerTrans")
				.Where(r => r[3] == "A").Select(r => r[4] == "OVER" && decimal.Parse(r[6]) == 5m ? r[0] : "wrong"));
		}

		[Fact]
		public void Job08_LogOutAndLogIn()
		{
			Window lookup = LookupAction(2, "CallLogOutDrawer");
			Assert.Equal("I", Row(lookup, 2)[3]);

			// Row key 2 is still selected from LookupAction, so log in acts on the same drawer.
			b.Call(lookup, "CallLogInDrawer", "btnAction");
			b.Last.Select("grdSearch", 1);
			b.Call(b.Last, "OnLogInClicked", "btnLogIn");
			Assert.Equal("A", Row(lookup, 2)[3]);
		}

		[Fact]
		public void Job09_CountOutWithPendingTransactionsIsRefused()
		{
			LookupAction(2, "CallCountOutDrawer");
			b.Call(b.Last, "OnSaveClicked", "btnSave");
			Assert.Contains("Drawer contains pending transactions and cannot be counted out.", b.Messages);
		}

		[Fact]
		public void Job09_CountOutGivesOverAndShortAndAdjustsToTotal()
		{
			// Key 4 is drawer 3, counted out as supervisor. Entering 75 must give a cash total of
			// 80 and 5 over.
			Window lookup = LookupAction(4, "CallCountOutDrawer", "supervisor");
			Window w = b.Last;
			w["ebCashAmount"] = "75";
			b.Call(w, "AddToTenderAmount", "ebCashAmount");
			Assert.Equal(80m, decimal.Parse(w["ebCashTotal"]));
			Assert.Equal(5m, decimal.Parse(w["ebCashOver"]));

			// Adjusting moves the 5 over into ebCashAdj and leaves nothing over; saving then sets
			// the drawer to P.
			b.Call(w, "OnAddAdjustments", "btnAdjust");
			Assert.Equal(5m, decimal.Parse(w["ebCashAdj"]));
			Assert.Equal(0m, decimal.Parse(w["ebCashOver"]));

			b.Call(w, "OnSaveClicked", "btnSave");
			Assert.Equal("P", Row(lookup, 4)[3]);
		}

		/// <summary>Voids a pending register transaction of drawer 1 from its count-out; returns the count-out window.</summary>
		private Window VoidPending(int transaction, string reason)
		{
			// Key 2 is drawer 1, so a count-out of drawer 1 is opened and the given register
			// transaction is voided from it.
			LookupAction(2, "CallCountOutDrawer", "supervisor");
			Window w = b.Last;
			w.Select("grdTrans", transaction);
			b.Call(w, "OnVoidTransaction", "btnVoid");
			b.Last["ebVoidReason"] = reason;
			// The reason window is completed with the same btnVoid name that opened it.
			b.Call(b.Last, "OnVoidComplete", "btnVoid");
			return w;
		}

		[Fact]
		public void Job10_VoidPendingRegisterTransaction()
		{
			Window w = VoidPending(1, "ERR");
			// A valid reason closes the reason window, so the count-out is last again and
			// transaction 1 has left grdTrans.
			Assert.Same(w, b.Last);
			Assert.DoesNotContain(Rows(w, "grdTrans"), r => r[0] == "1");
		}

		[Fact]
		public void Job10_BadVoidReason()
		{
			Window w = VoidPending(2, "BAD");
			Assert.Contains("Invalid Void Reason Code.", b.Messages);
			// A bad reason keeps the reason window open on top, and transaction 2 stays.
			Assert.NotSame(w, b.Last);
			Assert.Contains(Rows(w, "grdTrans"), r => r[0] == "2");
		}

		[Fact]
		public void Job11_CloseDrawer()
		{
			// Key 5 is drawer 4; once closed it drops out of the default lookup.
			Window lookup = LookupAction(5, "CallCloseDrawer");
			Assert.Null(Row(lookup, 5));

			lookup["cbShowClosed"] = "true";
			b.Call(lookup, "PerformSearch", "cbShowClosed");
			Assert.Equal("C", Row(lookup, 5)[3]);
		}

		[Fact]
		public void Job12_ViewAndModifyDrawer()
		{
			Window w = b.Start("CashDrawerModifyViewerApplet", 4);
			Assert.Contains("Drawer Transactions", w.Html);
			Assert.Contains(Rows(w, "grdDrawerTrans"), r => r[0] == "5");
			// The tab field is set to "Count" before its rule runs, so the rule loads the count
			// summary of 30.
			w["tpCashDrawerInfo"] = "Count";
			b.Call(w, "OnSelectTab_Count", "tpCashDrawerInfo");
			Assert.Equal(30m, decimal.Parse(w["ebCashAmountSum"]));

			b.Call(w, "OnRegisterIdClicked", "ebRegisterID");
			b.Last.Select("grdSearch", 2);
			b.Call(b.Last, "OnSelectClicked", "btnSelect");
			Assert.Equal("REG2", w["ebRegisterID"]);
			// After the update, a new viewer must read back SHIFT and REG2 from the server.
			w["ebDrawerType"] = "SHIFT";
			b.Call(w, "OnUpdateClicked", "btnUpdate");
			Window again = b.Start("CashDrawerModifyViewerApplet", 4);
			Assert.Equal("SHIFT", again["ebDrawerType"]);
			Assert.Equal("REG2", again["ebRegisterID"]);

			// Next and previous step by drawer number from drawer 3: next gives 4, previous gives
			// 3 again.
			b.Call(w, "InfoNextButtonClicked", "button2");
			Assert.Equal("4", w["ebCashDrawerNum"]);
			b.Call(w, "InfoPreviousButtonClicked", "button1");
			Assert.Equal("3", w["ebCashDrawerNum"]);
		}

		[Fact]
		public void Job13_DrawerStatus()
		{
			Window w = b.Start("CashDrawerStatusApplet", 3);
			// Key 3 shows drawer 2, and its status must match column 3 of the lookup row with the
			// same key.
			Assert.Equal("2", w["ebCashDrawerNum"]);
			Assert.Equal(Row(b.Start("LookupCashDrawer"), 3)[3], w["ddbStatus"]);

			b.Call(w, "OnOKClicked", "button1");
			Assert.DoesNotContain(w, b.Windows);
		}
	}
}
