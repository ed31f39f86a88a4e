/*
 * Edits one cash drawer record in a popup window with Drawer Info, Drawer Transactions and Count
 * tabs. SetDefaultValues registers the drawer, the cashiering setup collection and a drawer
 * transaction in CompList under fixed IDs, and the handlers below look them up by those IDs.
 * InitView(key) loads the drawer by key before opening the page. InitialLoad then fills the tabs,
 * captures the client ID prefixes of decorated controls into state, hides the batch button when
 * there is no Billing license, and sets required fields from the first cashiering setup. Popup and
 * search callbacks write results back into the drawer. AddToTenderAmount and SetShortOverAmounts
 * recompute the tender total and the over/short figures for each tender. CleanUpStateSettings
 * removes every state key the applet writes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.HelperClasses;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.UserInterface;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Cashiering
{
    /// <summary>
    /// CashDrawerModifyViewerApplet.
    /// </summary>
    public class CashDrawerModifyViewerApplet : Welririx.UI.Web.InfoViewerApplet
    {
        /// <summary>
        /// State key for the client ID prefix found on the info tab's ebDrawerType control; the
        /// DecoratorID property reads and writes it, and CleanUpStateSettings clears it.
        /// </summary>
        private string m_sDecorator = "DecoratorID";
        /// <summary>
        /// State key for the client ID prefix found on the count tab's ebCountInDate control;
        /// InitialLoad puts it in front of ebUtilBatchNum and ebBatchGroup to reach the decorated
        /// versions of those controls.
        /// </summary>
        private string m_sTransactionDecoratorID = "TransactionDecoratorID";
        /// <summary>
        /// CompList ID of the drawer component added in SetDefaultValues and fetched by nearly
        /// every handler; it is also cleared as a state key on cleanup.
        /// </summary>
        private const string m_sCashDrawer = "CashDrawer";
        /// <summary>
        /// Used both as the CompList ID of the setup collection and as the state key under which
        /// InitialLoad saves that collection's first entry.
        /// </summary>
        private const string m_sCashieringSetup = "CashieringSetupCollection";
        /// <summary>
        /// CompList ID of the drawer transaction component whose per-tender totals
        /// SetShortOverAmounts compares with the counted amounts.
        /// </summary>
        private const string m_sDrawerTransaction = "DrawerTransaction";

        //Payment transaction  types
        private const string m_sAdjustment = "A";
        /// <summary>
        /// Single-letter transaction type codes; each letter is unique only inside its own group of
        /// constants.
        /// </summary>
        private const string m_sChange = "C";
        private const string m_sDeposit = "D";
        private const string m_sPayment = "P";
        private const string m_sRefund = "R";
        private const string m_sVoid = "V";
        /// <summary>
        /// Tender codes start here and reuse the letters R, C and D from the type codes above, so a
        /// letter can only be read correctly together with the kind of value it belongs to.
        /// </summary>
        private const string m_sCredit = "R";
        private const string m_sCash = "C";
        private const string m_sCheck = "K";
        private const string m_sDebit = "D";
        private const string m_sEscrow = "E";
        private const string m_sMisc = "M";

        /// <summary>
        /// Resource key of the localized message that SwapPaymentBatch shows, formatted with the
        /// new utility batch number.
        /// </summary>
        private const string m_batchCreated = "BatchCreated";

        /// <summary>
        /// Relative paths of the tab user controls; each is appended to PagePath before a tab page
        /// loads it.
        /// </summary>
        private const string m_PAGE_Info = "/CashDrawerTabInfo.ascx";
        private const string m_PAGE_Transactions = "/CashDrawerTabTransactions.ascx";
        private const string m_PAGE_Count = "/CashDrawerTabCount.ascx";

        // <summary>
        // Url for the CashDrawerModifyViewer web page.
        // </summary>
        protected override string PageUrl { get { return PagePath + "/CashDrawerModifyViewer.aspx"; } }

        /// <summary>
        /// If user has utility license we need to have the decorated name.
        /// This way we can use the name to access the correct tab control.
        /// </summary>
        protected string DecoratorID
        {
            // Returns an empty string instead of null when no prefix has been saved, so callers
            // can put it straight in front of a control name and get the bare name.
            get
            {
                if (GetStateValue(m_sDecorator) != null)
                {
                    return (string)GetStateValue(m_sDecorator);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // Set by InitialLoad from the part of ebDrawerType's ClientID that comes before
                // the control name.
                SaveStateValue(m_sDecorator, value);
            }
        }

        /// <summary>
        /// Utility tabs are loaded.  this way grid controls on transaction tab can be accessed.
        /// </summary>
        protected string TransactionDecoratorID
        {
            // Follows the same pattern; it stays empty until Rule_swpCount stores a prefix, and
            // until then the names built from it are the undecorated ones.
            get
            {
                if (GetStateValue(m_sTransactionDecoratorID) != null)
                {
                    return (string)GetStateValue(m_sTransactionDecoratorID);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                SaveStateValue(m_sTransactionDecoratorID, value);
            }
        }

        #region Constructors

        // <summary>
        // CashDrawerModifyViewerApplet Constructor.
        // </summary>
        public CashDrawerModifyViewerApplet() : base() { }
        #endregion

        // <summary>
        // Initializes the CashDrawerModifyViewer view.  When a key value is not given.
        // </summary>
        public override Result InitView()
        {
            Result res = Result.Success;
            // Opens the viewer page in an 800 by 636 window; the keyed overload calls this after
            // loading, so the drawer is already in CompList when the page builds.
            res = OpenWindow(PageUrl, 800, 636);
            return res;
        }

         /// <summary>
         /// Initializes the CashDrawerModifyViewer view with a key.
         /// </summary>
         /// <param name="iCashDrawerNum">key of data</param>
         /// <returns>An <see cref="Result" value/></returns>
        public Result InitView(int iCashDrwrNo)
        {
            Result res = Result.Success; 
            // Sets up the info viewer with the key and the drawer's component ID, then fetches the
            // drawer from CompList, sets its key and loads it.
            InitInfoViewer(iCashDrwrNo,m_sCashDrawer);
            ICashDrawer cd = (ICashDrawer)CompList.GetByID(m_sCashDrawer);
            cd.CashDrawerKey = iCashDrwrNo;
            res = cd.LoadByKey();
            // The load result and the window result are combined with +=, so the window opens even
            // when the load does not succeed.
            res += InitView();
            return res;
        }

        public override Result InitView(object key)
        {
            // Generic entry point; the key is converted with Converter.CastToInt and passed to the
            // int overload.
            return InitView(Converter.CastToInt(key));
        }



        /// <summary>Loads the underlying BW Component with the files ID,
        /// if it exists in the database, and loads controls of Applet from 
        /// that component.
        /// </summary>
        #region InitialLoad()
        protected override Result InitialLoad()
        {
            Result res = Result.Success;

            //Get all applet fields from BW and fill them with this Components Attribute values
            if (VContext.Page is CashDrawerModifyViewer)
            {
                // Tab loading runs only when the host page is a CashDrawerModifyViewer; other
                // hosts skip to the license and setup steps below.
                CashDrawerModifyViewer thePage = VContext.Page as CashDrawerModifyViewer;

                Welririx.UI.Web.Controls.TabPane tp = (Welririx.UI.Web.Controls.TabPane)thePage.FindControl("tpCashDrawerInfo");
                foreach (Control ctrl in tp.Controls)
                {
                    // Each child of the tpCashDrawerInfo pane is taken as a TabPage and tagged
                    // with this applet's instance ID before its content is loaded.
                    Welririx.UI.Web.Controls.TabPage tpage = ctrl as Welririx.UI.Web.Controls.TabPage;
                    //By letting the tabpage itself handle the load, it is easier to customize
                    // tabs to different applets, as well as different components (if we wanted
                    // to)
                    tpage.AppletId = VContext.InstanceId;
                    // Only the info and transactions tabs are matched here by their Method name;
                    // the count tab's content is filled by Rule_swpCount.
                    switch (tpage.Method)
                    {
                        case "Rule_swpDrawerInfo":  
                            res=tpage.LoadContent(PagePath + m_PAGE_Info);
                            // With a Billing server license, the prefix of ebDrawerType is
                            // captured so decorated names can be rebuilt, and the utility batch
                            // fields are made visible.
                            if (CurrentUser.HasPurchasedServerLicense("Billing"))
                            {
                                //I need to get the component name so I can get the name of the tab (if license exists on server)
                                EditBox eb = (EditBox)FindControl("ebDrawerType");
                                if (eb != null)
                                {
                                    // The prefix is everything in ClientID before the control
                                    // name; for example a ClientID of "util_ebDrawerType" gives i
                                    // = 5 and the prefix "util_". A match at position 0 means
                                    // there is no prefix, so nothing is stored.
                                    int i = eb.ClientID.IndexOf("ebDrawerType");
                                    if (i > 0)
                                    {
                                        string sDecoratorID = eb.ClientID.Substring(0, i);
                                        this.DecoratorID = sDecoratorID;
                                    }
                                }  

                                // Uses TransactionDecoratorID, the prefix captured on the count
                                // tab, so the decorated batch controls are targeted; when it is
                                // empty the bare names are used.
                                res= SetControlAttribute(this.TransactionDecoratorID + "ebUtilBatchNum","Visible", true);
                                res= SetControlAttribute(this.TransactionDecoratorID + "ebBatchGroup", "Visible", true);
                            }
                            break;
                            
                        case "Rule_swpTransactions":
                            res=tpage.LoadContent(PagePath + m_PAGE_Transactions);
                            break;
                    }
                }
            }

            if (!CurrentUser.HasPurchasedServerLicense("Billing"))
            {
                // if no billing license, do not show set up a utility payment batch
                Welririx.UI.Web.Controls.Button btnActionCtrl = (Welririx.UI.Web.Controls.Button)((CashDrawerModifyViewer)VContext.Page).FindControl("btnAction");
                // The page is cast to CashDrawerModifyViewer here without the type check used
                // above, so this path needs that page type whenever the license is missing.
                btnActionCtrl.Visible = false;
            }

            // Setup loading and the base load run only when the current view page is
            // CashDrawerModifyViewer.aspx.
            if (Page.ViewPage.IndexOf("CashDrawerModifyViewer.aspx") != -1)
            {
                // load the associated cashiering setup collection
                // load the cashiering setup collection/entity;
                Welririx.Cashiering.ICashieringSetupCollection setups = (Welririx.Cashiering.ICashieringSetupCollection)CompList.GetByID(m_sCashieringSetup);
                res = setups.Load();
                // When setups exist, the first entry is saved in state and its CashDrawerStyle
                // decides which fields are required; on NoDataFound the required flags are left as
                // they are.
                if (res != Welririx.Core.Result.NoDataFound)
                {
                    // save the component for future calls
                    SaveStateValue(m_sCashieringSetup, setups[0]);
                    // we have to set the required fields again because it won't be called in the base method
                    res = SetRequiredFields(((ICashieringSetup)setups[0]).CashDrawerStyle);
                }

                // The base load runs after the required flags are set, and its result is added to
                // res.
                res += base.InitialLoad(); 
            }

            return res;
        }
        #endregion

        protected Result ReloadTab()
        {
            Result res = Result.Success;
            // Reads the selected tab's caption from the tab pane's value and calls the matching
            // OnSelectTab handler; an unknown caption returns Success without doing anything.
            string tabName = Convert.ToString(GetControlValueContaining("tpCashDrawerInfo"));
                
            if(tabName=="Drawer Info")
            {
                // The info and transactions handlers only return Success; the Count tab is the
                // only one that reloads data here.
                res += OnSelectTab_DrawerInfo();
            }
            else if (tabName == "Count")
            {
                res += OnSelectTab_Count();
            }
            else if (tabName == "Drawer Transactions")
            {
                res += OnSelectTab_Transactions();
            }

            return res;
                
        }

        #region SetDefaultValues
        /// <summary>Creates a new Underlying BW Component and sets various
        /// default values based on current User context and adds it to
        /// the CompList
        /// </summary>
        protected override Welririx.Core.Result SetDefaultValues()
        {
            // The three components are registered only if the base defaults succeed; otherwise the
            // failing result is returned and CompList gets none of them.
            Welririx.Core.Result result = base.SetDefaultValues();

            //Add underlying component to CompList, with a tag - FormattedComponentName
            if (result.IsSuccess)
            {
                // The drawer is created as a typed component, while the setup collection and the
                // drawer transaction are added by type name; all three are later fetched by these
                // IDs.
                base.CompList.Add(
                    base.NewComponent<ICashDrawer>(),
                    m_sCashDrawer);
                
                // add the cashiering setup object so that we can find it later
                base.CompList.Add("Welririx.Cashiering.CashieringSetupCollection", m_sCashieringSetup);

                // add the drawer transaction object so that we have the totals
                base.CompList.Add("Welririx.Cashiering.DrawerTransaction", m_sDrawerTransaction);
            }

            return result;
        }

        #endregion


        #region CleanupStateSettings
        protected override void CleanUpStateSettings()
        {
            // Base cleanup runs first, then every state key this applet writes is removed, so the
            // next open starts with no saved setup and no decorator prefixes.
            base.CleanUpStateSettings ();

            this.ClearStateValue(m_sCashDrawer);
            this.ClearStateValue(m_sCashieringSetup);
            this.ClearStateValue(m_sDrawerTransaction);
            this.ClearStateValue(m_sDecorator);
            this.ClearStateValue(m_sTransactionDecoratorID);
        }
        #endregion

        #region OnUpdateClicked

        /// <summary>
        /// Event: CashDrawerModifyViewer - btnUpdate.Clicked
        /// <para>Handled by: CashDrawerModifyViewerApplet.OnUpdateClicked()</para>
        /// <para>Returns result of the Update operation on the CashDrawer object.</para>
        /// </summary>
        public Result OnUpdateClicked()
        {
            Result result = Result.Success;

            // When page validation fails nothing is saved, and Success is still returned.
            if (ValidatePageControls())
            {
                ICashDrawer drawer = (ICashDrawer)CompList.GetByID(m_sCashDrawer);

                // A register with an empty RegisterID counts as no register, so the link is
                // cleared before the update instead of saving a blank register.
                if (drawer.CashRegister != null && drawer.CashRegister.RegisterID == "")
                {
                    drawer.CashRegister = null;
                }

                result += drawer.Update();

                if (result.IsSuccess)
                {
                    // The success command is queued only after a successful update, and it
                    // replaces the accumulated result.
                    result = Page.AddCommand(new CmdUpdateRecordSuccess());
                }
            }

            return result;
        }
        #endregion

        #region InfoNext/PreviousButtonClicked

        /// <summary>
        /// Event: Button.Clicked
        /// <para>Handled by: CashDrawerModifyViewerApplet.InfoNextButtonClicked()</para>
        /// <para></para>
        /// </summary>
        public override Result InfoNextButtonClicked ( object objKey , bool windowClosed )
        {
            // After moving to the next record, the selected tab is reloaded and the drawer
            // transaction grid is refreshed, if its state is among the control values, so they
            // show the new drawer.
            Result result = base.InfoNextButtonClicked ( objKey , windowClosed );
            if ( result.IsSuccess )
            {
                result += ReloadTab ();
                GridState gs = FindGridState("grdDrawerTrans");
                if ( gs != null )
                {
                    result += gs.Refresh ( true );
                }
            }

            return result;
        }

        /// <summary>
        /// Event: Button.Clicked
        /// <para>Handled by: CashDrawerModifyViewerApplet.InfoPreviousButtonClicked()</para>
        /// <para></para>
        /// </summary>
        public override Result InfoPreviousButtonClicked ( object objKey , bool windowClosed )
        {
            // Mirrors InfoNextButtonClicked for the previous record, reloading the selected tab
            // and the transaction grid only when navigation succeeded.
            Result result = base.InfoPreviousButtonClicked ( objKey , windowClosed );
            if ( result.IsSuccess )
            {
                result += ReloadTab();
                GridState gs = FindGridState("grdDrawerTrans");
                if ( gs != null )
                {
                    result += gs.Refresh ( true );
                }
            }

            return result;
        }

        #endregion

        #region OnCountInDateChanged

        /// <summary>
        /// Event: EditBox.TextChanged()
        /// <para>Handled by: CashDrawerModifyViewerApplet.OnCountInDateChanged()</para>
        /// <para></para>
        /// </summary>
        public Result OnCountInDateChanged()
        {
            Result result = Result.Success;

            // GetControlName finds the full control-value key that ends in ebCountInDate, which
            // may carry a decorator prefix, and GetByID resolves it to the control.
            object obj = GetByID(GetControlName("ebCountInDate"));

            if(obj is EditBox)
            {
                EditBox eb = (EditBox)obj;
                // Any non-empty count-in date sets the status box to Settled; clearing the date
                // does not change the status back.
                if(eb.Text != "")
                {
                    SetControlValue("ebDrawerStatus",CashDrawerStatus.Settled.ToString());
                }
            }
            return result;
        }
        #endregion

        #region OnRegisterIdClicked

        public Result OnRegisterIdClicked()
        {
            Result result = Result.Success;

            // Opens the register search applet; the selected key comes back through
            // RegisterSearchClosed.
            result = CallChildApplet("Welririx.Cashiering.RegisterSearchApplet",new EventDelegate(RegisterSearchClosed),null);

            return result;
        }

        public Result RegisterSearchClosed(params object[] key)
        {
            Result result = Result.Success;

            // An empty key array means the search closed without a selection, so the drawer is
            // left untouched.
            if (key.Length > 0)
            {
                ICashDrawer drawer = (ICashDrawer) CompList.GetByID("CashDrawer");

                if (drawer != null)
                {
                    // Loads the chosen register into the drawer's existing CashRegister object by
                    // setting its key and reloading it.
                    drawer.CashRegister.CashRegisterKey = Converter.CastToInt(key[0]);
                    result += drawer.CashRegister.LoadByKey();

                    ICashieringSetup setup = ServerApplication.NewComponent<ICashieringSetup>();
                    // Loads a setup by the fixed key 1000 to read the drawer style.
                    setup.CashieringSetupKey = 1000;
                    result += setup.Load();

                    // In Register style the drawer's default register group follows the group of
                    // the chosen register.
                    if (setup.CashDrawerStyle == CashDrawerStyle.Register)
                    {
                        drawer.DefaultRegisterGroup = drawer.CashRegister.RegisterGroupSetupKey;
                    }
                }
            }

            return result;
        }
        #endregion

        #region OnCashCounterPopup

        public Result OnCashCounterPopup()
        {
            Result result = Result.Success;

            ICashDrawer drawer = (ICashDrawer)CompList.GetByID("CashDrawer");

            if (drawer != null)
            {
                // The drawer itself is passed to the cash counter popup, and the counted total
                // comes back through OnCounterPopupClosed.
                result = CallChildApplet("Welririx.Cashiering.CashCounterPopupApplet", new EventDelegate(OnCounterPopupClosed), new object[] { drawer });
            }

            return result;
        }


        public Result OnCounterPopupClosed(params object[] drawer)
        {
            Result result = Result.Success;
             
            if (drawer.Length > 0)
            {
                ICashDrawer cd = (ICashDrawer)CompList.GetByID(m_sCashDrawer);
                if (cd != null)
                {
                    // The first returned value must be a boxed decimal; it becomes the counted
                    // cash-out amount, and then the tender totals are recomputed.
                    cd.CashOutAmount = (decimal)drawer[0];
                    result = AddToTenderAmount();
                }
            }
    
            return result;
        }

        public Result AddToTenderAmount()
        {
            Result result = Result.Success;
            decimal decTempAmt = 0;

            ICashDrawer drawer = (ICashDrawer)CompList.GetByID(m_sCashDrawer);

            if (drawer != null)
            {
                // The tender amount is the sum of the six tender amounts; for example cash 100,
                // check 50 and the rest 0 give 150.
                decTempAmt = drawer.CashOutAmount + drawer.CreditCardAmount + drawer.DebitCardAmount + drawer.CheckAmount + drawer.MiscellaneousAmount + drawer.EscrowAmount;

                // Save is enabled only for a positive total; a total of zero or less disables the
                // nvbCountOut save button.
                if (decTempAmt > 0)
                {
                    DisableSaveButton(false);
                }
                else
                {
                    DisableSaveButton(true);
                }

                result = SetControlValue("ebTenderAmount", decTempAmt.ToString());
            }

            if (result.IsSuccess)
            {
                // The over/short figures are recalculated after the tender box is set, or straight
                // away when no drawer is found.
                result = SetShortOverAmounts();
            }

            return result;
        }

        #endregion

        public Result Rule_swpDrawerInfo(object[] keys)
        {
            // Tab rule for the info tab; keys[0] must be a string naming the tab to fill from the
            // info user control.
            return FillTab( VContext.SourceID, (string)keys[0], PagePath + m_PAGE_Info);
        }

        public Result Rule_swpTransactions(object[] keys)
        {
            // Tab rule for the transactions tab, filled from the transactions user control in the
            // same way.
            return FillTab( VContext.SourceID, (string)keys[0], PagePath + m_PAGE_Transactions);
        }

        public Result Rule_swpCount(object[] keys)
        {
            Result res = Welririx.Core.Result.Success;
            // Fills the count tab, then takes the prefix of ebCountInDate's ClientID as
            // TransactionDecoratorID, which InitialLoad uses for the utility batch fields.
            res = FillTab( VContext.SourceID, (string)keys[0], PagePath + m_PAGE_Count);

            //look for the datebox to get the name of the tab (in case this is a utility decorated tab).
            EditBox eb = (EditBox)FindControl("ebCountInDate");
            if (eb != null)
            {
                // Takes the prefix the same way as the ebDrawerType block in InitialLoad; a match
                // at position 0 leaves the saved value as it is.
                int i = eb.ClientID.IndexOf("ebCountInDate");
                if (i > 0)
                {
                    string sDecoratorID = eb.ClientID.Substring(0, i);
                    this.TransactionDecoratorID = sDecoratorID;
                }
            }

            return res;
        }

        public Result SwapPaymentBatch()
        {
            Result res = Welririx.Core.Result.Success;

            ICashDrawer cd = (ICashDrawer)CompList.GetByID(m_sCashDrawer);
            // Swaps the drawer's existing batch group; only on success is a message shown with the
            // number of the drawer's UtilityPaymentBatch.
            res += cd.SwapExistingBatchGroup();

            if (res.IsSuccess)
            {
                res += OpenMessageBox(LoadLocalString(m_batchCreated, cd.UtilityPaymentBatch.Number), "");
            }

            return res;
        }

        public Result OnSelectTab_Count()
        {
            // The count tab reloads transaction counts and sums from the drawer's Balances each
            // time it is selected.
            return LoadDrawerCountsTab();
        }

        public Result OnSelectTab_Transactions()
        {
            return Result.Success;
        }

        private Result SetRequiredFields(CashDrawerStyle style)
        {
            Result res = Result.Success;
            // Employee style requires a cashier and not a register; Register style does the
            // reverse; any other style changes neither flag.
            if (style == CashDrawerStyle.Employee)
            {
                res = SetControlAttribute("ebCashier", "Required", true);
                res += SetControlAttribute("ebRegisterID", "Required", false);
            }
            else if (style == CashDrawerStyle.Register)
            {
                res = SetControlAttribute("ebRegisterID", "Required", true);
                res += SetControlAttribute("ebCashier", "Required", false);
            }

            return res;
        }

        /// <summary>
        /// Checks for the existence of an edit box on the screen.
        /// </summary>
        /// <param name="sEditBox">Edit box to check for.</param>
        /// <returns></returns>
        private bool EditBoxExists(string sEditBox)
        {
            bool rtnValue = false;
            // Looks for a control-value key containing "_" plus the name and returns true only if
            // a matching entry holds a DateTime; matches of any other type give false.
            string cntrl_name = "_" + sEditBox;
            System.Collections.IDictionaryEnumerator enumerator = VContext.ControlValues.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if (enumerator.Key.ToString() == cntrl_name || enumerator.Key.ToString().IndexOf(cntrl_name) != -1)
                {
                    if (enumerator.Value.GetType().FullName == "System.DateTime")
                    {
                        rtnValue = true;
                    }
                }
            }

            return rtnValue;
        }

        private string GetControlName(string sName)
        {
            // Returns the first control-value key that ends with the given name, which gives the
            // decorated full name; returns null when no key matches.
            string sReturnName = null ;   
            string sKeyName = "";  
            System.Collections.IDictionaryEnumerator enumerator = this.VContext.ControlValues.GetEnumerator();

            if(enumerator !=null)
            {
                while(enumerator.MoveNext())
                {
                    sKeyName = enumerator.Key.ToString();
                    if(sKeyName.EndsWith(sName))
                    {
                        sReturnName = sKeyName;
                        break;
                    }
                }
            }

            return sReturnName;

        }

        //Looks through all the fields on the screen and returns the GridState object.  If none exist
        //it returns null.

        private GridState FindGridState(string sGridID)
        {
            // Matches the exact ID or any key containing "_" plus the ID, and returns the first
            // such entry whose value is a GridState; null if none.
            string cntrl_name = "_" + sGridID;
            System.Collections.IDictionaryEnumerator enumerator = VContext.ControlValues.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if (enumerator.Key.ToString() == sGridID || enumerator.Key.ToString().IndexOf(cntrl_name) != -1)
                {
                    if (enumerator.Value.GetType().FullName == "Welririx.UI.Web.Controls.GridState")
                    {
                        return (GridState)enumerator.Value;
                    }
                }
            }

            return null;
        }
        #region LoadDrawerCountsTab

        private Result LoadDrawerCountsTab()
        {
            Result res = Result.Success;
            // Counts are written first; the sums are written only when every count write
            // succeeded.
            ICashDrawer drawer = (ICashDrawer)CompList.GetByID(m_sCashDrawer);

            // set the transaction counts
            res += SetTransactionCounts(drawer);

            // set the transaction sums
            if (res.IsSuccess)
            {
                res += SetTransactionSums(drawer);
            }

            return res;
        }

        private Result SetTransactionSums(ICashDrawer drawer)
        {
            Result res = Result.Success;

            // The cash sum leaves out the starting cash-in amount; for example a cash total of 300
            // with 100 cash in shows 200.
            res += SetControlValue(
                GetDecoratedName("ebCashAmountSum"),
                drawer.Balances.Cash.Total - drawer.CashInAmount);

            res += SetControlValue(
                GetDecoratedName("ebCreditAmountSum"),
                drawer.Balances.Credit.Total);

            res += SetControlValue(
                GetDecoratedName("ebDebitAmountSum"),
                drawer.Balances.Debit.Total);

            res += SetControlValue(
                GetDecoratedName("ebCheckAmountSum"),
                drawer.Balances.Check.Total);

            res += SetControlValue(
                GetDecoratedName("ebMiscAmountSum"),
                drawer.Balances.Misc.Total);

            res += SetControlValue(
                GetDecoratedName("ebEscrowAmountSum"),
                drawer.Balances.Escrow.Total);

            // The tender total, deposits, adjustments and net balance are taken directly from the
            // drawer's Balances.
            res += SetControlValue(
                GetDecoratedName("ebTenderAmountSum"),
                drawer.Balances.Total);

            res += SetControlValue(
                GetDecoratedName("ebDepositSum"),
                drawer.Balances.Deposits.Total);

            res += SetControlValue(
                GetDecoratedName("ebAdjustmentSum"),
                drawer.Balances.Adjustments.Total);

            res += SetControlValue(
                GetDecoratedName("ebDrawerNetSum"),
                drawer.Balances.Balance);

            return res;
        }
        #endregion

        #region OnSelectTab_DrawerInfo

        public Result OnSelectTab_DrawerInfo()
        {
            return Result.Success;
        }
        #endregion

        private Result SetTransactionCounts(ICashDrawer drawer)
        {
            Result res = Result.Success;

            // Each later count is written only while the earlier writes succeeded, so the first
            // failure stops the rest; GetDecoratedName supplies each box's full name.
            res += SetControlValue(
                GetDecoratedName("ebCreditCountSum"),
                drawer.Balances.Credit.Count);

            if (res.IsSuccess)
            {
                res += SetControlValue(
                    GetDecoratedName("ebDebitCountSum"),
                    drawer.Balances.Debit.Count);
            }

            if (res.IsSuccess)
            {
                res += SetControlValue(
                    GetDecoratedName("ebCheckCountSum"),
                    drawer.Balances.Check.Count);
            }

            if (res.IsSuccess)
            {
                res += SetControlValue(
                    GetDecoratedName("ebMiscCountSum"),
                    drawer.Balances.Misc.Count);
            }

            if (res.IsSuccess)
            {
                res += SetControlValue(
                    GetDecoratedName("ebEscrowCountSum"),
                    drawer.Balances.Escrow.Count);
            }

            return res;
        }

        private void DisableSaveButton(bool Disable)
        {
            // Queues a client command that sets the disabled state of btnSave inside the
            // nvbCountOut navigation bar.
            Page.AddCommand(new CmdSetInternalButtonDisabled("nvbCountOut", "btnSave", Disable));
        }

        private Result SetShortOverAmounts()
        {
            Result result = Result.Success;

            // Records whether any tender differs from its transaction total; it decides whether
            // txtAdjustToTotal is visible.
            bool bOverOrShorted = false;

            decimal decTempAmt = 0;

            IDrawerTransaction transaction = (IDrawerTransaction)CompList.GetByID(m_sDrawerTransaction);

            if (transaction != null)
            {
                ICashDrawer cd = (ICashDrawer)CompList.GetByID(m_sCashDrawer);
                if (cd != null)
                {
                    // Counted minus expected: a positive difference goes to the Over box, a
                    // negative one to the Short box with its minus sign kept, and zero sets both
                    // to 0; for example 95 counted against 100 writes -5 to ebCashShort and 0 to
                    // ebCashOver.
                    decTempAmt = cd.CashOutAmount - transaction.CashTotal;
                    if (decTempAmt > 0)
                    {
                        bOverOrShorted = true;
                        result = SetControlValue("ebCashOver", decTempAmt.ToString());
                        if (result.IsSuccess)
                        {
                            result = SetControlValue("ebCashShort", "0");
                        }
                    }
                    else if (decTempAmt < 0)
                    {
                        bOverOrShorted = true;
                        result = SetControlValue("ebCashShort", decTempAmt.ToString());
                        if (result.IsSuccess)
                        {
                            result = SetControlValue("ebCashOver", "0");
                        }
                    }
                    else
                    {
                        result = SetControlValue("ebCashOver", "0");
                        if (result.IsSuccess)
                        {
                            result = SetControlValue("ebCashShort", "0");
                        }
                    }


                    if (result.IsSuccess)
                    {
                        // The credit, debit, check, misc and escrow blocks repeat the cash
                        // pattern, and each runs only while the earlier writes succeeded.
                        decTempAmt = cd.CreditCardAmount - transaction.CreditTotal;
                        if (decTempAmt > 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebCreditOver", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebCreditShort", "0");
                            }
                        }
                        else if (decTempAmt < 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebCreditShort", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebCreditOver", "0");
                            }
                        }
                        else
                        {
                            result = SetControlValue("ebCreditOver", "0");
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebCreditShort", "0");
                            }
                        }
                    }


                    if (result.IsSuccess)
                    {
                        decTempAmt = cd.DebitCardAmount - transaction.DebitTotal;
                        if (decTempAmt > 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebDebitOver", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebDebitShort", "0");
                            }
                        }
                        else if (decTempAmt < 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebDebitShort", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebDebitOver", "0");
                            }
                        }
                        else
                        {
                            result = SetControlValue("ebDebitOver", "0");
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebDebitShort", "0");
                            }
                        }
                    }


                    if (result.IsSuccess)
                    {
                        decTempAmt = cd.CheckAmount - transaction.CheckTotal;
                        if (decTempAmt > 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebCheckOver", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebCheckShort", "0");
                            }
                        }
                        else if (decTempAmt < 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebCheckShort", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebCheckOver", "0");
                            }
                        }
                        else
                        {
                            result = SetControlValue("ebCheckOver", "0");
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebCheckShort", "0");
                            }
                        }
                    }


                    if (result.IsSuccess)
                    {
                        decTempAmt = cd.MiscellaneousAmount - transaction.MiscTotal;
                        if (decTempAmt > 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebMiscOver", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebMiscShort", "0");
                            }
                        }
                        else if (decTempAmt < 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebMiscShort", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebMiscOver", "0");
                            }
                        }
                        else
                        {
                            result = SetControlValue("ebMiscOver", "0");
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebMiscShort", "0");
                            }
                        }
                    }


                    if (result.IsSuccess)
                    {
                        decTempAmt = cd.EscrowAmount - transaction.EscrowTotal;
                        if (decTempAmt > 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebEscrowOver", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebEscrowShort", "0");
                            }
                        }
                        else if (decTempAmt < 0)
                        {
                            bOverOrShorted = true;
                            result = SetControlValue("ebEscrowShort", decTempAmt.ToString());
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebEscrowOver", "0");
                            }
                        }
                        else
                        {
                            result = SetControlValue("ebEscrowOver", "0");
                            if (result.IsSuccess)
                            {
                                result = SetControlValue("ebEscrowShort", "0");
                            }
                        }
                    }
                }

                // Any nonzero difference shows txtAdjustToTotal; this step runs whenever the
                // transaction component exists, even when no drawer was found.
                if (bOverOrShorted)
                {
                    result = SetControlAttribute("txtAdjustToTotal", "Visible", true);
                }
                else
                {
                    result = SetControlAttribute("txtAdjustToTotal", "Visible", false);
                }
            }

            return result;
        }



        /// <summary>
        /// Open the Register Groups Search from within the Search and Replace
        /// </summary>
        /// <returns>result of action</returns>
        public Result OnRegisterGroupClicked()
        {
            Result result = Result.Success;

            // Opens the register group search; the selected key comes back through
            // OnRegisterGroupClosed.
            result = CallChildApplet("Welririx.Cashiering.RegisterGroupSearchApplet", new EventDelegate(OnRegisterGroupClosed), null);

            return result;
        }

        /// <summary>
        /// Event that will be called when the RegisterGroup Search is completed
        /// </summary>
        /// <param name="keys">array of data passed back from search (Register Group Record)</param>
        /// <returns>result of action</returns>
        public Result OnRegisterGroupClosed(params object[] key)
        {
            Result result = Result.Success;

            if (key.Length > 0)
            {
                // Loads the chosen register group by key and shows its name in ebRegisterGroup;
                // NoDataFound leaves the box unchanged.
                IRegisterGroupSetup setup = base.NewComponent<IRegisterGroupSetup>();
                setup.RegisterGroupSetupKey = Converter.CastToInt(key[0]);
                result = setup.LoadByKey();

                if (result.IsSuccess)
                {
                    if (!result.IsNoDataFound)
                    {
                        SetControlValue("ebRegisterGroup", setup.RegisterGroup);
                    }
                }
            }

            return result;
        }

        public Result OnRegisterGroupChange()
        {
            Result result = Result.Success;

            ICashDrawer drawer = (ICashDrawer)CompList.GetByID(m_sCashDrawer);

            IRegisterGroupSetup setup = base.NewComponent<IRegisterGroupSetup>();
            // Looks up the group by the name on the drawer register's current group and loads it.
            setup.RegisterGroup = drawer.CashRegister.RegisterGroupSetupKey.RegisterGroup;
            result = setup.Load();
             
            if (result.IsSuccess)
            {
                if (!result.IsNoDataFound)
                {
                    // When the group is found, the loaded setup replaces the register's group
                    // reference.
                    drawer.CashRegister.RegisterGroupSetupKey = setup;
                }
            }

            return result;
        }

    }
}
