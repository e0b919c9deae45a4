<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" %>
<%@ Register TagPrefix="a" TagName="Observation" Src="InspObservationEntry.ascx" %>
<a:Observation ID="ucObservation" runat="server" />
<w:Button ID="btnSave" Text="Save" Rule="OnSaveObservation" runat="server" />
<w:Button ID="btnCancel" Text="Cancel" Rule="CloseModalView" runat="server" />
