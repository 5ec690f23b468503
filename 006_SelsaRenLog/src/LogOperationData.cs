using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Log;
using System.Reflection;
using SelsaRen.LogCore.Operations;

namespace SelsaRen.Log
{
    /// <summary>
    /// Full log operation data set
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class LogOperationData
    {
        /// <summary>
        /// The constructor of the class. It initializes all data containers.
        /// </summary>
        public LogOperationData()
        {
            // Starts empty; the getter indexer throws KeyNotFoundException for a column that was
            // never set, so check ContainsKey first when unsure.
            Columns = new Dictionary<LocalAuditorForLogClient.Column, string>();
        }

        /// <summary>
        /// Recognizes if this log operation is DML
        /// </summary>
        public bool DmlOperation { get; set; }

        /// <summary>
        /// Requested columns values dictionary
        /// </summary>
        public Dictionary<LocalAuditorForLogClient.Column, string> Columns { get; set; }

        /// <summary>
        /// Returns the value of the column column
        /// </summary>      
        /// <param name="column">The column for which the data is requested</param>
        public string this[LocalAuditorForLogClient.Column column]
        {
            get
            {
                return this.Columns[column];
            }
            set
            {
                // Setting an existing column overwrites it rather than throwing.
                this.Columns[column] = value;
            }
        }

        /// <summary>
        /// Determines whether the Columns contains key for
        /// the specified column.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>
        /// 	<c>true</c> if the Columns contains key for
        /// the specified column; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(LocalAuditorForLogClient.Column column)
        {
            return Columns.ContainsKey(column);
        }




    }
}
