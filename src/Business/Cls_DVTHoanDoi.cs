/*
 * Reads and writes rows of tbDVTHoanDoi, where each row pairs an original unit code (MaDVT_GOC)
 * with a conversion unit code (MaDVT_HOANDOI), an integer factor (HeSo) and a Hidden flag.
 * Instance methods send the object's properties to stored procedures to insert, update, hide and
 * delete rows, with Id_find naming the target row. Static methods count rows, test for a key and
 * load DataTables. Each method opens its own connection from AccessDB and closes it in finally, so
 * no connection is shared between calls. Most SqlException paths log the message under the table
 * name and rethrow, while doUpdateHidden and doDelete return -1 instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;

namespace Library.Business
{
    public class Cls_DVTHoanDoi
    {
        /// <summary>
        /// Names of the stored procedures called for each operation, so callers never embed
        /// procedure names.
        /// </summary>
        protected const string st_DVTHoanDoi_Insert = "st_DVTHoanDoi_Insert";
        protected const string st_DVTHoanDoi_Update = "st_DVTHoanDoi_Update";
        protected const string st_DVTHoanDoi_Update_Hidden = "st_DVTHoanDoi_Update_Hidden";
        protected const string st_DVTHoanDoi_Delete = "st_DVTHoanDoi_Delete";

        protected const string st_DVTHoanDoi_SelectAll = "st_DVTHoanDoi_SelectAll";
        protected const string st_DVTHoanDoi_SelectAll_Key = "st_DVTHoanDoi_SelectAll_Key";
        protected const string st_DVTHoanDoi_SelectByID = "st_DVTHoanDoi_SelectByID";
        protected const string st_DVTHoanDoi_SelectByID_Stand = "st_DVTHoanDoi_SelectByID_Stand";

        #region Field Name

        /// <summary>
        /// Used both in the hand-built SELECT/UPDATE text and as the log category passed to
        /// Log_DB.setLog.
        /// </summary>
        protected const string TABLE_NAME = "tbDVTHoanDoi";
        /// <summary>
        /// The fn_ constants are the column names in tbDVTHoanDoi, and GetGiaTri_HoanDoi reuses
        /// them as SqlParameter names.
        /// </summary>
        public const string fn_Id = "Id";
        public const int len_Id = 4;
        public const string fn_MaDVT_GOC = "MaDVT_GOC";
        public const int len_MaDVT_GOC = 10;
        public const string fn_MaDVT_HOANDOI = "MaDVT_HOANDOI";
        public const int len_MaDVT_HOANDOI = 10;
        public const string fn_HeSo = "HeSo";
        public const int len_HeSo = 4;
        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;

        #endregion Field Name
        #region define Field

        protected string sSQL;
        /// <summary>
        /// Key of the row that doUpdate, doUpdateHidden and doDelete act on, kept apart from _id so
        /// a row can be located by its old key.
        /// </summary>
        private int _id_find;
        /// <summary>
        /// Read only by the instance Exits_Key; doInsert does not send it.
        /// </summary>
        private int _id;
        private string _maDVT_GOC;
        private string _maDVT_HOANDOI;
        private int _heSo;
        private bool _hidden;

        #endregion
        #region Propertys

        public int Id_find
        {
            get { return _id_find; }
            set { _id_find = value; }
        }
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string MaDVT_GOC
        {
            get { return _maDVT_GOC; }
            set { _maDVT_GOC = value; }
        }
        public string MaDVT_HOANDOI
        {
            get { return _maDVT_HOANDOI; }
            set { _maDVT_HOANDOI = value; }
        }
        public int HeSo
        {
            get { return _heSo; }
            set { _heSo = value; }
        }
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }

        #endregion

        #region Constructor

        public Cls_DVTHoanDoi() { }

        /// <summary>
        /// Id and Id_find are left at 0, so set Id_find before calling doUpdate, doUpdateHidden or
        /// doDelete on an object built here.
        /// </summary>
        public Cls_DVTHoanDoi(string madvt_goc, string madvt_hoandoi, int heso, bool hidden)
        {
            _maDVT_GOC = madvt_goc;
            _maDVT_HOANDOI = madvt_hoandoi;
            _heSo = heso;
            _hidden = hidden;
        }

        #endregion
        /// <summary>
        /// Counts the rows through st_DVTHoanDoi_Count with a Hidden filter, and the (int) cast
        /// requires the procedure's scalar to be an int.
        /// </summary>
        public static int countRows(bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_DVTHoanDoi_Count", conn) { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                conn.Open();
                return (int)cmd.ExecuteScalar();
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns true only when the count for Id is exactly 1, so a count of 0 or of more than 1
        /// both give false; it checks Id, not Id_find.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_DVTHoanDoi_Count_Key", conn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cmd.Parameters.Add("@Id", SqlDbType.Int).Value = Id;
                conn.Open();
                if ((int)cmd.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Same test as the instance overload but takes the key as an argument, so no object needs
        /// to be built first.
        /// </summary>
        public static bool Exits_Key( int key_Id)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_DVTHoanDoi_Count_Key", conn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cmd.Parameters.Add("@Id", SqlDbType.Int).Value = key_Id;
                conn.Open();
                if ((int)cmd.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// COALESCE turns the NULL that MAX gives on an empty table into 0. For Ids 1, 5 and 3 it
        /// returns 5, and for no rows it returns 0.
        /// </summary>
        public static int getMaxIdAuto()
        {
            SqlConnection conn = new AccessDB().Conn;
            string sql = "SELECT COALESCE(MAX(Id),0) FROM " + TABLE_NAME;
            SqlCommand cmd = new SqlCommand(sql, conn) { CommandType = CommandType.Text };
            try
            {
                conn.Open();
                return (int)cmd.ExecuteScalar();
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// TOP 0 returns no rows but still fills the column schema, giving an empty table with the
        /// real column names and types to add new rows to.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("Select Top 0 * From tbDVTHoanDoi", conn) { CommandType = CommandType.Text };
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Loads whatever st_DVTHoanDoi_SelectAll_Key returns, with no parameters.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_DVTHoanDoi_SelectAll_Key, conn) { CommandType = CommandType.StoredProcedure };
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// strWhere is appended straight after the table name, so it must begin with a space and
        /// carry its own WHERE keyword, for example " WHERE Id &gt; 3".
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string sSQL = "SELECT *"
                            + " FROM " + TABLE_NAME
                            + strWhere;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException) { return null; }
        }

        /// <summary>
        /// Adds the WHERE and ORDER BY keywords itself and drops either clause when its argument is
        /// blank. For example, ("HeSo &gt; 1", "Id") gives "SELECT * FROM tbDVTHoanDoi WHERE HeSo
        /// &gt; 1 Order By Id", and ("", "") gives a plain SELECT *.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // Trim on a null argument throws NullReferenceException, which the SqlException
                // catch below does not intercept.
                if (FieldSort.Trim().Length == 0) FieldSort = "";
                else FieldSort = " Order By " + FieldSort;

                if (strWhere.Trim().Length == 0) strWhere = ""; else strWhere = " WHERE " + strWhere;

                string sSQL = "SELECT *"
                            + " FROM " + TABLE_NAME
                            + strWhere
                            + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException) { return null; }
        }

        /// <summary>
        /// Sends any SQL text to the st_processSQL stored procedure as one NVarChar parameter and
        /// fills a table from its result. getDataTable_Time and getDataTable_Where depend on this
        /// method.
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_processSQL", conn) { CommandType = CommandType.StoredProcedure };
            DataTable dt = new DataTable();
            try
            {
                cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                // The full statement is logged together with the error so the failing query can be
                // seen in the log.
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + e.Message);
                throw e;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Loads every row returned by st_DVTHoanDoi_SelectAll.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_DVTHoanDoi_SelectAll, conn) { CommandType = CommandType.StoredProcedure };
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns only the rows whose Hidden matches the argument, as filtered by
        /// st_DVTHoanDoi_SelectAll_Hidden.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_DVTHoanDoi_SelectAll_Hidden", conn) { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add("@Hidden",SqlDbType.Bit).Value=Hidden ;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (da != null) da.Dispose();
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns the rows that st_DVTHoanDoi_SelectByID gives for key_Id, or an empty table when
        /// none match.
        /// </summary>
        public static DataTable getDataTable_My(int key_Id)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_DVTHoanDoi_SelectByID, conn) { CommandType = CommandType.StoredProcedure };
            try
            {
                conn.Open();

                // Parameters may be added after Open because they are only read when Fill runs the
                // command.
                cmd.Parameters.Add("@Id", SqlDbType.Int).Value = key_Id;
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);

                return dt;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Runs any SQL text through st_processSQL without reading a result, and returns true only
        /// when it completes.
        /// </summary>
        public static bool doSQL(string sSQL)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_processSQL", conn) { CommandType = CommandType.StoredProcedure };
            cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException e)
            {
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Id is not sent, so the row is written using only the two unit codes, the factor and the
        /// Hidden flag.
        /// </summary>
        public int doInsert()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_DVTHoanDoi_Insert, conn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cmd.Parameters.Add("@MaDVT_GOC", SqlDbType.NVarChar).Value = MaDVT_GOC;
                cmd.Parameters.Add("@MaDVT_HOANDOI", SqlDbType.NVarChar).Value = MaDVT_HOANDOI;
                cmd.Parameters.Add("@HeSo", SqlDbType.Int).Value = HeSo;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                conn.Open();
                cmd.ExecuteNonQuery();
                // The 1 means success only in the sense that no exception was raised; the affected
                // row count is not checked.
                return 1;  // thanh cong;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        #region Update
        /// <summary>
        /// Finds the row by Id_find and overwrites the unit codes and the factor. Hidden is not
        /// sent, so changing it needs doUpdateHidden.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_DVTHoanDoi_Update, conn) { CommandType = CommandType.StoredProcedure };

            try
            {
                conn.Open();

                cmd.Parameters.Add("@Id_find", SqlDbType.Int).Value = Id_find;

                cmd.Parameters.Add("@MaDVT_GOC", SqlDbType.NVarChar).Value = MaDVT_GOC;
                cmd.Parameters.Add("@MaDVT_HOANDOI", SqlDbType.NVarChar).Value = MaDVT_HOANDOI;
                cmd.Parameters.Add("@HeSo", SqlDbType.Int).Value = HeSo;

                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Changes a row's key from Key_Id_Old to Key_Id_New with parameterized text. Both strings
        /// are bound to Int parameters, so they must hold whole numbers.
        /// </summary>
        public static int doUpdate_KEY(string Key_Id_Old, string Key_Id_New)
        {
            SqlConnection conn = new AccessDB().Conn;
            string sql = "Update " + TABLE_NAME + " Set Id=@Id_New Where Id=@Id_old";
            SqlCommand cmd = new SqlCommand(sql, conn) { CommandType = CommandType.Text };
            try
            {
                cmd.Parameters.Add("@Id_New", SqlDbType.Int).Value = Key_Id_New;

                cmd.Parameters.Add("@Id_old", SqlDbType.Int).Value = Key_Id_Old;

                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        public int doUpdateHidden()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_DVTHoanDoi_Update_Hidden, conn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cmd.Parameters.Add("@Id", SqlDbType.Int).Value = Id_find;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                // Failures are logged and reported as -1 instead of an exception, so callers must
                // check for -1 rather than catch.
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Deletes the row chosen by Id_find and, as with doUpdateHidden, returns 1 on success and
        /// -1 after a logged SqlException.
        /// </summary>
        public int doDelete()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_DVTHoanDoi_Delete, conn) { CommandType = CommandType.StoredProcedure };
            try
            {
                cmd.Parameters.Add("@Id", SqlDbType.Int).Value = Id_find;

                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        #endregion
        /// <summary>
        /// Multiplies soLuong by the HeSo stored for the unit pair. Equal codes return soLuong
        /// unchanged without any database call. For example, quantity 3 with a stored HeSo of 12
        /// returns 36.
        /// </summary>
        public static double GetGiaTri_HoanDoi(double soLuong,string maDVT_Chuan,string maDVT_QuyDoi)
        {
            try
            {
                if ( maDVT_Chuan  == maDVT_QuyDoi) return soLuong ;
                string sSql = "Select HeSo From tbDVTHoanDoi Where MaDVT_Goc=@MaDVT_Goc AND MaDVT_HoanDoi=@MaDVT_HoanDoi"    ;
                // The lookup is directional: maDVT_QuyDoi is matched against MaDVT_GOC and
                // maDVT_Chuan against MaDVT_HOANDOI, so only a row stored in that direction is
                // found.
                SqlParameter p_1   = new SqlParameter(Cls_DVTHoanDoi.fn_MaDVT_GOC, maDVT_QuyDoi)        ;
                SqlParameter p_2   = new SqlParameter(Cls_DVTHoanDoi.fn_MaDVT_HOANDOI , maDVT_Chuan)      ;
                string heSo = DBcommon.GetValue_SQL(sSql, new[]{p_1,p_2}) ;
                // When DBcommon.GetValue_SQL yields string.Empty for the pair, the method stops
                // with an exception instead of returning a quantity.
                if (heSo == string.Empty ) throw new System.Exception("Dữ liệu hệ số quy đổi trong ĐVT không đúng");
                return Convert.ToDouble(heSo) * soLuong;                
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns every conversion row whose original unit code equals maDVT, as a table built by
        /// DBcommon.GetDataTable_SQL.
        /// </summary>
        public static DataTable GetDVTHoanDoi_DVTGoc(string maDVT)
        {
            try
            {
                string sSql = "Select * From tbDVTHoanDoi Where MaDVT_Goc=@MaDVT_Goc"      ;
                SqlParameter p1 = new SqlParameter("MaDVT_Goc" , maDVT);
                return DBcommon.GetDataTable_SQL(sSql, new[] { p1 });
            }
            catch (System.Exception e)
            {
                throw e;                
            }
        }

        /// <summary>
        /// Reads the single COUNT(*) cell from the first row of the result table.
        /// </summary>
        public static int CountDVTHoanDoi_DVTGoc(string maDVT)
        {
            try
            {
                string sSql = "Select Count(*) From tbDVTHoanDoi Where MaDVT_Goc=@MaDVT_Goc";
                SqlParameter p1 = new SqlParameter("MaDVT_Goc", maDVT);
                // Convert.ToInt16 throws OverflowException for counts above 32767; the short then
                // widens to the int return type.
                return Convert.ToInt16(DBcommon.GetDataTable_SQL(sSql, new[] { p1 }).Rows[0][0]);
            }
            catch (System.Exception e)
            {
                throw e;                
            }
        }
    }
}
