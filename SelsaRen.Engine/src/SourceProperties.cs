/*
 * Records which kind of source is read, the file it comes from, and a set of backup set positions.
 * The copy constructor gives the new object its own set, so adding positions to the copy leaves
 * the original's set unchanged.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Engine
{
    [Serializable]
    public sealed class SourceProperties
    {
        public string FileName { get; }
        public SourceType Type { get; }
        /// <summary>
        /// The property has no setter, but the set itself can be changed; a duplicate position is
        /// kept only once.
        /// </summary>
        public HashSet<uint> BackupSetPositions { get; }

        public SourceProperties(SourceType type, string fileName)
        {
            this.Type = type;
            this.FileName = fileName;
            this.BackupSetPositions = new HashSet<uint>();
        }

        public SourceProperties(SourceProperties oldProperties)
        {
            this.Type = oldProperties.Type;
            this.FileName = oldProperties.FileName;
            this.BackupSetPositions = new HashSet<uint>();

            foreach (uint value in oldProperties.BackupSetPositions)
            {
                this.BackupSetPositions.Add(value);
            }
        }
    }
}
