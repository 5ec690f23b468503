/*
 * Bit flags choosing which audit output kinds to produce; All sets every bit.
 */
using System;


namespace SelsaRen.Engine
    {
	[Flags]
	public enum AuditingOutputOption : uint
		{
		None = 0x00000000, Dml = 0x00000001, Ddl = 0x00000002, All = 0xffffffff
		}
    }
