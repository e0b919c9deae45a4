<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:EditBox ID="ebDetailCode" Caption="Detail Code" Bind="ServiceInspDetail.DetailCode" Required="true" runat="server" />
<w:EditBox ID="ebDescription" Caption="Description" Bind="ServiceInspDetail.Description" runat="server" />
<w:Button ID="btnCreate" Text="Create" Rule="OnCreateDetail" runat="server" />
<w:Button ID="btnPick" Text="Pick Existing" Rule="OnPickDetail" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
