/*
 * Builds and runs a modal cash-counting popup that computes a cash amount from counts of coins,
 * coin rolls and bills. For each denomination in the cashiering setup greater than zero, it adds a
 * row with a count box and a read-only amount box. SetDefaultValues puts the setup component into
 * CompList, and InitialLoad reads it to decide which rows to build. The layout methods share
 * m_iRowDepth: each edit box pushes it down to its own row, so the total boxes built afterwards
 * sit below the deepest row. A change to a count box runs a rule that fills in the row amount, the
 * group total and the grand cash amount, and OnSelect closes the popup and returns that amount.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Cashiering
{
	public class CashCounterPopupApplet : Welririx.UI.Web.InfoViewerApplet
	{
		// Applet Business Component Name Constants
		private const string m_sCashieringSetup = "CashieringSetup";
		private const string m_sCashDrawer = "CashDrawer";

		// Class Level Constants
		private const int m_iFirstRowTop = 72;
		/// <summary>
		/// Edit boxes in each row sit 3 below the label top (75 against 72), on the same 24-step
		/// row spacing.
		/// </summary>
		private const int m_iFirstRowTopEditBox = 75;

		// Class Level Variables
		private int m_iRowDepth;


		/// <summary>
		/// Constructs this instance.
		/// </summary>
		public CashCounterPopupApplet()
		{
		}

		/// <summary>
		/// Gets the page URL.
		/// </summary>
		/// <value>The page URL.</value>
		protected override string PageUrl
		{
			// The popup page sits under the applet's PagePath.
			get{return PagePath + "/CashCounterPopup.aspx";}
		}

		/// <summary>
		/// Initializes the view.
		/// </summary>
		/// <returns></returns>
		public override Core.Result InitView()
		{
			Core.Result result = Core.Result.Success;

			// Opens the page as a modal window of size 775 by 431 with the given title.
			result = OpenModalWindow(PageUrl, 775, 431, "Cash Counter Popup");

			return result;	
		}

		/// <summary>
		/// Initializes the view.
		/// </summary>
		/// <param name="key">Key of entity to initialize the view to.</param>
		/// <returns></returns>
		public override Core.Result InitView(object key)
		{
			Core.Result result = Core.Result.Success;

			// Looks up the cash drawer component under its CompList key before handing off to the
			// key-less InitView; the key argument is not read.
			ICashDrawer cashDrawer = (ICashDrawer)CompList.GetByID(m_sCashDrawer);
	
			result = InitView();
			
			return result;
		}

		/// <summary>
		/// Method to load the intial data. Called by the InitView method.
		/// </summary>
		/// <returns></returns>
		protected override Core.Result InitialLoad()
		{
			Core.Result result = Core.Result.Success;

			result = base.InitialLoad();

			// Every dynamic control is added to this group box; if the page has no
			// "grbCashCounter", nothing is built and the base result is returned.
			UI.Web.Controls.GroupBox groupBox = (UI.Web.Controls.GroupBox)FindControl("grbCashCounter");

			if (groupBox != null)
			{
				// The setup component is present only if SetDefaultValues managed to load it.
				// Without it, no images, rows or totals are created.
				ICashieringSetup cashieringSetup = (ICashieringSetup)CompList.GetByID(m_sCashieringSetup);

				if (cashieringSetup != null)
				{
					System.Web.UI.WebControls.Image imgCoins = (System.Web.UI.WebControls.Image)FindControl("imgCoins");

					if (imgCoins != null)
					{
						// Sets the three group header images from the page's image path.
						imgCoins.ImageUrl = Page.ImagePath + @"/Cashiering/Coins.gif";
					}

					System.Web.UI.WebControls.Image imgRolls = (System.Web.UI.WebControls.Image)FindControl("imgRolls");

					if (imgRolls != null)
					{
						imgRolls.ImageUrl = Page.ImagePath + @"/Cashiering/32x32_Rolls.gif";
					}

					System.Web.UI.WebControls.Image imgBills = (System.Web.UI.WebControls.Image)FindControl("imgBills");

					if (imgBills != null)
					{
						imgBills.ImageUrl = Page.ImagePath + @"/Cashiering/32x32_DollarBills.gif";
					}

					// Order matters: the three row builders set m_iRowDepth, and the four total
					// builders that follow use it to place themselves below the last row.
					SetupCoinControls(groupBox, cashieringSetup);

					SetupRollControls(groupBox, cashieringSetup);

					SetupBillControls(groupBox, cashieringSetup);

					// After all rows exist, places the coin, roll and bill totals on one line at
					// m_iRowDepth + 72, with the cash amount one row lower.
					SetupCoinTotalControl(groupBox);

					SetupRollTotalControl(groupBox);

					SetupBillTotalControl(groupBox);

					SetupCashAmountControl(groupBox);
				}
			}

			return result;
		}

		/// <summary>
		/// Sets the default values. Called by the InitView method.
		/// </summary>
		/// <returns></returns>
		protected override Core.Result SetDefaultValues()
		{
			Core.Result result = Core.Result.Success;

			// Call the base method to clear previous state and set applet defaults
			result = base.SetDefaultValues();

			// The setup is loaded only when CompList does not already hold it, so later calls
			// reuse the same instance.
			if (CompList.GetByID(m_sCashieringSetup) == null)
			{
				// Creates the setup component by its full type name for the current user.
				ICashieringSetup cashieringSetup = (ICashieringSetup)NewComponent("Welririx.Cashiering.CashieringSetup", CurrentUser);

				if (cashieringSetup != null)
				{
					// LoadByKey is called with no key, and its result becomes the method's result.
					// On failure the component is not added, and InitialLoad then builds no rows.
					result = cashieringSetup.LoadByKey();

					if (result.IsSuccess)
					{
						CompList.Add(cashieringSetup, m_sCashieringSetup);
					}
				}
			}

			// Adds the cash drawer by type name under its key on every call, unlike the setup,
			// which is guarded.
			CompList.Add("Welririx.Cashiering.CashDrawer", m_sCashDrawer);

			return result;
		}

		/// <summary>
		/// Clean up all state variables this applet uses.
		/// (State Management)
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// Call base method first
			base.CleanUpStateSettings();

			// Removes the stored components under the same keys SetDefaultValues used, after the
			// base cleanup.
			ClearStateValue(m_sCashieringSetup);

			ClearStateValue(m_sCashDrawer);
		}

		/// <summary>
		/// Method rule to close the cash counter popup and return a cash amount.
		/// </summary>
		/// <returns></returns>
		public Core.Result OnSelect()
		{
			Core.Result result = Core.Result.Success;

			// Closes the modal view with true and passes the current value of the grand total box
			// back to the caller.
			CloseModalView(true, GetControlValue("ebCashAmount"));

			return result;
		}

		/// <summary>
		/// Method rule run when the coin count editbox has changed to calculate the overall coin total.
		/// </summary>
		/// <returns></returns>
		public Core.Result OnCoinCountChanged()
		{
			Core.Result result = Core.Result.Success;

			ICashieringSetup cashieringSetup = (ICashieringSetup)CompList.GetByID(m_sCashieringSetup);

			if (cashieringSetup != null)
			{
				Int32 iCount;

				decimal dDenomination;
				decimal dAmount;

				// VContext.SourceID is the ID of the count box whose text changed. Its value is
				// unboxed directly as Int32, so the box must hold an integer, which matches its
				// FormatInteger format.
				iCount = (Int32)GetControlValue(VContext.SourceID);

				// Maps the count box "ebCoinDenominationN" to the setup's CoinDenominationN and
				// writes count times denomination into "ebCoinAmountN". For example, a count of 3
				// at a denomination of 0.25 gives 0.75. An ID that matches no case leaves every
				// amount unchanged, but the totals are still recalculated.
				switch (VContext.SourceID)
				{
					case "ebCoinDenomination1":

						dDenomination = cashieringSetup.CoinDenomination1;

						dAmount = iCount * dDenomination;

						SetControlValue("ebCoinAmount1", dAmount);

						break;

					case "ebCoinDenomination2":

						dDenomination = cashieringSetup.CoinDenomination2;

						dAmount = iCount * dDenomination;

						SetControlValue("ebCoinAmount2", dAmount);

						break;

					case "ebCoinDenomination3":

						dDenomination = cashieringSetup.CoinDenomination3;

						dAmount = iCount * dDenomination;

						SetControlValue("ebCoinAmount3", dAmount);

						break;

					case "ebCoinDenomination4":

						dDenomination = cashieringSetup.CoinDenomination4;

						dAmount = iCount * dDenomination;

						SetControlValue("ebCoinAmount4", dAmount);

						break;

					case "ebCoinDenomination5":

						dDenomination = cashieringSetup.CoinDenomination5;

						dAmount = iCount * dDenomination;

						SetControlValue("ebCoinAmount5", dAmount);

						break;

					case "ebCoinDenomination6":

						dDenomination = cashieringSetup.CoinDenomination6;

						dAmount = iCount * dDenomination;

						SetControlValue("ebCoinAmount6", dAmount);

						break;

					case "ebCoinDenomination7":

						dDenomination = cashieringSetup.CoinDenomination7;

						dAmount = iCount * dDenomination;

						SetControlValue("ebCoinAmount7", dAmount);

						break;

					case "ebCoinDenomination8":

						dDenomination = cashieringSetup.CoinDenomination8;

						dAmount = iCount * dDenomination;

						SetControlValue("ebCoinAmount8", dAmount);

						break;
				}

				// Recomputes the coin total from all coin amount boxes and then the grand cash
				// amount.
				result = TotalAmounts("ebCoinAmount", "Coin");
			}

			return result;
		}

		/// <summary>
		/// Method rule run when the roll count editbox has changed to calculate the overall roll total.
		/// </summary>
		/// <returns></returns>
		public Core.Result OnRollCountChanged()
		{
			Core.Result result = Core.Result.Success;

			ICashieringSetup cashieringSetup = (ICashieringSetup)CompList.GetByID(m_sCashieringSetup);

			if (cashieringSetup != null)
			{
				Int32 iCount;

				decimal dDenomination;
				decimal dAmount;

				// Same pattern as the coin rule. Here the multiplier is the setup's CoinRollN
				// value, so each count is a number of rolls and the amount is rolls times that
				// value.
				iCount = (Int32)GetControlValue(VContext.SourceID);

				switch (VContext.SourceID)
				{
					case "ebRollDenomination1":

						dDenomination = cashieringSetup.CoinRoll1;

						dAmount = iCount * dDenomination;

						SetControlValue("ebRollAmount1", dAmount);

						break;

					case "ebRollDenomination2":

						dDenomination = cashieringSetup.CoinRoll2;

						dAmount = iCount * dDenomination;

						SetControlValue("ebRollAmount2", dAmount);

						break;

					case "ebRollDenomination3":

						dDenomination = cashieringSetup.CoinRoll3;

						dAmount = iCount * dDenomination;

						SetControlValue("ebRollAmount3", dAmount);

						break;

					case "ebRollDenomination4":

						dDenomination = cashieringSetup.CoinRoll4;

						dAmount = iCount * dDenomination;

						SetControlValue("ebRollAmount4", dAmount);

						break;

					case "ebRollDenomination5":

						dDenomination = cashieringSetup.CoinRoll5;

						dAmount = iCount * dDenomination;

						SetControlValue("ebRollAmount5", dAmount);

						break;

					case "ebRollDenomination6":

						dDenomination = cashieringSetup.CoinRoll6;

						dAmount = iCount * dDenomination;

						SetControlValue("ebRollAmount6", dAmount);

						break;

					case "ebRollDenomination7":

						dDenomination = cashieringSetup.CoinRoll7;

						dAmount = iCount * dDenomination;

						SetControlValue("ebRollAmount7", dAmount);

						break;

					case "ebRollDenomination8":

						dDenomination = cashieringSetup.CoinRoll8;

						dAmount = iCount * dDenomination;

						SetControlValue("ebRollAmount8", dAmount);

						break;
				}

				// Refreshes the roll total and then the grand cash amount.
				result = TotalAmounts("ebRollAmount", "Roll");
			}

			return result;
		}

		/// <summary>
		/// Method rule run when the bill count editbox has changed to calculate the overall bill total.
		/// </summary>
		/// <returns></returns>
		public Core.Result OnBillCountChanged()
		{
			Core.Result result = Core.Result.Success;

			ICashieringSetup cashieringSetup = (ICashieringSetup)CompList.GetByID(m_sCashieringSetup);

			if (cashieringSetup != null)
			{
				Int32 iCount;

				decimal dDenomination;
				decimal dAmount;

				// Same pattern again for bills. The count from "ebBillDenominationN" is multiplied
				// by BillDenominationN and written to "ebBillAmountN".
				iCount = (Int32)GetControlValue(VContext.SourceID);

				switch (VContext.SourceID)
				{
					case "ebBillDenomination1":

						dDenomination = cashieringSetup.BillDenomination1;

						dAmount = iCount * dDenomination;

						SetControlValue("ebBillAmount1", dAmount);

						break;

					case "ebBillDenomination2":

						dDenomination = cashieringSetup.BillDenomination2;

						dAmount = iCount * dDenomination;

						SetControlValue("ebBillAmount2", dAmount);

						break;

					case "ebBillDenomination3":

						dDenomination = cashieringSetup.BillDenomination3;

						dAmount = iCount * dDenomination;

						SetControlValue("ebBillAmount3", dAmount);

						break;

					case "ebBillDenomination4":

						dDenomination = cashieringSetup.BillDenomination4;

						dAmount = iCount * dDenomination;

						SetControlValue("ebBillAmount4", dAmount);

						break;

					case "ebBillDenomination5":

						dDenomination = cashieringSetup.BillDenomination5;

						dAmount = iCount * dDenomination;

						SetControlValue("ebBillAmount5", dAmount);

						break;

					case "ebBillDenomination6":

						dDenomination = cashieringSetup.BillDenomination6;

						dAmount = iCount * dDenomination;

						SetControlValue("ebBillAmount6", dAmount);

						break;

					case "ebBillDenomination7":

						dDenomination = cashieringSetup.BillDenomination7;

						dAmount = iCount * dDenomination;

						SetControlValue("ebBillAmount7", dAmount);

						break;

					case "ebBillDenomination8":

						dDenomination = cashieringSetup.BillDenomination8;

						dAmount = iCount * dDenomination;

						SetControlValue("ebBillAmount8", dAmount);

						break;
				}

				// Refreshes the bill total and then the grand cash amount.
				result = TotalAmounts("ebBillAmount", "Bill");
			}

			return result;
		}
			
		/// <summary>
		/// Method to setup coins controls.
		/// </summary>
		/// <param name="groupBox">Group box the controls are set to.</param>
		/// <param name="cashieringSetup">Cashiering Setup Configuation Component to load denomination from.</param>
		private void SetupCoinControls(UI.Web.Controls.GroupBox groupBox, ICashieringSetup cashieringSetup)
		{
			// A row is built only when its denomination is above zero. Each row gets a bound label
			// in label column 1 and edit box columns 1 (count) and 2 (amount), so row N's control
			// IDs end in N even when earlier rows are skipped.
			if (cashieringSetup.CoinDenomination1 > 0)
			{
				AddLabelControl(groupBox, 1, 1, "CashieringSetup.CoinDenomination1");
				AddEditBoxControl(groupBox, 1, 1);
				AddEditBoxControl(groupBox, 1, 2);
			}

			if (cashieringSetup.CoinDenomination2 > 0)
			{
				AddLabelControl(groupBox, 2, 1, "CashieringSetup.CoinDenomination2");
				AddEditBoxControl(groupBox, 2, 1);
				AddEditBoxControl(groupBox, 2, 2);
			}

			if (cashieringSetup.CoinDenomination3 > 0)
			{
				AddLabelControl(groupBox, 3, 1, "CashieringSetup.CoinDenomination3");
				AddEditBoxControl(groupBox, 3, 1);
				AddEditBoxControl(groupBox, 3, 2);
			}

			if (cashieringSetup.CoinDenomination4 > 0)
			{
				AddLabelControl(groupBox, 4, 1, "CashieringSetup.CoinDenomination4");
				AddEditBoxControl(groupBox, 4, 1);
				AddEditBoxControl(groupBox, 4, 2);
			}

			if (cashieringSetup.CoinDenomination5 > 0)
			{
				AddLabelControl(groupBox, 5, 1, "CashieringSetup.CoinDenomination5");
				AddEditBoxControl(groupBox, 5, 1);
				AddEditBoxControl(groupBox, 5, 2);
			}

			if (cashieringSetup.CoinDenomination6 > 0)
			{
				AddLabelControl(groupBox, 6, 1, "CashieringSetup.CoinDenomination6");
				AddEditBoxControl(groupBox, 6, 1);
				AddEditBoxControl(groupBox, 6, 2);
			}

			if (cashieringSetup.CoinDenomination7 > 0)
			{
				AddLabelControl(groupBox, 7, 1, "CashieringSetup.CoinDenomination7");
				AddEditBoxControl(groupBox, 7, 1);
				AddEditBoxControl(groupBox, 7, 2);
			}

			if (cashieringSetup.CoinDenomination8 > 0)
			{
				AddLabelControl(groupBox, 8, 1, "CashieringSetup.CoinDenomination8");
				AddEditBoxControl(groupBox, 8, 1);
				AddEditBoxControl(groupBox, 8, 2);
			}
		}

		/// <summary>
		/// Method to setup coin roll controls.
		/// </summary>
		/// <param name="groupBox">Group box the controls are set to.</param>
		/// <param name="cashieringSetup">Cashiering Setup Configuation Component to load denomination from.</param>
		private void SetupRollControls(UI.Web.Controls.GroupBox groupBox, ICashieringSetup cashieringSetup)
		{
			// Roll rows use label column 2 and edit box columns 3 (count) and 4 (amount), which
			// puts them 256 to the right of the coin rows.
			if (cashieringSetup.CoinRoll1 > 0)
			{
				AddLabelControl(groupBox, 1, 2, "CashieringSetup.CoinRoll1");
				AddEditBoxControl(groupBox, 1, 3);
				AddEditBoxControl(groupBox, 1, 4);
			}

			if (cashieringSetup.CoinRoll2 > 0)
			{
				AddLabelControl(groupBox, 2, 2, "CashieringSetup.CoinRoll2");
				AddEditBoxControl(groupBox, 2, 3);
				AddEditBoxControl(groupBox, 2, 4);
			}

			if (cashieringSetup.CoinRoll3 > 0)
			{
				AddLabelControl(groupBox, 3, 2, "CashieringSetup.CoinRoll3");
				AddEditBoxControl(groupBox, 3, 3);
				AddEditBoxControl(groupBox, 3, 4);
			}

			if (cashieringSetup.CoinRoll4 > 0)
			{
				AddLabelControl(groupBox, 4, 2, "CashieringSetup.CoinRoll4");
				AddEditBoxControl(groupBox, 4, 3);
				AddEditBoxControl(groupBox, 4, 4);
			}

			if (cashieringSetup.CoinRoll5 > 0)
			{
				AddLabelControl(groupBox, 5, 2, "CashieringSetup.CoinRoll5");
				AddEditBoxControl(groupBox, 5, 3);
				AddEditBoxControl(groupBox, 5, 4);
			}

			if (cashieringSetup.CoinRoll6 > 0)
			{
				AddLabelControl(groupBox, 6, 2, "CashieringSetup.CoinRoll6");
				AddEditBoxControl(groupBox, 6, 3);
				AddEditBoxControl(groupBox, 6, 4);
			}

			if (cashieringSetup.CoinRoll7 > 0)
			{
				AddLabelControl(groupBox, 7, 2, "CashieringSetup.CoinRoll7");
				AddEditBoxControl(groupBox, 7, 3);
				AddEditBoxControl(groupBox, 7, 4);
			}

			if (cashieringSetup.CoinRoll8 > 0)
			{
				AddLabelControl(groupBox, 8, 2, "CashieringSetup.CoinRoll8");
				AddEditBoxControl(groupBox, 8, 3);
				AddEditBoxControl(groupBox, 8, 4);
			}
		}

		/// <summary>
		/// Method to setup bills controls.
		/// </summary>
		/// <param name="groupBox">Group box the controls are set to.</param>
		/// <param name="cashieringSetup">Cashiering Setup Configuation Component to load denomination from.</param>
		private void SetupBillControls(UI.Web.Controls.GroupBox groupBox, ICashieringSetup cashieringSetup)
		{
			// Bill rows use label column 3 and edit box columns 5 (count) and 6 (amount), another
			// 256 to the right.
			if (cashieringSetup.BillDenomination1 > 0)
			{
				AddLabelControl(groupBox, 1, 3, "CashieringSetup.BillDenomination1");
				AddEditBoxControl(groupBox, 1, 5);
				AddEditBoxControl(groupBox, 1, 6);
			}

			if (cashieringSetup.BillDenomination2 > 0)
			{
				AddLabelControl(groupBox, 2, 3, "CashieringSetup.BillDenomination2");
				AddEditBoxControl(groupBox, 2, 5);
				AddEditBoxControl(groupBox, 2, 6);
			}

			if (cashieringSetup.BillDenomination3 > 0)
			{
				AddLabelControl(groupBox, 3, 3, "CashieringSetup.BillDenomination3");
				AddEditBoxControl(groupBox, 3, 5);
				AddEditBoxControl(groupBox, 3, 6);
			}

			if (cashieringSetup.BillDenomination4 > 0)
			{
				AddLabelControl(groupBox, 4, 3, "CashieringSetup.BillDenomination4");
				AddEditBoxControl(groupBox, 4, 5);
				AddEditBoxControl(groupBox, 4, 6);
			}

			if (cashieringSetup.BillDenomination5 > 0)
			{
				AddLabelControl(groupBox, 5, 3, "CashieringSetup.BillDenomination5");
				AddEditBoxControl(groupBox, 5, 5);
				AddEditBoxControl(groupBox, 5, 6);
			}

			if (cashieringSetup.BillDenomination6 > 0)
			{
				AddLabelControl(groupBox, 6, 3, "CashieringSetup.BillDenomination6");
				AddEditBoxControl(groupBox, 6, 5);
				AddEditBoxControl(groupBox, 6, 6);
			}

			if (cashieringSetup.BillDenomination7 > 0)
			{
				AddLabelControl(groupBox, 7, 3, "CashieringSetup.BillDenomination7");
				AddEditBoxControl(groupBox, 7, 5);
				AddEditBoxControl(groupBox, 7, 6);
			}

			if (cashieringSetup.BillDenomination8 > 0)
			{
				AddLabelControl(groupBox, 8, 3, "CashieringSetup.BillDenomination8");
				AddEditBoxControl(groupBox, 8, 5);
				AddEditBoxControl(groupBox, 8, 6);
			}
		}

		/// <summary>
		/// Method to setup the coin total control.
		/// </summary>
		/// <param name="groupBox">Group box the coin total control is set to.</param>
		private void SetupCoinTotalControl(UI.Web.Controls.GroupBox groupBox)
		{
			// With rows 1 to 5 present, m_iRowDepth is 136, so this total sits at 136 + 72 = 208,
			// one 24-step below row 5's edit boxes at 171.
			Int32 iLocation = m_iRowDepth + m_iFirstRowTop;

			UI.Web.Controls.EditBox ebCoinTotal = new UI.Web.Controls.EditBox();

			ebCoinTotal.ID = "ebCoinTotal";
			ebCoinTotal.LabelText = "Coins Total =";
			ebCoinTotal.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(80);
			ebCoinTotal.Height = System.Web.UI.WebControls.Unit.Pixel(20);
			ebCoinTotal.Width = System.Web.UI.WebControls.Unit.Pixel(175);
			// All total boxes are disabled and display-only; their values are written by
			// TotalAmounts and TotalCashAmounts.
			ebCoinTotal.Enabled = false;
			ebCoinTotal.FormatType = UI.Web.Controls.EditBox.TextFormats.FormatCurrency;
			ebCoinTotal.DecimalPlaces = 2;
			ebCoinTotal.Style["POSITION"] = "absolute";
			// Left offsets 63, 319 and 554 line the three totals up under the coin, roll and bill
			// groups.
			ebCoinTotal.Style["LEFT"] = "63" + "px";
			ebCoinTotal.Style["TOP"] = iLocation.ToString() + "px";

			groupBox.Controls.Add(ebCoinTotal);
		}

		/// <summary>
		/// Method to setup the roll total control.
		/// </summary>
		/// <param name="groupBox">Group box the roll total control is set to.</param>
		private void SetupRollTotalControl(UI.Web.Controls.GroupBox groupBox)
		{
			Int32 iLocation = m_iRowDepth + m_iFirstRowTop;

			UI.Web.Controls.EditBox ebRollTotal = new UI.Web.Controls.EditBox();

			ebRollTotal.ID = "ebRollTotal";
			ebRollTotal.LabelText = "Rolls Total =";
			ebRollTotal.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(80);
			ebRollTotal.Height = System.Web.UI.WebControls.Unit.Pixel(20);
			ebRollTotal.Width = System.Web.UI.WebControls.Unit.Pixel(175);
			ebRollTotal.Enabled = false;
			ebRollTotal.FormatType = UI.Web.Controls.EditBox.TextFormats.FormatCurrency;
			ebRollTotal.DecimalPlaces = 2;
			ebRollTotal.Style["POSITION"] = "absolute";
			ebRollTotal.Style["LEFT"] = "319" + "px";
			ebRollTotal.Style["TOP"] = iLocation.ToString() + "px";

			groupBox.Controls.Add(ebRollTotal);
		}

		/// <summary>
		/// Method to setup the bill total control.
		/// </summary>
		/// <param name="groupBox">Group box the bill total control is set to.</param>
		private void SetupBillTotalControl(UI.Web.Controls.GroupBox groupBox)
		{
			Int32 iLocation = m_iRowDepth + m_iFirstRowTop;

			UI.Web.Controls.EditBox ebBillTotal = new UI.Web.Controls.EditBox();

			ebBillTotal.ID = "ebBillTotal";
			ebBillTotal.LabelText = "Bills Total =";
			ebBillTotal.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(90);
			ebBillTotal.Height = System.Web.UI.WebControls.Unit.Pixel(20);
			ebBillTotal.Width = System.Web.UI.WebControls.Unit.Pixel(195);
			ebBillTotal.Enabled = false;
			ebBillTotal.FormatType = UI.Web.Controls.EditBox.TextFormats.FormatCurrency;
			ebBillTotal.DecimalPlaces = 2;
			ebBillTotal.Style["POSITION"] = "absolute";
			ebBillTotal.Style["LEFT"] = "554" + "px";
			ebBillTotal.Style["TOP"] = iLocation.ToString() + "px";

			groupBox.Controls.Add(ebBillTotal);
		}

		/// <summary>
		/// Method to setup the cash amount control.
		/// </summary>
		/// <param name="groupBox">Group box the cash amount control is set to.</param>
		private void SetupCashAmountControl(UI.Web.Controls.GroupBox groupBox)
		{
			// 96 is 72 + 24, so the cash amount box sits one row below the three group totals.
			// With m_iRowDepth at 136 it lands at 232.
			Int32 iLocation = m_iRowDepth + 96;

			UI.Web.Controls.EditBox ebCashAmount = new UI.Web.Controls.EditBox();
			
			ebCashAmount.ID = "ebCashAmount";
			ebCashAmount.LabelText = "Cash Amount =";
			ebCashAmount.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(100);
			ebCashAmount.LabelCssClass = "LabelEmphasized";
			ebCashAmount.Height = System.Web.UI.WebControls.Unit.Pixel(20);
			ebCashAmount.Width = System.Web.UI.WebControls.Unit.Pixel(206);
			ebCashAmount.Enabled = false;
			ebCashAmount.FormatType = UI.Web.Controls.EditBox.TextFormats.FormatCurrency;
			ebCashAmount.DecimalPlaces = 2;
			ebCashAmount.Style["POSITION"] = "absolute";
			ebCashAmount.Style["LEFT"] = "544" + "px";
			ebCashAmount.Style["TOP"] = iLocation.ToString() + "px";

			groupBox.Controls.Add(ebCashAmount);
		}

		/// <summary>
		/// Method to add a label control to the group box at a specified location based on the row and column index.
		/// </summary>
		/// <param name="groupBox">Group box label control is added to.</param>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="columnIndex">Index of the column.</param>
		/// <param name="bindString">String to bind label control to.</param>
		private void AddLabelControl(UI.Web.Controls.GroupBox groupBox, Int32 rowIndex, Int32 columnIndex, string bindString)
		{
			UI.Web.Controls.Label lblDenomination = new UI.Web.Controls.Label();

			lblDenomination.Bind = bindString;
			lblDenomination.Style["POSITION"] = "absolute";
			lblDenomination.FormatType = UI.Web.Controls.EditBox.TextFormats.FormatCurrency;
			lblDenomination.DecimalPlaces = 2;

			// Row N's label top is 72 + 24 * (N - 1), for example 72 + 48 = 120 for row 3.
			Int32 iLocation = m_iFirstRowTop + (24 * (rowIndex - 1));

			// Every branch for rows 1 to 8 sets the same computed top. A row outside 1 to 8 gets
			// no TOP style and is placed by the browser's default position.
			if (rowIndex == 1)
			{
				lblDenomination.Style["TOP"] = m_iFirstRowTop.ToString() + "px";
			}
			else if (rowIndex == 2)
			{
				lblDenomination.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 3)
			{
				lblDenomination.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 4)
			{
				lblDenomination.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 5)
			{
				lblDenomination.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 6)
			{
				lblDenomination.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 7)
			{
				lblDenomination.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 8)
			{
				lblDenomination.Style["TOP"] = iLocation.ToString() + "px";
			}

			// The label column picks the ID prefix and the left edge: 8 for coins, 264 for rolls
			// and 520 for bills. A column other than 1 to 3 leaves the label without an ID or left
			// position.
			if (columnIndex == 1)
			{
				lblDenomination.ID = "lblCoinDenomination" + rowIndex;
				lblDenomination.Style["LEFT"] = "8" + "px";
			}
			else if (columnIndex == 2)
			{
				lblDenomination.ID = "lblRollDenomination" + rowIndex;
				lblDenomination.Style["LEFT"] = "264" + "px";
			}
			else if (columnIndex == 3)
			{
				lblDenomination.ID = "lblBillDenomination" + rowIndex;
				lblDenomination.Style["LEFT"] = "520" + "px";
			}

			groupBox.Controls.Add(lblDenomination);
		}

		/// <summary>
		/// Method to add a edit box control to the group box at a specified location based on the row and column index.
		/// </summary>
		/// <param name="groupBox">Group box edit box control is added to.</param>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="columnIndex">Index of the column.</param>
		private void AddEditBoxControl(UI.Web.Controls.GroupBox groupBox, Int32 rowIndex, Int32 columnIndex)
		{
			UI.Web.Controls.EditBox ebDenominationX = new UI.Web.Controls.EditBox();

			ebDenominationX.Style["POSITION"] = "absolute";			
			ebDenominationX.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(15);
			ebDenominationX.Height = System.Web.UI.WebControls.Unit.Pixel(20);

			// Edit box tops follow 75 + 24 * (N - 1), for example 75 + 96 = 171 for row 5.
			Int32 iLocation = m_iFirstRowTopEditBox + (24 * (rowIndex - 1));

			if (rowIndex == 1)
			{
				// Each row raises m_iRowDepth to 40 + 24 * (N - 1). Because it is only raised, the
				// final value reflects the deepest row with any edit box across all three groups,
				// whatever order they were added in.
				if (m_iRowDepth < 40) { m_iRowDepth = 40; }

				ebDenominationX.Style["TOP"] = m_iFirstRowTopEditBox.ToString() + "px";
			}
			else if (rowIndex == 2)
			{
				if (m_iRowDepth < 64) { m_iRowDepth = 64; }

				ebDenominationX.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 3)
			{
				if (m_iRowDepth < 88) { m_iRowDepth = 88; }

				ebDenominationX.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 4)
			{
				if (m_iRowDepth < 112) { m_iRowDepth = 112; }

				ebDenominationX.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 5)
			{
				if (m_iRowDepth < 136) { m_iRowDepth = 136; }

				ebDenominationX.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 6)
			{
				if (m_iRowDepth < 160) { m_iRowDepth = 160; }

				ebDenominationX.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 7)
			{
				if (m_iRowDepth < 184) { m_iRowDepth = 184; }

				ebDenominationX.Style["TOP"] = iLocation.ToString() + "px";
			}
			else if (rowIndex == 8)
			{
				if (m_iRowDepth < 208) { m_iRowDepth = 208; }

				ebDenominationX.Style["TOP"] = iLocation.ToString() + "px";
			}

			// Even columns are read-only currency amount boxes named "eb*AmountN". The change
			// rules write to them, and TotalAmounts reads them by that name.
			if (columnIndex % 2 == 0)
			{
				ebDenominationX.Width = System.Web.UI.WebControls.Unit.Pixel(100);
				ebDenominationX.LabelText = "=";
				ebDenominationX.Enabled = false;
				ebDenominationX.FormatType = UI.Web.Controls.EditBox.TextFormats.FormatCurrency;
				ebDenominationX.DecimalPlaces = 2;

				if (columnIndex == 2)
				{
					ebDenominationX.ID = "ebCoinAmount" + rowIndex;
					ebDenominationX.Style["LEFT"] = "136" + "px";
				}
				else if (columnIndex == 4)
				{
					ebDenominationX.ID = "ebRollAmount" + rowIndex;
					ebDenominationX.Style["LEFT"] = "392" + "px";
				}
				else if (columnIndex == 6)
				{
					ebDenominationX.ID = "ebBillAmount" + rowIndex;
					ebDenominationX.Style["LEFT"] = "648" + "px";
				}
			}
			else
			{
				// Odd columns are editable integer count boxes named "eb*DenominationN". Each one
				// is wired to the change rule for its group, which reads it back through
				// VContext.SourceID.
				ebDenominationX.Width = System.Web.UI.WebControls.Unit.Pixel(64);
				ebDenominationX.LabelText = "X";
				ebDenominationX.Enabled = true;
				ebDenominationX.FormatType = UI.Web.Controls.EditBox.TextFormats.FormatInteger;

				if (columnIndex == 1)
				{
					// The rule name must match a public method on this applet: OnCoinCountChanged,
					// OnRollCountChanged or OnBillCountChanged.
					ebDenominationX.OnTextChangedRule = "OnCoinCountChanged";
					ebDenominationX.ID = "ebCoinDenomination" + rowIndex;
					ebDenominationX.Style["LEFT"] = "66" + "px";
				}
				else if (columnIndex == 3)
				{
					ebDenominationX.OnTextChangedRule = "OnRollCountChanged";
					ebDenominationX.ID = "ebRollDenomination" + rowIndex;
					ebDenominationX.Style["LEFT"] = "322" + "px";
				}
				else if (columnIndex == 5)
				{
					ebDenominationX.OnTextChangedRule = "OnBillCountChanged";
					ebDenominationX.ID = "ebBillDenomination" + rowIndex;
					ebDenominationX.Style["LEFT"] = "578" + "px";
				}
			}

			groupBox.Controls.Add(ebDenominationX);
		}

		/// <summary>
		/// Method to calculate a coin, roll, bill total.
		/// </summary>
		/// <param name="id">ID of controls to total.</param>
		/// <param name="type">Type of total to calcate (<c>Coin, Roll, Bill</c>)</param>
		/// <returns></returns>
		private Core.Result TotalAmounts(string id, string type)
		{
			Core.Result result = Core.Result.Success;

			decimal dTotal = 0;

			// Sums the amount boxes id1 to id8 and unboxes each value as decimal.
			for (Int32 i = 1; i < 9; i++)
			{
				object oValue = GetControlValue(id + i);

				// Summing stops at the first amount box whose value is null. For example, if only
				// row 3's value is null, only rows 1 and 2 are added and rows 4 to 8 are left out.
				if (oValue == null) {break;}

				dTotal += (decimal)oValue;
			}

			// The type string decides which total box gets the sum. Any value other than "Coin",
			// "Roll" or "Bill" writes no total but still runs the grand total.
			if (type == "Coin")
			{
				result = SetControlValue("ebCoinTotal", dTotal);
			}
			else if (type == "Roll")
			{
				result = SetControlValue("ebRollTotal", dTotal);
			}
			else if (type == "Bill")
			{
				result = SetControlValue("ebBillTotal", dTotal);
			}

			// Adds the result of recomputing the grand cash amount from the three group totals to
			// the result of setting the group total.
			result += TotalCashAmounts();

			return result;
		}

		/// <summary>
		/// Method to calculate a cash amount total.
		/// </summary>
		/// <returns></returns>
		private Core.Result TotalCashAmounts()
		{
			Core.Result result = Core.Result.Success;

			// The grand cash amount is the sum of the current coin, roll and bill total boxes,
			// each unboxed as decimal.
			decimal dTotal = (decimal)GetControlValue("ebCoinTotal") + (decimal)GetControlValue("ebRollTotal") + (decimal)GetControlValue("ebBillTotal");

			result = SetControlValue("ebCashAmount", dTotal);

			return result;
		}
	} // CashCounterPopupApplet
} // Welririx.Cashiering
