using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Cashiering
{
	/// <summary>
	/// Lists the current user's cash drawers that the parameter asks for and hands the chosen drawer's key back to the applet that called it.
	/// </summary>
	public class LogInUserApplet : ChildVisualApplet
	{
		/// <summary>Which of the user's drawers to list: those in use (to count out), or the new ones (to count in).</summary>
		public enum LogInParameters
		{
			CashDrawers,
			NewCashDrawers
		}

		private const string m_sCashDrawers = "CashDrawers";

		protected override string PageUrl
		{
			get { return PagePath + "/LogInUser.aspx"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.Cashiering.CashDrawerCollection", m_sCashDrawers);
			return result;
		}

		public override Result InitView(object key)
		{
			DBOperativeCollection ops = new DBOperativeCollection();
			ops.Add(new IDOperativeByCommonID("Cashiering", "CashDrawer.Cashier.EmployeeID", ComparisonOperator.Equals, CurrentUser.Employee.EmployeeID));

			ICashDrawerCollection drawers = (ICashDrawerCollection)CompList.GetByID(m_sCashDrawers);
			if ((LogInParameters)Convert.ToInt32(key) == LogInParameters.NewCashDrawers)
				drawers.AddDrawersToMonitorOperatives(new CashDrawerStatus[] { CashDrawerStatus.NEW }, ops);
			else
				drawers.AddDrawersToMonitorOperatives(new CashDrawerStatus[] { CashDrawerStatus.ACTIVE, CashDrawerStatus.INACTIVE }, ops);
			drawers.Load(ops);

			return OpenWindow(PageUrl, 500, 400);
		}

		public Result OnSelectClicked()
		{
			GridState gs = GetControlValueContaining("grdCashDrawers") as GridState;
			if (gs == null || gs.SelectedKey == null)
				return OpenMessageBox("Select a cash drawer.");

			return CloseView(Converter.CastToInt(gs.SelectedKey));
		}
	}
}
