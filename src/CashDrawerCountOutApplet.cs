/*
 * Runs the count-out screen for one cash drawer in a web applet. A drawer is chosen either by a
 * key passed to InitView(key) or through the login child applet and a register search, and is then
 * loaded and shown with its pending register transactions. The counted tender amounts are compared
 * with the drawer's balances per tender, and the screen shows over and short values and, for
 * supervisors, an adjust-to-total option. Selected pending payments can be voided through a modal
 * page that checks void rights and, when needed, a second user's password. Saving counts the
 * drawer out, but only when no pending transactions remain. Components live in CompList under
 * fixed ids, and the flow between pages is kept in state values.
 */
using System;
using System.Collections;
using System.Data;

using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;
using Welririx.UI.Search;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Resources;

namespace Welririx.Cashiering
{
	public class CashDrawerCountOutApplet : Welririx.UI.Web.InfoViewerApplet
	{
    /// <summary>
    /// CompList id of the pending transaction collection. SetDefaultValues registers the collection
    /// under this id and PendingTransactions looks it up here.
    /// </summary>
    private string _sPendingTrans = "RegisterTransactionCollection";
    /// <summary>
    /// Names of state values. HasKey records that a drawer key was passed in and loaded, and
    /// ActiveDrawer records whether the user has an active drawer. SetDefaultValues stores defaults
    /// for both when they are missing, and CleanUpStateSettings clears them.
    /// </summary>
    private const string m_sKeyFromPopup = "DrawerKey";
    private const string m_sCommentDecorator = "CommentDecoratorID";
    private const string m_sHasKeyBeenPassed = "HasKey";
    private const string m_sUserHasActiveDrawer = "ActiveDrawer";

    private const string IDC_VOID_REASON = "ebVoidReason";
    private const string IDC_TT_ADJUSTTOTOTAL = "txtAdjustToTotal";

    private const string m_sCredit = "R";
    private const string m_sCash = "C";
    private const string m_sCheck = "K";
    private const string m_sDebit = "D";
    private const string m_sEscrow = "E";
    private const string m_sMisc = "M";

		private const int m_iCountOut = 1018947;
    /// <summary>
    /// CompList ids that SetDefaultValues registers components under and that the lazy properties
    /// below use for lookups.
    /// </summary>
    private const string m_sCashDrawer = "CashDrawer"; 
    private const string m_sCashieringSetup = "CashieringSetup";
    private const string m_sDrawerTransaction = "DrawerTransaction";
    private const string m_sRegisterTransaction = "RegisterTransaction";

    private IRegisterTransactionCollection _pendingtrans;
    private IDrawerTransaction _drawerTransaction;
    private ICashieringSetup _cashieringSetup;
    private ICashDrawer _cashDrawer;
    
    #region Protected Properties

    /// <summary>
    /// Names the page the applet is showing. InitialLoad branches on it: "CashDrawerCountOut.aspx"
    /// loads the main screen, and "VoidRegTranAdd.aspx" prepares the void modal.
    /// </summary>
    protected string CurrentPage
    {
      get { return (string)this.GetStateValue("CurrentPage"); }
      set { this.SaveStateValue("CurrentPage", value); }
    }

    protected override string PageUrl
    {
      get { return base.PagePath + "/CashDrawerCountOut.aspx"; }
    }

    /// <summary>
    /// Fetched from CompList on first access and cached in the field afterwards. The setter
    /// replaces the cached instance without touching CompList.
    /// </summary>
    protected ICashDrawer CashDrawer
    {
      get
      {
        if (null == _cashDrawer)
        {
          _cashDrawer = base.CompList.GetById<ICashDrawer>(m_sCashDrawer);
        }
        return _cashDrawer;  
      }

      set { _cashDrawer = value; }
    }

    /// <summary>
    /// Lazily fetched from CompList by id and cached. SetDefaultValues adds the setup only after it
    /// loads successfully, so a failed load leaves this lookup with nothing to find.
    /// </summary>
    protected ICashieringSetup CashieringSetup
    {
      get 
      {
        if (null == _cashieringSetup)
        {
          _cashieringSetup = base.CompList.GetById<ICashieringSetup>(m_sCashieringSetup);
        }
        return _cashieringSetup;      
      }

      set { _cashieringSetup = value; }
    }

    /// <summary>
    /// Lazily fetched from CompList and cached. OnAddAdjustments fills its totals before passing it
    /// to CashDrawer.Adjust.
    /// </summary>
    protected IDrawerTransaction DrawerTransaction
    {
      get 
      {
        if (null == _drawerTransaction)
        {
          _drawerTransaction = base.CompList.GetById<IDrawerTransaction>(m_sDrawerTransaction);
        }
        return _drawerTransaction;      
      }

      set { _drawerTransaction = value; }
    }

    /// <summary>
    /// Lazily fetched from CompList with an "as" cast, so a missing or differently typed entry
    /// yields null rather than an exception.
    /// </summary>
    public IRegisterTransactionCollection PendingTransactions
    {
      get 
      {
        if (null == _pendingtrans)
        {
          _pendingtrans = base.CompList.GetByID(_sPendingTrans) as IRegisterTransactionCollection;
        }
        return _pendingtrans; 
      }

      set { _pendingtrans = value; }
    }

    /// <summary>
    /// A missing state value counts as false, so the tab setup in InitialLoad(id) runs on the first
    /// load after InitView resets this flag.
    /// </summary>
    protected bool HasInitialLoadRun
    {
      get
      {
        return ((this.GetStateValue("HasInitialLoadRun") != null) &&
                ((bool)this.GetStateValue("HasInitialLoadRun") == true));
      }
      set { this.SaveStateValue("HasInitialLoadRun", value); }
    }

    /// <summary>
    /// Returns an empty string when nothing is stored. SetPrefix fills it with the control-name
    /// prefix that SetShortOverAmounts puts in front of the template id.
    /// </summary>
    public string Decorator
    {
      get { return this.GetStateValue("Decorator") == null ? string.Empty : this.GetStateValue("Decorator").ToString(); }
      set { this.SaveStateValue("Decorator", value); }
    }

    #endregion

    public CashDrawerCountOutApplet()
		{
      
    }

    #region Public Methods - Main

