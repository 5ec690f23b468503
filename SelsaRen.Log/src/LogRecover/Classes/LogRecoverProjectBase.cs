using System;
using System.Collections.Generic;
using SelsaRen.Common.Db;
using Database = SelsaRen.Engine.Database;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Recover.Classes;
using SelsaRen.Common.Logging;

namespace SelsaRen.LogRecover.Classes
{
    /// <summary>
    /// SelsaRen Log project containing all user selections.
    /// </summary>
    public abstract class LogRecoverProjectBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="projectType"><see cref="RecoverType"/> project type</param>
        public LogRecoverProjectBase(RecoverType projectType)
        {
            // The last used session is tried first; any failure is swallowed and a default session
            // is used instead. If the default constructor also throws, that exception leaves this
            // constructor.
            ProjectType = projectType;
            try
            {
                Session = new CurrentSession(ApplicationOptions.Instance.LastUsedSession);
            }
            catch
            {
                // Just new CurrentSession() should throw the same exception, so skip it.
            }
            // Session is null here only when the first construction threw.
            if (Session == null)
                Session = new CurrentSession();
        }
        #region Properties

        /// <summary>
        /// SelsaRen Log project type.
        /// </summary>
        public RecoverType ProjectType { get; private set; }

        /// <summary>
        /// Session information
        /// </summary>
        public CurrentSession Session { get; set; }

        /// <summary>
        /// List of sources to process
        /// </summary>
        public List<SelectedItem<SourceProperties>> Sources { get; set; }

        /// <summary>
        /// Database handler
        /// </summary>
        public abstract Database Database { get; set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Closes all database connections
        /// </summary>
        public virtual void CloseAllConnections()
        {
            // On demand only for log project.
        }

        /// <summary>
        /// Creates database for current session
        /// </summary>
        /// <returns>True if database is created successfully</returns>
        public bool CreateDatabase()
        {
            try
            {
                // Only EngineException is caught, logged and turned into false; other exceptions
                // propagate. On failure Database keeps its previous value.
                Database = Utils.CreateDatabase(Session, false, true);
            }
            catch (EngineException ex)
            {
                Logger.Exception(ex);
                return false;
            }
            return true;
        }
        #endregion Public methods
    }
}
