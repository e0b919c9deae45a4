/*
 * Starts the site's start script on a free loopback port with a database file of its own, and
 * drives its WebForms pages over HTTP the way a browser would. Site passes a temporary database
 * path to the script in WELRIRIX_DB, polls Default.aspx until a request succeeds, and on Dispose
 * stops the script's process group and deletes that file. Browser keeps cookies across requests
 * and scrapes the last response: each Send replaces Url and Html, so Fields, Keys, Checked and the
 * other readers look at the latest page, and Post and Upload send the form back to that page's
 * address.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Welririx.Core.Data;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The site started by the README's start script on a free port, with a database of its own.
	/// </summary>
	public class Site : IDisposable
	{
		public static readonly string Root = FindRoot();
		public readonly string Url;
		/// <summary>
		/// A hyphen-free GUID in the file name gives each Site its own database file.
		/// </summary>
		public readonly string DatabasePath = Path.Combine(Path.GetTempPath(), "welririx-test-" + Guid.NewGuid().ToString("N") + ".db");
		private readonly Process m_Process;

		public Site()
		{
			// Port 0 makes the OS pick a free port; the listener is stopped right away so the site
			// can bind that port itself.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			// setsid puts bash in a new session, so its process id is also the id of the process
			// group that Dispose signals.
			ProcessStartInfo start = new ProcessStartInfo("setsid", "bash start " + port) { WorkingDirectory = Root, UseShellExecute = false };
			start.EnvironmentVariables["WELRIRIX_DB"] = DatabasePath;
			m_Process = Process.Start(start);
			// Up to 120 tries, 500 ms apart (about a minute); any exception, whether a refused
			// connection or the failing Assert in Send, counts as not ready yet.
			for (int i = 0; i < 120; i++)
			{
				try
				{
					new Browser(this).Get("Default.aspx");
					return;
				}
				catch (Exception)
				{
					Thread.Sleep(500);
				}
			}
			throw new TimeoutException("the site did not start");
		}

		public void Dispose()
		{
			// The negative id sends the signal to the whole group (the script and its children);
			// WaitForExit waits only for kill itself.
			Process.Start("kill", "-TERM -- -" + m_Process.Id).WaitForExit();
			File.Delete(DatabasePath);
		}

		// the tests' own database in place of the site's
		public static void FreshDatabase()
		{
			// Each call points the static Database at a new file name and at the site's schema
			// file.
			Database.FilePath = Path.Combine(Path.GetTempPath(), "welririx-rules-" + Guid.NewGuid().ToString("N") + ".db");
			Database.SchemaPath = Path.Combine(Root, "web", "App_Data", "schema.sql");
		}

		// a saved building's InfoViewer, opened through the lookup
		public Browser Reopen(string id)
		{
			// Searches on the building id, then raises the result grid's select event with the
			// first row's key; if no row is found, indexing [0] throws.
			Browser browser = new Browser(this).Start("Welririx.AssetManagement.Building.LookupBuildingAsset").Post(new { EBBuildingID = id }, "btnSearch");
			return browser.Post(target: "gdSearch", argument: "s:" + browser.Keys("gdSearch", "s")[0]);
		}

		private static string FindRoot()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "start")))
				dir = Path.GetDirectoryName(dir);
			return dir;
		}
	}

	/// <summary>
	/// A browser session: keeps cookies, posts the current page's form as a browser does.
	/// </summary>
	public class Browser
	{
		private readonly HttpClient m_Client;
		public string Url;
		public string Html = "";

		public Browser(Site site)
		{
			m_Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(site.Url) };
		}

		private Browser Send(HttpRequestMessage request)
		{
			// Url takes the final request address, so after a redirect later posts go to the page
			// that was actually returned.
			HttpResponseMessage response = m_Client.SendAsync(request).Result;
			Url = response.RequestMessage.RequestUri.ToString();
			Html = response.Content.ReadAsStringAsync().Result;
			// The body is read first so that a failing status reports the page's HTML.
			Assert.True(response.IsSuccessStatusCode, Html);
			return this;
		}

		public Browser Get(string url)
		{
			return Send(new HttpRequestMessage(HttpMethod.Get, url));
		}

		public Browser Start(string applet)
		{
			return Get("Default.aspx?start=" + applet);
		}

		// a field's name: its own, or the one ending in "$" + id
		private string Name(IEnumerable<string> names, string id)
		{
			// Matches WebForms names built by naming containers: "txtName" finds
			// "ctl00$main$txtName". The first match wins, and if nothing matches, the bare id is
			// used as the name.
			return names.FirstOrDefault(n => n == id || n.EndsWith("$" + id)) ?? id;
		}

		public Dictionary<string, string> Fields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
			{
				string name = Attribute(input.Value, "name"), type = Attribute(input.Value, "type");
				// Submit buttons are left out because only the clicked one is posted. Check boxes
				// are left out because only ticked ones are posted, which Checked supplies. Any
				// tag containing "disabled" is dropped.
				if (name != "" && type != "submit" && type != "checkbox" && !input.Value.Contains("disabled"))
					fields[name] = Attribute(input.Value, "value");
			}
			// Only matches textareas whose first attribute is name.
			foreach (Match area in Regex.Matches(Html, "<textarea name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
				fields[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value);
			return fields;
		}

		// fills fields (by id; or posts check boxes, see Checked) and clicks a button, or raises a control's event (grid and tab links)
		public Browser Post(object values = null, string button = null, string target = null, string argument = "")
		{
			Dictionary<string, string> fields = Fields();
			List<KeyValuePair<string, string>> checks = values as List<KeyValuePair<string, string>>;
			// A dictionary is used as it is. A list from Checked is appended unmerged, so the same
			// name can repeat. Any other object is read through its public properties; null gives
			// no values.
			IDictionary<string, string> given = values as IDictionary<string, string> ?? (checks != null ? new Dictionary<string, string>() : (values ?? new object()).GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(values).ToString()));
			foreach (KeyValuePair<string, string> value in given)
				fields[Name(fields.Keys, value.Key)] = value.Value;
			if (button != null)
				fields[Name(Regex.Matches(Html, "type=\"submit\" name=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value), button)] = button;
			if (target != null)
			{
				// Targets are read from __doPostBack calls, whose quotes appear as &#39; in the
				// page.
				fields["__EVENTTARGET"] = Name(Regex.Matches(Html, "__doPostBack\\(&#39;([^&]*)&#39;").Cast<Match>().Select(m => m.Groups[1].Value), target);
				fields["__EVENTARGUMENT"] = argument;
			}
			return Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = new FormUrlEncodedContent(fields.Concat(checks ?? new List<KeyValuePair<string, string>>())) });
		}

		// the check boxes of these rows of a grid, to post
		public List<KeyValuePair<string, string>> Checked(string grid, params string[] keys)
		{
			// If no name ends in grid + "$sel", the name is empty.
			string name = Regex.Match(Html, "name=\"([^\"]*" + grid + "\\$sel)\"").Groups[1].Value;
			return keys.Select(key => new KeyValuePair<string, string>(name, key)).ToList();
		}

		// uploads a file through an attachments control
		public Browser Upload(string control, string fileName, string content)
		{
			string name = Regex.Match(Html, "name=\"([^\"]*" + control + ")\\$file\"").Groups[1].Value;
			MultipartFormDataContent form = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> field in Fields())
				form.Add(new StringContent(field.Value), field.Key);
			// The control's own button is posted as "Attach", and the file goes in the part named
			// name + "$file".
			form.Add(new StringContent("Attach"), name);
			form.Add(new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(content)), name + "$file", fileName);
			return Send(new HttpRequestMessage(HttpMethod.Post, Url) { Content = form });
		}

		// the keys of a grid's row links of one kind: u (edit), d (delete), s (select)
		public string[] Keys(string grid, string kind)
		{
			// For "__doPostBack(&#39;ctl00$gd&#39;,&#39;s:42&#39;)", Keys("gd", "s") gives "42".
			return Regex.Matches(Html, grid + "&#39;,&#39;" + kind + ":([^&]*)&#39;").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		}

		public string Download(string link)
		{
			// Resolves the link against the current page and leaves Url and Html unchanged.
			return m_Client.GetStringAsync(new Uri(new Uri(Url), WebUtility.HtmlDecode(link))).Result;
		}

		private static string Attribute(string tag, string name)
		{
			// Needs a leading space and double quotes; a missing attribute gives "".
			return WebUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value);
		}

		public string Value(string id)
		{
			Dictionary<string, string> fields = Fields();
			// Throws KeyNotFoundException when no field has that id.
			return fields[Name(fields.Keys, id)];
		}

		// a grid's text, without its tags
		public string Grid(string grid)
		{
			// Takes everything from the element whose id ends with grid up to the first following
			// </table>, with tags replaced by spaces and entities left encoded.
			return Regex.Replace(Regex.Match(Html, "id=\"[^\"]*" + grid + "\">.*?</table>", RegexOptions.Singleline).Value, "<[^>]+>", " ");
		}

		// the page's messages and validation messages
		public string Messages()
		{
			// Takes only the text before the first inner tag, joined by "|"; the result is empty
			// when there are none.
			return string.Join("|", Regex.Matches(Html, "class=\"(message|validation)\">([^<]*)").Cast<Match>().Select(m => m.Groups[2].Value));
		}

		public string Text
		{
			get { return WebUtility.HtmlDecode(Regex.Replace(Html, "<[^>]+>", " ")); }
		}
	}
}
