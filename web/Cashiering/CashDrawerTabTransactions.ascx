<%@ Control Language="C#" Inherits="Welririx.Cashiering.CashDrawerTabTransactions" AutoEventWireup="false" %>
<wx:TextTemplate ID="txtTranImage" runat="server">
<wx:Grid ID="grdDrawerTrans" runat="server" Bind="DrawerTransaction" Filter="DrawerTransaction.CashDrawer.CashDrawerKey=CashDrawer.CashDrawerKey" KeyField="DrawerTransaction.TransactionNumber">
<wx:GridColumn runat="server" ID="gcTranNum" Bind="DrawerTransaction.TransactionNumber" HeaderText="Transaction #" />
<wx:GridColumn runat="server" ID="gcTranDate" Bind="DrawerTransaction.TransactionDateTime" HeaderText="Date" />
<wx:GridColumn runat="server" ID="gcType" Bind="DrawerTransaction.TransactionType" HeaderText="Type" />
<wx:GridColumn runat="server" ID="gcAdjType" Bind="DrawerTransaction.AdjustmentType.Code" HeaderText="Adjustment" />
<wx:GridColumn runat="server" ID="gcTender" Bind="DrawerTransaction.Tender" HeaderText="Tender" />
<wx:GridColumn runat="server" ID="gcAmount" Bind="DrawerTransaction.TransactionAmount" HeaderText="Amount" />
<wx:GridColumn runat="server" ID="gcCashier" Bind="DrawerTransaction.CashDrawer.Cashier.EmployeeID" HeaderText="Cashier" />
<wx:GridColumn runat="server" ID="gcEmployee" Bind="DrawerTransaction.TransactionBy.EmployeeID" HeaderText="Employee" />
<wx:GridColumn runat="server" ID="gcRegister" Bind="DrawerTransaction.CashRegister.RegisterID" HeaderText="Register" />
<wx:GridColumn runat="server" ID="gcRegisterTranNum" Bind="DrawerTransaction.RegisterTransaction.RegisterTransactionNumber" HeaderText="Register Tran #" />
</wx:Grid>
</wx:TextTemplate>
