<%@ Page Language="C#" Inherits="Welririx.Cashiering.CashDrawerAdded" AutoEventWireup="false" %>
<html><head runat="server"><title>Cash Drawer Added</title></head><body><form id="form1" runat="server">
<wx:GroupBox ID="GroupBox1" runat="server" Text="Cash Drawer Added">
<wx:TextTemplate ID="txtNewDrawer" runat="server"><wx:Label ID="lblNewDrawer" runat="server" Text="The new cash drawer was added." /></wx:TextTemplate>
<div><wx:Label ID="Label1" runat="server" Text="Cash Drawer Number: " /><wx:Label ID="lblCashDrawerNum" runat="server" Bind="CashDrawer.CashDrawerNumber" />
<wx:Button ID="button3" runat="server" Text="Open Drawer" Rule="OnCashDrawerKeyClicked" /></div>
<wx:TextTemplate ID="txtDrawerInfo" runat="server"><wx:Label ID="lblSummary" runat="server" Text="Summary" />
<wx:SubProcessBox ID="spbSummary" runat="server" /></wx:TextTemplate>
</wx:GroupBox>
<wx:Button ID="button2" runat="server" Text="New Drawer" Rule="OnNewDrawerClicked" />
<wx:NavigationBar ID="NavigationBar1" runat="server" Buttons="btnClose::Close" />
</form></body></html>
