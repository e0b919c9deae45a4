/*
 * Keeps each applet in the user's session table: Start builds it from a type name, registers it
 * under "Applet_" plus its instance id, sets defaults and calls InitView by reflection. RunRule
 * dispatches a control's rule by method name, and view changes only record a navigation target
 * that TakeNavigation turns into a URL. A child started by CallChildApplet shares its parent's
 * session and page; closing it removes it, passes its messages up and runs the parent's close
 * delegate as a rule with the child's result.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	/// <summary>
	/// An applet: a controller created by its moniker and kept, with its state, in the user's session until it closes.
	/// It shows one view at a time; the controls of the view raise its rules.
	/// </summary>
	public class ChildVisualApplet
	{
		private const string NavigateKey = "NavigateTo";
		private static Hashtable s_LocalStrings;
		/// <summary>
		/// Named values for the applet's lifetime; CleanUpStateSettings empties it when the applet
		/// closes.
		/// </summary>
		private Hashtable m_State = new Hashtable();
		private Hashtable m_LoadedViews = new Hashtable();
		private ComponentList m_CompList;
		private Context m_Context = new Context();
		private ChildVisualApplet m_Parent;
		/// <summary>
		/// Set by Close, so a later Detach does not save state for an applet that has left the
		/// session.
		/// </summary>
		private bool m_Closed;
		public EventDelegate ParentDelegate;
		public Welririx.UI.Web.Controls.Page Page;
		public string ViewUrl = "";
		public string Title = "";
		/// <summary>
		/// Texts queued for display; OpenMessageBox and OpenErrorBox add to it, and Close passes
		/// them on to the parent.
		/// </summary>
		public ArrayList Messages = new ArrayList();
		public Hashtable ValidationMessages = new Hashtable();
		public Hashtable DisabledControls = new Hashtable();
		public EventDelegate MessageBoxDelegate;
		public bool IsNewWindow;
		public bool IsClean;
		public int Width = 800;
		public int Height = 600;

		public ChildVisualApplet()
		{
			m_CompList = new ComponentList(this);
		}

		public string PagePath
		{
			get { return "~"; }
		}

		public Context VContext
		{
			get { return m_Context; }
		}

		public Context Context
		{
			get { return m_Context; }
		}

		public string CurrentUser
		{
			get { return m_Context.CurrentUser; }
		}

		public ComponentList CompList
		{
			get { return m_CompList; }
		}

		#region Runtime
		// the user's shared table; the user is a stand-in name from Web.config (no sign-in service here)
		public static Hashtable SessionTable(HttpContext context)
		{
			Hashtable session = (Hashtable)context.Session["Welririx"];
			if (session == null)
				context.Session["Welririx"] = session = new Hashtable();
			return session;
		}

		public static ChildVisualApplet Start(string moniker, Hashtable session, ChildVisualApplet parent, EventDelegate onClose, object[] args)
		{
			ChildVisualApplet applet = (ChildVisualApplet)Activator.CreateInstance(Type.GetType(moniker, true));
			// Twelve hex digits of a new Guid: the key of the applet in the session and the app
			// value in its URL.
			applet.m_Context.InstanceId = Guid.NewGuid().ToString("N").Substring(0, 12);
			applet.m_Context.Session = session;
			applet.m_Context.CurrentUser = ConfigurationManager.AppSettings["CurrentUser"] ?? "user";
			applet.m_Parent = parent;
			applet.ParentDelegate = onClose;
			applet.Page = parent == null ? null : parent.Page;
			// Registered before InitView runs, because a view request inside it names this id as
			// the navigation target and TakeNavigation must then find it.
			session["Applet_" + applet.m_Context.InstanceId] = applet;
			applet.SetDefaultValues();
			applet.Invoke("InitView", args);
			applet.SaveStateSettings(false);
			return applet;
		}

		public static ChildVisualApplet Find(Hashtable session, string instanceId)
		{
			return (ChildVisualApplet)session["Applet_" + instanceId];
		}

		// where the browser goes after a request: the applet that last asked for its view, or home
		public static string TakeNavigation(Hashtable session)
		{
			string target = (string)session[NavigateKey];
			// Removed so each navigation is taken only once.
			session.Remove(NavigateKey);
			ChildVisualApplet applet = target == null ? null : Find(session, target);
			if (applet == null)
				return target == null ? null : "~/Default.aspx";
			// Example: a target whose ViewUrl ends in .ascx gives ~/View.aspx?app= plus the id; a
			// page URL keeps its own path with the same query. A target that is no live applet,
			// such as home, gives ~/Default.aspx.
			return (applet.ViewUrl.EndsWith(".ascx") ? "~/View.aspx" : applet.ViewUrl) + "?app=" + target;
		}

		private void Navigate(string target)
		{
			m_Context.Session[NavigateKey] = target;
		}

		// the public method of that name whose parameters take the arguments; a params object[] method takes them all
		public Result Invoke(string name, object[] args)
		{
			Result result = Result.Success;
			MethodInfo method = null;
			object[] values = null;
			// Example: args {"5"} with Foo(int) and Foo(string): Foo(int) is kept once "5"
			// converts, but the exact Foo(string) replaces it in either order. Inexact candidates
			// after a kept one are skipped; a null argument counts as exact and becomes the type's
			// default.
			foreach (MethodInfo candidate in GetType().GetMethods())
			{
				ParameterInfo[] parameters = candidate.GetParameters();
				if (candidate.Name != name)
					continue;
				// A single params parameter takes the whole argument array and ends the search at
				// once.
				if (parameters.Length == 1 && parameters[0].IsDefined(typeof(ParamArrayAttribute), false))
				{
					method = candidate;
					values = new object[] { args };
					break;
				}
				bool exact = parameters.Length == args.Length && Array.TrueForAll(parameters, p => args[p.Position] == null || p.ParameterType.IsInstanceOfType(args[p.Position]));
				if (parameters.Length != args.Length || method != null && !exact)
					continue;
				try
				{
					values = new object[args.Length];
					for (int i = 0; i < args.Length; i++)
						values[i] = parameters[i].ParameterType.IsInstanceOfType(args[i]) ? args[i] : Converter.ChangeType(args[i], parameters[i].ParameterType);
					method = candidate;
				}
				catch (Exception exception) when (exception is FormatException || exception is InvalidCastException)
				{
					continue;
				}
				if (exact)
					break;
			}
			if (method == null)
				throw new MissingMethodException(GetType().FullName, name);
			try
			{
				// A void method, or one returning something other than Result, yields Success.
				result = method.Invoke(this, values) as Result ?? result;
			}
			catch (TargetInvocationException exception)
			{
				// Rethrows the method's own exception, so RunRule reports its message rather than
				// the reflection wrapper's.
				throw exception.InnerException;
			}
			return result;
		}

		// a rule raised by a control of the view
		public Result RunRule(string rule, string sourceId, object[] args)
		{
			Result result = Result.Success;
			// Recorded first, so the rule can read through VContext.SourceID which control raised
			// it.
			m_Context.SourceID = sourceId;
			try
			{
				result = Invoke(rule, args);
				// Failures with a message, and any exception, end up in Messages; the rule's
				// Result is still returned, or Success when it threw.
				if (!result.IsSuccess && result.Message != "")
					OpenMessageBox(result.Message);
			}
			catch (Exception exception)
			{
				OpenErrorBox(exception);
			}
			return result;
		}

		internal void Attach(Welririx.UI.Web.Controls.Page page)
		{
			Page = page;
			RetrieveStateSettings();
		}

		internal void ShowView(bool postBack)
		{
			// InitialLoad runs once per view URL, on the first non-postback showing; a later
			// return to the same view does not reload it.
			if (!postBack && !m_LoadedViews.Contains(ViewUrl))
			{
				m_LoadedViews[ViewUrl] = true;
				InitialLoad();
			}
		}

		internal void Detach()
		{
			if (!m_Closed)
				SaveStateSettings(false);
		}

		internal void AnswerMessageBox(string button)
		{
			EventDelegate answer = MessageBoxDelegate;
			// Cleared before the call, so a new box opened by the answer keeps its own delegate.
			MessageBoxDelegate = null;
			if (answer != null)
				answer(button);
		}
		#endregion

		#region Overridables
		protected virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		public virtual Result InitView()
		{
			return Result.Success;
		}

		public virtual Result InitView(object key)
		{
			return Result.Success;
		}

		protected virtual Result InitialLoad()
		{
			return Result.Success;
		}

		protected virtual Result RetrieveStateSettings()
		{
			return Result.Success;
		}

		protected virtual void SaveStateSettings(bool final)
		{
		}

		protected virtual void CleanUpStateSettings()
		{
			m_State.Clear();
		}
		#endregion

		#region Components and state
		public IComponent NewComponent(string moniker)
		{
			return (IComponent)Activator.CreateInstance(Type.GetType(moniker, true));
		}

		// every user sees the same data: there is no security service here
		public IComponent NewComponent(string moniker, string user)
		{
			return NewComponent(moniker);
		}

		// a component with its collections, or a collection, updated in one transaction
		protected Result UpdateInTransaction(IComponent component)
		{
			if (component is IBusinessComponent)
				((IBusinessComponent)component).ProcessCollectionsRecursively = true;
			Result result = component.BeginTransaction("Update");
			result += component.Update();
			// Begin and Update results are joined with +, so a warning from either still commits,
			// while an error or fatal from either rolls back.
			if (result.IsSuccess)
				component.CommitTransaction("Update");
			else
				component.RollBackTransaction("Update");
			return result;
		}

		public object GetStateValue(string name)
		{
			return m_State[name];
		}

		public void SaveStateValue(string name, object value)
		{
			m_State[name] = value;
		}

		public void ClearStateValue(string name)
		{
			m_State.Remove(name);
		}

		// a Bind path: the first segment is a CompList id, the rest a property path
		public object GetComponentProperty(string bind)
		{
			int dot = bind.IndexOf('.');
			object root = CompList.GetByID(dot < 0 ? bind : bind.Substring(0, dot));
			// Example: "Address.City" reads property City of the CompList entry Address; "Address"
			// alone returns the entry; a missing entry gives null.
			return dot < 0 || root == null ? root : Component.ReadPath(root, bind.Substring(dot + 1));
		}

		public void SetComponentProperty(string bind, object value)
		{
			int dot = bind.IndexOf('.');
			// The bind must contain a dot; a missing root component makes the write do nothing.
			object root = CompList.GetByID(bind.Substring(0, dot));
			if (root != null)
				Component.WritePath(root, bind.Substring(dot + 1), value);
		}

		public Result LoadLocalString(ref string text, string key)
		{
			string local = GetLocalString(key);
			if (local != null)
				text = local;
			return Result.Success;
		}

		public string GetLocalString(string key)
		{
			// Loaded once per process from the embedded LocalStrings.txt: each line is split at
			// its first equals sign, so values may contain more; lines with no key are skipped.
			if (s_LocalStrings == null)
			{
				Hashtable strings = new Hashtable();
				using (StreamReader reader = new StreamReader(typeof(ChildVisualApplet).Assembly.GetManifestResourceStream("LocalStrings.txt")))
				{
					for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
					{
						int equals = line.IndexOf('=');
						if (equals > 0)
							strings[line.Substring(0, equals)] = line.Substring(equals + 1);
					}
				}
				s_LocalStrings = strings;
			}
			return (string)s_LocalStrings[key];
		}
		#endregion

		#region Views and child applets
		public void SetViewTabTitle(string title)
		{
			Title = title;
		}

		public Result SetViewPage(string url)
		{
			ViewUrl = url;
			Navigate(m_Context.InstanceId);
			return Result.Success;
		}

		public Result OpenWindow(string url, int width, int height)
		{
			return SetViewPage(url);
		}

		public Result OpenModalWindow(string url, int width, int height, string title)
		{
			Title = title;
			return SetViewPage(url);
		}

		public void ReturnToHomePage()
		{
			Navigate("home");
		}

		public Result CallChildApplet(string moniker, EventDelegate onClose, params object[] args)
		{
			// The child is registered in the same session table and takes this applet's page; a
			// null args becomes an empty list.
			Start(moniker, m_Context.Session, this, onClose, args ?? new object[0]);
			return Result.Success;
		}

		public Result CallChildApplet(string moniker, string name, bool modal, EventDelegate onClose, object[] args)
		{
			return CallChildApplet(moniker, onClose, args);
		}

		public Result CloseModalView()
		{
			return Close(new object[0]);
		}

		public Result CloseModalView(object result)
		{
			return Close(new object[] { result });
		}

		// ends this applet, shows the parent's view again and hands it the result
		private Result Close(object[] keys)
		{
			Result result = Result.Success;
			// State is cleared and the closed flag set before the parent is touched; the parent's
			// navigation is set before its delegate runs, so a view the delegate opens wins.
			CleanUpStateSettings();
			m_Closed = true;
			m_Context.Session.Remove("Applet_" + m_Context.InstanceId);
			if (m_Parent == null)
				ReturnToHomePage();
			else
			{
				m_Parent.Page = Page;
				m_Parent.Messages.AddRange(Messages);
				m_Parent.Navigate(m_Parent.m_Context.InstanceId);
				if (ParentDelegate != null)
					result = m_Parent.RunRule(ParentDelegate.Method.Name, m_Context.SourceID, keys);
				m_Parent.SaveStateSettings(false);
			}
			return result;
		}

		public object GetDelegateProperty(EventDelegate target, string name)
		{
			return Component.ReadPath(target.Target, name);
		}

		public Result ValidateChildApplets()
		{
			return Result.Success;
		}
		#endregion

		#region Messages and controls
		public Result OpenMessageBox(string text)
		{
			Messages.Add(text);
			return Result.Success;
		}

		public Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type, EventDelegate answer, CmdShowMessageBox.MessageBoxButton defaultButton)
		{
			MessageBoxDelegate = answer;
			// Only the text and the answer delegate are kept; AnswerMessageBox later calls the
			// delegate with the button pressed.
			return OpenMessageBox(text);
		}

		public void OpenErrorBox(Exception exception)
		{
			OpenMessageBox("Error: " + exception.Message);
		}

		public void SetValidationMessage(string controlId, string text)
		{
			ValidationMessages[controlId] = text;
		}

		public bool ValidatePageControls()
		{
			// No page to check counts as valid.
			return Page == null || Page.ValidateControls();
		}

		public object GetControlValue(string id)
		{
			return m_Context.ControlValues[id];
		}

		public object GetControlValueContaining(string part)
		{
			foreach (DictionaryEntry entry in m_Context.ControlValues)
			{
				if (entry.Key.ToString().Contains(part))
					return entry.Value;
			}
			return null;
		}

		public void SetControlValue(string id, object value)
		{
			m_Context.ControlValues[id] = Converter.CastToString(value);
			IValueControl control = FindControl(id) as IValueControl;
			if (control != null)
				control.Text = Converter.CastToString(value);
		}

		public object FindControl(string id)
		{
			return Page == null ? null : Welririx.UI.Web.Controls.Page.Find(Page, id);
		}

		// every grid re-reads its bound collection
		protected void UpdateGridStates()
		{
			// Only grid states stored among the control values are refreshed.
			foreach (object value in VContext.ControlValues.Values)
			{
				if (value is GridState)
					((GridState)value).Refresh(true);
			}
		}

		public Result FillTab(string paneId, string pageId, string url)
		{
			Result result = Result.Success;
			TabPane pane = FindControl(paneId) as TabPane;
			if (pane != null)
				result = pane.Show(pageId, url);
			return result;
		}
		#endregion
	}
}
