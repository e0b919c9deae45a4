using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A column is declared as a child control. Its ID names the column, and Bind is the path read
	/// from each item.
	/// </summary>
	public class GridColumn : Control
	{
		public string Bind { get; set; } = "";
		public string Caption { get; set; } = "";
		public string DefaultValue { get; set; } = "";
		public bool Hidden { get; set; }
		public bool ReadOnly { get; set; }
		public bool Required { get; set; }
		public bool Editable { get; set; }
	}

	/// <summary>
	/// A grid's rows, selection and deletions, kept in the applet's control values under the grid's ID.
	/// Rows come from the bound collection (Bind: read on Refresh, which a view or tab shown anew does) or from AddData.
	/// </summary>
	public class GridState
	{
		private ChildVisualApplet m_Applet;
		public string Bind = "";
		public string KeyColumn = "";
		public ArrayList Columns = new ArrayList();
		public ArrayList Rows = new ArrayList();
		public ArrayList SelectedRows = new ArrayList();
		/// <summary>
		/// Holds the key of the row deleted by the last "d" post until AcceptEdits clears it.
		/// </summary>
		public ArrayList DeletedKeys = new ArrayList();
		/// <summary>
		/// The row's index in Rows before it was removed.
		/// </summary>
		public int DeletedIndex;
		public object SelectedKey;

		public GridState(ChildVisualApplet applet)
		{
			m_Applet = applet;
		}

		public class GridCellCollection : ArrayList
		{
			/// <summary>
			/// Cells are matched on the column's Bind. The result is null if no cell has it.
			/// </summary>
			public GridCell GetByInternalColumnID(string bind)
			{
				foreach (GridCell cell in this)
				{
					if (cell.Column.Bind == bind)
						return cell;
				}
				return null;
			}
		}

		public class GridRow
		{
			public object Key;
			public GridCellCollection Cells = new GridCellCollection();
		}

		public class GridCell
		{
			public GridColumn Column;
			public object Value;
		}

		public GridColumn Column(string id)
		{
			foreach (GridColumn column in Columns)
			{
				if (column.ID == id)
					return column;
			}
			return null;
		}

		public ComponentCollection Collection
		{
			get { return Bind == "" ? null : m_Applet.GetComponentProperty(Bind) as ComponentCollection; }
		}

		private GridRow NewRow(Func<GridColumn, object> value)
		{
			GridRow row = new GridRow();
			foreach (GridColumn column in Columns)
			{
				row.Cells.Add(new GridCell { Column = column, Value = value(column) });
				if (column.ID == KeyColumn)
					row.Key = value(column);
			}
			return row;
		}

		public GridRow Find(string key)
		{
			foreach (GridRow row in Rows)
			{
				// Keys are compared in string form, because posted arguments arrive as text.
				if (Converter.CastToString(row.Key) == key)
					return row;
			}
			return null;
		}

		// re-reads the bound collection; reload: a collection without unsaved changes is read again from the database
		public Result Refresh(bool reload)
		{
			if (Collection != null)
			{
				// A collection with unsaved changes is never marked stale, so pending adds, edits
				// and removals survive a reload.
				if (reload && Collection.IsClean)
					Collection.Stale = true;
				Rows.Clear();
				foreach (object item in Collection)
					Rows.Add(NewRow(column => column.Bind == "" ? null : Component.ReadPath(item, column.Bind)));
			}
			return Result.Success;
		}

		public Result AcceptEdits()
		{
			DeletedKeys.Clear();
			return Result.Success;
		}

		public void ClearData()
		{
			Rows.Clear();
		}

		// table columns by grid column ID; a table column without one adds a column bound to its caption
		public void AddData(DataTable table, bool append)
		{
			foreach (DataColumn dataColumn in table.Columns)
			{
				// Columns already present are kept, so a table can fill columns declared in
				// markup.
				if (Column(dataColumn.ColumnName) == null)
					Columns.Add(new GridColumn { ID = dataColumn.ColumnName, Bind = dataColumn.Caption, Caption = dataColumn.Caption });
			}
			foreach (DataRow dataRow in table.Rows)
				Rows.Add(NewRow(column => table.Columns.Contains(column.ID) && !(dataRow[column.ID] is DBNull) ? dataRow[column.ID] : null));
		}
	}

	/// <summary>
	/// A grid over a GridState. Optional rules: add, update (per row, the key is the argument), delete (per row),
	/// select (one row, or several with check boxes), an insert row that adds a new item to the bound collection,
	/// and editable columns whose cells are written into the bound items on each post.
	/// </summary>
	[ParseChildren(false), PersistChildren(true)]
	public class Grid : WebControl, IPostBackEventHandler
	{
		private ArrayList m_Data = new ArrayList();
		public string Bind { get; set; } = "";
		public string KeyColumn { get; set; } = "";
		public string AddRule { get; set; } = "";
		public string UpdateRule { get; set; } = "";
		public string UpdateText { get; set; } = "Edit";
		public string DeleteRule { get; set; } = "";
		public string SelectRule { get; set; } = "";
		public string InsertRule { get; set; } = "";
		public bool MultiSelect { get; set; }
		public bool Insert { get; set; }
		public string Caption { get; set; } = "";

		public ArrayList Columns
		{
			get { return Welririx.UI.Web.Controls.Page.FindAll(this, typeof(GridColumn)); }
		}

		private ChildVisualApplet Applet
		{
			get { return ((Page)Page).Applet; }
		}

		public GridState State
		{
			get
			{
				// State lives in the applet's control values under the grid's ID, so it survives
				// posts, and grid IDs must be unique within one applet.
				GridState state = Applet.GetControlValue(ID) as GridState;
				if (state == null)
				{
					state = new GridState(Applet) { Bind = Bind, KeyColumn = KeyColumn };
					foreach (GridColumn column in Columns)
						state.Columns.Add(new GridColumn { ID = column.ID, Bind = column.Bind, Caption = column.Caption, Hidden = column.Hidden, Editable = column.Editable });
					// Tables from AddData are applied only when the state is created, so later
					// AddData calls do not reach an existing state.
					foreach (DataTable table in m_Data)
						state.AddData(table, false);
					Applet.VContext.ControlValues[ID] = state;
				}
				return state;
			}
		}

		// rows given before the grid's state exists
		public void AddData(DataTable table, bool append)
		{
			m_Data.Add(table);
		}

		// a view shown anew shows its collection anew; a post keeps the rows checked in a grid with check boxes
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			GridState state = State;
			// A post writes the edited cells into the items before any rule runs.
			if (!Page.IsPostBack)
				state.Refresh(true);
			else
				TakeEdits(state);
			// On every post the selection is rebuilt from the check boxes, and unknown keys are
			// ignored.
			if (Page.IsPostBack && MultiSelect)
			{
				state.SelectedRows.Clear();
				foreach (string selected in Page.Request.Form.GetValues(UniqueID + "$sel") ?? new string[0])
				{
					if (state.Find(selected) != null)
						state.SelectedRows.Add(state.Find(selected));
				}
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// This makes the page emit its postback script, which the links depend on.
			Page.ClientScript.GetPostBackEventReference(this, "");
		}

		// the argument goes into a script string: its backslashes and apostrophes are escaped
		private string Link(string text, string argument)
		{
			// Example: "u:O'Hara" becomes "u:O\'Hara", and the whole href is then
			// attribute-encoded.
			return "<a href=\"" + HttpUtility.HtmlAttributeEncode(Page.ClientScript.GetPostBackClientHyperlink(this, argument.Replace("\\", "\\\\").Replace("'", "\\'"))) + "\">" + text + "</a> ";
		}

		protected override void Render(HtmlTextWriter writer)
		{
			GridState state = State;
			writer.Write("<div class=\"grid\" id=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Caption) + "<table><tr>" + (MultiSelect ? "<th></th>" : ""));
			foreach (GridColumn column in state.Columns)
				writer.Write(column.Hidden ? "" : "<th>" + HttpUtility.HtmlEncode(column.Caption) + "</th>");
			writer.Write("<th></th></tr>");
			foreach (GridState.GridRow row in state.Rows)
			{
				string key = Converter.CastToString(row.Key);
				writer.Write("<tr>" + (MultiSelect ? "<td><input type=\"checkbox\" name=\"" + UniqueID + "$sel\" value=\"" + HttpUtility.HtmlAttributeEncode(key) + "\" /></td>" : ""));
				foreach (GridState.GridCell cell in row.Cells)
				{
					string text = HttpUtility.HtmlEncode(Converter.CastToString(cell.Value));
					// Cell names carry the row's index. TakeEdits reads them back by item
					// position, so rows must stay in the collection's order.
					writer.Write(cell.Column.Hidden ? "" : "<td>" + (cell.Column.Editable ? "<input type=\"text\" name=\"" + UniqueID + "$cell$" + state.Rows.IndexOf(row) + "$" + cell.Column.ID + "\" value=\"" + text + "\" />" : text) + "</td>");
				}
				// Update and select links carry the row key, while delete carries the row index.
				writer.Write("<td>" + (UpdateRule != "" ? Link(UpdateText, "u:" + key) : "") + (SelectRule != "" && !MultiSelect ? Link("Select", "s:" + key) : "") + (DeleteRule != "" ? Link("Delete", "d:" + state.Rows.IndexOf(row)) : "") + "</td></tr>");
			}
			if (Insert)
			{
				writer.Write("<tr>" + (MultiSelect ? "<td></td>" : ""));
				// The insert row uses the declared columns, so ReadOnly and DefaultValue apply to
				// it.
				foreach (GridColumn column in Columns)
					writer.Write(column.Hidden ? "" : "<td>" + (column.ReadOnly ? "" : "<input type=\"text\" name=\"" + UniqueID + "$new$" + column.ID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(column.DefaultValue) + "\" />") + "</td>");
				writer.Write("<td>" + Link("Insert", "i") + "</td></tr>");
			}
			writer.Write("</table>" + (AddRule != "" ? Link("Add", "a") : "") + (MultiSelect && SelectRule != "" ? Link("Select", "m") : "") + "</div>");
		}

		public void RaisePostBackEvent(string argument)
		{
			GridState state = State;
			// The first character picks the action and the text after "x:" is the key, so "d:3"
			// gives "3". "a", "m" and "i" carry no key.
			string key = argument.Length > 2 ? argument.Substring(2) : "";
			GridState.GridRow row = state.Find(key);
			string rule = "";
			object[] args = new object[0];
			switch (argument.Substring(0, 1))
			{
				case "a":
					rule = AddRule;
					break;
				case "u":
					rule = UpdateRule;
					// The rule gets the row's own key object, or the posted text when no row
					// matches.
					args = new object[] { row == null ? key : row.Key };
					break;
				case "d":
					// The index comes from the last render and must still be within Rows. Only the
					// state's row is removed, and the bound collection is not touched.
					state.DeletedIndex = int.Parse(key);
					state.DeletedKeys = new ArrayList { ((GridState.GridRow)state.Rows[state.DeletedIndex]).Key };
					state.Rows.RemoveAt(state.DeletedIndex);
					rule = DeleteRule;
					break;
				case "s":
					state.SelectedRows = row == null ? new ArrayList() : new ArrayList { row };
					// A single select falls through so SelectedKey is set the same way as for a
					// multi-select.
					goto case "m";
				case "m":
					state.SelectedKey = state.SelectedRows.Count > 0 ? ((GridState.GridRow)state.SelectedRows[0]).Key : null;
					rule = SelectRule;
					break;
				case "i":
					InsertItem(state);
					rule = InsertRule;
					break;
			}
			if (rule != "")
				((Page)Page).RaiseRule(rule, ID, args);
		}

		// the posted cells of editable columns into the bound items, whose rows are then read again
		private void TakeEdits(GridState state)
		{
			int index = 0;
			bool posted = false;
			// The index counts items in collection order, matching the indices used in Render.
			foreach (object item in (IEnumerable)state.Collection ?? new object[0])
			{
				foreach (GridColumn column in Columns)
				{
					string text = Page.Request.Form[UniqueID + "$cell$" + index + "$" + column.ID];
					if (text != null)
						posted |= Write(item, column, text);
				}
				index++;
			}
			if (posted)
				state.Refresh(false);
		}

		// a cell's text into an item; a text that does not convert is refused
		private bool Write(object item, GridColumn column, string text)
		{
			try
			{
				Component.WritePath(item, column.Bind, text);
			}
			catch (Exception exception) when (exception is FormatException || exception is OverflowException)
			{
				Applet.OpenMessageBox("Not a valid " + column.Caption + ": " + text);
				return false;
			}
			return true;
		}

		// a new item of the bound collection from the insert row's cells; an empty required cell is refused
		private void InsertItem(GridState state)
		{
			ComponentCollection collection = state.Collection;
			if (collection != null)
			{
				IComponent item = (IComponent)Activator.CreateInstance(collection.ItemType);
				foreach (GridColumn column in Columns)
				{
					string text = Page.Request.Form[UniqueID + "$new$" + column.ID];
					// A missing input, such as a ReadOnly column, counts as empty.
					if (column.Required && (text ?? "").Trim() == "")
					{
						Applet.OpenMessageBox(column.Caption + " is required.");
						// Returning before Add means a refused item never enters the collection.
						return;
					}
					// A column without a Bind is not written.
					if (text != null && column.Bind != "" && !Write(item, column, text))
						return;
				}
				collection.Add(item);
				state.Refresh(true);
			}
		}
	}
}
