<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="grdSearch" runat="server" Bind="Search" KeyField="RegisterGroupSetup.RegisterGroupSetupKey">
<wx:GridColumn runat="server" Bind="RegisterGroupSetup.RegisterGroup" HeaderText="Register Group" />
</wx:Grid>
<wx:NavigationBar ID="nvbSearch" runat="server" Buttons="btnSelect:OnSelectClicked:Select;btnClose::Close" />
