<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashDrawerDeposit" AutoEventWireup="false" %>
<html><head runat="server"><title>Cash Drawer Deposit</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Deposit">
<wx:TextTemplate ID="txtDepositInfo" runat="server"><wx:Label ID="lblDepositInfo" runat="server" Text="Deposit Information" />
<div><wx:EditBox ID="ebCashDrawerNum" runat="server" LabelText="Cash Drawer" Bind="DrawerTransaction.CashDrawer.CashDrawerNumber" Enabled="false" /></div>
<div><wx:EditBox ID="ebEmployee" runat="server" LabelText="Employee" Bind="DrawerTransaction.TransactionBy.EmployeeID" Enabled="false" /></div>
<div><wx:EditBox ID="ebTransDate" runat="server" LabelText="Date" FormatType="FormatDateTime" Bind="DrawerTransaction.TransactionDateTime" Enabled="false" /></div>
<div><wx:EditBox ID="ebReason" runat="server" LabelText="Reason" /></div>
<div><wx:EditBox ID="ebAuthorization" runat="server" LabelText="Authorization" /></div>
</wx:TextTemplate>
<table><tr><th></th><th>Amount</th><th>Transaction #</th></tr>
<tr><td>Cash</td><td><wx:EditBox ID="ebCashAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="AddToTotalAmount" /></td><td><wx:EditBox ID="ebCashTransactionNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Credit</td><td><wx:EditBox ID="ebCreditAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="AddToTotalAmount" /></td><td><wx:EditBox ID="ebCreditTransactionNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Debit</td><td><wx:EditBox ID="ebDebitAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="AddToTotalAmount" /></td><td><wx:EditBox ID="ebDebitTransactionNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Check</td><td><wx:EditBox ID="ebCheckAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="AddToTotalAmount" /></td><td><wx:EditBox ID="ebCheckTransactionNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Misc</td><td><wx:EditBox ID="ebMiscAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="AddToTotalAmount" /></td><td><wx:EditBox ID="ebMiscTransactionNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Escrow</td><td><wx:EditBox ID="ebEscrowAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="AddToTotalAmount" /></td><td><wx:EditBox ID="ebEscrowTransactionNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Total</td><td><wx:EditBox ID="ebAmountTotal" runat="server" FormatType="FormatCurrency" Enabled="false" /></td></tr></table>
<wx:TextTemplate ID="txtComments" runat="server"><wx:Label ID="lblComments" runat="server" Text="Comments" /><wx:HTMLComments ID="htmlComments" runat="server" /></wx:TextTemplate>
</wx:GroupBox>
<wx:NavigationBar ID="nvbDeposit" runat="server" Buttons="btnSave:OnSaveClicked:Save;btnClear:DefaultClearRule:Clear;btnClose::Close" />
</form></body></html>
