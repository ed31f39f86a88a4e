#region Imported Namespaces

using System;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Config;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

#endregion

namespace Welririx.Cashiering
{
	/// <summary>
	/// Child window for voiding deposits of one cash drawer, or of all monitored drawers. A void is
	/// carried out only after the user is checked and the deposit is confirmed as still listed.
	/// </summary>
	public class VoidDrawerDepositApplet : ChildVisualApplet
	{
		#region Private const strings

		/// <summary>
		/// The page url for the Void Cash Drawer Deposit Window.
		/// </summary>
		private const string _page_VoidDrawerDepositPage = "VoidDrawerDepositPage.aspx";

		/// <summary>
		/// Component Id fo the collection of deposits from the cash drawer.
		/// </summary>
		private const string _sDepositDrawerTransactions = "DepositDrawerTransactions";

		/// <summary>
		/// Component Id for the Drawer Transaction that will be marked void.
		/// </summary>
		private const string _sVoidTransaction = "VoidTransaction";

		/// <summary>
		/// State variable for the CashDrawerKey.
		/// </summary>
		private const string _sId_CashDrawerKey = "CashDrawerKey";

		/// <summary>
		/// Monikor for Cashiering.DrawerTransaction.
		/// </summary>
		private const string _mon_DrawerTransaction = "Welririx.Cashiering.DrawerTransaction";

		/// <summary>
		/// Monikor for Cashiering.DrawerTransactionCollection.
		/// </summary>
		private const string _mon_DrawerTransactionCollection = "Welririx.Cashiering.DrawerTransactionCollection";

		private const string _mon_CashDrawerCollection = "Welririx.Cashiering.CashDrawerCollection";

		/// <summary>
		/// On the client page the control value contain is this string. This is the id of the grid control for the deposits.
		/// </summary>
		private const string _sDepositGrid = "grdDeposits";

		/// <summary>
		/// On the client page the id of the ebox that the user enters the reason for void in.
		/// </summary>
		private const string _sVoidReason = "ebVoidReason";

		/// <summary>
		/// On the client page the id of the ebox that provides the password.
		/// </summary>
		private const string _sPassword = "ebPassword";

		/// <summary>
		/// On the client page the id of the ebox that provides the identification of whom is voiding this transaction.
		/// </summary>
		private const string _sUserName = "ebUserName";

		#endregion

		#region private variables

		/// <summary>
		/// Private member variable for Component DepositDrawerTransaction.
		/// </summary>
		private IDrawerTransactionCollection _depositDrawerTransactions;

		/// <summary>
		/// Privaate member variable for Component VoidTransaction.
		/// </summary>
		private IDrawerTransaction _voidTransaction;

		#endregion

		#region Protected member variables

		/// <summary>
		/// Gets and Sets the CashDrawerKey when it is saved in the Page view state.
		/// </summary>
		protected int _CashDrawerKey
		{
			get
			{
				// Convert.ToInt32(null) gives 0, so a missing state value reads as 0.
				return Convert.ToInt32(GetStateValue(_sId_CashDrawerKey));
			}
			set
			{
				SaveStateValue(_sId_CashDrawerKey, value);
			}
		}

        /// <summary>
        /// Gets the IDrawerTransactionCollection for this view.
        /// </summary>
        protected IDrawerTransactionCollection _DepositDrawerTransactions
        {
            get
            {
                // Cached from CompList on first use. The component is registered under
                // _sDepositDrawerTransactions in SetDefaultValues.
                if (_depositDrawerTransactions == null)
                {
                    _depositDrawerTransactions = CompList.GetByID(_sDepositDrawerTransactions) as IDrawerTransactionCollection;
                }

                return _depositDrawerTransactions;
            }

            set { _depositDrawerTransactions = value; }
        }

        /// <summary>
        /// Gets the IDrawerTransaction for this view.
        /// </summary>
        protected IDrawerTransaction _VoidTransaction
        {
            get
            {
                if (_voidTransaction == null)
                {
                    _voidTransaction = CompList.GetByID(_sVoidTransaction) as IDrawerTransaction;
                }

                return _voidTransaction;
            }

            set { _voidTransaction = value; }
        }

		#endregion

		#region Overriden protected Member Variables

		protected override string PageUrl
		{
            get { return string.Format("{0}/{1}", PagePath, _page_VoidDrawerDepositPage); }
		}

		#endregion

		#region IApplet Member Methods

		public override Result InitView()
		{
			Result res = Result.Success;

			res = OpenWindow(PageUrl, 450, 436);

			return res;
		}

