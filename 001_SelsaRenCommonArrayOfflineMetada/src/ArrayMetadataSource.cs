/*
 * Wraps an existing ArrayOfflineDataSource for the OfflineMetadataSource base class: the instance
 * given to the constructor is stored, and every CreateDataSource call returns that same instance
 * instead of building a new one.
 */
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.OfflineMetadata;

namespace SelsaRen.Common.ArrayOfflineMetadata
{
    public class ArrayMetadataSource: OfflineMetadataSource<ArrayOfflineDataSource>
    {
        private readonly ArrayOfflineDataSource m_dataSource;

        public ArrayMetadataSource(ArrayOfflineDataSource dataSource)
        {
            m_dataSource = dataSource;
        }

        protected override ArrayOfflineDataSource CreateDataSource()
        {
            return m_dataSource;
        }
    }
}
