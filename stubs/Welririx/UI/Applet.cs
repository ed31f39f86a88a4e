// Stand-in for the Welririx platform: the applet base, its state, components, windows and rule calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using WxPage = Welririx.UI.Web.Controls.Page;

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] args);
}

namespace Welririx.UI.Web.UserInterface
{
	public abstract class Applet
	{
		internal class Window
		{
			public string Url, Title;
			public int Width, Height;
			public WxPage Page;
		}

		internal string Id, UserName;
		internal Applet Parent;
		internal EventDelegate OnClose;
		internal List<Window> Windows = new List<Window>();
		internal int Current;
		internal Hashtable Raw = new Hashtable();
		private Hashtable m_State = new Hashtable();
		private Hashtable m_Boxes = new Hashtable();
		private int m_BoxCount;
		private ComponentList m_CompList;
		private ViewContext m_Context;
		private IAccessUser m_User;
		private WxPage m_Blank;

		protected Applet()
		{
			m_CompList = new ComponentList(this);
			m_Context = new ViewContext(this);
		}

		protected virtual string PageUrl { get { return ""; } }
		protected string PagePath { get { return "~/Cashiering"; } }
		protected ComponentList CompList { get { return m_CompList; } }
		public ViewContext VContext { get { return m_Context; } }
		protected bool IsClean { get; set; }
		protected PageValidationMode PageValidationMode { get; set; }

		/// <summary>The page last rendered for the current window (a blank one before any).</summary>
		public WxPage Page
		{
			get
			{
				if (Current < Windows.Count)
				{
					Window w = Windows[Current];
					if (w.Page == null) w.Page = new WxPage { Owner = this, Level = Current };
					return w.Page;
				}
				if (m_Blank == null) m_Blank = new WxPage { Owner = this, Level = 0 };
				return m_Blank;
			}
		}

		public IAccessUser CurrentUser
		{
			get
			{
				if (m_User == null)
				{
					IAccessUser u = null;
					ServerApplication.NewUserComponent(null, ref u);
					u.UserName = UserName;
					u.Load();
					m_User = u;
				}
				return m_User;
			}
		}

		internal string Key(int level) { return Id + "." + level; }

		protected void SaveStateValue(string key, object value) { m_State[key] = value; }
		protected object GetStateValue(string key) { return m_State[key]; }
		protected void ClearStateValue(string key) { m_State.Remove(key); }

		protected IComponent NewComponent(string moniker, params object[] user)
		{
			return ServerApplication.NewComponent(moniker, user.Length > 0 ? user : new object[] { CurrentUser });
		}

		protected T NewComponent<T>(params object[] user)
		{
			return ServerApplication.NewComponent<T>(user.Length > 0 ? user : new object[] { CurrentUser });
		}

		#region Lifecycle
		protected virtual Result SetDefaultValues() { return Result.Success; }
		public virtual Result InitView() { return Result.Success; }
		public virtual Result InitView(object key) { return InitView(); }
		/// <summary>The bound controls are filled from their components as the page renders, after the applet's own InitialLoad.</summary>
		protected virtual Result InitialLoad() { return Result.Success; }
		protected virtual Result InitialLoad(string id) { return Result.Success; }

		protected virtual void CleanUpStateSettings() { }
		public virtual Result DefaultClearRule() { return ClearControls(); }
		public virtual Result DefaultFinishRule() { return Result.Success; }

		internal Result Start(object[] keys)
		{
			Result r = SetDefaultValues();
			return r + (keys == null || keys.Length == 0 ? InitView() : InitView(keys.Length == 1 ? keys[0] : keys));
		}

		/// <summary>Runs when a window's page renders: InitialLoad, then each tab pane's unfilled tabs and InitialLoad(pane).</summary>
		internal Result Opened(WxPage p)
		{
			Current = p.Level;
			Result r = InitialLoad();
			foreach (TabPane pane in All<TabPane>(p))
			{
				foreach (TabPage t in pane.Pages)
					if (!t.Loaded && !string.IsNullOrEmpty(t.Method))
					{
						m_Context.SourceID = pane.ID;
						r += Invoke(t.Method, new object[] { t.ID });
					}
				r += InitialLoad(pane.ID);
			}
			return r;
		}

