/*
 * Carries a table name, a field list and a where condition as three separate strings for a
 * data-table query; this class neither checks nor combines them, so the caller decides how they
 * are used.
 */
namespace LanveNo.Model
{
    /// <summary>
    /// 数据表查询参数
    /// </summary>
    public class SelectTableData
    {
        private string _tablename;
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get { return _tablename; }
            set { _tablename = value; }
        }

        private string _selectfields;
        /// <summary>
        /// 查询字段
        /// </summary>
        public string SelectFields
        {
            get { return _selectfields; }
            set { _selectfields = value; }
        }

        private string _where;
        /// <summary>
        /// 查询条件
        /// </summary>
        public string Where
        {
            get { return _where; }
            set { _where = value; }
        }
    }
}
