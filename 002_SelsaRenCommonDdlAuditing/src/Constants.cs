using System;

#pragma warning disable 1591
namespace SelsaRen.Common.DdlAuditing
{
	/// <summary>
	/// For any T-SQL operation, a lot of security and auditing properties is available during execution.
	/// The DdlOperationTypes enumeration serves as a bitmask that allows to query exactly what T-SQL operation was performed.
	/// </summary>
	[Flags]
	public enum DdlOperationTypes : long
	{
		/// <summary>
		/// No DDL operation
		/// </summary>
		None = 0x0,
		/// <summary>
		/// A CREATE TABLE statement
		/// </summary>
		CreateTable = 1 << 0,
		/// <summary>
		/// A DROP TABLE statement
		/// </summary>
		DropTable = 1 << 1,
		/// <summary>
		/// An ALTER TABLE statement
		/// </summary>
		AlterTable = 1 << 2,
		/// <summary>
		/// A CREATE VIEW statement
		/// </summary>
		CreateView = 1 << 3,
		/// <summary>
		/// A DROP VIEW statement
		/// </summary>
		DropView = 1 << 4,
		/// <summary>
		/// An ALTER VIEW statement
		/// </summary>
		AlterView = 1 << 5,
		/// <summary>
		/// A CREATE PROCEDURE statement
		/// </summary>
		CreateProcedure = 1 << 6,
		/// <summary>
		/// A DROP PROCEDURE statement
		/// </summary>
		DropProcedure = 1 << 7,
		/// <summary>
		/// An ALTER PROCEDURE statement
		/// </summary>
		AlterProcedure = 1 << 8,
		/// <summary>
		/// A CREATE INDEX statement
		/// </summary>
		CreateIndex = 1 << 9,
		/// <summary>
		/// A DROP INDEX statement
		/// </summary>
		DropIndex = 1 << 10,
		/// <summary>
		/// A CREATE FUNCTION statement
		/// </summary>
		CreateFunction = 1 << 11,
		/// <summary>
		/// A DROP FUNCTION statement
		/// </summary>
		DropFunction = 1 << 12,
		/// <summary>
		/// An ALTER FUNCTION statement
		/// </summary>
		AlterFunction = 1 << 13,
		/// <summary>
		/// A CREATE TRIGGER statement
		/// </summary>
		CreateTrigger = 1 << 14,
		/// <summary>
		/// A DROP TRIGGER statement
		/// </summary>
		DropTrigger = 1 << 15,
		/// <summary>
		/// An ALTER TRIGGER statement
		/// </summary>
		AlterTrigger = 1 << 16,
		/// <summary>
		/// An ALTER TABLE statement with ENABLE TRIGGER or DISABLE TRIGGER clause
		/// </summary>
		EnableDisableTrigger = 1 << 17,
		/// <summary>
		/// A CREATE RULE statement
		/// </summary>
		CreateRule = 1 << 18,
		/// <summary>
		/// A DROP RULE statement
		/// </summary>
		DropRule = 1 << 19,
		/// <summary>
		/// An sp_rename statement
		/// </summary>
		RenameObject = 1 << 20,
		/// <summary>
		/// An ADD PRIMARY KEY or an ADD PRIMARY KEY CONSTRAINT clause of an ALTER TABLE statement
		/// </summary>
		CreatePrimaryKey = 1 << 21,
		/// <summary>
		/// A DROP PRIMARY KEY or a DROP PRIMARY KEY CONSTRAINT clause of an ALTER TABLE statement
		/// </summary>
		DropPrimaryKey = 1 << 22,
		/// <summary>
		/// An ADD FOREIGN KEY or an ADD FOREIGN KEY CONSTRAINT clause of an ALTER TABLE statement
		/// </summary>
		CreateForeignKey = 1 << 23,
		/// <summary>
		/// A DROP FOREIGN KEY or a DROP FOREIGN KEY CONSTRAINT clause of an ALTER TABLE statement
		/// </summary>
		DropForeignKey = 1 << 24,
		/// <summary>
		/// A CREATE DEFAULT statement
		/// </summary>
		CreateDefault = 1 << 25,
		/// <summary>
		/// A DROP DEFAULT statement
		/// </summary>
		DropDefault = 1 << 26,
		/// <summary>
		/// An ADD DEFAULT CONSTRAINT clause of an ALTER TABLE statement
		/// </summary>
		CreateDefaultConstraint = 1 << 27,
		/// <summary>
		/// A DROP DEFAULT CONSTRAINT clause of an ALTER TABLE statement
		/// </summary>
		DropDefaultConstraint = 1 << 28,
		/// <summary>
		/// An ADD CHECK CONSTRAINT clause of an ALTER TABLE statement
		/// </summary>
		CreateCheckConstraint = 1 << 29,
		/// <summary>
		/// A DROP CHECK CONSTRAINT clause of an ALTER TABLE statement
		/// </summary>
		DropCheckConstraint = 1 << 30,
		/// <summary>
		/// A CREATE TYPE Transact-SQL statement, or a CREATE TYPE FROM ASSEMBLY clause on a Microsoft .NET Framework common language runtime (CLR) app
		/// </summary>
		CreateType = (long)1 << 31,
		/// <summary>
		/// A DROP TYPE statement
		/// </summary>
		DropType = (long)1 << 32,
		/// <summary>
		/// A CREATE STATISTICS statement, or an UPDATE STATISTICS statement
		/// </summary>
		CreateStatistics = (long)1 << 33,
		/// <summary>
		/// A DROP STATISTICS statement
		/// </summary>
		DropStatistics = (long)1 << 34,
		/// <summary>
		/// A GRANT Permissions statement. Additional properties specify object name,
		/// whether grant option and grant cascade features are applied, and the object
		/// type (the class)
		/// </summary>
		GrantPermissions = (long)1 << 35,
		/// <summary>
		/// A REVOKE Permissions or DENY Permissions statement. Additional properties
		/// specify object name, whether grant option, grant cascade, and deny cascade
		/// features are applied, and the object type (the class)
		/// </summary>
		RevokePermissions = (long)1 << 36,
		/// <summary>
		/// A CREATE SCHEMA statement
		/// </summary>
		CreateSchema = (long)1 << 37,
		/// <summary>
		/// A DROP SCHEMA statement
		/// </summary>
		DropSchema = (long)1 << 38,
		/// <summary>
		/// A CREATE SEQUENCE statement
		/// </summary>
		CreateSequence = (long)1 << 39,
		/// <summary>
		/// An ALTER SEQUENCE statement
		/// </summary>
		AlterSequence = (long)1 << 40,
		/// <summary>
		/// A DROP SEQUENCE statement
		/// </summary>
		DropSequence = (long)1 << 41,
		/// <summary>
		/// All types of DDL operation, except a None operation
		/// </summary>
		AllOperation = CreateTable
			| DropTable
			| AlterTable
			| CreateView
			| DropView
			| AlterView
			| CreateProcedure
			| DropProcedure
			| AlterProcedure
			| CreateIndex
			| DropIndex
			| CreateFunction
			| DropFunction
			| AlterFunction
			| CreateTrigger
			| DropTrigger
			| AlterTrigger
			| EnableDisableTrigger
			| CreateRule
			| DropRule
			| RenameObject
			| CreatePrimaryKey
			| DropPrimaryKey
			| CreateForeignKey
			| DropForeignKey
			| CreateDefault
			| DropDefault
			| CreateDefaultConstraint
			| DropDefaultConstraint
			| CreateCheckConstraint
			| DropCheckConstraint
			| CreateType
			| DropType
			| CreateStatistics
			| DropStatistics
			| GrantPermissions
			| RevokePermissions
			| CreateSchema
			| DropSchema
			| CreateSequence
			| AlterSequence
			| DropSequence,
	}
}

