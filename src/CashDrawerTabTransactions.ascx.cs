/*
 * Code-behind for the drawer transactions tab, holding grdDrawerTrans and a text template. The
 * grid has columns for transaction number, date, adjustment type, type, tender, amount, cashier,
 * employee, register and register transaction number. The class only binds these controls and
 * wires an empty Load handler.
 */
namespace Welririx.Cashiering
{
    using System;

    using Welririx.UI.Web.Controls;

    public class CashDrawerTabTransactions : System.Web.UI.UserControl
    {
        protected GridColumn gcTranNum;
        protected GridColumn gcTranDate;
        protected GridColumn gcAdjType;
        protected GridColumn gcType;
        protected GridColumn gcTender;
        protected GridColumn gcAmount;
        protected GridColumn gcCashier;
        protected GridColumn gcEmployee;
        protected GridColumn gcRegister;
        protected Grid grdDrawerTrans;
        protected TextTemplate txtTranImage;
        protected GridColumn gcRegisterTranNum;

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
