/*
 * Code-behind for the page that defines a cash drawer. OnInit attaches Page_Load to the Load
 * event, and Page_Load sets the page header to Define Cash Drawer. The protected fields name the
 * page's controls, such as the type, cashier, register, start and stop time, status, cash limit
 * and amount boxes.
 */
using Welririx.UI.Web.Controls;
using Welririx.Core;

namespace Welririx.Cashiering {

	public class CashDrawerAdd : Page
	{
    private void Page_Load(object sender, System.EventArgs e)
    {
      HeaderTitle = "Define Cash Drawer";
    }

    protected override void OnInit(System.EventArgs e)
		{
			// Attaching the handler before base.OnInit puts it in place before the Load event is
			// raised.
			InitializeComponent();          

			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
      this.Load += new System.EventHandler(this.Page_Load);
		}

    protected Welririx.UI.Web.Controls.NavigationBar NBCashDrawerAdd;
    protected Welririx.UI.Web.Controls.EditBox EBType;
    protected Welririx.UI.Web.Controls.EditBox EBCashier;
    protected Welririx.UI.Web.Controls.EditBox EBRegisterID;
    protected Welririx.UI.Web.Controls.EditBox EBStartDateTime;
    protected Welririx.UI.Web.Controls.EditBox EBStopDateTime;
    protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
    protected Welririx.UI.Web.Controls.EditBox ddDrawerStatus;
    protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;
    protected Welririx.UI.Web.Controls.Button button1;
    protected Welririx.UI.Web.Controls.TextTemplate txtDrawerInfo;
    protected Welririx.UI.Web.Controls.TextTemplate txtComments;
    protected Welririx.UI.Web.Controls.EditBox ebCashLimit;
    protected Welririx.UI.Web.Controls.EditBox ebUtilBatchNumber;
    protected Welririx.UI.Web.Controls.EditBox ebAmount;
    protected Welririx.UI.Web.Controls.GroupArea test;
  }
}
