using System;
using System.Windows.Forms;
using AuditingFilter = SelsaRen.Log.Classes.Auditing.AuditingFilter;
using Database = SelsaRen.Engine.Database;
using DevExpress.XtraEditors;
using LogProject = SelsaRen.Log.Classes.LogProject;
using LogRecoverProjectBase = SelsaRen.LogRecover.Classes.LogRecoverProjectBase;
using RecoverProject = SelsaRen.Recover.Classes.RecoverProject;

namespace SelsaRen.Log.Controls.Processing
{
    /// <summary>
    /// Base user control intended to be used as the base control for various processing contexts
    /// This control has events for showing and hiding progress on derived controls
    /// </summary>
    public class ProcessingControl : XtraUserControl
    {
        /// <summary>
        /// Database from the current project
        /// </summary>
        public Database Database => Project?.Database;
        /// <summary>
        /// True to indicate that the derived control will have
        /// grid controls as a part of its functionality
        /// </summary>
        public virtual bool HasGridControls => false;
        /// <summary>
        /// Log project instance
        /// </summary>
        public LogProject LogProject => Project as LogProject;
        /// <summary>
        /// This project 
        /// </summary>
        public LogRecoverProjectBase Project { get; private set; }
        /// <summary>
        /// Recover project 
        /// </summary>
        public RecoverProject RecoverProject => Project as RecoverProject;
        /// <summary>
        /// True to enable the Save project in the derived
        /// control
        /// </summary>
        public virtual bool SaveProjectEnabled => true;
        /// <summary>
        /// Processing statistics from Auditing filter
        /// </summary>
        public virtual AuditingFilter.Statistics Statistics => null;

        /// <summary>
        /// Initialize the controller
        /// </summary>
        /// <param name="project">Main project</param>
        public virtual void Initialize(LogRecoverProjectBase project)
        {
            // Project is only set here. Until then Database, LogProject and RecoverProject are
            // null. LogProject or RecoverProject is also null when the project is of the other
            // type.
            Project = project;
        }

        /// <summary>
        /// The main processing action
        /// </summary>
        /// <returns>True if processing succeeded</returns>
        public virtual bool Process() => true;

        #region events

        /// <summary>
        /// Derived controls raise these to have the host show or hide progress. Process returns
        /// true by default, so a control with no processing step counts as succeeding.
        /// </summary>
        public virtual event Action OnHideProgress;
        public virtual event Action OnShowProgress;

        #endregion
    }
}
