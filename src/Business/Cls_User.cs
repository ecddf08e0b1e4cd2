/*
 * Wraps the tbUser table for the business layer: static methods read rows, count them and run
 * caller-built SQL, while instance methods insert, update, hide and delete using the object's own
 * property values. Every method has the same shape: it takes the connection from a new AccessDB
 * instance, builds a SqlCommand (mostly a stored procedure named by a constant, sometimes inline
 * text), opens the connection and executes. It then disposes the command and closes the connection
 * in finally. Most methods write a SqlException to Log_DB under TABLE_NAME and rethrow it, but
 * several return null or -1 instead. Before calling an instance method, set its properties:
 * UserName_find picks the existing row and the other properties carry the values to write.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
using MyLog;
namespace Library.Business
{
    /// <summary>
    /// Holds one user's column values between calls; the instance methods read only these
    /// properties and keep no other state across calls.
    /// </summary>
    public class Cls_User
    {
        #region Store Procedure
        /// <summary>
        /// Procedure names passed as command text with CommandType.StoredProcedure; counting, group
        /// and hidden-filter procedures and st_processSQL are named inline in their methods
        /// instead.
        /// </summary>
        protected const string st_User_Insert = "st_User_Insert";
        protected const string st_User_Update = "st_User_Update";
        protected const string st_User_Update_Hidden = "st_User_Update_Hidden";

        protected const string st_User_Delete = "st_User_Delete";
        protected const string st_User_SelectAll = "st_User_SelectAll";
        protected const string st_User_SelectAll_Key = "st_User_SelectAll_Key";
        protected const string st_User_SelectByID = "st_User_SelectByID";

        protected const string st_User_SelectByID_Stand = "st_User_SelectByID_Stand";
        #endregion
        #region Const
        /// <summary>
        /// Source tag written with every Log_DB entry from this class; the inline SQL below names
        /// the same table literally.
        /// </summary>
        protected const string TABLE_NAME = "tbUser";

        /// <summary>
        /// Public column names and maximum lengths for callers; the methods here bind values by
        /// parameter name and do not read these constants.
        /// </summary>
        public const string fn_UserName = "UserName";
        public const int len_UserName = 100;
        public const string fn_Password = "Password";
        public const int len_Password = 150;
        public const string fn_NhomSuDung = "NhomSuDung";
        public const int len_NhomSuDung = 4;
       
        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;
        #endregion
        protected string sSQL;

        #region Variable
    
        /// <summary>
        /// Key of the existing row that doUpdate, doUpdateHidden and doDelete target, kept apart
        /// from _userName so doUpdate can send both the old key and a new value.
        /// </summary>
        string _userName_find;
        string _userName;
        string _password;
        int _nhomSuDung;
        bool _hidden;
        #endregion

        #region Proper

        public string UserName_find
        {
            get { return _userName_find; }
            set { _userName_find = value; }
        }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        public int NhomSuDung
        {
            get { return _nhomSuDung; }
            set { _nhomSuDung = value; }
        }
      
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
        #endregion
        #region HamKhoiTao
        /// <summary>
        /// Leaves both strings null, the number 0 and the flag false; enough for doDelete or
        /// doUpdateHidden once UserName_find (and Hidden) are set.
        /// </summary>
        public Cls_User() { 
        
        }
        /// <summary>
        /// Fills the four value fields but not _userName_find, so UserName_find must still be set
        /// before doUpdate, doUpdateHidden or doDelete.
        /// </summary>
        public Cls_User(string username, string password, int nhomsudung, bool hidden)
        {
            _userName = username;
            _password = password;
            _nhomSuDung = nhomsudung;
            _hidden = hidden;
        }
        #endregion

        #region Business
        /// <summary>
        /// Returns the scalar from st_User_Count for the given Hidden flag; the unboxing cast needs
        /// an int result, so a null or differently typed scalar throws instead of giving 0.
        /// </summary>
        public static int countRows(bool Hidden)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand("st_User_Count", Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            Cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                Conn.Open();

                return (int)Cm.ExecuteScalar();

            }
            catch (SqlException exc)
            {
                // Logs the message under the table name and rethrows the same exception;
                // exceptions other than SqlException skip logging and pass straight out.
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                // Finally runs after the return value has been computed, so the connection is
                // closed before the caller receives the count, and also on failure.
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }

        }

        /// <summary>
        /// Checks the current UserName property via st_User_Count_Key and is true only when the
        /// count is exactly 1; a count of 0 gives false, and so does a count of 2.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand("st_User_Count_Key", Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            try
            {
                Cm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = UserName;
                Conn.Open();

                if ((int)Cm.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Static form of the check taking the name directly; same exactly-one rule, same logging
        /// and rethrow.
        /// </summary>
        public static bool Exits_Key(string key_UserName)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand("st_User_Count_Key", Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            try
            {
                Cm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = key_UserName;
                Conn.Open();

                if ((int)Cm.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }


        /// <summary>
        /// Gerenate a table for design Database
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            
            SqlConnection Conn = new AccessDB().Conn;

            // Top 0 returns no rows, but Fill still creates the tbUser columns, so the result is
            // an empty table carrying the table's schema.
            string StrSQL = "Select Top 0 * From tbUser";
            SqlCommand Cm = new SqlCommand(StrSQL, Conn);

            Cm.CommandType = CommandType.Text;
            try
            {

                SqlDataAdapter da = new SqlDataAdapter(Cm);
                DataTable dt = new DataTable();
                Conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Fills a table from st_User_SelectAll_Key; the explicit Open means Fill leaves the
        /// connection open until finally closes it.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand(st_User_SelectAll_Key, Conn);

            Cm.CommandType = CommandType.StoredProcedure;
            try
            {

                SqlDataAdapter da = new SqlDataAdapter(Cm);
                DataTable dt = new DataTable();
                Conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// strWhere is appended right after "tbUser" with no space or keyword added, so the caller
        /// must supply both, e.g. " WHERE Hidden = 0". A SqlException already logged by
        /// getDataTable_SQL_pro turns into a null result here.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {

            try
            {
                string StrSQL = "SELECT * FROM tbUser" + strWhere;
                return getDataTable_SQL_pro(StrSQL);
            }
            catch (SqlException)
            {

                return null;
            }

        }

        /// <summary>
        /// Adds the keywords only for non-blank inputs: strWhere "Hidden = 0" and FieldSort
        /// "UserName" build "SELECT * FROM tbUser WHERE Hidden = 0 Order By UserName"; two blanks
        /// build a plain SELECT. A null argument throws NullReferenceException from Trim, which is
        /// not caught.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {

            try
            {

                if (FieldSort.Trim().Length == 0) FieldSort = ""; else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0) strWhere = ""; else strWhere = " WHERE " + strWhere;

                // A SqlException becomes null below, so callers must test the result for null
                // rather than catch.
                string StrSQL = "SELECT * FROM tbUser" + strWhere + FieldSort;
                return getDataTable_SQL_pro(StrSQL);
            }
            catch (SqlException)
            {

                return null;
            }

        }

        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand("st_processSQL", Conn);
            Cm.CommandType = CommandType.StoredProcedure;

            DataTable dt = new DataTable();
            try
            {
                Cm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter da = new SqlDataAdapter(Cm);
                
                Conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException exc)
            {
                // The statement text is logged ahead of the message so the failing SQL is
                // recorded; the exception is then rethrown to the caller.
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + exc.Message);
                throw exc;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// All rows from st_User_SelectAll; the adapter and table are created before the try, so
        /// only Open and Fill are covered by the SqlException handler.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand(st_User_SelectAll, Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            
            SqlDataAdapter da = new SqlDataAdapter(Cm);
            DataTable dt = new DataTable();
            try
            {
                Conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Rows from st_User_SelectAll_Hidden filtered by the bit parameter; the finally block also
        /// disposes the adapter here.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand(
                "st_User_SelectAll_Hidden"
                , Conn);

            Cm.CommandType = CommandType.StoredProcedure;
            Cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter da = new SqlDataAdapter(Cm);
            DataTable dt = new DataTable();
            try
            {
                Conn.Open();
                da.Fill(dt);
                return dt;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (da != null) da.Dispose();
                if (dt != null) dt.Dispose();
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// One user's rows from st_User_SelectByID by key; when the procedure returns no row the
        /// table is simply empty and nothing is thrown.
        /// </summary>
        public static DataTable getDataTable_My(string key_UserName)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand(st_User_SelectByID, Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            try
            {
                Conn.Open();
                Cm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = key_UserName;
                SqlDataAdapter da = new SqlDataAdapter(Cm);
                DataTable dt = new DataTable();
                
                da.Fill(dt);
 
                return dt;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Rows for one NhomSuDung value and Hidden flag via st_User_SelectByNhomSuDung;
        /// SqlException is logged and rethrown.
        /// </summary>
        public static DataTable getDataTable_With_NhomSuDung(int NhomSuDung,bool Hidden)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand("st_User_SelectByNhomSuDung",Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            Cm.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
            Cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                Conn.Open();
                
                SqlDataAdapter da = new SqlDataAdapter(Cm);
                DataTable dt = new DataTable();
               
                da.Fill(dt);
               
                return dt;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Overload without the Hidden flag, calling the _All procedure; unlike the two-argument
        /// form it logs a SqlException and returns null.
        /// </summary>
        public static DataTable getDataTable_With_NhomSuDung(int NhomSuDung)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand("st_User_SelectByNhomSuDung_All", Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            Cm.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung;
           
            try
            {
                Conn.Open();

                SqlDataAdapter da = new SqlDataAdapter(Cm);
                DataTable dt = new DataTable();

                da.Fill(dt);

                return dt;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                return null;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Count for a NhomSuDung value and Hidden flag; same int-unboxing rule as countRows, so a
        /// null scalar throws rather than returning 0.
        /// </summary>
        public static int countByNhomSuDung(int NhomSuDung,bool Hidden)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand("st_User_CountByNhomSuDung", Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            Cm.Parameters.Add("@NhomSuDung", SqlDbType.NVarChar).Value = NhomSuDung;
            Cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            
            try
            {
                Conn.Open();
                
                return (int)Cm.ExecuteScalar();

            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }



        /// <summary>
        /// Runs any statement through st_processSQL with ExecuteNonQuery; it returns true on
        /// completion and otherwise throws, so false never comes back, and SqlException is rethrown
        /// without a log entry.
        /// </summary>
        public static bool doSQL(string sSQL)
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand("st_processSQL", Conn);
            Cm.CommandType = CommandType.StoredProcedure;
            Cm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
           
            try
            {
                Conn.Open();

                Cm.ExecuteNonQuery();
                
                return true;
            }
            catch (SqlException exc)
            {
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Sends all four value properties, Hidden included, to st_User_Insert. The affected-row
        /// count from ExecuteNonQuery is discarded, so 1 only means no exception occurred.
        /// </summary>
        public int doInsert()
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand(st_User_Insert, Conn);
            Cm.CommandType = CommandType.StoredProcedure;
           
            try
            {

                Cm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = UserName ;
                Cm.Parameters.Add("@Password", SqlDbType.NVarChar).Value = Password ;
                Cm.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung ;
                Cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden ;

                Conn.Open();

                Cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Targets the row named by UserName_find and sends the new UserName, Password and
        /// NhomSuDung; Hidden is not sent, which leaves that column to doUpdateHidden.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand(st_User_Update, Conn);
            Cm.CommandType = CommandType.StoredProcedure;


            try
            {
                Conn.Open();

                Cm.Parameters.Add("@UserName_find", SqlDbType.NVarChar).Value = UserName_find ;
               
                Cm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = UserName ;
                Cm.Parameters.Add("@Password", SqlDbType.NVarChar).Value = Password ;
                Cm.Parameters.Add("@NhomSuDung", SqlDbType.Int).Value = NhomSuDung ;
              
                // Returns 1 whenever the call completes, even if the procedure matched no row.
                Cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        /// <summary>
        /// Inline parameterized UPDATE changing the key column of every row whose UserName equals
        /// the old value; the result is 1 even when zero rows matched.
        /// </summary>
        public static int doUpdate_KEY(string Key_UserName_Old, string Key_UserName_New)
        {
            SqlConnection Conn = new AccessDB().Conn;
            string StrSQL = "Update tbUser Set UserName=@UserName_New"
                     + " Where UserName=@UserName_old";
            
            SqlCommand Cm = new SqlCommand(StrSQL, Conn);
            Cm.CommandType = CommandType.Text;


            try
            {
                Cm.Parameters.Add("@UserName_New", SqlDbType.NVarChar).Value = Key_UserName_New;
                Cm.Parameters.Add("@UserName_old", SqlDbType.NVarChar).Value = Key_UserName_Old;
                Conn.Open();

                Cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                throw exc;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }
        }

        public int doUpdateHidden()
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand(st_User_Update_Hidden, Conn);
            Cm.CommandType = CommandType.StoredProcedure;


            try
            {

                Cm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = UserName_find ;
                
                Cm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
               
                Conn.Open();

                Cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                // A SqlException is logged and reported as -1 rather than thrown, so callers must
                // check for -1 instead of catching.
                return -1;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }

        }

        /// <summary>
        /// Deletes by UserName_find through st_User_Delete; like doUpdateHidden it returns 1 on
        /// completion and -1 after logging a SqlException.
        /// </summary>
        public int doDelete()
        {
            SqlConnection Conn = new AccessDB().Conn;

            SqlCommand Cm = new SqlCommand(st_User_Delete, Conn);
            Cm.CommandType = CommandType.StoredProcedure;

            
            try
            {
                Cm.Parameters.Add("@UserName", SqlDbType.NVarChar).Value =  UserName_find ;
                Conn.Open();

                Cm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exc)
            {
                new Log_DB().setLog(TABLE_NAME, exc.Message);
                return -1;
            }
            finally
            {
                if (Cm != null) Cm.Dispose();
                if (Conn != null) Conn.Close();

            }


        }

        #endregion
    }
}
