/*
 * Reads and writes rows of the tbHangHoa table, mostly through stored procedures. Nearly every
 * method opens its own connection from AccessDB and closes it in a finally block, so no connection
 * is shared between calls. Instance methods take their values from the object's properties:
 * MaHangHoa_find picks the existing row to change, and MaHangHoa carries the key value to write.
 * Static methods return DataTables, counts or single values. getDataTable_SQL_pro passes a
 * finished SQL string to st_processSQL, and the Max, Where, Time and sorting helpers build their
 * queries on top of it. SqlExceptions are usually logged through Log_DB and rethrown, but some
 * methods return null, "" or -1 instead.
 */
using System;

using System.Data;
using System.Data.SqlClient;


namespace Library.Business
{
        public class Cls_HangHoa
        {
            /// <summary>
            /// Procedure names used by the main insert, update, delete and select methods; the
            /// other procedures are named inline where they are called.
            /// </summary>
            protected const string st_HangHoa_Insert = "st_HangHoa_Insert";
            protected const string st_HangHoa_Update = "st_HangHoa_Update";
            protected const string st_HangHoa_Update_Hidden = "st_HangHoa_Update_Hidden";
            protected const string st_HangHoa_Delete = "st_HangHoa_Delete";
            protected const string st_HangHoa_SelectAll = "st_HangHoa_SelectAll";
            protected const string st_HangHoa_SelectAll_Key = "st_HangHoa_SelectAll_Key";
            protected const string st_HangHoa_SelectByID = "st_HangHoa_SelectByID";
            protected const string st_HangHoa_SelectByID_Stand = "st_HangHoa_SelectByID_Stand";
            /// <summary>
            /// Used only as the tag passed to Log_DB.setLog. The SQL strings spell tbHangHoa
            /// themselves, so changing this constant does not change which table is queried.
            /// </summary>
            protected const string TABLE_NAME = "tbHangHoa";

        /// <summary>
        /// Column names paired with lengths. The fn_ names index DataRow columns in doSortList,
        /// GetTenHangHang and GetTenDVT, so they must match the columns the queries return.
        /// </summary>
        public const string fn_ViTriRec = "ViTriRec";
        public const int len_ViTriRec = 4;

        public const string fn_MaHangHoa = "MaHangHoa";
        public const int len_MaHangHoa = 20;
        
        public const string fn_TenHangHoa = "TenHangHoa";
        public const int len_TenHangHoa = 50;

        public const string fn_MaDVT = "MaDVT";
        public const int len_MaDVT = 10;

        public const string fn_LoaiHang = "LoaiHang";
        public const int len_LoaiHang = 4;

        public const string fn_QuyDoiRaKg = "QuyDoiRaKg";
        public const int len_QuyDoiRaKg = 8;

        public const string fn_MoTaHangHoa = "MoTaHangHoa";
        public const int len_MoTaHangHoa = 100;

        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;

        protected string sSQL;

        private int _viTriRec;
        /// <summary>
        /// Key of the existing row that doUpdate, doUpdateHidden, doUpdateList and doDelete act on.
        /// It is kept apart from _maHangHoa so that doUpdate can write a new key while still
        /// finding the row by its old one.
        /// </summary>
        private string _maHangHoa_find;
        private string _maHangHoa;
        private string _tenHangHoa;
        private string _maDVT;
        private int _loaiHang;
        private double _quyDoiRaKg;
        private string _moTaHangHoa;
        private bool _hidden;

        public int ViTriRec
        {
            get
            {
                return _viTriRec;
            }
            set
            {
                _viTriRec = value;
            }
        }

        public string MaHangHoa_find
        {
            get
            {
                return _maHangHoa_find;
            }
            set
            {
                _maHangHoa_find = value;
            }
        }

        public string MaHangHoa
        {
            get
            {
                return _maHangHoa;
            }
            set
            {
                _maHangHoa = value;
            }
        }
        
        public string TenHangHoa
        {
            get
            {
                return _tenHangHoa;
            }
            set
            {
                _tenHangHoa = value;
            }
        }

        public string MaDVT
        {
            get
            {
                return _maDVT;
            }
            set
            {
                _maDVT = value;
            }
        }

        public int LoaiHang
        {
            get
            {
                return _loaiHang;
            }
            set
            {
                _loaiHang = value;
            }
        }

        public double QuyDoiRaKg
		{
            get
            {
                return _quyDoiRaKg;
            }
            set
            {
                _quyDoiRaKg = value;
            }
        }

