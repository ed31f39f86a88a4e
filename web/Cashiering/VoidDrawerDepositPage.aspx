<%@ Page Language="C#" Inherits="Welririx.Cashiering.VoidDrawerDepositPage" AutoEventWireup="false" %>
<html><head runat="server"><title>Void Drawer Deposit</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Open Deposits">
<wx:Grid ID="grdDeposits" runat="server" Bind="DepositDrawerTransactions" KeyField="DrawerTransaction.TransactionNumber" MultiSelect="true">
<wx:GridColumn runat="server" Bind="DrawerTransaction.TransactionNumber" HeaderText="Transaction #" />
<wx:GridColumn runat="server" Bind="DrawerTransaction.CashDrawer.CashDrawerNumber" HeaderText="Drawer" />
<wx:GridColumn runat="server" Bind="DrawerTransaction.TransactionDateTime" HeaderText="Date" />
<wx:GridColumn runat="server" Bind="DrawerTransaction.Tender" HeaderText="Tender" />
<wx:GridColumn runat="server" Bind="DrawerTransaction.TransactionAmount" HeaderText="Amount" />
</wx:Grid>
<div><wx:EditBox ID="ebVoidReason" runat="server" LabelText="Void Reason" Bind="VoidTransaction.VoidReason.Code" /></div>
<div><wx:EditBox ID="ebUserName" runat="server" LabelText="User Name" /></div>
<div><wx:EditBox ID="ebPassword" runat="server" LabelText="Password" FormatType="FormatPassword" /></div>
<wx:TextTemplate ID="txtDepositInfo" runat="server" Visible="false"><wx:Label ID="lblDepositInfo" runat="server" />
<wx:EditBox ID="ebCashDrawerNum" runat="server" /><wx:EditBox ID="ebEmployee" runat="server" /><wx:EditBox ID="ebTransDate" runat="server" />
<wx:EditBox ID="ebReason" runat="server" /><wx:EditBox ID="ebAuthorization" runat="server" /><wx:EditBox ID="ebAmountTotal" runat="server" />
<wx:EditBox ID="ebCashAmount" runat="server" /><wx:EditBox ID="ebCreditAmount" runat="server" /><wx:EditBox ID="ebDebitAmount" runat="server" />
<wx:EditBox ID="ebCheckAmount" runat="server" /><wx:EditBox ID="ebMiscAmount" runat="server" /><wx:EditBox ID="ebEscrowAmount" runat="server" />
<wx:EditBox ID="ebCashTransactionNum" runat="server" /><wx:EditBox ID="ebCreditTransactionNum" runat="server" /><wx:EditBox ID="ebDebitTransactionNum" runat="server" />
<wx:EditBox ID="ebCheckTransactionNum" runat="server" /><wx:EditBox ID="ebMiscTransactionNum" runat="server" /><wx:EditBox ID="ebEscrowTransactionNum" runat="server" />
<wx:TextTemplate ID="txtComments" runat="server"><wx:Label ID="lblComments" runat="server" /><wx:HTMLComments ID="htmlComments" runat="server" /></wx:TextTemplate>
</wx:TextTemplate>
</wx:GroupBox>
<wx:NavigationBar ID="nvbDeposit" runat="server" Buttons="btnFinish:DefaultFinishRule:Void;btnClose::Close" />
</form></body></html>
