/*
 * Maps rows of the AlarmGroup table to and from LanveNo.Model.AlarmGroup objects through the
 * static helpers of LanveNo.DBUtility.DbHelperSQL. Single-row reads and writes key on the No
 * column and pass values as SqlParameters. List, count and paging queries paste caller-supplied
 * where and order text straight into the SQL. Read methods return DataSets, and GetModel turns its
 * first row into a model through DataRowToModel. The class holds no state, so every call builds
 * its own command text and parameter array, and the methods can be called in any order.
 */
namespace LanveNo.DAL {
public class AlarmGroup {
public AlarmGroup () {
}
/// <summary>
/// Sends a count(1) query limited to one No value; how that count becomes true or false is decided
/// inside DbHelperSQL.Exists.
/// </summary>
public bool Exists (System.Guid No) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("select count(1) from AlarmGroup");
strSql.Append (" where No=@No ");
System.Data.SqlClient.SqlParameter[] parameters = {
new System.Data.SqlClient.SqlParameter ("@No", System.Data.SqlDbType.UniqueIdentifier, 16)
};
parameters[0].Value = No;
return LanveNo.DBUtility.DbHelperSQL.Exists (strSql.ToString (), parameters);
}

/// <summary>
/// Keys the new row with a freshly generated Guid rather than model.No, so any No already on the
/// model is ignored. Callers get that new key back when the insert affected at least one row, and
/// Guid.Empty otherwise, so Guid.Empty is the value to test for.
/// </summary>
public System.Guid Add (LanveNo.Model.AlarmGroup model) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("insert into AlarmGroup(");
strSql.Append ("No,Name,SendTime,Code1_1,Code1_2,Code1_3,Code1_3_1,Code1_4,Code1_4_1,Code2_1,Code2_2,Code2_3,Code2_3_1,Code3_1,Code3_2,Code3_2_1)");
strSql.Append (" values (");
strSql.Append ("@No,@Name,@SendTime,@Code1_1,@Code1_2,@Code1_3,@Code1_3_1,@Code1_4,@Code1_4_1,@Code2_1,@Code2_2,@Code2_3,@Code2_3_1,@Code3_1,@Code3_2,@Code3_2_1)");
// Index 0 is @No and the rest follow the column order of the insert, which the index assignments
// below depend on. Adding a column means editing the column list, the values list, this array and
// the assignments together.
System.Data.SqlClient.SqlParameter[] parameters = {
new System.Data.SqlClient.SqlParameter ("@No", System.Data.SqlDbType.UniqueIdentifier, 16),
new System.Data.SqlClient.SqlParameter ("@Name", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@SendTime", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_2", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code1_3", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_3_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_4", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_4_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_2", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code2_3", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_3_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code3_1", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code3_2", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code3_2_1", System.Data.SqlDbType.NVarChar, 50)
};
System.Guid guid = System.Guid.NewGuid ();
parameters[0].Value = guid;
parameters[1].Value = model.Name;
parameters[2].Value = model.SendTime;
parameters[3].Value = model.Code1_1;
// Code1_2, Code2_2 and Code3_1 are bound as Int. Every other code column is bound as NVarChar(50).
parameters[4].Value = model.Code1_2;
parameters[5].Value = model.Code1_3;
parameters[6].Value = model.Code1_3_1;
parameters[7].Value = model.Code1_4;
parameters[8].Value = model.Code1_4_1;
parameters[9].Value = model.Code2_1;
parameters[10].Value = model.Code2_2;
parameters[11].Value = model.Code2_3;
parameters[12].Value = model.Code2_3_1;
parameters[13].Value = model.Code3_1;
parameters[14].Value = model.Code3_2;
parameters[15].Value = model.Code3_2_1;
int rows = LanveNo.DBUtility.DbHelperSQL.ExecuteSql (strSql.ToString (), parameters);
if (rows > 0) {
return guid;
} else {
return System.Guid.Empty;
}
}
/// <summary>
/// Overwrites every non-key column of the row whose No equals model.No. Returns false when no row
/// matched, for example when model.No was never stored.
/// </summary>
public bool Update (LanveNo.Model.AlarmGroup model) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("update AlarmGroup set ");
strSql.Append ("Name=@Name,");
strSql.Append ("SendTime=@SendTime,");
strSql.Append ("Code1_1=@Code1_1,");
strSql.Append ("Code1_2=@Code1_2,");
strSql.Append ("Code1_3=@Code1_3,");
strSql.Append ("Code1_3_1=@Code1_3_1,");
strSql.Append ("Code1_4=@Code1_4,");
strSql.Append ("Code1_4_1=@Code1_4_1,");
strSql.Append ("Code2_1=@Code2_1,");
strSql.Append ("Code2_2=@Code2_2,");
strSql.Append ("Code2_3=@Code2_3,");
strSql.Append ("Code2_3_1=@Code2_3_1,");
strSql.Append ("Code3_1=@Code3_1,");
strSql.Append ("Code3_2=@Code3_2,");
strSql.Append ("Code3_2_1=@Code3_2_1");
strSql.Append (" where No=@No ");
// Unlike Add, @No sits last here at index 15, so every model field's index is one lower than in
// Add.
System.Data.SqlClient.SqlParameter[] parameters = {
new System.Data.SqlClient.SqlParameter ("@Name", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@SendTime", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_2", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code1_3", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_3_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_4", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_4_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_2", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code2_3", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_3_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code3_1", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code3_2", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code3_2_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@No", System.Data.SqlDbType.UniqueIdentifier, 16)
};
parameters[0].Value = model.Name;
parameters[1].Value = model.SendTime;
parameters[2].Value = model.Code1_1;
parameters[3].Value = model.Code1_2;
parameters[4].Value = model.Code1_3;
parameters[5].Value = model.Code1_3_1;
parameters[6].Value = model.Code1_4;
parameters[7].Value = model.Code1_4_1;
parameters[8].Value = model.Code2_1;
parameters[9].Value = model.Code2_2;
parameters[10].Value = model.Code2_3;
parameters[11].Value = model.Code2_3_1;
parameters[12].Value = model.Code3_1;
parameters[13].Value = model.Code3_2;
parameters[14].Value = model.Code3_2_1;
parameters[15].Value = model.No;
int rows = LanveNo.DBUtility.DbHelperSQL.ExecuteSql (strSql.ToString (), parameters);
if (rows > 0) {
return true;
} else {
return false;
}
}
/// <summary>
/// Returns true only when a row with this No existed and was removed.
/// </summary>
public bool Delete (System.Guid No) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("delete from AlarmGroup ");
strSql.Append (" where No=@No ");
System.Data.SqlClient.SqlParameter[] parameters = {
new System.Data.SqlClient.SqlParameter ("@No", System.Data.SqlDbType.UniqueIdentifier, 16)
};
parameters[0].Value = No;
int rows = LanveNo.DBUtility.DbHelperSQL.ExecuteSql (strSql.ToString (), parameters);
if (rows > 0) {
return true;
} else {
return false;
}
}
/// <summary>
/// TableQuery.In produces the predicate text for No against Nolist and hands back its parameter
/// array through the out argument. Both are passed to ExecuteSql unchanged. The result is true if
/// at least one row was deleted.
/// </summary>
public bool DeleteList (string Nolist) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("delete from AlarmGroup ");
System.Data.SqlClient.SqlParameter[] parameters;
strSql.Append (" where " + TableQuery.In ("No", Nolist, out parameters) + "  ");
int rows = LanveNo.DBUtility.DbHelperSQL.ExecuteSql (strSql.ToString (), parameters);
if (rows > 0) {
return true;
} else {
return false;
}
}
/// <summary>
/// Reads at most one row with top 1. Returns null when nothing matches, otherwise the model built
/// by DataRowToModel from that row.
/// </summary>
public LanveNo.Model.AlarmGroup GetModel (System.Guid No) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("select  top 1 No,Name,SendTime,Code1_1,Code1_2,Code1_3,Code1_3_1,Code1_4,Code1_4_1,Code2_1,Code2_2,Code2_3,Code2_3_1,Code3_1,Code3_2,Code3_2_1 from AlarmGroup ");
strSql.Append (" where No=@No ");
System.Data.SqlClient.SqlParameter[] parameters = {
new System.Data.SqlClient.SqlParameter ("@No", System.Data.SqlDbType.UniqueIdentifier, 16)
};
parameters[0].Value = No;
LanveNo.Model.AlarmGroup model = new LanveNo.Model.AlarmGroup ();
System.Data.DataSet ds = LanveNo.DBUtility.DbHelperSQL.Query (strSql.ToString (), parameters);
if (ds.Tables[0].Rows.Count > 0) {
return DataRowToModel (ds.Tables[0].Rows[0]);
} else {
return null;
}
}
/// <summary>
/// Copies a column only when the cell is not a null reference. A database NULL arrives as DBNull,
/// whose ToString is the empty string, so NULL string columns become "". The Guid and int columns
/// also skip empty text, which leaves the model's default value in place. A null row yields a model
/// with all defaults.
/// </summary>
public LanveNo.Model.AlarmGroup DataRowToModel (System.Data.DataRow row) {
LanveNo.Model.AlarmGroup model = new LanveNo.Model.AlarmGroup ();
if (row != null) {
// The empty-text check is what actually catches a NULL No, because the indexer returns DBNull
// rather than null. Non-empty text goes to the Guid constructor, which throws on malformed input.
if (row["No"] != null && row["No"].ToString () != "") {
model.No = new System.Guid (row["No"].ToString ());
}
if (row["Name"] != null) {
model.Name = row["Name"].ToString ();
}
if (row["SendTime"] != null) {
model.SendTime = row["SendTime"].ToString ();
}
if (row["Code1_1"] != null) {
model.Code1_1 = row["Code1_1"].ToString ();
}
if (row["Code1_2"] != null && row["Code1_2"].ToString () != "") {
// The text of an int cell round-trips through int.Parse, so a stored 42 gives "42" and then 42.
// Text that is not an integer throws FormatException.
model.Code1_2 = int.Parse (row["Code1_2"].ToString ());
}
if (row["Code1_3"] != null) {
model.Code1_3 = row["Code1_3"].ToString ();
}
if (row["Code1_3_1"] != null) {
model.Code1_3_1 = row["Code1_3_1"].ToString ();
}
if (row["Code1_4"] != null) {
model.Code1_4 = row["Code1_4"].ToString ();
}
if (row["Code1_4_1"] != null) {
model.Code1_4_1 = row["Code1_4_1"].ToString ();
}
if (row["Code2_1"] != null) {
model.Code2_1 = row["Code2_1"].ToString ();
}
if (row["Code2_2"] != null && row["Code2_2"].ToString () != "") {
model.Code2_2 = int.Parse (row["Code2_2"].ToString ());
}
if (row["Code2_3"] != null) {
model.Code2_3 = row["Code2_3"].ToString ();
}
if (row["Code2_3_1"] != null) {
model.Code2_3_1 = row["Code2_3_1"].ToString ();
}
if (row["Code3_1"] != null && row["Code3_1"].ToString () != "") {
model.Code3_1 = int.Parse (row["Code3_1"].ToString ());
}
if (row["Code3_2"] != null) {
model.Code3_2 = row["Code3_2"].ToString ();
}
if (row["Code3_2_1"] != null) {
model.Code3_2_1 = row["Code3_2_1"].ToString ();
}
}
return model;
}
/// <summary>
/// Appends strWhere verbatim after "where", and whitespace-only text returns every row. strWhere
/// must not be null, because Trim is called on it.
/// </summary>
public System.Data.DataSet GetList (string strWhere) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("select No,Name,SendTime,Code1_1,Code1_2,Code1_3,Code1_3_1,Code1_4,Code1_4_1,Code2_1,Code2_2,Code2_3,Code2_3_1,Code3_1,Code3_2,Code3_2_1 ");
strSql.Append (" FROM AlarmGroup ");
if (strWhere.Trim () != "") {
strSql.Append (" where " + strWhere);
}
return LanveNo.DBUtility.DbHelperSQL.Query (strSql.ToString ());
}
/// <summary>
/// A Top of 0 or less omits the top clause and returns all matching rows. filedOrder is always
/// appended after "order by", so it must be a non-empty ordering expression or the statement will
/// not parse.
/// </summary>
public System.Data.DataSet GetList (int Top, string strWhere, string filedOrder) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("select ");
if (Top > 0) {
strSql.Append (" top " + Top.ToString ());
}
strSql.Append (" No,Name,SendTime,Code1_1,Code1_2,Code1_3,Code1_3_1,Code1_4,Code1_4_1,Code2_1,Code2_2,Code2_3,Code2_3_1,Code3_1,Code3_2,Code3_2_1 ");
strSql.Append (" FROM AlarmGroup ");
if (strWhere.Trim () != "") {
strSql.Append (" where " + strWhere);
}
strSql.Append (" order by " + filedOrder);
return LanveNo.DBUtility.DbHelperSQL.Query (strSql.ToString ());
}