namespace SelsaRen.Common.DdlAuditing.Internal
{
	/// <summary>
	/// Object type codes and status bit positions used when reading system catalog data, kept
	/// internal so callers only see the DdlOperationTypes flags.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Type codes are two characters wide, so single-letter codes carry a trailing space;
		/// dropping it would make equality tests against those two-character values fail.
		/// </summary>
		internal const string USER_TABLE_TYPE = "U "; // U=User table
		internal const string FOREIGN_KEY_TYPE = "F "; // F=Foreign key
		/// <summary>
		/// Primary keys and unique constraints get separate codes here, so a check for one does not
		/// match the other.
		/// </summary>
		internal const string PRIMARY_KEY_TYPE = "PK"; // PK=Primary key, UQ=Unique constraint
		internal const string UNIQUE_CONSTRAINT_TYPE = "UQ";
		internal const string DEFAULT_CONSTRAINT_TYPE = "D "; // D=Default
		internal const string CHECK_CONSTRAINT_TYPE = "C "; // C=Check constraint
		internal const string TRIGGER_TYPE = "TR"; // TR=Trigger
		/// <summary>
		/// Triggers come in two codes, TR and TA, so code that finds every trigger on a table has
		/// to test both constants.
		/// </summary>
		internal const string CLR_TRIGGER_TYPE = "TA"; // TA=Assembly (CLR) Trigger
		/// <summary>
		/// These status values give a bit position, not a mask, so the mask is 1 shifted left by
		/// the value: bit 2 gives 4 and bit 1 gives 2.
		/// </summary>
		internal const int FILE_TABLE_STATUS2_BIT = 2;
		internal const int FILE_TABLE_SUBOBJECT_STATUS2_BIT = 1;
		/// <summary>
		/// Both values below are class numbers compared as whole values. One names computed column
		/// entries and the other names file table option entries.
		/// </summary>
		internal const int COMPUTED_COLUMN_VALCLASS = 2;
		internal const int FILE_TABLE_OPTION_VALCLASS = 98;
	}
}
