using System;
using System.ComponentModel;

using Welririx.UI.Web.Controls;

namespace Welririx.Cashiering {
	public class CashDrawerStatus1: Welririx.UI.Web.Controls.InfoViewerPage {
		/// <summary>
		/// ASP.NET fills these fields from controls with matching IDs in the page markup; renaming
		/// one without its markup ID leaves it null.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.EditBox ebCashDrawerNum;
		protected Welririx.UI.Web.Controls.DropDownBox ddbStatus;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;

		private void Page_Load(object sender, System.EventArgs e) {

		}

		/// <summary>
		/// Handlers are wired before base.OnInit raises Init, so Page_Load is attached before Load
		/// fires.
		/// </summary>
		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		

	}
}
