<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashCounterPopup" AutoEventWireup="false" %>
<html><head runat="server"><title>Cash Counter Popup</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="grbCashCounter" runat="server" Text="Cash Counter" style="position:relative;height:330px">
<div><asp:Image ID="imgCoins" runat="server" /><wx:Label ID="lblCoins" runat="server" Text="Coins" />
<asp:Image ID="imgRolls" runat="server" /><wx:Label ID="lblRolls" runat="server" Text="Rolls" />
<asp:Image ID="imgBills" runat="server" /><wx:Label ID="lblBills" runat="server" Text="Bills" /></div>
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server" Buttons="btnSelect:OnSelect:Select;btnClose::Close" />
</form></body></html>
