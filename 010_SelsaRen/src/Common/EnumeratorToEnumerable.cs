using System.Collections.Generic;

namespace SelsaRen.Common
{
	/// <summary>
	/// Wraps an existing enumerator so that it can be used where an enumerable is expected.
	/// Every call to GetEnumerator returns the same wrapped enumerator.
	/// </summary>
	/// <typeparam name="T">Type of the enumerated elements.</typeparam>
	public sealed class EnumeratorToEnumerable<T> : IEnumerable<T>
	{
		private IEnumerator<T> m_enumerator;

		/// <summary>
		/// Construct a new instance wrapping the specified enumerator.
		/// </summary>
		public EnumeratorToEnumerable(IEnumerator<T> enumerator)
		{
			m_enumerator = enumerator;
		}

		/// <summary>
		/// Returns the wrapped enumerator.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			// The same enumerator is handed out every time, so a second foreach continues where
			// the first stopped; Reset is not called here.
			return m_enumerator;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_enumerator;
		}
	}
}
