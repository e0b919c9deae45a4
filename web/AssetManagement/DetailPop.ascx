<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:Button ID="btnSearch" Text="Search Details" Rule="OnSearchDetails" runat="server" />
<w:Button ID="btnNew" Text="New Detail" Rule="OnNewDetail" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
