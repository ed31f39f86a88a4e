/*
 * Code-behind for the cash drawer deposit page: it only declares the server controls that
 * CashDrawerDepositApplet reads and writes by ID, and wires an empty Page_Load to the Load event.
 * All deposit logic, including totaling, balance checks and saving, lives in the applet, which
 * opens this page in a 740 by 656 window.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Configuration;
using Welririx.UI.Web.DataManager;
using Welririx.Resources;
using Welririx.Cashiering;
using Welririx.Data;
using Welririx.DV;

namespace Welririx.Cashiering
{
	/// <summary>
	/// Summary description for CashDrawerDeposit.
	/// </summary>
	public class CashDrawerDeposit : Welririx.UI.Web.Controls.InfoViewerPage 
	{
		#region "Form web controls"
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1; 
		protected Welririx.UI.Web.Controls.EditBox ebEmployee;
		protected Welririx.UI.Web.Controls.EditBox ebTransDate;
		protected Welririx.UI.Web.Controls.EditBox ebReason;
		/// <summary>
		/// The applet reads these six amount boxes by ID and casts each value to decimal. It sums
		/// them into ebAmountTotal and saves each positive amount as a separate deposit, writing
		/// the new number into the matching TransactionNum box.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebCashAmount;
		protected Welririx.UI.Web.Controls.EditBox ebCreditAmount;
		protected Welririx.UI.Web.Controls.EditBox ebDebitAmount;
		protected Welririx.UI.Web.Controls.EditBox ebCheckAmount;
		protected Welririx.UI.Web.Controls.EditBox ebMiscAmount;
		protected Welririx.UI.Web.Controls.EditBox ebEscrowAmount;
		protected Welririx.UI.Web.Controls.EditBox ebCashTransactionNum;
		protected Welririx.UI.Web.Controls.EditBox ebCreditTransactionNum;
		protected Welririx.UI.Web.Controls.EditBox ebDebitTransactionNum;
		protected Welririx.UI.Web.Controls.EditBox ebCheckTransactionNum;
		protected Welririx.UI.Web.Controls.EditBox ebMiscTransactionNum;
		protected Welririx.UI.Web.Controls.EditBox ebEscrowTransactionNum;
		protected Welririx.UI.Web.Controls.EditBox ebAmountTotal;
		/// <summary>
		/// DefaultClearRule blanks every control whose ID contains "eb", plus htmlComments, but
		/// skips this box, so the drawer number survives a clear.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebCashDrawerNum;
		/// <summary>
		/// The applet toggles btnSave inside this bar through the ID "nvbDeposit": it is enabled
		/// only while the total is above zero and disabled again after a successful save.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar nvbDeposit;
		protected Welririx.UI.Web.Controls.TextTemplate txtDepositInfo;
		protected Welririx.UI.Web.Controls.Label lblDepositInfo; 
		protected Welririx.UI.Web.Controls.TextTemplate txtComments;
		protected Welririx.UI.Web.Controls.Label lblComments;
		protected Welririx.UI.Web.Controls.EditBox ebAuthorization;
		protected Welririx.UI.Web.Controls.HTMLComments htmlComments;

		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before the base Init processing
		/// runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region Page Load 

		/// <summary>
		/// Page level event.  Contains your initialization logic
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
	#endregion
}
