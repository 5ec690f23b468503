/*
 * Wraps a CoreRecoveryWizard created for one database and brackets each recovery operation with a
 * header and a footer in the application log. Every public recovery method writes a header
 * describing its inputs and hands the whole job to the core wizard. It writes the footer only
 * after that call returns, so an exception leaves a header without a footer. The core wizard's
 * stop check and progress events are relayed to this class's own events, passing this wrapper
 * instead of the core object. Dispose releases the core wizard; the finalizer path does not touch
 * it.
 */
using System;
using System.Collections.ObjectModel;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Recover
{
    public sealed class RecoveryWizard : IDisposable
    {
        private CoreRecoveryWizard m_coreWizard;

        /// <summary>
        /// Subscribes to the core events right away, so handlers attached later to
        /// OnCheckRecoveryStop or OnRecoveryProgress are reached through the relay methods below.
        /// </summary>
        internal RecoveryWizard(Database database)
        {
            m_coreWizard = CoreEngineer.CreateRecoveryWizard(database);
            m_coreWizard.OnCheckRecoveryStop += CoreWizardOnCheckRecoveryStop;
            m_coreWizard.OnRecoveryProgress += CoreWizardOnRecoveryProgress;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With several subscribers, the delegate returns only the last handler's result, and that
        /// result alone decides whether recovery stops.
        /// </summary>
        public event Func<RecoveryWizard, bool> OnCheckRecoveryStop;

        /// <summary>
        /// The arguments are percentage done, rows recovered, objects recovered and a flag that
        /// this class always passes as false.
        /// </summary>
        public event Action<double, ulong, uint, bool> OnRecoveryProgress;

        public void ReadBackupData(OfflineDatabase offlineDatabase, ReadOnlyCollection<int> tables,
            IRecoverDroppedDataVisitor visitor, bool recoverObjects, bool recoverData)
        {
            WriteLogFileHeader("Reading backup data: " + offlineDatabase.Name + ".", null, null, DateTime.MinValue,
                DateTime.MaxValue, tables);
            m_coreWizard.ReadBackupData(offlineDatabase, tables, visitor, recoverObjects, recoverData);
            WriteLogFileFooter();
        }

        public void RecoverBlobs(IBlobDataVisitor visitor)
        {
            WriteLogFileHeader("Recovering BLOBs.");
            m_coreWizard.RecoverBlobs(visitor);
            WriteLogFileFooter();
        }

        public void RecoverDeletedBlobs(IBlobDataVisitor visitor)
        {
            WriteLogFileHeader("Recovering deleted BLOBs.");
            m_coreWizard.RecoverDeletedBlobs(visitor);
            WriteLogFileFooter();
        }

        public void RecoverDeletedRowsWithLogData(ReadOnlyCollection<SourceProperties> sources, DateTime from,
            DateTime to, ReadOnlyCollection<int> tables, IRowVisitor visitor)
        {
            WriteLogFileHeader("Recovering deleted rows with log data.", sources, null, from, to, tables);
            m_coreWizard.RecoverDeletedRowsWithLogData(sources, from, to, tables, visitor);
            WriteLogFileFooter();
        }

        public void RecoverDeletedRowsWithNoLogData(ReadOnlyCollection<int> tables, IRowVisitor visitor)
        {
            WriteLogFileHeader("Recovering deleted rows with no log data.", null, null, DateTime.MinValue,
                DateTime.MaxValue, tables);
            m_coreWizard.RecoverDeletedRowsWithNoLogData(tables, visitor);
            WriteLogFileFooter();
        }

        public void RecoverDroppedObjectsAndDataWithLogData(ReadOnlyCollection<SourceProperties> sources, DateTime from,
            DateTime to, IRecoverDroppedDataVisitor visitor, bool recoverObjects, bool recoverData)
        {
            // No table list is passed, so the header prints no table ids for this operation.
            WriteLogFileHeader("Recovering dropped rows with log data.", sources, null, from, to, null);
            m_coreWizard.RecoverDroppedObjectsAndDataWithLogData(sources, from, to, visitor, recoverObjects,
                recoverData);
            WriteLogFileFooter();
        }

        public void RecoverDroppedObjectsAndDataWithNoLogData(IRecoverDroppedDataVisitor visitor, bool recoverObjects,
            bool recoverData)
        {
            WriteLogFileHeader("Recovering dropped rows with no log data.");
            m_coreWizard.RecoverDroppedObjectsAndDataWithNoLogData(visitor, recoverObjects, recoverData);
            WriteLogFileFooter();
        }

        public void RecoverLostData(ReadOnlyCollection<SourceProperties> sources, SqlServerVersion version,
            IRecoverLostDataVisitor visitor)
        {
            // Unlike the other methods, this one puts the sources in the dataSources slot, so they
            // are logged under Data sources rather than Log sources.
            WriteLogFileHeader("Recovering from detached/corrupted database.", null, sources, DateTime.MinValue,
                DateTime.MaxValue, null);
            m_coreWizard.RecoverLostData(sources, version, visitor);
            WriteLogFileFooter();
        }

        public void RecoverTruncatedRows(ReadOnlyCollection<int> tables, IRowVisitor visitor)
        {
            WriteLogFileHeader("Recovering truncated rows.", null, null, DateTime.MinValue, DateTime.MaxValue, tables);
            m_coreWizard.RecoverTruncatedRows(tables, visitor);
            WriteLogFileFooter();
        }

        private bool CoreWizardOnCheckRecoveryStop(CoreRecoveryWizard wizard)
        {
            // Without subscribers the answer is false, so recovery is not asked to stop.
            return OnCheckRecoveryStop != null && OnCheckRecoveryStop.Invoke(this);
        }

        private void CoreWizardOnRecoveryProgress(CoreRecoveryWizard wizard, double percentageDone, ulong rowsRecovered,
            uint objectsRecovered)
        {
            // Skipped when nothing subscribes, so progress reported by the core is simply dropped.
            if (OnRecoveryProgress != null)
                OnRecoveryProgress(percentageDone, rowsRecovered, objectsRecovered, false);
        }

        private void Dispose(bool disposing)
        {
            // Only the explicit Dispose path releases the core wizard; from the finalizer
            // disposing is false and nothing is done. Setting the field to null makes a second
            // Dispose a no-op.
            if (disposing && m_coreWizard != null)
            {
                m_coreWizard.Dispose();
                m_coreWizard = null;
            }
        }

        /// <summary>
        /// Writes LRA log file footer
        /// </summary>
        private void WriteLogFileFooter()
        {
            Logger.Info("Recovery finished.");
            Logger.Info("--------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Writes LRA log file header
        /// </summary>
        /// <param name="message">Message that describes task</param>
        private void WriteLogFileHeader(string message)
        {
            // MinValue and MaxValue mark an unbounded time range, so this overload logs just the
            // separator line and the message.
            WriteLogFileHeader(message, null, null, DateTime.MinValue, DateTime.MaxValue, null);
        }

        /// <summary>
        /// Writes LRA log file header
        /// </summary>
        /// <param name="message">Message that describes task</param>
        private void WriteLogFileHeader(string message, ReadOnlyCollection<SourceProperties> logSources,
            ReadOnlyCollection<SourceProperties> dataSources, DateTime from, DateTime to, ReadOnlyCollection<int> tables)
        {
            Logger.Info("--------------------------------------------------------------------------------");
            Logger.Info(message);

            if (logSources != null && logSources.Count > 0)
            {
                Logger.Info("Log sources:");
                foreach (SourceProperties source in logSources)
                    Logger.Info("\t{0}", source.FileName);
            }

            if (dataSources != null && dataSources.Count > 0)
            {
                Logger.Info("Data sources:");
                foreach (SourceProperties source in dataSources)
                    Logger.Info("\t{0}", source.FileName);
            }

            // DateTime.MinValue and DateTime.MaxValue act as no-filter markers. For example, a
            // call with from left at MinValue and a real to value prints only the Filtering
            // operations to line.
            if (from > DateTime.MinValue)
                Logger.Info("Filtering operations from: {0}", from);

            if (to < DateTime.MaxValue)
                Logger.Info("Filtering operations to: {0}", to);

            // Null and empty lists are treated alike: neither prints the table section.
            if (tables != null && tables.Count > 0)
            {
                Logger.Info("Selected tables ids:");
                foreach (int i in tables)
                    Logger.Info("\t{0}", i);
            }
        }

        /// <summary>
        /// Dispose calls GC.SuppressFinalize, so this runs only for instances that were never
        /// disposed.
        /// </summary>
        ~RecoveryWizard()
        {
            Dispose(false);
        }
    }
}
