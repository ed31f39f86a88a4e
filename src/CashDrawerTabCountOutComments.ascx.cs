/*
 * Code-behind for a user control whose only content is an HTMLComments control for count-out
 * comments. It declares that field and, during OnInit, wires an empty Load handler.
 */
namespace Welririx.Cashiering
{
    using System;

    using Welririx.UI.Web.Controls;

    public class CashDrawerTabCountOutComments : System.Web.UI.UserControl
    {
        protected HTMLComments htmlCountOutComments;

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
