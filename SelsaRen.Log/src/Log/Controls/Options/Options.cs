/*
 * Hosts the options pages: an accordion on the left lists five items, and a navigation frame on
 * the right shows the matching page, each page holding one editor control. Setting GuiOptions
 * hands the same ApplicationOptions object to the page controls and seeds the two filter pages
 * from it. ValidateControls later checks the pages and, only if all pass, writes the edited values
 * back into that object, so GuiOptions must be set first.
 */
using System.Collections.Generic;
using SelsaRen.Log;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using DevExpress.XtraBars.Navigation;

namespace SelsaRen.Log.Controls.Options
{
    public partial class Options : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields

        /// <summary>
        /// The options object shared with the page controls and written to by ValidateControls.
        /// </summary>
        private ApplicationOptions m_options;

        #endregion

        #region Constructor

        public Options()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets options that are stored in specified project and are loaded to UI controls.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ApplicationOptions GuiOptions
        {
            get
            {
                return m_options;
            }

            set
            {
                // The first three pages receive the value even when it is null; the filter pages
                // below are only updated for a non-null value.
                m_options = value;

                usrGeneral.Options = value;
                usrScriptEditor.Options = value;
                usrCleanAppLogData.Options = value;
                
                if (value != null)
                {
                    m_options = value;

                    // Null is passed on as null; otherwise the filter gets a new List copied from
                    // the array, so its edits leave the options array alone until ValidateControls
                    // replaces it.
                    if (m_options.DefaultDmlOperationsToDisplay == null)
                        usrLogOperationFilter.InitDataModificationOperationFilter(null);
                    else
                        usrLogOperationFilter.InitDataModificationOperationFilter(new List<DmlOperationType>(m_options.DefaultDmlOperationsToDisplay));

                    // Same null rule and copy for the DDL list.
                    if (m_options.DefaultDdlOperationsToDisplay == null)
                        usrLogOperationFilter.InitDataDefinitionOperationFilter(null);
                    else
                        usrLogOperationFilter.InitDataDefinitionOperationFilter(new List<SelsaRen.Common.DdlAuditing.DdlOperationTypes>(
                            m_options.DefaultDdlOperationsToDisplay));

                    usrLogOperationFilter.WarningVisible = false;

                    // Assigned before the refresh on the next line so the transaction filter shows
                    // the state from these options.
                    usrTransactionFilter.OptionsTransactionState = m_options.TransState;
                    usrTransactionFilter.UpdateUIFromProject();
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Checks if controls have correct values.
        /// </summary>
        /// <returns>True if controls have correct values, otherwise false.</returns>
        public bool ValidateControls()
        {
            //if any values are incorrect return
            if (!usrGeneral.ValidateControls() || !usrTransactionFilter.CheckCorrectness() || !usrLogOperationFilter.CheckCorrectness())
                return false;

            //update script editor options
            usrScriptEditor.UpdateOptionsFromUI();

            //update transactionstate 
            usrTransactionFilter.UpdateProjectFromUI();

            //update operation filter
            usrLogOperationFilter.UpdateProjectFromUI();
            // Runs after UpdateProjectFromUI so it reads the filter's current selection; the List
            // and ToArray copy give the options an array of their own.
            m_options.DefaultDdlOperationsToDisplay = new List<SelsaRen.Common.DdlAuditing.DdlOperationTypes>(
                    usrLogOperationFilter.DdlOperationTypesToPass).ToArray();
            m_options.DefaultDmlOperationsToDisplay = new List<DmlOperationType>(
                    usrLogOperationFilter.DmlOperationTypesToPass).ToArray();

            //update application log options
            usrCleanAppLogData.UpdateOptionsFromUI();

            // Reached only when all three checks pass; a failing check returns false before any
            // value is written, and short-circuit evaluation skips later checks, so an invalid
            // General page means neither filter is checked.
            return true;
        }

        /// <summary>
        /// Method used to switch between pages on navigation panel selection.
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data. </param>
        private void navigation_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            
            #region switch to General
            // Each branch compares by reference to one accordion item and returns; any other
            // element, such as the hidden group, leaves the current page shown.
            if (e.Element == itemGeneral)
            {
                navigationFrame.SelectedPage = pageGeneral;
                return;
            }
            #endregion

            #region switch to ScriptEditor
            if (e.Element == itemScriptEditor)
            {
                navigationFrame.SelectedPage = pageScriptEditor;
                return;
            }
            #endregion

            #region switch to ApplicationLog
            if (e.Element == itemApplicationLog)
            {
                navigationFrame.SelectedPage = pageApplicationLog;
                return;
            }
            #endregion

            #region switch to Transactions
            if (e.Element == itemTransactions)
            {
                navigationFrame.SelectedPage = pageTransactions;
                return;
            }
            #endregion

            #region switch to Operations
            if (e.Element == itemOperations)
            {
                navigationFrame.SelectedPage = pageOperations;
                return;
            }
            #endregion
            
        }

        #endregion
    }
}
