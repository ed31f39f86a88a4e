/*
 * Code-behind for the cash drawer adjustment page. Its Page_Load is empty;
 * CashDrawerAdjustmentApplet opens this page, drives its behaviour and reaches its controls by ID
 * string. For each of six tenders the page holds an amount box, an adjustment type box and a
 * transaction number box. It also holds a total, the drawer number, and the navigation bar whose
 * Save button the applet enables and disables.
 */
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Cashiering {

	public class CashDrawerAdjustment : Welririx.UI.Web.Controls.InfoViewerPage
	{
    void Page_Load(object sender, System.EventArgs e)
    {              
    }

    #region Web Form Designer generated code

    protected override void OnInit(System.EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
    {    
      this.Load += new System.EventHandler(this.Page_Load);
    }
		#endregion
    
    protected Welririx.UI.Web.Controls.EditBox ebEmployeeID;
    protected Welririx.UI.Web.Controls.EditBox ebTransDate;
    protected Welririx.UI.Web.Controls.EditBox ebReason;
    protected Welririx.UI.Web.Controls.EditBox ebAuthorization;
    protected Welririx.UI.Web.Controls.EditBox ebBudgetNum;
    protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
    protected Welririx.UI.Web.Controls.Button button1;
    protected Welririx.UI.Web.Controls.Button button2;
    protected Welririx.UI.Web.Controls.Button button3;
    protected Welririx.UI.Web.Controls.Button button4;
    /// <summary>
    /// The tender IDs follow the pattern ebXAmount, ebXAdjType and ebXTransNum, and the applet
    /// relies on it. OnAmountEntered derives the type box from the amount box's ID, and
    /// OnSaveClicked names all three boxes for each tender, so renaming any of them breaks those
    /// paths.
    /// </summary>
    protected Welririx.UI.Web.Controls.EditBox ebCashAdjType;
    protected Welririx.UI.Web.Controls.EditBox ebCashAmount;
    protected Welririx.UI.Web.Controls.EditBox ebCheckAmount;
    protected Welririx.UI.Web.Controls.EditBox ebMiscAmount;
    protected Welririx.UI.Web.Controls.EditBox ebEscrowAmount;
    protected Welririx.UI.Web.Controls.EditBox ebCreditAdjType;
    protected Welririx.UI.Web.Controls.EditBox ebDebitAdjType;
    protected Welririx.UI.Web.Controls.EditBox ebCheckAdjType;
    protected Welririx.UI.Web.Controls.EditBox ebMiscAdjType;
    protected Welririx.UI.Web.Controls.EditBox ebEscrowAdjType;
    protected Welririx.UI.Web.Controls.EditBox ebCreditAmount;
    protected Welririx.UI.Web.Controls.EditBox ebDebitAmount;
    protected Welririx.UI.Web.Controls.EditBox ebCashTransNum;
    protected Welririx.UI.Web.Controls.EditBox ebCreditTransNum;
    protected Welririx.UI.Web.Controls.EditBox ebDebitTransNum;
    protected Welririx.UI.Web.Controls.EditBox ebCheckTransNum;
    protected Welririx.UI.Web.Controls.EditBox ebMiscTransNum;
    protected Welririx.UI.Web.Controls.EditBox ebEscrowTransNum;
    protected Welririx.UI.Web.Controls.NavigationBar nvbAdjustment;
    /// <summary>
    /// DefaultClearRule blanks every control whose ID contains eb except this one, so the drawer
    /// number survives a clear.
    /// </summary>
    protected Welririx.UI.Web.Controls.EditBox ebCashDrawerNum;
    protected Welririx.UI.Web.Controls.TextTemplate TextTemplate1;
    protected Welririx.UI.Web.Controls.TextTemplate txtAdjustmentInfo;
    protected Welririx.UI.Web.Controls.Label lblAdjustmentInfo;
    /// <summary>
    /// The applet's TotalAmounts fills this with the sum of the six amount boxes.
    /// </summary>
    protected Welririx.UI.Web.Controls.EditBox ebTotalAmount;
    protected Welririx.UI.Web.Controls.TextTemplate txtComments;
    protected Welririx.UI.Web.Controls.Label lblComments;
    /// <summary>
    /// DefaultClearRule also blanks this control, because it matches htmlComments in the ID.
    /// </summary>
    protected Welririx.UI.Web.Controls.HTMLComments htmlComments;
  }
}
