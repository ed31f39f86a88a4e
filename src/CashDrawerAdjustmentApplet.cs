/*
 * Drives the cash drawer adjustment page. SetDefaultValues files a DrawerTransaction component in
 * CompList, and InitView(key) binds it to a drawer and register before opening the page window. As
 * amounts are entered, OnAmountEntered sets whether the matching adjustment type is required,
 * updates the Save button and recomputes the total. OnSaveClicked reuses the single transaction
 * object to post a separate drawer transaction for each tender with a nonzero amount, signs each
 * amount by its adjustment type and writes back the transaction number.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.Resources;
using Welririx.UI.Web.Controls;


namespace Welririx.Cashiering {

	public class CashDrawerAdjustmentApplet : Welririx.UI.Web.InfoViewerApplet
	{
    protected override string PageUrl {get { return PagePath + "/CashDrawerAdjustment.aspx";}}

    /// <summary>
    /// This name is the CompList ID of the transaction component, the name passed to
    /// InitInfoViewer, and a state value that CleanUpStateSettings clears, so all three uses must
    /// agree.
    /// </summary>
    private const string m_sDrawerTransaction = "DrawerTransaction";

    public CashDrawerAdjustmentApplet(): base() { }

    #region IApplet Members

    public override Result InitView()
    {
      Welririx.Core.Result e = Welririx.Core.Result.Success;

      e = base.OpenWindow(PageUrl, 720, 656);

      SaveStateValue("CurrentPage", "CashDrawerAdjustment.aspx");

      return e;
    }
    
    public override Result InitView(object key)
    {
      Welririx.Core.Result e = Welririx.Core.Result.Success;
      
      // If the component is missing, the binding is skipped but the window still opens below.
      IDrawerTransaction drawerTransaction = (IDrawerTransaction) CompList.GetByID(m_sDrawerTransaction);
      if (drawerTransaction != null)
      {
        ICashDrawer cashDrawer = key as ICashDrawer;
        // A drawer object supplies both keys directly. Any other key is converted to an int drawer
        // key, and the register key is then read from the drawer just loaded, so that load must
        // come first.
        if (cashDrawer != null)
        {
          drawerTransaction.CashDrawer.CashDrawerKey = cashDrawer.CashDrawerKey;
          e = drawerTransaction.CashDrawer.LoadByKey();

          drawerTransaction.CashRegister.CashRegisterKey = cashDrawer.CashRegister.CashRegisterKey;
          e += drawerTransaction.CashRegister.LoadByKey();         
        }
        else
        {
          drawerTransaction.CashDrawer.CashDrawerKey = Converter.CastToInt(key);
          e = drawerTransaction.CashDrawer.LoadByKey();

          drawerTransaction.CashRegister.CashRegisterKey = drawerTransaction.CashDrawer.CashRegister.CashRegisterKey;
          e += drawerTransaction.CashRegister.LoadByKey();         
        }

        drawerTransaction.TransactionBy.EmployeeID = CurrentUser.Employee.EmployeeID;

        drawerTransaction.TransactionDateTime = ServerApplication.GetDateNow();

        e += base.InitInfoViewer(drawerTransaction, m_sDrawerTransaction);
      }
    
      // This call runs whether or not the transaction was found, so the window always opens. Any
      // load failure travels in the combined result.
      e += this.InitView();
         
      return e;
    }

    protected override Result InitialLoad()
    {
      return base.InitialLoad();
    }

    protected override Result SetDefaultValues()
    {
      Welririx.Core.Result e = Welririx.Core.Result.Success;

      this.PageValidationMode = Welririx.UI.Web.PageValidationMode.Button;

      e = base.SetDefaultValues();
      if(e.IsSuccess)
      { 
        if (CompList != null)
          CompList.Clear();

        // Each view starts with a fresh DrawerTransaction as the only component, which the other
        // methods fetch by m_sDrawerTransaction.
        CompList.Add(NewComponent("Welririx.Cashiering.DrawerTransaction", CurrentUser), m_sDrawerTransaction);
      }
      return e;
    }

    protected override void CleanUpStateSettings()
    {
      base.CleanUpStateSettings();
    
      ClearStateValue(m_sDrawerTransaction);
      ClearStateValue("CurrentPage");
    }

    public override Result DefaultClearRule()
    {
      Result e = Result.Success;

      System.Collections.IDictionaryEnumerator IDE = base.VContext.ControlValues.GetEnumerator();

      while (IDE.MoveNext())
      {
        // The test matches substrings, so any ID containing eb (such as ebCashAmount or
        // ebTotalAmount) or htmlComments is blanked. The exception is ebCashDrawerNum, which stays
        // shown.
        if ((IDE.Key.ToString().IndexOf("eb")!=-1) || (IDE.Key.ToString().IndexOf("htmlComments")!=-1))
        {
          if ( (IDE.Key.ToString().IndexOf("ebCashDrawerNum")==-1) )
          {
            e += Page.AddCommand(new CmdSetControlValue(IDE.Key.ToString(),""));
          }
        }
      }
      return e;
    }

    #endregion

    public Result OnSaveClicked()
    {
      Result e = Result.Success;
      
      IDrawerTransaction drawerTransaction = (IDrawerTransaction) CompList.GetByID(m_sDrawerTransaction);
      if (drawerTransaction != null)
      {
        IDrawerAdjustmentType drawerAdjType = (IDrawerAdjustmentType) NewComponent("Welririx.Cashiering.DrawerAdjustmentType", CurrentUser);
        if (drawerAdjType != null)
        {
          drawerTransaction.TransactionType = CashDrawerTranType.DrawerAdjustment;

          // Every call runs even if an earlier one failed, and their results are combined. A
          // tender whose amount is zero or unparseable posts nothing.
          e += PerformAdjustmentForTender("ebCashAmount", "ebCashAdjType", "ebCashTransNum", CashDrawerTender.Cash);
          e += PerformAdjustmentForTender("ebCheckAmount", "ebCheckAdjType", "ebCheckTransNum", CashDrawerTender.Check);
          e += PerformAdjustmentForTender("ebCreditAmount", "ebCreditAdjType", "ebCreditTransNum", CashDrawerTender.Credit);
          e += PerformAdjustmentForTender("ebDebitAmount", "ebDebitAdjType", "ebDebitTransNum", CashDrawerTender.Debit);
          e += PerformAdjustmentForTender("ebEscrowAmount", "ebEscrowAdjType", "ebEscrowTransNum", CashDrawerTender.Escrow);
          e += PerformAdjustmentForTender("ebMiscAmount", "ebMiscAdjType", "ebMiscTransNum", CashDrawerTender.Misc);          

          // Only a fully successful save marks the page clean and disables Save. Entering another
          // amount can enable it again through EnableOrDisableSaveButton.
          if (e.IsSuccess)
          {
            IsClean = true;
            DisableSaveButton(true);
          }
        }
      }
      return e;                     
    }

    private Result PerformAdjustmentForTender(string amountCtrlID, string AdjTypeCtrlID, string tranNoCtrlID, CashDrawerTender tenderType)
    {
      Result e = Result.Success;
      Decimal amount = 0.00M;

      IDrawerTransaction drawerTransaction = (IDrawerTransaction) CompList.GetByID(m_sDrawerTransaction);
      // The shared object still holds the previous tender's number, so the number is zeroed before
      // each use.
      drawerTransaction.TransactionNumber = 0;
      
      IDrawerAdjustmentType drawerAdjType = (IDrawerAdjustmentType) NewComponent("Welririx.Cashiering.DrawerAdjustmentType", CurrentUser);

      // A blank, unparseable or zero amount leaves the transaction untouched and returns Success.
      if (Decimal.TryParse(GetControlValue(amountCtrlID).ToString(), out amount))
      {
        if (amount != 0.00M)
        {
          drawerTransaction.TransactionNumber = 0;
          // The amount is read again and cast to Decimal, so the control value must hold a
          // Decimal, not merely parseable text.
          drawerTransaction.TransactionAmount = (Decimal) this.GetControlValue(amountCtrlID);
          drawerTransaction.Tender = tenderType;

          e = drawerAdjType.Clear();                    
          // The type is looked up by the code in the matching AdjType box. If that lookup fails,
          // nothing is posted for this tender.
          drawerAdjType.Code = GetControlValue(AdjTypeCtrlID).ToString();
          e += drawerAdjType.LoadByID();

          if (e.IsSuccess)
          {
            // Credit forces the amount positive and Debit forces it negative, whatever sign was
            // typed. For example, 25.00 under a Debit type posts -25.00. Other designations keep
            // the entered sign.
            if (drawerAdjType.AdjustmentDesignation == AdjustmentType.Credit)
                  drawerTransaction.TransactionAmount = Math.Abs(drawerTransaction.TransactionAmount);
            else if (drawerAdjType.AdjustmentDesignation == AdjustmentType.Debit)
                  drawerTransaction.TransactionAmount = -Math.Abs(drawerTransaction.TransactionAmount);

            drawerTransaction.AdjustmentType = drawerAdjType;

            e = drawerTransaction.AddDrawerTransaction();
            e += SetControlValue(tranNoCtrlID, drawerTransaction.TransactionNumber);
          }
        }
      }
      
      return e;
    }

    public Result OnAdjustmentTypeClicked()
    {
      Result e = Result.Success;

      OpenGenericSearchWindow(new Welririx.UI.Web.Events.EventDelegate(AdjustmentTypeReturned), true, true, "Welririx.Cashiering.DrawerTransaction", "DrawerTransaction.AdjustmentType.Code");

      return e;
    }
    
    public Result AdjustmentTypeReturned(params object[] val)
    {
      Result e = Result.Success;
      
      // With no returned values nothing changes. Otherwise the first value is a GridState, and its
      // selected key is written into the control named by VContext.SourceID.
      if (val.Length > 0)
      {
        GridState gs = (GridState) val[0];        
        e = SetControlValue(this.VContext.SourceID, gs.SelectedKey.ToString());
      }
      
      return e;
    }
   
    public Result OnAmountEntered()
    {
      Result e = Result.Success;

      // The type box is named from the text before Amount, so the source ID must contain Amount.
      // For example, ebCheckAmount gives ebCheck, then ebCheckAdjType.
      string adjControlID = VContext.SourceID.Substring(0, VContext.SourceID.IndexOf("Amount"));
      adjControlID = (adjControlID + "AdjType");

      Decimal amount = 0.00M;
      // A nonzero amount makes its adjustment type required. Zero or unparseable text makes it
      // optional and clears it.
      if (Decimal.TryParse(GetControlValue(VContext.SourceID).ToString(), out amount) && amount != 0.00M)
      {
        e = SetControlAttribute(adjControlID, "Required", true);
        EnableOrDisableSaveButton();
      }
      else
      {
        e = SetControlAttribute(adjControlID, "Required", false);
        e += SetControlValue(adjControlID, "");
        EnableOrDisableSaveButton();
      }
      e += TotalAmounts();
      
      return e;
    }
    
    private void EnableOrDisableSaveButton()
    {
      // Save is enabled as soon as any amount's text differs from "0". The test is on the string,
      // so only exactly "0" counts as empty.
      if (GetControlValue("ebCashAmount").ToString() != "0")
      {
        DisableSaveButton(false);
        return;
      }

      if (GetControlValue("ebCreditAmount").ToString() != "0")
      {
        DisableSaveButton(false);
        return;
      }

      if (GetControlValue("ebDebitAmount").ToString() != "0")
      {
        DisableSaveButton(false);
        return;
      }

      if (GetControlValue("ebCheckAmount").ToString() != "0")
      {
        DisableSaveButton(false);
        return;
      }

      if (GetControlValue("ebMiscAmount").ToString() != "0")
      {
        DisableSaveButton(false);
        return;
      }
      
      if (GetControlValue("ebEscrowAmount").ToString() != "0")
      {
        DisableSaveButton(false);
        return;
      }

      DisableSaveButton(true);
    }

    private void DisableSaveButton(bool Disable)
    {
      Page.AddCommand(new CmdSetInternalButtonDisabled("nvbAdjustment", "btnSave", Disable));
    }

    private Result TotalAmounts()
    {
      Result e = Result.Success;

      Decimal total = 0;
      // Each value is cast to Decimal, so all six amount controls must hold Decimal values. For
      // example, 10 cash, 5 check and -3 misc give 12 in ebTotalAmount.
      total = (Decimal)GetControlValue("ebCashAmount");
      total += (Decimal)GetControlValue("ebCreditAmount");
      total += (Decimal)GetControlValue("ebDebitAmount");
      total += (Decimal)GetControlValue("ebCheckAmount");
      total += (Decimal)GetControlValue("ebMiscAmount");
      total += (Decimal)GetControlValue("ebEscrowAmount");

      e = SetControlValue("ebTotalAmount", total);
      return e;
    }

  }

}
