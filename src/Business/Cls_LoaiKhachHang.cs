/*
 * Wraps one row of tbLoaiKhachHang as a plain object and runs the database work for that table on
 * SQL Server. Each method builds its own SqlConnection from Library.DataAccess.AccessDB and one
 * SqlCommand, which is mostly a stored procedure and sometimes inline text. It runs that command
 * and closes the connection in finally, so no connection or command is shared between calls.
 * Instance methods read the object's properties as parameters: LoaiKhachHang carries the key value
 * to write, and LoaiKhachHang_find identifies the existing row. A SqlException is usually logged
 * to MyLog.Log_DB under TABLE_NAME and then either rethrown or turned into -1, "" or null,
 * depending on the method.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Library.Business
{
    public class Cls_LoaiKhachHang
    {
        #region Stored Procedure 
        /// <summary>
        /// Stored procedure names reached through these constants; several methods instead pass a
        /// procedure name as a literal, such as st_LoaiKhachHang_Count or st_processSQL.
        /// </summary>
        protected const string st_LoaiKhachHang_Insert = "st_LoaiKhachHang_Insert";
        protected const string st_LoaiKhachHang_Update = "st_LoaiKhachHang_Update";
        protected const string st_LoaiKhachHang_Update_Hidden = "st_LoaiKhachHang_Update_Hidden";
        protected const string st_LoaiKhachHang_Delete = "st_LoaiKhachHang_Delete";
        protected const string st_LoaiKhachHang_SelectAll = "st_LoaiKhachHang_SelectAll";
        protected const string st_LoaiKhachHang_SelectAll_Key = "st_LoaiKhachHang_SelectAll_Key";
        protected const string st_LoaiKhachHang_SelectByID = "st_LoaiKhachHang_SelectByID";
        protected const string st_LoaiKhachHang_SelectByID_Stand = "st_LoaiKhachHang_SelectByID_Stand";
        #endregion

        #region Constant
        /// <summary>
        /// Used only as the tag passed to Log_DB.setLog; the inline SQL strings repeat the literal
        /// table name instead of reading this constant.
        /// </summary>
        protected const string TABLE_NAME = "tbLoaiKhachHang";

        /// <summary>
        /// The fn_ constants name columns and the len_ constants give sizes for callers; no method
        /// in this class checks a property against a len_ value.
        /// </summary>
        public const string fn_STT = "STT";
        public const int len_STT = 4;

        public const string fn_LoaiKhachHang = "LoaiKhachHang";
        public const int len_LoaiKhachHang = 4;

        public const string fn_MoTaLoaiKhachHang = "MoTaLoaiKhachHang";
        public const int len_MoTaLoaiKhachHang = 100;

        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;
        #endregion

        #region Contructure
        protected string sSQL;
        private int _sTT;
        /// <summary>
        /// Kept apart from _loaiKhachHang so a row can be located by one value while another is
        /// written: doUpdate sends both, while doUpdateHidden, doUpdateList and doDelete send only
        /// this one as the row key.
        /// </summary>
        private int _loaiKhachHang_find;
        private int _loaiKhachHang;
        private string _moTaLoaiKhachHang;
        private bool _hidden;
        public int STT
        {
            get { return this._sTT; }
            set { this._sTT = value; }
        }
        public int LoaiKhachHang_find
        {
            get { return this._loaiKhachHang_find; }
            set { this._loaiKhachHang_find = value; }
        }
        public int LoaiKhachHang
        {
            get { return this._loaiKhachHang; }
            set { this._loaiKhachHang = value; }
        }
        public string MoTaLoaiKhachHang
        {
            get { return this._moTaLoaiKhachHang; }
            set { this._moTaLoaiKhachHang = value; }
        }
        public bool Hidden
        {
            get { return this._hidden; }
            set { this._hidden = value; }
        }

        /// <summary>
        /// Leaves the fields at their defaults: 0 for the ints, null for the description and false
        /// for Hidden.
        /// </summary>
        public Cls_LoaiKhachHang()
        {
            
        }

        /// <summary>
        /// LoaiKhachHang_find is not set here and stays 0, so it must be assigned before calling
        /// doUpdate, doUpdateHidden, doUpdateList or doDelete.
        /// </summary>
        public Cls_LoaiKhachHang(int stt, int loaikhachhang, string motaloaikhachhang, bool hidden)
        {
            this._sTT = stt;
            this._loaiKhachHang = loaikhachhang;
            this._moTaLoaiKhachHang = motaloaikhachhang;
            this._hidden = hidden;
        }
         #endregion

        #region METHOD
        /// <summary>
        /// Counts rows through st_LoaiKhachHang_Count, filtered by the Hidden bit; the (int)
        /// unboxing of the scalar needs the procedure to return a non-null int.
        /// </summary>
        public static int countRows(Boolean Hidden)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand("st_LoaiKhachHang_Count", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                conn.Open();
                return (int)cmd.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Returns true only when the count for this.LoaiKhachHang is exactly 1, so a count of 0
        /// and a count of 2 both give false.
        /// </summary>
        public Boolean Exits_Key()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_LoaiKhachHang_Count_Key", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                cmd.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = this.LoaiKhachHang;
                conn.Open();
                if ((int)cmd.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Same check as the instance overload, but for a key passed in, so a caller can test a
        /// value without building an object first.
        /// </summary>
        public static Boolean Exits_Key(Int32 key_LoaiKhachHang)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand("st_LoaiKhachHang_Count_Key", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                cmd.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = key_LoaiKhachHang;
                conn.Open();
                if ((int)cmd.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /* Ham dung lay table NULL */
        public static DataTable getDataTable_NULL()
        {
            // TOP 0 returns no rows, but the fill still creates the table's columns, giving an
            // empty DataTable with the same schema as tbLoaiKhachHang.
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("Select Top 0 * From tbLoaiKhachHang", conn); cmd.CommandType = CommandType.Text;

            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable tb = new DataTable();
                conn.Open();
                da.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Fills a table from st_LoaiKhachHang_SelectAll_Key with no parameters; a SqlException is
        /// logged and rethrown.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand(st_LoaiKhachHang_SelectAll_Key, conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable tb = new DataTable();
                conn.Open();
                da.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// strWhere is appended right after the table name with no space or keyword added, so the
        /// caller supplies both, for example " WHERE Hidden = 0". A SqlException from
        /// getDataTable_SQL_pro, which has already been logged there, becomes null here.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string sql = "SELECT * FROM tbLoaiKhachHang" + strWhere;
                return Cls_LoaiKhachHang.getDataTable_SQL_pro(sql);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// A blank argument drops its clause, and otherwise the keyword is prefixed. For example,
        /// ("Hidden = 0", "STT") builds "SELECT * FROM tbLoaiKhachHang WHERE Hidden = 0 Order By
        /// STT", and ("", "") builds the bare SELECT. A null argument throws NullReferenceException
        /// at Trim, which the SqlException handler does not catch.
        /// </summary>
        public static DataTable getDataTable_Where(String strWhere, String FieldSort)
        {
            try
            {
                String strSQL;
                if (FieldSort.Trim().Length == 0) FieldSort = ""; else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0) strWhere = ""; else strWhere = " WHERE " + strWhere;
                strSQL = "SELECT * FROM tbLoaiKhachHang" + strWhere + FieldSort;
                return Cls_LoaiKhachHang.getDataTable_SQL_pro(strSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand("st_processSQL", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            DataTable tb = new DataTable();

            try
            {
                cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                conn.Open();
                da.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (tb != null) tb.Dispose(); if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Overload with no arguments, reading every row that st_LoaiKhachHang_SelectAll returns.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand(st_LoaiKhachHang_SelectAll, conn);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable tb = new DataTable();

            try
            {
                conn.Open();
                da.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (tb != null) tb.Dispose(); if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Rows from st_LoaiKhachHang_SelectAll_Hidden for the given Hidden bit; the adapter is
        /// built before the try so that finally can also dispose it.
        /// </summary>
        public static DataTable getDataTable_Hidden(Boolean Hidden)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand("st_LoaiKhachHang_SelectAll_Hidden", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable tb = new DataTable();

            try
            {
                conn.Open();
                da.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (da != null) da.Dispose(); if (tb != null) tb.Dispose(); if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Overload that reads one key through st_LoaiKhachHang_SelectByID; the parameter is added
        /// after Open, which works because it is still in place before Fill runs the command.
        /// </summary>
        public static DataTable getDataTable_My(Int32 key_LoaiKhachHang)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(Cls_LoaiKhachHang.st_LoaiKhachHang_SelectByID, conn);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                conn.Open();
                cmd.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = key_LoaiKhachHang;
            
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable tb = new DataTable();
                da.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Returns the largest STT in the table, or 0 when there is none.
        /// </summary>
        public static int getMaxSTT()
        {
            String sql = "SELECT Max(STT) FROM tbLoaiKhachHang";

            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(sql, conn);

            try
            {
                conn.Open();
                cmd.CommandType = CommandType.Text;
                // On an empty table, MAX gives DBNull, whose ToString() is "", so the check below
                // maps it to 0; otherwise the text is parsed back, for example a maximum of 7
                // gives "7" and then 7.
                String maxSTT = cmd.ExecuteScalar().ToString();

                if (maxSTT == "") return 0;
                return int.Parse(maxSTT);
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Looks up a key by its STT through st_LoaiKhachHang_getIDbySTT and returns it as a
        /// string.
        /// </summary>
        public static string getIdBySTT(int STT)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_LoaiKhachHang_getIDbySTT", conn);
            try
            {
                conn.Open();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = STT;
                // Convert.ToString turns a null or DBNull scalar into "", so "no row for this STT"
                // and a logged SqlException both reach the caller as "" and cannot be told apart.
                string id = Convert.ToString(cmd.ExecuteScalar());

                if (id == "") return "";
                return id;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return "";
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /* Thuc hien Lenh SQL */
        public static Boolean doSQL(string sSQL)
        {
            // Runs the statement through st_processSQL with ExecuteNonQuery and returns true when
            // no exception occurs; this method rethrows a SqlException without writing it to
            // Log_DB.
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand("st_processSQL", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex) { throw ex; }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Sends STT, LoaiKhachHang, MoTaLoaiKhachHang and Hidden, but not LoaiKhachHang_find. It
        /// returns 1 whenever ExecuteNonQuery completes, whatever the row count, and since a
        /// SqlException is rethrown after logging, 1 is the only value it returns.
        /// </summary>
        public int doInsert()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(Cls_LoaiKhachHang.st_LoaiKhachHang_Insert, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = this.STT;
                cmd.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = this.LoaiKhachHang;
                cmd.Parameters.Add("@MoTaLoaiKhachHang", SqlDbType.NVarChar).Value = this.MoTaLoaiKhachHang;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;

                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Sends the row locator LoaiKhachHang_find along with the new STT, LoaiKhachHang and
        /// description. Hidden is not sent, so visibility is changed through doUpdateHidden
        /// instead, and the method returns 1 on any completed call.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(Cls_LoaiKhachHang.st_LoaiKhachHang_Update, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                conn.Open();
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = this.STT;
                cmd.Parameters.Add("@LoaiKhachHang_find", SqlDbType.Int).Value = this.LoaiKhachHang_find;
                cmd.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = this.LoaiKhachHang;
                cmd.Parameters.Add("@MoTaLoaiKhachHang", SqlDbType.NVarChar).Value = this.MoTaLoaiKhachHang;
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Inline UPDATE that rewrites the key column from the old value to the new one. Both
        /// strings are assigned to Int-typed parameters, so each must hold an integer that can be
        /// converted when the command runs, for example "3" and "5".
        /// </summary>
        public static int doUpdate_KEY(String Key_LoaiKhachHang_Old, String Key_LoaiKhachHang_New)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;

            string sql = "Update tbLoaiKhachHang Set LoaiKhachHang=@LoaiKhachHang_New Where LoaiKhachHang=@LoaiKhachHang_old";
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.CommandType = CommandType.Text;
            try
            {
                cmd.Parameters.Add("@LoaiKhachHang_New", SqlDbType.Int).Value = Key_LoaiKhachHang_New;
                cmd.Parameters.Add("@LoaiKhachHang_old", SqlDbType.Int).Value = Key_LoaiKhachHang_Old;
                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        public int doUpdateHidden()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand(st_LoaiKhachHang_Update_Hidden, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = this.LoaiKhachHang_find;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Calls st_LoaiKhachHang_Update_List with only STT and LoaiKhachHang_find. Like
        /// doUpdateHidden, it returns 1 on success or -1 after logging a SqlException.
        /// </summary>
        public int doUpdateList()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand("st_LoaiKhachHang_Update_List", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@STT", SqlDbType.Int).Value = this.STT;
            cmd.Parameters.Add("@LoaiKhachHang_find", SqlDbType.Int).Value = this.LoaiKhachHang_find;

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        /// <summary>
        /// Deletes by LoaiKhachHang_find, so an object built with the four-argument constructor
        /// sends 0 unless that property was set. It returns 1 on success or -1 after logging a
        /// SqlException.
        /// </summary>
        public int doDelete()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd;
            cmd = new SqlCommand(Cls_LoaiKhachHang.st_LoaiKhachHang_Delete, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = this.LoaiKhachHang_find;

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally { if (cmd != null) cmd.Dispose(); if (conn != null) conn.Close(); }
        }

        #endregion
    }
}