    /// <summary>
    /// The cast requires HasKey to have been stored already, either by SetDefaultValues or by
    /// InitView(key). With a key, the count-out page opens in an 850x650 window. Without one, the
    /// login child applet runs first. In both cases CurrentPage points to the main page, and the
    /// initial-load flag is reset so the info tab sets itself up again.
    /// </summary>
    public override Welririx.Core.Result InitView()
    {
      Result res = Result.Success;


      if ((bool)GetStateValue(m_sHasKeyBeenPassed) == true)
      {
        res = base.OpenWindow(PageUrl, 850, 650);
      }
      else
      {
        res = base.CallChildApplet("Welririx.Cashiering.LogInUserApplet", null, LogInUserApplet.LogInParameters.CashDrawers);
      }
      CurrentPage = "CashDrawerCountOut.aspx";
      HasInitialLoadRun = false;
      return res;
    }

		/// <summary>
		/// Loads the drawer for the given key and marks HasKey only when that load succeeds. A null
		/// key or a failed load leaves HasKey as it was. Either way, the parameterless InitView
		/// decides how the page is opened, and its result is added to the load result.
		/// </summary>
		public override Welririx.Core.Result InitView(object key)
		{
			Welririx.Core.Result res = Result.Success;
      if (key != null)
      {
        CashDrawer.CashDrawerKey = (int)key;
        res = CashDrawer.LoadByKey();

        if (res.IsSuccess)
        {
          this.SaveStateValue(m_sHasKeyBeenPassed, true);
        }

      }

      res += this.InitView();

      return res;
		}

		protected override Result InitialLoad()
		{
      Result res = Result.Success;
      // Main page: reload the pending grid, then prepare the count-out fields.
      if (CurrentPage == "CashDrawerCountOut.aspx")
      {
        res += LoadPendingTransactions();

        //User has chosen a cash drawer from popup and clicked "Count 'em Out!" in ICM
        if (((bool)GetStateValue(m_sHasKeyBeenPassed) == false) && (null != CashDrawer))
        {
          // A non-blank CountedOutBy means the drawer was already counted out, so the fields are
          // locked. Otherwise the current employee is offered as the default counter.
          if (CashDrawer.CountedOutBy.EmployeeID.Trim() != "") //cash drawer has already been counted out
          {
            res += this.DisableControls(); 
          }
          else
          {
            res += SetControlValue("ebCountOutBy", this.CurrentUser.Employee.EmployeeID); //set default countoutby to the current employee.
          }
        }

        // Stamps the current employee and the server time on the in-memory drawer when it has not
        // been counted out, so OnSaveClicked has these values when it calls CountOut.
        if (null != CashDrawer && CashDrawer.CountedOutBy.EmployeeID.Trim() == "") //not counted out yet
        {
          CashDrawer.CountedOutBy.EmployeeID = this.CurrentUser.UserInfo.Employee.EmployeeID;
          CashDrawer.CountedOutDateTime = Welririx.Core.ServerApplication.GetDateNow();
        }
      }

      //The StateValue "currentpage" gets set in
      //.../Welririx/FieldData/Cashiering/CashDrawerCountOut/Code/
      //CashDrawerCountOutApplet.cs
      else if (CurrentPage == "VoidRegTranAdd.aspx")
      {
        // Void modal: the user name is prefilled with the current user. The password fields are
        // locked only when that user may void every selected transaction.
        EditBox ebUserName = this.FindControl("ebUserName") as EditBox;
        EditBox ebPassword = this.FindControl("ebPassword") as EditBox;
        if (ebUserName != null && ebPassword != null)
        {
          ebUserName.Value = this.CurrentUser.UserName;
          //Reset defaults if the user has the right to void transaction
          bool bHasRightsToVoidAll = true;
          
          // VoidList holds the grid selection that OnVoidTransaction saved, keyed by transaction
          // number. One RegisterTransaction component is reused for each key.
          Hashtable voidList = this.GetStateValue("VoidList") as Hashtable;
          IDictionaryEnumerator enumotrans = voidList.GetEnumerator();
          IRegisterTransaction regTran = (IRegisterTransaction)ServerApplication.NewComponent("Welririx.Cashiering.RegisterTransaction", this.CurrentUser);
          while (enumotrans.MoveNext())
          {
            regTran.RegisterTransactionNumber = (int)enumotrans.Key;
            res += regTran.LoadByKey();
            // The right is checked per register group. For example, for group "North" the path is
            // "Cashiering/Register Groups/North/Cash Register/Void Register Transaction". The loop
            // stops at the first transaction the user may not void.
            if (!this.CurrentUser.HaveAccRight("Cashiering/Register Groups/" + regTran.CashRegister.RegisterGroupSetupKey.RegisterGroup + "/Cash Register/Void Register Transaction"))
            {
              bHasRightsToVoidAll = false;
              break;
            }

          }

          // A masked placeholder fills the password box, and both boxes are disabled.
          // OnVoidComplete then acts for the current user without comparing the password.
          if (bHasRightsToVoidAll)
          {
            ebPassword.Value = "******";
            ebUserName.Enabled = false;
            ebPassword.Enabled = false;
          }

        }


      }

      // The base load runs only when the page-specific steps succeeded. Otherwise their failing
      // result is returned unchanged.
      if (res.IsSuccess)
      {
        res = base.InitialLoad() ; 
      }
      return res;
		}

    /// <summary>
    /// Keeps everything up to and including the last underscore. For example, "a_b_ebCashShort"
    /// gives the last underscore at index 3 and the prefix "a_b_". A name without an underscore
    /// gives index -1 and an empty prefix. An empty name leaves Decorator unchanged.
    /// </summary>
    private void SetPrefix(string ctlValue)
    {
      int i = ctlValue.LastIndexOf('_');

      if (i < ctlValue.Length && ctlValue.Length > 0)
      {
        Decorator = (ctlValue.Substring(0, i + 1));
      }
    }

