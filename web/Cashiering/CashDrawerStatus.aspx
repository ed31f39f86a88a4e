<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashDrawerStatus1" AutoEventWireup="false" %>
<html><head runat="server"><title>Drawer Status</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Drawer Status">
<div><wx:EditBox ID="ebCashDrawerNum" runat="server" LabelText="Cash Drawer" Bind="CashDrawer.CashDrawerNumber" Enabled="false" /></div>
<div><wx:DropDownBox ID="ddbStatus" runat="server" LabelText="Status" Items="N:New;A:Active;I:Inactive;P:Pending;C:Closed" Bind="CashDrawer.DrawerStatus" Enabled="false" /></div>
</wx:GroupBox>
<wx:Button ID="button1" runat="server" Text="OK" Rule="OnOKClicked" /><wx:Button ID="button2" runat="server" Visible="false" /><wx:Button ID="button3" runat="server" Visible="false" />
<wx:NavigationBar ID="NavigationBar1" runat="server" Buttons="btnClose::Close" />
</form></body></html>
