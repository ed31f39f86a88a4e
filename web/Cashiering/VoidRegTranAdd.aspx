<%@ Page Language="C#" Inherits="Welririx.Cashiering.VoidRegTranAdd" AutoEventWireup="false" %>
<html><head runat="server"><title>Void Register Transaction</title></head><body><form id="form1" runat="server">
<wx:GroupArea ID="GROUPAREA1" runat="server">
<div><wx:EditBox ID="ebUserName" runat="server" LabelText="User Name" /></div>
<div><wx:EditBox ID="ebPassword" runat="server" LabelText="Password" FormatType="FormatPassword" /></div>
<div><wx:EditBox ID="ebVoidReason" runat="server" LabelText="Void Reason" Required="true" /></div>
</wx:GroupArea>
<wx:NavigationBar ID="NavigationBar1" runat="server" Buttons="btnVoid:OnVoidComplete:Void;btnClose:OnVoidClose:Close" />
</form></body></html>
