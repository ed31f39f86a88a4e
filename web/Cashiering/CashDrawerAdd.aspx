<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashDrawerAdd" AutoEventWireup="false" %>
<html><head runat="server"><title>Define Cash Drawer</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Cash Drawer"><wx:GroupArea ID="test" runat="server">
<wx:TextTemplate ID="txtDrawerInfo" runat="server">
<div><wx:EditBox ID="ddDrawerStatus" runat="server" LabelText="Status" Bind="CashDrawer.DrawerStatus" Enabled="false" /></div>
<div><wx:EditBox ID="EBType" runat="server" LabelText="Type" Bind="CashDrawer.Type" /></div>
<div><wx:EditBox ID="EBCashier" runat="server" LabelText="Cashier" Bind="CashDrawer.Cashier.EmployeeID" HasPopupButton="true" PopupRule="CashierPopupSearch" /></div>
<div><wx:EditBox ID="EBRegisterID" runat="server" LabelText="Register ID" Bind="CashDrawer.CashRegister.RegisterID" HasPopupButton="true" PopupRule="OnRegisterIdClicked" /></div>
<div><wx:EditBox ID="ebRegisterGroup" runat="server" LabelText="Register Group" Bind="CashDrawer.DefaultRegisterGroup.RegisterGroup" HasPopupButton="true" PopupRule="OnRegisterGroupClicked" OnTextChangedRule="OnRegisterGroupChange" Enabled="false" /></div>
<div><wx:EditBox ID="EBStartDateTime" runat="server" LabelText="Start Date/Time" FormatType="FormatDateTime" Bind="CashDrawer.StartDateTime" /></div>
<div><wx:EditBox ID="EBStopDateTime" runat="server" LabelText="Stop Date/Time" FormatType="FormatDateTime" Bind="CashDrawer.StopDateTime" /></div>
<div><wx:EditBox ID="ebCashLimit" runat="server" LabelText="Cash Limit" FormatType="FormatCurrency" /></div>
<div><wx:EditBox ID="ebAmount" runat="server" LabelText="Amount" FormatType="FormatCurrency" /></div>
<div><wx:EditBox ID="ebUtilBatchNumber" runat="server" LabelText="Utility Batch" HasPopupButton="true" PopupRule="OnPopupWindowOpen" Visible="false" /></div>
</wx:TextTemplate>
<wx:TextTemplate ID="txtComments" runat="server"><wx:HTMLComments ID="HTMLComments1" runat="server" LabelText="Comments" /></wx:TextTemplate>
</wx:GroupArea></wx:GroupBox>
<wx:Button ID="button1" runat="server" Text="Finish" Rule="OnCashDrawerFinishClick" />
<wx:NavigationBar ID="NBCashDrawerAdd" runat="server" Buttons="btnClose::Close" />
</form></body></html>