		/// <summary>Calls the public method named rule: an object[] parameter gets args, others their defaults.</summary>
		internal Result Invoke(string rule, object[] args)
		{
			MethodInfo m = null;
			foreach (MethodInfo x in GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
				if (x.Name == rule && (m == null || x.GetParameters().Length < m.GetParameters().Length)) m = x;
			if (m == null) return new Result(-1, "No rule " + rule + ".");
			ParameterInfo[] ps = m.GetParameters();
			object[] a = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				a[i] = ps[i].ParameterType == typeof(object[]) ? args : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
			try
			{
				return m.Invoke(this, a) as Result ?? Result.Success;
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}
		#endregion

		#region Child applets and windows
		protected Result CallChildApplet(string name, EventDelegate onClose, params object[] keys)
		{
			Applet child;
			return AppletHost.Start(name, UserName, this, onClose, keys, out child);
		}

		protected Result OpenWindow(string url, int width, int height) { return Open(url, width, height, ""); }
		protected Result OpenModalWindow(string url, int width, int height, string title) { return Open(url, width, height, title); }

		protected Result SetViewPage(string url)
		{
			if (Windows.Count == 0) return Open(url, 800, 600, "");
			Windows[Current].Url = url;
			return Page.AddCommand(new Cmd("nav", "url", WindowUrl(Current)));
		}

		private Result Open(string url, int width, int height, string title)
		{
			Windows.Add(new Window { Url = url, Width = width, Height = height, Title = title });
			Current = Windows.Count - 1;
			Cmd c = new Cmd("open", "url", WindowUrl(Current));
			c.Data["width"] = width;
			c.Data["height"] = height;
			c.Window = AppletHost.Caller;
			AppletHost.Commands.Add(c);
			return Result.Success;
		}

		internal string WindowUrl(int level)
		{
			string url = Windows[level].Url;
			if (url.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase)) url = "~/wx.axd?view=host";
			return AppletHost.Absolute(url) + (url.IndexOf('?') < 0 ? "?" : "&") + "wxi=" + Id + "&wxw=" + level;
		}

		protected Result CloseView(params object[] values) { return Close(null, values ?? new object[0]); }
		protected Result CloseModalView() { return Close(null, new object[0]); }
		protected Result CloseModalView(bool ok, object value) { return Close(null, new object[] { value }); }
		protected Result CloseModalView(string rule, object value) { return Close(rule, new object[] { value }); }

		/// <summary>Closes the current window; the last one closes the applet and calls back its parent (a parent with no window of its own gets InitView(value)).</summary>
		internal Result Close(string rule, object[] values)
		{
			if (Current > 0 && Current == Windows.Count - 1)
			{
				Page.AddCommand(new Cmd("close"));
				Windows.RemoveAt(Current--);
				return rule == null ? Result.Success : Invoke(rule, values);
			}
			for (int i = 0; i < Windows.Count; i++)
			{
				Current = i;
				Page.AddCommand(new Cmd("close"));
			}
			Windows.Clear();
			Current = 0;
			CleanUpStateSettings();
			AppletHost.Remove(this);
			if (Parent == null) return Result.Success;
			if (rule != null) return Parent.Invoke(rule, values);
			if (OnClose == null && Parent.Windows.Count == 0 && values.Length == 1 && values[0] != null) return Parent.InitView(values[0]);
			return OnClose == null ? Result.Success : OnClose(values);
		}

		protected Result ReturnToHomePage()
		{
			Page.AddCommand(new Cmd("nav", "url", AppletHost.Absolute("~/wx.axd")));
			CleanUpStateSettings();
			AppletHost.Remove(this);
			return Result.Success;
		}
		#endregion

		#region Messages
		protected Result OpenMessageBox(string message) { return OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.Warn, null, CmdShowMessageBox.MessageBoxButton.OK); }
		protected Result OpenMessageBox(string message, string title) { return OpenMessageBox(message); }
		protected Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type) { return OpenMessageBox(message, type, null, CmdShowMessageBox.MessageBoxButton.OK); }
		protected Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, EventDelegate onClose) { return OpenMessageBox(message, type, onClose, CmdShowMessageBox.MessageBoxButton.OK); }

		protected Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, EventDelegate onClose, CmdShowMessageBox.MessageBoxButton button)
		{
			CmdShowMessageBox c = new CmdShowMessageBox(message, type, button);
			if (onClose != null)
			{
				string id = "mb" + (++m_BoxCount);
				m_Boxes[id] = onClose;
				c.Data["box"] = id;
			}
			return Page.AddCommand(c);
		}

		protected Result OpenErrorBox(Exception ex) { return OpenMessageBox(ex.Message, CmdShowMessageBox.MessageBoxType.Critical); }

		/// <summary>The answer of a message box (Yes, No or OK) goes to its EventDelegate.</summary>
		internal Result Reply(string box, string answer)
		{
			EventDelegate d = m_Boxes[box ?? ""] as EventDelegate;
			m_Boxes.Remove(box ?? "");
			return d == null ? Result.Success : d(answer);
		}

		protected string LoadLocalString(string key, params object[] args) { return key; }

		protected Result LoadLocalString(ref string text, string key)
		{
			text = key;
			return Result.Success;
		}
		#endregion

		#region Controls and values
		internal static List<T> All<T>(Control root) where T : Control
		{
			List<T> list = new List<T>();
			if (root is T) list.Add((T)root);
			foreach (Control c in root.Controls) list.AddRange(All<T>(c));
			return list;
		}

		internal static Control Find(Control root, string id)
		{
			foreach (Control c in root.Controls)
			{
				if (c.ID != null && (c.ID == id || c.ClientID == id)) return c;
				Control f = Find(c, id);
				if (f != null) return f;
			}
			return null;
		}

		protected Control FindControl(string id) { return id == null ? null : Find(Page, id); }
		protected object GetByID(string id) { return (object)FindControl(id) ?? CompList.GetByID(id); }

		/// <summary>The key of a control's value: a posted key equal to or ending with _id, else the control's client id.</summary>
		private string KeyOf(string id)
		{
			IDictionary v = m_Context.ControlValues;
			if (id == null || v.Contains(id)) return id;
			foreach (string k in v.Keys) if (k.EndsWith("_" + id)) return k;
			Control c = FindControl(id);
			return c == null ? id : c.ClientID;
		}

		private string KeyContaining(string name)
		{
			foreach (string k in m_Context.ControlValues.Keys) if (k.IndexOf(name) >= 0) return k;
			return null;
		}

		protected string GetDecoratedName(string id)
		{
			Control c = FindControl(id);
			return c != null ? c.ClientID : KeyOf(id);
		}

		protected object GetControlValue(string id) { return m_Context.ControlValues[KeyOf(id)]; }

		protected object GetControlValueContaining(string name)
		{
			string k = KeyContaining(name);
			return k == null ? null : m_Context.ControlValues[k];
		}

		protected object GetControlValContaining(string name) { return GetControlValueContaining(name); }

		/// <summary>The value is read back in the same call, shown by the control, written into its bound property and sent.</summary>
		protected Result SetControlValue(string id, object value)
		{
			string key = KeyOf(id);
			m_Context.ControlValues[key] = value;
			WxControl c = FindControl(key) as WxControl;
			Raw[key] = c != null ? c.Format(value) : Convert.ToString(value);
			if (c != null)
			{
				c.Show(value);
				WriteBound(c, value);
			}
			return Page.AddCommand(new CmdSetControlValue(key, value));
		}

		protected Result SetControlValueContaining(string name, object value) { return SetControlValue(KeyContaining(name) ?? name, value); }

		protected Result SetControlAttribute(string id, string attribute, object value)
		{
			string key = KeyOf(id);
			bool b = Convert.ToBoolean(value);
			System.Web.UI.WebControls.WebControl c = FindControl(key) as System.Web.UI.WebControls.WebControl;
			if (c != null && attribute == "Enabled") c.Enabled = b;
			if (c != null && attribute == "Visible" && b) c.Style.Remove("display");
			if (c != null && attribute == "Visible" && !b) c.Style["display"] = "none";
			if (c is WxControl && attribute == "Required") ((WxControl)c).Required = b;
			Cmd cmd = new Cmd("attr", "id", key);
			cmd.Data["attr"] = attribute;
			cmd.Data["v"] = b;
			return Page.AddCommand(cmd);
		}

		/// <summary>Checks that every required, enabled and shown control holds a value.</summary>
		protected bool ValidatePageControls()
		{
			bool ok = true;
			foreach (WxControl c in All<WxControl>(Page))
			{
				if (!c.Required || !c.Enabled || !c.Visible || c.Style["display"] == "none") continue;
				string s = Raw.Contains(c.ClientID) ? (string)Raw[c.ClientID] : c.Value;
				if ((s ?? "").Trim() != "") continue;
				ok = false;
				Page.AddCommand(new CmdSetValidationMsg(c.ClientID, LoadLocalString((c.LabelText != "" ? c.LabelText : c.ID) + " is required.")));
			}
			return ok;
		}

		/// <summary>PageValidationMode.Button: a navigation-bar button other than Close or Clear runs its rule only when the required fields hold.</summary>
		internal bool ButtonValidates(string source)
		{
			if (PageValidationMode != PageValidationMode.Button || source == null) return true;
			foreach (NavigationBar n in All<NavigationBar>(Page))
				if (source.StartsWith(n.ClientID + "_") && !source.EndsWith("_btnClose") && !source.EndsWith("_btnClear")) return ValidatePageControls();
			return true;
		}

		internal Result ClearControls()
		{
			Result r = Result.Success;
			foreach (WxControl c in All<WxControl>(Page))
			{
				if (c is EditBox || c is HTMLComments || c is DropDownBox) r += SetControlValue(c.ClientID, "");
				if (c is SearchRange) r += SetControlValue(c.ClientID + "_From", "") + SetControlValue(c.ClientID + "_To", "");
			}
			return r;
		}

		internal object BoundValue(string bind)
		{
			int dot = bind.IndexOf('.');
			object comp = CompList.GetByID(dot < 0 ? bind : bind.Substring(0, dot));
			return comp == null || dot < 0 ? comp : PropertyPath.Get(comp, bind.Substring(dot + 1));
		}

		internal void WriteBound(WxControl c, object value)
		{
			int dot = c.Bind.IndexOf('.');
			object comp = dot < 0 ? null : CompList.GetByID(c.Bind.Substring(0, dot));
			if (comp == null || c is Label || c is Grid || c is TabPane) return;
			try
			{
				PropertyPath.Set(comp, c.Bind.Substring(dot + 1), value);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>Shows the bound values in the controls under root (only unfilled ones unless all).</summary>
		internal Result FillBound(Control root, bool all)
		{
			WxPage p = root.Page as WxPage ?? Page;
			foreach (WxControl c in All<WxControl>(root))
			{
				if (c.Bind == "" || (c.Filled && !all)) continue;
				if (c is Grid)
				{
					((Grid)c).Refresh(this, p.Rendered);
					continue;
				}
				if (CompList.GetByID(c.Bind.Split('.')[0]) == null) continue;
				object v = BoundValue(c.Bind);
				c.Show(v);
				if (p.Rendered) p.AddCommand(new CmdSetControlValue(c.ClientID, v));
			}
			return Result.Success;
		}

		/// <summary>Takes the posted values of a window: typed by their controls and, where enabled, written into the bound properties.</summary>
		internal void Receive(int level, string source, IDictionary<string, string> posted)
		{
			Current = level;
			m_Context.SourceID = source;
			Dictionary<string, Control> byId = new Dictionary<string, Control>();
			foreach (Control c in All<Control>(Page)) if (c.ID != null) byId[c.ClientID] = c;
			Hashtable values = new Hashtable();
			Raw = new Hashtable();
			List<WxControl> bound = new List<WxControl>();
			foreach (KeyValuePair<string, string> kv in posted)
			{
				Control c;
				byId.TryGetValue(kv.Key, out c);
				WxControl w = c as WxControl;
				values[kv.Key] = w != null ? w.Parse(kv.Value, this) : kv.Value;
				Raw[kv.Key] = kv.Value;
				if (w != null)
				{
					w.Show(values[kv.Key]);
					if (w.Bind != "" && w.Enabled) bound.Add(w);
				}
			}
			m_Context.ControlValues = values;
			foreach (WxControl w in bound) WriteBound(w, values[w.ClientID]);
		}

		/// <summary>Rebinds the grids and bound controls of the rendered windows; changed rows and values are sent.</summary>
		internal void RefreshGrids()
		{
			foreach (Window w in Windows)
				if (w.Page != null && w.Page.Rendered)
					foreach (WxControl c in All<WxControl>(w.Page))
					{
						if (c is Grid) ((Grid)c).Refresh(this, false);
						else if (c.Bind != "" && CompList.GetByID(c.Bind.Split('.')[0]) != null && c.Format(BoundValue(c.Bind)) != c.Value)
						{
							c.Show(BoundValue(c.Bind));
							w.Page.AddCommand(new CmdSetControlValue(c.ClientID, BoundValue(c.Bind)));
						}
					}
		}

		/// <summary>A grid's rows: its Filter ("Class.Path=CompId.Path") lists the stored rows whose path holds the bound value.</summary>
		internal virtual IEnumerable GridSource(Grid g)
		{
			if (g.Filter == "") return BoundValue(g.Bind) as IEnumerable;
			string[] f = g.Filter.Split('=');
			DBOperativeCollection ops = new DBOperativeCollection();
			ops.Add(new IDOperativeByCommonID("", f[0], ComparisonOperator.Equals, BoundValue(f[1])));
			return Rows(f[0], ops);
		}

		/// <summary>The stored rows of the class a path starts with, loaded, that match the criteria.</summary>
		internal static List<BusinessComponent> Rows(string path, DBOperativeCollection ops)
		{
			Type t = ServerApplication.FindType(path.Split('.')[0]);
			List<BusinessComponent> rows = new List<BusinessComponent>();
			if (t != null)
				foreach (BusinessComponent r in ComponentStore.Select(t))
				{
					r.LoadByKey();
					if (ops.Matches(r)) rows.Add(r);
				}
			return rows;
		}

		internal virtual void BuildHost(WxPage page, Control form)
		{
			Control uc = page.LoadControl(Windows[page.Level].Url);
			uc.ID = "SearchEdit";
			form.Controls.Add(uc);
		}
		#endregion

		#region Tabs
		protected Result FillTab(string paneId, string tabPageId, string url)
		{
			TabPage t = FindControl(tabPageId) as TabPage;
			return t == null ? Result.Success : t.LoadContent(url);
		}
		#endregion
	}
}

