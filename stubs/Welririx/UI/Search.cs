// Stand-in for the Welririx platform: the search applet base and the generic search popup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using WxPage = Welririx.UI.Web.Controls.Page;

namespace Welririx.Search
{
	/// <summary>A search form (an .ascx in the host page) whose grids bound to "Search" list the rows matching the criteria.</summary>
	public class SearchApplet : VisualApplet
	{
		private DBOperativeCollection m_Ops = new DBOperativeCollection();

		protected Result InitView(bool search, string url) { return OpenWindow(url, 900, 600); }

		public virtual Result PerformSearch() { return PerformSearchAddingWhereOps(new DBOperativeCollection()); }

		/// <summary>Searches by the operatives given and by each filled search field, on the path it is bound to (a SearchRange: from and to).</summary>
		public Result PerformSearchAddingWhereOps(DBOperativeCollection ops)
		{
			m_Ops = new DBOperativeCollection { new IDOpNestCollection(ops, Concatinator.AND, ops.Inside) };
			foreach (WxControl c in All<WxControl>(Page))
			{
				if (c.Bind == "") continue;
				if (c is EditBox) AddWhere(c, c.ClientID, ComparisonOperator.Equals);
				if (c is SearchRange)
				{
					AddWhere(c, c.ClientID + "_From", ComparisonOperator.GreaterThanOrEquals);
					AddWhere(c, c.ClientID + "_To", ComparisonOperator.LessThanOrEquals);
				}
			}
			RefreshGrids();
			return Result.Success;
		}

		private void AddWhere(WxControl c, string id, ComparisonOperator op)
		{
			string s = Convert.ToString(Raw[id]).Trim();
			if (s != "") m_Ops.Add(new IDOperativeByCommonID("", c.Bind, op, c.Parse(s, this)));
		}

		public virtual Result ClearForm() { return ClearControls(); }
		public virtual Result QuitSearch() { return CloseView(); }

		public Result CleanUp()
		{
			CleanUpStateSettings();
			return Result.Success;
		}

		internal override IEnumerable GridSource(Grid g)
		{
			return g.Bind == "Search" ? Rows(g.KeyField, m_Ops) : base.GridSource(g);
		}
	}
}

namespace Welririx.Resources
{
	/// <summary>Generic search: keys { bool, bool, moniker, field path }; lists the rows of the class the path reaches and returns (GridState, field).</summary>
	public class InspectorPopupApplet : VisualApplet
	{
		public override Result InitView(object key)
		{
			object[] keys = key as object[];
			if (keys == null || keys.Length < 4) return new Result(-1, "No search given.");
			Type t = ServerApplication.FindType(Convert.ToString(keys[2]));
			string[] path = Convert.ToString(keys[3]).Split('.');
			for (int i = 1; t != null && i < path.Length - 1; i++)
			{
				PropertyInfo p = PropertyPath.Find(t, path[i]);
				t = p == null ? null : p.PropertyType.IsInterface ? ServerApplication.FindType(p.PropertyType.Namespace + "." + p.PropertyType.Name.Substring(1)) : p.PropertyType;
			}
			if (t == null) return new Result(-1, "No component for " + keys[3] + ".");
			SaveStateValue("Type", t);
			SaveStateValue("Field", t.Name + "." + path[path.Length - 1]);
			return OpenModalWindow("~/wx.axd?view=host", 500, 450, "Search");
		}

		internal override void BuildHost(WxPage page, Control form)
		{
			Type t = (Type)GetStateValue("Type");
			string field = (string)GetStateValue("Field");
			Grid g = new Grid { ID = "grdInspector", Bind = "Inspector", KeyField = field };
			g.Controls.Add(new GridColumn { Bind = field, HeaderText = field.Substring(field.IndexOf('.') + 1) });
			foreach (string n in new string[] { "Name", "Description" })
				if (PropertyPath.Find(t, n) != null) g.Controls.Add(new GridColumn { Bind = t.Name + "." + n, HeaderText = n });
			form.Controls.Add(g);
			form.Controls.Add(new NavigationBar { ID = "nvbInspector", Buttons = "btnSelect:OnSelect:Select;btnClose::Close" });
		}

		internal override IEnumerable GridSource(Grid g)
		{
			return g.Bind == "Inspector" ? ComponentStore.Select((Type)GetStateValue("Type")) : base.GridSource(g);
		}

		public Result OnSelect()
		{
			GridState gs = GetControlValueContaining("grdInspector") as GridState;
			if (gs == null || gs.SelectedRows.Count == 0) return OpenMessageBox("Select a row.");
			return CloseView(gs, GetStateValue("Field"));
		}
	}
}