		protected override Result InitialLoad(string id)
		{
      Result res = Result.Success;
      // Runs only for the info tab, and only once until InitView resets HasInitialLoadRun.
      if ((null != id) && (id == "tpCashDrawerInfo") && (false == HasInitialLoadRun))
      {
        // The decorated name of a known control gives the prefix later needed to address the
        // adjust-to-total template.
        SetPrefix(GetDecoratedName("ebCashShort"));
        
        HasInitialLoadRun = true;

        // Non-supervisors, and drawers opened without a passed key, get the summary columns
        // hidden. Without an active drawer, every entry control is disabled.
        if (false == CurrentUser.UserInfo.Employee.IsSupervisor)
        {
          res += this.DisableEditBoxes();
        }

        if (false == (bool)GetStateValue(m_sUserHasActiveDrawer))
        {
          res += this.DisableControls();
        }

        if (false == (bool)GetStateValue(m_sHasKeyBeenPassed))
        {
          res += this.DisableEditBoxes();
        }

        // The tender total and summary are filled in only if the hiding and disabling steps
        // succeeded.
        if (res.IsSuccess == true)
        {
          res += AddToTenderAmount();
        }

      }

			return res;
		}

		/// <summary>
		/// Resets CompList and registers a fresh set of components after the base defaults succeed.
		/// The cash drawer starts as a new, unloaded instance.
		/// </summary>
		protected override Result SetDefaultValues()
		{
      Result res = base.SetDefaultValues();
      if (res.IsSuccess == true)
      {
        if (null != base.CompList)
        {
          base.CompList.Clear();
        }

        //cash drawer has not been selected yet!
        base.CompList.Add(NewComponent("Welririx.Cashiering.CashDrawer", this.CurrentUser), m_sCashDrawer);
        base.CompList.Add("Welririx.Cashiering.DrawerTransaction", m_sDrawerTransaction);
        base.CompList.Add("Welririx.Cashiering.RegisterTransactionCollection", _sPendingTrans);
        base.CompList.Add("Welririx.Cashiering.RegisterTransaction", m_sRegisterTransaction);

        // The cashiering setup is loaded immediately, and everything after it, including the state
        // defaults, happens only when that load succeeds.
        ICashieringSetup setup = (ICashieringSetup)NewComponent("Welririx.Cashiering.CashieringSetup", this.CurrentUser);
        res += setup.LoadByKey();

        if (res.IsSuccess == true)
        {
          base.CompList.Add(setup, m_sCashieringSetup);
          // Defaults are written only when no value exists, so a HasKey or ActiveDrawer already
          // stored before this point survives.
          if (GetStateValue(m_sHasKeyBeenPassed) == null) //if not set by CheckOutCashLogApplet.
          {
            this.SaveStateValue(m_sHasKeyBeenPassed, false);
          }

          if (GetStateValue(m_sUserHasActiveDrawer) == null)
          {
            this.SaveStateValue(m_sUserHasActiveDrawer, true);
          }



          Decorator = string.Empty;
        }
      }
      return res;
		}

    /// <summary>
    /// Clears every state value this applet uses, so the next view starts without an old drawer
    /// key, page, void list or prefix.
    /// </summary>
    protected override void CleanUpStateSettings()
    {
      base.CleanUpStateSettings();
      this.ClearStateValue("SelectedVoidByRecords");
      this.ClearStateValue("Decorator");
      this.ClearStateValue(m_sKeyFromPopup);
      this.ClearStateValue("CurrentPage");
      this.ClearStateValue(m_sHasKeyBeenPassed);
      this.ClearStateValue(m_sUserHasActiveDrawer);
      this.ClearStateValue("HasInitialLoadRun");
      this.ClearStateValue("VoidList");
    }

    #endregion

    #region Public Methods - Close/Save

    /// <summary>
    /// Fills the tab named by keys[0] with the count-out user control. keys must contain at least
    /// one string.
    /// </summary>
    public Result Rule_swpCountOutInfo(object[] keys)
    {
      Result res = Result.Success;
      res = base.FillTab(base.VContext.SourceID, (string)keys[0], base.PagePath + "/CashDrawerTabCountOut.ascx");
      return res;
    }

    /// <summary>
    /// Recomputes the tender total and summary each time the info tab is selected.
    /// </summary>
    public Result OnInfoTabSelect()
    {
      Result res = this.AddToTenderAmount();

      return res;
    }

    /// <summary>
    /// Fills the tab named by keys[0] with the pending-transactions user control.
    /// </summary>
    public Result Rule_swpPendingTrans (object[] keys)
    {
      Result res = Result.Success;
      res = base.FillTab(base.VContext.SourceID, (string)keys[0], base.PagePath + "/CashDrawerTabPending.ascx");
      return res;
    }

    /// <summary>
    /// Sums the six counted amounts on the drawer. For example, cash 100, check 50, credit 25,
    /// debit 0, escrow 0 and misc 10 give 185, which is shown as "185". The summary boxes are then
    /// refreshed from the same drawer.
    /// </summary>
    public Result AddToTenderAmount()
    {
      Result res = Result.Success;
      decimal deTenderAmount = 0;

      deTenderAmount = CashDrawer.CashOutAmount + CashDrawer.CheckAmount + CashDrawer.CreditCardAmount + 
                        CashDrawer.DebitCardAmount + CashDrawer.EscrowAmount + CashDrawer.MiscellaneousAmount;

      res = SetControlValueContaining("ebTenderAmount", deTenderAmount.ToString());
      
      if(res.IsSuccess == true)
      {
        res += RefreshSummaryView();
      }

      return res;
    }

    /// <summary>
    /// Counting out is refused while any pending transaction remains, so the collection must have
    /// been loaded by LoadPendingTransactions first. It also needs the setup component that
    /// SetDefaultValues registered.
    /// </summary>
    public Result OnSaveClicked()
    {
      Result res = Result.Success;

      if (PendingTransactions.Count == 0)
      {
        if (null != CashDrawer)
        {
          ICashieringSetup setup = (ICashieringSetup)CompList.GetByID(m_sCashieringSetup);
          if (null != setup)
          {
            res += CashDrawer.CountOut();

            // Registers the counted-out drawer under its id again. The view closes only if
            // CountOut succeeded.
            base.CompList.Add(CashDrawer, m_sCashDrawer);

            if (res.IsSuccess)
            {
              res = CloseView();
            }     
          }
        }
      }
      else
      {
        res += base.OpenMessageBox("Drawer contains pending transactions and cannot be counted out.");
      }
      return res;
    }

