namespace SelsaRen.Engine
{
    public enum LogReconstructionLevel
    {
        /// <summary>
        /// Exhaustive is the zero value, so it is the default.
        /// </summary>
        Exhaustive = 0,
        Shallow,
        // Names other callers use: full reconstruction, or none beyond what the log holds.
        All = Exhaustive,
        None = Shallow,
        Never = Shallow,
        NoReconstruction = Shallow
    }
}
