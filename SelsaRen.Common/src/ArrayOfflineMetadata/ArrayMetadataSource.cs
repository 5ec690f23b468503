/*
 * Exposes an already-built array data source through the offline metadata source base, returning
 * the same constructor-supplied instance whenever the base asks for one.
 */
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.OfflineMetadata;

namespace SelsaRen.Common.ArrayOfflineMetadata
{
    public class ArrayMetadataSource : OfflineMetadataSource<ArrayOfflineDataSource>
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
