/*
 * Code-behind for the pending tab. It declares the same control ids as CashDrawerTabInfo and, like
 * it, wires only an empty Load handler.
 */
namespace Welririx.Cashiering
{
    using System;

    using Welririx.UI.Web.Controls;

    public class CashDrawerTabPending : System.Web.UI.UserControl
    {
        protected EditBox ebStatusDateTime;
        protected EditBox ebDrawerType;
        protected EditBox ebCashier;
        protected EditBox ebRegisterID;
        protected EditBox ebStartDateTime;
        protected EditBox ebStopDateTime;
        protected EditBox ebUtilBatchNum;
        protected Label lblCashDrawerInfo;
        protected TextTemplate txtDrawerInfo;
        /// <summary>
        /// In CashDrawerTabInfo, DDDrawerStatus is a DropDownBox, but here it is bound as an
        /// EditBox, so the markup's control with this id must be an EditBox.
        /// </summary>
        protected EditBox DDDrawerStatus;
        protected EditBox ebTaxBatchNum;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }
        protected override void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