    /// <summary>
    /// Clears the grid's selection before reloading, so rows chosen earlier are not carried into
    /// the new list.
    /// </summary>
    private Result LoadPendingTransactions()
    {
      Result res = Result.Success;
      DBOperativeCollection criteria = new DBOperativeCollection();
      GridState voidGrid = (GridState)base.GetControlValueContaining("grdTrans");
      if (null != voidGrid)
      {
        res += voidGrid.ClearSelections();
      }
      // The criteria exclude status "C" and status "V" and match the key of the current drawer.
      // The grid is refreshed afterwards to show the result.
      criteria.Add(new IDOperativeByCommonID("Cashiering", "RegisterTransaction.Status", ComparisonOperator.NotEquals,"C" ));
      criteria.Add(new IDOperativeByCommonID("Cashiering", "RegisterTransaction.Status", ComparisonOperator.NotEquals, "V"));
      criteria.Add(new IDOperativeByCommonID("Cashiering", "RegisterTransaction.CashDrawer.CashDrawerKey", ComparisonOperator.EqualTo, CashDrawer.CashDrawerKey));
      res += PendingTransactions.Load(criteria);
      if (null != voidGrid)
      {
        res += voidGrid.Refresh(true);
      }
      return res;
    }

    /// <summary>
    /// Validates the grid selection and opens the void modal. Keys of the selected list are
    /// register transaction numbers.
    /// </summary>
    public Result OnVoidTransaction()
    {
      Result res = Result.Success;
      GridState grdPendingTransactions = (GridState)base.GetControlValueContaining("grdTrans");
      if (null != grdPendingTransactions)
      {
        Hashtable tSelectedrecords = grdPendingTransactions.GetSelectedList();
        if (tSelectedrecords.Count > 0)
        {
          // Only payments that have not been voided yet can be voided.
          bool bCheckTransactionType = true;
          IDictionaryEnumerator enumChkTrans = tSelectedrecords.GetEnumerator();
          IRegisterTransaction oRegisterTransaction = (IRegisterTransaction)ServerApplication.NewComponent("Welririx.Cashiering.RegisterTransaction", this.CurrentUser);
          // Every selected transaction must be a payment that is not yet voided. The check stops
          // at the first one that fails and shows a localized message, and in that case the modal
          // is not opened.
          while (enumChkTrans.MoveNext())
          {
            oRegisterTransaction.RegisterTransactionNumber = (int)enumChkTrans.Key;
            res = oRegisterTransaction.LoadByKey();
            if(oRegisterTransaction.TransactionType != CashRegTranType.Payment)
            {
              res += DisplayMessage("CannotVoid");
              bCheckTransactionType = false;
              break;
            }

						if (oRegisterTransaction.IsVoided)
						{
							res += DisplayMessage("AlreadyVoided");
							bCheckTransactionType = false;
							break;
						}
          }

          if(bCheckTransactionType == true)
          {
            // Saves the selection for InitialLoad and OnVoidComplete and switches CurrentPage, so
            // the next InitialLoad takes the void-modal branch. The title ends with the number of
            // the last transaction the loop loaded.
            this.SaveStateValue("VoidList", tSelectedrecords);
            string strTitle = "Void Register Transaction #";

            CurrentPage = "VoidRegTranAdd.aspx";
            res += base.OpenModalWindow(base.PagePath + "/VoidRegTranAdd.aspx", 375, 236, strTitle + oRegisterTransaction.RegisterTransactionNumber);
          }
        }
        else
        {
          //Select at least 1 record.
          res += DisplayMessage("Select at least 1 transaction to void.");
        }

      }
      return res;
    }

