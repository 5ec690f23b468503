/*
 * Inverts SplitCondition: both constructors pass their arguments to the base unchanged, and IsTrue
 * returns the opposite of the base check for the same main and dependent rows.
 */
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
	/// Condition check is inversed.
	/// </summary>
	internal class SplitExclusiveCondition: SplitCondition
	{
        #region Constructors
        internal SplitExclusiveCondition(int fieldName, object value, bool checkLeftRow, bool checkBit)
		: base(fieldName, value, checkLeftRow , checkBit)
		{
		}
       internal SplitExclusiveCondition(int fieldName, object value, bool checkLeftRow)
			: base(fieldName, value, checkLeftRow)
		{
		}

		#endregion //Constructors

		internal override bool IsTrue(Row mainRow, Row dependRow)
		{
			return !base.IsTrue(mainRow, dependRow);
		}
	}
}