namespace Welririx.UI.Web
{
	public enum PageValidationMode { Button, ValidateAllFieldsKeyPress, ServerValidationClientValidationDuringSubmit }

	public class ViewContext
	{
		private UserInterface.Applet m_Applet;
		internal ViewContext(UserInterface.Applet applet) { m_Applet = applet; ControlValues = new Hashtable(); }
		public string SourceID { get; set; }
		public IDictionary ControlValues { get; set; }
		public WxPage Page { get { return m_Applet.Page; } }
		public string InstanceId { get { return m_Applet.Id; } }
	}

	/// <summary>The applet's components by id.</summary>
	public class ComponentList
	{
		private UserInterface.Applet m_Applet;
		private Hashtable m_Items = new Hashtable();
		internal ComponentList(UserInterface.Applet applet) { m_Applet = applet; }

		public void Add(IComponent component, string id) { m_Items[id] = component; }
		public void Add(string moniker, string id) { m_Items[id] = ServerApplication.NewComponent(moniker, m_Applet.CurrentUser); }
		public IComponent GetByID(string id) { return id == null ? null : m_Items[id] as IComponent; }
		public T GetById<T>(string id) { return (T)(object)GetByID(id); }
		public void Clear() { m_Items.Clear(); }
	}

	public class VisualApplet : UserInterface.Applet
	{
		protected Result OpenGenericSearchWindow(EventDelegate onClose, bool a, bool b, string moniker, string fieldPath)
		{
			return CallChildApplet("Welririx.Resources.InspectorPopupApplet", onClose, a, b, moniker, fieldPath);
		}

