using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>The half of SystemProperties that answers from the core's table of collations.</summary>
    public sealed partial class SystemProperties
    {
        public bool CollationExists(int collationId)
        {
            return Collations.Name(collationId) != null;
        }

        public string GetCollationName(int collationId)
        {
            return Collations.Name(collationId);
        }

        /// <summary>The code page of the collation's non-Unicode text.</summary>
        public int GetCollationCodePage(int collationId)
        {
            return Collations.CodePage(collationId);
        }
    }
}