    /// <summary>
    /// Finishes the void from the modal. The selected transactions are voided either as the current
    /// user, if that user holds the void right for every one, or as the user typed into the modal,
    /// after the password matches. In both cases a valid void reason is required, and the voiding
    /// user's rights are checked again before anything is voided.
    /// </summary>
    public Result OnVoidComplete()
    {
      Result res = Result.Success;
      string strUserName = null;
      string strPassword = null;
      bool bLoadUser = false;
      bool bCheckPassword = false;
      IAccessUser voiderUser = null;
      if (this.ValidatePageControls())
      {
        strUserName = this.GetControlValue("ebUserName").ToString();
        strPassword = this.GetControlValue("ebPassword").ToString();

        bLoadUser = false;
        bCheckPassword = false;

        // Creates an empty user component from the current user's provider. It is filled in below
        // with either the current or the typed user name.
        res = ServerApplication.NewUserComponent(base.CurrentUser.GetProvider(), ref voiderUser);

        bool bHasRightsToVoidAll = true;
        Hashtable voidList = this.GetStateValue("VoidList") as Hashtable;
        IDictionaryEnumerator enumotrans = voidList.GetEnumerator();
        IRegisterTransaction oRegisterTransaction = (IRegisterTransaction)ServerApplication.NewComponent("Welririx.Cashiering.RegisterTransaction", this.CurrentUser);
        // Each load replaces res, so after this loop res holds the result of the last transaction
        // loaded, and the later IsSuccess checks read that result.
        while (enumotrans.MoveNext())
        {
          oRegisterTransaction.RegisterTransactionNumber = (int)enumotrans.Key;
          res = oRegisterTransaction.LoadByKey();
          if (!base.CurrentUser.HaveAccRight("Cashiering/Register Groups/" + oRegisterTransaction.CashRegister.RegisterGroupSetupKey.RegisterGroup + "/Cash Register/Void Register Transaction"))
          {
            bHasRightsToVoidAll = false;
            break;
          }

        }

        // When the current user may void everything, that user is loaded and bCheckPassword is set
        // directly, so no password is compared.
        if (bHasRightsToVoidAll == true)
        {
          voiderUser.UserName = base.CurrentUser.UserName;
          res += voiderUser.Load();

          bCheckPassword = true;
        }
        else
        {
          if (strUserName != null && strPassword != null)
          {
            if (res.IsSuccess == true)
            {
              voiderUser.UserName = strUserName;
              res += voiderUser.Load();
            }
            if (res.IsSuccess == true)
            {
              // A successful load that found no user returns the NoDataFound code. That case marks
              // the user name as invalid and skips the password check.
              if (res.Code == Result.NoDataFound.Code)
              {
                res += this.Page.AddCommand(new CmdSetValidationMsg("ebUserName", String.Concat(strUserName, " is not a valid user name.")));
                bLoadUser = false;
              }
              else
              {
                bLoadUser = true;
              }
            }

            if (res.IsSuccess == true)
            {
              if (bLoadUser == true)
              {
                // ComparePassword sets bCheckPassword through the ref argument. A mismatch is
                // flagged on the password box.
                res += voiderUser.ComparePassword(strPassword, ref bCheckPassword);
                if (res.IsSuccess == true && bCheckPassword == false)
                {
                  res += this.Page.AddCommand(new CmdSetValidationMsg("ebPassword", "Password entered is not valid."));
                }
              }
            }
          }
        }

        if (bCheckPassword == true)
        {
          // The void reason is looked up by the code typed into ebVoidReason. An unknown code is
          // reported on that box, and nothing is voided.
          Welririx.Cashiering.IVoidReason ovoidreason = ServerApplication.NewComponent("Welririx.Cashiering.VoidReason", this.CurrentUser) as Welririx.Cashiering.IVoidReason;
          ovoidreason.Code = this.GetControlValue(IDC_VOID_REASON).ToString();
          res += ovoidreason.LoadByID();

          if (ovoidreason.IsLoaded == true)
          {
            // The enumerator is reset and reused to scan the selection again. This pass checks the
            // voiding user, not the current user, and does not stop early, so every transaction is
            // loaded.
            bHasRightsToVoidAll = true;
            enumotrans.Reset();
            while (enumotrans.MoveNext())
            {
              oRegisterTransaction.RegisterTransactionNumber = (int)enumotrans.Key;
              res += oRegisterTransaction.LoadByKey();
              if (!voiderUser.HaveAccRight("Cashiering/Register Groups/" + oRegisterTransaction.CashRegister.RegisterGroupSetupKey.RegisterGroup + "/Cash Register/Void Register Transaction"))
              {
                bHasRightsToVoidAll = false;
              }

            }

            // Only when the voiding user may void all of them is each transaction reloaded, given
            // the reason and voided under that user's key.
            if (bHasRightsToVoidAll == true)
            {
              enumotrans.Reset();
              while (enumotrans.MoveNext())
              {
                oRegisterTransaction.RegisterTransactionNumber = (int)enumotrans.Key;
                res += oRegisterTransaction.LoadByKey();
                oRegisterTransaction.VoidReason = ovoidreason;
                res += VoidRegisterTransaction(oRegisterTransaction, voiderUser.UserKey);
              }

              //refresh grid and notify parent that a void has occured.
              if (res.IsSuccess == true)
              {
                res += this.OnVoidClose();
              }
            }
            else
            {
              res += this.Page.AddCommand(new CmdSetValidationMsg("ebUserName", "Employee for login does not have sufficient access to void this transaction."));
            }
          }
          else
          {
            res += this.Page.AddCommand(new CmdSetValidationMsg(IDC_VOID_REASON, "Invalid Void Reason Code."));
          }
        }

      }

      return res;
    }

    /// <summary>
    /// Does nothing for a null or already voided transaction. Otherwise it loads the user by key
    /// and voids only when that load succeeds and finds data.
    /// </summary>
    private Result VoidRegisterTransaction(IRegisterTransaction oRegisterTransaction, int userKey)
    {
      Result res = Result.Success;

      if (null != oRegisterTransaction)
      {
        if (oRegisterTransaction.IsVoided == false)
        {
          IAccessUser oUser = (IAccessUser)NewComponent("Welririx.Core.AccessControl.AccessUser", this.CurrentUser);
          if (null != oUser)
          {
            //Get the user information;
            oUser.UserKey = userKey;
            res = oUser.LoadByKey();
            if ((res.IsSuccess == true) && (res.IsNoDataFound == false))
            {
              res += oRegisterTransaction.VoidTransaction(oUser, oRegisterTransaction.VoidReason);
            }
          }


        }
      }

      return res;
    }

    /// <summary>
    /// Switches back to the main page and closes the modal, naming RefreshGridAfterVoid as the
    /// method to call afterwards.
    /// </summary>
    public Result OnVoidClose()
    {
      Result res = Result.Success;
      CurrentPage = "CashDrawerCountOut.aspx";
      res = base.CloseModalView("RefreshGridAfterVoid", null);
      return res;
    }

    /// <summary>
    /// Reloads the pending transactions so voided rows drop out of the grid.
    /// </summary>
    public Result RefreshGridAfterVoid(params object[] args)
    {
      Result res = Result.Success;
      res += LoadPendingTransactions();
      return res;
    }

    /// <summary>
    /// The message text doubles as the resource key. sLocMessage starts as that key and is replaced
    /// by the localized text, and the box opens only if the lookup succeeds.
    /// </summary>
    private Result DisplayMessage(string sMessage)
    {
      Result res = Result.Success;

      string sLocMessage = sMessage;
      res += LoadLocalString(ref sLocMessage, sMessage);

      if (res.IsSuccess == true)
      {
        res += base.OpenMessageBox(sLocMessage);
      }

      return res;
    }


	  /// <summary>
	  /// Sums the count-out drawer transactions recorded for one register transaction and reports
	  /// that total as change returned to the customer.
	  /// </summary>
	  private Result CheckForChange(int iRegTran)
    {
      Result res = Result.Success;
      decimal decCheckForChange = 0;
      IDrawerTransactionCollection oPendingChangeTrans = (IDrawerTransactionCollection)ServerApplication.NewComponent("Welririx.Cashiering.DrawerTransactionCollection", null, CurrentUser);
      if (oPendingChangeTrans != null)
      {
        DBOperativeCollection dboColl = new DBOperativeCollection();
        // The type code is the first letter of the enum member's name, so CountOut gives "C".
        string sDrawerTransactionType = Convert.ToString(CashDrawerTranType.CountOut);
        string sCountOut = sDrawerTransactionType.Substring(0, 1);

        // Filters are added only for a positive transaction number. For zero or a negative number
        // the collection loads with empty criteria.
        if (iRegTran > 0) 
        {
          dboColl.Add(new IDOperativeByCommonID("Cashiering", "DrawerTransaction.RegisterTransaction.RegisterTransactionNumber", ComparisonOperator.EqualTo, iRegTran));
          dboColl.Add(new IDOperativeByCommonID("Cashiering", "DrawerTransaction.TransactionType", ComparisonOperator.EqualTo, sCountOut));
        }

			  res += oPendingChangeTrans.Load(dboColl);
        // The message box is shown only when some rows were found.
        if (res.IsSuccess && !res.IsNoDataFound)
        {
				  foreach (IDrawerTransaction oTrans in oPendingChangeTrans)
				  {
            decCheckForChange = decCheckForChange + oTrans.TransactionAmount;
          }

          res = base.OpenMessageBox("A cash amount of $" + decCheckForChange + " was returned to the customer as change from this payment. A charge is needed if the change has not been recovered from the customer.", CmdShowMessageBox.MessageBoxType.Critical, null, CmdShowMessageBox.MessageBoxButton.OK);
          
        }
        
      }
      return res;
    }

