<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="grdSearch" runat="server" Bind="Search" KeyField="CashRegister.CashRegisterKey">
<wx:GridColumn runat="server" Bind="CashRegister.RegisterID" HeaderText="Register ID" />
<wx:GridColumn runat="server" Bind="CashRegister.RegisterGroupSetupKey.RegisterGroup" HeaderText="Register Group" />
</wx:Grid>
<wx:NavigationBar ID="nvbSearch" runat="server" Buttons="btnSelect:OnSelectClicked:Select;btnClose::Close" />