        public string MoTaHangHoa
        {
            get
            {
                return _moTaHangHoa;
            }
            set
            {
                _moTaHangHoa = value;
            }
        }

        public bool Hidden
        {
            get
            {
                return _hidden;
            }
            set
            {
                _hidden = value;
            }
        }


        /// <summary>
        /// Leaves every field at its default, including a null MaHangHoa_find, so callers set
        /// properties before calling the instance methods.
        /// </summary>
        public Cls_HangHoa()
        {
        }

        /// <summary>
        /// Sets every field except MaHangHoa_find, so an object built here still needs
        /// MaHangHoa_find set before it can update or delete a row.
        /// </summary>
        public Cls_HangHoa(int vitrirec, string mahanghoa, string tenhanghoa, string madvt, int loaihang, double quydoirakg, string motahanghoa, bool hidden)
        {
            _viTriRec=vitrirec;
            _maHangHoa=mahanghoa;
            _tenHangHoa=tenhanghoa;
            _maDVT=madvt;
            _loaiHang=loaihang;
            _quyDoiRaKg=quydoirakg;
            _moTaHangHoa=motahanghoa;
            _hidden=hidden;
        }

        public static int countRows(Boolean Hidden)
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_HangHoa_Count", conn);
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
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }


        /// <summary>
        /// Checks the key held in MaHangHoa, not MaHangHoa_find. It returns true only when the
        /// procedure's count is exactly 1, so a count of 0 or of 2 or more both give false.
        /// </summary>
        public Boolean Exits_Key()
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_HangHoa_Count_Key", conn);
            cmd.CommandType = CommandType.StoredProcedure;


            try
            {
                cmd.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;

                conn.Open();
                if ((int)cmd.ExecuteScalar() == 1) return true;
                else return false;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Same check as the instance Exits_Key, but the key is passed in instead of read from a
        /// property.
        /// </summary>
        public static Boolean Exits_Key(string key_MaHangHoa)
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_HangHoa_Count_Key", conn);
            cmd.CommandType = CommandType.StoredProcedure;


            try
            {
                cmd.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = key_MaHangHoa;

                conn.Open();
                if ((int)cmd.ExecuteScalar() == 1) return true;
                else return false;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

         /// <summary>
         /// TOP 0 returns no rows, but the adapter still loads the column schema. The result is an
         /// empty table with tbHangHoa's columns, ready to take new rows.
         /// </summary>
         public static DataTable getDataTable_NULL()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;

            string sSQL = "Select Top 0 * From tbHangHoa";
            SqlCommand cmd = new SqlCommand(sSQL, conn);
            cmd.CommandType = CommandType.Text;

            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                conn.Open();
                da.Fill(dt);
                return dt;
            }
           
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Fills a table from st_HangHoa_SelectAll_Key; which columns come back is decided by that
        /// procedure.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;

            SqlCommand cmd = new SqlCommand(st_HangHoa_SelectAll_Key, conn);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }



