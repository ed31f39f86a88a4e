using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;
using Welririx.Cashiering;

namespace Welririx.Cashiering
{
	/// <summary>
	/// This view is a page where user can modify a cashdrawer transaction
	/// </summary>
	public class CashDrawerModifyViewer : Welririx.UI.Web.Controls.InfoViewerPage 
	{
		#region "Form web controls"
		/// <summary>
		/// Each field is bound to the markup control with the same ID. A field renamed on one side
		/// only stays null.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1; 
		protected Welririx.UI.Web.Controls.EditBox ebCashDrawerNum;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.Button button4;
		protected Welririx.UI.Web.Controls.Button button5;
		protected Welririx.UI.Web.Controls.TabPage tpCount;
		protected Welririx.UI.Web.Controls.TextTemplate txtCashDrawerNum;
		protected Welririx.UI.Web.Controls.TabPane tpCashDrawerInfo;
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Attaches Page_Load before base.OnInit raises Init. Without this wiring the header title
		/// is never set.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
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
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region Page Load 

		/// <summary>
		/// Page level event.  Contains your initialization logic
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set on every request, postbacks included, because nothing checks IsPostBack.
			// HeaderTitle is inherited from InfoViewerPage.
			HeaderTitle = "Cash Drawer InfoViewer";
		}
	}
	#endregion
}
