using System;
using System.Data;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
	/// <summary>
	/// A popup over a result grid (the first grid of its view): select closes it with the grid's state, cancel with false.
	/// </summary>
	public class SearchApplet : ChildVisualApplet
	{
		private DataTable m_Table;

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
