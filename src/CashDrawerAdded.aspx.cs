/*
 * Code-behind for the page titled Cash Drawer Added. OnInit attaches Page_Load to the Load event,
 * and Page_Load sets that header. The protected fields name the page's summary, labels, buttons
 * and navigation bar.
 */
using Welririx.UI.Web.Controls;
using Welririx.Core;

namespace Welririx.Cashiering {

	public class CashDrawerAdded : Page
	{    
    private void Page_Load(object sender, System.EventArgs e)
    {
      HeaderTitle = "Cash Drawer Added";     
    }

    protected override void OnInit(System.EventArgs e)
		{
			// 
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();          

			// Without the preceding call, Page_Load would never be attached and the header would
			// stay unset.
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
      this.Load += new System.EventHandler(this.Page_Load);
		}

    protected Welririx.UI.Web.Controls.TextTemplate txtDrawerInfo;
    protected Welririx.UI.Web.Controls.Label lblSummary;
    protected Welririx.UI.Web.Controls.TextTemplate txtNewDrawer;
    protected Welririx.UI.Web.Controls.Label lblNewDrawer;
    protected Welririx.UI.Web.Controls.SubProcessBox spbSummary;
    protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
    protected Welririx.UI.Web.Controls.Button button2;
    protected Welririx.UI.Web.Controls.Button button3;
    protected Welririx.UI.Web.Controls.Label lblCashDrawerNum;
    protected Welririx.UI.Web.Controls.Label Label1;
    protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
  }
}
