<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashDrawerModifyViewer" AutoEventWireup="false" %>
<html><head runat="server"><title>Cash Drawer</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Cash Drawer">
<wx:TextTemplate ID="txtCashDrawerNum" runat="server"><wx:EditBox ID="ebCashDrawerNum" runat="server" LabelText="Cash Drawer" Bind="CashDrawer.CashDrawerNumber" Enabled="false" />
<wx:Button ID="button1" runat="server" Text="Previous" Rule="InfoPreviousButtonClicked" /><wx:Button ID="button2" runat="server" Text="Next" Rule="InfoNextButtonClicked" />
<wx:Button ID="button3" runat="server" Text="Cash Counter" Rule="OnCashCounterPopup" /><wx:Button ID="button4" runat="server" Visible="false" /><wx:Button ID="button5" runat="server" Visible="false" />
<wx:Button ID="btnAction" runat="server" Text="Actions" Commands="Swap:SwapPaymentBatch:Swap Payment Batch" /></wx:TextTemplate>
<wx:TabPane ID="tpCashDrawerInfo" runat="server" SelectRule="OnSelectTab_Count"><wx:TabPage ID="tpInfo" runat="server" Text="Drawer Info" Method="Rule_swpDrawerInfo" /><wx:TabPage ID="tpTransactions" runat="server" Text="Drawer Transactions" Method="Rule_swpTransactions" /><wx:TabPage ID="tpCount" runat="server" Text="Count" Method="Rule_swpCount" /></wx:TabPane>
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server" Buttons="btnUpdate:OnUpdateClicked:Update;btnClose::Close" />
</form></body></html>
