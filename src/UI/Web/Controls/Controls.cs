/*
 * ASP.NET controls for applet views. Value controls render their Text, and an EditBox shows the
 * applet's validation message for its ID; Button hands its rule, source id and argument to the
 * page, which routes them to the applet. SearchRange builds its two date boxes itself, and
 * CmdSetCurrentTab switches tab panes found on the page.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A control that shows a value: bound (Bind = CompList id + property path) or kept in the applet's control values.
	/// </summary>
	public interface IValueControl
	{
		string ID { get; }
		string UniqueID { get; }
		/// <summary>
		/// A CompList id followed by a property path, as in Address.City; empty when the value
		/// lives in the control values.
		/// </summary>
		string Bind { get; }
		string Text { get; set; }
		bool Required { get; }
		string DataType { get; }
	}

	public class EditBox : WebControl, IValueControl
	{
		public string Bind { get; set; } = "";
		public string Text { get; set; } = "";
		public string Caption { get; set; } = "";
		public bool Required { get; set; }
		public string DataType { get; set; } = "";
		public string TextMode { get; set; } = "";
		public string Items { get; set; } = "";

		protected string Message
		{
			get
			{
				Page page = Page as Page;
				// Reads the applet's ValidationMessages by this control's ID; outside an applet
				// page there is no message.
				return page == null ? null : (string)page.Applet.ValidationMessages[ID];
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Required fields get an asterisk after the caption.
			writer.Write("<label class=\"field\"><span>" + HttpUtility.HtmlEncode(Caption) + (Required ? " *" : "") + "</span>");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			if (!Enabled)
				writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			if (Items != "")
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Select);
				// A leading comma adds an empty first option: Items "A,B" gives "", "A" and "B",
				// and the option equal to Text is selected.
				foreach (string item in ("," + Items).Split(','))
					writer.Write("<option" + (item == Text ? " selected" : "") + ">" + HttpUtility.HtmlEncode(item) + "</option>");
				writer.RenderEndTag();
			}
			else if (TextMode == "MultiLine")
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Textarea);
				writer.WriteEncodedText(Text);
				writer.RenderEndTag();
			}
			else
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
				writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			}
			if (Message != null)
				writer.Write("<span class=\"validation\">" + HttpUtility.HtmlEncode(Message) + "</span>");
			writer.Write("</label>");
		}
	}

	public class DropDownBox : EditBox
	{
	}

	public class HTMLComments : EditBox
	{
		public HTMLComments()
		{
			// A multi-line box whatever else is set, unless Items makes it a select.
			TextMode = "MultiLine";
		}
	}

	public class Label : EditBox
	{
		protected override void Render(HtmlTextWriter writer)
		{
			// Shows only the caption and text, with no input, so the form posts no value for it.
			writer.Write("<span class=\"field\" id=\"" + ClientID + "\">" + (Caption != "" ? "<span>" + HttpUtility.HtmlEncode(Caption) + "</span>" : "") + HttpUtility.HtmlEncode(Text) + "</span>");
		}
	}

	/// <summary>
	/// Raises its Rule with its Argument, as its own or (popup buttons) as the Source control.
	/// </summary>
	public class Button : WebControl, IPostBackEventHandler
	{
		public string Text { get; set; } = "";
		public string Rule { get; set; } = "";
		public string Argument { get; set; }
		public string Source { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<input type=\"submit\" name=\"" + UniqueID + "\" id=\"" + ClientID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\" />");
		}

		public void RaisePostBackEvent(string argument)
		{
			((Page)Page).RaiseRule(Rule, Source ?? ID, Argument == null ? new object[0] : new object[] { Argument });
		}
	}

	public class GroupBox : Panel
	{
		public string Caption { get; set; } = "";

		public override void RenderBeginTag(HtmlTextWriter writer)
		{
			writer.Write("<fieldset id=\"" + ClientID + "\"><legend>" + HttpUtility.HtmlEncode(Caption) + "</legend>");
		}

		public override void RenderEndTag(HtmlTextWriter writer)
		{
			writer.Write("</fieldset>");
		}
	}

	public class NavigationBar : Panel
	{
	}

	public class SearchGridLayout : Panel
	{
	}

	/// <summary>
	/// A date range criterion: the boxes ID + "From" and ID + "To".
	/// </summary>
	public class SearchRange : Panel
	{
		public string Caption { get; set; } = "";

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Created in OnInit so the boxes exist before postback values load; ID Period gives
			// PeriodFrom and PeriodTo.
			Controls.Add(new EditBox { ID = ID + "From", Caption = Caption + " from", DataType = "Date" });
			Controls.Add(new EditBox { ID = ID + "To", Caption = "to", DataType = "Date" });
		}
	}

	public class CmdSetCurrentTab
	{
		private string m_Pane;
		private string m_Tab;

		public CmdSetCurrentTab(string tabPaneId, string tab)
		{
			m_Pane = tabPaneId;
			m_Tab = tab;
		}

		// the pane by its ID or by the end of its client id
		internal void Run(Page page)
		{
			foreach (TabPane pane in Page.FindAll(page, typeof(TabPane)))
			{
				// Matches every pane with that ID or whose client id ends with it, so panes inside
				// naming containers are found too; each match is shown with no URL.
				if (pane.ID == m_Pane || pane.ClientID.EndsWith(m_Pane))
					pane.Show(m_Tab, null);
			}
		}
	}

	public class CmdShowMessageBox
	{
		public enum MessageBoxType
		{
			OK,
			OKCancel
		}

		public enum MessageBoxButton
		{
			Ok,
			Cancel
		}
	}

	// declared by code-behinds; their views do without them
	public class UCCBindOverride : WebControl
	{
	}

	public class AssetControl : WebControl
	{
	}

	public class MenuCommand : WebControl
	{
	}

	public class UserControlContainer : WebControl
	{
	}

	public class GridMapCoordinatorControl : WebControl
	{
	}
}
