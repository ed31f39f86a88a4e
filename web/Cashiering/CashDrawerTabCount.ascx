<%@ Control Language="C#" Inherits="Welririx.Cashiering.CashDrawerTabCount" AutoEventWireup="false" %>
<wx:TextTemplate ID="txtCountInfo" runat="server">
<div><wx:EditBox ID="ebCountInDate" runat="server" LabelText="Count In Date" FormatType="FormatDateTime" Bind="CashDrawer.CountedInDateTime" OnTextChangedRule="OnCountInDateChanged" />
<wx:EditBox ID="ebCountInBy" runat="server" LabelText="Count In By" Bind="CashDrawer.CountedInBy.EmployeeID" /></div>
<div><wx:EditBox ID="ebCountOutDate" runat="server" LabelText="Count Out Date" FormatType="FormatDateTime" Bind="CashDrawer.CountedOutDateTime" />
<wx:EditBox ID="ebCountOutBy" runat="server" LabelText="Count Out By" Bind="CashDrawer.CountedOutBy.EmployeeID" /></div>
<div><wx:EditBox ID="ebStartingCashAmount" runat="server" LabelText="Starting Cash" FormatType="FormatCurrency" Bind="CashDrawer.CashInAmount" /></div>
<table><tr><th></th><th>Count</th><th>Amount</th><th>Over</th><th>Short</th></tr>
<tr><td>Cash</td><td></td><td><wx:EditBox ID="ebCashAmountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebCashOver" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebCashShort" runat="server" Enabled="false" /></td></tr>
<tr><td>Credit</td><td><wx:EditBox ID="ebCreditCountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebCreditAmountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebCreditOver" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebCreditShort" runat="server" Enabled="false" /></td></tr>
<tr><td>Debit</td><td><wx:EditBox ID="ebDebitCountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebDebitAmountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebDebitOver" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebDebitShort" runat="server" Enabled="false" /></td></tr>
<tr><td>Check</td><td><wx:EditBox ID="ebCheckCountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebCheckAmountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebCheckOver" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebCheckShort" runat="server" Enabled="false" /></td></tr>
<tr><td>Misc</td><td><wx:EditBox ID="ebMiscCountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebMiscAmountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebMiscOver" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebMiscShort" runat="server" Enabled="false" /></td></tr>
<tr><td>Escrow</td><td><wx:EditBox ID="ebEscrowCountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebEscrowAmountSum" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebEscrowOver" runat="server" Enabled="false" /></td><td><wx:EditBox ID="ebEscrowShort" runat="server" Enabled="false" /></td></tr>
<tr><td>Tenders</td><td></td><td><wx:EditBox ID="ebTenderAmountSum" runat="server" Enabled="false" /></td><td colspan="2"><wx:EditBox ID="ebTenderAmount" runat="server" Enabled="false" LabelText="Counted" /></td></tr>
<tr><td>Deposits</td><td></td><td><wx:EditBox ID="ebDepositSum" runat="server" Enabled="false" /></td></tr>
<tr><td>Adjustments</td><td></td><td><wx:EditBox ID="ebAdjustmentSum" runat="server" Enabled="false" /></td></tr>
<tr><td>Net</td><td></td><td><wx:EditBox ID="ebDrawerNetSum" runat="server" Enabled="false" /></td></tr></table>
<wx:TextTemplate ID="txtAdjustToTotal" runat="server" Visible="false">The counted amounts differ from the drawer totals.</wx:TextTemplate>
</wx:TextTemplate>
