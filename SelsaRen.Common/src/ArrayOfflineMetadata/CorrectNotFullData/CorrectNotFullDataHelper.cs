/*
 * Fills gaps in an offline copy of catalog tables by inserting placeholder rows wherever a row
 * refers to a row that is missing from another table. Initialize builds a map for one server
 * version, from a main table's name to rules. Each rule names a dependent table, an optional row
 * condition, the main-row fields and dependent-table columns to match, and the values for a
 * placeholder row. ProcessArrayDataSource then walks the tables in order. For each row and each
 * rule that admits it, the code scans the dependent table and, on a miss, inserts a placeholder or
 * the GetData callback's row instead. Initialize must run first: the rule map starts empty, so
 * processing before it changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.ArrayOfflineMetadata.RowConditions;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    /// <summary>
    /// All state sits in three fields: the rule map, the version that map was built for, and the
    /// row-supply callback. Initialize writes all three, and the processing methods only read them.
    /// </summary>
    class CorrectNotFullDataHelper
    {
        /// <summary>
        /// Maps a main table's full name to the rules checked for each of its rows. Keys must equal
        /// ArrayTable.FullName exactly, brackets included, or that table's rows are never checked.
        /// One key usually holds several rules, even several for the same dependent table, and they
        /// run in the order they were added.
        /// </summary>
        private readonly SortedDictionary<string, List<ReferencedData>> m_data = new SortedDictionary<string, List<ReferencedData>>();
        /// <summary>
        /// The version the current map was built for. Initialize compares against it to skip a
        /// rebuild when the same version is asked for again.
        /// </summary>
        private SqlServerVersion m_currentVersion;
        /// <summary>
        /// Optional callback that may supply a full row to insert in place of the generated
        /// placeholder. While it is null, generated placeholders are used.
        /// </summary>
        private GetData m_getData;

        /// <summary>
        /// Stores the callback on every call but rebuilds the rule map only when the version
        /// changes. 2008 and 2008 R2 reuse the 2005 rules unchanged. 2012 through 2019 use those
        /// rules with twelve placeholder values for [sys].[sysschobjs], plus two extra rules.
        /// </summary>
        public void Initialize(SqlServerVersion version, GetData inGetData)
        {
            // Replaced even when the map is kept, so a new callback takes effect without a
            // rebuild.
            m_getData = inGetData;
            // The rules hold constant values that are evaluated when they are built, DateTime.Now
            // included. A repeat call with the same version therefore keeps the timestamps from
            // the first build.
            if (m_currentVersion != version)
            {
                switch (version)
                {
                    case SqlServerVersion.Sql2005:
                        Initialize2005();
                        break;
                    case SqlServerVersion.Sql2008:
                    case SqlServerVersion.Sql2008R2:
                        Initialize2008();
                        break;
                    // Every version from 2012 on shares one rule set. A version not listed in this
                    // switch reaches the default branch and throws.
                    case SqlServerVersion.Sql2012:
                    case SqlServerVersion.Sql2014:
                    case SqlServerVersion.Sql2016:
                    case SqlServerVersion.Sql2017:
                    case SqlServerVersion.Sql2019:
                        Initialize2011();
                        break;
                    default:
                        // Throws before m_data is cleared and before m_currentVersion changes, so
                        // the previous rule set stays in place. The callback has already been
                        // replaced at this point.
                        throw new ArgumentOutOfRangeException("version");
                }
                // Set only after the builder returns, so a failed build leaves the old version and
                // the next call tries again.
                m_currentVersion = version;
            }
        }

        /// <summary>
        /// Visits tables in the order dataSource.Tables yields them. A table is marked processed
        /// only after all its rows have been checked. That mark decides whether a placeholder
        /// inserted into the table later has its own references checked at once in ProcessRow.
        /// </summary>
        public void ProcessArrayDataSource(ArrayOfflineDataSource dataSource)
        {
            // Used only as a set of table names, and every value is null.
            var processedTables = new SortedDictionary<string, object>();
            // Tables without rules are marked too. They can never be recursed into, because
            // recursion also needs rules for the table.
            foreach (ArrayTable sourceTable in dataSource.Tables)
            {
                ProcessTable(dataSource, sourceTable, processedTables);
                // SortedDictionary.Add throws ArgumentException if two tables in the source share
                // a FullName.
                processedTables.Add(sourceTable.FullName, null);
            }
        }

        /// <summary>
        /// Overload for rules without a row condition. It forwards null as the condition to the
        /// full overload.
        /// </summary>
        private void AddReferencedData(string mainTable, string dependTable,
            IEnumerable<IReferencedColumn> mainColumns,
            IEnumerable<ReferencedColumn> dependedColumns,
            IEnumerable<IReferencedColumn> failColumns)
        {
            AddReferencedData(mainTable, dependTable, null, mainColumns, dependedColumns, failColumns);
        }

        /// <summary>
        /// Wraps the arguments in a ReferencedData and appends it to the main table's list,
        /// creating the list on first use. In the rules below, mainColumns and dependedColumns line
        /// up by position, and failColumns follows the dependent table's column order. For example,
        /// field 3 and the constant 50 are matched against columns 2 and 1, and the placeholder
        /// puts 50 first and field 3 second.
        /// </summary>
        private void AddReferencedData(string mainTable, string dependTable, IRowCondition condition,
            IEnumerable<IReferencedColumn> mainColumns,
            IEnumerable<ReferencedColumn> dependedColumns,
            IEnumerable<IReferencedColumn> failColumns)
        {
            var referencedData = new ReferencedData(dependTable, condition, mainColumns, dependedColumns, failColumns);
            List<ReferencedData> referencedDatas;
            // A hit is the common case, since most main tables have more than one rule.
            if (m_data.TryGetValue(mainTable, out referencedDatas))
            {
                referencedDatas.Add(referencedData);
            }
            else
            {
                referencedDatas = new List<ReferencedData> { referencedData };
                m_data.Add(mainTable, referencedDatas);
            }
        }

        /// <summary>
        /// Linear scan that stops at the first row the predicate accepts. An empty dependent table
        /// returns false, so every admitted rule against it inserts a placeholder. Each check can
        /// cost a full pass over the dependent table, so the work grows with main rows times
        /// dependent rows.
        /// </summary>
        private static bool FindByPredicate(IEnumerable<IField[]> rows, RowPredicate predicate)
        {
            foreach (var row in rows)
            {
                if (predicate.IsTrue(row))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the callback's row when a callback is set and returns non-null, after passing
        /// that row through ArrayTable.PrepareDataRowValues. Otherwise it returns the generated
        /// placeholder as given, without that step.
        /// </summary>
        private IField[] GetInsertedRow(ArrayTable table, IField[] fields)
        {
            if (m_getData != null)
            {
                // The callback receives the dependent table and the generated placeholder values.
                // A null result keeps the placeholder.
                var row = m_getData(table, fields);
                if (row != null)
                {
                    ArrayTable.PrepareDataRowValues(row, table);
                    return row;
                }
            }
            return fields;
        }

        /// <summary>
        /// Builds the base rule set, which the later version builders extend. Placeholder names are
        /// formatted from the missing key, so a key of 42 in field 3 becomes unknown_schema_42.
        /// </summary>
        private void Initialize2005()
        {
            // Cleared first because the version builders all start here, and a version switch must
            // not carry over rules from the previous set.
            m_data.Clear();
            //datatype_owner
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysclsobjs]",
                new IReferencedColumn[]
                {
                    new ReferencedColumn(3),
                    new ConstReferencedColumn((byte)50)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)50),
                    new ReferencedColumn(3),
                    new StringFormatReferencedColumn("unknown_schema_{0}", 3),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            // Self-reference inside [sys].[sysschobjs]: field 7 is looked up against column 1 for
            // rows whose field 6 is one of the listed codes. The placeholder has 0 in field 7 and
            // "U " in field 6, which fails both parts of the condition. So a placeholder from this
            // rule never triggers it again.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysschobjs]",
                new LogicalRowCondition(
                    new IRowCondition[]
                    {
                        new RowCondition(7, 0, ConditionType.NotEqual),
                        new LogicalRowCondition(new IRowCondition[]
                        {
                            new RowCondition(6, "C "),
                            new RowCondition(6, "D "),
                            new RowCondition(6, "F "),
                            new RowCondition(6, "PK"),
                            new RowCondition(6, "TA"),
                            new RowCondition(6, "TR"),
                            new RowCondition(6, "UQ")
                        }, LogicalConditionType.Or)
                    }),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(7)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(7),
                    new StringFormatReferencedColumn("unknown_table_{0}", 7),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("U "),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            // Rows with field 6 "TA" or "TR" need a [sys].[sysobjvalues] row whose column 1 is 70
            // and whose column 2 is their field 1. The placeholder ends with DBNull.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysobjvalues]",
                new LogicalRowCondition(new IRowCondition[]
                {
                    new RowCondition(6, "TA"),
                    new RowCondition(6, "TR"),
                }, LogicalConditionType.Or),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new ConstReferencedColumn((byte)70)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)70),
                    new ReferencedColumn(1),
                    new ConstReferencedColumn(2),
                    new ConstReferencedColumn(1),
                    new ConstReferencedColumn(1),
                    new ConstReferencedColumn(DBNull.Value)
                });

            // A "TR" row is checked against [sys].[sysobjvalues] twice, here with the constant 1
            // instead of 70, and each rule inserts its own placeholder on a miss. The message is
            // stored as code page 1252 bytes, encoded once while the rules are built.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysobjvalues]",
                new RowCondition(6, "TR"),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new ConstReferencedColumn((byte)1)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)1),
                    new ReferencedColumn(1),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(2),
                    new ConstReferencedColumn(Encoding.GetEncoding(1252).GetBytes("-- The body of a trigger is missing in the log"))
                });

            // Same shape as the previous rule but for field 6 "C ", with its own message bytes.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[sysobjvalues]",
                new RowCondition(6, "C "),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new ConstReferencedColumn((byte)1)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)1),
                    new ReferencedColumn(1),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(2),
                    new ConstReferencedColumn(Encoding.GetEncoding(1252).GetBytes("-- The body of a check constraint is missing in the log"))
                });

            // The three "F " rules against [sys].[syssingleobjrefs] differ only in the class
            // constant (27, 28, 29) and in the placeholder's third to sixth values. Each key is
            // checked on its own, so a missing class inserts a row even when the other two exist.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[syssingleobjrefs]",
                new RowCondition(6, "F "),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new ConstReferencedColumn((byte)27)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)27),
                    new ReferencedColumn(1),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(1),
                    new ConstReferencedColumn(0)
                });

            // For class 28 the placeholder's fourth value copies the main row's field 7, where
            // classes 27 and 29 put constants.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[syssingleobjrefs]",
                new RowCondition(6, "F "),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new ConstReferencedColumn((byte)28)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)28),
                    new ReferencedColumn(1),
                    new ConstReferencedColumn(1),
                    new ReferencedColumn(7),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0)
                });

            // For class 29 the placeholder has 1 in its third value and zeros after it.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[syssingleobjrefs]",
                new RowCondition(6, "F "),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new ConstReferencedColumn((byte)29)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)29),
                    new ReferencedColumn(1),
                    new ConstReferencedColumn(1),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0)
                });

            // Rows with field 6 "C " and a non-zero field 9 need a [sys].[syscolpars] row whose
            // columns 1 and 3 equal fields 7 and 9. This column placeholder copies the main row's
            // field 1 into its fifteenth value, where the other column placeholders put 0.
            AddReferencedData("[sys].[sysschobjs]", "[sys].[syscolpars]",
                new LogicalRowCondition(new IRowCondition[]
                {
                    new RowCondition( 6, "C "),
                    new RowCondition(9, 0, ConditionType.NotEqual) 
                }),
                new[]
                {
                    new ReferencedColumn(7),
                    new ReferencedColumn(9)
                },
                new[]
                {
                    new ReferencedColumn(1), new ReferencedColumn(3)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(7),
                    new ConstReferencedColumn((short)0),
                    new ReferencedColumn(9),
                    new StringFormatReferencedColumn("unknown_column_{0}", 9),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ReferencedColumn(1),
                    new ConstReferencedColumn(DBNull.Value)
                });

            // Has no condition, so it covers every [sys].[syscolpars] row. That includes
            // placeholders rechecked through ProcessRow. Such a placeholder has 0 in field 6, so
            // it looks up type key 0 and, if that key is absent, adds a type named unknown_type_0.
            AddReferencedData("[sys].[syscolpars]", "[sys].[sysscalartypes]",
                new[]
                {
                    new ReferencedColumn(6)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(6),
                    new ConstReferencedColumn(0),
                    new StringFormatReferencedColumn("unknown_type_{0}", 6),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0)
                });

            // Only rows with a non-zero field 13 are checked. Every column placeholder built here
            // has 0 in that position, so none of them triggers this rule.
            AddReferencedData("[sys].[syscolpars]", "[sys].[sysnsobjs]",
                new RowCondition(13, 0, ConditionType.NotEqual),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(13),
                    new ConstReferencedColumn((byte)27)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)27),
                    new ReferencedColumn(13),
                    new StringFormatReferencedColumn("unknown_xml_collection_{0}", 13),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            // Field 2 chooses the placeholder kind: (short)0 gives a "U " row named
            // unknown_table_, and (short)1 in the next rule gives a "P " row named unknown_proc_.
            // Other field 2 values are not checked against [sys].[sysschobjs]. Column placeholders
            // carry (short)0 in field 2, so a rechecked one also looks up its table.
            AddReferencedData("[sys].[syscolpars]", "[sys].[sysschobjs]",
                new RowCondition(2, (short)0),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new StringFormatReferencedColumn("unknown_table_{0}", 1),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("U "),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            // Looks up the same key as the previous rule, field 1 against column 1. Only the
            // condition, the name pattern and the code in field 6 differ.
            AddReferencedData("[sys].[syscolpars]", "[sys].[sysschobjs]",
                new RowCondition(2, (short)1),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new StringFormatReferencedColumn("unknown_proc_{0}", 1),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("P "),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            //type_owner
            AddReferencedData("[sys].[sysscalartypes]", "[sys].[sysclsobjs]",
                new IReferencedColumn[]
                {
                    new ReferencedColumn(2),
                    new ConstReferencedColumn((byte)50)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)50),
                    new ReferencedColumn(2),
                    new StringFormatReferencedColumn("unknown_schema_{0}", 2),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value)
                });
            //class_owner
            AddReferencedData("[sys].[sysclsobjs]", "[sys].[syssingleobjrefs]",
                new RowCondition(1, (byte)50),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(2),
                    new ConstReferencedColumn((byte)50)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)50),
                    new ReferencedColumn(2),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(4),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0)
                });
            //constraint_table
            AddReferencedData("[sys].[sysidxstats]", "[sys].[sysschobjs]",
                new[]
                {
                    new ReferencedColumn(1)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new StringFormatReferencedColumn("unknown_table_{0}", 1),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("U "),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });
            //constraint_filegroup
            AddReferencedData("[sys].[sysidxstats]", "[sys].[sysclsobjs]",
                new RowCondition(9, 0, ConditionType.NotEqual),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(9),
                    new ConstReferencedColumn((byte)31)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)31),
                    new ReferencedColumn(9),
                    new StringFormatReferencedColumn("unknown_fg_{0}", 9),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("FG"),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            // Each [sys].[sysiscols] row needs a [sys].[syscolpars] row whose columns 1 and 3
            // equal its fields 1 and 5. The next rule also needs a [sys].[sysidxstats] row whose
            // columns 1 and 2 equal its fields 1 and 2.
            AddReferencedData("[sys].[sysiscols]", "[sys].[syscolpars]",
                new[]
                {
                    new ReferencedColumn(1),
                    new ReferencedColumn(5)
                },
                new[]
                {
                    new ReferencedColumn(1),
                    new ReferencedColumn(3)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new ConstReferencedColumn((short)0),
                    new ReferencedColumn(5),
                    new StringFormatReferencedColumn("unknown_column_{0}", 5),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value)
                });

            // The index placeholder keeps both key fields, names itself from field 2 and puts 1 in
            // its fourth value.
            AddReferencedData("[sys].[sysiscols]", "[sys].[sysidxstats]",
                new[]
                {
                    new ReferencedColumn(1),
                    new ReferencedColumn(2)
                },
                new[]
                {
                    new ReferencedColumn(1),
                    new ReferencedColumn(2)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(1),
                    new ReferencedColumn(2),
                    new StringFormatReferencedColumn("unknown_index_{0}", 2),
                    new ConstReferencedColumn(1),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value)
                });

            // For [sys].[sysprivs] rows with field 1 equal to (byte)1, a zero field 3 sends field
            // 2 to [sys].[sysschobjs]. The next rule sends fields 2 and 3 to [sys].[syscolpars]
            // when field 3 is non-zero. Both conditions sit in an outer LogicalRowCondition with
            // no explicit type.
            AddReferencedData("[sys].[sysprivs]", "[sys].[sysschobjs]",
                new LogicalRowCondition(new IRowCondition[]
                {
                    new RowCondition(1, (byte)1),
                    new RowCondition(3, 0)
                }),
                new []
                {
                    new ReferencedColumn(2)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(2),
                    new StringFormatReferencedColumn("unknown_table_{0}", 2),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("U "),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            // Fields 2 and 3 take part in the lookup against [sys].[syscolpars], matched against
            // the column key (1, 3). Field 3 also fills in the column id of the placeholder.
            AddReferencedData("[sys].[sysprivs]", "[sys].[syscolpars]",
                new LogicalRowCondition(new IRowCondition[]
                {
                    new RowCondition(1, (byte)1),
                    new RowCondition(3, 0, ConditionType.NotEqual)
                }),
                new[]
                {
                    new ReferencedColumn(2),
                    new ReferencedColumn(3)
                },
                new[]
                {
                    new ReferencedColumn(1),
                    new ReferencedColumn(3)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(2),
                    new ConstReferencedColumn((short)0),
                    new ReferencedColumn(3),
                    new StringFormatReferencedColumn("unknown_column_{0}", 3),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value)
                });

            // A field 1 of (byte)6 sends field 2 to [sys].[sysscalartypes], with the same
            // placeholder layout as the other type placeholders.
            AddReferencedData("[sys].[sysprivs]", "[sys].[sysscalartypes]",
                new RowCondition(1, (byte)6),
                new[]
                {
                    new ReferencedColumn(2)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(2),
                    new ConstReferencedColumn(0),
                    new StringFormatReferencedColumn("unknown_type_{0}", 2),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0)
                });

            // The lookup uses field 4, and the placeholder copies field 4 for both its id and its
            // name. The inserted row therefore carries the key that was searched for.
            AddReferencedData("[sys].[sysprivs]", "[sys].[sysowners]",
                new[]
                {
                    new ReferencedColumn(4)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(4),
                    new StringFormatReferencedColumn("unknown_user_{0}", 4),
                    new ConstReferencedColumn("S"),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(String.Empty),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            // The same layout as the previous rule, but keyed on field 5. The placeholder's id and
            // name come from field 5.
            AddReferencedData("[sys].[sysprivs]", "[sys].[sysowners]",
                new[]
                {
                    new ReferencedColumn(5)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(5),
                    new StringFormatReferencedColumn("unknown_user_{0}", 5),
                    new ConstReferencedColumn("S"),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(String.Empty),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            //ns_owner
            AddReferencedData("[sys].[sysnsobjs]", "[sys].[sysclsobjs]",
                new IReferencedColumn[]
                {
                    new ReferencedColumn(4),
                    new ConstReferencedColumn((byte)50)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)50),
                    new ReferencedColumn(4),
                    new StringFormatReferencedColumn("unknown_schema_{0}", 4),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DBNull.Value),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });
            //xml_or_type
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[sysschobjs]",
                new LogicalRowCondition(new IRowCondition[]
                {
                    new RowCondition(1, (byte)27),
                    new RowCondition(1, (byte)28),
                    new RowCondition(1, (byte)29),
                }, LogicalConditionType.Or),
                new[]
                {
                    new ReferencedColumn(2)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(2),
                    new StringFormatReferencedColumn("unknown_fk_{0}", 2),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("FK"),
                    new ReferencedColumn(4),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });
            //referenced_table
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[sysschobjs]",
                new LogicalRowCondition(new IRowCondition[]
                {
                    new RowCondition(1, (byte)27),
                    new RowCondition(1, (byte)28),
                    new RowCondition(1, (byte)29),
                }, LogicalConditionType.Or),
                new[]
                {
                    new ReferencedColumn(4)
                },
                new[]
                {
                    new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(4),
                    new StringFormatReferencedColumn("unknown_table_{0}", 4),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("U "),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });
            //colid
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[syscolpars]",
                new LogicalRowCondition(new IRowCondition[]
                {
                    new RowCondition(1, (byte)28),
                    new RowCondition(1, (byte)29),
                }, LogicalConditionType.Or),
                new[]
                {
                    new ReferencedColumn(4),
                    new ReferencedColumn(5)
                },
                new[]
                {
                    new ReferencedColumn(1),
                    new ReferencedColumn(3)
                },
                new IReferencedColumn[]
                {
                    new ReferencedColumn(4),
                    new ConstReferencedColumn((short)0),
                    new ReferencedColumn(5),
                    new StringFormatReferencedColumn("unknown_column_{0}", 5),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn((byte)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn((short)0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DBNull.Value)
                });
            
        }

        /// <summary>
        /// Adds nothing of its own. Initialize2011 calls it, so every later version starts from the
        /// base rules.
        /// </summary>
        private void Initialize2008()
        {
            Initialize2005();
            
        }

        /// <summary>
        /// Starts from the base rules, widens their [sys].[sysschobjs] placeholders and adds two
        /// rules that map field 4 to a filegroup.
        /// </summary>
        private void Initialize2011()
        {
            Initialize2008();

            // Appends the int 0 to every rule whose dependent table is [sys].[sysschobjs]. Each
            // such rule from the base set has eleven placeholder values, so each ends with exactly
            // twelve. These rule objects were just created by the base build, so no older rule set
            // is touched.
            foreach (var pair in m_data)
            {
                foreach (var referencedData in pair.Value)
                {
                    // String.Equals here is ordinal and case-sensitive, so the name must match
                    // exactly. The Count < 12 guard leaves a rule that already has twelve values
                    // as it is.
                    if (String.Equals(referencedData.DependTable, "[sys].[sysschobjs]") && referencedData.FailColumns.Count < 12)
                    {
                        referencedData.FailColumns.Add(new ConstReferencedColumn(0));
                    }
                }
            }

            // Classes 7 and 8 take the filegroup key from field 4. The placeholder's id and name
            // come from field 4.
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[sysclsobjs]",
                new RowCondition(1, (byte)7),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(4),
                    new ConstReferencedColumn((byte)31)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)31),
                    new ReferencedColumn(4),
                    new StringFormatReferencedColumn("unknown_fg_{0}", 4),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("FG"),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });

            // Same as the class 7 rule, for class 8. Both are added after the padding loop and
            // target [sys].[sysclsobjs], so the padding never applies to them.
            AddReferencedData("[sys].[syssingleobjrefs]", "[sys].[sysclsobjs]",
                new RowCondition(1, (byte)8),
                new IReferencedColumn[]
                {
                    new ReferencedColumn(4),
                    new ConstReferencedColumn((byte)31)
                },
                new[]
                {
                    new ReferencedColumn(2), new ReferencedColumn(1)
                },
                new IReferencedColumn[]
                {
                    new ConstReferencedColumn((byte)31),
                    new ReferencedColumn(4),
                    new StringFormatReferencedColumn("unknown_fg_{0}", 4),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn("FG"),
                    new ConstReferencedColumn(0),
                    new ConstReferencedColumn(DateTime.Now),
                    new ConstReferencedColumn(DateTime.Now)
                });
        }

        /// <summary>
        /// Checks one row against each of its table's rules in order. For a rule whose condition
        /// admits the row, it searches the dependent table and, on a miss, inserts the placeholder
        /// or the callback's row. If the dependent table was already processed and has its own
        /// rules, the inserted row is checked at once by recursion, because ProcessTable will not
        /// visit that table again.
        /// </summary>
        private void ProcessRow(ArrayOfflineDataSource dataSource, ArrayTable mainTable, IEnumerable<ReferencedData> referencedDatas, IField[] row, IDictionary<string, object> processedTables)
        {
            // Pairs the raw fields with their table for the rule's condition, predicate and
            // placeholder values.
            var mainRow = new ArrayRow(mainTable, row);
            foreach (var referencedData in referencedDatas)
            {
                if (referencedData.IsAllowedProcess(mainRow))
                {
                    // The rules assume that every dependent table they name exists in the data
                    // source.
                    var dependTable = dataSource.GetTableByName(referencedData.DependTable);
                    var predicate = referencedData.GetRowPredicate(mainRow, dependTable);
                    if (!FindByPredicate(dependTable.Rows, predicate))
                    {
                        var failRow = referencedData.GetFailRowData(mainRow);
                        var insertedRow = GetInsertedRow(dependTable, failRow);
                        // PrepareInsert must come before ExecutePrepared. After both calls the row
                        // belongs to the dependent table. If later searches see it, a second main
                        // row with the same missing key adds no second placeholder.
                        dependTable.PrepareInsert(insertedRow);
                        dependTable.ExecutePrepared();
                        List<ReferencedData> dependDatas;
                        // The current main table is not yet in processedTables. So a
                        // self-referencing rule never recurses during that table's own pass, and
                        // the ProcessTable loop handles its new rows instead.
                        if (processedTables.ContainsKey(referencedData.DependTable) && m_data.TryGetValue(referencedData.DependTable, out dependDatas))
                        {
                            // Depth follows the chain of placeholders. For example, a
                            // [sys].[syscolpars] placeholder from a [sys].[sysiscols] row has
                            // field 2 equal to (short)0. That can insert a [sys].[sysschobjs]
                            // placeholder, which can then insert a [sys].[sysclsobjs] one. Each
                            // step recurses only if the next table was processed earlier.
                            ProcessRow(dataSource, dependTable, dependDatas, insertedRow, processedTables);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a table that has no rules. Rows are read by index and Count is read
        /// again on every pass. So if Rows grows with inserts, rows added to this table during the
        /// loop are visited too, such as placeholders from the [sys].[sysschobjs] self-referencing
        /// rule.
        /// </summary>
        private void ProcessTable(ArrayOfflineDataSource dataSource, ArrayTable mainTable, IDictionary<string, object> processedTables)
        {
            List<ReferencedData> referencedDatas;
            if (m_data.TryGetValue(mainTable.FullName, out referencedDatas))
            {
                for (var i = 0; i < mainTable.Rows.Count; i++)
                {
                    var row = mainTable.Rows[i];
                    ProcessRow(dataSource, mainTable, referencedDatas, row, processedTables);
                }
            }
        }
    }
}
