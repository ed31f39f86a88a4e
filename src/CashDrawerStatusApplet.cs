using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.HelperClasses;

using Welririx.Core;
using Welririx.Core.Environment;
using Welririx.Core.Security;
using Welririx.Core.Business;
using Welririx.Core.Schema;
using Welririx.Core.Schema.Metadata;

namespace Welririx.Cashiering {
    /// <summary>
    /// Status window for a single cash drawer. The drawer component is created in SetDefaultValues
    /// and kept in CompList under m_sCashDrawer, so InitView(key) and OnOKClicked only act once it
    /// is there.
    /// </summary>
    public class CashDrawerStatusApplet: Welririx.UI.Web.InfoViewerApplet {
        const string m_sCashDrawer = "CashDrawer";

        public CashDrawerStatusApplet() {}

        protected override string PageUrl {
            get { return PagePath + "/CashDrawerStatus.aspx"; }
        }

        public override Result InitView() {
            Result result = Result.Success;
            result = OpenWindow( PageUrl, 270, 226 );
            // "CurrentPage" is cleared again in CleanUpStateSettings, so both places must use the
            // same literal.
            SaveStateValue("CurrentPage","CashDrawerStatus.aspx");
            return result;
        } 

        public override Result InitView(object key) {
            Result result = Result.Success;

            ICashDrawer drawer = (ICashDrawer)CompList.GetByID( m_sCashDrawer );
            if (drawer != null)
            {
                // Only an ICashDrawer key is used. Any other key, or null, leaves the drawer
                // unloaded, but the window still opens.
                ICashDrawer keyDrawer = key as ICashDrawer;
                if (keyDrawer != null)
                {
                    drawer.CashDrawerKey = keyDrawer.CashDrawerKey;
                    result = drawer.LoadByKey();
                }
            }

            // The window opens even when LoadByKey fails, and the load result is merged into what
            // is returned.
            result += InitView();
            return result;
        }

        /// <summary>Loads the underlying BW Component with the files ID,
        /// if it exists in the database, and loads controls of Applet from 
        /// that component.
        /// </summary>
        /// <returns>An Result object</returns>
        #region InitialLoad()
        protected override Result InitialLoad()
        {
            return base.InitialLoad();
        }
        #endregion

        /// <summary>Loads the underlying BW Component with the files ID,
        /// if it exists in the database, and loads controls of Applet from 
        /// that component.
        /// </summary>
        /// <returns>An Result object</returns>
        #region InitialLoad()
        protected override Result InitialLoad(string id)
        {
            return base.InitialLoad(id);
        }
        #endregion
        #region SetDefaultValues
        /// <summary>Creates a new Underlying BW Component and sets various
        /// default values based on current User context and adds it to
        /// the CompList
        /// </summary>

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result = base.SetDefaultValues();

            ICashDrawer cash = (ICashDrawer)NewComponent("Welririx.Cashiering.CashDrawer", CurrentUser);
            if (cash != null)
            {
                CompList.Add(cash, m_sCashDrawer);
            }
            
            return result;
        }
        #endregion

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(m_sCashDrawer);
            this.ClearStateValue("CurrentPage");
        }

        public Result OnOKClicked()
        {
            Result result = Result.Success;
            ICashDrawer cash = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
            if (cash != null)
            {
                // Passes the drawer back to the caller when the view closes. If the component is
                // missing, the result is Success and nothing is closed.
                result = CloseView(cash);
            }

            return result;
        }
    }
}
