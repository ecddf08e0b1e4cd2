/*
 * Reads and writes rows of the tbNhapHang table in SQL Server. An instance holds one row's values
 * in its properties, and its update methods send those values to stored procedures; the static
 * methods return counts, key checks, the highest key or whole DataTables. Each method opens its
 * own connection from AccessDB, runs one command and closes the connection in a finally block. A
 * SqlException is usually logged to MyLog.Log_DB under the table name and then rethrown, but
 * doUpdateHidden and doDelete return -1, getDataTable_Time and getDataTable_Where return null, and
 * doSQL rethrows without logging. Statements built as free text go through st_processSQL, either
 * by getDataTable_SQL_pro (reads) or doSQL (writes).
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
using RenviRex;

namespace Library.Business
{
    /// <summary>
    /// An instance carries one row: ID_NhapHang_find picks the row that doUpdate, doUpdateHidden
    /// and doDelete act on, while ID_NhapHang is read only by the instance Exits_Key.
    /// </summary>
    public class Cls_NhapHang
    {
        #region "Members"
            //Define the members of class Cls_NhapHang.
            protected const string st_NhapHang_Insert = "st_NhapHang_Insert";
            protected const string st_NhapHang_Update = "st_NhapHang_Update";
            protected const string st_NhapHang_Update_Hidden = "st_NhapHang_Update_Hidden";
            protected const string st_NhapHang_Delete = "st_NhapHang_Delete";
            protected const string st_NhapHang_SelectAll = "st_NhapHang_SelectAll";
            protected const string st_NhapHang_SelectAll_Key = "st_NhapHang_SelectAll_Key";
            protected const string st_NhapHang_SelectByID = "st_NhapHang_SelectByID";
            protected const string st_NhapHang_SelectByID_Stand = "st_NhapHang_SelectByID_Stand";
            /// <summary>
            /// Used as the log key and in getDataTable_NULL, but the other SQL strings write
            /// tbNhapHang literally, so renaming the table means changing both.
            /// </summary>
            protected const string TABLE_NAME = "tbNhapHang";

            /// <summary>
            /// Each fn_ constant is a column name and is paired with a len_ value; fn_NgayNhap also
            /// names the parameter in GetPhieuNhapHangMax and GetNhapHang_By_NgayNhap.
            /// </summary>
            public const string fn_ID_NhapHang = "ID_NhapHang";
                public const int len_ID_NhapHang = 4;
            public const string fn_MaNhapHang = "MaNhapHang";
                public const int len_MaNhapHang = 10;
            public const string fn_NgayNhap = "NgayNhap";
                public const int len_NgayNhap = 8;
            public const string fn_GhiChu = "GhiChu";
                public const int len_GhiChu = 100;
            public const string fn_Hidden = "Hidden";
                public const int len_Hidden = 1;

            protected string sSQL;
            /// <summary>
            /// Key used to find the row to change; it is kept apart from _iD_NhapHang so a row can
            /// be found by its current key.
            /// </summary>
            private int _iD_NhapHang_find;
            private int _iD_NhapHang;
            private string _maNhapHang;
            private DateTime _ngayNhap;
            private string _ghiChu;
            private bool _hidden;
        #endregion

        #region "Business methods"
            /// <summary>
            /// Returns the largest MaNhapHang among rows whose NgayNhap is on the same calendar day
            /// as date; datediff(day, ...) = 0 ignores the time, so 08:00 and 23:59 on one day both
            /// match. MAX compares the code text as strings.
            /// </summary>
            public static string GetPhieuNhapHangMax(DateTime date)
            {
                try
                {
                    SqlParameter para = new SqlParameter(fn_NgayNhap, SqlDbType.DateTime);
                    para.Value = date;
                    return DBcommon.GetValue_SQL("SELECT Max(MaNhapHang) FROM tbNhapHang WHERE datediff(day,NgayNhap,@NgayNhap)=0", para);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            /// <summary>
            /// The WHERE text comes from MyDateTime.BuilDateWhere_Equa given only the column name;
            /// the date itself is passed as the NgayNhap parameter and never placed in the string.
            /// </summary>
            public static DataTable GetNhapHang_By_NgayNhap(DateTime date)
            {
                try
                {
                    string sql = "Select * From tbNhapHang Where " + MyDateTime.BuilDateWhere_Equa(fn_NgayNhap);
                    SqlParameter para = new SqlParameter(fn_NgayNhap, SqlDbType.DateTime);
                    para.Value = date;
                    return DBcommon.GetDataTable_SQL(sql, para);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            /// <summary>
            /// Runs the uc_NhatKyNhapHang procedure with the TuNgay and DenNgay bounds; whether the
            /// bounds are inclusive is decided inside that procedure.
            /// </summary>
            public static DataTable GetNhatKyNhapHangChung(DateTime tuNgay, DateTime denNgay)
            {
                try
                {
                    SqlParameter paraTNgay = new SqlParameter("TuNgay", SqlDbType.DateTime);
                    paraTNgay.Value = tuNgay;
                    SqlParameter paraDNgay = new SqlParameter("DenNgay", SqlDbType.DateTime);
                    paraDNgay.Value = denNgay;
                    return DBcommon.getDataTable_produce("uc_NhatKyNhapHang", paraTNgay, paraDNgay);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        #endregion

        #region "Properties"
            /// <summary>
            /// Must be set before doUpdate, doUpdateHidden or doDelete, since all three send this
            /// value to pick the row.
            /// </summary>
            public int ID_NhapHang_find
            {
                set { _iD_NhapHang_find = value; }
                get { return _iD_NhapHang_find; }
            }
            /// <summary>
            /// Not sent by doInsert; only the instance Exits_Key reads it.
            /// </summary>
            public int ID_NhapHang
            {
                set { _iD_NhapHang = value; }
                get { return _iD_NhapHang; }
            }
            public string MaNhapHang
            {
                set { _maNhapHang = value; }
                get { return _maNhapHang; }
            }
            /// <summary>
            /// Left at default(DateTime), this value is stored as NULL by doInsert and doUpdate.
            /// </summary>
            public DateTime NgayNhap
            {
                set { _ngayNhap = value; }
                get { return _ngayNhap; }
            }
            public string GhiChu
            {
                set { _ghiChu = value; }
                get { return _ghiChu; }
            }
            /// <summary>
            /// Sent by doInsert and doUpdateHidden; doUpdate does not send it, so the hidden flag
            /// is changed only through doUpdateHidden.
            /// </summary>
            public bool Hidden
            {
                set { _hidden = value; }
                get { return _hidden; }
            }
        #endregion

        #region "Contructor"
            public Cls_NhapHang() { }
            /// <summary>
            /// Leaves both IDs at 0; set ID_NhapHang_find before calling a method that targets an
            /// existing row.
            /// </summary>
            public Cls_NhapHang(string manhaphang, DateTime ngaynhap, string ghichu, bool hidden)
            {
                _maNhapHang = manhaphang;
                _ngayNhap = ngaynhap;
                _ghiChu = ghichu;
                _hidden = hidden;
            }
        #endregion

        #region "Static methods"
            /// <summary>
            /// Counts rows through st_NhapHang_Count with the Hidden flag as filter. A NULL scalar
            /// makes the unboxing cast throw NullReferenceException, which is not a SqlException
            /// and so passes through unlogged.
            /// </summary>
            public static int countRows(bool Hidden)
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand("st_NhapHang_Count", sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                sCmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                try
                {
                    sCnn.Open();
                    return (int)sCmd.ExecuteScalar();
                }
                catch (SqlException ex)
                {
                    // The message is written to the log under the table name before the exception
                    // is rethrown to the caller.
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            /// <summary>
            /// Returns true only when st_NhapHang_Count_Key returns exactly 1 for this.ID_NhapHang;
            /// a result of 0 or of 2 or more both give false.
            /// </summary>
            public bool Exits_Key()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand("st_NhapHang_Count_Key", sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    sCmd.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = this.ID_NhapHang;
                    sCnn.Open();
                    if ((int)sCmd.ExecuteScalar() == 1)
                        return true;
                    return false;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            /// <summary>
            /// Same check as the instance Exits_Key, but it takes the key as an argument instead of
            /// reading the property.
            /// </summary>
            public static bool Exits_Key(int key_ID_NhapHang)
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand("st_NhapHang_Count_Key", sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    sCmd.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = key_ID_NhapHang;
                    sCnn.Open();
                    if ((int)sCmd.ExecuteScalar() == 1)
                        return true;
                    return false;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            /// <summary>
            /// COALESCE turns the NULL that MAX gives on an empty table into 0, so the int cast
            /// succeeds; with keys 3 and 7 the result is 7.
            /// </summary>
            public static int getMaxIdAuto()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                string sSQL = "SELECT COALESCE(MAX(ID_NhapHang),0) FROM tbNhapHang";
                SqlCommand sCmd = new SqlCommand(sSQL, sCnn);
                sCmd.CommandType = CommandType.Text;
                try
                {
                    sCnn.Open();
                    return (int) sCmd.ExecuteScalar();
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }

            /// <summary>
            /// Top 0 returns the table's columns with no rows, giving an empty DataTable that has
            /// the full schema.
            /// </summary>
            public static DataTable getDataTable_NULL()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                string sSQL = "Select Top 0 * From " + TABLE_NAME;
                SqlCommand sCmd = new SqlCommand(sSQL, sCnn);
                sCmd.CommandType = CommandType.Text;
                try
                {
                    SqlDataAdapter sda = new SqlDataAdapter(sCmd);
                    DataTable dt = new DataTable();
                    // The connection is already open, so Fill leaves it open afterwards, and the
                    // finally block is what closes it.
                    sCnn.Open();
                    sda.Fill(dt);
                    return dt;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            
            /// <summary>
            /// Fills a table from the st_NhapHang_SelectAll_Key procedure.
            /// </summary>
            public static DataTable getDataTable_My_Key()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand(st_NhapHang_SelectAll_Key, sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    SqlDataAdapter sda = new SqlDataAdapter(sCmd);
                    DataTable dt = new DataTable();
                    sCnn.Open();
                    sda.Fill(dt);
                    return dt;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            /// <summary>
            /// strWhere is appended directly after the table name with no space or keyword, so the
            /// caller must supply both, e.g. " WHERE Hidden = 0". A SqlException is logged by
            /// getDataTable_SQL_pro and then turned into a null return here.
            /// </summary>
            public static DataTable getDataTable_Time(string strWhere)
            {
                try
                {
                    string sSQL = "SELECT * FROM tbNhapHang" + strWhere;
                    return getDataTable_SQL_pro(sSQL);
                }
                catch (SqlException) { return null; }
            }
            /// <summary>
            /// Adds the WHERE and Order By keywords itself and leaves out a clause whose text is
            /// blank; e.g. ("Hidden=0", "MaNhapHang") gives "SELECT * FROM tbNhapHang WHERE
            /// Hidden=0 Order By MaNhapHang". A null argument throws at Trim, outside the
            /// SqlException catch.
            /// </summary>
            public static DataTable getDataTable_Where(string strWhere, string FieldSort)
            {
                try
                {
                    string sSQL;
                    if (FieldSort.Trim().Length == 0)
                        FieldSort = "";
                    else
                        FieldSort = " Order By " + FieldSort;
                    if (strWhere.Trim().Length == 0)
                        strWhere = "";
                    else
                        strWhere = " WHERE " + strWhere;
                    sSQL = "SELECT * FROM tbNhapHang" + strWhere + FieldSort;
                    return getDataTable_SQL_pro(sSQL);
                }
                catch (SqlException) { return null; }
            }

            //Dynamic SQL
            public static DataTable getDataTable_SQL_pro(string sSQL)
            {
                // Sends the whole statement text as @sSQL to the st_processSQL procedure and fills
                // a table from what it returns; on a SqlException the statement text is logged
                // together with the message.
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand("st_processSQL", sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = new DataTable();
                try
                {
                    sCmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                    SqlDataAdapter sda = new SqlDataAdapter(sCmd);
                    sCnn.Open();
                    sda.Fill(dt);
                    return dt;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                    throw ex;
                }
                finally
                {
                    if (dt != null) dt.Dispose();
                    if (sCmd != null) sCmd.Dispose();
                    if (sCnn != null) sCnn.Close();
                }
            }
            /// <summary>
            /// Fills a table with all rows returned by st_NhapHang_SelectAll.
            /// </summary>
            public static DataTable getDataTable_My()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand(st_NhapHang_SelectAll, sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter sda = new SqlDataAdapter(sCmd);
                DataTable dt = new DataTable();
                try
                {
                    sCnn.Open();
                    sda.Fill(dt);
                    return dt;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally
                {
                    if (dt != null) dt.Dispose();
                    if (sCmd != null) sCmd.Dispose();
                    if (sCnn != null) sCnn.Close();
                }
            }
            /// <summary>
            /// Fills a table from st_NhapHang_SelectAll_Hidden, filtered by the Hidden bit.
            /// </summary>
            public static DataTable getDataTable_Hidden(bool Hidden)
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand("st_NhapHang_SelectAll_Hidden", sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                sCmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                SqlDataAdapter sda = new SqlDataAdapter(sCmd);
                DataTable dt = new DataTable();
                try
                {
                    sCnn.Open();
                    sda.Fill(dt);
                    return dt;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sda!=null) sda.Dispose(); if (dt != null) dt.Dispose(); if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            /// <summary>
            /// Fills a table with the row or rows that st_NhapHang_SelectByID returns for the given
            /// key; the parameter is added after Open, which works because it only has to be
            /// present before Fill runs.
            /// </summary>
            public static DataTable getDataTable_My(int key_ID_NhapHang)
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand(st_NhapHang_SelectByID, sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    sCnn.Open();
                    sCmd.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = key_ID_NhapHang;
                    SqlDataAdapter sda = new SqlDataAdapter(sCmd);
                    DataTable dt = new DataTable();
                    sda.Fill(dt);
                    return dt;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }

            /// <summary>
            /// Runs any statement text through st_processSQL without reading results; it returns
            /// true on success and otherwise throws, so it never returns false.
            /// </summary>
            public static bool doSQL(string sSQL)
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand("st_processSQL", sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                sCmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                try
                {
                    sCnn.Open();
                    sCmd.ExecuteNonQuery();
                    return true;
                }
                catch (SqlException ex)
                {
                    throw ex;
                }
                finally { 
                    if (sCmd != null) sCmd.Dispose(); 
                    if (sCnn != null) sCnn.Close();
                }
            }
        #endregion

        #region "Update methods"
            /// <summary>
            /// Inserts the row from MaNhapHang, NgayNhap, GhiChu and Hidden through
            /// st_NhapHang_Insert; no ID is sent. It returns 1 once the command runs, whatever the
            /// row count, and rethrows a SqlException after logging it.
            /// </summary>
            public int doInsert()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand(st_NhapHang_Insert, sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    sCmd.Parameters.Add("@MaNhapHang", SqlDbType.NVarChar).Value = this.MaNhapHang;
                    // Year 1 means NgayNhap was never set (default(DateTime) is 0001-01-01), which
                    // is below the lowest value SQL Server datetime accepts, so it is sent as NULL
                    // instead.
                    if (this.NgayNhap.Year == 1)
                        sCmd.Parameters.Add("@NgayNhap", SqlDbType.DateTime).Value = DBNull.Value;
                    else
                        sCmd.Parameters.Add("@NgayNhap", SqlDbType.DateTime).Value = this.NgayNhap;
                    sCmd.Parameters.Add("@GhiChu", SqlDbType.NVarChar).Value = this.GhiChu;
                    sCmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;
                    sCnn.Open();
                    sCmd.ExecuteNonQuery();
                    return 1;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            /// <summary>
            /// Rewrites MaNhapHang, NgayNhap and GhiChu of the row whose key equals
            /// ID_NhapHang_find, using the same Year-1-to-NULL rule as doInsert.
            /// </summary>
            public int doUpdate()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand(st_NhapHang_Update, sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    sCnn.Open();
                    sCmd.Parameters.Add("@ID_NhapHang_find", SqlDbType.Int).Value = this.ID_NhapHang_find;
                    sCmd.Parameters.Add("@MaNhapHang", SqlDbType.NVarChar).Value = this.MaNhapHang;
                    if (this.NgayNhap.Year == 1)
                        sCmd.Parameters.Add("@NgayNhap", SqlDbType.DateTime).Value = DBNull.Value;
                    else
                        sCmd.Parameters.Add("@NgayNhap", SqlDbType.DateTime).Value = this.NgayNhap;
                    sCmd.Parameters.Add("@GhiChu", SqlDbType.NVarChar).Value = this.GhiChu;
                    sCmd.ExecuteNonQuery();
                    return 1;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            /// <summary>
            /// Changes a row's key from the old value to the new one with a plain UPDATE. The
            /// string arguments are bound to Int parameters, so text that is not an integer makes
            /// execution fail. It returns 1 even when no row had the old key.
            /// </summary>
            public static int doUpdate_KEY(string Key_ID_NhapHang_Old, string Key_ID_NhapHang_New)
            {
                SqlConnection sCnn = new AccessDB().Conn;
                string sSQL = "Update tbNhapHang Set ID_NhapHang=@ID_NhapHang_New Where ID_NhapHang=@ID_NhapHang_old";
                SqlCommand sCmd = new SqlCommand(sSQL, sCnn);
                sCmd.CommandType = CommandType.Text;
                try
                {
                    sCmd.Parameters.Add("@ID_NhapHang_New", SqlDbType.Int).Value = Key_ID_NhapHang_New;
                    sCmd.Parameters.Add("@ID_NhapHang_old", SqlDbType.Int).Value = Key_ID_NhapHang_Old;
                    sCnn.Open();
                    sCmd.ExecuteNonQuery();
                    return 1;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    throw ex;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }

            public int doUpdateHidden()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand(st_NhapHang_Update_Hidden, sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    sCmd.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = this.ID_NhapHang_find;
                    sCmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;
                    sCnn.Open();
                    sCmd.ExecuteNonQuery();
                    return 1;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    return -1;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
            /// <summary>
            /// Deletes the row whose key equals ID_NhapHang_find through st_NhapHang_Delete; it
            /// returns 1 on success and -1 after logging a SqlException, without throwing.
            /// </summary>
            public int doDelete()
            {
                SqlConnection sCnn = new AccessDB().Conn;
                SqlCommand sCmd = new SqlCommand(st_NhapHang_Delete, sCnn);
                sCmd.CommandType = CommandType.StoredProcedure;
                try
                {
                    sCmd.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = this.ID_NhapHang_find;
                    sCnn.Open();
                    sCmd.ExecuteNonQuery();
                    return 1;
                }
                catch (SqlException ex)
                {
                    new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                    return -1;
                }
                finally { if (sCmd != null) sCmd.Dispose(); if (sCnn != null) sCnn.Close(); }
            }
        #endregion
    }
}
