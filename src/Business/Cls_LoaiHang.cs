/*
 * Provides database access for the tbLoaiHang table: a row's values live in the instance
 * properties, and the instance or static methods map them onto stored procedures or SQL text. Each
 * call creates its own connection from AccessDB, opens it, runs one command and closes it in
 * finally, so no connection state is shared between calls. LoaiHang holds the key value written by
 * inserts, while LoaiHang_find holds the key used to locate the existing row for update, hide,
 * list-update and delete. Most methods log a SqlException through Log_DB under TABLE_NAME and
 * rethrow it, but some return a sentinel value instead.
 */
using System;
using System.Data.SqlClient;
using Library.DataAccess;
using System.Data;


namespace Library.Business
{
    /// <summary>
    /// Works as a plain data holder plus data-access methods; create an instance, set its
    /// properties, then call one of the do methods, or call the static query methods directly.
    /// </summary>
    public class Cls_LoaiHang
    {

        /// <summary>
        /// Stored procedure names used by the methods below; other procedures, such as
        /// st_LoaiHang_Count and st_processSQL, are named inline at their call sites.
        /// </summary>
        protected const string st_LoaiHang_Insert = "st_LoaiHang_Insert";
        protected const string st_LoaiHang_Update = "st_LoaiHang_Update";
        protected const string st_LoaiHang_Update_Hidden = "st_LoaiHang_Update_Hidden";
        protected const string st_LoaiHang_Delete = "st_LoaiHang_Delete";
        protected const string st_LoaiHang_SelectAll = "st_LoaiHang_SelectAll";
        protected const string st_LoaiHang_SelectAll_Key = "st_LoaiHang_SelectAll_Key";
        protected const string st_LoaiHang_SelectByID = "st_LoaiHang_SelectByID";
        protected const string st_LoaiHang_SelectByID_Stand = "st_LoaiHang_SelectByID_Stand";
        /// <summary>
        /// Used both to build inline SQL text and as the table tag passed to every Log_DB entry.
        /// </summary>
        protected const string TABLE_NAME = "tbLoaiHang";



        #region ---------- Field Name and Field Length Define ----------

        /// <summary>
        /// Each column name is paired with a length constant; doUpdate_KEY uses fn_LoaiHang to
        /// build its SQL, while the lengths are not read by any method here.
        /// </summary>
        public const string fn_STT = "STT";
        public const int len_STT = 4;

        public const string fn_LoaiHang = "LoaiHang";
        public const int len_LoaiHang = 4;

        public const string fn_MoTaLoaiHang = "MoTaLoaiHang";
        public const int len_MoTaLoaiHang = 100;

        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;


        #endregion

        #region ---------- Biến Private Cục bộ ----------

        protected string sSQL;

        private Int32 _sTT;
        /// <summary>
        /// Lookup key of the row that doUpdate, doUpdateHidden, doUpdateList and doDelete act on;
        /// the four-argument constructor leaves it at 0, so callers must set it before those calls.
        /// </summary>
        private Int32 _loaiHang_find;
        /// <summary>
        /// Key value sent by doInsert and doUpdate and checked by the instance Exits_Key, distinct
        /// from _loaiHang_find so an update can change the key of the located row.
        /// </summary>
        private Int32 _loaiHang;
        private String _moTaLoaiHang;
        private Boolean _hidden;

        #endregion

        #region ---------- Phương thức Public giá trị, Set/ Get giá trị ----------

        public int STT
        {
            set { this._sTT = value; }
            get { return this._sTT; }
        }

        public int LoaiHang_find
        {
            set { this._loaiHang_find = value; }
            get { return this._loaiHang_find; }
        }

        public int LoaiHang
        {
            set { this._loaiHang = value; }
            get { return this._loaiHang; }
        }

        public string MoTaLoaiHang
        {
            set { this._moTaLoaiHang = value; }
            get { return this._moTaLoaiHang; }
        }

        public bool Hidden
        {
            set { this._hidden = value; }
            get { return this._hidden; }
        }

        #endregion

        #region ---------- Contructor Of Class tbLoaiHang ----------

        public Cls_LoaiHang() { /*contructor null*/}

        /// <summary>
        /// Fills every property except LoaiHang_find.
        /// </summary>
        public Cls_LoaiHang(int stt, int loaihang, string motaloaihang, bool hidden)
        {
            this._sTT = stt;
            this._loaiHang = loaihang;
            this._moTaLoaiHang = motaloaihang;
            this._hidden = hidden;
        }

        #endregion

        #region ---------- Tham số hàm Select+ Delete  tbLoaiHang ----------