    public Result OnCloseClicked()
    {
      Result res = Result.Success;

      if (res.IsSuccess)
      {
          res += ReturnToHomePage();
      }

      return res;
    }

    /// <summary>
    /// Copies each tender's current balance into the drawer transaction's totals and passes it to
    /// CashDrawer.Adjust. The drawer is then reloaded so the refreshed summary shows the new
    /// balances.
    /// </summary>
    public Result OnAddAdjustments()
    {
      Result res = Result.Success;

      DrawerTransaction.CashTotal = CashDrawer.Balances.Cash.Balance;
      DrawerTransaction.CheckTotal = CashDrawer.Balances.Check.Balance;
      DrawerTransaction.CreditTotal = CashDrawer.Balances.Credit.Balance;
      DrawerTransaction.DebitTotal = CashDrawer.Balances.Debit.Balance;
      DrawerTransaction.MiscTotal = CashDrawer.Balances.Misc.Balance;
      DrawerTransaction.EscrowTotal = CashDrawer.Balances.Escrow.Balance;

      if (null != CashDrawer)
      {
        //This adjusts the balance(s) to match the counted out balance(s).
        res += CashDrawer.Adjust(DrawerTransaction);

        if (res.IsSuccess == true)
        {
          res += CashDrawer.LoadByKey();
        }

        if (res.IsSuccess == true)
        {
          res += RefreshSummaryView();
        }
      }

      return res;
    }

    /// <summary>
    /// Opens the cash counter with the drawer and routes its result to OnCounterPopupClosed.
    /// </summary>
    public Result OnCashCounterPopup()
    {
      Result res = Result.Success;

      res = base.CallChildApplet("Welririx.Cashiering.CashCounterPopupApplet", new EventDelegate(OnCounterPopupClosed), CashDrawer);

      return res;
    }

    /// <summary>
    /// drawer[0] is expected to be the counted cash as a decimal. It replaces CashOutAmount before
    /// the tender total is recomputed. No arguments leaves everything unchanged.
    /// </summary>
    public Result OnCounterPopupClosed(params object[] drawer)
    {
      Result res = Result.Success;
      if(drawer.Length > 0)
      {
        CashDrawer.CashOutAmount = (decimal) drawer[0];
        res = this.AddToTenderAmount();
      }
      return res;
    }

    /// <summary>
    /// val[0] is the chosen register key. The first column of the first row among that register's
    /// open drawers becomes the drawer key, and the page is then loaded. With no open drawer, the
    /// controls are disabled and a warning is shown.
    /// </summary>
    public Result OnRegisterSearchClosed(params object[] val)
    {
      Result res = Result.Success;

      DataSet count = null;
      if (val.Length > 0)
      {
        res = CashDrawer.GetDrawersByRegisterKey(base.CurrentUser.GetProvider(), (int)val[0], CashDrawerStatus.Open, ref count);

        if (res.IsSuccess && count != null)
        {
          if (count.Tables[0].Rows.Count > 0)
          {
            CashDrawer.CashDrawerKey = base.CurrentUser.GetProvider().GetInt(count.Tables[0].Rows[0][0]);
            res += CashDrawer.LoadByKey();

            res += LoadPageNow();
          }
          else
          {
            res += DisableControls();
            res += base.OpenMessageBox("No active cash drawers exist for the selected register", CmdShowMessageBox.MessageBoxType.Warning);
          }
        }
      }

      return res;
    }


    #endregion

    #region Private Methods

    /// <summary>
    /// Sends a command that sets the disabled state of the save button inside the "nvbCountOut"
    /// bar.
    /// </summary>
    private void DisableSaveButton(bool Disable)
    {
      Page.AddCommand(new CmdSetInternalButtonDisabled("nvbCountOut", "btnSave", Disable));
    }


