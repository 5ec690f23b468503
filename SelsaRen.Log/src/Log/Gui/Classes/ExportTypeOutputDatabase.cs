/*
 * Base for export targets that write into a database, holding the target connection info and an
 * error log path that subclasses can clear before running.
 */
using System;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Db;

namespace SelsaRen.Log.Gui.Classes
{
    [Serializable]
    public abstract class ExportTypeOutputDatabase : ExportType
    {
        private string m_errorFilePath;

        public ExportTypeOutputDatabase()
        {
        }

        protected ExportTypeOutputDatabase(IDatabaseInfo outputDatabase)
        {
            OutputDatabase = outputDatabase;
        }

        /// <summary>
        /// Computed on first read and then cached, so one instance keeps one name: the LOG folder
        /// plus EvnoRoDbExportErrors.&lt;14-digit local timestamp&gt;.log, formatted with the
        /// invariant culture.
        /// </summary>
        public string ErrorFilePath
        {
            get
            {
                if (m_errorFilePath == null)
                {
                    m_errorFilePath = string.Format("{0}\\EvnoRoDbExportErrors.{1}.log", Utils.ApexLogLogFolder, DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
                }

                return m_errorFilePath;
            }
        }

        public IDatabaseInfo OutputDatabase
        {
            get; 
            set;
        }

        public abstract bool HasExecutionErrors { get; }

        /// <summary>
        /// Removes any existing error log; an exception from the delete is swallowed, so the old
        /// file may remain.
        /// </summary>
        protected void ClearErrorOutput()
        {
            if (File.Exists(ErrorFilePath))
            {
                try
                {
                    File.Delete(ErrorFilePath);
                }
                catch
                {
                }
            }
        }
    }
}
