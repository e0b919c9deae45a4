using System;
using System.Collections;

namespace Welririx.UI.Web
{
	/// <summary>
	/// An applet's components by id; a control's Bind path starts with one of these ids.
	/// </summary>
	public class ComponentList
	{
		private Hashtable m_Items = new Hashtable();
		private ChildVisualApplet m_Applet;

		public ComponentList(ChildVisualApplet applet)
		{
			m_Applet = applet;
		}

		public void Add(object component, string id)
		{
			m_Items[id] = component;
		}

		public void Add(string moniker, string id)
		{
			m_Items[id] = m_Applet.NewComponent(moniker);
		}

		public object GetByID(string id)
		{
			return m_Items[id];
		}

		public ICollection Items
		{
			get { return m_Items.Values; }
		}

		public void Clear()
		{
			m_Items.Clear();
		}
	}
}
