// Stand-in for the Welririx platform: the web controls, rendering plain HTML with their Bind and rule attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.UserInterface;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false)]
	public abstract class WxControl : WebControl
	{
		private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		private string m_Value = "";
		internal bool Filled;

		public string Bind { get; set; } = "";
		public bool Required { get; set; }
		public string LabelText { get; set; } = "";
		public Unit LabelOffset { get; set; }
		public string LabelCssClass { get; set; } = "";
		public EditBox.TextFormats FormatType { get; set; }
		public int DecimalPlaces { get; set; } = 2;
		public string Value { get { return m_Value; } set { m_Value = value ?? ""; Filled = true; } }

		internal Applet Owner { get { Page p = base.Page as Page; return p == null ? null : p.Owner; } }

		internal virtual void Show(object v) { Value = Format(v); }
		internal virtual object Parse(string s, Applet a) { return s; }
		internal string Format(object v) { return Fmt(v, FormatType, DecimalPlaces); }

		/// <summary>Display text: dates by format, enums by their letter code, amounts with their decimals.</summary>
		internal static string Fmt(object v, EditBox.TextFormats f, int places)
		{
			if (v == null) return "";
			if (v is DateTime) return (DateTime)v == DateTime.MinValue ? "" : ((DateTime)v).ToString(f == EditBox.TextFormats.FormatDate ? "MM/dd/yyyy" : "MM/dd/yyyy HH:mm", Inv);
			if (v is Enum)
			{
				int i = Convert.ToInt32(v);
				return i > 32 && i < 127 ? ((char)i).ToString() : v.ToString();
			}
			if (v is decimal || v is double || v is float) return f == EditBox.TextFormats.FormatInteger ? Convert.ToInt64(v).ToString(Inv) : Convert.ToDecimal(v).ToString("F" + places, Inv);
			if (v is bool) return (bool)v ? "true" : "false";
			return Convert.ToString(v, Inv);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (!Filled && Bind != "" && Owner != null) Owner.FillBound(this, false);
		}

		protected static string H(string s) { return HttpUtility.HtmlAttributeEncode(s ?? ""); }
		protected static string T(string s) { return HttpUtility.HtmlEncode(s ?? ""); }
		protected static string R(string rule) { return string.IsNullOrEmpty(rule) ? "" : " data-rule=\"" + H(rule) + "\""; }

		protected string Css(bool size)
		{
			string s = Style.Value ?? "";
			if (size && !Width.IsEmpty) s += ";width:" + Width;
			if (size && !Height.IsEmpty) s += ";height:" + Height;
			return s == "" ? "" : " style=\"" + H(s) + "\"";
		}

		protected string Common()
		{
			return " id=\"" + ClientID + "\" data-wx=\"" + GetType().Name + "\"" + (Bind != "" ? " data-bind=\"" + H(Bind) + "\"" : "") + (Required ? " data-req=\"1\"" : "") + (Enabled ? "" : " disabled=\"disabled\"");
		}

		/// <summary>The wrapper (id_w, positioned by Style) and the label of an input control.</summary>
		protected void Begin(HtmlTextWriter w)
		{
			w.Write("<span id=\"" + ClientID + "_w\" class=\"wx\"" + Css(false) + ">");
			if (LabelText != "") w.Write("<label for=\"" + ClientID + "\"" + (LabelCssClass != "" ? " class=\"" + H(LabelCssClass) + "\"" : "") + (LabelOffset.IsEmpty ? "" : " style=\"display:inline-block;width:" + LabelOffset + "\"") + ">" + T(LabelText) + "</label> ");
		}

		protected string Size()
		{
			string s = (Width.IsEmpty ? "" : "width:" + Width + ";") + (Height.IsEmpty ? "" : "height:" + Height);
			return s == "" ? "" : " style=\"" + s + "\"";
		}
	}

	public class EditBox : WxControl
	{
		public enum TextFormats { FormatText, FormatCurrency, FormatInteger, FormatDate, FormatDateTime, FormatPassword }

		public string Text { get { return Value; } set { Value = value; } }
		public string OnTextChangedRule { get; set; } = "";
		public bool HasPopupButton { get; set; }
		public string PopupRule { get; set; } = "";

		/// <summary>Currency -> decimal, integer -> int (empty 0), dates -> DateTime, else string.</summary>
		internal override object Parse(string s, Applet a)
		{
			s = (s ?? "").Trim();
			CultureInfo inv = CultureInfo.InvariantCulture;
			switch (FormatType)
			{
				case TextFormats.FormatCurrency:
					decimal d;
					decimal.TryParse(s.Replace("$", ""), NumberStyles.Any, inv, out d);
					return d;
				case TextFormats.FormatInteger:
					int i;
					int.TryParse(s, NumberStyles.Any, inv, out i);
					return i;
				case TextFormats.FormatDate:
				case TextFormats.FormatDateTime:
					DateTime t;
					return DateTime.TryParse(s, inv, DateTimeStyles.None, out t) ? t : DateTime.MinValue;
			}
			return s;
		}

		protected override void Render(HtmlTextWriter w)
		{
			Begin(w);
			w.Write("<input type=\"" + (FormatType == TextFormats.FormatPassword ? "password" : "text") + "\" data-v=\"1\" value=\"" + H(Value) + "\"" + Size() + Common() + R(OnTextChangedRule) + " />");
			if (HasPopupButton) w.Write("<button type=\"button\" data-src=\"" + ClientID + "\"" + R(PopupRule) + (Enabled ? "" : " disabled=\"disabled\"") + ">...</button>");
			w.Write("</span>");
		}
	}

	public class Label : WxControl
	{
		public string Text { get { return Value; } set { Value = value; } }

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<span" + Common() + Css(true) + ">" + T(Value) + "</span>");
		}
	}

	public class CheckBox : WxControl
	{
		public string Text { get; set; } = "";
		public bool Checked { get; set; }
		public string OnChangedRule { get; set; } = "";

		internal override void Show(object v)
		{
			Checked = v is bool ? (bool)v : Convert.ToString(v).ToLower() == "true";
			Filled = true;
		}

		internal override object Parse(string s, Applet a) { return s == "true"; }

		protected override void Render(HtmlTextWriter w)
		{
			Begin(w);
			w.Write("<input type=\"checkbox\" data-v=\"1\"" + Common() + R(OnChangedRule) + (Checked ? " checked=\"checked\"" : "") + " /><label for=\"" + ClientID + "\">" + T(Text) + "</label></span>");
		}
	}

	public class DropDownBox : WxControl
	{
		public string Items { get; set; } = "";
		public string OnChangedRule { get; set; } = "";

		protected override void Render(HtmlTextWriter w)
		{
			Begin(w);
			w.Write("<select data-v=\"1\"" + Size() + Common() + R(OnChangedRule) + ">");
			foreach (string item in Items.Split(';'))
			{
				string[] p = item.Split(new char[] { ':' }, 2);
				if (item == "" && Items != "") continue;
				w.Write("<option value=\"" + H(p[0]) + "\"" + (p[0] == Value ? " selected=\"selected\"" : "") + ">" + T(p.Length > 1 ? p[1] : p[0]) + "</option>");
			}
			w.Write("</select></span>");
		}
	}

	public class HTMLComments : WxControl
	{
		protected override void Render(HtmlTextWriter w)
		{
			Begin(w);
			w.Write("<textarea rows=\"4\" cols=\"60\" data-v=\"1\"" + Size() + Common() + ">" + T(Value) + "</textarea></span>");
		}
	}

	public class SubProcessBox : WxControl
	{
		public string Inner { get; set; } = "";

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<div" + Common() + Css(true) + ">" + Inner + "</div>");
		}
	}

	/// <summary>A container: fieldset (GroupBox) or div, with its children.</summary>
	public class GroupBox : WxControl
	{
		public string Text { get; set; } = "";

		protected override void Render(HtmlTextWriter w)
		{
			bool box = GetType() == typeof(GroupBox);
			w.Write(box ? "<fieldset" + Common() + Css(true) + "><legend>" + T(Text) + "</legend>" : "<div" + Common() + Css(true) + ">");
			RenderChildren(w);
			w.Write(box ? "</fieldset>" : "</div>");
		}
	}

	public class GroupArea : GroupBox
	{
	}

	public class TextTemplate : GroupBox
	{
	}

	public class SearchGridLayout : GroupBox
	{
	}

	/// <summary>A from box (id_From) and a to box (id_To) of dates, posted as two values.</summary>
	public class SearchRange : WxControl
	{
		internal override object Parse(string s, Applet a) { return new EditBox { FormatType = EditBox.TextFormats.FormatDateTime }.Parse(s, a); }

		protected override void Render(HtmlTextWriter w)
		{
			Begin(w);
			foreach (string end in new string[] { "_From", "_To" })
				w.Write((end == "_To" ? " - " : "") + "<input type=\"text\" data-v=\"1\" id=\"" + ClientID + end + "\"" + Size() + (Enabled ? "" : " disabled=\"disabled\"") + " />");
			w.Write("</span>");
		}
	}

	public class MenuCommand : WxControl
	{
		public string Text { get; set; } = "";

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<span" + Common() + Css(true) + ">" + T(LabelText) + "</span>");
		}
	}

	/// <summary>A button calling its Rule, or (Commands = name:rule:caption;...) a menu of named commands.</summary>
	public class Button : WxControl
	{
		public string Text { get; set; } = "";
		public string Rule { get; set; } = "";
		public string Commands { get; set; } = "";

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<span id=\"" + ClientID + "_w\" class=\"wx\"" + Css(false) + ">");
			if (Commands == "")
			{
				w.Write("<button type=\"button\" data-src=\"" + ClientID + "\"" + Common() + Size() + R(Rule) + ">" + T(Text) + "</button></span>");
				return;
			}
			w.Write("<button type=\"button\" data-menu=\"1\"" + Common() + Size() + ">" + T(Text) + " &#9662;</button><span class=\"wxmenu\" style=\"display:none\">");
			foreach (string c in Commands.Split(';'))
			{
				string[] p = c.Split(':');
				if (p.Length < 2) continue;
				w.Write("<button type=\"button\" data-cmd=\"" + H(p[0]) + "\" data-src=\"" + ClientID + "\"" + R(p[1]) + ">" + T(p.Length > 2 ? p[2] : p[0]) + "</button>");
			}
			w.Write("</span></span>");
		}
	}

	/// <summary>Internal buttons (id:rule:caption;...); an empty rule closes the window.</summary>
	public class NavigationBar : WxControl
	{
		public string Buttons { get; set; } = "";

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<div class=\"wxnav\"" + Common() + Css(true) + ">");
			foreach (string b in Buttons.Split(';'))
			{
				string[] p = b.Split(':');
				if (p[0] == "") continue;
				string id = ClientID + "_" + p[0];
				string rule = p.Length > 1 && p[1] != "" ? p[1] : "wx:close";
				w.Write("<button type=\"button\" data-btn=\"" + H(p[0]) + "\" id=\"" + id + "\" data-src=\"" + id + "\"" + R(rule) + ">" + T(p.Length > 2 ? p[2] : p[0]) + "</button>");
			}
			w.Write("</div>");
		}
	}

	public class GridColumn : WebControl
	{
		public string Bind { get; set; } = "";
		public string HeaderText { get; set; } = "";
		protected override void Render(HtmlTextWriter w) { }
	}

	/// <summary>Rows of a CompList collection (Bind = its id) or of the search result; the posted value is a GridState.</summary>
	public class Grid : WxControl
	{
		public string KeyField { get; set; } = "";
		public string Filter { get; set; } = "";
		public bool MultiSelect { get; set; }
		public string SelectRule { get; set; } = "";
		internal List<GridState.GridRow> Rows;
		private string m_Html;

		internal List<GridColumn> Columns { get { return Controls.OfType<GridColumn>().ToList(); } }

		private static object Get(object item, string path)
		{
			int dot = path.IndexOf('.');
			return path == "" ? null : PropertyPath.Get(item, dot < 0 ? path : path.Substring(dot + 1));
		}

		/// <summary>Rebinds the rows; sends them when asked or when they changed since last shown.</summary>
		internal void Refresh(Applet a, bool send)
		{
			string old = m_Html;
			List<GridColumn> cols = Columns;
			Rows = new List<GridState.GridRow>();
			IEnumerable src = a == null ? null : a.GridSource(this);
			StringBuilder b = new StringBuilder();
			if (src != null)
				foreach (object item in src)
				{
					GridState.GridRow r = new GridState.GridRow();
					r.Cells.Add(KeyField, Get(item, KeyField));
					b.Append("<tr data-k=\"" + H(Fmt(r.Cells[0].Value, EditBox.TextFormats.FormatText, 2)) + "\">");
					foreach (GridColumn c in cols)
					{
						r.Cells.Add(c.Bind, Get(item, c.Bind));
						b.Append("<td>" + T(Fmt(r.Cells[r.Cells.Count - 1].Value, EditBox.TextFormats.FormatDateTime, 2)) + "</td>");
					}
					Rows.Add(r);
					b.Append("</tr>");
				}
			m_Html = b.ToString();
			Filled = true;
			Page p = base.Page as Page;
			if (p == null || !(send || (old != null && old != m_Html))) return;
			Cmd cmd = new Cmd("grid", "id", ClientID);
			cmd.Data["html"] = m_Html;
			p.AddCommand(cmd);
		}

		internal override void Show(object v) { }

		internal override object Parse(string s, Applet a)
		{
			GridState gs = new GridState { Grid = this, Applet = a };
			List<string> keys = new List<string>((s ?? "").Split(','));
			if (Rows != null)
				foreach (GridState.GridRow r in Rows)
					if (keys.Contains(Fmt(r.Cells[0].Value, EditBox.TextFormats.FormatText, 2))) gs.SelectedRows.Add(r);
			gs.SelectedKey = gs.SelectedRows.Count > 0 ? gs.SelectedRows[0].Cells[0].Value : null;
			return gs;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Rows == null) Refresh(Owner, false);
		}

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<table class=\"wxgrid\" data-v=\"1\"" + Common() + Css(true) + (MultiSelect ? " data-multi=\"1\"" : "") + R(SelectRule) + "><thead><tr>");
			foreach (GridColumn c in Columns) w.Write("<th>" + T(c.HeaderText) + "</th>");
			w.Write("</tr></thead><tbody>" + m_Html + "</tbody></table>");
		}
	}

	/// <summary>Tabs: the pane's value is the selected tab's text; SelectRule runs when a tab is selected.</summary>
	public class TabPane : WxControl
	{
		public string SelectRule { get; set; } = "";

		internal List<TabPage> Pages { get { return Controls.OfType<TabPage>().ToList(); } }

		protected override void AddParsedSubObject(object obj)
		{
			if (obj is TabPage) base.AddParsedSubObject(obj);
		}

		protected override void Render(HtmlTextWriter w)
		{
			List<TabPage> pages = Pages;
			string sel = Value != "" ? Value : pages.Count > 0 ? pages[0].Text : "";
			w.Write("<div data-v=\"1\" data-sel=\"" + H(sel) + "\"" + Common() + Css(true) + R(SelectRule) + "><div class=\"wxtabs\">");
			foreach (TabPage p in pages) w.Write("<button type=\"button\" data-tab=\"" + p.ClientID + "\"" + (p.Text == sel ? " class=\"on\"" : "") + ">" + T(p.Text) + "</button>");
			w.Write("</div>");
			foreach (TabPage p in pages)
			{
				if (p.Text == sel) p.Style.Remove("display");
				else p.Style["display"] = "none";
				p.RenderControl(w);
			}
			w.Write("</div>");
		}
	}

	public class TabPage : WxControl
	{
		internal bool Loaded;
		public string Text { get; set; } = "";
		public string Method { get; set; } = "";
		public string AppletId { get; set; }

		/// <summary>Loads a user control as the tab's content.</summary>
		public Result LoadContent(string url)
		{
			Control uc = Page.LoadControl(url);
			uc.ID = ID + "_uc";
			Controls.Clear();
			Controls.Add(uc);
			Loaded = true;
			return Result.Success;
		}

		protected override void Render(HtmlTextWriter w)
		{
			w.Write("<div" + Common() + Css(true) + ">");
			RenderChildren(w);
			w.Write("</div>");
		}
	}
}
