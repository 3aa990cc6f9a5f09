/*
 * Stores one report entry: its ID, the address of its Rdlc layout, a remark and a display name.
 * The address is a plain string that is neither checked nor resolved here, and an unset ID reads
 * as Guid.Empty. ReportRecordRole refers to these entries through its ReprotRecordID.
 */
using System;

namespace LanveNo.Model
{
     [Serializable]
    public class ReportRecord
    {
         private System.Guid _id;
         ///<summary>
         ///ID
         ///</summary>
         public System.Guid ID
         {
             get { return _id; }
             set { _id = value; }
         }
         private string _address;
         ///<summary>
         ///Rdlc地址
         ///</summary>
         public string Address
         {
             get { return _address; }
             set { _address = value; }
         }
         private string _remarks;
         ///<summary>
         ///备注
         ///</summary>
         public string Remarks
         {
             get { return _remarks; }
             set { _remarks = value; }
         }
         private string _name;
         ///<summary>
         ///报告名称
         ///</summary>
         public string Name
         {
             get { return _name; }
             set { _name = value; }
         }
    }
}