		public override Result InitView(object key)
		{
            Result result = Result.Success;

            int keyVal;

            // Any key whose ToString parses as an int is accepted. Otherwise no window opens and a
            // -1 result is returned.
            if (key != null && int.TryParse(key.ToString(), out keyVal))
            {
                _CashDrawerKey = keyVal;
                result += InitView();
            }
            else
            {
                result += new Result(-1, "Null or invalid key provided to InitView(int key) method.");
            }

            return result;
		}

		protected override Result InitialLoad()
		{
			Result res = Result.Success;

			// Deposits are loaded before base.InitialLoad, so the collection is already filled
			// when the base load runs.
			res += LoadDepositTransactionsForUser();

			// The placeholder written here is the value ValidateUserAccess checks for, so the two
			// literals must match.
			SetPasswordText();

			res += base.InitialLoad();

			return res;
		}

		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;

			res = base.SetDefaultValues();

			PageValidationMode = PageValidationMode.ServerValidationClientValidationDuringSubmit;

			CompList.Add(_mon_DrawerTransactionCollection, _sDepositDrawerTransactions);
            CompList.Add(_mon_DrawerTransaction, _sVoidTransaction);
			// 0 means no drawer was given, so LoadDepositTransactionsForUser loads every monitored
			// drawer.
			_CashDrawerKey = 0;

			return res;
		}

		protected override void CleanUpStateSettings()
		{
			ClearStateValue(_sId_CashDrawerKey);

			base.CleanUpStateSettings();
		}

		#endregion

		#region methods

		private void SetPasswordText()
		{
			EditBox ebPassword = FindControl(_sPassword) as EditBox;

			ebPassword.Value = "_DEFAULT_";
		}

		private Result LoadDepositTransactionsForUser()
		{
			Result res = Result.Success;
            ICashDrawerCollection cdrawers;

			// Only keys above 1 load a single drawer. Both 0 and 1 fall through to the
			// monitored-drawer load.
			if (_CashDrawerKey > 1)
			{
				cdrawers = ServerApplication.NewComponent<ICashDrawerCollection>(CurrentUser);

				cdrawers.CashDrawerKey = _CashDrawerKey;

				res += cdrawers.Load();
			}
			else
			{
                cdrawers = ServerApplication.NewComponent<ICashDrawerCollection>(CurrentUser);

				res += cdrawers.LoadDrawersToMonitor(string.Empty, new CashDrawerStatus[4] { CashDrawerStatus.New, CashDrawerStatus.InProcess, CashDrawerStatus.Open, CashDrawerStatus.Pending });
			}

			// With no drawers found, the deposit collection is not reloaded and keeps whatever it
			// held before.
			if (cdrawers.Count > 0)
			{
				DBOperativeCollection col = new DBOperativeCollection();
				DBOperativeCollection caseCol = new DBOperativeCollection();

				//get all deposit transactions
				col.Add(new IDOperativeByCommonID("Cashiering", "DrawerTransaction.TransactionType",
					ComparisonOperator.EqualsOperator, "D"));
			
				// Adds one key condition per drawer. They are nested as a single group at 926 and
				// combined with the deposit-type filter.
				foreach (ICashDrawer cdr in cdrawers)
				{
					caseCol.Add(new IDOperativeByCommonID("Cashiering", "DrawerTransaction.CashDrawer.CashDrawerKey",
						ComparisonOperator.EqualsOperator, cdr.CashDrawerKey));
				}

				col.Add(new IDOpNestCollection(caseCol, Concatinator.AndOp, Concatinator.OrOp));

				res += _DepositDrawerTransactions.Load(col);

				foreach (IDrawerTransaction tran in _DepositDrawerTransactions)
				{
					// A voided deposit, or one that references a transaction number above 1, gets
					// a not-equals condition on its own number. The reload at 941 then leaves it
					// out.
					if (tran.IsVoided || tran.ReferenceTransactionNumber.TransactionNumber > 1)
					{
						//set up case to remove voids transactions first check and see if
						//the referenced transaction is valid also.
						col.Add(new IDOperativeByCommonID("Cashiering", "DrawerTransaction.TransactionNumber",
							ComparisonOperator.NotEqualsOperator, tran.TransactionNumber));
					}
				}

				// This second load uses the same filter plus the exclusions, so only open deposits
				// remain listed.
				res += _DepositDrawerTransactions.Load(col);
			}

            return res;
		}

