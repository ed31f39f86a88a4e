<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashDrawerAdjustment" AutoEventWireup="false" %>
<html><head runat="server"><title>Cash Drawer Adjustment</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Adjustment">
<wx:TextTemplate ID="txtAdjustmentInfo" runat="server"><wx:Label ID="lblAdjustmentInfo" runat="server" Text="Adjustment Information" />
<div><wx:EditBox ID="ebCashDrawerNum" runat="server" LabelText="Cash Drawer" Bind="DrawerTransaction.CashDrawer.CashDrawerNumber" Enabled="false" /></div>
<div><wx:EditBox ID="ebEmployeeID" runat="server" LabelText="Employee" Bind="DrawerTransaction.TransactionBy.EmployeeID" Enabled="false" /></div>
<div><wx:EditBox ID="ebTransDate" runat="server" LabelText="Date" FormatType="FormatDateTime" Bind="DrawerTransaction.TransactionDateTime" Enabled="false" /></div>
<div><wx:EditBox ID="ebReason" runat="server" LabelText="Reason" /></div>
<div><wx:EditBox ID="ebAuthorization" runat="server" LabelText="Authorization" /></div>
<div><wx:EditBox ID="ebBudgetNum" runat="server" LabelText="Budget #" /></div>
</wx:TextTemplate>
<wx:TextTemplate ID="TextTemplate1" runat="server"><table><tr><th></th><th>Amount</th><th>Adjustment Type</th><th>Transaction #</th></tr>
<tr><td>Cash</td><td><wx:EditBox ID="ebCashAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="OnAmountEntered" /></td><td><wx:EditBox ID="ebCashAdjType" runat="server" HasPopupButton="true" PopupRule="OnAdjustmentTypeClicked" /></td><td><wx:EditBox ID="ebCashTransNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Credit</td><td><wx:EditBox ID="ebCreditAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="OnAmountEntered" /></td><td><wx:EditBox ID="ebCreditAdjType" runat="server" HasPopupButton="true" PopupRule="OnAdjustmentTypeClicked" /></td><td><wx:EditBox ID="ebCreditTransNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Debit</td><td><wx:EditBox ID="ebDebitAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="OnAmountEntered" /></td><td><wx:EditBox ID="ebDebitAdjType" runat="server" HasPopupButton="true" PopupRule="OnAdjustmentTypeClicked" /></td><td><wx:EditBox ID="ebDebitTransNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Check</td><td><wx:EditBox ID="ebCheckAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="OnAmountEntered" /></td><td><wx:EditBox ID="ebCheckAdjType" runat="server" HasPopupButton="true" PopupRule="OnAdjustmentTypeClicked" /></td><td><wx:EditBox ID="ebCheckTransNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Misc</td><td><wx:EditBox ID="ebMiscAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="OnAmountEntered" /></td><td><wx:EditBox ID="ebMiscAdjType" runat="server" HasPopupButton="true" PopupRule="OnAdjustmentTypeClicked" /></td><td><wx:EditBox ID="ebMiscTransNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Escrow</td><td><wx:EditBox ID="ebEscrowAmount" runat="server" FormatType="FormatCurrency" OnTextChangedRule="OnAmountEntered" /></td><td><wx:EditBox ID="ebEscrowAdjType" runat="server" HasPopupButton="true" PopupRule="OnAdjustmentTypeClicked" /></td><td><wx:EditBox ID="ebEscrowTransNum" runat="server" FormatType="FormatInteger" Enabled="false" /></td></tr>
<tr><td>Total</td><td><wx:EditBox ID="ebTotalAmount" runat="server" FormatType="FormatCurrency" Enabled="false" /></td></tr></table></wx:TextTemplate>
<wx:TextTemplate ID="txtComments" runat="server"><wx:Label ID="lblComments" runat="server" Text="Comments" /><wx:HTMLComments ID="htmlComments" runat="server" /></wx:TextTemplate>
</wx:GroupBox>
<wx:Button ID="button1" runat="server" Visible="false" /><wx:Button ID="button2" runat="server" Visible="false" /><wx:Button ID="button3" runat="server" Visible="false" /><wx:Button ID="button4" runat="server" Visible="false" />
<wx:NavigationBar ID="nvbAdjustment" runat="server" Buttons="btnSave:OnSaveClicked:Save;btnClear:DefaultClearRule:Clear;btnClose::Close" />
</form></body></html>
