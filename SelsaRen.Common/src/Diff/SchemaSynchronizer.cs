/*
 * Produces the synchronization script for one pair of catalog objects. Synchronize chooses the
 * case: nothing, a drop, a create, an ALTER TABLE sequence, an in-place ALTER of a commented
 * module, or a drop followed by a create. AreDifferent decides whether anything is needed by
 * comparing qualified names and the generated CREATE text. For tables, AlterTable pairs both
 * sides' constraints through the keys Constraints builds, and orders its statements so that
 * differing constraints come off before columns change and go back on after. Every method is
 * static and keeps no state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;
using DiffOptions = SelsaRen.Diff.Engine.Options.Options;

namespace SelsaRen.Diff.Schema
{
    /// <summary>
    /// Writes the T-SQL that turns one state of a catalog object (the target) into another (the
    /// source): CREATE when only the source has it, DROP when only the target has it, and for a
    /// table the ALTER TABLE statements for the columns and constraints that differ.
    /// </summary>
    internal static class SchemaSynchronizer
    {
        internal static bool AreDifferent(SqlObject object1, SqlObject object2)
        {
            // Two nulls count as equal; a null against an object counts as a difference.
            if (object1 == null || object2 == null)
            {
                return object1 != object2;
            }
            // The whole scripted CREATE text is compared, so any difference in it counts, and each
            // call scripts both objects.
            return object1.QualifiedName != object2.QualifiedName || Create(object1) != Create(object2);
        }

        internal static string Synchronize(SqlObject source, SqlObject target, DiffOptions options)
        {
            if (source == null && target == null)
            {
                return string.Empty;
            }
            if (source == null)
            {
                return target.ScriptDrop();
            }
            if (target == null)
            {
                return Create(source);
            }
            // Both objects are present here; this scripts them once more to decide whether
            // anything changed.
            if (!AreDifferent(source, target))
            {
                return string.Empty;
            }
            // Tested before the module case, so UseDropCreateInsteadOfAlter never turns a table
            // change into drop and create.
            if (source is SqlTable sourceTable && target is SqlTable targetTable)
            {
                return AlterTable(sourceTable, targetTable);
            }
            // An in-place ALTER needs the same qualified name and excludes rules and defaults, so
            // a renamed module or a changed rule or default falls through to drop and create.
            if (source is SqlCommentedObject module && !options.UseDropCreateInsteadOfAlter
                && target.QualifiedName == source.QualifiedName && target.ObjectClass != SqlObjClass.Rule
                && target.ObjectClass != SqlObjClass.Default)
            {
                return module.ScriptAlter();
            }
            // The drop is placed before the create, so when both have the same name the create
            // does not meet the existing object.
            return target.ScriptDrop() + Create(source);
        }

        private static string Create(SqlObject sqlObject)
        {
            // ScriptCreate hands the text back through an out parameter.
            sqlObject.ScriptCreate(out var script);
            return script;
        }

        /// <summary>
        /// Drops the target's constraints and indexes that the source lacks or has otherwise, drops
        /// the columns the source lacks, alters the columns that differ, adds the source's new
        /// columns (with their defaults), then adds the source's constraints and indexes.
        /// </summary>
        private static string AlterTable(SqlTable source, SqlTable target)
        {
            var script = new StringBuilder();
            // Column statements name the target table, since that is the table being changed.
            string alter = "ALTER TABLE " + target.QualifiedName;
            // Appended after each column statement; the constraint texts are appended as
            // ScriptDropText and ScriptCreateText give them.
            string delimiter = target.Formater.Delimiter;

            var sourceConstraints = Constraints(source);
            var targetConstraints = Constraints(target);
            // Columns are matched by exact, case-sensitive name only, so a renamed column becomes
            // a drop plus an add.
            var addedColumns = source.Columns.Where(c => target.Columns.All(t => t.Name != c.Name)).ToList();

            foreach (var constraint in targetConstraints)
            {
                // A target constraint is dropped when the source has none of the same kind and
                // name, or when its create text differs; a changed one is created again in the
                // last loop.
                if (!sourceConstraints.TryGetValue(constraint.Key, out var other) || other.ScriptCreateText() != constraint.Value.ScriptCreateText())
                {
                    script.Append(constraint.Value.ScriptDropText());
                }
            }
            foreach (var column in target.Columns.Where(c => source.Columns.All(s => s.Name != c.Name)))
            {
                script.Append(alter).Append(" DROP COLUMN ").Append(Quote(column.Name)).Append(delimiter);
            }
            foreach (var column in source.Columns)
            {
                var targetColumn = target.Columns.FirstOrDefault(t => t.Name == column.Name);
                // Compared by Declaration text; a column on both sides with equal text gets no
                // statement.
                if (targetColumn != null && targetColumn.Declaration != column.Declaration)
                {
                    script.Append(alter).Append(" ALTER COLUMN ").Append(column.Declaration).Append(delimiter);
                }
            }
            foreach (var column in addedColumns)
            {
                script.Append(alter).Append(" ADD ").Append(source.ColumnDeclaration(column)).Append(delimiter);
            }
            foreach (var constraint in sourceConstraints)
            {
                // A default constraint on a column added above is skipped, since the ADD statement
                // already adds the column with its default.
                if (constraint.Value is SqlDefaultConstraint dflt && addedColumns.Any(c => c.Name == dflt.ColumnName))
                {
                    continue;
                }
                // Example: a check CK_A present on both sides with different text is dropped in
                // the first loop and created again here.
                if (!targetConstraints.TryGetValue(constraint.Key, out var other) || other.ScriptCreateText() != constraint.Value.ScriptCreateText())
                {
                    script.Append(constraint.Value.ScriptCreateText());
                }
            }
            return script.ToString();
        }

        private static Dictionary<string, SqlConstraint> Constraints(SqlTable table)
        {
            var constraints = new Dictionary<string, SqlConstraint>();
            foreach (SqlConstraint constraint in table.ChecksById.Cast<SqlConstraint>()
                         .Concat(table.DefaultsById.Cast<SqlConstraint>())
                         .Concat(table.Indexes)
                         .Concat(table.ForeignKeysById.Cast<SqlConstraint>()))
            {
                // The key joins the runtime type name and the constraint name, e.g.
                // "SqlDefaultConstraint:DF_X", so constraints of different kinds with the same
                // name stay apart; a later one with the same key replaces an earlier one.
                constraints[constraint.GetType().Name + ":" + constraint.Name] = constraint;
            }
            return constraints;
        }

        /// <summary>
        /// Brackets the name and doubles each closing bracket, e.g. a]b becomes [a]]b].
        /// </summary>
        private static string Quote(string name) => "[" + name.Replace("]", "]]") + "]";
    }
}