        /*
		 * Phương thức đếm số lượng rows of table
		*/
        public static int countRows(bool Hidden)
        {
            // Asks st_LoaiHang_Count for the row count filtered by the Hidden bit; the scalar is
            // cast straight to int, so the procedure must return an int.
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_LoaiHang_Count", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Checks whether the current LoaiHang value exists; it returns true only when the count is
        /// exactly 1, so a count of 0 or of 2 or more gives false.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_LoaiHang_Count_Key", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = this.LoaiHang;
                cnn.Open();
                if ((int)cmd.ExecuteScalar() == 1)
                    return true;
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
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Static form of Exits_Key that takes the key as an argument instead of reading
        /// this.LoaiHang, with the same exactly-1 rule.
        /// </summary>
        public static bool Exits_Key(int key_LoaiHang)
        {
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_LoaiHang_Count_Key", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = key_LoaiHang;
                cnn.Open();
                if ((int)cmd.ExecuteScalar() == 1)
                    return true;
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
                if (cnn != null) cnn.Close();
            }
        }



        /*	
		* Phương thức trả về một null_datatable của table
		*/
        public static DataTable getDataTable_NULL()
        {
            // Top 0 returns no rows but still fills the column schema, so the result is an empty
            // DataTable shaped like tbLoaiHang.
            string strSQL = "Select Top 0 * From " + TABLE_NAME;

            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(strSQL, cnn);
            cmd.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }

        /*	
		* Phương thức trả về một datatable of table
		*/
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection cnn = new AccessDB().Conn;
            // Runs st_LoaiHang_SelectAll_Key with no parameters and returns whatever columns that
            // procedure selects.
            SqlCommand cmd = new SqlCommand(st_LoaiHang_SelectAll_Key, cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }


        /// <summary>
        /// Appends strWhere directly after the table name with no space or keyword added, so the
        /// caller must supply them; for example " WHERE STT &gt; 2" gives "SELECT * FROM tbLoaiHang
        /// WHERE STT &gt; 2".
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            // A SqlException is already logged inside getDataTable_SQL_pro, then swallowed here so
            // that the method returns null.
            try
            {
                string sqlstr = "SELECT * FROM " + TABLE_NAME + strWhere;
                return getDataTable_SQL_pro(sqlstr);
            }
            catch (SqlException)
            {
            }
            return null;
        }