		public override Result DefaultFinishRule()
		{
			Result res = Result.Success;

			GridState grdDepositTrans = GetControlValContaining(_sDepositGrid) as GridState;

			if (grdDepositTrans != null)
			{
				bool bIsAuthenticated;				
				
				// With nothing selected, the method returns before any authentication or void
				// takes place.
				if (grdDepositTrans.SelectedRows.Count == 0)
				{
					res += OpenMessageBox("Select a transaction to void.");
					return res;
				}

				res += ValidateUserAccess(grdDepositTrans, out bIsAuthenticated);

				if (res.IsSuccess)
				{
					if (bIsAuthenticated)
					{
						// The list is reloaded before checking the selection, so a deposit voided
						// elsewhere since the page loaded fails IsListedDeposit.
						res += LoadDepositTransactionsForUser();

						foreach (GridState.GridRow row in grdDepositTrans.SelectedRows)
						{
							// The transaction number is expected in the first grid cell.
							int transactionkey = Converter.CastToInt(row.Cells[ 0 ].Value);

							if (IsListedDeposit(transactionkey))
							{
								//with the key of the transaction now call the function void.
								res += VoidDeposit(transactionkey);
							}
							else
							{
								// A failure for one row does not stop the other rows from being
								// voided, and every failure is merged into the result.
								res += new Result(-1, string.Format("Transaction #{0} is not an open deposit of the listed cash drawers.", transactionkey));
							}
						}

						//see if it successfully happened, if so load transactions again.
						if (res.IsSuccess)
						{
							// Marked clean only when every selected row succeeded.
							IsClean = true;

							res += LoadDepositTransactionsForUser();

							OpenMessageBox("Successfully voided deposit.");
						}
					}
				}
			}

			return res;
		}

		private bool IsListedDeposit(int transactionkey)
		{
			foreach (IDrawerTransaction deposit in _DepositDrawerTransactions)
			{
				if (deposit.TransactionNumber == transactionkey)
				{
					return true;
				}
			}

			return false;
		}

		private Result VoidDeposit(int transactionkey)
		{
			Result res = Result.Success;

			IDrawerTransaction tran = ServerApplication.NewComponent<IDrawerTransaction>();

			// Passed by ref to ReverseDrawerTransaction, starting at 0.
			decimal transNum = 0;

			tran.TransactionNumber = transactionkey;

			res += tran.LoadByKey();

			if (tran.IsLoaded && res.IsSuccess)
			{
				if (!tran.IsVoided)
				{
					// The user info and void reason come from the VoidTransaction component, not
					// from the edit boxes read in ValidateUserAccess.
					res += tran.ReverseDrawerTransaction(null, ref transNum, _VoidTransaction.UserInfo, _VoidTransaction.VoidReason);
				}
				else
				{
					res += OpenMessageBox(string.Format("Transaction #{0} is already voided.", tran.TransactionNumber));
				}
			}

			return res;
		}

		private Result ValidateUserAccess(GridState transToVoid, out bool bAuthenticated)
		{
			Result res = Result.Success;

			string sAllegedUserName = GetControlValue(_sUserName).ToString();

			string sAllegedPassword = GetControlValue(_sPassword).ToString();

			bAuthenticated = false;

			//see if we need to validate if the current user presses Void.
			if (sAllegedUserName == CurrentUser.UserName && sAllegedPassword == "_DEFAULT_")
			{
				bAuthenticated = true;
			}
			else
			{
				res += ValidateUserLogin(sAllegedUserName, sAllegedPassword, out bAuthenticated);
			}

			return res;
		}

        Result ValidateUserLogin(string sAllegedName, string sAllegedPassword, out bool bAuthenticated)
        {
            Result res = Result.Success;

            bAuthenticated = false;

            IAccessUser user = null;

            res = ServerApplication.NewUserComponent(CurrentUser.GetProvider(), ref user);

            user.UserName = sAllegedName;

            res += user.Load();

            if (res.IsSuccess)
            {
                // An unknown user name still counts as success, so the NoDataFound code is checked
                // separately and only a validation message is set.
                if (res.Code == Result.NoDataFound.Code)
                {
                    res += Page.AddCommand(new CmdSetValidationMsg(_sUserName, sAllegedName + " is not a valid user name."));
                }
                else
                {
                    // ComparePassword sets bAuthenticated. On a mismatch, a message is shown on
                    // the password box.
                    res += user.ComparePassword(sAllegedPassword, ref bAuthenticated);

                    if (!bAuthenticated)
                    {
                        res += Page.AddCommand(new CmdSetValidationMsg(_sPassword, "Password entered is not valid."));
                    }
                }
            }

            return res;
        }

		#endregion
    }
}
