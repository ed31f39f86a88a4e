/*
 * Declares the server controls of a cash drawer search user control: an ID box, a status
 * drop-down, type, cashier and register boxes, start and stop date ranges, a navigation bar with
 * three menu commands, and a result grid inside a search layout. OnInit wires an empty Page_Load
 * to the Load event, so the control has no code-behind logic of its own.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Core.DataManager;
using Welririx.Core.Business;
using Welririx.Security;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Data;
using Welririx.UI.Web.DataManager;
using Welririx.UI.Web.Configuration;
using System.Data.SqlClient;
using Welririx.Custom;
using Welririx.LABELPRINT;
using Welririx.Resources;
using Welririx.Logging;
using Welririx.Cashiering;
using Welririx.Licensing;
using Welririx.Common;
using Welririx.DV;

namespace Welririx.Cashiering
{
	/// <summary>
	///		Summary description for CashDrawerLookup.
	/// </summary>
	public class CashDrawerLookup : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.EditBox EBCashDrawer;
		protected Welririx.UI.Web.Controls.DropDownBox DDDrawerStatus;
		protected Welririx.UI.Web.Controls.EditBox EBType;
		protected Welririx.UI.Web.Controls.EditBox EBCashier;
		protected Welririx.UI.Web.Controls.EditBox EBRegisterID;
		/// <summary>
		/// SRStartDate and SRStopDate are two separate SearchRange controls. ASP.NET binds each
		/// protected field to the server control whose ID matches its name.
		/// </summary>
		protected Welririx.UI.Web.Controls.SearchRange SRStartDate;
		protected Welririx.UI.Web.Controls.NavigationBar NBCashDrawerLookup;
		protected Welririx.UI.Web.Controls.MenuCommand menuCommand1;
		protected Welririx.UI.Web.Controls.MenuCommand menuCommand2;
		protected Welririx.UI.Web.Controls.MenuCommand menuCommand3;
		protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
		protected Welririx.UI.Web.Controls.GroupBox gbCashDrawerLookup;
		protected Welririx.UI.Web.Controls.Grid grdDrawerLookup;
		protected Welririx.UI.Web.Controls.SearchRange SRStopDate;


		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// base Init processing runs.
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
