<%@ Control Language="C#" Inherits="Welririx.Cashiering.CashDrawerLookup" AutoEventWireup="false" %>
<wx:GroupBox ID="gbCashDrawerLookup" runat="server" Text="Cash Drawer Lookup">
<div><wx:EditBox ID="EBCashDrawer" runat="server" LabelText="Cash Drawer" Bind="CashDrawer.CashDrawerNumber" />
<wx:DropDownBox ID="DDDrawerStatus" runat="server" LabelText="Status" Items=":;N:New;A:Active;I:Inactive;P:Pending;C:Closed" OnChangedRule="PerformSearch" />
<wx:CheckBox ID="cbShowClosed" runat="server" Text="Show closed" OnChangedRule="PerformSearch" /></div>
<div><wx:EditBox ID="EBType" runat="server" LabelText="Type" Bind="CashDrawer.Type" />
<wx:EditBox ID="EBCashier" runat="server" LabelText="Cashier" Bind="CashDrawer.Cashier.EmployeeID" />
<wx:EditBox ID="EBRegisterID" runat="server" LabelText="Register ID" Bind="CashDrawer.CashRegister.RegisterID" HasPopupButton="true" PopupRule="OnRegisterIdClicked" /></div>
<div><wx:SearchRange ID="SRStartDate" runat="server" LabelText="Start" Bind="CashDrawer.StartDateTime" />
<wx:SearchRange ID="SRStopDate" runat="server" LabelText="Stop" Bind="CashDrawer.StopDateTime" /></div>
</wx:GroupBox>
<wx:NavigationBar ID="NBCashDrawerLookup" runat="server" Buttons="btnSearch:PerformSearch:Search;btnClear:ClearForm:Clear;btnClose:QuitSearch:Close" />
<wx:MenuCommand ID="menuCommand1" runat="server" /><wx:MenuCommand ID="menuCommand2" runat="server" /><wx:MenuCommand ID="menuCommand3" runat="server" />
<wx:Button ID="btnAction" runat="server" Text="Actions" Commands="CountIn:CallCountInDrawer:Count In;Deposit:CallDrawerDeposit:Deposit;VoidDeposit:CallVoidDrawerDeposit:Void Deposit;Adjust:CallAdjustDrawer:Adjust;LogIn:CallLogInDrawer:Log In;LogOut:CallLogOutDrawer:Log Out;CountOut:CallCountOutDrawer:Count Out;Close:CallCloseDrawer:Close" />
<wx:SearchGridLayout ID="SearchGridLayout1" runat="server">
<wx:Grid ID="grdDrawerLookup" runat="server" Bind="Search" KeyField="CashDrawer.CashDrawerKey" SelectRule="UpdateAvailableActions">
<wx:GridColumn runat="server" Bind="CashDrawer.CashDrawerKey" HeaderText="Key" />
<wx:GridColumn runat="server" Bind="CashDrawer.CashDrawerNumber" HeaderText="Drawer" />
<wx:GridColumn runat="server" Bind="CashDrawer.DrawerStatus" HeaderText="Status" />
<wx:GridColumn runat="server" Bind="CashDrawer.Cashier.EmployeeID" HeaderText="Cashier" />
<wx:GridColumn runat="server" Bind="CashDrawer.CashRegister.RegisterID" HeaderText="Register" />
<wx:GridColumn runat="server" Bind="CashDrawer.StartDateTime" HeaderText="Start" />
<wx:GridColumn runat="server" Bind="CashDrawer.StopDateTime" HeaderText="Stop" />
</wx:Grid>
</wx:SearchGridLayout>
