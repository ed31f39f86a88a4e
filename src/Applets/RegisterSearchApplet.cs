using System;
using Welririx.Core;
using Welririx.Search;
using Welririx.UI.Web.Controls;

namespace Welririx.Cashiering
{
	/// <summary>
	/// Lists the cash registers; the chosen register's CashRegisterKey goes back to the caller.
	/// </summary>
	public class RegisterSearchApplet : SearchApplet
	{
		protected override string PageUrl
		{
			get { return PagePath + "/RegisterSearch.ascx"; }
		}

		public override Result InitView()
		{
			return InitView(true, PageUrl);
		}

		public Result OnSelectClicked()
		{
			GridState gs = GetControlValueContaining("grdSearch") as GridState;
			if (gs == null || gs.SelectedKey == null)
				return OpenMessageBox("Select a row.");

			return CloseView(Converter.CastToInt(gs.SelectedKey));
		}
	}

	/// <summary>
	/// Lists the register groups; the chosen group's RegisterGroupSetupKey goes back to the caller.
	/// </summary>
	public class RegisterGroupSearchApplet : RegisterSearchApplet
	{
		protected override string PageUrl
		{
			get { return PagePath + "/RegisterGroupSearch.ascx"; }
		}
	}
}
