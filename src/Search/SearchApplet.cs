using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
	/// <summary>
	/// A popup over a result grid (the first grid of its view): select closes it with the grid's state, cancel with false.
	/// A search fills CompList "SearchResults" with rows of m_MONIKER: by the criteria of the m_BIND component
	/// (texts by prefix), or by conditions on their property paths.
	/// </summary>
	public class SearchApplet : ChildVisualApplet
	{
		private DataTable m_Table;

		protected virtual string m_MONIKER
		{
			get { return ""; }
		}

		protected virtual string m_BIND
		{
			get { return ""; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			if (m_MONIKER != "")
				CompList.Add(m_MONIKER, m_BIND);
			return result;
		}

		public virtual Result PerformSearch()
		{
			return ShowResults(ComponentCollection.Like((Component)CompList.GetByID(m_BIND)), item => true);
		}

		public Result PerformSearchAddingWhereOps(DBOperativeCollection operatives)
		{
			return ShowResults(new ComponentCollection(Type.GetType(m_MONIKER, true)), operatives.Matches);
		}

		// the rows loaded that the condition keeps
		protected Result ShowResults(ComponentCollection results, Predicate<object> keep)
		{
			Result result = results.Load();
			foreach (IComponent item in results)
			{
				if (!keep(item))
					results.Remove(item);
			}
			CompList.Add(results, "SearchResults");
			UpdateGridStates();
			if (results.Count == 0)
				OpenMessageBox("No records found.");
			return result;
		}

		public Result InitView(bool isPopup, bool multiSelect, string url, DataTable table)
		{
			m_Table = table;
			return OpenModalWindow(url, Width, Height, Title);
		}

		protected Grid ResultGrid
		{
			get { return Page == null ? null : Welririx.UI.Web.Controls.Page.FindAll(Page, typeof(Grid))[0] as Grid; }
		}

		protected override Result InitialLoad()
		{
			if (m_Table != null)
				ResultGrid.State.AddData(m_Table, false);
			return Result.Success;
		}

		public Result OnSelect()
		{
			return CloseModalView(GetControlValue(VContext.SourceID));
		}

		public Result OnCancel()
		{
			return CloseModalView(false);
		}
	}
}
