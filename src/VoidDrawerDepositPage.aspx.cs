/*
 * Code-behind for the void drawer deposit page, with fields for employee, transaction date,
 * reason, authorization and cash drawer number. It also has an amount and a transaction number for
 * each of six tenders, the total, a navigation bar and comment controls. VoidDrawerDepositApplet
 * opens this page by URL and reads its inputs by control id through FindControl and
 * GetControlValue, not through these fields. OnInit only hooks up an empty Load handler.
 */
namespace Welririx.Cashiering
{
    using System;

    using Welririx.UI.Web.Controls;

    public class VoidDrawerDepositPage : Page
    {
        protected GroupBox GroupBox1;
        protected EditBox ebEmployee;
        protected EditBox ebTransDate;
        protected EditBox ebReason;
        protected EditBox ebCashAmount;
        protected EditBox ebCreditAmount;
        protected EditBox ebDebitAmount;
        protected EditBox ebCheckAmount;
        protected EditBox ebMiscAmount;
        protected EditBox ebEscrowAmount;
        protected EditBox ebCashTransactionNum;
        protected EditBox ebCreditTransactionNum;
        protected EditBox ebDebitTransactionNum;
        protected EditBox ebCheckTransactionNum;
        protected EditBox ebMiscTransactionNum;
        protected EditBox ebEscrowTransactionNum;
        protected EditBox ebAmountTotal;
        protected EditBox ebCashDrawerNum;
        protected NavigationBar nvbDeposit;
        protected TextTemplate txtDepositInfo;
        protected Label lblDepositInfo;
        protected TextTemplate txtComments;
        protected Label lblComments;
        protected EditBox ebAuthorization;

        protected HTMLComments htmlComments;

        private void Page_Load(object sender, System.EventArgs e)
        {

        }
        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
