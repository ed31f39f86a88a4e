using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.DataManager;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core.AccessControl;
using Welririx.UI.Web.Configuration;
using Welririx.UI.Web.DataManager;
using Welririx.UI.Web.AppletManager;
using Welririx.Licensing;
using Welririx.Data;
using Welririx.Custom.Cashiering;
using Welririx.Security;
using System.Resources;
using Welririx.DV;
using Welririx.Logging;
using Welririx.Cashiering;
using Welririx.Resources;
using Welririx.UI.Web.Controls.AppletAuthorization;

namespace Welririx.Cashiering
{
    /// <summary>
    /// The (custom) CashDrawerDeposit applet is used for adding deposit transactions
    /// </summary>
    public class CashDrawerDepositApplet :InfoViewerApplet  
    {
	    #region Local Const
	    /// <summary>
	    /// Key for the drawer transaction component in CompList and in state. CleanUpStateSettings
	    /// clears the same key.
	    /// </summary>
	    private const string m_sDrawerTransaction = "DrawerTransaction";
	    #endregion

	    #region Constructor 
        public CashDrawerDepositApplet()
        {
        }
	    #endregion 

        #region Property PageUrl
        /// <summary>
        /// Specifies the url of the web page that will be loaded when the applet is first invoked for this view.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return( PagePath + "/CashDrawerDeposit.aspx" );
            }
        }
        #endregion

	    #region Overrides Init View 
	    /// <summary>
	    /// Shared initialization code between InitView() and InitView( key)
	    /// </summary>
	    /// <returns></returns>
	    public override Result InitView()
	    {
		    Result result = Result.Success;

		    // The window size is fixed at 740 by 656. The result of OpenWindow replaces the
		    // starting Success.
		    result = OpenWindow( PageUrl, 740, 656 );

		    // saving the current page
		    SaveStateValue( "CurrentPage", "CashDrawerDeposit.aspx");
            return result;
	    }
	    /// <summary>
	    /// Initialize the view in case of action by object level.
	    /// </summary>
	    /// <param name="key"></param>
	    /// <returns></returns>
        public override Result InitView( object key )
        {
            // The key may be an ICashDrawer or any value Converter.CastToInt accepts. Both
            // branches reload the drawer by key, so the transaction always holds the stored drawer
            // record.
            Result result = Result.Success;
			IDrawerTransaction drawerTransaction = (IDrawerTransaction)CompList.GetByID( m_sDrawerTransaction );
			if (drawerTransaction != null)
			{
				ICashDrawer cashDrawer = key as ICashDrawer;
				if (cashDrawer != null)
				{
					drawerTransaction.CashDrawer.CashDrawerKey = cashDrawer.CashDrawerKey;
					result = drawerTransaction.CashDrawer.LoadByKey();  //had to do this b/c the key passed in does not have some properties (i.e. lastCouont, licenseplate)
				}
				else
				{
					drawerTransaction.CashDrawer.CashDrawerKey = Converter.CastToInt(key);
					result = drawerTransaction.CashDrawer.LoadByKey();  //had to do this b/c the key passed in does not have some properties (i.e. lastCouont, licenseplate)
				}
				// Time and employee are set before InitInfoViewer binds the component, so the page
				// shows them on first display.
				drawerTransaction.TransactionDateTime = DateTime.Now;
				drawerTransaction.TransactionBy.EmployeeID = CurrentUser.Employee.EmployeeID;
				InitInfoViewer(drawerTransaction, m_sDrawerTransaction);
			}

			// The window opens even when the component is missing or the drawer load failed. The
			// += combines the load result with the open result.
			result += InitView();
            return result;
        }
	    #endregion

	    #region Overrides InitialLoad 
	    protected override Result InitialLoad()
	    {
		    return base.InitialLoad();
	    }
	    protected override Result InitialLoad( string id )
	    {
            return base.InitialLoad(id);
	    }
	    #endregion

	    #region Overrides Global Rules
	    /// <summary>
	    /// This method is called after OnInit().  It sets the default properties of your controls and initializes any default data not already provided
	    /// by initialization and setup during debug.
	    /// </summary>
	    /// <remarks>
	    /// This method is called after OnInit().  It sets the default properties of your controls and initializes any default data not already provided
	    /// by initialization and setup during debug.
	    /// </remarks>
	    protected override Result SetDefaultValues()
	    {
		    Result result = Result.Success;

		    // Let's first call the default functionality
		    result = base.SetDefaultValues();

            if (result.IsSuccess)
            {
                // set when to perform explicit client validation before contacting the server.  Validation takes place on keypress or when a control gets focus. 
                PageValidationMode = PageValidationMode.ValidateAllFieldsKeyPress;

                if (CompList != null)
                {
                    // Clearing first leaves exactly one DrawerTransaction under the key when
                    // defaults are set again.
                    this.CompList.Clear();
                }

                CompList.Add(NewComponent("Welririx.Cashiering.DrawerTransaction", this.CurrentUser), m_sDrawerTransaction);

            }
            return result;
	    }

		// Override the CleanUpStateSettings() to perform any specific terminatiation and cleanup code.
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			this.ClearStateValue( m_sDrawerTransaction );
			this.ClearStateValue( "CurrentPage" );
		}
		#endregion

		#region Business Rules
		/// <summary>
		/// clear the eb fields
		/// </summary>
		/// <returns></returns>
		public override Result DefaultClearRule()
		{
			Result result = Result.Success;
			string s = "";
			string s1 = "";

			// Any control whose key contains "eb" or "htmlComments" is blanked, except keys
			// containing "ebCashDrawerNum", so the drawer number survives a clear. Matching is by
			// substring, so "eb" anywhere in a key counts.
			System.Collections.IDictionaryEnumerator enumDic = this.VContext.ControlValues.GetEnumerator();
			while (enumDic.MoveNext())
			{
				s = enumDic.Key.ToString();
				s1 = "";

				if (s.IndexOf("eb") != -1 || s.IndexOf("htmlComments") != -1)
				{
					if (s.IndexOf("ebCashDrawerNum") == -1)
					{
						result += Page.AddCommand( new CmdSetControlValue( enumDic.Key.ToString(), s1));
					}
				}
			}

			return result;
		}
		/// <summary>
		/// add to the total amount
		/// </summary>
		/// <returns></returns>
		public Result AddToTotalAmount()
		{
			Result result = Result.Success;
			decimal totalAmount = 0; 

			// Each cast needs the control value to be a decimal. A null or another type throws
			// before the total is shown.
			totalAmount = (decimal)this.GetControlValue("ebCashAmount");
			totalAmount = totalAmount + (decimal)this.GetControlValue("ebCreditAmount");
			totalAmount = totalAmount + (decimal)this.GetControlValue("ebDebitAmount");
			totalAmount = totalAmount + (decimal)this.GetControlValue("ebCheckAmount");
			totalAmount = totalAmount + (decimal)this.GetControlValue("ebMiscAmount");
			totalAmount = totalAmount + (decimal)this.GetControlValue("ebEscrowAmount");

            // Save is enabled only for a strictly positive total. For example, 50 cash and -50
            // misc totals 0 and disables save.
            if (totalAmount > 0)
                DisableSaveButton(false);
            else
                DisableSaveButton(true);

            result = SetControlValue("ebAmountTotal", totalAmount);
            return result;
        }

        /// <summary>
        /// This will perform checks using the sums for previous days transactions to verify that there is sufficient balance to deposit the amount
		/// that the user is attempting to deposit.  We will warn them if any of the amounts breach the current drawer balance.  This will not be 100% foolproof
		/// because they could be doing multiple deposits at the same time (either thru multiple sessions or they were just very fast and hit save faster than
		/// some could understand).  It would be difficult to attempt to block against concurrency here.
        /// </summary>
        /// <returns>Result</returns>
        public Result OnSaveClicked()
        {
            Result result = Result.Success;
            IDrawerTransaction drawerTransaction = (IDrawerTransaction)CompList.GetByID(m_sDrawerTransaction);
            decimal amount = 0;
            ArrayList overflowList = new ArrayList();

			// Every tender is checked, including zero amounts. A zero amount fails only when the
			// sum lookup fails or the sum is negative.
			amount = (decimal)this.GetControlValue("ebCashAmount");
			if (!this.CheckTenderDrawerBalance(CashDrawerTender.Cash, amount, drawerTransaction))
				overflowList.Add("Cash");
			
			amount = (decimal)this.GetControlValue("ebCheckAmount");
			if (!this.CheckTenderDrawerBalance(CashDrawerTender.Check, amount, drawerTransaction))
				overflowList.Add("Check");
			

			amount = (decimal)this.GetControlValue("ebCreditAmount");
			if (!this.CheckTenderDrawerBalance(CashDrawerTender.Credit, amount, drawerTransaction))
				overflowList.Add("Credit");

			amount = (decimal)this.GetControlValue("ebDebitAmount");
			if (!this.CheckTenderDrawerBalance(CashDrawerTender.Debit, amount, drawerTransaction))
				overflowList.Add("Debit");
			
			amount = (decimal)this.GetControlValue("ebEscrowAmount");
			if (!this.CheckTenderDrawerBalance(CashDrawerTender.Escrow, amount, drawerTransaction))
				overflowList.Add("Escrow");
			
			amount = (decimal)this.GetControlValue("ebMiscAmount");
			if (!this.CheckTenderDrawerBalance(CashDrawerTender.Miscellaneous, amount, drawerTransaction))
				overflowList.Add("Miscellaneous");
            
            // The save runs at once only when no tender failed. Otherwise it waits for
            // OnConfirmSave, behind a Yes/No box that lists each failing tender on its own line.
            if (overflowList.Count == 0)
                result += SaveDepositTransactions();
            else
            {
                string sMessage = "Drawer Transactions show that deposits for the following tenders exceed the drawer amounts. Do you wish to continue? \n\n";

                foreach (string tender in overflowList)
                {
                    sMessage = sMessage + tender + "\n";
                }
                result = OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.YesNo, new EventDelegate(OnConfirmSave));
            }
            
            return result;
        }

		/// <summary>
		/// Saves the deposits when the user confirms the save
		/// </summary>
		/// <param name="args">The answer of the message box</param>
		/// <returns></returns>
		public Result OnConfirmSave(params object[] args)
		{
			Result result = Result.Success;

			if (args != null && args.Length > 0)
			{
				// Only an answer reading "YES", in any case, saves. Any other answer or an empty
				// args array saves nothing.
				if (args[0].ToString().ToUpper().Equals("YES"))
				{
					result += SaveDepositTransactions();
				}
			}

			return result;
		}

		/// <summary>
		/// Adds drawer transaction
		/// </summary>
		/// <param name="tenderType">The tender being a deposit for (i.e. cash, credit card)</param>
		/// <param name="amount">The amount being deposited</param>
		/// <returns></returns>
		public Result AddTransaction(CashDrawerTender tenderType, decimal amount, IDrawerTransaction drawerTransaction)
		{
			Result result = Result.Success;

			// This changes the shared component in place. Tender, type, amount and register are
			// overwritten on every call, and the register is copied from the loaded drawer.
			drawerTransaction.Tender = tenderType;
			drawerTransaction.TransactionType = CashDrawerTranType.Deposit;
			drawerTransaction.TransactionAmount = amount;
            drawerTransaction.CashRegister = drawerTransaction.CashDrawer.CashRegister;
            result = drawerTransaction.AddDrawerTransaction();

			return result;
		}

		private Result SaveDepositTransactions()
		{
            Result result = Result.Success;
            IDrawerTransaction drawerTransaction = (IDrawerTransaction)CompList.GetByID(m_sDrawerTransaction);
            decimal amount = 0;
			

			if (drawerTransaction != null)
			{
				// Tenders post in a fixed order: cash, credit, debit, check, misc, escrow. Only
				// amounts above zero add a row. Once one add fails, the later tenders are skipped,
				// and rows already added stay.
				amount = (decimal)this.GetControlValue("ebCashAmount");
				if (amount > 0)
				{
					// The deposit is stored negated. For example, a 125.00 cash deposit is
					// recorded as -125.00.
					result = AddTransaction(CashDrawerTender.Cash, (amount * -1), drawerTransaction);
					if (result.IsSuccess)
						result = this.SetControlValue("ebCashTransactionNum", drawerTransaction.TransactionNumber);
				}

				// reseting the TRAN_NO field in the transaction to 0, so the db will auto-generate it
				amount = (decimal)this.GetControlValue("ebCreditAmount");
				if (amount > 0 && result.IsSuccess)
				{
					drawerTransaction.TransactionNumber = 0;
					if (result.IsSuccess)
					{
						result = AddTransaction(CashDrawerTender.Credit, (amount * -1), drawerTransaction);
						if (result.IsSuccess)
							result = this.SetControlValue("ebCreditTransactionNum", drawerTransaction.TransactionNumber);
					}
				}

				// reseting the TRAN_NO field in the transaction to 0, so the db will auto-generate it
				amount = (decimal)this.GetControlValue("ebDebitAmount");
				if (amount > 0 && result.IsSuccess)
				{
					drawerTransaction.TransactionNumber = 0;
					if (result.IsSuccess)
					{
						result = AddTransaction(CashDrawerTender.Debit, (amount * -1), drawerTransaction);
						if (result.IsSuccess)
							result = this.SetControlValue("ebDebitTransactionNum", drawerTransaction.TransactionNumber);
					}
				}

				// reseting the TRAN_NO field in the transaction to 0, so the db will auto-generate it
				amount = (decimal)this.GetControlValue("ebCheckAmount");
				if (amount > 0 && result.IsSuccess)
				{
					drawerTransaction.TransactionNumber = 0;
					if (result.IsSuccess)
					{
						result = AddTransaction(CashDrawerTender.Check, (amount * -1), drawerTransaction);
						if (result.IsSuccess)
							result = this.SetControlValue("ebCheckTransactionNum", drawerTransaction.TransactionNumber);
					}
				}

				// reseting the TRAN_NO field in the transaction to 0, so the db will auto-generate it
				amount = (decimal)this.GetControlValue("ebMiscAmount");
				if (amount > 0 && result.IsSuccess)
				{
					drawerTransaction.TransactionNumber = 0;
					if (result.IsSuccess)
					{
						result = AddTransaction(CashDrawerTender.Miscellaneous, (amount * -1), drawerTransaction);
						if (result.IsSuccess)
							result = this.SetControlValue("ebMiscTransactionNum", drawerTransaction.TransactionNumber);
					}
				}

				// reseting the TRAN_NO field in the transaction to 0, so the db will auto-generate it
				amount = (decimal)this.GetControlValue("ebEscrowAmount");
				if (amount > 0 && result.IsSuccess)
				{
					drawerTransaction.TransactionNumber = 0;
					if (result.IsSuccess)
					{
						result = AddTransaction(CashDrawerTender.Escrow, (amount * -1), drawerTransaction);
						if (result.IsSuccess)
							result = this.SetControlValue("ebEscrowTransactionNum", drawerTransaction.TransactionNumber);
					}
				}
			}

			// The form is marked clean and save is disabled only after every add succeeded. This
			// stops the same deposit from being submitted twice.
			if (result.IsSuccess)
			{
				this.IsClean = true;
				DisableSaveButton(true);
			}
			return result;
		}

		/// <summary>
		/// Using the drawer transaction sum method, this method will verify that there is enough money in the reference drawer to deposit the amount if deposited.
		/// </summary>
		/// <param name="tenderType"></param>
		/// <param name="amount"></param>
		/// <param name="drawerTransaction"></param>
		/// <returns></returns>
		private bool CheckTenderDrawerBalance(CashDrawerTender tenderType, decimal amount, IDrawerTransaction drawerTransaction)
		{
			// A lookup failure returns false, so it is reported as an overflow for that tender.
			bool result =true;
			Result localResult = Result.Success;
			string code = "C";
			decimal sum;

			//converting the tender to the drawerTransaction equivelant to call the sum
			switch (tenderType)
			{
				case CashDrawerTender.Cash: 	code = "C";
					break;

				case CashDrawerTender.Check: 	code = "K";
					break;

				case CashDrawerTender.Credit:  	code = "R";
					break;

				case CashDrawerTender.Debit: 	code = "D";
					break;

				case CashDrawerTender.Escrow: 	code = "E";
					break;
				
				// Miscellaneous and any tender not listed map to "M".
				default: 	code = "M"; //misc
					break;
			}

			sum = 0;
			localResult += drawerTransaction.AmountSums(this.CurrentUser.GetProvider(),  drawerTransaction.CashDrawer.CashDrawerKey, code, out sum);

			// An equal sum passes. With a sum of 100, an amount of 100 passes and 100.01 fails.
			if (localResult.IsSuccess && sum >= amount)
			{
				result = true;
			}
			else
			{
				result = false;
			}

			return result;
		}

        private void DisableSaveButton(bool Disable)
        {
            // Targets btnSave inside the nvbDeposit bar.
            Page.AddCommand(new CmdSetInternalButtonDisabled("nvbDeposit", "btnSave", Disable));
        }
        #endregion
    }
}
