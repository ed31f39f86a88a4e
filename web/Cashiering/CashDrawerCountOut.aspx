<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashDrawerCountOut" AutoEventWireup="false" %>
<html><head runat="server"><title>Drawer Count Out</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Count Out">
<wx:TextTemplate ID="txtCashDrawer" runat="server">
<div><wx:EditBox ID="ebCashDrawerNum" runat="server" LabelText="Cash Drawer" Bind="CashDrawer.CashDrawerNumber" Enabled="false" /></div>
<div><wx:EditBox ID="ebCountInDate" runat="server" LabelText="Count In Date" FormatType="FormatDateTime" Bind="CashDrawer.CountedInDateTime" Enabled="false" /></div>
<div><wx:EditBox ID="ebCountInBy" runat="server" LabelText="Count In By" Bind="CashDrawer.CountedInBy.EmployeeID" Enabled="false" /></div>
<div><wx:EditBox ID="ebStartAmount" runat="server" LabelText="Start Amount" FormatType="FormatCurrency" Bind="CashDrawer.CashInAmount" Enabled="false" /></div>
</wx:TextTemplate>
<wx:TextTemplate ID="txtCountOut" runat="server"><wx:TabPane ID="tpCashDrawerInfo" runat="server" SelectRule="OnInfoTabSelect"><wx:TabPage ID="tabCountOut" runat="server" Text="Count Out" Method="Rule_swpCountOutInfo" /><wx:TabPage ID="tabPending" runat="server" Text="Pending Transactions" Method="Rule_swpPendingTrans" /></wx:TabPane></wx:TextTemplate>
<wx:TextTemplate ID="txtComments" runat="server"><wx:HTMLComments ID="htmlCountOutComments" runat="server" LabelText="Comments" /></wx:TextTemplate>
</wx:GroupBox>
<wx:NavigationBar ID="nvbCountOut" runat="server" Buttons="btnSave:OnSaveClicked:Save;btnClose:OnCloseClicked:Close" />
</form></body></html>
