// Stand-in for the Welririx platform: the applet instances of a session, their queued commands and rule calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Web;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.UserInterface;

namespace Welririx.UI.Web
{
	/// <summary>Applets live in the ASP.NET session (a plain in-memory store when there is none).</summary>
	public static class AppletHost
	{
		private class Store
		{
			public Dictionary<string, Applet> Applets = new Dictionary<string, Applet>();
			public List<Command> Outbox = new List<Command>();
			public string Caller;
		}

		private static Store s_Local;
		private static int s_Next;

		private static Store Current
		{
			get
			{
				HttpContext c = HttpContext.Current;
				if (c == null || c.Session == null) return s_Local ?? (s_Local = new Store());
				Store s = c.Session["wx"] as Store;
				if (s == null) c.Session["wx"] = s = new Store();
				return s;
			}
		}

		/// <summary>The commands queued and not yet sent, each for its window.</summary>
		public static List<Command> Commands { get { return Current.Outbox; } }

		/// <summary>The window whose rule call is running (new windows are opened from it).</summary>
		internal static string Caller { get { return Current.Caller; } set { Current.Caller = value; } }

		public static Applet Find(string id)
		{
			Applet a;
			return id != null && Current.Applets.TryGetValue(id, out a) ? a : null;
		}

		internal static void Remove(Applet a) { Current.Applets.Remove(a.Id); }

		public static Applet Start(string type, string user, params object[] keys)
		{
			Applet a;
			Result r = Start(type, user, null, null, keys, out a);
			if (!r.IsSuccess && a != null) a.Page.AddCommand(new CmdShowMessageBox(r.Message, CmdShowMessageBox.MessageBoxType.Critical, CmdShowMessageBox.MessageBoxButton.OK));
			return a;
		}

		/// <summary>Creates the applet by type name, then SetDefaultValues and InitView(key).</summary>
		internal static Result Start(string type, string user, Applet parent, EventDelegate onClose, object[] keys, out Applet applet)
		{
			applet = null;
			Type t = ServerApplication.FindType(type);
			if (t == null || !typeof(Applet).IsAssignableFrom(t)) return new Result(-1, "No applet " + type + ".");
			applet = (Applet)Activator.CreateInstance(t);
			applet.Id = "a" + Interlocked.Increment(ref s_Next);
			applet.UserName = user;
			applet.Parent = parent;
			applet.OnClose = onClose;
			Current.Applets[applet.Id] = applet;
			return applet.Start(keys);
		}

		/// <summary>A rule call from window level of applet id: posted values, then the rule; answers the commands to send.</summary>
		public static List<Command> Call(string id, int level, string rule, string source, IDictionary<string, string> values, string arg)
		{
			Store s = Current;
			Applet a = Find(id);
			if (a == null)
			{
				Command c = new Cmd("mb", "msg", "This window is no longer open.");
				s.Outbox.Add(c);
			}
			else
			{
				s.Caller = a.Key(level);
				try
				{
					a.Receive(level, source, values);
					Result r = rule == "wx:close" ? a.Close(null, new object[0]) : rule == "wx:mb" ? a.Reply(source, arg) : a.ButtonValidates(source) ? a.Invoke(rule, new object[] { source }) : Result.Success;
					if (!r.IsSuccess) a.Page.AddCommand(new CmdShowMessageBox(r.Message, CmdShowMessageBox.MessageBoxType.Critical, CmdShowMessageBox.MessageBoxButton.OK));
					foreach (Applet x in new List<Applet>(s.Applets.Values)) x.RefreshGrids();
				}
				catch (Exception ex)
				{
					Cmd c = new Cmd("mb", "msg", ex.Message);
					c.Window = s.Caller;
					s.Outbox.Add(c);
				}
				s.Caller = null;
			}
			return Take(null);
		}

		/// <summary>Takes the commands for the window key given, or (null) those for windows already shown.</summary>
		internal static List<Command> Take(string window)
		{
			Store s = Current;
			List<Command> take = new List<Command>();
			foreach (Command c in s.Outbox.ToArray())
			{
				string kind = (string)c.Data["c"];
				bool send = window != null ? c.Window == window : c.Window == null || kind == "open" || kind == "close" || kind == "nav" || Shown(c.Window);
				if (!send) continue;
				take.Add(c);
				s.Outbox.Remove(c);
			}
			return take;
		}

		private static bool Shown(string window)
		{
			int dot = window.LastIndexOf('.');
			Applet a = Find(window.Substring(0, dot));
			int level = int.Parse(window.Substring(dot + 1));
			return a != null && level < a.Windows.Count && a.Windows[level].Page != null && a.Windows[level].Page.Rendered;
		}

		internal static string Absolute(string url)
		{
			return HttpContext.Current != null && url.StartsWith("~") ? VirtualPathUtility.ToAbsolute(url.Split('?')[0]) + (url.Contains("?") ? url.Substring(url.IndexOf('?')) : "") : url;
		}

		internal static string Json(object o)
		{
			if (o is Command)
			{
				((Command)o).Data["w"] = ((Command)o).Window;
				o = ((Command)o).Data;
			}
			if (o == null) return "null";
			if (o is bool) return (bool)o ? "true" : "false";
			if (o is int || o is long || o is decimal || o is double) return Convert.ToString(o, CultureInfo.InvariantCulture);
			StringBuilder b = new StringBuilder();
			IDictionary d = o as IDictionary;
			IEnumerable e = o as IEnumerable;
			if (d != null)
			{
				foreach (DictionaryEntry x in d) b.Append(b.Length == 0 ? "{" : ",").Append(Json(x.Key.ToString())).Append(":").Append(Json(x.Value));
				return b.Length == 0 ? "{}" : b.Append("}").ToString();
			}
			if (e != null && !(o is string))
			{
				foreach (object x in e) b.Append(b.Length == 0 ? "[" : ",").Append(Json(x));
				return b.Length == 0 ? "[]" : b.Append("]").ToString();
			}
			b.Append('"');
			foreach (char ch in o.ToString())
			{
				if (ch == '"' || ch == '\\') b.Append('\\').Append(ch);
				else if (ch < ' ' || ch == '<' || ch == '>' || ch == '&') b.AppendFormat("\\u{0:x4}", (int)ch);
				else b.Append(ch);
			}
			return b.Append('"').ToString();
		}
	}
}
