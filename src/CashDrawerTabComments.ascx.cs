using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using App = Welririx.UI.Web.UserInterface.Applet;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.HelperClasses;
using Welririx.UI.Web.UserInterface;
using Welririx.Core;
using Welririx.Core.Business;
using Eb=Welririx.UI.Web.Controls.EditBox;
using Lbl=Welririx.UI.Web.Controls.Label;

namespace Welririx.Cashiering {
	/// <summary>
	///		Summary description for CashDrawerTabComments.
	/// </summary>
	public class CashDrawerTabComments: System.Web.UI.UserControl {
		/// <summary>
		/// Filled from the user control's markup by control ID, so each name must match its ID
		/// there or the field stays null.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate txtComments;
		protected Welririx.UI.Web.Controls.Label lblComments;
		protected Welririx.UI.Web.Controls.HTMLComments hcComments;

		/// <summary>
		/// Does nothing; it exists only as the Load target wired up in InitializeComponent.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load subscription is already in place
		/// when Init is raised.
		/// </summary>
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
