/*
 * Runs the cash drawer count-in view. SetDefaultValues puts a drawer component and a loaded
 * cashiering setup into CompList and clears the key flag. InitView(key) loads the drawer by key
 * and sets that flag. InitView then opens the modal count-in page if the flag is set, or otherwise
 * calls the login child applet. InitialLoad fills the count-in fields and locks them when the
 * drawer already has a counter. OnSaveClicked counts the entered cash into the drawer.
 */
using System;

using Welririx.Core.Business;
using Welririx.Core.Configuration;
using Welririx.Core.AccessControl;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Components;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;

namespace Welririx.Cashiering
{
	public class CashDrawerCountInApplet : InfoViewerApplet
	{
		#region The State key constants

		/// <summary>
		/// State keys for this applet; the drawer key is also the ID the drawer component is stored
		/// under in CompList.
		/// </summary>
		private const string m_sCashDrawer = "CashDrawer";
		private const string m_sCashieringSetup = "CashieringSetup";
		/// <summary>
		/// Holds a bool, set to false in SetDefaultValues and to true after a successful keyed
		/// load; readers unbox it directly, so it must be saved before InitView or OnSaveClicked
		/// run.
		/// </summary>
		private const string m_sHasKeyBeenPassed = "WasAKeyPassedIn";

		#endregion

		#region Constructors

		public CashDrawerCountInApplet(){}

		#endregion

		#region Overrides

		protected override string PageUrl
		{
			get{ return base.PagePath + "/CashDrawerCountIn.aspx"; }
		}

		/// <summary>
		/// Chooses the modal count-in page only when a drawer was loaded by key; otherwise it calls
		/// LogInUserApplet with NewCashDrawers.
		/// </summary>
		public override Result InitView()
		{
			Result result = Result.Success;

			if((bool)GetStateValue(m_sHasKeyBeenPassed))
				result = base.OpenModalWindow(PageUrl, 675, 576, "Cash Drawer Count In");
			else
				result = base.CallChildApplet("Welririx.Cashiering.LogInUserApplet", null, LogInUserApplet.LogInParameters.NewCashDrawers);

			return result;
		}

		/// <summary>
		/// The key must be a boxed int, or the cast throws; a null key or a failed load leaves the
		/// flag unchanged.
		/// </summary>
		public override Result InitView(object key)
		{
			Result result = Result.Success;

			if(key != null)
			{
				ICashDrawer drawer = CompList.GetByID(m_sCashDrawer) as ICashDrawer;

				if(drawer != null)
				{
					drawer.CashDrawerKey = (int)key;
					result = drawer.LoadByKey();

					if(result.IsSuccess)
					{
						drawer.RefreshState();
						SaveStateValue(m_sHasKeyBeenPassed, true);
					}
				}
			}

			// Runs whether or not the load succeeded, so a failure still falls through to the
			// login branch, with both results combined by +=.
			result += InitView();
			return result;
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result = SetControlValue("ebCountInBy", CurrentUser.UserInfo.Employee.EmployeeID);
			result += SetControlValue("ebCountInDate", ServerApplication.GetDateNow());

			// Direct cast, so this needs the drawer that SetDefaultValues stored.
			ICashDrawer drawer = (ICashDrawer)CompList.GetByID(m_sCashDrawer);
			// A non-blank CountedInBy means the drawer was already counted in, so the form is
			// locked instead of editable.
			if(drawer.CountedInBy.EmployeeID.Trim() != "")
				result += DisableControls();
			else
				result += SetControlValue("ebCountInBy", CurrentUser.UserInfo.Employee.EmployeeID);

			// The base load runs only if every control update above succeeded.
			if(result.IsSuccess) 
				result = base.InitialLoad();

			return result;
		}

		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			result = base.SetDefaultValues();

			ICashDrawer drawer;

			// Creates a drawer only when none is stored, so an existing drawer survives a reset.
			if(CompList.GetByID(m_sCashDrawer) == null)
			{
				drawer = (ICashDrawer)base.NewComponent("Welririx.Cashiering.CashDrawer", base.CurrentUser);

				if(drawer != null)
					CompList.Add(drawer, m_sCashDrawer);
			}

			ICashieringSetup setup = (ICashieringSetup)NewComponent("Welririx.Cashiering.CashieringSetup",base.CurrentUser);
			
			if(setup != null)
			{
				result += setup.LoadByKey();

				// The setup is stored unless its load reports no data; other failures still add it
				// but are carried in the result.
				if(!result.IsNoDataFound)
					CompList.Add(setup,m_sCashieringSetup);
			}

			SaveStateValue(m_sHasKeyBeenPassed, false);

			return result;
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			ClearStateValue(m_sCashDrawer);
			ClearStateValue(m_sHasKeyBeenPassed);
		}

		#endregion

		#region Custom Events

		/// <summary>
		/// Hands the drawer to the counter popup, with OnCounterPopupClosed as the callback that
		/// receives its result.
		/// </summary>
		public Result OnCashCounterPopup()
		{
			Result result = Result.Success;

			ICashDrawer drawer = (ICashDrawer)CompList.GetByID(m_sCashDrawer);

			if(drawer != null)
				result = CallChildApplet("Welririx.Cashiering.CashCounterPopupApplet", new EventDelegate(OnCounterPopupClosed), drawer);

			return result;
		}

		public Result OnCounterPopupClosed(params object[] drawer)
		{
			Result result = Result.Success;

			// An empty argument list leaves ebCashInDrawer unchanged; otherwise the first value is
			// written into it.
			if(drawer.Length > 0)
				result = SetControlValue("ebCashInDrawer", drawer[0]);

			return result;
		}

		public Result OnSaveClicked()
		{
			Result result = Result.Success;

			ICashDrawer drawer = (ICashDrawer)CompList.GetByID(m_sCashDrawer);

			if(drawer != null)
			{
				// Unboxes the field value as decimal, so it throws if the control returns any
				// other type.
				decimal tender_amount = (decimal)GetControlValue("ebCashInDrawer");
				result += drawer.CountIn(tender_amount);

				// Closes the modal only for a keyed drawer whose count-in succeeded; every other
				// case shows a warning built from result.Exception.Message.
				if((bool)GetStateValue(m_sHasKeyBeenPassed) && result.IsSuccess)
					result = CloseModalView();
				else	
					result = OpenMessageBox(result.Exception.Message, CmdShowMessageBox.MessageBoxType.Warn, null, CmdShowMessageBox.MessageBoxButton.OK);
			}

			return result;
		}

		#endregion

		#region Private Methods

		private Result DisableControls()
		{
			Result result = Result.Success;

			result = SetControlAttribute("ebCountInDate", "Enabled", false);
			result += SetControlAttribute("ebCountInBy", "Enabled", false);
			result += SetControlAttribute("htmlComments", "Enabled", false);
			result += SetControlAttribute("ebCashInDrawer", "Enabled", false);
			// The save button is disabled only when all four fields were disabled successfully.
			if(result.IsSuccess)
				Page.AddCommand(new CmdSetInternalButtonDisabled("NavigationBar1", "btnSave", true));

			return result;
		}

		#endregion
	}
}