    /// <summary>
    /// Disables the count-in fields, the count-out entry fields, every summary box and the adjust
    /// button. Any failure is kept in the combined result.
    /// </summary>
    private Result DisableControls()
    {
      Result res = Result.Success;

      res = base.SetControlAttribute("ebCountInDate", "Enabled", false);
      res += base.SetControlAttribute("ebCountInBy", "Enabled", false);
      res += base.SetControlAttribute("ebStartAmount", "Enabled", false);

      res += base.SetControlAttribute("ebCountOutDate", "Enabled", false);
      res += base.SetControlAttribute("ebCountOutBy", "Enabled", false);
      res += base.SetControlAttribute("ebCreditCardCount", "Enabled", false);
      res += base.SetControlAttribute("ebDebitCardCount", "Enabled", false);
      res += base.SetControlAttribute("ebCheckCount", "Enabled", false);
      res += base.SetControlAttribute("ebMiscCount", "Enabled", false);
      res += base.SetControlAttribute("ebEscrowCount", "Enabled", false);
      res += base.SetControlAttribute("ebCashAmount", "Enabled", false);
      res += base.SetControlAttribute("ebCreditAmount", "Enabled", false);
      res += base.SetControlAttribute("ebDebitCardAmount", "Enabled", false);
      res += base.SetControlAttribute("ebCheckAmount", "Enabled", false);
      res += base.SetControlAttribute("ebMiscAmount", "Enabled", false);
      res += base.SetControlAttribute("ebEscrowAmount", "Enabled", false);
      res += base.SetControlAttribute("ebCashDeposits", "Enabled", false);
      res += base.SetControlAttribute("ebCreditDeposits", "Enabled", false);
      res += base.SetControlAttribute("ebDebitDeposits", "Enabled", false);
      res += base.SetControlAttribute("ebCheckDeposits", "Enabled", false);
      res += base.SetControlAttribute("ebMiscDeposits", "Enabled", false);
      res += base.SetControlAttribute("ebEscrowDeposits", "Enabled", false);
      res += base.SetControlAttribute("ebCashAdj", "Enabled", false);
      res += base.SetControlAttribute("ebCreditAdj", "Enabled", false);
      res += base.SetControlAttribute("ebDebitAdj", "Enabled", false);
      res += base.SetControlAttribute("ebCheckAdj", "Enabled", false);
      res += base.SetControlAttribute("ebMiscAdj", "Enabled", false);
      res += base.SetControlAttribute("ebEscrowAdj", "Enabled", false);
      res += base.SetControlAttribute("ebCashTotal", "Enabled", false);
      res += base.SetControlAttribute("ebCreditTotal", "Enabled", false);
      res += base.SetControlAttribute("ebDebitTotal", "Enabled", false);
      res += base.SetControlAttribute("ebCheckTotal", "Enabled", false);
      res += base.SetControlAttribute("ebMiscTotal", "Enabled", false);
      res += base.SetControlAttribute("ebEscrowTotal", "Enabled", false);
      res += base.SetControlAttribute("ebCashOver", "Enabled", false);
      res += base.SetControlAttribute("ebCreditOver", "Enabled", false);
      res += base.SetControlAttribute("ebDebitOver", "Enabled", false);
      res += base.SetControlAttribute("ebCheckOver", "Enabled", false);
      res += base.SetControlAttribute("ebMiscOver", "Enabled", false);
      res += base.SetControlAttribute("ebEscrowOver", "Enabled", false);
      res += base.SetControlAttribute("ebCashShort", "Enabled", false);
      res += base.SetControlAttribute("ebCreditShort", "Enabled", false);
      res += base.SetControlAttribute("ebDebitShort", "Enabled", false);
      res += base.SetControlAttribute("ebCheckShort", "Enabled", false);
      res += base.SetControlAttribute("ebMiscShort", "Enabled", false);
      res += base.SetControlAttribute("ebEscrowShort", "Enabled", false);
      
      res += base.SetControlAttribute("btnAdjust", "Enabled", false);
      
      return res;
    }

    /// <summary>
    /// Refreshes deposits, adjustments, totals and over/short in that order, and stops at the first
    /// step that fails.
    /// </summary>
    private Result RefreshSummaryView()
    {
      Result res = Result.Success;
      res += SetDepositAmounts();

      if (res.IsSuccess) 
      { 
        res += SetAdjustmentAmounts();
      }

      if (res.IsSuccess)
      {
        res += SetTotalAmounts();
      }

      if (res.IsSuccess)
      {
        res += SetShortOverAmounts();
      }

      return res;
    }

    /// <summary>
    /// Writes each tender's deposit total into its box, one tender after another. Each write runs
    /// only while all earlier writes succeeded.
    /// </summary>
    private Result SetDepositAmounts()
    {
      Result res = Result.Success;

      res += SetControlValueContaining("ebCashDeposits", CashDrawer.Balances.Cash.Deposits.Total.ToString());
      
      if (res.IsSuccess)
      { 
        res += SetControlValueContaining("ebCreditDeposits", CashDrawer.Balances.Credit.Deposits.Total.ToString());
      }
      
      if (res.IsSuccess)
      { 
        res += SetControlValueContaining("ebDebitDeposits", CashDrawer.Balances.Debit.Deposits.Total.ToString());
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebCheckDeposits", CashDrawer.Balances.Check.Deposits.Total.ToString());
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebMiscDeposits", CashDrawer.Balances.Misc.Deposits.Total.ToString());      
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebEscrowDeposits", CashDrawer.Balances.Escrow.Deposits.Total.ToString());      
      }

      return res;
    }

    /// <summary>
    /// Writes each tender's adjustment total in the same guarded sequence as the deposits.
    /// </summary>
    private Result SetAdjustmentAmounts()
    {
      Result res = Result.Success;
      res += SetControlValueContaining("ebCashAdj", CashDrawer.Balances.Cash.Adjustments.Total.ToString());
      
      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebCreditAdj", CashDrawer.Balances.Credit.Adjustments.Total.ToString());
      }
      
      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebDebitAdj", CashDrawer.Balances.Debit.Adjustments.Total.ToString());
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebCheckAdj", CashDrawer.Balances.Check.Adjustments.Total.ToString());
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebMiscAdj", CashDrawer.Balances.Misc.Adjustments.Total.ToString());
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebEscrowAdj", CashDrawer.Balances.Escrow.Adjustments.Total.ToString());      
      }

