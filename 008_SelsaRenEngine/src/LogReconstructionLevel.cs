namespace SelsaRen.Engine
{
    public enum LogReconstructionLevel
    {
        /// <summary>
        /// Exhaustive is the zero value, so it is the default.
        /// </summary>
        Exhaustive = 0,
        Shallow
    }
}