        /// <summary>
        /// Builds a SELECT with optional WHERE and ORDER BY clauses; for example strWhere "Hidden =
        /// 0" and FieldSort "STT" give "SELECT * FROM tbLoaiHang WHERE Hidden = 0 Order By STT".
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {

                // A blank or whitespace-only argument drops its clause entirely; a null argument
                // throws NullReferenceException from Trim, which the SqlException handler does not
                // catch.
                if (FieldSort.Trim().Length == 0) FieldSort = ""; else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0) strWhere = ""; else strWhere = " WHERE " + strWhere;
                string sqlstr = "SELECT * FROM " + TABLE_NAME + strWhere + FieldSort;
                // A SqlException from this call is logged there, then caught below, so the method
                // returns null instead of throwing.
                return getDataTable_SQL_pro(sqlstr);
            }
            catch (SqlException)
            {
            }
            return null;
        }

        /// <summary>
        /// Sends arbitrary SQL text to the st_processSQL stored procedure as one NVarChar parameter
        /// and fills a table from whatever result set it returns; getDataTable_Time and
        /// getDataTable_Where route their queries through here.
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_processSQL", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            DataTable dt = new DataTable();

            try
            {
                cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                cnn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException e)
            {
                // Unlike the other handlers, the log entry includes the SQL text, so the failing
                // statement can be found in the log.
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + e.Message);
                throw e;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (cnn != null) cnn.Close();
            }
        }

        /*	
         * Phương thức trả về một datatable of table
        */
        public static DataTable getDataTable_My()
        {
            // Lists all rows through st_LoaiHang_SelectAll; the procedure takes no parameters and
            // applies no Hidden filter here.
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_LoaiHang_SelectAll, cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Lists the rows matching the given Hidden bit through st_LoaiHang_SelectAll_Hidden.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_LoaiHang_SelectAll_Hidden", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }

        /*	
         * Phương thức trả về một datatable of table
        */
        public static DataTable getDataTable_My(int key_LoaiHang)
        {
            // Returns the rows for one key through st_LoaiHang_SelectByID; the connection is
            // opened before the parameter is added, which is harmless because parameters are only
            // read when Fill executes the command.
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_LoaiHang_SelectByID, cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                cnn.Open();
                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = key_LoaiHang;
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
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Returns the highest STT value, or 0 for an empty table.
        /// </summary>
        public static Int32 getMaxSTT()
        {

            String sSQL = "SELECT Max(STT) FROM " + TABLE_NAME;

            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(sSQL, cnn);

            try
            {
                cnn.Open();
                cmd.CommandType = CommandType.Text;
                // MAX over no rows yields DB NULL, which comes back as DBNull whose ToString is
                // "", so the next line maps it to 0; with STT values 3 and 7 the text is "7" and 7
                // is returned.
                string ret = cmd.ExecuteScalar().ToString();
                if (ret == "") return 0;
                return Int32.Parse(ret);
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                throw e;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Looks up the LoaiHang value for a given STT through st_LoaiHang_getIDbySTT and returns
        /// it as text.
        /// </summary>
        public static string getIdBySTT(int STT)
        {
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_LoaiHang_getIDbySTT", cnn);

            try
            {
                cnn.Open();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = STT;

                // Convert.ToString turns a null or DBNull result, meaning no matching row, into
                // "".
                string ret = Convert.ToString(cmd.ExecuteScalar());
                if (ret == "") return "";
                return ret;

            }
            catch (SqlException e)
            {
                // Unlike most methods here, a SqlException is logged and turned into "" instead of
                // being rethrown, so callers cannot tell a failure from a missing row.
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                return "";
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Executes arbitrary SQL text through st_processSQL without reading any result; it returns
        /// true on success, and a SqlException is rethrown without a Log_DB entry.
        /// </summary>
        public static bool doSQL(string sSQL)
        {
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_processSQL", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }


        /*
		* Phương thức Insert
		*/
        public Int32 doInsert()
        {
            // Inserts the instance values; LoaiHang_find is not sent, since only STT, LoaiHang,
            // MoTaLoaiHang and Hidden form the new row.
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_LoaiHang_Insert, cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = this.STT;
                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = this.LoaiHang;
                cmd.Parameters.Add("@MoTaLoaiHang", SqlDbType.NVarChar).Value = this.MoTaLoaiHang;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;

                cnn.Open();
                cmd.ExecuteNonQuery();
                // Returns 1 whenever the command runs without SqlException; the affected-row count
                // from ExecuteNonQuery is ignored.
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
                if (cnn != null) cnn.Close();
            }
        }

        /*
		* Phương thức Update
		*/
        public Int32 doUpdate()
        {

            // Updates the row located by LoaiHang_find, writing STT, a possibly different LoaiHang
            // and MoTaLoaiHang; Hidden is not passed here, and doUpdateHidden is the method that
            // sends it.
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_LoaiHang_Update, cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                cnn.Open();
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = this.STT;
                cmd.Parameters.Add("@LoaiHang_find", SqlDbType.Int).Value = this.LoaiHang_find;
                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = this.LoaiHang;
                cmd.Parameters.Add("@MoTaLoaiHang", SqlDbType.NVarChar).Value = this.MoTaLoaiHang;

                cmd.ExecuteNonQuery();
                // Returns 1 even when no row matched LoaiHang_find, because the affected-row count
                // is not checked.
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
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Renames a key in place with parameterized inline SQL; the strings are bound to Int
        /// parameters, so they must hold integer text such as "12".
        /// </summary>
        public static Int32 doUpdate_KEY(string Key_LoaiHang_Old, string Key_LoaiHang_New)
        {
            SqlConnection cnn = new AccessDB().Conn;
            string strSQL = "Update " + TABLE_NAME + " Set " + fn_LoaiHang + "=@LoaiHang_New " +
                            "Where " + fn_LoaiHang + "=@LoaiHang_old";
            SqlCommand cmd = new SqlCommand(strSQL, cnn);
            cmd.CommandType = CommandType.Text;
            try
            {
                cmd.Parameters.Add("@LoaiHang_New", SqlDbType.Int).Value = Key_LoaiHang_New;
                cmd.Parameters.Add("@LoaiHang_old", SqlDbType.Int).Value = Key_LoaiHang_Old;

                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }

        public Int32 doUpdateHidden()
        {

            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_LoaiHang_Update_Hidden, cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {

                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = this.LoaiHang_find;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;

                cnn.Open();
                cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException e)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, e.Message);
                // Failure is reported as -1 after logging rather than by an exception, so callers
                // must check the return value.
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Sends only STT and the lookup key to st_LoaiHang_Update_List, leaving the other columns
        /// out of this call; it returns 1 on success and -1 after logging a SqlException.
        /// </summary>
        public Int32 doUpdateList()
        {

            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_LoaiHang_Update_List", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                cmd.Parameters.Add("@STT", SqlDbType.Int).Value = this.STT;
                cmd.Parameters.Add("@LoaiHang_find", SqlDbType.Int).Value = this.LoaiHang_find;

                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }
        /*
		* Phương thức Delete
		*/
        public Int32 doDelete()
        {
            // Deletes the row located by LoaiHang_find, passed as @LoaiHang; it returns 1 on
            // success, even if nothing matched, and -1 after logging a SqlException.
            SqlConnection cnn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_LoaiHang_Delete, cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                cmd.Parameters.Add("@LoaiHang", SqlDbType.Int).Value = this.LoaiHang_find;

                cnn.Open();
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
                if (cnn != null) cnn.Close();
            }
        }
        #endregion
    }
}