        /// <summary>
        /// Returns the highest ViTriRec within one LoaiHang. int.Parse turns the argument into a
        /// number before it is joined into the SQL text, and a non-numeric string throws
        /// FormatException, which is not caught here. For example, rows with ViTriRec 1, 2 and 5 in
        /// LoaiHang 3 give 5.
        /// </summary>
        public static int getMaxSTT_LoaiHang(string LoaiHang)
        {
            try
            {
                string strSQL="SELECT Max(ViTriRec) From tbHangHoa where LoaiHang="+int.Parse(LoaiHang);
                string temp = getDataTable_SQL_pro(strSQL).Rows[0][0].ToString();
                // MAX over no matching rows yields a single DBNull cell, whose ToString is "", so
                // an empty group returns 0.
                if (temp.Trim() == "") return 0;
                else return int.Parse(temp);
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
        }

        public static int getMaxSTT_MaDVT(string MaDVT)
        {
            try
            {
                // Single quotes are doubled so a quote stays inside the literal: O'K becomes
                // 'O''K'. A null MaDVT is treated as the empty string.
                string strSQL = "SELECT Max(ViTriRec) From tbHangHoa where MaDVT='" + (MaDVT ?? "").Replace("'", "''") + "'";
                string temp = getDataTable_SQL_pro(strSQL).Rows[0][0].ToString();
                if (temp.Trim() == "") return 0;
                else return int.Parse(temp);
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// strWhere is appended right after the table name with no space or WHERE added, so the
        /// caller must supply both, for example " WHERE LoaiHang=1". getDataTable_SQL_pro has
        /// already logged a SqlException before this method turns it into null.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string sSQL = "SELECT * FROM tbHangHoa" + strWhere;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// ViTriRec is always the first sort key, and FieldSort only adds secondary keys. For
        /// strWhere "LoaiHang=2" and FieldSort "TenHangHoa" the query is "SELECT * FROM tbHangHoa
        /// WHERE LoaiHang=2 Order By ViTriRec,TenHangHoa". A null argument throws
        /// NullReferenceException on Trim, which is not caught.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere,string FieldSort)
        {
            try
            {
                if (FieldSort.Trim().Length == 0) FieldSort = " Order By ViTriRec";
                else FieldSort = " Order By ViTriRec," + FieldSort;

                if (strWhere.Trim().Length == 0) strWhere = "";
                else strWhere = " WHERE " + strWhere;

                string sSQL = "SELECT * FROM tbHangHoa" + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the whole SQL text to st_processSQL as one NVarChar parameter and fills a table
        /// from whatever it returns. Values placed into the text must already be parsed or quoted
        /// by the caller, as getMaxSTT_LoaiHang and getMaxSTT_MaDVT do.
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;

            SqlCommand cmd = new SqlCommand("st_processSQL", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            DataTable dt = new DataTable();
            try
            {
                cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;


                SqlDataAdapter da = new SqlDataAdapter(cmd);

                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                // The failing SQL text is logged along with the message, so the log shows which
                // generated query failed.
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);

                throw ex;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns every row from st_HangHoa_SelectAll with no Hidden filter.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_HangHoa_SelectAll, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();

            try
            {
                conn.Open();
                da.Fill(dt);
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
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns the rows st_HangHoa_SelectAll_Hidden selects for the given flag; the adapter is
        /// built before the try, so it is also disposed in finally.
        /// </summary>
        public static DataTable getDataTable_Hidden(Boolean Hidden)
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_HangHoa_SelectAll_Hidden", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();

            try
            {
                conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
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
        /// Looks up one item by key through st_HangHoa_SelectByID; the parameter only has to be
        /// added before Fill, so adding it after Open works. GetTenHangHang and GetTenDVT read the
        /// first row of this result.
        /// </summary>
        public static DataTable getDataTable_My(string key_MaHangHoa)
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_HangHoa_SelectByID, conn);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                conn.Open();
                cmd.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = key_MaHangHoa;

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);

                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Highest ViTriRec across all categories, unlike the per-category getMaxSTT_LoaiHang. MAX
        /// on an empty table returns DBNull, whose ToString is "", so the result is 0.
        /// </summary>
        public static int getMaxSTT()
        {
            string strSQL = "SELECT Max(ViTriRec) FROM tbHangHoa";
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(strSQL, conn);

            try
            {
                conn.Open();
                cmd.CommandType = CommandType.Text;
                string temp = cmd.ExecuteScalar().ToString();
                if (temp == "") return 0;
                return int.Parse(temp);

            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);

                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Looks up an item key from a ViTriRec value. Convert.ToString turns both null and DBNull
        /// into "", so no match returns "". A SqlException is logged and also returns "", so
        /// callers cannot tell a failure from a missing row.
        /// </summary>
        public static string getIdBySTT(int STT)
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_HangHoa_getIDbySTT", conn);
            try
            {
                conn.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = STT;
                string temp = Convert.ToString(cmd.ExecuteScalar());
                if (temp == "") return "";
                return temp;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return "";
            }

            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Items of one LoaiHang filtered by the Hidden flag; a SqlException is logged and
        /// rethrown.
        /// </summary>
        public static DataTable getDataTable_With_LoaiHang(int LoaiHang, Boolean Hidden)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;

            SqlCommand cmd = new SqlCommand("st_HangHoa_SelectByLoaiHang", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = LoaiHang;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;


            try
            {
                conn.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);

                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Same lookup without the Hidden filter. Unlike the overload above, a SqlException is
        /// logged and null is returned, so callers must check for null.
        /// </summary>
        public static DataTable getDataTable_With_LoaiHang(int LoaiHang)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;

            SqlCommand cmd = new SqlCommand("st_HangHoa_SelectByLoaiHang_All", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = LoaiHang;


            try
            {
                conn.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);

                return null;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        public static int countByLoaiHang(int LoaiHang,Boolean Hidden)
        {
            
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_HangHoa_CountByLoaiHang", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@LoaiHang", SqlDbType.NVarChar).Value = LoaiHang;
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
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Items with one unit code filtered by Hidden; failures are logged and rethrown.
        /// </summary>
        public static DataTable getDataTable_With_MaDVT(string MaDVT, Boolean Hidden)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;

            SqlCommand cmd = new SqlCommand("st_HangHoa_SelectByMaDVT", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;


            try
            {
                conn.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);

                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Same lookup without the Hidden filter; a SqlException is logged and null is returned
        /// instead of being thrown.
        /// </summary>
        public static DataTable getDataTable_With_MaDVT(string MaDVT)
        {
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;

            SqlCommand cmd = new SqlCommand("st_HangHoa_SelectByMaDVT_All", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;


            try
            {
                conn.Open();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);

                return null;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Counts items with one unit code and Hidden flag; the same unboxing rule as countRows
        /// applies to the scalar.
        /// </summary>
        public static int countByMaDVT(string MaDVT,Boolean Hidden)
        {
            
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_HangHoa_CountByMaDVT", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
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
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        


        /// <summary>
        /// Runs a statement through st_processSQL and discards any rows. It returns true whenever
        /// no exception is raised; unlike the other methods, it rethrows without logging.
        /// </summary>
        public static Boolean doSQL(string sSQL)
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_processSQL", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Sends all eight properties, including ViTriRec and Hidden, to st_HangHoa_Insert. It
        /// returns 1 on success; a SqlException is logged and rethrown, so no other value is
        /// returned. This method does not pick ViTriRec, so the caller must set it.
        /// </summary>
        public int doInsert()
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_HangHoa_Insert, conn);
            cmd.CommandType = CommandType.StoredProcedure;




            try
            {
                cmd.Parameters.Add("@ViTriRec", SqlDbType.Int).Value = ViTriRec;
                cmd.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
                cmd.Parameters.Add("@TenHangHoa", SqlDbType.NVarChar).Value = TenHangHoa;
                cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = LoaiHang;
                cmd.Parameters.Add("@QuyDoiRaKg", SqlDbType.Float).Value = QuyDoiRaKg;
                cmd.Parameters.Add("@MoTaHangHoa", SqlDbType.NVarChar).Value = MoTaHangHoa;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
             finally
            {
               if (cmd != null) cmd.Dispose();
               if (conn != null) conn.Close();
            }
            
        }

        /// <summary>
        /// Finds the row by MaHangHoa_find and writes MaHangHoa, which may differ, so the key
        /// itself can be renamed. ViTriRec and Hidden are not sent; this class changes them through
        /// doUpdateList and doUpdateHidden.
        /// </summary>
        public int doUpdate()
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_HangHoa_Update, conn);
            cmd.CommandType = CommandType.StoredProcedure;


            try
            {
                conn.Open();
                cmd.Parameters.Add("@MaHangHoa_find", SqlDbType.NVarChar).Value = MaHangHoa_find;
                cmd.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
                cmd.Parameters.Add("@TenHangHoa", SqlDbType.NVarChar).Value = TenHangHoa;
                cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = LoaiHang;
                cmd.Parameters.Add("@QuyDoiRaKg", SqlDbType.Float).Value = QuyDoiRaKg;
                cmd.Parameters.Add("@MoTaHangHoa", SqlDbType.NVarChar).Value = MoTaHangHoa;
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }

        }

        /// <summary>
        /// Parameterized text update that renames every row holding the old key. It returns 1 even
        /// when no row matched, because the count from ExecuteNonQuery is ignored.
        /// </summary>
        public static int doUpdate_KEY(string Key_MaHangHoa_Old, string Key_MaHangHoa_New)
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            string strSQL = "Update tbHangHoa Set MaHangHoa=@MaHangHoa_New Where MaHangHoa=@MaHangHoa_old";
            SqlCommand cmd = new SqlCommand(strSQL, conn);
            cmd.CommandType = CommandType.Text;

            

            try
            {
                cmd.Parameters.Add("@MaHangHoa_New", SqlDbType.NVarChar).Value = Key_MaHangHoa_New;
                cmd.Parameters.Add("@MaHangHoa_old", SqlDbType.NVarChar).Value = Key_MaHangHoa_Old;

                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        public int doUpdateHidden()
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_HangHoa_Update_Hidden, conn);
            cmd.CommandType = CommandType.StoredProcedure;


            try
            {
                cmd.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa_find;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;


                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }

        }

        /// <summary>
        /// Writes ViTriRec for the row named by MaHangHoa_find. doSortList calls it once per row
        /// and reads -1 as failure.
        /// </summary>
        public int doUpdateList()
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_HangHoa_Update_List", conn);
            cmd.CommandType = CommandType.StoredProcedure;


            try
            {
                cmd.Parameters.Add("@ViTriRec", SqlDbType.Int).Value = ViTriRec;
                cmd.Parameters.Add("@MaHangHoa_find", SqlDbType.NVarChar).Value = MaHangHoa_find;

                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }

        }

        /// <summary>
        /// Deletes the row named by MaHangHoa_find, not MaHangHoa; a SqlException is logged and
        /// returns -1.
        /// </summary>
        public int doDelete()
        {
            //Connect
            SqlConnection conn = new Library.DataAccess.AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_HangHoa_Delete, conn);
            cmd.CommandType = CommandType.StoredProcedure;


            try
            {
                cmd.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa_find;
                conn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }

        }

        /// <summary>
        /// Renumbers ViTriRec from 1 within each LoaiHang and keeps the current order, with
        /// MaHangHoa breaking ties. For example, LoaiHang 1 with ViTriRec 3 and 7, then LoaiHang 2
        /// with 2, 2 and 9, become 1, 2 and 1, 2, 3. Each row is saved by its own doUpdateList
        /// call, so a failure partway leaves earlier rows already renumbered and returns false. The
        /// load query runs outside the try, so its exception reaches the caller.
        /// </summary>
        public Boolean doSortList()
        {


            DataTable dt = getDataTable_SQL_pro("SELECT ViTriRec,MaHangHoa,LoaiHang FROM tbHangHoa Order by LoaiHang,ViTriRec,MaHangHoa");

            try
            {

                string temp1;
                string temp = "";
                int index = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    temp1=dr[fn_LoaiHang].ToString();
                    // temp starts as "" and index as 0, so the first row gets 1 whether its
                    // LoaiHang text differs from "" or, for a DBNull, equals it.
                    if (!temp1.Equals(temp)) index = 1;
                    else index++;

                    // These overwrite this object's properties, so after the loop MaHangHoa_find
                    // and ViTriRec hold the last row's values.
                    this.MaHangHoa_find = dr[fn_MaHangHoa].ToString();
                    this.ViTriRec = index;

                    if (this.doUpdateList() == -1) return false;
                    // Saved after the update so the next row is compared with this row's category,
                    // which starts a new count when the category changes.
                    temp = temp1;

                }


                return true;
            }
            catch (Exception ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return false;
            }
            finally
            {
                if (dt != null) dt.Dispose();

            }

        }

         /// <summary>
         /// A missing key leaves the table with no rows, and the bare catch turns that, and any
         /// other error, into "".
         /// </summary>
         public static string GetTenHangHang(string maHangHoa)
        { 

            try
            {
                return getDataTable_My(maHangHoa).Rows[0][fn_TenHangHoa].ToString();
            }
            catch
            {
                return "";
            }        
        }

        /// <summary>
        /// Two lookups: the unit code from this item's row, then that code's name from Cls_DVT's
        /// table under Cls_DVT.fn_TenDVT. A miss at either step returns "".
        /// </summary>
        public static string GetTenDVT(string maHangHoa)
        {
            try
            {
                String maDVT = getDataTable_My(maHangHoa).Rows[0][fn_MaDVT].ToString();
                return  Cls_DVT.getDataTable_My(maDVT).Rows[0][Cls_DVT.fn_TenDVT].ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the view v_HangHoa_TenLoaiHang through DBcommon.GetDataTable_SQL instead of
        /// getDataTable_SQL_pro, so that method's logging is not part of this path; exceptions are
        /// rethrown.
        /// </summary>
        public static DataTable GetView_HangHoa_Has_TenLoaiHangHoa()
        { 
            try
            {
                return DBcommon.GetDataTable_SQL("Select * From v_HangHoa_TenLoaiHang");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the view v_HangHoa_Combo the same way as the view above and rethrows any
        /// exception.
        /// </summary>
        public static DataTable GetView_HangHoa_Combo()
        {
            try
            {
                return DBcommon.GetDataTable_SQL("Select * From v_HangHoa_Combo");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


    }
}