/// <summary>
/// A null result from GetSingle is reported as 0. Otherwise the scalar is converted with
/// Convert.ToInt32.
/// </summary>
public int GetRecordCount (string strWhere) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("select count(1) FROM AlarmGroup ");
if (strWhere.Trim () != "") {
strSql.Append (" where " + strWhere);
}
object obj = LanveNo.DBUtility.DbHelperSQL.GetSingle (strSql.ToString ());
if (obj == null) {
return 0;
} else {
return System.Convert.ToInt32 (obj);
}
}
/// <summary>
/// Numbers the filtered rows from 1 in the chosen order, and between is inclusive at both ends.
/// With startIndex 11 and endIndex 20 you get rows 11 through 20, which is ten rows. orderby is
/// prefixed with "T.", so "Name desc" becomes "order by T.Name desc". A blank orderby falls back to
/// T.No desc. Each returned row also carries the extra Row column.
/// </summary>
public System.Data.DataSet GetListByPage (string strWhere, string orderby, int startIndex, int endIndex) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("SELECT * FROM ( ");
strSql.Append (" SELECT ROW_NUMBER() OVER (");
if (!string.IsNullOrEmpty (orderby.Trim ())) {
strSql.Append ("order by T." + orderby);
} else {
strSql.Append ("order by T.No desc");
}
strSql.Append (")AS Row, T.*  from AlarmGroup T ");
if (!string.IsNullOrEmpty (strWhere.Trim ())) {
strSql.Append (" WHERE " + strWhere);
}
strSql.Append (" ) TT");
strSql.AppendFormat (" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
return LanveNo.DBUtility.DbHelperSQL.Query (strSql.ToString ());
}

