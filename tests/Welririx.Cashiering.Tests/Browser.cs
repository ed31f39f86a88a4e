/*
 * Drives the cashiering site end to end: ServeFixture starts the serve script on a free loopback
 * port and waits for wx.axd to answer, and Browser talks to it with a cookie-keeping client so all
 * requests share one server session. Open scrapes a window page and runs the commands embedded in
 * its wx.init call. Call posts a window's values as a rule call and runs the JSON commands that
 * come back. Run sends each command to the window its key names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using Xunit;

namespace Welririx.Cashiering.Tests
{
	/// <summary>Starts ./serve on a free port for the end-to-end tests and stops it at the end.</summary>
	public sealed class ServeFixture : IDisposable
	{
		private readonly Process m_Serve;
		public readonly string Root;

		public ServeFixture()
		{
			// Walks up from the test binaries until a folder holds a file named serve, which
			// becomes serve's working directory.
			string repo = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(repo, "serve"))) repo = Path.GetDirectoryName(repo.TrimEnd('/'));
			// Port 0 lets the system pick a free port; the listener is stopped at once so serve
			// can bind that port itself.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			Root = "http://127.0.0.1:" + port;
			m_Serve = Process.Start(new ProcessStartInfo("bash", "serve " + port) { WorkingDirectory = repo, UseShellExecute = false });
			// Polls once a second; a failed connection comes out of .Result as AggregateException
			// and is retried until five minutes pass or serve exits.
			using (HttpClient c = new HttpClient())
				for (DateTime end = DateTime.Now.AddMinutes(5); ; Thread.Sleep(1000))
				{
					try { if (c.GetAsync(Root + "/wx.axd").Result.IsSuccessStatusCode) break; }
					catch (AggregateException) { if (DateTime.Now > end || m_Serve.HasExited) throw; }
				}
		}

		public void Dispose()
		{
			Process.Start("kill", "-TERM " + m_Serve.Id).WaitForExit();
			m_Serve.WaitForExit(30000);
		}
	}

	/// <summary>
	/// Test classes that name the collection "serve" share one ServeFixture, and so one server
	/// process.
	/// </summary>
	[CollectionDefinition("serve")]
	public class ServeCollection : ICollectionFixture<ServeFixture> { }

	/// <summary>One browser window: its applet instance and level, and the control values the client script would post.</summary>
	public class Window
	{
		public string Key, Html;
		public Dictionary<string, string> Values = new Dictionary<string, string>();
		public Dictionary<string, List<string[]>> Rows = new Dictionary<string, List<string[]>>();
		public Dictionary<string, bool> Actions = new Dictionary<string, bool>();

		/// <summary>The client id of a control: the id itself or one ending with _id.</summary>
		public string Id(string id)
		{
			// Values keys are tried before grid keys; the first that equals id or ends in _id
			// wins, e.g. "ebCash" finds "x_ebCash", and no match returns id unchanged.
			return Values.Keys.Concat(Rows.Keys).FirstOrDefault(k => k == id || k.EndsWith("_" + id)) ?? id;
		}

		public string this[string id]
		{
			get { string v; return Values.TryGetValue(Id(id), out v) ? v : null; }
			set { Values[Id(id)] = value; }
		}

		/// <summary>Selects grid rows by key (the posted value of a grid).</summary>
		public void Select(string grid, params object[] keys)
		{
			Values[Id(grid)] = string.Join(",", keys);
		}
	}

	/// <summary>Does over HTTP what the stand-in's client script does: opens windows, posts rule calls, applies the commands.</summary>
	public sealed class Browser : IDisposable
	{
		private readonly HttpClient m_Http;
		private readonly string m_Root;
		public readonly List<Window> Windows = new List<Window>();
		public readonly List<string> Messages = new List<string>();
		public string Box;

		public Browser(ServeFixture serve)
		{
			m_Root = serve.Root;
			m_Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
		}

		public Window Last { get { return Windows[Windows.Count - 1]; } }

		/// <summary>
		/// HttpClient follows the handler's redirect to the applet's first window, so the page Open
		/// reads is that window.
		/// </summary>
		public Window Start(string applet, object key = null, string user = "cashier")
		{
			return Open("/wx.axd?applet=Welririx.Cashiering." + applet + "&user=" + user + (key == null ? "" : "&key=" + key));
		}

		public Window Open(string url)
		{
			HttpResponseMessage res = m_Http.GetAsync(m_Root + url).Result;
			string html = res.Content.ReadAsStringAsync().Result;
			Assert.True(res.IsSuccessStatusCode, html);
			Assert.DoesNotContain("Server Error", html);
			Window w = new Window { Html = html };
			// Only tags marked data-v="1" are read: a table's rows, a div's data-sel, a checkbox
			// as "true" or "false", a select's first option marked selected (else ""), a
			// textarea's text, and any other input's value.
			foreach (Match m in Regex.Matches(html, "<(input|select|textarea|table|div)\\b[^>]*data-v=\"1\"[^>]*>"))
			{
				string tag = m.Value, id = Attr(tag, "id");
				if (m.Groups[1].Value == "table") w.Rows[id] = ParseRows(html.Substring(m.Index));
				else if (m.Groups[1].Value == "div") w.Values[id] = Attr(tag, "data-sel");
				else if (tag.Contains("type=\"checkbox\"")) w.Values[id] = tag.Contains("checked") ? "true" : "false";
				else if (m.Groups[1].Value == "select")
				{
					Match o = Regex.Match(html.Substring(m.Index).Split(new[] { "</select>" }, 2, StringSplitOptions.None)[0], "<option value=\"([^\"]*)\" selected");
					w.Values[id] = o.Success ? HttpUtility.HtmlDecode(o.Groups[1].Value) : "";
				}
				else if (m.Groups[1].Value == "textarea") w.Values[id] = HttpUtility.HtmlDecode(Regex.Match(html.Substring(m.Index + tag.Length), "^([^<]*)").Groups[1].Value);
				else w.Values[id] = HttpUtility.HtmlDecode(Attr(tag, "value"));
			}
			// Key becomes "<applet id>.<level>", e.g. "a3.0"; an unquoted id, as in
			// wx.init(null,…) from a page without an applet, fails the assertion.
			Match init = Regex.Match(html, "wx\\.init\\(\"([^\"]+)\",(\\d+),\"[^\"]*\",(.*)\\);</script>");
			Assert.True(init.Success, html);
			w.Key = init.Groups[1].Value + "." + init.Groups[2].Value;
			// The window is added before Run so that commands addressed to its key find it.
			Windows.Add(w);
			Run(w, init.Groups[3].Value);
			return w;
		}

		/// <summary>A rule call from window w: its values, the rule, the source control; the commands are applied.</summary>
		public void Call(Window w, string rule, string source = "", string arg = null)
		{
			string[] key = w.Key.Split('.');
			List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("wxi", key[0]), new KeyValuePair<string, string>("wxw", key[1]),
				new KeyValuePair<string, string>("rule", rule), new KeyValuePair<string, string>("src", w.Id(source)),
			};
			if (arg != null) form.Add(new KeyValuePair<string, string>("arg", arg));
			// Unselected grids are still posted, with an empty value, so the server receives every
			// grid.
			foreach (string id in w.Rows.Keys) if (!w.Values.ContainsKey(id)) form.Add(new KeyValuePair<string, string>(id, ""));
			form.AddRange(w.Values);
			HttpResponseMessage res = m_Http.PostAsync(m_Root + "/wx.axd", new FormUrlEncodedContent(form)).Result;
			Assert.True(res.IsSuccessStatusCode);
			Run(w, res.Content.ReadAsStringAsync().Result);
		}

		/// <summary>Answers the open message box (Yes, No or OK).</summary>
		public void Answer(Window w, string answer)
		{
			// Box is cleared first so that a box raised by the reply can set it again; wx:mb
			// carries the box as source and the answer as arg.
			string box = Box;
			Box = null;
			Call(w, "wx:mb", box, answer);
		}

		private void Run(Window caller, string json)
		{
			foreach (Dictionary<string, object> c in new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(json))
			{
				object wk;
				// Commands without a w key go to the caller; a key that names no open window gives
				// null, and val, acv and grid then do nothing.
				Window w = c.TryGetValue("w", out wk) && wk != null ? Windows.FirstOrDefault(x => x.Key == (string)wk) : caller;
				string id = c.ContainsKey("id") ? (string)c["id"] : null;
				switch ((string)c["c"])
				{
					case "val":
						// Booleans are stored in lower case, the way Open reads checkboxes;
						// numbers are stored in invariant culture.
						if (w != null) w.Values[w.Id(id)] = c["v"] is bool ? c["v"].ToString().ToLower() : Convert.ToString(c["v"], System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "acv":
						if (w != null) w.Actions[(string)c["cmd"]] = (bool)c["v"];
						break;
					case "grid":
						if (w != null) w.Rows[w.Id(id)] = ParseRows("<table><tbody>" + c["html"] + "</tbody></table>");
						break;
					case "mb":
					case "status":
					case "vmsg":
						Messages.Add((string)c["msg"]);
						if (c.ContainsKey("yesno") && (bool)c["yesno"]) Box = (string)c["box"];
						break;
					case "open":
						// The new page's own commands run at once, ahead of the rest of this list.
						Open(((string)c["url"]).Replace(m_Root, ""));
						break;
					case "close":
						Windows.Remove(w);
						break;
					case "nav":
						if (w != null) Windows.Remove(w);
						Open((string)c["url"]);
						break;
				}
			}
		}

		private static string Attr(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
			return m.Success ? m.Groups[1].Value : null;
		}

		private static List<string[]> ParseRows(string html)
		{
			// Rows of the first table become their key followed by their cells, decoded: <tr
			// data-k="7"><td>Cash</td></tr> gives {"7", "Cash"}; . matches no newline, so each row
			// must sit on one line.
			string body = html.Split(new[] { "</table>" }, 2, StringSplitOptions.None)[0];
			return Regex.Matches(body, "<tr data-k=\"([^\"]*)\">(.*?)</tr>").Cast<Match>()
				.Select(r => new[] { HttpUtility.HtmlDecode(r.Groups[1].Value) }.Concat(Regex.Matches(r.Groups[2].Value, "<td>(.*?)</td>").Cast<Match>()
					.Select(d => HttpUtility.HtmlDecode(d.Groups[1].Value))).ToArray()).ToList();
		}

		public void Dispose() { m_Http.Dispose(); }
	}
}
