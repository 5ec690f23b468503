using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using SelsaRen.Common;

namespace SelsaRen.Engine
{
    /// <summary>Visits fields; the log model's FieldToStringVisitor and FieldToSqlStringVisitor implement it with one Visit per field kind.</summary>
    public interface IFieldVisitor
    {
    }

    /// <summary>A sql_variant field: the value inside it.</summary>
    public interface ISqlVariantField
    {
        IField InnerValue { get; }
    }

    /// <summary>Reads a table's rows.</summary>
    public interface ITableDataReader : IDataReader
    {
        IRow CurrentRow { get; }
        ITable Table { get; }
    }

    /// <summary>Properties of the system a data source comes from.</summary>
    public interface ISystemProperties
    {
    }

    /// <summary>A data source whose tables hold rows that can be counted.</summary>
    public interface IOfflineDataSource
    {
        ulong GetTableRowCount(ITable table);
        ReadOnlyCollection<ITable> TablesCollection { get; }
        ITableDataReader GetTableReader(ITable table);
    }

    /// <summary>A source of tables of one SQL Server version.</summary>
    public interface IDataSource
    {
        SqlServerVersion Version { get; }
    }

    /// <summary>One backup set of a backup file.</summary>
    public interface IBackup : ICloneable
    {
        string DatabaseName { get; }
        BackupType Type { get; }
        uint Position { get; }
        Lsn FirstLsn { get; }
        Lsn LastLsn { get; }
        Lsn CheckPointLsn { get; }
        DateTime EndDate { get; }
        string ServerName { get; }
        string MediaName { get; }
        new IBackup Clone();
    }

    public interface ITableFilter
    {
        bool Passes(ITable table);
    }

    public interface IRowFilter
    {
        bool Passes(IRow row);
    }

    /// <summary>A DDL operation rebuilt from the catalog changes of a transaction.</summary>
    public interface IDdlLogOperation : ILogOperation
    {
    }

    /// <summary>Reads a log source in one direction, operation after operation.</summary>
    public interface ILogOperationSourceSequentialReader : ILogOperationSourceReader, IEnumerable<ILogOperation>
    {
    }

    /// <summary>Visits log operations: Visit(ILogOperation) and, through VisitorPatternHelper, Visit of each concrete operation class.</summary>
    public interface ILogOperationVisitor : IVisitor<ILogOperation, object>
    {
    }

    /// <summary>Visits the three DML operations.</summary>
    public interface IDmlLogOperationVisitor
    {
        object Visit(InsertRowOperation operation);
        object Visit(DeleteRowOperation operation);
        object Visit(UpdateRowOperation operation);
    }

    /// <summary>Visits the data recovered from a lost database: its tables, rows, blobs and user types.</summary>
    public interface IRecoverLostDataVisitor : IVisitor<BlobData, object>, IVisitor<UserSqlType, object>, IVisitor<IRow, object>, IVisitor<ITable, object>
    {
    }
}

namespace SelsaRen.Engine
{
    /// <summary>The backup sets of backup files.</summary>
    public interface IBackupSource : IEnumerable<IBackup>
    {
        bool Empty { get; }
    }
}
