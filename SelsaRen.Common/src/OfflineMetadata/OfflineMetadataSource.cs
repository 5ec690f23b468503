namespace SelsaRen.Common.OfflineMetadata
{
    /// <summary>
    /// A source of catalog metadata that is read offline, from a data source built in memory
    /// rather than from a live server. The scripter opens the data source once and reads its
    /// catalog tables through it.
    /// </summary>
    public abstract class OfflineMetadataSource<T> where T : SelsaRen.Engine.IOfflineDataSource
    {
        private T m_dataSource;

        /// <summary>
        /// The data source, created on first use.
        /// </summary>
        public T DataSource
        {
            get
            {
                if (m_dataSource == null)
                {
                    m_dataSource = CreateDataSource();
                }
                return m_dataSource;
            }
        }

        protected abstract T CreateDataSource();
    }
}
