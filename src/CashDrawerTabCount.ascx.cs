/*
 * Code-behind for a user control that shows a cash drawer's count figures: count-in and count-out
 * date and person, starting cash, amount and count sums per tender, tender, deposit and adjustment
 * sums, and the drawer net. It holds no logic of its own. The fields only receive the controls
 * declared in the markup, and the Load handler it wires up is empty.
 */
namespace Welririx.Cashiering
{
    using System;

    using Welririx.UI.Web.Controls;

    public class CashDrawerTabCount : System.Web.UI.UserControl
    {
        protected EditBox ebCountInDate;
        protected EditBox ebCountInBy;
        protected EditBox ebCountOutDate;
        protected EditBox ebCountOutBy;
        protected EditBox ebStartingCashAmount;
        protected EditBox ebDebitAmountSum;
        protected EditBox ebCheckAmountSum;
        protected EditBox ebMiscAmountSum;
        protected EditBox ebEscrowAmountSum;
        protected EditBox ebTenderAmountSum;
        protected EditBox ebDepositSum;
        protected EditBox ebAdjustmentSum;
        protected EditBox ebDrawerNetSum;
        protected EditBox ebCreditAmountSum;
        protected EditBox ebEscrowCountSum;
        protected EditBox ebMiscCountSum;
        protected EditBox ebCheckCountSum;
        protected EditBox ebDebitCountSum;
        protected EditBox ebCreditCountSum;
        protected TextTemplate txtCountInfo;
        protected EditBox ebCashAmountSum;

        private void Page_Load(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// InitializeComponent runs ahead of base.OnInit, so the Load handler is attached before
        /// base initialization continues.
        /// </summary>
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
