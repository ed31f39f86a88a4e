/*
 * Lists cash drawers in a search grid and runs drawer commands against the selected row. Each
 * command handler first calls ValidateDrawerAction, which loads the selected drawer, refreshes its
 * state and checks the requested action against that state's available actions; the handler then
 * opens a child applet or performs the action and reruns PerformSearch. UpdateAvailableActions
 * hides every action command and then shows those the drawer allows, addressing the button through
 * the DecoratorID prefix that InitialLoad derives. PerformSearch turns the show-closed checkbox
 * and the status dropdown into a status filter. VoidRegTranAdd is a separate page class with user
 * name, password and void reason boxes.
 */
using System;
using System.Collections.Generic;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Search;

namespace Welririx.Cashiering
{
    /// <summary>
    /// The only value kept across postbacks is the decorator prefix under m_Decorator; the grid
    /// selection is read again from control values on every call.
    /// </summary>
    public class LookupCashDrawer : SearchApplet
    {
        private const string m_Decorator = "Decorator";
        private const string m_sAccessPath = "Cashiering/Register Groups/";
        /// <summary>
        /// ID of the checkbox that PerformSearch reads to include closed drawers.
        /// </summary>
        private const string m_ctrl_ShowClosed = "cbShowClosed";

        #region Methods

        /// <summary>
        /// Called from the CashDrawerLookup as a server side click.
        /// Validates that the action can take place on the selected drawer, opens a child applet that 
        /// either captures information or confirms a void and performs the action if the user commits to it.
        /// </summary>
        /// <returns></returns>
        public Result CallVoidDrawerDeposit()
        {
            Result lReturn = Result.Success;

            GridState gs = GetControlValueContaining("grdDrawerLookup") as GridState;
            if (ValidateDrawerAction(gs, CashDrawerAction.VoidDeposit))
            {
                GridState.GridRow g = gs.SelectedRows[0];
                // The key passed on comes from the CashDrawer.CashDrawerKey cell of the first
                // selected row, while ValidateDrawerAction loaded the drawer through
                // gs.SelectedKey; int.Parse throws if that cell is not a plain integer.
                int key = int.Parse(g.Cells["CashDrawer.CashDrawerKey"].Value.ToString());

                // DrawerActionCallBack reruns the search when the child applet closes, so the grid
                // shows the drawer's new state.
                lReturn += CallChildApplet("Welririx.Cashiering.VoidDrawerDepositApplet",
                    new EventDelegate(DrawerActionCallBack), key);
            }
            else if (gs.SelectedRows.Count > 0)
            {
                // A selected row that failed validation gets this message; having no selection at
                // all gets the one below.
                OpenMessageBox("Command not available for selected cash drawer.");
            }
            else
            {
                OpenMessageBox("Select a cash drawer.");
            }
            return lReturn;
        }

        /// <summary>
        /// Called from the CashDrawerLookup as a server side click.
        /// Validates that the action can take place on the selected drawer, opens a child applet that 
        /// captures the drawer adjustment information.
        /// </summary>
        /// <returns></returns>
        public Result CallAdjustDrawer()
        {
            Result lReturn = Result.Success;

            GridState gs = GetControlValueContaining("grdDrawerLookup") as GridState;
            if (ValidateDrawerAction(gs, CashDrawerAction.Adjust))
            {
                GridState.GridRow g = gs.SelectedRows[0];
                int key = int.Parse(g.Cells["CashDrawer.CashDrawerKey"].Value.ToString());

                // Same pattern as the void deposit: the key comes from the selected row and
                // DrawerActionCallBack refreshes the grid when the applet closes.
                lReturn = CallChildApplet("Welririx.Cashiering.CashDrawerAdjustmentApplet",
                    new EventDelegate(DrawerActionCallBack), key);
            }
            else if (gs.SelectedRows.Count > 0)
            {
                OpenMessageBox("Command not available for selected cash drawer.");
            }
            else
            {
                OpenMessageBox("Select a cash drawer.");
            }
            return lReturn;
        }

