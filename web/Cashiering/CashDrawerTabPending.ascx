<%@ Control Language="C#" Inherits="Welririx.Cashiering.CashDrawerTabPending" AutoEventWireup="false" %>
<wx:TextTemplate ID="txtDrawerInfo" runat="server"><wx:Label ID="lblCashDrawerInfo" runat="server" Text="Cash Drawer" />
<div><wx:EditBox ID="DDDrawerStatus" runat="server" LabelText="Status" Bind="CashDrawer.DrawerStatus" Enabled="false" />
<wx:EditBox ID="ebStatusDateTime" runat="server" LabelText="Status Date" FormatType="FormatDateTime" Bind="CashDrawer.StatusDateTime" Enabled="false" />
<wx:EditBox ID="ebDrawerType" runat="server" LabelText="Type" Bind="CashDrawer.Type" Enabled="false" /></div>
<div><wx:EditBox ID="ebCashier" runat="server" LabelText="Cashier" Bind="CashDrawer.Cashier.EmployeeID" Enabled="false" />
<wx:EditBox ID="ebRegisterID" runat="server" LabelText="Register ID" Bind="CashDrawer.CashRegister.RegisterID" Enabled="false" /></div>
<div><wx:EditBox ID="ebStartDateTime" runat="server" LabelText="Start" FormatType="FormatDateTime" Bind="CashDrawer.StartDateTime" Enabled="false" />
<wx:EditBox ID="ebStopDateTime" runat="server" LabelText="Stop" FormatType="FormatDateTime" Bind="CashDrawer.StopDateTime" Enabled="false" /></div>
<wx:EditBox ID="ebUtilBatchNum" runat="server" Visible="false" /><wx:EditBox ID="ebTaxBatchNum" runat="server" Visible="false" />
</wx:TextTemplate>
<wx:Grid ID="grdTrans" runat="server" Bind="RegisterTransactionCollection" KeyField="RegisterTransaction.RegisterTransactionNumber" MultiSelect="true">
<wx:GridColumn runat="server" Bind="RegisterTransaction.RegisterTransactionNumber" HeaderText="Transaction #" />
<wx:GridColumn runat="server" Bind="RegisterTransaction.TransactionType" HeaderText="Type" />
<wx:GridColumn runat="server" Bind="RegisterTransaction.Status" HeaderText="Status" />
</wx:Grid>
<wx:Button ID="btnVoid" runat="server" Text="Void" Rule="OnVoidTransaction" />
