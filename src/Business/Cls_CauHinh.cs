/*
 * Reads and writes rows of the tbCauHinh table. An instance carries one row's ID, ThamSo, GiaTri
 * and Hidden values, and the instance write methods send those property values to stored
 * procedures. Each method opens its own connection from AccessDB, runs one command, and then
 * disposes the command and closes the connection in a finally block, so calls share no connection
 * state. Instance updates and deletes find the target row by ID_find, while ID carries the key
 * value to write. Most methods log a SqlException under the table name through Log_DB and rethrow
 * it; a few return -1 or null instead.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using MyLog;

using Library.DataAccess;

namespace Library.Business
{
    public class Cls_CauHinh
    {
        /// <summary>
        /// Names of the stored procedures used by the methods below. The Count, Count_Key,
        /// SelectAll_Hidden and processSQL procedures are instead written as literals where they
        /// are called.
        /// </summary>
        protected const string st_CauHinh_Insert = "st_CauHinh_Insert";
        protected const string st_CauHinh_Update = "st_CauHinh_Update";
        protected const string st_CauHinh_Update_Hidden = "st_CauHinh_Update_Hidden";
        protected const string st_CauHinh_Delete = "st_CauHinh_Delete";
        protected const string st_CauHinh_SelectAll = "st_CauHinh_SelectAll";
        protected const string st_CauHinh_SelectAll_Key = "st_CauHinh_SelectAll_Key";
        protected const string st_CauHinh_SelectByID = "st_CauHinh_SelectByID";
        protected const string st_CauHinh_SelectByID_Stand = "st_CauHinh_SelectByID_Stand";
        /// <summary>
        /// Used only as the source name in every Log_DB entry. The SQL text below spells the table
        /// name out itself, so renaming the table means changing both.
        /// </summary>
        protected const string TABLE_NAME = "tbCauHinh";

        /// <summary>
        /// Public column names for tbCauHinh, each paired with a size. The write methods add
        /// NVarChar parameters without a size, so these numbers are not enforced here.
        /// </summary>
        public const string fn_ID = "ID";
        public const int len_ID = 4;
        public const string fn_ThamSo = "ThamSo";
        public const int len_ThamSo = 30;
        public const string fn_GiaTri = "GiaTri";
        public const int len_GiaTri = 100;
        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;

        protected string sSQL;

        /// <summary>
        /// _iD_find picks the existing row that doUpdate, doUpdateHidden and doDelete act on. _iD
        /// is the key value sent to the database, which lets doUpdate move a row from key ID_find
        /// to key ID.
        /// </summary>
        private System.Int32 _iD_find;
        private System.Int32 _iD;
        private System.String _thamSo;
        private System.String _giaTri;
        private System.Boolean _hidden;

        public System.Int32 ID_find
        {
            get { return _iD_find; }
            set { _iD_find = value; }
        }
        public System.Int32 ID
        {
            get { return _iD; }
            set { _iD = value; }
        }
        public System.String ThamSo
        {
            get { return _thamSo; }
            set { _thamSo = value; }
        }
        public System.String GiaTri
        {
            get { return _giaTri; }
            set { _giaTri = value; }
        }
        public System.Boolean Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }

        #region Method
        public Cls_CauHinh() { }
        /// <summary>
        /// Fills the four column properties but leaves ID_find at its default of 0. Set ID_find
        /// before calling doUpdate, doUpdateHidden or doDelete, or they target the row with key 0.
        /// </summary>
        public Cls_CauHinh(
            System.Int32 id, System.String thamso, System.String giatri, System.Boolean hidden)
        {
            _iD = id;
            _thamSo = thamso;
            _giaTri = giatri;
            _hidden = hidden;
        }

        /// <summary>
        /// Returns the count of rows whose Hidden flag matches the argument. The scalar result is
        /// unboxed straight to int, so st_CauHinh_Count must return an int value; any other type
        /// throws instead of being converted.
        /// </summary>
        public static int countRows(bool Hidden)
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand("st_CauHinh_Count", SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            Cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            // Only SqlException is caught and logged. Any other exception passes through unlogged,
            // but the finally block still releases the command and the connection.
            try
            {
                SqlCon.Open();
                return (int)Cmd.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
            }
        }
        /// <summary>
        /// Checks whether this object's ID is already present as a key. It returns true only when
        /// st_CauHinh_Count_Key returns exactly 1; a count of 0, or of 2 or more, gives false.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand("st_CauHinh_Count_Key", SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = this.ID;
                SqlCon.Open();
                if ((int)Cmd.ExecuteScalar() == 1)
                    return true;                
                return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();

            }
        }
        /// <summary>
        /// Same check as the instance Exits_Key, but the key comes from the argument, so no object
        /// needs to be built first.
        /// </summary>
        public static bool Exits_Key(Int32 key_ID)
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand("st_CauHinh_Count_Key", SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = key_ID;
                SqlCon.Open();
                if ((int)Cmd.ExecuteScalar() == 1)
                    return true;
                return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                    
            }
        }        

        /// <summary>
        /// The Top 0 query returns no rows, but Fill still creates every column. The result is an
        /// empty table with the same schema as tbCauHinh.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            string _sSQL = "Select Top 0 * From tbCauHinh";
            SqlCommand Cmd = new SqlCommand(_sSQL, SqlCon);
            Cmd.CommandType = System.Data.CommandType.Text;
            try
            {
                SqlDataAdapter sqlAdap = new SqlDataAdapter(Cmd);
                DataTable tbl = new DataTable();
                SqlCon.Open();
                sqlAdap.Fill(tbl);
                return tbl;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                    
            }
        }

        /// <summary>
        /// Fills a table from st_CauHinh_SelectAll_Key. The adapter uses the connection that is
        /// opened just before Fill, and the finally block closes it.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand(st_CauHinh_SelectAll_Key, SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                SqlDataAdapter sqlAdap = new SqlDataAdapter(Cmd);
                DataTable tbl = new DataTable();
                SqlCon.Open();
                sqlAdap.Fill(tbl);
                return tbl;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                    
            }
        }

        /// <summary>
        /// strWhere is appended directly after the table name with no separator, so the caller must
        /// supply the leading space and keyword. For example, " WHERE ID &gt; 5" yields "SELECT *
        /// FROM tbCauHinh WHERE ID &gt; 5". A SqlException, which getDataTable_SQL_pro has already
        /// logged, comes back to the caller as null.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {            
            try
            {
                string _sSQL = "SELECT * FROM tbCauHinh" + strWhere;
                return getDataTable_SQL_pro(_sSQL);
            }
            catch (SqlException ) { return null; }
            
        }

        /// <summary>
        /// Adds the keywords itself when a part is not blank. ("ID &gt; 5", "ThamSo") yields
        /// "SELECT * FROM tbCauHinh WHERE ID &gt; 5 Order By ThamSo", and two blank strings yield
        /// every row unsorted. A null argument makes Trim throw, and because only SqlException is
        /// caught, that exception reaches the caller.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                string _sSQL;
                if (FieldSort.Trim().Length == 0)
                    FieldSort = ""; else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0)
                    strWhere = ""; else strWhere = " WHERE " + strWhere;

                _sSQL = "SELECT * FROM tbCauHinh" + strWhere + FieldSort;
                return getDataTable_SQL_pro(_sSQL);
            }
            catch (SqlException) { return null; }            
        }

        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand("st_processSQL", SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            DataTable tbl = new DataTable();
            try
            {
                Cmd.Parameters.Add("@sSQL", System.Data.SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter sqlAdap = new SqlDataAdapter(Cmd);
                SqlCon.Open();
                sqlAdap.Fill(tbl);
                return tbl;
            }
            catch (SqlException ex)
            {
                // The log entry starts with the failing statement, followed by the server message,
                // so the exact SQL text shows up in the log.
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (tbl != null)
                    tbl.Dispose();
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                    
            }
        }

        /// <summary>
        /// Fills a table from st_CauHinh_SelectAll with no filter. The adapter and table are
        /// created before the try block, so only Open and Fill are covered by the SqlException
        /// handler.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand(st_CauHinh_SelectAll, SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            SqlDataAdapter sqlAdap = new SqlDataAdapter(Cmd);
            DataTable tbl = new DataTable();
            try
            {
                SqlCon.Open();
                sqlAdap.Fill(tbl);
                return tbl;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (tbl != null)
                    tbl.Dispose();
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                
            }
        }

        /// <summary>
        /// Fills a table with the rows whose Hidden flag matches the argument, sent as a Bit
        /// parameter. The same flag is used by countRows, so both methods filter on the same
        /// condition.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand("st_CauHinh_SelectAll_Hidden", SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            Cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter sqlAdap = new SqlDataAdapter(Cmd);
            DataTable tbl = new DataTable();
            try
            {
                SqlCon.Open();
                sqlAdap.Fill(tbl);
                return tbl;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (sqlAdap != null)
                    sqlAdap.Dispose();
                if (tbl != null)
                    tbl.Dispose();
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                
            }
        }

        /// <summary>
        /// Fills a table with the row or rows that st_CauHinh_SelectByID returns for key_ID. The
        /// parameter is added after Open, which works because parameters are only read when the
        /// command runs.
        /// </summary>
        public static DataTable getDataTable_My(Int32 key_ID)
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand(st_CauHinh_SelectByID, SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                SqlCon.Open();
                Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = key_ID;
                SqlDataAdapter sqlAdap = new SqlDataAdapter(Cmd);
                DataTable tbl = new DataTable();
                sqlAdap.Fill(tbl);
                return tbl;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                
            }
        }
        
        /// <summary>
        /// Runs any statement through st_processSQL without reading results. It returns true on
        /// success and never returns false. A SqlException is rethrown without a Log_DB entry,
        /// unlike the other methods here.
        /// </summary>
        public static bool doSQL(string sSQL)
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand("st_processSQL", SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            Cmd.Parameters.Add("@sSQL", System.Data.SqlDbType.NVarChar).Value = sSQL;
            try
            {
                SqlCon.Open();
                Cmd.ExecuteNonQuery();
                return true;                
            }
            catch (SqlException ex)
            { throw ex; }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                    
            }
        }

        /// <summary>
        /// Sends all four properties, including ID, so the caller supplies the key rather than the
        /// database. The return value is always 1 on success, because the affected-row count from
        /// ExecuteNonQuery is ignored.
        /// </summary>
        public int doInsert()
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand(st_CauHinh_Insert, SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                // Both string properties go in as NVarChar values taken straight from ThamSo and
                // GiaTri, so they should be set before the call.
                Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = ID;
                Cmd.Parameters.Add("@ThamSo", System.Data.SqlDbType.NVarChar).Value = ThamSo;
                Cmd.Parameters.Add("@GiaTri", System.Data.SqlDbType.NVarChar).Value = GiaTri;
                Cmd.Parameters.Add("@Hidden", System.Data.SqlDbType.Bit).Value = Hidden;
                SqlCon.Open();
                Cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                    
            }
        }

        /// <summary>
        /// Finds the row by ID_find and writes ID, ThamSo and GiaTri to it, so the same call can
        /// also change the key. Hidden is not sent here; doUpdateHidden changes that flag.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand(st_CauHinh_Update, SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                SqlCon.Open();

                // The connection is already open when these parameters are added. That is fine,
                // because the values are read only when ExecuteNonQuery runs.
                Cmd.Parameters.Add("@ID_find", System.Data.SqlDbType.Int).Value = ID_find;
                Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = ID;
                Cmd.Parameters.Add("@ThamSo", System.Data.SqlDbType.NVarChar).Value = ThamSo;
                Cmd.Parameters.Add("@GiaTri", System.Data.SqlDbType.NVarChar).Value = GiaTri;
                Cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                
            }
        }
        /// <summary>
        /// Moves a row from one key to another using parameterized SQL text instead of a stored
        /// procedure. Both arguments are strings assigned to Int parameters, so they must hold
        /// integer text, such as "7" and "12", to update the row keyed 7 to key 12.
        /// </summary>
        public static int doUpdate_KEY(string Key_ID_Old, string Key_ID_New)
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            string _sSQL = "Update tbCauHinh Set ID=@ID_New Where ID=@ID_old";
            SqlCommand Cmd = new SqlCommand(_sSQL, SqlCon);
            Cmd.CommandType = CommandType.Text;
            try
            {
                Cmd.Parameters.Add("@ID_New", System.Data.SqlDbType.Int).Value = Key_ID_New;
                Cmd.Parameters.Add("@ID_old", System.Data.SqlDbType.Int).Value = Key_ID_Old;
                SqlCon.Open();
                Cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                
            }
        }

        public int doUpdateHidden()
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand(st_CauHinh_Update_Hidden, SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = ID_find;
                Cmd.Parameters.Add("@Hidden", System.Data.SqlDbType.Bit).Value = Hidden;
                SqlCon.Open();
                Cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                
            }
        }

        /// <summary>
        /// Deletes the row keyed by ID_find, not ID, so ID_find must be set even on an object built
        /// with the four-argument constructor.
        /// </summary>
        public int doDelete()
        {
            SqlConnection SqlCon = new AccessDB().Conn;
            SqlCommand Cmd = new SqlCommand(st_CauHinh_Delete, SqlCon);
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            try
            {
                Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Int).Value = ID_find;
                SqlCon.Open();
                Cmd.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (Cmd != null)
                    Cmd.Dispose();
                if (SqlCon != null)
                    SqlCon.Close();
                
            }
        }
        #endregion

    }
}
