/*
 * Reads and writes rows of the tbHangHoa_DauKy table through one class that doubles as a row
 * holder (ID, MaHangHoa, Nam, TonDauKy, Hidden) and a set of data-access methods. Static methods
 * query or count rows and build a DataTable, while instance methods (insert, update, hide, delete)
 * send the current property values as stored procedure parameters, so callers set the properties
 * first. Every method takes a new connection from AccessDB, opens it, runs one command and closes
 * it in a finally block, so no connection state is shared between calls. Most SqlExceptions are
 * logged through Log_DB under TABLE_NAME and rethrown, but several methods return null or -1
 * instead, so the failure contract differs per method.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Library.DataAccess;
using MyLog;

namespace Library.Business
{
    /// <summary>
    /// Each instance carries one row's values plus ID_find. Writes that target an existing row
    /// locate it by ID_find, while Exits_Key checks ID, so the two keys must be set to match the
    /// call being made.
    /// </summary>
    public class Cls_HangHoa_DauKy
    {
        protected string sSQL;
        /// <summary>
        /// Names of the stored procedures these methods call; count, hidden-filter and lookup
        /// procedures are written as literals inside their methods instead.
        /// </summary>
        protected const string st_HangHoa_DauKy_Insert = "st_HangHoa_DauKy_Insert";
        protected const string st_HangHoa_DauKy_Update = "st_HangHoa_DauKy_Update";
        protected const string st_HangHoa_DauKy_Update_Hidden = "st_HangHoa_DauKy_Update_Hidden";
        protected const string st_HangHoa_DauKy_Delete = "st_HangHoa_DauKy_Delete";
        protected const string st_HangHoa_DauKy_SelectAll = "st_HangHoa_DauKy_SelectAll";
        protected const string st_HangHoa_DauKy_SelectAll_Key = "st_HangHoa_DauKy_SelectAll_Key";
        protected const string st_HangHoa_DauKy_SelectByID = "st_HangHoa_DauKy_SelectByID";
        protected const string st_HangHoa_DauKy_SelectByID_Stand = "st_HangHoa_DauKy_SelectByID_Stand";

        /// <summary>
        /// Used only as the tag for Log_DB entries; the SQL texts below spell the table name out
        /// themselves.
        /// </summary>
        protected const string TABLE_NAME = "tbHangHoa_DauKy";

        /// <summary>
        /// Key of the row that doUpdate, doUpdateHidden and doDelete act on. It is separate from
        /// ID, so doUpdate can find a row by this value while sending new column values.
        /// </summary>
        private int _iD_find;

        public int ID_find
        {
            get { return _iD_find; }
            set { _iD_find = value; }
        }

        /// <summary>
        /// The fn_ constants hold column names and the len_ constants hold sizes; fn_MaHangHoa and
        /// len_MaHangHoa name and size the SqlParameter in Count_MaHang_And_Nam and GetSoDuDauKy.
        /// </summary>
        public const string fn_ID = "ID";
        private int _iD;
        public const int len_ID = 4;

        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public const string fn_MaHangHoa = "MaHangHoa";
        private string _maHangHoa;
        public const int len_MaHangHoa = 20;

        public string MaHangHoa
        {
            get { return _maHangHoa; }
            set { _maHangHoa = value; }
        }
        public const string fn_Nam = "Nam";
        private int _nam;
        public const int len_Nam = 4;

        public int Nam
        {
            get { return _nam; }
            set { _nam = value; }
        }
        public const string fn_TonDauKy = "TonDauKy";
        /// <summary>
        /// Sent as SqlDbType.Float by doInsert and doUpdate.
        /// </summary>
        private double _tonDauKy;
        public const int len_TonDauKy =8;

        public double TonDauKy
        {
            get { return _tonDauKy; }
            set { _tonDauKy = value; }
        }
        public const string fn_Hidden = "Hidden";
        private bool _hidden;
        public const int len_Hidden = 1;

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
        public Cls_HangHoa_DauKy()
        {
        }

        /// <summary>
        /// Leaves ID and ID_find at 0, so set them before calling Exits_Key, doUpdate,
        /// doUpdateHidden or doDelete.
        /// </summary>
        public Cls_HangHoa_DauKy(string mahanghoa, int nam, double tondauky, bool hidden)
        {
            _maHangHoa = mahanghoa;
            _nam = nam;
            _tonDauKy = tondauky;
            _hidden = hidden;
        }

        /// <summary>
        /// Counts rows via st_HangHoa_DauKy_Count filtered by the Hidden bit. The (int) unboxing
        /// cast needs the scalar to be a boxed int; null or another numeric type raises
        /// InvalidCastException, which is not caught, since only SqlException is handled.
        /// </summary>
        public static int countRows(bool Hidden)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_HangHoa_DauKy_Count", cn) { CommandType = CommandType.StoredProcedure };
            cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                cn.Open();
                return (int)cm.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike; a return value is already computed when this
                // block disposes the command and closes the connection.
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Checks the current ID, not ID_find. True only when the count procedure returns exactly
        /// 1, so zero rows and two or more rows both give false.
        /// </summary>
        public bool Exits_Key()
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_HangHoa_DauKy_Count_Key", cn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cm.Parameters.Add("@ID", SqlDbType.Int).Value = ID;
                cn.Open();
                if ((int)cm.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Same check as the instance overload but for a key passed in, so no object needs to be
        /// built.
        /// </summary>
        public static bool Exits_Key(int key_ID)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_HangHoa_DauKy_Count_Key", cn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cm.Parameters.Add("@ID", SqlDbType.Int).Value = key_ID;
                cn.Open();
                if ((int)cm.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// COALESCE turns the NULL that MAX gives on an empty table into 0; with IDs 3 and 7 the
        /// result is 7, and with no rows it is 0.
        /// </summary>
        public static int getMaxIdAuto()
        {
            var cn = new AccessDB().Conn;
            string sSQL = "SELECT COALESCE(MAX(ID),0) FROM tbHangHoa_DauKy";
            var cm = new SqlCommand(sSQL, cn) { CommandType = CommandType.Text };
            try
            {
                cn.Open();
                return (int)cm.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// TOP 0 fills no rows, so the DataTable comes back empty but with the table's columns,
        /// usable as a schema for new rows.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("Select Top 0 * From tbHangHoa_DauKy", cn) { CommandType = CommandType.Text };
            try
            {
                var da = new SqlDataAdapter(cm);
                var dt = new DataTable();
                cn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Rows as returned by st_HangHoa_DauKy_SelectAll_Key; its column set is decided by that
        /// procedure.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand(st_HangHoa_DauKy_SelectAll_Key, cn) { CommandType = CommandType.StoredProcedure };
            try
            {
                var da = new SqlDataAdapter(cm);
                var dt = new DataTable();
                cn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// strWhere is appended with no space and no WHERE keyword, so the caller supplies both,
        /// e.g. " WHERE Hidden=0" gives "SELECT * FROM tbHangHoa_DauKy WHERE Hidden=0".
        /// getDataTable_SQL_pro logs the failure and rethrows, so on a SqlException a log entry
        /// exists and this method returns null.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string sSQL = "SELECT * FROM tbHangHoa_DauKy" + strWhere;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds the keywords itself: strWhere "Hidden=0" and FieldSort "Nam" build "SELECT * FROM
        /// tbHangHoa_DauKy WHERE Hidden=0 Order By Nam". Blank or whitespace-only parts are
        /// dropped, non-blank parts are used untrimmed, and a null argument throws
        /// NullReferenceException at Trim, which is not caught.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                if (FieldSort.Trim().Length == 0)
                    FieldSort = "";
                else
                    FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0)
                    strWhere = "";
                else
                    strWhere = " WHERE " + strWhere;
                string sSQL = "SELECT * FROM tbHangHoa_DauKy" + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Passes the whole SQL text to the st_processSQL procedure as one NVarChar parameter and
        /// fills a table from what it returns. The log entry includes the SQL text ahead of the
        /// error message.
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_processSQL", cn) { CommandType = CommandType.StoredProcedure };
            var dt = new DataTable();
            try
            {
                cm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                var da = new SqlDataAdapter(cm);
                cn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Every row as returned by st_HangHoa_DauKy_SelectAll.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand(st_HangHoa_DauKy_SelectAll, cn) { CommandType = CommandType.StoredProcedure };
            var da = new SqlDataAdapter(cm);
            var dt = new DataTable();
            try
            {
                cn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Rows whose selection by st_HangHoa_DauKy_SelectAll_Hidden depends on the Hidden bit
        /// passed in.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_HangHoa_DauKy_SelectAll_Hidden", cn) { CommandType = CommandType.StoredProcedure };
            cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            var da = new SqlDataAdapter(cm);
            var dt = new DataTable();
            try
            {
                cn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (da != null) da.Dispose();
                if (dt != null) dt.Dispose();
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Adding the parameter after Open is harmless because the command runs only at Fill. Since
        /// the connection is already open, Fill leaves it open and the finally block closes it.
        /// </summary>
        public static DataTable getDataTable_My(int key_ID)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand(st_HangHoa_DauKy_SelectByID, cn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cn.Open();
                cm.Parameters.Add("@ID", SqlDbType.Int).Value = key_ID;
                var da = new SqlDataAdapter(cm);
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Rows for one MaHangHoa, narrowed by the Hidden bit inside the procedure.
        /// </summary>
        public static DataTable getDataTable_With_MaHangHoa(string MaHangHoa, bool Hidden)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_HangHoa_DauKy_SelectByMaHangHoa", cn) { CommandType = CommandType.StoredProcedure };
            cm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
            cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                cn.Open();
                var da = new SqlDataAdapter(cm);
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Same lookup through the _All procedure with no Hidden filter. Unlike the overload above,
        /// a SqlException is logged and null is returned, so callers must check for null.
        /// </summary>
        public static DataTable getDataTable_With_MaHangHoa(string MaHangHoa)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_HangHoa_DauKy_SelectByMaHangHoa_All", cn) { CommandType = CommandType.StoredProcedure };
            cm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
            try
            {
                cn.Open();
                var da = new SqlDataAdapter(cm);
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return null;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Count for one MaHangHoa and Hidden value; the same (int) cast rule as countRows applies
        /// to the scalar.
        /// </summary>
        public static int countByMaHangHoa(string MaHangHoa, bool Hidden)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_HangHoa_DauKy_CountByMaHangHoa", cn) { CommandType = CommandType.StoredProcedure };
            cm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
            cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                cn.Open();
                return (int)cm.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Runs arbitrary SQL text through st_processSQL without reading results. Success returns
        /// true and a SqlException is rethrown without logging, so this never returns false.
        /// </summary>
        public static bool doSQL(string sSQL)
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand("st_processSQL", cn) { CommandType = CommandType.StoredProcedure };
            cm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                cn.Open();
                cm.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Sends MaHangHoa, Nam, TonDauKy and Hidden but neither ID nor ID_find. Returns 1 whenever
        /// the command runs without error, whatever the number of rows affected.
        /// </summary>
        public int doInsert()
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand(st_HangHoa_DauKy_Insert, cn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
                cm.Parameters.Add("@Nam", SqlDbType.Int).Value = Nam;
                cm.Parameters.Add("@TonDauKy", SqlDbType.Float).Value = TonDauKy;
                cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                cn.Open();
                cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Targets the row by ID_find and sends the three data columns; Hidden is not sent and
        /// changes only through doUpdateHidden. Returns 1 even when no row matched ID_find.
        /// </summary>
        public int doUpdate()
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand(st_HangHoa_DauKy_Update, cn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cn.Open();
                cm.Parameters.Add("@ID_find", SqlDbType.Int).Value = ID_find;
                cm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
                cm.Parameters.Add("@Nam", SqlDbType.Int).Value = Nam;
                cm.Parameters.Add("@TonDauKy", SqlDbType.Float).Value = TonDauKy;
                cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Rewrites a row's ID value directly with text SQL. The string keys go into Int parameters
        /// and are converted when the command runs, so both must hold integers; a non-numeric
        /// string fails with a conversion exception rather than a SqlException and is not logged.
        /// </summary>
        public static int doUpdate_KEY(string Key_ID_Old, string Key_ID_New)
        {
            var cn = new AccessDB().Conn;
            string sSQL = "Update tbHangHoa_DauKy Set ID=@ID_New Where ID=@ID_old";
            var cm = new SqlCommand(sSQL, cn) { CommandType = CommandType.Text };
            try
            {
                cm.Parameters.Add("@ID_New", SqlDbType.Int).Value = Key_ID_New;
                cm.Parameters.Add("@ID_old", SqlDbType.Int).Value = Key_ID_Old;
                cn.Open();
                cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }

        public int doUpdateHidden()
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand(st_HangHoa_DauKy_Update_Hidden, cn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cm.Parameters.Add("@ID", SqlDbType.Int).Value = ID_find;
                cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                cn.Open();
                cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Deletes the row keyed by ID_find; same 1 / -1 result rule as doUpdateHidden.
        /// </summary>
        public int doDelete()
        {
            var cn = new AccessDB().Conn;
            var cm = new SqlCommand(st_HangHoa_DauKy_Delete, cn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cm.Parameters.Add("@ID", SqlDbType.Int).Value = ID_find;
                cn.Open();
                cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (cm != null) cm.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Reads the v_HangHoa_DauKy_Has_TenHangHoa_And_TenDVT view for one year. nam is an int, so
        /// concatenating it yields only digits, and the query is run by DBcommon.GetDataTable_SQL.
        /// </summary>
        public static DataTable GetData_Has_TenHangHoa_And_TenDVT(int nam)
        {
            try
            {
                string sSQL = "Select * From v_HangHoa_DauKy_Has_TenHangHoa_And_TenDVT WHERE Nam=" + nam;
                return DBcommon.GetDataTable_SQL(sSQL);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// MaHangHoa travels as a parameter sized len_MaHangHoa (20) while nam is concatenated as
        /// digits. Convert.ToInt16 narrows the count, so a count above 32767 raises
        /// OverflowException.
        /// </summary>
        public static int Count_MaHang_And_Nam(String maHangHoa, int nam)
        {
            try
            {
                String sSQL = "Select Count(*) From tbHangHoa_DauKy WHERE MaHangHoa=@MaHangHoa AND  Nam=" + nam;
                SqlParameter param = new SqlParameter(fn_MaHangHoa, SqlDbType.NVarChar, len_MaHangHoa);
                param.Value = maHangHoa;
                return Convert.ToInt16(DBcommon.GetValue_SQL(sSQL, new SqlParameter[] { param }));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reads TonDauKy for a MaHangHoa and year, built the same way as Count_MaHang_And_Nam.
        /// Only FormatException from the conversion is turned into 0; every other exception
        /// propagates.
        /// </summary>
        public static double GetSoDuDauKy(String maHangHoa, int nam)
        {
            try
            {
                String sSQL = "Select TonDauKy From tbHangHoa_DauKy WHERE MaHangHoa=@MaHangHoa AND  Nam=" + nam;
                SqlParameter param = new SqlParameter(fn_MaHangHoa, SqlDbType.NVarChar, len_MaHangHoa);
                param.Value = maHangHoa; 
                return Convert.ToDouble(DBcommon.GetValue_SQL(sSQL, new SqlParameter[] { param }));
            }
            catch (FormatException)
            {
                return 0;
            }
        }
    }
}
