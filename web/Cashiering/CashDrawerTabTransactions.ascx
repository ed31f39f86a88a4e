<%@ Control Language="C#" Inherits="Welririx.Cashiering.CashDrawerTabTransactions" AutoEventWireup="false" %>
<wx:TextTemplate ID="txtTranImage" runat="server">
<wx:Grid ID="grdDrawerTrans" runat="server" Bind="DrawerTransactionCollection" KeyField="DrawerTransaction.TransactionNumber" MultiSelect="false">
<wx:GridColumn ID="gcTranNum" Bind="DrawerTransaction.TransactionNumber" HeaderText="Transaction #" />
<wx:GridColumn ID="gcTranDate" Bind="DrawerTransaction.TransactionDateTime" HeaderText="Date" />
<wx:GridColumn ID="gcType" Bind="DrawerTransaction.TransactionType" HeaderText="Type" />
<wx:GridColumn ID="gcAdjType" Bind="DrawerTransaction.AdjustmentType.Code" HeaderText="Adjustment" />
<wx:GridColumn ID="gcTender" Bind="DrawerTransaction.Tender" HeaderText="Tender" />
<wx:GridColumn ID="gcAmount" Bind="DrawerTransaction.TransactionAmount" HeaderText="Amount" />
<wx:GridColumn ID="gcCashier" Bind="DrawerTransaction.CashDrawer.Cashier.EmployeeID" HeaderText="Cashier" />
<wx:GridColumn ID="gcEmployee" Bind="DrawerTransaction.TransactionBy.EmployeeID" HeaderText="Employee" />
<wx:GridColumn ID="gcRegister" Bind="DrawerTransaction.CashRegister.RegisterID" HeaderText="Register" />
<wx:GridColumn ID="gcRegisterTranNum" Bind="DrawerTransaction.RegisterTransaction.RegisterTransactionNumber" HeaderText="Register Tran #" />
</wx:Grid>
</wx:TextTemplate>
