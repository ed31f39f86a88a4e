/*
 * Code-behind for the drawer count-out page. It declares the server controls that the markup binds
 * by ID. It sets the page header title when the page loads, and it attaches that load handler
 * during OnInit. Every value shown in the controls is supplied outside this class, because the
 * class itself holds no data or state.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;

namespace Welririx.Cashiering
{
	/// <summary>
	/// Inherits InfoViewerPage, which owns HeaderTitle and the rest of the page behaviour; this
	/// class adds only the title.
	/// </summary>
	public class CashDrawerCountOut : InfoViewerPage
	{
		#region Controls

		/// <summary>
		/// Protected fields are filled by ASP.NET from markup controls with matching IDs, so
		/// renaming a field without its markup ID leaves it null.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		/// <summary>
		/// Header fields for the drawer number and its count-in date, counter and starting amount.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebCashDrawerNum;
		protected Welririx.UI.Web.Controls.EditBox ebCountInDate;
		protected Welririx.UI.Web.Controls.EditBox ebCountInBy;
		protected Welririx.UI.Web.Controls.EditBox ebStartAmount;
		protected Welririx.UI.Web.Controls.TextTemplate txtCashDrawer;
		protected Welririx.UI.Web.Controls.TextTemplate txtCountOut;
		/// <summary>
		/// Count-out counter and date, followed by the column labels for the summary grid below.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebCountOutBy;
		protected Welririx.UI.Web.Controls.EditBox ebCountOutDate;
		protected Welririx.UI.Web.Controls.Label lblCash;
		protected Welririx.UI.Web.Controls.Label lblDeposits;
		protected Welririx.UI.Web.Controls.Label lblAdj;
		protected Welririx.UI.Web.Controls.Label lblTotal;
		protected Welririx.UI.Web.Controls.Label lblOver;
		protected Welririx.UI.Web.Controls.Label lblShort;
		/// <summary>
		/// Summary grid: each tender row (Escrow, Misc, Check, Debit, Credit, Cash) has one Short,
		/// Over, Total, Adj and Deposits field, declared column by column.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebEscrowShort;
		protected Welririx.UI.Web.Controls.EditBox ebMiscShort;
		protected Welririx.UI.Web.Controls.EditBox ebCheckShort;
		protected Welririx.UI.Web.Controls.EditBox ebDebitShort;
		protected Welririx.UI.Web.Controls.EditBox ebCreditShort;
		protected Welririx.UI.Web.Controls.EditBox ebCashShort;
		protected Welririx.UI.Web.Controls.EditBox ebEscrowOver;
		protected Welririx.UI.Web.Controls.EditBox ebMiscOver;
		protected Welririx.UI.Web.Controls.EditBox ebCheckOver;
		protected Welririx.UI.Web.Controls.EditBox ebDebitOver;
		protected Welririx.UI.Web.Controls.EditBox ebCreditOver;
		protected Welririx.UI.Web.Controls.EditBox ebCashOver;
		protected Welririx.UI.Web.Controls.EditBox ebEscrowTotal;
		protected Welririx.UI.Web.Controls.EditBox ebMiscTotal;
		protected Welririx.UI.Web.Controls.EditBox ebCheckTotal;
		protected Welririx.UI.Web.Controls.EditBox ebDebitTotal;
		protected Welririx.UI.Web.Controls.EditBox ebCreditTotal;
		protected Welririx.UI.Web.Controls.EditBox ebCashTotal;
		protected Welririx.UI.Web.Controls.EditBox ebEscrowAdj;
		protected Welririx.UI.Web.Controls.EditBox ebMiscAdj;
		protected Welririx.UI.Web.Controls.EditBox ebCheckAdj;
		protected Welririx.UI.Web.Controls.EditBox ebDebitAdj;
		protected Welririx.UI.Web.Controls.EditBox ebCreditAdj;
		protected Welririx.UI.Web.Controls.EditBox ebCashAdj;
		protected Welririx.UI.Web.Controls.EditBox ebEscrowDeposits;
		protected Welririx.UI.Web.Controls.EditBox ebMiscDeposits;
		protected Welririx.UI.Web.Controls.EditBox ebCheckDeposits;
		protected Welririx.UI.Web.Controls.EditBox ebDebitDeposits;
		protected Welririx.UI.Web.Controls.EditBox ebCreditDeposits;
		protected Welririx.UI.Web.Controls.EditBox ebCashDeposits;
		/// <summary>
		/// Per-tender amount fields; the count fields that follow cover every tender except cash,
		/// which has no count box.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebTenderAmount;
		protected Welririx.UI.Web.Controls.EditBox ebEscrowAmount;
		protected Welririx.UI.Web.Controls.EditBox ebMiscAmount;
		protected Welririx.UI.Web.Controls.EditBox ebCheckAmount;
		protected Welririx.UI.Web.Controls.EditBox ebDebitCardAmount;
		protected Welririx.UI.Web.Controls.EditBox ebCreditAmount;
		protected Welririx.UI.Web.Controls.EditBox ebCashAmount;
		protected Welririx.UI.Web.Controls.EditBox ebEscrowCount;
		protected Welririx.UI.Web.Controls.EditBox ebMiscCount;
		protected Welririx.UI.Web.Controls.EditBox ebCheckCount;
		protected Welririx.UI.Web.Controls.EditBox ebDebitCardCount;
		protected Welririx.UI.Web.Controls.EditBox ebCreditCardCount;
		protected Welririx.UI.Web.Controls.TextTemplate txtComments;
		/// <summary>
		/// Comment editor and adjust-to-total label for the count-out, plus the page's navigation
		/// bar.
		/// </summary>
		protected Welririx.UI.Web.Controls.HTMLComments htmlCountOutComments;
		protected Welririx.UI.Web.Controls.TextTemplate txtAdjustToTotal;
		protected Welririx.UI.Web.Controls.Label lblAdjustToTotal;
		protected Welririx.UI.Web.Controls.NavigationBar nvbCountOut;


		#endregion

		#region Constructors

		public CashDrawerCountOut()
		{
		}

		#endregion

		#region Events

		/// <summary>
		/// Runs on every load, postbacks included, so the title is set again for each request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			HeaderTitle = "Drawer Count Out";
		}

		/// <summary>
		/// InitializeComponent subscribes Page_Load here, before base.OnInit, so the handler is
		/// registered before the page reaches its Load phase.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.Load                                += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
