/*
 * Holds tab pages whose loaded content and current choice live in the applet's control values, in
 * a table under the pane's ID: key "" names the current page, and each page ID maps to the url
 * last loaded into it. The host Page calls Restore in OnInit to reload that content. A clicked tab
 * posts back its page ID, and then either the page's rule runs or the page is simply selected.
 * LoadContent fills a page and selects it, and only the current page renders.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// Tab pages; a click on a tab raises its Method with the page's ID. What a page loaded stays loaded
	/// (kept in the applet's control values under the pane's ID).
	/// </summary>
	[ParseChildren(false), PersistChildren(true)]
	public class TabPane : WebControl, IPostBackEventHandler
	{
		protected override void AddParsedSubObject(object obj)
		{
			// Markup text and any other controls between the pages are dropped.
			if (obj is TabPage)
				Controls.Add((Control)obj);
		}

		private Hashtable State
		{
			get
			{
				// Assumes the host is this library's Page with an attached applet.
				Hashtable values = ((Page)Page).Applet.VContext.ControlValues;
				Hashtable state = values[ID] as Hashtable;
				if (state == null)
					values[ID] = state = new Hashtable();
				return state;
			}
		}

		private string Current
		{
			// Example: with no stored choice and pages tabA and tabB, tabA is current; a pane with
			// no pages gives "".
			get { return (string)State[""] ?? (Controls.Count > 0 ? Controls[0].ID : ""); }
		}

		internal void Restore()
		{
			foreach (TabPage page in Controls)
			{
				// Pages that were never loaded keep their markup content.
				if (State[page.ID] != null)
					page.Fill((string)State[page.ID]);
			}
		}

		// makes the page current, loading url into it first when one is given
		public Result Show(string pageId, string url)
		{
			TabPage page = Welririx.UI.Web.Controls.Page.Find(this, pageId) as TabPage;
			if (page != null)
			{
				if (url != null)
				{
					// The url is saved before filling so that Restore reloads it, and grids in the
					// new content are refreshed.
					page.Fill((string)(State[pageId] = url));
					foreach (Grid grid in Welririx.UI.Web.Controls.Page.FindAll(page, typeof(Grid)))
						grid.State.Refresh(true);
				}
				State[""] = pageId;
			}
			// Success even when no page has that ID.
			return Result.Success;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Registers the postback script that the tab links call.
			Page.ClientScript.GetPostBackEventReference(this, "");
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div class=\"tabs\" id=\"" + ClientID + "\">");
			foreach (TabPage page in Controls)
				writer.Write("<a class=\"" + (page.ID == Current ? "tab current" : "tab") + "\" href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, page.ID)) + "\">" + HttpUtility.HtmlEncode(page.Caption) + "</a> ");
			foreach (TabPage page in Controls)
			{
				if (page.ID == Current)
					page.RenderControl(writer);
			}
			writer.Write("</div>");
		}

		public void RaisePostBackEvent(string pageId)
		{
			TabPage page = Welririx.UI.Web.Controls.Page.Find(this, pageId) as TabPage;
			// A page with a Method raises that rule with the pane as source and the page ID as
			// argument, leaving any loading and selection to the rule.
			if (page != null && page.Method != "")
				((Page)Page).RaiseRule(page.Method, ID, pageId);
			else
				Show(pageId, null);
		}
	}

	public class TabPage : Panel
	{
		/// <summary>
		/// Not kept between requests, so the first Fill of each request always loads.
		/// </summary>
		private string m_Url;
		public string Caption { get; set; } = "";
		public string Method { get; set; } = "";
		public string AppletId { get; set; }

		public Result LoadContent(string url)
		{
			// Requires the page's Parent to be its TabPane.
			return ((TabPane)Parent).Show(ID, url);
		}

		internal void Fill(string url)
		{
			// For the same url, the existing content and its state are kept rather than reloaded.
			if (m_Url != url)
			{
				Control content = Page.LoadControl(url);
				// A stable ID keeps the loaded controls' posted names matching across requests.
				content.ID = ID + "_content";
				Controls.Clear();
				Controls.Add(content);
				m_Url = url;
			}
		}
	}
}