        /// <summary>
        /// Called from the CashDrawerLookup as a server side click.
        /// Validates that the action can take place on the selected drawer, performs the action,
        /// and refreshes the CashDrawerLookup.
        /// </summary>
        /// <returns></returns>
        public Result CallCloseDrawer()
        {
            Result lReturn = Result.Success;

            GridState gs = GetControlValueContaining("grdDrawerLookup") as GridState;
            if (ValidateDrawerAction(gs, CashDrawerAction.Close))
            {
                GridState.GridRow g = gs.SelectedRows[0];
                int key = int.Parse(g.Cells["CashDrawer.CashDrawerKey"].Value.ToString());
                // The drawer is closed here directly, without a child applet; the Result of
                // LoadByKey is not added to lReturn, only that of Close.
                ICashDrawer drawer = NewComponent("Welririx.Cashiering.CashDrawer") as ICashDrawer;
                drawer.CashDrawerKey = key;
                drawer.LoadByKey();

                if (drawer != null)
                    lReturn += drawer.Close();

                // Rerunning the search refreshes the grid rows; the action command visibility is
                // not recomputed in this method.
                lReturn += PerformSearch();
            }
            else if (gs.SelectedRows.Count > 0)
            {
                OpenMessageBox("Command not available for selected cash drawer.");
            }
            else
            {
                OpenMessageBox("Select a cash drawer.");
            }
            return lReturn;
        }

        /// <summary>
        /// Called from the CashDrawerLookup as a server side click.
        /// Validates that the action can take place on the selected drawer, opens a child applet that 
        /// captures the information required to perform the action.
        /// </summary>
        /// <returns></returns>
        public Result CallCountInDrawer()
        {
            Result lReturn = Result.Success;

            GridState gs = GetControlValueContaining("grdDrawerLookup") as GridState;
            if (ValidateDrawerAction(gs, CashDrawerAction.CountIn))
            {
                GridState.GridRow g = gs.SelectedRows[0];
                int key = int.Parse(g.Cells["CashDrawer.CashDrawerKey"].Value.ToString());

                // The count-in applet gets the drawer key, and the grid is refreshed through
                // DrawerActionCallBack when it closes.
                lReturn = CallChildApplet("Welririx.Cashiering.CashDrawerCountInApplet",
                    new EventDelegate(DrawerActionCallBack), key);
            }
            else if (gs.SelectedRows.Count > 0)
            {
                OpenMessageBox("Command not available for selected cash drawer.");
            }
            else
            {
                OpenMessageBox("Select a cash drawer.");
            }
            return lReturn;
        }

        /// <summary>
        /// Called from the CashDrawerLookup as a server side click.
        /// Validates that the action can take place on the selected drawer, opens a child applet that 
        /// captures the information required to perform the action.
        /// </summary>
        /// <returns></returns>
        public Result CallCountOutDrawer()
        {
            Result lReturn = Result.Success;

            GridState gs = GetControlValueContaining("grdDrawerLookup") as GridState;
            if (ValidateDrawerAction(gs, CashDrawerAction.CountOut))
            {
                GridState.GridRow g = gs.SelectedRows[0];
                int key = int.Parse(g.Cells["CashDrawer.CashDrawerKey"].Value.ToString());

                // Same flow as count-in, opening the count-out applet.
                lReturn = CallChildApplet("Welririx.Cashiering.CashDrawerCountOutApplet",
                    new EventDelegate(DrawerActionCallBack), key);
            }
            else if (gs.SelectedRows.Count > 0)
            {
                OpenMessageBox("Command not available for selected cash drawer.");
            }
            else
            {
                OpenMessageBox("Select a cash drawer.");
            }
            return lReturn;
        }

        /// <summary>
        /// Called from the CashDrawerLookup as a server side click.
        /// Validates that the action can take place on the selected drawer, opens a child applet that 
        /// captures the information required to perform the action.
        /// </summary>
        /// <returns></returns>
        public Result CallDrawerDeposit()
        {
            Result lReturn = Result.Success;

            GridState gs = GetControlValueContaining("grdDrawerLookup") as GridState;
            if (ValidateDrawerAction(gs, CashDrawerAction.Deposit))
            {
                GridState.GridRow g = gs.SelectedRows[0];
                int key = int.Parse(g.Cells["CashDrawer.CashDrawerKey"].Value.ToString());

                // No callback is passed, so the grid is not refreshed when the deposit applet
                // closes, unlike the other child applets here.
                lReturn = CallChildApplet("Welririx.Cashiering.CashDrawerDepositApplet", null, key);
            }
            else if (gs.SelectedRows.Count > 0)
            {
                OpenMessageBox("Command not available for selected cash drawer.");
            }
            else
            {
                OpenMessageBox("Select a cash drawer.");
            }
            return lReturn;
        }