      return res;
    }

    /// <summary>
    /// Writes each tender's total in the same guarded sequence.
    /// </summary>
    private Result SetTotalAmounts()
    {
      Result res = Result.Success;

      res += SetControlValueContaining("ebCashTotal", CashDrawer.Balances.Cash.Total.ToString());
      
      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebCreditTotal", CashDrawer.Balances.Credit.Total.ToString());
      }
      
      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebDebitTotal", CashDrawer.Balances.Debit.Total.ToString());
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebCheckTotal", CashDrawer.Balances.Check.Total.ToString());
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebMiscTotal", CashDrawer.Balances.Misc.Total.ToString());
      }

      if (res.IsSuccess)
      {
        res += SetControlValueContaining("ebEscrowTotal", CashDrawer.Balances.Escrow.Total.ToString());      
      }

      return res;
    }

    /// <summary>
    /// balance is counted minus expected. For example, -5 writes "0" as over and "-5" as short,
    /// while 3 writes "3" as over and "0" as short. Any nonzero balance sets showAdjustmentButton.
    /// Zero leaves it unchanged, so once one tender sets it, it stays set.
    /// </summary>
    private Result SetOverShortValue(string shortageControlId, string overageControlId, decimal balance, ref bool showAdjustmentButton)
    {
      Result res = Result.Success;
      showAdjustmentButton = balance != 0 ? true : showAdjustmentButton;
      res += balance > 0 ? base.SetControlValueContaining(overageControlId, balance.ToString()) : base.SetControlValueContaining(overageControlId, "0");

      if (res.IsSuccess)
      {
         res += balance < 0 ? base.SetControlValueContaining(shortageControlId, balance.ToString()) : base.SetControlValueContaining(shortageControlId, "0");      
      }
      return res;
    }

    private Result SetShortOverAmounts()
    {
      Result res = Result.Success;

      bool showAdjustmentButton = false;

      // Each tender's difference is its counted amount on the drawer minus the drawer's computed
      // balance for that tender.
      res += SetOverShortValue("ebCashShort", "ebCashOver", (CashDrawer.CashOutAmount - CashDrawer.Balances.Cash.Balance), ref showAdjustmentButton);

      if (res.IsSuccess)
      {
        res += SetOverShortValue("ebCheckShort", "ebCheckOver", (CashDrawer.CheckAmount - CashDrawer.Balances.Check.Balance), ref showAdjustmentButton);
      }

      if (res.IsSuccess)
      {
        res += SetOverShortValue("ebCreditShort", "ebCreditOver", (CashDrawer.CreditCardAmount - CashDrawer.Balances.Credit.Balance), ref showAdjustmentButton);
      }

      if (res.IsSuccess)
      {
        res += SetOverShortValue("ebDebitShort", "ebDebitOver", (CashDrawer.DebitCardAmount - CashDrawer.Balances.Debit.Balance), ref showAdjustmentButton);
      }

      if (res.IsSuccess)
      {
        res += SetOverShortValue("ebMiscShort", "ebMiscOver", (CashDrawer.MiscellaneousAmount - CashDrawer.Balances.Misc.Balance), ref showAdjustmentButton);
      }

      if (res.IsSuccess)
      {
        res += SetOverShortValue("ebEscrowShort", "ebEscrowOver", (CashDrawer.EscrowAmount - CashDrawer.Balances.Escrow.Balance), ref showAdjustmentButton);
      }

      // The adjust-to-total template is shown only to supervisors, and only when some tender is
      // over or short. Its id uses the Decorator prefix that InitialLoad(id) derived, so an empty
      // prefix targets the bare id.
      if ((showAdjustmentButton) && CurrentUser.UserInfo.Employee.IsSupervisor)
      {
        res += Page.AddCommand(new CmdSetTextTemplateVisibility(Decorator + IDC_TT_ADJUSTTOTOTAL, true));
      }
      else
      {
        res += Page.AddCommand(new CmdSetTextTemplateVisibility(Decorator + IDC_TT_ADJUSTTOTOTAL, false));
      }


      return res;
    }

    
    /// <summary>
    /// Hides the deposit, adjustment, total, over and short boxes with their labels, and the
    /// adjust-to-total template.
    /// </summary>
    private Result DisableEditBoxes()
    {
      Result res = Result.Success;

      res = base.SetControlAttribute("ebCashDeposits", "Visible", false);
      res += base.SetControlAttribute("ebCreditDeposits", "Visible", false);
      res += base.SetControlAttribute("ebDebitDeposits", "Visible", false);
      res += base.SetControlAttribute("ebCheckDeposits", "Visible", false);
      res += base.SetControlAttribute("ebMiscDeposits", "Visible", false);
      res += base.SetControlAttribute("ebEscrowDeposits", "Visible", false);
      res += base.SetControlAttribute("lblDeposits", "Visible", false);

      res += base.SetControlAttribute("ebCashAdj", "Visible", false);
      res += base.SetControlAttribute("ebCreditAdj", "Visible", false);
      res += base.SetControlAttribute("ebDebitAdj", "Visible", false);
      res += base.SetControlAttribute("ebCheckAdj", "Visible", false);
      res += base.SetControlAttribute("ebMiscAdj", "Visible", false);
      res += base.SetControlAttribute("ebEscrowAdj", "Visible", false);
      res += base.SetControlAttribute("lblAdj", "Visible", false);

      res += base.SetControlAttribute("ebCashTotal", "Visible", false);
      res += base.SetControlAttribute("ebCreditTotal", "Visible", false);
      res += base.SetControlAttribute("ebDebitTotal", "Visible", false);
      res += base.SetControlAttribute("ebCheckTotal", "Visible", false);
      res += base.SetControlAttribute("ebMiscTotal", "Visible", false);
      res += base.SetControlAttribute("ebEscrowTotal", "Visible", false);
      res += base.SetControlAttribute("lblTotal", "Visible", false);

      res += base.SetControlAttribute("ebCashOver", "Visible", false);
      res += base.SetControlAttribute("ebCreditOver", "Visible", false);
      res += base.SetControlAttribute("ebDebitOver", "Visible", false);
      res += base.SetControlAttribute("ebCheckOver", "Visible", false);
      res += base.SetControlAttribute("ebMiscOver", "Visible", false);
      res += base.SetControlAttribute("ebEscrowOver", "Visible", false);
      res += base.SetControlAttribute("lblOver", "Visible", false);

      res += base.SetControlAttribute("ebCashShort", "Visible", false);
      res += base.SetControlAttribute("ebCreditShort", "Visible", false);
      res += base.SetControlAttribute("ebDebitShort", "Visible", false);
      res += base.SetControlAttribute("ebCheckShort", "Visible", false);
      res += base.SetControlAttribute("ebMiscShort", "Visible", false);
      res += base.SetControlAttribute("ebEscrowShort", "Visible", false);
      res += base.SetControlAttribute("lblShort", "Visible", false);

      res += base.SetControlAttribute(IDC_TT_ADJUSTTOTOTAL, "Visible", false);

      return res;
    }

    /// <summary>
    /// A passed key opens the page in a 675x576 window. Otherwise the page is shown in the current
    /// view.
    /// </summary>
    private Result LoadPageNow()
    {
      Result res = Result.Success;
      
      if ((bool)GetStateValue(m_sHasKeyBeenPassed) == true)
      {
        res += base.OpenWindow(PageUrl, 675, 576);
      }
      else
      {
        res += base.SetViewPage(PageUrl);
      }

      return res;
    }
    #endregion
  }
}
