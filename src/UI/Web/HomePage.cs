using System;
using System.Web;

namespace Welririx.UI.Web
{
	/// <summary>
	/// The home page: "?start=moniker" starts that top-level applet and sends the browser to its view.
	/// </summary>
	public class HomePage : System.Web.UI.Page
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			string moniker = Request.QueryString["start"];
			if (moniker != null)
			{
				ChildVisualApplet applet = ChildVisualApplet.Start(moniker, ChildVisualApplet.SessionTable(Context), null, null, new object[0]);
				Response.Redirect(ChildVisualApplet.TakeNavigation(applet.VContext.Session) ?? "~/Default.aspx");
			}
		}
	}
}
