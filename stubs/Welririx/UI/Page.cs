// Stand-in for the Welririx platform: the page bases; a page renders for one window of an applet.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.UserInterface;

namespace Welririx.UI.Web.Controls
{
	public class Page : System.Web.UI.Page
	{
		internal Applet Owner;
		internal int Level;
		internal bool Rendered;

		public string HeaderTitle { get; set; }
		public string ImagePath { get { return "~/images"; } }
		public string ViewPage { get { return Owner != null && Level < Owner.Windows.Count ? Owner.Windows[Level].Url : ""; } }

		/// <summary>Queues a command for this page's window.</summary>
		public Result AddCommand(Command cmd)
		{
			if (Owner == null) return Result.Success;
			cmd.Window = Owner.Key(Level);
			if (cmd is CmdSetControlValue && !(cmd.Data["v"] is bool))
			{
				WxControl c = Applet.Find(this, (string)cmd.Data["id"]) as WxControl;
				cmd.Data["v"] = c != null ? c.Format(cmd.Data["v"]) : WxControl.Fmt(cmd.Data["v"], EditBox.TextFormats.FormatText, 2);
			}
			AppletHost.Commands.Add(cmd);
			return Result.Success;
		}

		protected override void OnPreInit(EventArgs e)
		{
			base.OnPreInit(e);
			EnableViewState = false;
			Owner = AppletHost.Find(Request.QueryString["wxi"]);
			int.TryParse(Request.QueryString["wxw"], out Level);
			if (Owner == null || Level >= Owner.Windows.Count)
			{
				Owner = null;
				return;
			}
			Owner.Windows[Level].Page = this;
			Owner.Current = Level;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Owner != null)
			{
				Result r;
				AppletHost.Caller = Owner.Key(Level);
				try
				{
					r = Owner.Opened(this);
				}
				catch (Exception ex)
				{
					r = new Result(-1, ex.Message);
				}
				AppletHost.Caller = null;
				if (!r.IsSuccess) AddCommand(new CmdShowMessageBox(r.Message, CmdShowMessageBox.MessageBoxType.Critical, CmdShowMessageBox.MessageBoxButton.OK));
				if (string.IsNullOrEmpty(HeaderTitle)) HeaderTitle = Owner.Windows[Level].Title;
			}
			Control f = (Control)Form ?? this;
			if (!string.IsNullOrEmpty(HeaderTitle))
			{
				f.Controls.AddAt(0, new LiteralControl("<h2>" + HttpUtility.HtmlEncode(HeaderTitle) + "</h2>"));
				if (Header != null) Title = HeaderTitle;
			}
			f.Controls.Add(new ScriptTag());
		}

		/// <summary>The client script, the window's identity and the commands queued for it.</summary>
		private class ScriptTag : Control
		{
			protected override void Render(HtmlTextWriter w)
			{
				Page p = (Page)Page;
				string h = AppletHost.Absolute("~/wx.axd");
				List<Command> cmds = p.Owner == null ? new List<Command>() : AppletHost.Take(p.Owner.Key(p.Level));
				w.Write("<script src=\"" + h + "?js=1\"></script><script>wx.init(" + AppletHost.Json(p.Owner == null ? null : p.Owner.Id) + "," + p.Level + "," + AppletHost.Json(h) + "," + AppletHost.Json(cmds) + ");</script>");
				p.Rendered = true;
			}
		}
	}

	public class InfoViewerPage : Page
	{
	}
}
