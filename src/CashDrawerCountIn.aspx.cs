using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

namespace Welririx.Cashiering
{
	public class CashDrawerCountIn : InfoViewerPage
	{
		/// <summary>
		/// ASP.NET binds these to markup controls with matching IDs.
		/// </summary>
		protected EditBox ebDrawerNumber;
		protected EditBox ebCountInDate;
		protected EditBox ebCountInBy;
		protected EditBox ebStartAmount;
		protected EditBox ebCashInDrawer;
		protected TextTemplate txtComments;
		protected TextTemplate txtCountIn;
		protected Label lblCountIn;
		protected NavigationBar NavigationBar1;
		protected Button button1;
		protected Button button2;
		protected Button button3;
		protected HTMLComments htmlComments;
		protected GroupBox GroupBox1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set on every request, postbacks included, since nothing checks IsPostBack.
			base.HeaderTitle = "Drawer Count In";
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are wired before base.OnInit, so Page_Load is attached before the Load
			// event fires.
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
	}
}
