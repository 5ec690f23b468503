namespace SelsaRen.Recover.Classes
{
    /// <summary>
    /// None is zero and means no recovery option has been chosen yet.
    /// </summary>
    public enum RecoverType : int
    {
        /// <summary>
        /// No recover option selected
        /// </summary>
        None = 0,
        /// <summary>
        /// Extract data and generate script
        /// </summary>
        DataDelete,
        /// <summary>
        /// Extract data and generate script
        /// </summary>
        DataTruncate,
        /// <summary>
        /// Extract data and generate script
        /// </summary>
        DataDrop,
        /// <summary>
        /// Extract data and generate script
        /// </summary>
        DataFromBackup,
        /// <summary>
        /// Return lost blobs
        /// </summary>
        LostBlobs,
        /// <summary>
        /// Recover active blobs
        /// </summary>
        ActiveBlobs,
        /// <summary>
        /// Extract transaction log
        /// </summary>
        TlogAuditing
    }
}
