/*
 * Code-behind for the count-out user control, laid out as a grid of edit boxes. For each of cash,
 * credit, debit card, check, misc and escrow there is an amount box plus deposits, adjustment,
 * total, over and short boxes, and every tender except cash also has a count box. The Label
 * fields, btnAdjust, ebTenderAmount and the count-out date and person boxes complete the form. The
 * class only exposes these controls for the markup to bind by id, and its Load handler does
 * nothing.
 */
namespace Welririx.Cashiering
{
    using System;

    using Welririx.UI.Web.Controls;

    public class CashDrawerTabCountOut : System.Web.UI.UserControl
    {
        /// <summary>
        /// The fields are protected rather than private so that ASP.NET can assign the controls
        /// with matching ids when it builds the page from the markup.
        /// </summary>
        protected EditBox ebCountOutDate;
        protected EditBox ebCountOutBy;
        protected EditBox ebCreditCardCount;
        protected EditBox ebDebitCardCount;
        protected EditBox ebCheckCount;
        protected EditBox ebMiscCount;
        protected EditBox ebEscrowCount;
        protected EditBox ebCashAmount;
        protected EditBox ebCreditAmount;
        protected EditBox ebDebitCardAmount;
        protected EditBox ebCheckAmount;
        protected EditBox ebMiscAmount;
        protected EditBox ebEscrowAmount;
        protected Label lblCash;
        protected EditBox ebCashDeposits;
        protected EditBox ebCreditDeposits;
        protected EditBox ebDebitDeposits;
        protected EditBox ebCheckDeposits;
        protected EditBox ebMiscDeposits;
        protected EditBox ebEscrowDeposits;
        protected EditBox ebCashAdj;
        protected EditBox ebCreditAdj;
        protected EditBox ebDebitAdj;
        protected EditBox ebCheckAdj;
        protected EditBox ebMiscAdj;
        protected EditBox ebEscrowAdj;
        protected EditBox ebCashTotal;
        protected EditBox ebCreditTotal;
        protected EditBox ebDebitTotal;
        protected EditBox ebCheckTotal;
        protected EditBox ebMiscTotal;
        protected EditBox ebEscrowTotal;
        protected EditBox ebCashOver;
        protected EditBox ebCreditOver;
        protected EditBox ebDebitOver;
        protected EditBox ebCheckOver;
        protected EditBox ebMiscOver;
        protected EditBox ebEscrowOver;
        protected EditBox ebCashShort;
        protected EditBox ebCreditShort;
        protected EditBox ebDebitShort;
        protected EditBox ebCheckShort;
        protected EditBox ebMiscShort;
        protected EditBox ebEscrowShort;
        protected Button btnAdjust;
        protected Label lblAdj;
        protected Label lblTotal;
        protected Label lblDeposits;
        protected Label lblOver;
        protected Label lblShort;

        protected EditBox ebTenderAmount;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// This designer-generated call must stay ahead of base.OnInit so that Page_Load is
        /// subscribed to Load during initialization.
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