        /// <summary>
        /// Called from the CashDrawerLookup as a server side click 
        /// Calls CashRegister.Login applet
        /// </summary>
        /// <returns></returns>
        public Result CallLogInDrawer()
        {
            // Runs without validation or a selection; the register applet gets no key and no
            // callback.
            return CallChildApplet("Welririx.Cashiering.CashRegisterApplet", null, null);
        }

        /// <summary>
        /// Called from the CashDrawerLookup as a server side click.
        /// Validates that the action can take place on the selected drawer, performs the action,
        /// and then refreshes the CashDrawerLookup.
        /// </summary>
        /// <returns></returns>
        public Result CallLogOutDrawer()
        {
            Result lReturn = Result.Success;

            GridState gs = GetControlValueContaining("grdDrawerLookup") as GridState;
            if (ValidateDrawerAction(gs, CashDrawerAction.LogOut))
            {
                GridState.GridRow g = gs.SelectedRows[0];
                int key = int.Parse(g.Cells["CashDrawer.CashDrawerKey"].Value.ToString());
                // Same flow as CallCloseDrawer, except that LogOut is called on the loaded drawer.
                ICashDrawer drawer = NewComponent("Welririx.Cashiering.CashDrawer") as ICashDrawer;
                drawer.CashDrawerKey = key;
                drawer.LoadByKey();

                if (drawer != null)
                    lReturn += drawer.LogOut();

                lReturn += PerformSearch();
            }
            else if (gs.SelectedRows.Count > 0)
            {
                OpenMessageBox("Command not available for selected cash drawer.");
            }
            else
            {
                OpenMessageBox("Select a cash drawer.");
            }
            return lReturn;
        }

        /// <summary>
        /// Shared close callback for the child applets; it ignores its arguments and only reruns
        /// the search.
        /// </summary>
        public Result DrawerActionCallBack(params object[] o)
        {
            Result lReturn = Result.Success;

            lReturn += PerformSearch();

            return lReturn;
        }

        /// <summary>
        /// Checks the SelectedRows for if any are selected and if so checks whether the action suppied
        /// can be taken the selected cash drawer.
        /// </summary>
        /// <param name="gs">The GridState for the grid that is selected.</param>
        /// <param name="theAction">The action to check.</param>
        /// <returns></returns>
        public bool ValidateDrawerAction(GridState gs, CashDrawerAction theAction)
        {
            bool canTakeAction = false;

            if (gs != null && gs.SelectedRows.Count > 0)
            {
                // The drawer is identified by gs.SelectedKey, which must convert to an int, rather
                // than by a cell of the selected row.
                int selectedKey = Convert.ToInt32(gs.SelectedKey);

                ICashDrawer cashDrawer = NewComponent("Welririx.Cashiering.CashDrawer") as ICashDrawer;

                cashDrawer.CashDrawerKey = selectedKey;
                cashDrawer.LoadByKey();

                List<CashDrawerAction> actions = new List<CashDrawerAction>();

                if (cashDrawer != null)
                {
                    // RefreshState recomputes the state from the loaded drawer before its
                    // AvailableActions list is read.
                    cashDrawer.CurrentState.RefreshState(cashDrawer);
                    actions = cashDrawer.CurrentState.AvailableActions;
                }

                // With no drawer the list stays empty, so every action is refused.
                canTakeAction = actions.Contains(theAction);
            }

            return canTakeAction;

        }

        #endregion

        /// <summary>
        /// Page control that InitView passes to the base InitView(true, PageUrl).
        /// </summary>
        protected override string PageUrl
        {
            get { return PagePath + "/CashDrawerLookup.ascx"; }
        }

        /// <summary>
        /// Prefix of the decorated action button ID, or an empty string when none is stored;
        /// UpdateAvailableActions puts it in front of btnAction.
        /// </summary>
        protected string DecoratorID
        {
            get
            {
                if (GetStateValue(m_Decorator) != null)
                    return (string)GetStateValue(m_Decorator);
                else return "";
            }
            set { SaveStateValue(m_Decorator, value); }
        }

        
        public LookupCashDrawer() : base()
        {
        }

