namespace SelsaRen.Recover
{
	public sealed class UserSqlType
	{
		private readonly bool m_nullable;

		private readonly string m_fullTypeName;
		private readonly string m_baseTypeName;
		
		public UserSqlType(string fullTypeName, string baseTypeName, bool nullable)
		{
			// Base types for user types are not resolved during static analysis.
			m_fullTypeName = fullTypeName;
			m_baseTypeName = baseTypeName;
			m_nullable = nullable;
		}

		/// <remarks>
		/// Base types do not store this value though it is allowed during type
		/// creation.
		/// </remarks>
		public bool Nullable
		{
			get
			{
				return m_nullable;
			}
		}

		public string BaseTypeName
		{
			get
			{
				return m_baseTypeName;
			}
		}

		public string FullTypeName
		{
			get
			{
				return m_fullTypeName;
			}
		}
	}
}
