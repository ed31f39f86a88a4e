using System;

namespace Welririx.Cashiering
{
	public class CashCounterPopup : Welririx.UI.Web.Controls.InfoViewerPage
	{
		/// <summary>
		/// Protected fields bind to markup controls by matching ID, so renaming one requires
		/// renaming its control.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Label lblCoins;
		protected Welririx.UI.Web.Controls.Label lblRolls;
		protected Welririx.UI.Web.Controls.Label lblBills;
		protected System.Web.UI.WebControls.Image imgCoins;
		protected System.Web.UI.WebControls.Image imgRolls;
		protected System.Web.UI.WebControls.Image imgBills;
		protected Welririx.UI.Web.Controls.GroupBox grbCashCounter;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included.
			HeaderTitle = "Cash Counter Popup";
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Page_Load is attached only in InitializeComponent, so that call must stay here or
			// the page title is never set.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
