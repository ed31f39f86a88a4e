// Stand-in for the Welririx platform: the one web handler (portal, applet start, host page, client script, rule calls).
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	/// <summary>wx.axd: GET portal; GET ?applet=&amp;key=&amp;user= starts an applet; GET ?view=host hosts an .ascx; GET ?js=1 the script; POST a rule call.</summary>
	public class AppletHandler : IHttpHandler, IRequiresSessionState
	{
		public bool IsReusable { get { return false; } }

		public void ProcessRequest(HttpContext ctx)
		{
			HttpRequest q = ctx.Request;
			HttpResponse o = ctx.Response;
			if (q.HttpMethod == "POST")
			{
				Dictionary<string, string> values = new Dictionary<string, string>();
				foreach (string k in q.Form.AllKeys)
					if (k != null && k != "wxi" && k != "wxw" && k != "rule" && k != "src" && k != "arg") values[k] = q.Form[k];
				int level;
				int.TryParse(q.Form["wxw"], out level);
				List<Command> cmds = AppletHost.Call(q.Form["wxi"], level, q.Form["rule"], q.Form["src"], values, q.Form["arg"]);
				o.ContentType = "application/json";
				o.Write(AppletHost.Json(cmds));
			}
			else if (q.QueryString["js"] != null)
			{
				o.ContentType = "application/javascript";
				using (Stream s = typeof(AppletHandler).Assembly.GetManifestResourceStream("Welririx.Web.wx.js")) s.CopyTo(o.OutputStream);
			}
			else if (q.QueryString["view"] == "host") ((IHttpHandler)new HostPage()).ProcessRequest(ctx);
			else if (q.QueryString["applet"] != null) Start(ctx);
			else Portal(ctx, "");
		}

		/// <summary>The portal's applets from appSettings: key "applet:Name", value "Type [key [moniker of the key's component]]".</summary>
		private static List<string[]> Applets()
		{
			List<string[]> list = new List<string[]>();
			foreach (string k in WebConfigurationManager.AppSettings.AllKeys)
				if (k.StartsWith("applet:")) list.Add(new string[] { k.Substring(7), WebConfigurationManager.AppSettings[k] });
			return list;
		}

		private static void Portal(HttpContext ctx, string message)
		{
			string user = WebConfigurationManager.AppSettings["DefaultUser"];
			HttpResponse o = ctx.Response;
			o.ContentType = "text/html";
			o.Write("<!DOCTYPE html>\n<html><head><title>Cashiering</title></head><body><h2>Cashiering</h2>");
			if (message != "") o.Write("<p style=\"color:red\">" + HttpUtility.HtmlEncode(message) + "</p>");
			foreach (string[] a in Applets())
			{
				string[] v = a[1].Split(' ');
				o.Write("<form method=\"get\" action=\"" + AppletHost.Absolute("~/wx.axd") + "\"><input type=\"hidden\" name=\"applet\" value=\"" + HttpUtility.HtmlAttributeEncode(v[0]) + "\" />"
					+ "<b>" + HttpUtility.HtmlEncode(a[0]) + "</b> " + (v.Length > 1 ? "key <input name=\"key\" size=\"6\" /> " : "")
					+ "user <input name=\"user\" size=\"10\" value=\"" + HttpUtility.HtmlAttributeEncode(user) + "\" /> <button type=\"submit\">Start</button></form>");
			}
			o.Write("</body></html>");
		}

		/// <summary>Starts the applet and sends the browser to its first window.</summary>
		private static void Start(HttpContext ctx)
		{
			string type = ctx.Request.QueryString["applet"], key = ctx.Request.QueryString["key"], user = ctx.Request.QueryString["user"];
			if (string.IsNullOrEmpty(user)) user = WebConfigurationManager.AppSettings["DefaultUser"];
			object[] keys = null;
			if (!string.IsNullOrEmpty(key))
			{
				int i;
				object k = int.TryParse(key, out i) ? (object)i : key;
				foreach (string[] a in Applets())
				{
					string[] v = a[1].Split(' ');
					if (v[0] != type || v.Length < 3) continue;
					BusinessComponent c = ServerApplication.NewComponent(v[2]) as BusinessComponent;
					c.ComponentKey = i;
					c.LoadByKey();
					k = c;
				}
				keys = new object[] { k };
			}
			string url = null, message = "The applet opened no window.";
			try
			{
				AppletHost.Start(type, user, keys);
			}
			catch (Exception ex)
			{
				message = ex.Message;
			}
			foreach (Command c in AppletHost.Commands.ToArray())
			{
				if (c.Window != null) continue;
				AppletHost.Commands.Remove(c);
				if (url == null && (string)c.Data["c"] == "open") url = (string)c.Data["url"];
				if ((string)c.Data["c"] == "mb") message = (string)c.Data["msg"];
			}
			if (url != null) ctx.Response.Redirect(url, false);
			else Portal(ctx, message);
		}
	}

	/// <summary>The page for an applet window whose view is a user control (or built by the applet).</summary>
	internal class HostPage : Welririx.UI.Web.Controls.Page
	{
		protected override void OnPreInit(EventArgs e)
		{
			AppRelativeVirtualPath = "~/wx.axd";
			base.OnPreInit(e);
			Controls.Add(new LiteralControl("<!DOCTYPE html>\n<html>"));
			HtmlHead head = new HtmlHead();
			head.Controls.Add(new HtmlTitle());
			Controls.Add(head);
			Controls.Add(new LiteralControl("<body>"));
			HtmlForm form = new HtmlForm { ID = "form1" };
			Controls.Add(form);
			Controls.Add(new LiteralControl("</body></html>"));
			if (Owner != null) Owner.BuildHost(this, form);
			else form.Controls.Add(new LiteralControl("This window is no longer open."));
		}
	}
}
