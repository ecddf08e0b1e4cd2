/*
 * Reads and writes rows of the tbDVT table, each holding a code, a name and a hidden flag, mostly
 * through stored procedures and a few text commands. An instance carries one row's values in its
 * properties. It also carries MaDVT_find, the code of the existing row that update, hide and
 * delete act on, while the static methods take their inputs as arguments. Every method builds its
 * own connection from AccessDB, opens it just before executing and closes it in a finally block,
 * so no connection is shared between calls. In most methods a SqlException is written to
 * MyLog.Log_DB under TABLE_NAME and then rethrown; a few turn it into a -1 or null result instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;

namespace Library.Business
{

	public class Cls_DVT
	{
        #region  ============== Chua CAC COMMAND ==============

        /// <summary>
        /// Procedure names are used as CommandText with CommandType.StoredProcedure; the count,
        /// hidden-filter and generic SQL procedures are named inline in their methods instead.
        /// </summary>
        protected const string st_DVT_Insert = "st_DVT_Insert";
        protected const string st_DVT_Update = "st_DVT_Update";
        protected const string st_DVT_Update_Hidden = "st_DVT_Update_Hidden";

        protected const string st_DVT_Delete = "st_DVT_Delete";

        protected const string st_DVT_SelectAll = "st_DVT_SelectAll";
        protected const string st_DVT_SelectAll_Key = "st_DVT_SelectAll_Key";

        protected const string st_DVT_SelectByID = "st_DVT_SelectByID";
        protected const string st_DVT_SelectByID_Stand = "st_DVT_SelectByID_Stand";

        /// <summary>
        /// Passed as the first argument to the error log; the text commands below write tbDVT out
        /// directly rather than using this constant.
        /// </summary>
        protected const string TABLE_NAME = "tbDVT";

        #endregion

        #region

        /// <summary>
        /// Public column names of tbDVT with their lengths; the names match the stored procedure
        /// parameters without the @ and can be used to build the strWhere and FieldSort text for
        /// getDataTable_Where.
        /// </summary>
        public const string fn_MaDVT = "MaDVT";
        public const int len_MaDVT = 10;

        public const string fn_TenDVT = "TenDVT";
        public const int len_TenDVT = 50;

        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;


        #endregion

        #region ============== KHAI BAO BIEN ==============

        protected string sSQL = "";

        /// <summary>
        /// Holds the code the row has in the database now, which differs from _maDVT while a code
        /// is being changed by doUpdate.
        /// </summary>
        private string _maDVT_find = "";

        private string _maDVT = "";
        private string _tenDVT = "";
        private bool _hidden = false;


        #endregion

        #region ============== PROPERTIES ==============

        /// <summary>
        /// Must be set before doUpdate, doUpdateHidden or doDelete, which find their row by this
        /// value; neither constructor sets it, so it stays empty unless assigned.
        /// </summary>
        public string MaDVT_find
        {
            get { return _maDVT_find; }
            set { _maDVT_find = value; }
        }

        /// <summary>
        /// Sent as the code by doInsert and as the new code by doUpdate; the instance Exits_Key
        /// checks this value.
        /// </summary>
        public string MaDVT
        {
            get { return _maDVT; }
            set { _maDVT = value; }
        }

        public string TenDVT
        {
            get { return _tenDVT; }
            set { _tenDVT = value; }
        }

        /// <summary>
        /// Sent by doInsert and doUpdateHidden only; doUpdate leaves the stored flag unchanged
        /// because it does not pass it.
        /// </summary>
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }


        #endregion

        #region ============== COSNTRUCTION ==============

        public Cls_DVT() { }

        /// <summary>
        /// Fills the three row values for an insert; MaDVT_find keeps its empty default.
        /// </summary>
        public Cls_DVT(string madvt, string tendvt , bool hidden)
        {
            _maDVT = madvt;
            _tenDVT = tendvt;
            _hidden = hidden;
        }

        #endregion

        #region ============== CAC HAM VA PROCEDURE TINH TOAN ==============

        #region *** GET COUNT ***

        /// <summary>
        /// Returns the number st_DVT_Count gives for the hidden flag sent as a bit; the (int) cast
        /// expects the procedure's first column to be an int.
        /// </summary>
        public static int countRows(bool Hidden)
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand("st_DVT_Count", cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            Cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                cn.Open();
                return (int)Cmd.ExecuteScalar();
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// True only when st_DVT_Count_Key returns exactly 1 for MaDVT, so a count of 0 gives false
        /// and a count of 2 also gives false.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand("st_DVT_Count_Key", cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                Cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
                cn.Open();
                if ((int)Cmd.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Same check as the instance overload, but for the code passed in rather than the MaDVT
        /// property.
        /// </summary>
        public static bool Exits_Key(string key_MaDVT)
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand("st_DVT_Count_Key", cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                Cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = key_MaDVT;
                cn.Open();
                if ((int)Cmd.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }


        #endregion

        #region *** GET DATATABLE ***

        /// <summary>
        /// TOP 0 returns no rows but still brings back every column of tbDVT, so the result is an
        /// empty table with the table's schema.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {

            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand("Select Top 0 * From tbDVT", cn);
            Cmd.CommandType = CommandType.Text;

            try
            {
                SqlDataAdapter Adp = new SqlDataAdapter(Cmd);

                DataTable tbl = new DataTable();
                cn.Open();

                Adp.Fill(tbl);

                return tbl;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Fills a table from st_DVT_SelectAll_Key with no parameters.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand(st_DVT_SelectAll_Key, cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                SqlDataAdapter Adp = new SqlDataAdapter(Cmd);

                DataTable tbl = new DataTable();
                cn.Open();

                Adp.Fill(tbl);

                return tbl;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// strWhere is appended directly after tbDVT with no space or keyword, so the caller
        /// supplies both, for example " WHERE Hidden = 0". A SqlException gives null here after
        /// getDataTable_SQL_pro has already logged it.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string sSQL = "SELECT * FROM tbDVT" + strWhere;

                return getDataTable_SQL_pro(sSQL);
            }
            catch (System.Data.SqlClient.SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the statement and runs it through getDataTable_SQL_pro; for example strWhere
        /// "Hidden = 0" with FieldSort "TenDVT" gives "SELECT * FROM tbDVT WHERE Hidden = 0 Order
        /// By TenDVT". A SqlException returns null, while a null argument throws from Trim and is
        /// not caught.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // Blank or whitespace-only text becomes empty so that no bare Order By or WHERE
                // keyword is emitted.
                if (FieldSort.Trim().Length == 0) FieldSort = "";
                else FieldSort = " Order By " + FieldSort;

                if (strWhere.Trim().Length == 0) strWhere = "";
                else strWhere = " WHERE " + strWhere;

                string sSQL = "SELECT * FROM tbDVT" + strWhere + FieldSort;

                return getDataTable_SQL_pro(sSQL);
            }
            catch (System.Data.SqlClient.SqlException)
            {
                return null;
            }
        }

        public static DataTable getDataTable_SQL_pro(string sSQL)
        {

            SqlConnection cn = new AccessDB().Conn;

             SqlCommand Cmd = new SqlCommand("st_processSQL", cn);
             Cmd.CommandType = CommandType.StoredProcedure;

            DataTable tbl = new DataTable();

            try
            {
                Cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;

                SqlDataAdapter Adp = new SqlDataAdapter(Cmd);

                cn.Open();

                Adp.Fill(tbl);

                return tbl;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME,sSQL + " - " + err.Message);
                throw err;
            }
            finally
            {
                if (tbl != null) tbl.Dispose();
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Fills a table from st_DVT_SelectAll with no parameters.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand(st_DVT_SelectAll, cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter Adp = new SqlDataAdapter(Cmd);// Tao Doi Tuong Adapter
            DataTable tbl = new DataTable();// Tao Doi Tuong Datatable
            try
            {
                cn.Open();// Mo Ket Noi CSDL

                Adp.Fill(tbl);// Thuc Thi Excute SqlCommand

                return tbl;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            { // Xoa tat ca cac doi tuong tra lai bo nho
                if (tbl != null) tbl.Dispose();
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Fills a table from st_DVT_SelectAll_Hidden for the hidden flag sent as a bit.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand("st_DVT_SelectAll_Hidden", cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            Cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            SqlDataAdapter Adp = new SqlDataAdapter(Cmd);// Tao Doi Tuong Adapter
            DataTable tbl = new DataTable();// Tao Doi Tuong Datatable
            try
            {
                cn.Open();

                Adp.Fill(tbl);// Thuc Thi Excute SqlCommand

                return tbl;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            { // Xoa tat ca cac doi tuong tra lai bo nho
                if (Adp != null) Adp.Dispose();
                if (tbl != null) tbl.Dispose();
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Fills a table from st_DVT_SelectByID for one code; the parameter is added after the
        /// connection opens, which works because it is only read when Fill executes the command.
        /// </summary>
        public static DataTable getDataTable_My(string key_MaDVT)
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand(st_DVT_SelectByID, cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                cn.Open();

                Cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = key_MaDVT;

                SqlDataAdapter Adp = new SqlDataAdapter(Cmd);

                DataTable tbl = new DataTable();

                Adp.Fill(tbl);

                return tbl;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        #endregion

        #region *** Do_SQL ***

        /// <summary>
        /// Ham do_SQL
        /// </summary>
        /// <param name="sSQL">Cac lenh sql</param>
        public static bool doSQL(string sSQL)
        {
            // Runs statement text through st_processSQL without reading any result and returns
            // true once it completes; unlike the other methods it rethrows a SqlException without
            // logging it.
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand("st_processSQL", cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            Cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;

            try
            {
                cn.Open();
                Cmd.ExecuteNonQuery();
                return true;

            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        #endregion

        #region *** DO INSERT ***

        /// <summary>
        /// Inserts code, name and hidden flag through st_DVT_Insert; returns 1 whenever
        /// ExecuteNonQuery finishes, without checking how many rows were affected.
        /// </summary>
        public int doInsert()
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand(st_DVT_Insert, cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                Cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;

                Cmd.Parameters.Add("@TenDVT", SqlDbType.NVarChar).Value = TenDVT;

                Cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                cn.Open();
                Cmd.ExecuteNonQuery();

                return 1;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        #endregion       

        #region *** DO UPDATE ***

        /// <summary>
        /// MaDVT_find picks the row and MaDVT and TenDVT are its new values, so MaDVT_find "A" with
        /// MaDVT "B" changes code A to B. It returns 1 even when no row matched.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand(st_DVT_Update, cn);
            Cmd.CommandType = CommandType.StoredProcedure;



            try
            {
                // The connection is opened before the parameters are added; this works because the
                // parameters are read only when ExecuteNonQuery runs.
                cn.Open();

                Cmd.Parameters.Add("@MaDVT_find", SqlDbType.NVarChar).Value = MaDVT_find;

                Cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;

                Cmd.Parameters.Add("@TenDVT", SqlDbType.NVarChar).Value = TenDVT;

                Cmd.ExecuteNonQuery();

                return 1;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Changes only the code of the row whose code equals Key_MaDVT_Old, using a parameterized
        /// text command instead of a stored procedure; it returns 1 without checking the affected
        /// row count.
        /// </summary>
        public static int doUpdate_KEY(string Key_MaDVT_Old, string Key_MaDVT_New)
        {
            SqlConnection cn = new AccessDB().Conn;

            string sSQL = "Update tbDVT Set MaDVT=@MaDVT_New Where MaDVT=@MaDVT_old";

            SqlCommand Cmd = new SqlCommand(sSQL, cn);

            Cmd.CommandType = CommandType.Text;

            try
            {
                Cmd.Parameters.Add("@MaDVT_New", SqlDbType.NVarChar).Value = Key_MaDVT_New;
                Cmd.Parameters.Add("@MaDVT_old", SqlDbType.NVarChar).Value = Key_MaDVT_Old;

                cn.Open();
                Cmd.ExecuteNonQuery();

                return 1;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                throw err;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        public int doUpdateHidden()
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand(st_DVT_Update_Hidden, cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                Cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT_find;

                Cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                cn.Open();
                Cmd.ExecuteNonQuery();

                return 1;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                return -1;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }


        #endregion

        #region *** DO DELETE ***

        /// <summary>
        /// Deletes the row whose code equals MaDVT_find through st_DVT_Delete. It returns 1 on
        /// completion and -1 after logging a SqlException, so callers must test the result rather
        /// than catch an exception.
        /// </summary>
        public int doDelete()
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand(st_DVT_Delete, cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                Cmd.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT_find;

                cn.Open();
                Cmd.ExecuteNonQuery();

                return 1;
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, err.Message);
                return -1;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }

        #endregion
        #endregion
	}
}
