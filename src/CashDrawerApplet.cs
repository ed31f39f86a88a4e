/*
 * Drives a two-page wizard that creates one cash drawer: the add page collects cashier, register,
 * register group, batch number and dates, and the result page shows a summary of the drawer just
 * generated. SetDefaultValues puts a blank drawer and the cashiering setup into CompList under
 * fixed IDs, and the event handlers fill that shared drawer from popups and child search applets.
 * The CurrentPage state value decides which page InitialLoad prepares, so every page switch sets
 * it before calling SetViewPage. OnCashDrawerFinishClick passes the drawer, an optional batch
 * group and the date range to a drawer generation collection, and moves to the result page only on
 * success.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

using Welririx.Resources;


namespace Welririx.Cashiering
{
	public class CashDrawerApplet : VisualApplet
	{
		/// <summary>
		/// CompList ID of the drawer being created; DoesCashDrawerConflictExist also passes this
		/// value as the common ID that selects cash drawer records in its query.
		/// </summary>
		public const string m_strCashDrawer = "CashDrawer";
		private const string m_sCashieringSetup = "CashieringSetup";
		private const string m_sAddPage = "CashDrawerAdd.aspx";
		private const string m_sResultPage = "CashDrawerAdded.aspx";

		/// <summary>
		/// Name of the page now shown. InitialLoad compares it with m_sAddPage, so any other value,
		/// null included, leads to the summary branch.
		/// </summary>
		protected string CurrentPage
		{
			get { return (string)GetStateValue( "CurrentPage" ); }
			set { SaveStateValue( "CurrentPage", value ); }
		}

		protected string CurrentProcess
		{
			get { return (string)GetStateValue( "CurrentProcess" ); }
			set { SaveStateValue( "CurrentProcess", value ); }
		}
        
		public CashDrawerApplet()
		{
		}
		
		/// <summary>
		/// Shows the add page first and records it in CurrentPage so InitialLoad prepares the entry
		/// form; if an exception is thrown it is shown in an error box and the Success default is
		/// returned.
		/// </summary>
		public override Result InitView()
		{
			Result res = Result.Success;
			try
			{
				res = SetViewPage( this.PagePath + "/" + m_sAddPage );

				CurrentPage =  m_sAddPage ;
			}
			catch (Exception ex)
			{
				OpenErrorBox( ex );
			}

			return res;
		}

		/// <summary>
		/// Continues only when the base load succeeded. On the add page it empties the shared
		/// drawer and chooses the required edit boxes from the setup's drawer style; on any other
		/// page it writes the drawer summary into the spbSummary box. Exceptions are shown in an
		/// error box rather than passed on.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			try
			{
				res += base.InitialLoad();
                
				if ( res.IsSuccess )
				{
					if ( CurrentPage == m_sAddPage )
					{
						ICashDrawer drawer = (ICashDrawer)CompList.GetByID( m_strCashDrawer );
						if ( drawer != null )
						{
							drawer.Clear();                            
						}
						EditBox EBRegisterID = (EditBox)FindControl( "EBRegisterID" );
						EditBox EBCashier = (EditBox)FindControl( "EBCashier" );
						EditBox UtilBatchNumber = (EditBox)FindControl( "ebUtilBatchNumber" );
						EditBox ebRegisterGroup = (EditBox)FindControl( "ebRegisterGroup" );
						ICashieringSetup setup = (ICashieringSetup)NewComponent( "Welririx.Cashiering.CashieringSetup" );
						if ( setup != null )
						{
							// From here res holds only the setup load result, and the later
							// batch-number calls add to it; a failed load leaves the required
							// flags as the page defines them.
							res = setup.LoadByKey();
							if ( res.IsSuccess )
							{
								// Drawer-group style makes cashier and register group mandatory
								// and enables the group popup; any other style makes the register
								// ID mandatory and disables the group box and its popup.
								if ( setup.CashDrawerStyle == CashDrawerStyle.DrawerGroup )
								{
									EBCashier.Required = true;
									EBRegisterID.Required = false;
									ebRegisterGroup.Required = true;
									ebRegisterGroup.Enabled = true;
									ebRegisterGroup.HasPopupButton = true;
								}
								else
								{
									EBRegisterID.Required = true;
									EBCashier.Required = false;
									ebRegisterGroup.Required = false;
									ebRegisterGroup.Enabled = false;
									ebRegisterGroup.HasPopupButton = false;
								}
							}
						}
						// The batch box is only enabled here; it is shown and made required below
						// only for CDR Billing, or for Utility Billing when a Billing.Bill charge
						// setup exists.
						if ( CurrentUser.HasPurchasedServerLicense( "Billing" ) )
						{
							UtilBatchNumber.Enabled = true;
						}

						if ( ( CurrentUser.HasLicense( "CDR Billing" ) ) || ( ( CurrentUser.HasLicense( "Utility Billing" )) && ( HasChargeSetup("Billing.Bill") ) ) )
						{
							res += SetControlAttribute( "ebUtilBatchNumber", "Visible", true );
							res += SetControlAttribute( "ebUtilBatchNumber", "Required", true );
						}
					}
					else
					{
						ICashDrawer cashDrawer = (ICashDrawer)CompList.GetByID( m_strCashDrawer );
						if ( cashDrawer != null )
						{
							string strSummary = CreateSummaryString( cashDrawer );
							SubProcessBox spb = ( SubProcessBox )FindControl( "spbSummary" );
							spb.Inner = strSummary;
						}
					}
				}
			}
			catch ( Exception ex )
			{
				OpenErrorBox( ex );
			}
            
			return res;
		}

		/// <summary>
		/// Stores a blank drawer with AutoLoad off under m_strCashDrawer only when the base
		/// defaults succeed. The setup is loaded regardless of that outcome, its load result is
		/// added to the returned result, and a no-data result keeps it out of CompList.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;

			res = base.SetDefaultValues();
			if ( res.IsSuccess )
			{
				ICashDrawer cashDrawer = (ICashDrawer)NewComponent( "Welririx.Cashiering.CashDrawer" );
				cashDrawer.AutoLoad = false;
				CompList.Add( cashDrawer, m_strCashDrawer );
			}

			ICashieringSetup setup = (ICashieringSetup)NewComponent( "Welririx.Cashiering.CashieringSetup", CurrentUser );
			if ( setup != null )
			{
				res += setup.LoadByKey();
				if ( !res.IsNoDataFound )
				{
					CompList.Add( setup, m_sCashieringSetup );
				}
			}

			return res;
		}

		/// <summary>
		/// Removes CurrentPage after the base cleanup; CurrentProcess is left in applet state.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue( "CurrentPage" );
		}

		/// <summary>
		/// Loads a drawer by number into a separate component and treats any result other than no
		/// data found as existing, so a load that fails with a different error also returns true.
		/// </summary>
		protected bool DoesDrawerExist( string szCashDrawerNumber )
		{
			Result res = Result.Success;
			ICashDrawer cashDrawer = (ICashDrawer)NewComponent( "Welririx.Cashiering.CashDrawer" );
			cashDrawer.CashDrawerNumber = szCashDrawerNumber;
			res = cashDrawer.LoadByID();

			return (! res.IsNoDataFound );
		}

		#region Events
		/// <summary>
		/// Returns Success and does nothing when page validation fails. Otherwise it stamps the
		/// shared drawer with the server's current time, marks it outstanding and passes it to
		/// GenerateDrawer together with the start and stop dates read from the page.
		/// </summary>
		public Result OnCashDrawerFinishClick()
		{
			Result res = Result.Success;
			ICashDrawer cashDrawer;
			IDrawerBatchGroup drawerGroup = null;

			if ( ValidatePageControls() )
			{
				cashDrawer = (ICashDrawer)CompList.GetByID( m_strCashDrawer );
				if ( cashDrawer != null )
				{
					cashDrawer.StatusDateTime = ServerApplication.GetDateNow();
					// Without a Billing license drawerGroup stays null and is passed to
					// GenerateDrawer as null; with the license it is loaded by the code typed in
					// ebUtilBatchNumber, and its load result is added to res.
					if ( CurrentUser.HasLicense( "Billing" ) )
					{
						drawerGroup = ServerApplication.NewComponent( "Welririx.Cashiering.DrawerBatchGroup", CurrentUser ) as IDrawerBatchGroup;
						drawerGroup.Code = this.GetControlValContaining( "ebUtilBatchNumber" ) as string;
						res += drawerGroup.LoadByID();
					}
					cashDrawer.DrawerStatus = CashDrawerStatus.OutStanding;
					IDrawerGenerationCollection drawerCollection;
					drawerCollection = ServerApplication.NewComponent( "Welririx.Cashiering.DrawerGenerationCollection", CurrentUser ) as IDrawerGenerationCollection;
					if ( drawerCollection != null )
					{
						DateTime startDate = (DateTime)GetControlValueContaining( "EBStartDateTime" );
						DateTime stopDate = (DateTime)GetControlValueContaining( "EBStopDateTime" );
						res += drawerCollection.GenerateDrawer( drawerGroup, cashDrawer, startDate, stopDate );
					}
					// The page moves on only when every accumulated step succeeded; on failure
					// CurrentPage and the view stay on the add page.
					if ( res.IsSuccess )
					{
						//Move on to the next page
						CurrentPage = m_sResultPage;
						// CurrentPage is set before the view changes, so InitialLoad takes the
						// summary branch for the result page.
						res = SetViewPage( this.PagePath + "/" + m_sResultPage );

					}
				}
			}

			return res;
		}

		public Result CashierPopupSearch()
		{
			string sApplet = "Welririx.Resources.InspectorPopupApplet";
			object [] keys = { true, true, "Welririx.Resources.Employee", "Employee.EmployeeID" };
			// Opens the generic inspector popup over employees, keyed by Employee.EmployeeID;
			// SystemPopupClosed handles the choice.
			return CallChildApplet( sApplet, new EventDelegate(this.SystemPopupClosed ), keys );
		}
		public Result OnRegisterIdClicked()
		{
			Result res = Result.Success;

			res = CallChildApplet( "Welririx.Cashiering.RegisterSearchApplet", new Welririx.UI.Web.Events.EventDelegate(RegisterSearchClosed), 
				                    null);
			return res;
		}

		/// <summary>
		/// Callback from the register search, with key[0] holding the chosen register key. It loads
		/// that register into the shared drawer. When the setup loads and uses the Register drawer
		/// style, it copies the register's group setup key into the drawer's default register
		/// group. An empty key array returns Success with nothing changed.
		/// </summary>
		public Result RegisterSearchClosed(  params object[] key )
		{
			Result res = Result.Success;
			if ( key.Length > 0 )
			{
				ICashDrawer cashDrawer = (ICashDrawer)CompList.GetByID( m_strCashDrawer );
				if ( cashDrawer != null )
				{
					cashDrawer.CashRegister.CashRegisterKey = Converter.CastToInt( key[0] );
					res += cashDrawer.CashRegister.LoadByKey();

					// Get the cashiering setup record
					ICashieringSetup setup = ServerApplication.NewComponent<ICashieringSetup>();
					// Unlike InitialLoad, which calls LoadByKey without setting a key, this load
					// uses an explicitly assigned setup key.
					setup.CashieringSetupKey = 1000;
					res += setup.Load();
					// A failed register load also skips this step, because res already carries
					// that failure.
					if ( (res.IsSuccess) && (setup.CashDrawerStyle == CashDrawerStyle.Register) )
					{
						cashDrawer.DefaultRegisterGroup = cashDrawer.CashRegister.RegisterGroupSetupKey;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Opens the modify viewer for the shared drawer's key with no callback, so nothing in this
		/// applet reacts when it closes.
		/// </summary>
		public Result OnCashDrawerKeyClicked()
		{
			Result res = Result.Success;
			ICashDrawer drawer = (ICashDrawer)CompList.GetByID( m_strCashDrawer );
			if ( drawer != null )
			{
				string sApplet = "Welririx.Cashiering.CashDrawerModifyViewerApplet";
				object [] keys = { drawer.CashDrawerKey };
				res = CallChildApplet( sApplet, null, keys );
			}

			return res;
		}

		/// <summary>
		/// Goes back to the add page for another drawer; CurrentPage is set first so InitialLoad
		/// clears the shared drawer and applies the setup rules again.
		/// </summary>
		public Result OnNewDrawerClicked()
		{
			Result res = Result.Success;

			CurrentPage = m_sAddPage;
			res = SetViewPage( this.PagePath + "/" + m_sAddPage );

			return res;
		}

		public void Close()
		{
			CloseView();
		}
		#endregion Events

		#region Helper Methods

		/// <summary>
		/// Queries for cash drawers that clash with the given cashier and date range and returns
		/// true when any are found. The top-level conditions require a cashier ID other than this
		/// one, status 'C' and a stop time after startDate, and subCol5 adds three alternative
		/// overlap tests. For an existing drawer from 9:00 to 12:00 and a request from 10:00 to
		/// 14:00, subCol2 matches (9:00 &lt;= 10:00 and 12:00 &gt; 10:00), so that drawer is
		/// counted.
		/// </summary>
		private bool DoesCashDrawerConflictExist( IEmployee cashier, DateTime startDate, DateTime stopDate )
		{
			bool ConflictExist = false;
			Result res = Result.Success;

			DBOperativeCollection col = new DBOperativeCollection();
			DBOperativeCollection subCol1 = new DBOperativeCollection();
			DBOperativeCollection subCol2 = new DBOperativeCollection();

			DBOperativeCollection subCol3 = new DBOperativeCollection();
			DBOperativeCollection subCol4 = new DBOperativeCollection();
			DBOperativeCollection subCol5 = new DBOperativeCollection();

			col.Add( new IDOperativeByCommonID( "Cashiering", CashDrawerApplet.m_strCashDrawer ) );

			subCol1.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.Cashier.EmployeeID", ComparisonOperator.NotEquals, cashier.EmployeeID ) );
			subCol1.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.DrawerStatus", ComparisonOperator.Equals, 'C' ) );
			subCol1.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StopDateTime", ComparisonOperator.GreaterThan, startDate ) );

			// subCol2 matches drawers spanning startDate, subCol3 drawers spanning stopDate, and
			// subCol4 drawers lying wholly inside the requested range.
			subCol2.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StartDateTime", ComparisonOperator.LessThanOrEquals, startDate ) );
			subCol2.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StopDateTime", ComparisonOperator.GreaterThan, startDate ) );
            
			subCol3.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StartDateTime", ComparisonOperator.LessThanOrEquals, stopDate ) );
			subCol3.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StopDateTime", ComparisonOperator.GreaterThan, stopDate ) );

			subCol4.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StartDateTime", ComparisonOperator.GreaterThan, startDate ) );
			subCol4.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StopDateTime", ComparisonOperator.LessThanOrEquals, stopDate ) );

			// Each range test becomes its own nested group inside subCol5, which is then nested
			// into subCol1, one level below the cashier, status and stop-time conditions.
			subCol5.Add( new IDOpNestCollection( subCol2, Concatinator.OR, Concatinator.AND ) );
			subCol5.Add( new IDOpNestCollection( subCol3, Concatinator.OR, Concatinator.AND ) );
			subCol5.Add( new IDOpNestCollection( subCol4, Concatinator.OR, Concatinator.AND ) );

			subCol1.Add( new IDOpNestCollection( subCol5, Concatinator.OR, Concatinator.OR ) );

			//Gather all Existing Cash Drawer records
			ICashDrawerCollection cashDrawerCollection = (ICashDrawerCollection)ServerApplication.NewComponent( "Welririx.Cashiering.CashDrawerCollection", CurrentUser );
			cashDrawerCollection.Load( col, subCol1 );
			if ( cashDrawerCollection.Count > 0 )
			{
				return true;
			}
      
			return ConflictExist;
		}

		/// <summary>
		/// Same query as the cashier overload, except that the first condition compares
		/// CashDrawer.CashRegister with the register key instead of the cashier's employee ID.
		/// </summary>
		private bool DoesCashDrawerConflictExist( ICashRegister register, DateTime startDate, DateTime stopDate )
		{
			bool ConflictExist = false;
			Result res = Result.Success;

			DBOperativeCollection col = new DBOperativeCollection();
			DBOperativeCollection subCol1 = new DBOperativeCollection();
			DBOperativeCollection subCol2 = new DBOperativeCollection();

			DBOperativeCollection subCol3 = new DBOperativeCollection();
			DBOperativeCollection subCol4 = new DBOperativeCollection();
			DBOperativeCollection subCol5 = new DBOperativeCollection();

			col.Add( new IDOperativeByCommonID( "Cashiering", CashDrawerApplet.m_strCashDrawer ) );

			subCol1.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.CashRegister", ComparisonOperator.NotEquals, register.CashRegisterKey ) );
			subCol1.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.DrawerStatus", ComparisonOperator.Equals, 'C' ) );
			subCol1.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StopDateTime", ComparisonOperator.GreaterThan, startDate ) );

			subCol2.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StartDateTime", ComparisonOperator.LessThanOrEquals, startDate ) );
			subCol2.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StopDateTime", ComparisonOperator.GreaterThan, startDate ) );
            
			subCol3.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StartDateTime", ComparisonOperator.LessThanOrEquals, stopDate ) );
			subCol3.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StopDateTime", ComparisonOperator.GreaterThan, stopDate ) );

			subCol4.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StartDateTime", ComparisonOperator.GreaterThan, startDate ) );
			subCol4.Add( new IDOperativeByCommonID( "Cashiering", "CashDrawer.StopDateTime", ComparisonOperator.LessThanOrEquals, stopDate ) );

			subCol5.Add( new IDOpNestCollection( subCol2, Concatinator.OR, Concatinator.AND ) );
			subCol5.Add( new IDOpNestCollection( subCol3, Concatinator.OR, Concatinator.AND ) );
			subCol5.Add( new IDOpNestCollection( subCol4, Concatinator.OR, Concatinator.AND ) );

			subCol1.Add( new IDOpNestCollection( subCol5, Concatinator.OR, Concatinator.OR ) );

			//Gather all Existing Cash Drawer records
			ICashDrawerCollection cashDrawerCollection = (ICashDrawerCollection)ServerApplication.NewComponent( "Welririx.Cashiering.CashDrawerCollection", CurrentUser );
			cashDrawerCollection.Load( col, subCol1 );
			if ( cashDrawerCollection.Count > 0 )
			{
				return true;
			}
      
			return ConflictExist;
		}

		/// <summary>
		/// Loads the charge setup for the given charge type. The load's Result is ignored, and only
		/// IsLoaded decides the return value.
		/// </summary>
		private bool HasChargeSetup( string sCharge )
		{
			IChargeSetup chargeSetup = (IChargeSetup)ServerApplication.NewComponent( "Welririx.Cashiering.ChargeSetup", CurrentUser.UserInfo );
			chargeSetup.ChargeType = sCharge;
			chargeSetup.LoadByKey();
			if ( chargeSetup.IsLoaded )
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Opens a generic search over drawer batch groups, keyed by DrawerBatchGroup.Code;
		/// OnPopupClosed receives the choice.
		/// </summary>
		public Result OnPopupWindowOpen()
		{
			Result res = Result.Success;
			res += OpenGenericSearchWindow( new EventDelegate( OnPopupClosed ), true, true, "Welririx.Cashiering.DrawerBatchGroup", "DrawerBatchGroup.Code" );
			return res;
		}
		/// <summary>
		/// args[0] is the search grid state and args[1] is the name of the column to read. The text
		/// of the first selected row's cell is written to the control that opened the popup
		/// (VContext.SourceID) unless it is empty. CurrentPage is reset to the add page even when
		/// nothing was chosen.
		/// </summary>
		public Result OnPopupClosed( params object[] args )
		{
			Result res = Result.Success;
			string strDrawerBatchGroup = string.Empty;
			if ( args != null && args.Length>0 )
			{
				if ( ( (GridState)args[0] ).SelectedRows.Count > 0 )
				{
					strDrawerBatchGroup = ( (GridState)args[0] ).SelectedRows[0].Cells[ args[1].ToString() ].Value.ToString();
					if ( strDrawerBatchGroup != string.Empty )
					{
						res += SetControlValue( VContext.SourceID, strDrawerBatchGroup );
					}
				}
			}
			CurrentPage = m_sAddPage;
			return res;
		}

		/// <summary>
		/// Fills an HTML template with the drawer's status, type, cashier name, register ID and
		/// dates; a null drawer yields an empty string.
		/// </summary>
		private string CreateSummaryString( ICashDrawer cashDrawer )
		{
			string retVal = "";
			if ( cashDrawer != null )
			{
				string strTemplate = 
					"<B>Drawer Status: </B> {0}<BR>" +
					"<B>Drawer Type: </B> {1}<BR>" +
					"<B>Cashier: </B> {2}<BR>" +
					"<B>Register ID: </B> {3}<BR>" +
					"<B>Start Date and Time: </B> {4}<br>" +
					"<B>Stop Date and Time: </B> {5}<BR>";

				// Case M1
				if ( cashDrawer.StartDateTime.Year == DateTime.MinValue.Year && cashDrawer.StopDateTime.Year == DateTime.MinValue.Year )
				{
					// A date whose year equals DateTime.MinValue's year, such as default(DateTime)
					// in year 1, counts as unset and is shown blank; the branches below leave out
					// only the unset date.
					retVal = string.Format( strTemplate, cashDrawer.DrawerStatus, cashDrawer.Type, 
						cashDrawer.Cashier.Name, cashDrawer.CashRegister.RegisterID, "", "" );
				}
				// Case M2
				else if ( cashDrawer.StartDateTime.Year == DateTime.MinValue.Year )
				{
					retVal = string.Format( strTemplate, cashDrawer.DrawerStatus, cashDrawer.Type, 
						cashDrawer.Cashier.Name, cashDrawer.CashRegister.RegisterID, "", cashDrawer.StopDateTime.ToString() );
				}
				else if ( cashDrawer.StopDateTime.Year == DateTime.MinValue.Year )
				{
					retVal = string.Format( strTemplate, cashDrawer.DrawerStatus, cashDrawer.Type, 
						cashDrawer.Cashier.Name, cashDrawer.CashRegister.RegisterID, cashDrawer.StartDateTime.ToString(), "" );
				}
				else
				{
					retVal = string.Format( strTemplate, cashDrawer.DrawerStatus, cashDrawer.Type, 
						cashDrawer.Cashier.Name, cashDrawer.CashRegister.RegisterID, cashDrawer.StartDateTime.ToString(), cashDrawer.StopDateTime.ToString() );
				}
			}

			return retVal;
		}

		/// <summary>
		/// Opens the register group search; OnRegisterGroupClosed receives the chosen key.
		/// </summary>
		public Result OnRegisterGroupClicked()
		{
			Result res = Result.Success;

			res = CallChildApplet( "Welririx.Cashiering.RegisterGroupSearchApplet", 
				                     new Welririx.UI.Web.Events.EventDelegate( OnRegisterGroupClosed ), null );

			return res;
		}

		/// <summary>
		/// key[0] is the chosen register group setup key. When the load succeeds and finds data,
		/// the group's RegisterGroup value is written into ebRegisterGroup. An empty key array
		/// returns Success with nothing changed.
		/// </summary>
		public Result OnRegisterGroupClosed(  params object[] key )
		{
			Result res = Result.Success;
			if( key.Length > 0 )
			{
				IRegisterGroupSetup grpSetup = NewComponent<IRegisterGroupSetup>();

				grpSetup.RegisterGroupSetupKey = Converter.CastToInt( key[ 0 ] );

				res = grpSetup.LoadByKey();
				if ( ( res.IsSuccess ) && ( !res.IsNoDataFound ) )
				{
					this.SetControlValue( "ebRegisterGroup", grpSetup.RegisterGroup );
				}
			}
			return( res );
		}

		/// <summary>
		/// Loads the setup that matches the RegisterGroup value on the shared drawer's current
		/// default group. When it is found, the loaded object replaces the default group; otherwise
		/// the old object stays.
		/// </summary>
		public Result OnRegisterGroupChange()
		{
			Result res = Result.Success;
			ICashDrawer cashDrawer = (ICashDrawer)CompList.GetByID( m_strCashDrawer );
			IRegisterGroupSetup grpSetup = NewComponent<IRegisterGroupSetup>();
			grpSetup.RegisterGroup = cashDrawer.DefaultRegisterGroup.RegisterGroup;

			res = grpSetup.Load();
			if ( ( res.IsSuccess ) && ( !res.IsNoDataFound ) )
			{
				cashDrawer.DefaultRegisterGroup = grpSetup;
			}
			return( res );
		}
		#endregion Helper Methods

	}
}
