<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashDrawerCountIn" AutoEventWireup="false" %>
<html><head runat="server"><title>Drawer Count In</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Count In">
<wx:TextTemplate ID="txtCountIn" runat="server"><wx:Label ID="lblCountIn" runat="server" Text="Count In" />
<div><wx:EditBox ID="ebDrawerNumber" runat="server" LabelText="Cash Drawer" Bind="CashDrawer.CashDrawerNumber" Enabled="false" /></div>
<div><wx:EditBox ID="ebCountInDate" runat="server" LabelText="Count In Date" FormatType="FormatDateTime" /></div>
<div><wx:EditBox ID="ebCountInBy" runat="server" LabelText="Count In By" /></div>
<div><wx:EditBox ID="ebStartAmount" runat="server" LabelText="Start Amount" FormatType="FormatCurrency" Enabled="false" /></div>
<div><wx:EditBox ID="ebCashInDrawer" runat="server" LabelText="Cash In Drawer" FormatType="FormatCurrency" Bind="CashDrawer.CashInAmount" />
<wx:Button ID="button1" runat="server" Text="Cash Counter" Rule="OnCashCounterPopup" />
<wx:Button ID="button2" runat="server" Visible="false" /><wx:Button ID="button3" runat="server" Visible="false" /></div>
</wx:TextTemplate>
<wx:TextTemplate ID="txtComments" runat="server"><wx:HTMLComments ID="htmlComments" runat="server" LabelText="Comments" /></wx:TextTemplate>
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server" Buttons="btnSave:OnSaveClicked:Save;btnClose::Close" />
</form></body></html>