		/// <summary>A generic search returned (GridState, field): its selected key goes into the source control.</summary>
		public Result SystemPopupClosed(params object[] args)
		{
			GridState gs = args != null && args.Length > 0 ? args[0] as GridState : null;
			return gs == null || gs.SelectedKey == null ? Result.Success : SetControlValue(VContext.SourceID, gs.SelectedKey);
		}
	}

	public class ChildVisualApplet : VisualApplet
	{
	}

	public class InfoViewerApplet : VisualApplet
	{
		private const string m_sInfo = "wx:InfoComponent";

		protected Result InitInfoViewer(object key, string id)
		{
			SaveStateValue(m_sInfo, id);
			if (key is IComponent && CompList.GetByID(id) == null) CompList.Add((IComponent)key, id);
			return Result.Success;
		}

		public virtual Result InfoNextButtonClicked(object objKey, bool windowClosed) { return Move(1); }
		public virtual Result InfoPreviousButtonClicked(object objKey, bool windowClosed) { return Move(-1); }

		/// <summary>Loads the stored row with the next (or previous) key and shows it.</summary>
		private Result Move(int direction)
		{
			BusinessComponent c = CompList.GetByID(GetStateValue(m_sInfo) as string) as BusinessComponent;
			if (c == null) return Result.NoDataFound;
			int key = 0;
			foreach (BusinessComponent r in ComponentStore.Select(c.GetType()))
				if ((r.ComponentKey - c.ComponentKey) * direction > 0 && (key == 0 || (r.ComponentKey - key) * direction < 0)) key = r.ComponentKey;
			if (key == 0) return Result.NoDataFound;
			c.ComponentKey = key;
			Result res = c.LoadByKey();
			return res + FillBound(Page, true);
		}
	}
}
