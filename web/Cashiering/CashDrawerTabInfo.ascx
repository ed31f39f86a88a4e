<%@ Control Language="C#" Inherits="Welririx.Cashiering.CashDrawerTabInfo" AutoEventWireup="false" %>
<wx:TextTemplate ID="txtDrawerInfo" runat="server"><wx:Label ID="lblCashDrawerInfo" runat="server" Text="Drawer Info" />
<div><wx:DropDownBox ID="DDDrawerStatus" runat="server" LabelText="Status" Items="N:New;A:Active;I:Inactive;P:Pending;C:Closed" Bind="CashDrawer.DrawerStatus" />
<wx:EditBox ID="ebStatusDateTime" runat="server" LabelText="Status Date" FormatType="FormatDateTime" Bind="CashDrawer.StatusDateTime" Enabled="false" /></div>
<div><wx:EditBox ID="ebDrawerType" runat="server" LabelText="Type" Bind="CashDrawer.Type" />
<wx:EditBox ID="ebCashier" runat="server" LabelText="Cashier" Bind="CashDrawer.Cashier.EmployeeID" /></div>
<div><wx:EditBox ID="ebRegisterID" runat="server" LabelText="Register ID" Bind="CashDrawer.CashRegister.RegisterID" HasPopupButton="true" PopupRule="OnRegisterIdClicked" />
<wx:EditBox ID="ebRegisterGroup" runat="server" LabelText="Register Group" Bind="CashDrawer.CashRegister.RegisterGroupSetupKey.RegisterGroup" HasPopupButton="true" PopupRule="OnRegisterGroupClicked" OnTextChangedRule="OnRegisterGroupChange" /></div>
<div><wx:EditBox ID="ebStartDateTime" runat="server" LabelText="Start" FormatType="FormatDateTime" Bind="CashDrawer.StartDateTime" />
<wx:EditBox ID="ebStopDateTime" runat="server" LabelText="Stop" FormatType="FormatDateTime" Bind="CashDrawer.StopDateTime" /></div>
<wx:EditBox ID="ebUtilBatchNum" runat="server" LabelText="Utility Batch" Visible="false" /><wx:EditBox ID="ebTaxBatchNum" runat="server" LabelText="Tax Batch" Visible="false" />
</wx:TextTemplate>
