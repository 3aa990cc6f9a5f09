/*
 * Business-layer entry point for data synchronisation that forwards each call to one data-access
 * object. It reads table data, or equipment and signal data for a project. It also saves whole
 * DataSets into a named table keyed by one or two primary-key fields, reporting success as a bool
 * with error text in an out parameter.
 */
using System.Data;
using LanveNo.Model;
using LanveNo.DAL;
using System.Data.SqlClient;
using System.Data.Common;

namespace LanveNo.BLL
{
    /// <summary>
    /// 数据同步业务逻辑
    /// </summary>
    public class SyncData
    {
        /// <summary>
        /// Holds the only state; each method uses this instance.
        /// </summary>
        private readonly LanveNo.DAL.SyncData dal = new DAL.SyncData();
        public SyncData()
        { }
        /// <summary>
        /// 根据传入的查询信息获得中心的相应数据
        /// </summary>
        /// <param name="selectinfo"></param>
        /// <returns></returns>
        public DataSet GetTableData(SelectTableData selectinfo)
        {
            return dal.GetTableData(selectinfo);
        }

        /// <summary>
        /// 根据工程id获得对应的终端端的设备和遥信数据
        /// </summary>
        /// <param name="projectcode"></param>
        /// <returns></returns>
        public DataSet GetEquipmentAndSignalData(string projectcode)
        {
            return dal.GetEquipmentAndSignalData(projectcode);
        }
        /// <summary>
        /// 批量更新或者增加表数据（必须是数据集）
        /// </summary>
        /// <returns>dataset:导入的数据集;tableName:要更新的表名;PkFieldName:主键字段名称</returns>
        public bool BulkSaveTable(DataSet ds, string tableName, string PkFieldName,out string ErrorMsg)
        {
           // Table and key column names are passed through as strings, and ErrorMsg is set by the
           // data layer.
           return dal.BulkSaveTable(ds, tableName, PkFieldName, out ErrorMsg);
        }
        /// <summary>
        /// 批量更新或者增加表数据2（必须是数据集）
        /// </summary>
        /// <returns>dataset:导入的数据集;tableName:要更新的表名;PkFieldName:主键字段名称1;PkFieldName2:主键字段名称2</returns>
        public bool BulkSaveTable(DataSet ds, string tableName, string PkFieldName,string PkFieldName2, out string ErrorMsg)
        {
            // Same as the overload above, but rows are matched on a two-column key.
            return dal.BulkSaveTable(ds, tableName, PkFieldName, PkFieldName2, out ErrorMsg);
        }

        /// <summary>
        /// 批量更新设备信息
        /// </summary>
        /// <param name="ds">数据集</param>
        /// <param name="tableName">逻辑设备表名称</param>
        /// <param name="PkFieldName">逻辑设备id主键</param>
        /// <param name="ErrorMsg">异常信息</param>
        /// <returns></returns>
        public bool BulkSaveLogicEquipment(DataSet ds, string tableName, string PkFieldName,  out string ErrorMsg)
        {
            // Separate save routine for logic equipment, with a single key field.
            return dal.BulkSaveLogicEquipment(ds, tableName, PkFieldName, out ErrorMsg);
        }
    }
}
