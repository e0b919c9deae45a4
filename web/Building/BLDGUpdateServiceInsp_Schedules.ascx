<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<w:GroupBox ID="scheduleGroupBox" Caption="Schedule" runat="server">
	<w:EditBox ID="scheduledDateEditBox" Caption="Scheduled" Bind="ServiceInsp.ScheduleDate" runat="server" />
	<w:EditBox ID="startDateEditBox" Caption="Started" Bind="ServiceInsp.StartDate" runat="server" />
	<w:EditBox ID="completedDateEditBox" Caption="Completed" Bind="ServiceInsp.CompletedDate" runat="server" />
	<w:EditBox ID="expireDateEditBox" Caption="Expires" Bind="ServiceInsp.ExpireDate" runat="server" />
</w:GroupBox>
