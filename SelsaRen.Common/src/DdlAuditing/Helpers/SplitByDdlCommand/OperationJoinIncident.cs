using System.Collections.Generic;

using SelsaRen.Common.DdlAuditing.Internal;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	/// <summary>
	/// Pairs two DML incidents for joining. The hash is computed once at construction, so the
	/// operations must not change afterwards.
	/// </summary>
	internal class OperationJoinIncident
	{
		private readonly int m_hashCode;

		internal OperationJoinIncident(DmlOperationIncident leftOperation, DmlOperationIncident rightOperation,
			bool isLeftMain, IEnumerable<SplitCondition> conditions)
		{
			LeftOperation = leftOperation;
			RightOperation = rightOperation;
			IsLeftMain = isLeftMain;
			Conditions = conditions;
			m_hashCode = EvalHashCode();
		}

		/// <summary>
		/// Gets conditions where LeftOperation is main combined with RightOperation.
		/// </summary>
		public IEnumerable<SplitCondition> Conditions { get; private set; }

		/// <summary>
		/// Gets a value indicating whether LeftOperation is main operation 
		/// to which RightOperation should be combined to or vice versa.
		/// </summary>
		public bool IsLeftMain { get; private set; }

		/// <summary>
		/// Gets the left operation.
		/// </summary>
		public DmlOperationIncident LeftOperation { get; private set; }

		/// <summary>
		/// Gets the right operation.
		/// </summary>
		public DmlOperationIncident RightOperation { get; private set; }

		public bool Equals(OperationJoinIncident other)
		{
			// Any null operation on either side makes the pair unequal, even to itself.
			if (other.LeftOperation == null || other.RightOperation == null
				|| LeftOperation == null || RightOperation == null)
			{
				return false;
			}

			// The cached hash is compared first as a quick reject before the full comparison.
			return m_hashCode == other.m_hashCode
				&& LeftOperation.Equals(other.LeftOperation)
				&& RightOperation.Equals(other.RightOperation);
		}

		public override int GetHashCode()
		{
			return m_hashCode;
		}

		private int EvalHashCode()
		{
			// Hashes on table name and operation type only, so equal incidents must agree on both.
			int h = 0;

			if (LeftOperation != null)
			{
				h = CombineHashCodes(LeftOperation.TableName.GetHashCode(), (int)LeftOperation.OperationType);
			}

			if (RightOperation != null)
			{
				h = CombineHashCodes(CombineHashCodes(h, RightOperation.TableName.GetHashCode()), (int)RightOperation.OperationType);
			}

			return h;
		}

		private static int CombineHashCodes(int h1, int h2)
		{
			// Computes h1 * 33 XOR h2, with wrapping on overflow. For example, h1=2 and h2=1 gives
			// 66^1 = 67.
			return (((h1) << 5) + (h1)) ^ h2;
		}
	}
}
