/*
 * Carries what the primary key grouping helpers track for one operation: the DDL operation, an
 * object id and an index id. The constructor taking no index id leaves IndId at 0. The one taking
 * no operation leaves DdlOperation null until it is set through the property. Id and IndId cannot
 * change after construction.
 */
using SelsaRen.Common.DdlAuditing.Operations;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    internal class PrimaryKeyOperationContext
    {
        private readonly int m_id;
        private readonly int m_indId;
        private DdlLogOperation m_ddlOperation;

        public PrimaryKeyOperationContext(DdlLogOperation ddlOperation, int id, int indId)
        {
            m_ddlOperation = ddlOperation;
            m_id = id;
            m_indId = indId;
        }

        public PrimaryKeyOperationContext(DdlLogOperation ddlOperation, int id)
        {
            m_ddlOperation = ddlOperation;
            m_id = id;
        }

        public PrimaryKeyOperationContext(int id, int indId)
        {
            m_id = id;
            m_indId = indId;
        }

        public DdlLogOperation DdlOperation
        {
            get { return m_ddlOperation; }
            set { m_ddlOperation = value; }
        }

        public int Id
        {
            get { return m_id; }
        }

        public int IndId
        {
            get{ return m_indId; }
        }
    }
}
