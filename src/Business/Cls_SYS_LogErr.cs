/*
 * Reads and writes rows of the tbSYS_LogErr error-log table, whose columns are Id, Time_Sort,
 * NameClass, Description and Hidden. Instance methods send the object's property values, with
 * Id_find choosing the existing row for update, hide and delete. Static methods count, look up or
 * list rows by key or hidden flag, or run SQL text built by the caller through the st_processSQL
 * stored procedure. Each method opens its own connection from AccessDB and closes it in a finally
 * block, so no connection is shared between calls. Most methods log a SqlException through Log_DB
 * with the table name and rethrow it, while a few return null or -1 instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
using MyLog;

namespace Library.Business
{
	public class Cls_SYS_LogErr
	{
        #region Store Procedure
        /// <summary>
        /// Stored procedure names, passed as command text with CommandType.StoredProcedure; some
        /// methods use literal procedure names instead of these constants.
        /// </summary>
        protected const string st_SYS_LogErr_Insert = "st_SYS_LogErr_Insert";
        protected const string st_SYS_LogErr_Update = "st_SYS_LogErr_Update";
        protected const string st_SYS_LogErr_Update_Hidden = "st_SYS_LogErr_Update_Hidden";
        protected const string st_SYS_LogErr_Delete = "st_SYS_LogErr_Delete";
        protected const string st_SYS_LogErr_SelectAll = "st_SYS_LogErr_SelectAll";
        protected const string st_SYS_LogErr_SelectAll_Key = "st_SYS_LogErr_SelectAll_Key";
        protected const string st_SYS_LogErr_SelectByID = "st_SYS_LogErr_SelectByID";
        protected const string st_SYS_LogErr_SelectByID_Stand = "st_SYS_LogErr_SelectByID_Stand";

        #endregion

        #region Text Command
        /// <summary>
        /// Concatenated into the text commands below and passed to Log_DB.setLog as the source of
        /// every logged error.
        /// </summary>
        protected const string TABLE_NAME = "tbSYS_LogErr";
        #endregion

        #region NAME FEILD SQL
        /// <summary>
        /// Column names paired with a length constant each; doUpdate_KEY builds its UPDATE
        /// statement from fn_Id.
        /// </summary>
        public const string fn_Id = "Id";
        public const int len_Id = 4;
        public const string fn_Time_Sort = "Time_Sort";
        public const int len_Time_Sort = 8;
        public const string fn_NameClass = "NameClass";
        public const int len_NameClass = 50;
        public const string fn_Description = "Description";
        public const int len_Description = 200;
        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;
        #endregion

        protected string sSQL;
        #region Private Member Variables

        /// <summary>
        /// Key of the existing row that doUpdate, doUpdateHidden and doDelete act on, kept apart
        /// from _id, which only the instance Exits_Key reads; doInsert sends neither.
        /// </summary>
        private int _id_find;
        private int _id;
        /// <summary>
        /// Left at its default (year 1) when not set, which doInsert and doUpdate turn into a
        /// database NULL.
        /// </summary>
        private DateTime _time_Sort;
        private string _nameClass;
        private string _description;
        private bool _hidden;
        #endregion
        #region Public Properties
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

        public DateTime Time_Sort
        {
            get { return _time_Sort; }
            set { _time_Sort = value; }
        }
        public string NameClass
        {
            get { return _nameClass; }
            set { _nameClass = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
        #endregion

        #region Construter
        /// <summary>
        /// Leaves Time_Sort at its default, so a later doInsert writes NULL for it unless the
        /// property is set first.
        /// </summary>
        public Cls_SYS_LogErr()
		{
		}
        /// <summary>
        /// Sets every column value except the keys, so Id and Id_find stay 0 until assigned.
        /// </summary>
        public Cls_SYS_LogErr(DateTime time_sort, string nameclass, string description, bool hidden)
        {
            this._time_Sort = time_sort;
            this._nameClass = nameclass;
            this._description = description;
            this._hidden = hidden;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Gets a row count from st_SYS_LogErr_Count filtered by the hidden flag; the direct (int)
        /// cast means the procedure's first column must hold an int.
        /// </summary>
        public static int countRows(bool Hidden)
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand("st_SYS_LogErr_Count", CN);
            CM.CommandType = CommandType.StoredProcedure;

            CM.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                CN.Open();
                return (int)CM.ExecuteScalar();
            }
            catch (SqlException Ex)
            {
                // Records the failure in the log table, then rethrows so the caller still sees the
                // exception.
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                // Runs after the return and after the rethrow alike, so the command is disposed
                // and the connection closed on every path.
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Checks whether a row with this object's Id exists, reading Id rather than Id_find.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand("st_SYS_LogErr_Count_Key", CN);
            CM.CommandType = CommandType.StoredProcedure;
            try
            {
                CM.Parameters.Add("@Id", SqlDbType.Int).Value = this.Id;
                CN.Open();
                // Only a count of exactly 1 gives true; both 0 and any count above 1 give false.
                if ((int)CM.ExecuteScalar() == 1) return true;
                else return false;
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Same check as the instance overload, but for a key supplied by the caller.
        /// </summary>
        public static bool Exits_Key(int key_Id)
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand("st_SYS_LogErr_Count_Key", CN);
            CM.CommandType = CommandType.StoredProcedure;
            try
            {
                CM.Parameters.Add("@Id", SqlDbType.Int).Value = key_Id;
                CN.Open();
                if ((int)CM.ExecuteScalar() == 1) return true;
                else return false;
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Returns the largest Id in the table, for example 7 when the ids are 3 and 7.
        /// </summary>
        public static int getMaxIdAuto()
        {
            SqlConnection CN = new AccessDB().Conn;            
            // COALESCE turns the NULL that MAX gives on an empty table into 0, so the int cast
            // below does not meet a DBNull.
            string sSQL = "SELECT COALESCE(MAX(Id),0) FROM " + TABLE_NAME;
            SqlCommand CM = new SqlCommand(sSQL, CN);
            CM.CommandType = CommandType.Text;            
            try
            {
                CN.Open();
                return (int)CM.ExecuteScalar();                
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
           
        }
        /// <summary>
        /// Returns an empty DataTable that still has the table's columns.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection CN = new AccessDB().Conn;
            // TOP 0 returns no rows, but the adapter still builds the columns from the result's
            // schema.
            string sSQL = "Select Top 0 * From " + TABLE_NAME;
            SqlCommand CM = new SqlCommand(sSQL, CN);
            CM.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter DA = new SqlDataAdapter(CM);
                DataTable DT = new DataTable();
                CN.Open();
                DA.Fill(DT);
                return DT;
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Fills a table from st_SYS_LogErr_SelectAll_Key, with the same logging and cleanup as the
        /// other readers.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand(st_SYS_LogErr_SelectAll_Key, CN);
            CM.CommandType = CommandType.StoredProcedure;
            try
            {
                SqlDataAdapter DA = new SqlDataAdapter(CM);
                DataTable DT = new DataTable();
                CN.Open();
                DA.Fill(DT);
                return DT;
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Lists rows newest first, with ties on Time_Sort broken by the higher Id.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                // strWhere is appended directly after the table name, so the caller supplies the
                // leading space and the WHERE keyword: " WHERE Hidden=0" gives "SELECT * FROM
                // tbSYS_LogErr WHERE Hidden=0 Order By Time_Sort DESC,Id Desc"; an empty string
                // lists every row.
                string sSQL = "SELECT * FROM " + TABLE_NAME + strWhere + " Order By Time_Sort DESC,Id Desc";
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                // getDataTable_SQL_pro has already logged the error with its SQL text, so null is
                // the only sign of failure here.
                return null;
            }
        }
        /// <summary>
        /// Builds a filtered and sorted SELECT from bare clause bodies, without the keywords.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // A blank sort or filter argument drops that clause entirely, so ("Hidden=0",
                // "Id") gives "SELECT * FROM tbSYS_LogErr WHERE Hidden=0 Order By Id" and ("", "")
                // gives "SELECT * FROM tbSYS_LogErr". A null argument throws
                // NullReferenceException at Trim, which the SqlException handler does not catch.
                if (FieldSort.Trim().Length == 0) FieldSort = "";
                else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0) strWhere = "";
                else strWhere = " WHERE " + strWhere;
                string sSQL = "SELECT * FROM " + TABLE_NAME + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }
        /// <summary>
        /// Runs a complete SELECT statement through st_processSQL and returns its result set.
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand("st_processSQL", CN);
            CM.CommandType = CommandType.StoredProcedure;
            DataTable DT = new DataTable();
            try
            {                
                // The whole statement travels as one NVarChar parameter, and the stored procedure
                // decides how to execute it.
                CM.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter DA = new SqlDataAdapter(CM);                
                CN.Open();
                DA.Fill(DT);
                return DT;
            }
            catch (SqlException Ex)
            {
                // The SQL text goes into the log entry with the error message, so a failed query
                // can be found from the log.
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + Ex.Message);
                throw Ex;
            }
            finally
            {
                if (DT != null) DT.Dispose();
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Fills a table with the result of st_SYS_LogErr_SelectAll.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand(st_SYS_LogErr_SelectAll, CN);
            CM.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter DA = new SqlDataAdapter(CM);
            DataTable DT = new DataTable();
            try
            {
                CN.Open();
                DA.Fill(DT);
                return DT;
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (DT != null) DT.Dispose();
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Lists the rows whose Hidden column matches the flag, using
        /// st_SYS_LogErr_SelectAll_Hidden.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand("st_SYS_LogErr_SelectAll_Hidden", CN);
            CM.CommandType = CommandType.StoredProcedure;

            CM.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            SqlDataAdapter DA = new SqlDataAdapter(CM);
            DataTable DT = new DataTable();
            try
            {
                CN.Open();
                DA.Fill(DT);
                return DT;
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (DA != null) DA.Dispose();
                if (DT != null) DT.Dispose();
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Fetches a row by key through st_SYS_LogErr_SelectByID; the returned table can be empty
        /// when the key is not found.
        /// </summary>
        public static DataTable getDataTable_My(int key_Id)
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand(st_SYS_LogErr_SelectByID, CN);
            CM.CommandType = CommandType.StoredProcedure;
            try
            {
                CN.Open();
                // Adding the parameter after opening the connection is enough, because it only has
                // to exist before Fill runs the command.
                CM.Parameters.Add("@Id", SqlDbType.Int).Value = key_Id;
                SqlDataAdapter DA = new SqlDataAdapter(CM);
                DataTable DT = new DataTable();
                DA.Fill(DT);
                return DT;
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Runs a statement that returns no rows through st_processSQL and returns true when it
        /// completes.
        /// </summary>
        public static bool doSQL(string sSQL)
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand("st_processSQL", CN);
            CM.CommandType = CommandType.StoredProcedure;
            CM.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                CN.Open();
                CM.ExecuteNonQuery();
                return true;
            }
            catch (SqlException Ex)
            {
                // Unlike the other methods, this one rethrows without writing to Log_DB.
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Inserts a row from the current property values; no Id is sent.
        /// </summary>
        public int doInsert()
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand(st_SYS_LogErr_Insert, CN);
            CM.CommandType = CommandType.StoredProcedure;
            try
            {

                // An unset Time_Sort has year 1 and is stored as NULL; for example, new
                // Cls_SYS_LogErr() with only NameClass and Description set inserts a row with a
                // NULL Time_Sort.
                if (this.Time_Sort.Year == 1)
                    CM.Parameters.Add("@Time_Sort", SqlDbType.DateTime).Value = System.DBNull.Value;
                else
                    CM.Parameters.Add("@Time_Sort", SqlDbType.DateTime).Value = this.Time_Sort;

                CM.Parameters.Add("@NameClass", SqlDbType.NVarChar).Value = this.NameClass;
                CM.Parameters.Add("@Description", SqlDbType.NVarChar).Value = this.Description;
                CM.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;

                CN.Open();
                CM.ExecuteNonQuery();
                // Returns 1 whenever the command completes, whatever the number of rows affected.
                return (1);
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        public int doUpdate()
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand(st_SYS_LogErr_Update, CN);
            CM.CommandType = CommandType.StoredProcedure;

            try
            {
                CN.Open();

                CM.Parameters.Add("@Id_find", SqlDbType.Int).Value = this.Id_find;

                // Same NULL rule for an unset Time_Sort as in doInsert.
                if (this.Time_Sort.Year == 1)
                    CM.Parameters.Add("@Time_Sort", SqlDbType.DateTime).Value = System.DBNull.Value;
                else
                    CM.Parameters.Add("@Time_Sort", SqlDbType.DateTime).Value = this.Time_Sort;

                CM.Parameters.Add("@NameClass", SqlDbType.NVarChar).Value = this.NameClass;
                CM.Parameters.Add("@Description", SqlDbType.NVarChar).Value = this.Description;
                CM.ExecuteNonQuery();
                return (1);
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Changes a row's Id from the old key to the new one through a parameterised text command.
        /// </summary>
        public static int doUpdate_KEY(string Key_Id_Old, string Key_Id_New)
        {
            SqlConnection CN = new AccessDB().Conn;
            string strSQL = "Update " + TABLE_NAME + " Set " +
                    fn_Id + "=@Id_New " +
                    "Where " + fn_Id + "=@Id_old";
            SqlCommand CM = new SqlCommand(strSQL, CN);
            CM.CommandType = CommandType.Text;

            try
            {
                // Both keys arrive as strings but are typed Int, so ADO.NET converts them when the
                // command runs.
                CM.Parameters.Add("@Id_New", SqlDbType.Int).Value = Key_Id_New;
                CM.Parameters.Add("@Id_old", SqlDbType.Int).Value = Key_Id_Old;                
                CN.Open();
                CM.ExecuteNonQuery();
                // Returns 1 even when no row had the old key.
                return (1);
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                throw Ex;
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Sets the Hidden flag of the row chosen by Id_find.
        /// </summary>
        public int doUpdateHidden()
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand(st_SYS_LogErr_Update_Hidden, CN);
            CM.CommandType = CommandType.StoredProcedure;
            try
            {
                // Id_find is sent under the procedure's @Id parameter name.
                CM.Parameters.Add("@Id", SqlDbType.Int).Value = this.Id_find;
                CM.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;

                CN.Open();
                CM.ExecuteNonQuery();
                return (1);
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                // Failure is reported as -1 rather than an exception, so callers must check the
                // return value.
                return (-1);
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        /// <summary>
        /// Deletes the row whose key equals Id_find. It returns 1 when the command completes, and
        /// on a SqlException it logs the error and returns -1 instead of throwing.
        /// </summary>
        public int doDelete()
        {
            SqlConnection CN = new AccessDB().Conn;
            SqlCommand CM = new SqlCommand(st_SYS_LogErr_Delete, CN);
            CM.CommandType = CommandType.StoredProcedure;
            try
            {
                CM.Parameters.Add("@Id", SqlDbType.Int).Value = this.Id_find;
                CN.Open();
                CM.ExecuteNonQuery();
                return (1);
            }
            catch (SqlException Ex)
            {
                new Log_DB().setLog(TABLE_NAME, Ex.Message);
                return (-1);
            }
            finally
            {
                if (CM != null) CM.Dispose();
                if (CN != null) CN.Close();
            }
        }
        #endregion
    }
}
