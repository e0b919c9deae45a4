/*
 * Runs one request for an applet's view and keeps control values in the applet's context so they
 * outlast the request. OnInit finds and attaches the applet, adds an .ascx view, refills tab panes
 * and adds the message box buttons. OnLoad pushes posted text into bound properties and control
 * values, and controls then raise rules. OnPreRender either redirects to a pending navigation or
 * writes texts, enabled states and the header back, then detaches the applet.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A view of an applet (found by the "app" query value): loads control values into the applet and its bound
	/// components, runs the raised rule, then shows the values again, or sends the browser to the view asked for.
	/// An .ascx view is loaded into the form of the host page.
	/// </summary>
	public class Page : System.Web.UI.Page
	{
		/// <summary>
		/// Commands queued by AddCommand; OnPreRender runs them before values are synchronized,
		/// casting each one to CmdSetCurrentTab.
		/// </summary>
		private ArrayList m_Commands = new ArrayList();
		/// <summary>
		/// Each control handled by ShowValue, mapped to the text it got then; OnPreRender compares
		/// against it to tell whether code changed Text afterwards.
		/// </summary>
		private Hashtable m_Shown = new Hashtable();
		/// <summary>
		/// Bound controls whose posted text failed to convert, mapped to that text; OnPreRender
		/// leaves their Text as typed instead of rereading the property.
		/// </summary>
		private Hashtable m_Invalid = new Hashtable();
		/// <summary>
		/// Set when OnPreRender redirects, so that Render writes nothing.
		/// </summary>
		private bool m_Redirected;
		public ChildVisualApplet Applet;

		public string HeaderTitle { get; set; }

		public string ViewPage
		{
			// For example, a ViewUrl of ~/Views/Order.ascx gives Order.ascx.
			get { return Path.GetFileName(Applet.ViewUrl); }
		}

		private Hashtable ControlValues
		{
			get { return Applet.VContext.ControlValues; }
		}

		public void AddCommand(object command)
		{
			m_Commands.Add(command);
		}

		/// <summary>
		/// Depth first: a control's descendants are searched before its next sibling, so the first
		/// match in document order wins, and the result is null when nothing matches.
		/// </summary>
		public static Control Find(Control root, string id)
		{
			foreach (Control control in root.Controls)
			{
				Control found = control.ID == id ? control : Find(control, id);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Collects every descendant of root (not root itself) that is assignable to type, in
		/// document order, into one list shared down the recursion.
		/// </summary>
		public static ArrayList FindAll(Control root, Type type, ArrayList found = null)
		{
			found = found ?? new ArrayList();
			foreach (Control control in root.Controls)
			{
				if (type.IsInstanceOfType(control))
					found.Add(control);
				FindAll(control, type, found);
			}
			return found;
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			Applet = ChildVisualApplet.Find(ChildVisualApplet.SessionTable(Context), Request.QueryString["app"]);
			if (Applet == null)
			{
				// Redirect(url) ends the response, so nothing below runs without an applet.
				Response.Redirect("~/Default.aspx?msg=" + HttpUtility.UrlEncode("That window is closed."));
				return;
			}
			Applet.Attach(this);
			if (Applet.ViewUrl.EndsWith(".ascx"))
			{
				Control view = LoadControl(Applet.ViewUrl);
				// The fixed ID keeps the view's control IDs, and so their posted names, the same
				// on every request.
				view.ID = "_ctl0";
				Form.Controls.Add(view);
			}
			// Runs after the view is added so that panes inside it are found, and in OnInit so
			// that reloaded tab content exists before posted values and events are handled.
			foreach (TabPane pane in FindAll(this, typeof(TabPane)))
				pane.Restore();
			AddMessageBox();
		}

		// OK and Cancel for a message box that waits for an answer
		private void AddMessageBox()
		{
			Control ok = Find(this, "btnBoxOk");
			// The buttons are created once; later calls only show or hide them, which OnPreRender
			// needs after a rule has opened or answered a box.
			if (Applet.MessageBoxDelegate != null && ok == null)
			{
				// Both go in at index 0, in this order, so OK ends up before Cancel at the top of
				// the form.
				Form.Controls.AddAt(0, new Button { ID = "btnBoxCancel", Text = "Cancel", Rule = "MessageBox", Argument = "Cancel" });
				Form.Controls.AddAt(0, new Button { ID = "btnBoxOk", Text = "OK", Rule = "MessageBox", Argument = "Ok" });
			}
			else if (ok != null)
				ok.Visible = Find(this, "btnBoxCancel").Visible = Applet.MessageBoxDelegate != null;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Browsers do not post disabled fields, so their Request.Form entry is null and
			// ShowValue falls back to the stored value.
			foreach (IValueControl control in FindAll(this, typeof(IValueControl)))
				ShowValue(control, IsPostBack ? Request.Form[control.UniqueID] : null);
			Applet.ShowView(IsPostBack);
		}

		// posted text, else the applet's last value, else the bound value, else the markup text
		private void ShowValue(IValueControl control, string posted)
		{
			string text = posted;
			if (text != null && control.Bind != "")
			{
				try
				{
					// Only posted text reaches the component; a conversion failure keeps the text
					// shown and marks the control invalid rather than failing the request.
					Applet.SetComponentProperty(control.Bind, text);
				}
				catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
				{
					m_Invalid[control] = text;
				}
			}
			if (text == null)
				text = ControlValues.Contains(control.ID) ? Converter.CastToString(ControlValues[control.ID]) : (control.Bind != "" ? BoundText(control) : control.Text);
			// Stored under the control's ID, the shown text becomes the fallback on the next
			// request.
			ControlValues[control.ID] = control.Text = text;
			m_Shown[control] = text;
			if (Applet.DisabledControls.Contains(control.ID))
				((WebControl)control).Enabled = false;
		}

		private string BoundText(IValueControl control)
		{
			return Converter.CastToString(Applet.GetComponentProperty(control.Bind));
		}

		public void RaiseRule(string rule, string sourceId, params object[] args)
		{
			// The message box buttons pass "Ok" or "Cancel" as the first argument; every other
			// rule goes to the applet with its source ID.
			if (rule == "MessageBox")
				Applet.AnswerMessageBox((string)args[0]);
			else
				Applet.RunRule(rule, sourceId, args);
		}

		// false, with messages, when a required control is empty or a value does not convert to its type
		public bool ValidateControls()
		{
			bool valid = true;
			foreach (IValueControl control in FindAll(this, typeof(IValueControl)))
			{
				// Reads the stored value rather than the posted form, so it sees what OnLoad
				// recorded.
				string text = Converter.CastToString(ControlValues[control.ID]).Trim(), message = null;
				Type type = control.DataType == "Number" ? typeof(double) : control.DataType == "Date" ? typeof(DateTime) : null;
				object bound = control.Bind == "" ? null : Applet.GetComponentProperty(control.Bind);
				// A bound non-string value type overrides DataType: an int property checks the
				// text as int even when DataType is "Date", and its message then says "number".
				if (bound != null && !(bound is string) && bound.GetType().IsValueType)
					type = bound.GetType();
				// Required is checked first, so an empty required control only gets "Required".
				if (control.Required && text == "")
					message = "Required";
				else if (type != null)
				{
					try
					{
						Converter.ChangeType(text, type);
					}
					catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException)
					{
						message = "Not a valid " + (type == typeof(DateTime) ? "date" : "number");
					}
				}
				if (message != null)
				{
					Applet.SetValidationMessage(control.ID, message);
					valid = false;
				}
			}
			return valid;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// A pending navigation wins over rendering; the redirect does not end the response, so
			// Render must skip its output.
			string target = ChildVisualApplet.TakeNavigation(Applet.VContext.Session);
			if (target != null)
			{
				Applet.Detach();
				m_Redirected = true;
				Response.Redirect(target, false);
				Context.ApplicationInstance.CompleteRequest();
				return;
			}
			foreach (CmdSetCurrentTab command in m_Commands)
				command.Run(this);
			foreach (IValueControl control in FindAll(this, typeof(IValueControl)))
			{
				// Controls first seen now, such as content loaded by a rule, get the full
				// ShowValue fallback; valid bound ones reread a property the rule may have
				// changed; the rest take the stored value unless code set Text since OnLoad.
				if (!m_Shown.Contains(control))
					ShowValue(control, null);
				else if (control.Bind != "" && !m_Invalid.Contains(control))
					control.Text = BoundText(control);
				else if (control.Text == (string)m_Shown[control])
					control.Text = Converter.CastToString(ControlValues[control.ID]);
				ControlValues[control.ID] = control.Text;
				// The enabled state is written back so that the next request's ShowValue disables
				// the same controls.
				if (((WebControl)control).Enabled)
					Applet.DisabledControls.Remove(control.ID);
				else
					Applet.DisabledControls[control.ID] = true;
			}
			// Runs again because a rule may have opened or answered a message box.
			AddMessageBox();
			string header = "<a href=\"" + ResolveUrl("~/Default.aspx") + "\">Home</a><h2>" + HttpUtility.HtmlEncode(Applet.Title != "" ? Applet.Title : HeaderTitle) + "</h2>";
			foreach (string message in Applet.Messages)
				header += "<p class=\"message\">" + HttpUtility.HtmlEncode(message) + "</p>";
			// Added last at index 0, so the header sits above the message box buttons;
			// Applet.Title is used unless it is empty.
			Form.Controls.AddAt(0, new LiteralControl(header));
			Applet.Detach();
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (m_Redirected)
				return;
			base.Render(writer);
			// Cleared only after a real render, so messages kept over a redirect still show on the
			// next view.
			Applet.Messages.Clear();
			Applet.ValidationMessages.Clear();
		}

		protected override void OnUnload(EventArgs e)
		{
			Database.Rollback();
			base.OnUnload(e);
		}
	}

	public class InfoViewerPage : Page
	{
	}
}
