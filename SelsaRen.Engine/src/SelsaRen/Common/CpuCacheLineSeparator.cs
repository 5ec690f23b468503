/*
 * Holds only four zero-valued Guid fields of sixteen bytes each, sixty-four bytes in all.
 */
using System;
using System.Runtime.InteropServices;

namespace SelsaRen.Common
{
	public class CpuCacheLineSeparator
	{
		Guid dummy0 = new Guid ();
		Guid dummy1 = new Guid ();
		Guid dummy2 = new Guid ();
		Guid dummy3 = new Guid ();
	}
}
