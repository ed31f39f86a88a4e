// Stand-in for the Welririx platform: the commands a rule queues for the client script, and the grid state.
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.UI.Web.UserInterface;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A command for one window; Data is what the client script receives.</summary>
	public abstract class Command
	{
		internal string Window;
		public readonly Dictionary<string, object> Data = new Dictionary<string, object>();

		protected Command(string kind, string name, object value)
		{
			Data["c"] = kind;
			if (name != null) Data[name] = value;
		}
	}

	internal class Cmd : Command
	{
		public Cmd(string kind) : base(kind, null, null) { }
		public Cmd(string kind, string name, object value) : base(kind, name, value) { }
	}

	public class CmdSetControlValue : Command
	{
		public CmdSetControlValue(string id, object value) : base("val", "id", id) { Data["v"] = value; }
	}

	public class CmdSetInternalButtonDisabled : Command
	{
		public CmdSetInternalButtonDisabled(string barId, string buttonId, bool disabled) : base("btn", "id", barId)
		{
			Data["btn"] = buttonId;
			Data["v"] = disabled;
		}
	}

	public class CmdShowMessageBox : Command
	{
		public enum MessageBoxType { Warn, Warning, Critical, YesNo }
		public enum MessageBoxButton { OK }

		public CmdShowMessageBox(string message, MessageBoxType type, MessageBoxButton button) : base("mb", "msg", message)
		{
			Data["yesno"] = type == MessageBoxType.YesNo;
		}
	}

	public class CmdSetValidationMsg : Command
	{
		public CmdSetValidationMsg(string id, string message) : base("vmsg", "id", id) { Data["msg"] = message; }
	}

	public class CmdSetActionButtonCommandsVisibility : Command
	{
		public CmdSetActionButtonCommandsVisibility(string id, bool isAction, string command, bool visible) : base("acv", "id", id)
		{
			Data["cmd"] = command;
			Data["v"] = visible;
		}
	}

	public class CmdSetTextTemplateVisibility : Command
	{
		public CmdSetTextTemplateVisibility(string id, bool visible) : base("attr", "id", id)
		{
			Data["attr"] = "Visible";
			Data["v"] = visible;
		}
	}

	public class CmdUpdateRecordSuccess : Command
	{
		public CmdUpdateRecordSuccess() : base("status", "msg", "Record updated.") { }
	}

	/// <summary>A grid's posted selection: the selected rows with their cells (key field first, then the columns).</summary>
	public class GridState
	{
		internal Grid Grid;
		internal Applet Applet;
		public List<GridRow> SelectedRows = new List<GridRow>();
		public object SelectedKey;

		public Result Refresh(bool reload)
		{
			if (Grid != null) Grid.Refresh(Applet, true);
			return Result.Success;
		}

		public Result ClearSelections()
		{
			SelectedRows.Clear();
			SelectedKey = null;
			return Result.Success;
		}

		/// <summary>The selected rows by their int key.</summary>
		public Hashtable GetSelectedList()
		{
			Hashtable h = new Hashtable();
			foreach (GridRow r in SelectedRows) h[Converter.CastToInt(r.Cells[0].Value)] = r;
			return h;
		}

		public class GridRow
		{
			public GridCells Cells = new GridCells();
		}

		public class GridCell
		{
			public object Value;
		}

		public class GridCells
		{
			private List<string> m_Names = new List<string>();
			private List<GridCell> m_Cells = new List<GridCell>();

			public void Add(string name, object value)
			{
				m_Names.Add(name);
				m_Cells.Add(new GridCell { Value = value });
			}

			public int Count { get { return m_Cells.Count; } }
			public GridCell this[int i] { get { return i < m_Cells.Count ? m_Cells[i] : new GridCell(); } }
			public GridCell this[string name] { get { int i = m_Names.IndexOf(name); return i < 0 ? new GridCell() : m_Cells[i]; } }
		}
	}
}