        public override Result InitView()
        {
            return InitView(true, PageUrl);
        }

        /// <summary>
        /// Derives the decorator prefix and runs the search. It sets the action command visibility
        /// only when both the base load and the search succeeded.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result oResult = Result.Success;
            oResult = base.InitialLoad();

            string combinedId = GetDecoratedName("btnAction");
            
            // Cuts the decorated name at its last btnAction, so a name such as pnlA_btnAction
            // gives the prefix pnlA_. When GetDecoratedName returns null, the stored DecoratorID
            // is kept.
            if (combinedId != null)
                DecoratorID = combinedId.Substring(0,combinedId.LastIndexOf("btnAction"));


            oResult += PerformSearch();

            if (oResult.IsSuccess)
                oResult += UpdateAvailableActions();

            return oResult;
        }

        /// <summary>
        /// Hides all eight action commands first and then shows each one that the selected drawer's
        /// refreshed state allows. For a drawer allowing Deposit and LogOut, that is eight hide
        /// commands followed by two show commands. The hide step removes commands left visible for
        /// a previously selected drawer, and with no selected key every command stays hidden.
        /// </summary>
        public Result UpdateAvailableActions()
        {
            Result lReturn = Result.Success;

            GridState gs = GetControlValueContaining("grdDrawerLookup") as GridState;

            lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "Adjust", false));
            lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "CountIn", false));
            lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "Deposit", false));
            lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "VoidDeposit", false));
            lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "LogIn", false));
            lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "LogOut", false));
            lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "CountOut", false));
            lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "Close", false));

            // A null SelectedKey means no row is selected, so the commands stay hidden.
            if (gs != null && gs.SelectedKey != null)
            {

                int selectedKey = Convert.ToInt32(gs.SelectedKey);

                ICashDrawer cashDrawer = NewComponent("Welririx.Cashiering.CashDrawer") as ICashDrawer;

                cashDrawer.CashDrawerKey = selectedKey;
                cashDrawer.LoadByKey();

                List<CashDrawerAction> actions = new List<CashDrawerAction>();

                if (cashDrawer != null)
                {
                    cashDrawer.CurrentState.RefreshState(cashDrawer);
                    actions = cashDrawer.CurrentState.AvailableActions;

                    // Actions missing from the switch below add no command and stay hidden.
                    foreach (CashDrawerAction a in actions)
                    {
                        switch (a)
                        {
                            case CashDrawerAction.Adjust:
                                lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "Adjust", true));
                                break;
                            case CashDrawerAction.CountIn:
                                lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "CountIn", true));
                                break;
                            case CashDrawerAction.Deposit:
                                lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "Deposit", true));
                                break;
                            case CashDrawerAction.VoidDeposit:
                                lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "VoidDeposit", true));
                                break;
                            case CashDrawerAction.LogIn:
                                lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "LogIn", true));
                                break;
                            case CashDrawerAction.LogOut:
                                lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "LogOut", true));
                                break;
                            case CashDrawerAction.CountOut:
                                lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "CountOut", true));
                                break;
                            case CashDrawerAction.Close:
                                lReturn += Page.AddCommand(new CmdSetActionButtonCommandsVisibility(DecoratorID + "btnAction", true, "Close", true));
                                break;
                        }
                    }
                }
            }

            return lReturn;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(m_Decorator);
        }

        /// <summary>
        /// Builds the list of statuses, lets the drawer collection turn it into where operatives,
        /// and runs the base search with them.
        /// </summary>
        public override Result PerformSearch()
        {
            Result lReturn = Result.Success;

            DBOperativeCollection ops = new DBOperativeCollection();
            ICashDrawerCollection monitorClass = ServerApplication.NewComponent<ICashDrawerCollection>();

            object oShowClosed = GetControlValueContaining(m_ctrl_ShowClosed);
            object oDrawerStatus = GetControlValueContaining("DDDrawerStatus");

            // A missing checkbox value counts as unchecked, and a missing dropdown value as no
            // status chosen.
            bool bShowClosed = oShowClosed != null ? (bool)oShowClosed : false;
            string sDrawerStatus = oDrawerStatus != null ? oDrawerStatus.ToString().Trim() : string.Empty;

            List<CashDrawerStatus> statusInclude = new List<CashDrawerStatus>();

            if (bShowClosed)
            {
                statusInclude.Add(CashDrawerStatus.CLOSED);  
            }
            if (sDrawerStatus != String.Empty)
            {
                string sCashDrawerStatus;
                // Takes the first character of the status value and turns its character code into
                // a decimal string, which Enum.Parse reads as a numeric value. For a value
                // starting with X the code is 88, so the parsed status is (CashDrawerStatus)88.
                // Enum.Parse accepts a numeric string even when no member has that value.
                sCashDrawerStatus = ((int)(sDrawerStatus.ToCharArray()[0])).ToString();
                statusInclude.Add((CashDrawerStatus)System.Enum.Parse(typeof(CashDrawerStatus), sCashDrawerStatus)); 
            }
            else
            {
                // Without a chosen status the search covers ACTIVE, INACTIVE, NEW and PENDING, and
                // CLOSED is included only through the checkbox. With the checkbox ticked and no
                // status chosen, the list is CLOSED plus these four.
                statusInclude.AddRange(new CashDrawerStatus[] { CashDrawerStatus.ACTIVE, CashDrawerStatus.INACTIVE, CashDrawerStatus.NEW,
                    CashDrawerStatus.PENDING});
            }

            monitorClass.AddDrawersToMonitorOperatives(statusInclude.ToArray(), ops);

            lReturn += PerformSearchAddingWhereOps(ops);

            return lReturn;
        }

        

        public override Result ClearForm()
        {
            return base.ClearForm();
        }

        /// <summary>
        /// Runs the base quit and then CleanUp, and returns both results added together.
        /// </summary>
        public override Result QuitSearch()
        {
            Result lReturn = Result.Success;
            lReturn = base.QuitSearch();
            lReturn += CleanUp();
            return lReturn;
        }

        /// <summary>
        /// Opens the register search; RegisterSearchClosed copies the chosen register's ID into the
        /// search form.
        /// </summary>
        public Result OnRegisterIdClicked()
        {
            
            Result mResult = Result.Success;

            mResult = CallChildApplet("Welririx.Cashiering.RegisterSearchApplet", new EventDelegate(RegisterSearchClosed), null);


            return mResult;
        }

        /// <summary>
        /// key[0] is the chosen register key. The register is loaded for the current user, and on
        /// success its RegisterID is written into the SearchEdit_EBRegisterID control. An empty key
        /// array returns Success.
        /// </summary>
        public Result RegisterSearchClosed(params object[] key)
        {
            Result oResult = Result.Success;
            if (key.Length > 0)
            {
                ICashRegister cr = (ICashRegister)NewComponent("Welririx.Cashiering.CashRegister", CurrentUser);

                if (cr != null)
                {
                    cr.CashRegisterKey = Converter.CastToInt(key[0]);
                    oResult = cr.LoadByKey();

                    if (oResult.IsSuccess)
                    {
                        SetControlValueContaining("SearchEdit_EBRegisterID", cr.RegisterID);
                    }
                }
            }
            return oResult;
        }

        /// <summary>
        /// Scans the control values for a key equal to the grid ID, or containing an underscore
        /// followed by it, whose value's runtime type is GridState. The first match in enumeration
        /// order is returned, so ctl_grdDrawerLookup would match grdDrawerLookup; null is returned
        /// when nothing matches.
        /// </summary>
        private GridState FindGridState(string sGridID)
        {
            string subKey = "_" + sGridID;
            System.Collections.IDictionaryEnumerator enumerator = VContext.ControlValues.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Key.ToString() == sGridID || enumerator.Key.ToString().IndexOf(subKey) != -1)
                {
                    if (enumerator.Value.GetType().FullName == "Welririx.UI.Web.Controls.GridState")
                    {
                        return (GridState)enumerator.Value;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Page class holding designer-declared controls for a navigation bar, user name, password,
    /// void reason and a group area; its only behaviour is wiring an empty Page_Load.
    /// </summary>
    public class VoidRegTranAdd : InfoViewerPage
    {
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.EditBox ebUserName;
        protected Welririx.UI.Web.Controls.EditBox ebPassword;
        protected Welririx.UI.Web.Controls.EditBox ebVoidReason;
        protected Welririx.UI.Web.Controls.GroupArea GROUPAREA1;

        /// <summary>
        /// Empty handler attached to Load by InitializeComponent.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code
        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP .NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
