<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" AutoEventWireup="false" %>
<html><head runat="server"><title>Cash Drawers</title></head><body><form id="form1" runat="server">
<wx:Grid ID="grdCashDrawers" runat="server" Bind="CashDrawers" KeyField="CashDrawer.CashDrawerKey">
<wx:GridColumn runat="server" Bind="CashDrawer.CashDrawerNumber" HeaderText="Drawer" />
<wx:GridColumn runat="server" Bind="CashDrawer.DrawerStatus" HeaderText="Status" />
<wx:GridColumn runat="server" Bind="CashDrawer.CashRegister.RegisterID" HeaderText="Register" />
</wx:Grid>
<wx:NavigationBar ID="nvbLogIn" runat="server" Buttons="btnSelect:OnSelectClicked:Select;btnClose::Close" />
</form></body></html>
