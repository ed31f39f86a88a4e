/*
 * Logs the user back in to a cash register picked in the inherited register search grid. The
 * register's key finds its drawers in InProcess status, which equals INACTIVE; the first one is
 * loaded and set active, and then the view closes. Each step runs only while the accumulated
 * result is still a success.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.Cashiering
{
	/// <summary>
	/// Register log-in: the user picks a cash register and logs in; that register's inactive drawer becomes active again.
	/// </summary>
	public class CashRegisterApplet : RegisterSearchApplet
	{
		protected override string PageUrl
		{
			get { return PagePath + "/CashRegisterLogIn.ascx"; }
		}

		public Result OnLogInClicked()
		{
			GridState gs = GetControlValueContaining("grdSearch") as GridState;
			if (gs == null || gs.SelectedKey == null)
				return OpenMessageBox("Select a cash register.");

			ICashDrawer drawer = NewComponent<ICashDrawer>();
			DataSet drawers = null;
			Result result = drawer.GetDrawersByRegisterKey(CurrentUser.GetProvider(), Converter.CastToInt(gs.SelectedKey), CashDrawerStatus.InProcess, ref drawers);
			if (result.IsSuccess && drawers.Tables[0].Rows.Count == 0)
				return OpenMessageBox("No inactive cash drawer exists for the selected register.");

			// When a register has several inactive drawers, only the first row's key is used.
			drawer.CashDrawerKey = CurrentUser.GetProvider().GetInt(drawers.Tables[0].Rows[0][0]);
			result += drawer.LoadByKey();
			if (result.IsSuccess)
				result += drawer.LogIn();
			if (result.IsSuccess)
				result += CloseView();

			return result;
		}
	}
}
