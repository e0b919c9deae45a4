/*
 * A web control that lists the bound component's attachments, downloads one, and uploads new ones.
 * OnLoad serves a file and ends the response when the query names an attachment. A posted file
 * becomes a new Attachment row for the owner, and Render lists the rows again through
 * Attachment.Of.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// The files attached to the bound component: a link opens one, Attach uploads one.
	/// </summary>
	public class AttachmentsCtl : WebControl, IPostBackEventHandler
	{
		public string Bind { get; set; } = "";

		private Component Owner
		{
			get { return (Component)((Page)Page).Applet.GetComponentProperty(Bind); }
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Without multipart encoding the browser would not send the file input's content, and
			// Request.Files would be empty.
			Page.Form.Enctype = "multipart/form-data";
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			string key = Page.Request.QueryString["attachment"];
			// The download link carries the attachment key. int.Parse throws on a key that is not
			// a number, and Response.End stops the rest of the page.
			if (key != null)
			{
				Attachment attachment = new Attachment { AttachmentKey = int.Parse(key) };
				attachment.LoadByKey();
				Page.Response.ContentType = "application/octet-stream";
				Page.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + attachment.FileName + "\"");
				Page.Response.BinaryWrite(attachment.Content);
				Page.Response.End();
			}
		}

		public void RaisePostBackEvent(string argument)
		{
			HttpPostedFile file = Page.Request.Files[UniqueID + "$file"];
			// A missing or empty upload adds nothing. Path.GetFileName keeps only the name and
			// drops any client path.
			if (file != null && file.ContentLength > 0)
			{
				byte[] content = new BinaryReader(file.InputStream).ReadBytes(file.ContentLength);
				new Attachment { OwnerTable = Component.MapOf(Owner.GetType()).Table, OwnerKey = Owner.KeyValue, FileName = Path.GetFileName(file.FileName), Content = content }.Add();
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div class=\"attachments\" id=\"" + ClientID + "\"><ul>");
			// Each link keeps the current app query value, so the download request reaches this
			// same control's OnLoad.
			foreach (Attachment attachment in Attachment.Of(Owner))
				writer.Write("<li><a href=\"?app=" + HttpUtility.UrlEncode(Page.Request.QueryString["app"]) + "&amp;attachment=" + attachment.AttachmentKey + "\">" + HttpUtility.HtmlEncode(attachment.FileName) + "</a></li>");
			writer.Write("</ul><input type=\"file\" name=\"" + UniqueID + "$file\" /><input type=\"submit\" name=\"" + UniqueID + "\" value=\"Attach\" /></div>");
		}
	}
}