/// <summary>
/// This parameterless overload passes only the table name to DbHelperSQL.Delete; what gets removed
/// is decided by that helper.
/// </summary>
public void Delete () {
LanveNo.DBUtility.DbHelperSQL.Delete ("AlarmGroup");
}

public int AddEx (LanveNo.Model.AlarmGroup model) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("insert into AlarmGroup(");
strSql.Append ("No,Name,SendTime,Code1_1,Code1_2,Code1_3,Code1_3_1,Code1_4,Code1_4_1,Code2_1,Code2_2,Code2_3,Code2_3_1,Code3_1,Code3_2,Code3_2_1)");
strSql.Append (" values (");
strSql.Append ("@No,@Name,@SendTime,@Code1_1,@Code1_2,@Code1_3,@Code1_3_1,@Code1_4,@Code1_4_1,@Code2_1,@Code2_2,@Code2_3,@Code2_3_1,@Code3_1,@Code3_2,@Code3_2_1)");
System.Data.SqlClient.SqlParameter[] parameters = {
new System.Data.SqlClient.SqlParameter ("@Name", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@SendTime", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_2", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code1_3", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_3_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_4", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code1_4_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_2", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code2_3", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code2_3_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code3_1", System.Data.SqlDbType.Int, 4),
new System.Data.SqlClient.SqlParameter ("@Code3_2", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@Code3_2_1", System.Data.SqlDbType.NVarChar, 50),
new System.Data.SqlClient.SqlParameter ("@No", System.Data.SqlDbType.UniqueIdentifier, 16)};
parameters[0].Value = model.Name;
parameters[1].Value = model.SendTime;
parameters[2].Value = model.Code1_1;
parameters[3].Value = model.Code1_2;
parameters[4].Value = model.Code1_3;
parameters[5].Value = model.Code1_3_1;
parameters[6].Value = model.Code1_4;
parameters[7].Value = model.Code1_4_1;
parameters[8].Value = model.Code2_1;
parameters[9].Value = model.Code2_2;
parameters[10].Value = model.Code2_3;
parameters[11].Value = model.Code2_3_1;
parameters[12].Value = model.Code3_1;
parameters[13].Value = model.Code3_2;
parameters[14].Value = model.Code3_2_1;
parameters[15].Value = model.No;
return LanveNo.DBUtility.DbHelperSQL.ExecuteSql (strSql.ToString (), parameters);
}
/// <summary>
/// id is sent as NVarChar(50) text, which SQL Server converts for comparison with No, so id should
/// be GUID text. A null id is sent as DBNull, and No = NULL matches no rows, so the DataSet comes
/// back with an empty table.
/// </summary>
public System.Data.DataSet GetDataByID (string id) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("select No,Name,SendTime,Code1_1,Code1_2,Code1_3,Code1_3_1,Code1_4,Code1_4_1,Code2_1,Code2_2,Code2_3,Code2_3_1,Code3_1,Code3_2,Code3_2_1 ");
strSql.Append (" FROM AlarmGroup where No =@No");
System.Data.SqlClient.SqlParameter[] parameters = {
new System.Data.SqlClient.SqlParameter ("@No", System.Data.SqlDbType.NVarChar, 50)
};
parameters[0].Value = (object)id ?? System.DBNull.Value;
return LanveNo.DBUtility.DbHelperSQL.Query (strSql.ToString (), parameters);
}
/// <summary>
/// pageIndex is zero-based. With pageIndex 2 and pageSize 10 the filter keeps RowNumber greater
/// than 20 and at most 30, which is rows 21 through 30. Rows are numbered by CreateTime, and only
/// No, Name and SendTime come back, plus RowNumber.
/// </summary>
public System.Data.DataSet GetPagedAlarmGroupData (int pageIndex, int pageSize) {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("select *");
strSql.Append (" from");
strSql.Append (" ( ");
strSql.Append ("\tselect ROW_NUMBER() over (order by a.CreateTime) as RowNumber,a.No,a.Name,a.SendTime");
strSql.Append ("\tfrom [AlarmGroup] as a");
strSql.Append (" ) as aa");
strSql.AppendFormat (" where aa.RowNumber>{0} and aa.RowNumber<={1}", pageIndex * pageSize, pageIndex * pageSize + pageSize);
return LanveNo.DBUtility.DbHelperSQL.Query (strSql.ToString ());
}
/// <summary>
/// Counts every row with no filter. A null scalar becomes 0, and any other value is parsed from its
/// text.
/// </summary>
public int GetAlarmGroupDataCount () {
System.Text.StringBuilder strSql = new System.Text.StringBuilder ();
strSql.Append ("select count(*)");
strSql.Append (" from [AlarmGroup]");
object obj = LanveNo.DBUtility.DbHelperSQL.GetSingle (strSql.ToString ());
if (obj == null) {
return 0;
} else {
return int.Parse (obj.ToString ());
}
}
}
}
