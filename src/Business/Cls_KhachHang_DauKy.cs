/*
 * Reads and writes the opening balance rows of tbKhachHang_DauKy, one row per ID holding
 * MaKhachHang, Nam, SoDuDauKy and Hidden. Static methods query the table or the
 * v_KhachHang_DauKy_SoDuDauKy view, through DBcommon, stored procedures or free SQL text passed to
 * st_processSQL. Instance methods doInsert, doUpdate, doUpdateHidden and doDelete send the
 * object's property values, so callers fill the properties first, including ID_find for the row to
 * change or remove. Most methods that open their own connection build it from new AccessDB().Conn
 * and close it in finally. On a SqlException they log TABLE_NAME and the message through Log_DB
 * before rethrowing, though a few return null or -1 instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
using MyLog;

namespace Library.Business
{
    /// <summary>
    /// Acts both as a row object, whose properties feed the instance methods, and as a holder of
    /// static queries that need no instance.
    /// </summary>
    public class Cls_KhachHang_DauKy
    {
        #region Init
        /// <summary>
        /// Stored procedure names used by the methods below, where a procedure is called by its
        /// name rather than by a literal.
        /// </summary>
        protected const string st_KhachHang_DauKy_Insert = "st_KhachHang_DauKy_Insert";
        protected const string st_KhachHang_DauKy_Update = "st_KhachHang_DauKy_Update";
        protected const string st_KhachHang_DauKy_Update_Hidden = "st_KhachHang_DauKy_Update_Hidden";
        protected const string st_KhachHang_DauKy_Delete = "st_KhachHang_DauKy_Delete";
        protected const string st_KhachHang_DauKy_SelectAll = "st_KhachHang_DauKy_SelectAll";
        protected const string st_KhachHang_DauKy_SelectAll_Key = "st_KhachHang_DauKy_SelectAll_Key";
        protected const string st_KhachHang_DauKy_SelectByID = "st_KhachHang_DauKy_SelectByID";
        protected const string st_KhachHang_DauKy_SelectByID_Stand = "st_KhachHang_DauKy_SelectByID_Stand";
        /// <summary>
        /// Table name written to the Log_DB log on every logged SqlException; the SQL texts in this
        /// class spell the table name out and do not read this constant.
        /// </summary>
        protected const string TABLE_NAME = "tbKhachHang_DauKy";
        protected string sSQL;
        /// <summary>
        /// Each fn_ constant is a column name and the matching len_ constant is its size;
        /// len_MaKhachHang (20) sets the NVarChar size of the parameter in
        /// Count_MaKhachHang_And_Nam.
        /// </summary>
        public const string fn_ID = "ID";
        public const int len_ID = 4;
        public const string fn_MaKhachHang = "MaKhachHang";
        public const int len_MaKhachHang = 20;
        public const string fn_Nam = "Nam";
        public const int len_Nam = 4;
        public const string fn_SoDuDauKy = "SoDuDauKy";
        public const int len_SoDuDauKy = 4;
        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;
        /// <summary>
        /// Row ID targeted by doUpdate, doUpdateHidden and doDelete, kept apart from _iD, which
        /// only the instance Exits_Key reads.
        /// </summary>
        private int _iD_find;
        private int _iD;
        private string _maKhachHang;
        private int _nam;
        private int _soDuDauKy;
        private bool _hidden;
        #endregion

        #region Update NEW
        /// <summary>
        /// Returns the view rows for one year, with columns beyond the base table as the method
        /// name indicates.
        /// </summary>
        public static DataTable GetData_Has_TenKhachHang_And_MoTaKKH(int nam)
        {
            try
            {
                // Because nam is an int, the inlined value is digits only, e.g. nam = 42 gives
                // "... WHERE Nam=42".
                string sqlstr = "Select * From v_KhachHang_DauKy_SoDuDauKy WHERE Nam=" + nam;
                return DBcommon.GetDataTable_SQL(sqlstr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static void XoaSoDuDauKy_Nam(int nam)
        {
            try
            {
                // Removes every row of that year for all customers, whatever their Hidden flag,
                // since only Nam is filtered.
                string sqlstr = "DELETE FROM tbKhachHang_DauKy WHERE Nam=" + nam;
                DBcommon.doSQL(sqlstr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Counts the rows for one customer code in one year, e.g. before inserting, to see whether
        /// that pair already has an opening balance.
        /// </summary>
        public static int Count_MaKhachHang_And_Nam(string maKhachHang, int nam)
        {
            try
            {
                // The customer code is sent as a parameter while the year is inlined as digits.
                string sqlstr = "Select Count(*) From tbKhachHang_DauKy WHERE MaKhachHang=@MaKhachHang AND  Nam=" + nam;
                SqlParameter[] mPara = {
						new SqlParameter(Cls_KhachHang_DauKy.fn_MaKhachHang, SqlDbType.NVarChar, Cls_KhachHang_DauKy.len_MaKhachHang)
				    };
                mPara[0].Value = maKhachHang;
                // The scalar passes through Int16 before widening to int, so a count above 32767
                // makes Convert throw OverflowException.
                return Convert.ToInt16(DBcommon.GetValue_SQL(sqlstr, mPara));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Contructor
        /// <summary>
        /// Tham chiếu đến ID của dòng cần cập nhập hoặc xóa.
        /// </summary>
        public int ID_find
        {
            get { return _iD_find; }
            set { _iD_find = value; }
        }
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        /// <summary>
        /// MaKhachHang
        /// </summary>
        public string MaKhachHang
        {
            get { return _maKhachHang; }
            set { _maKhachHang = value; }
        }

        /// <summary>
        /// Nam
        /// </summary>
        public int Nam
        {
            get { return _nam; }
            set { _nam = value; }
        }

        /// <summary>
        /// SoDuDauKy
        /// </summary>
        public int SoDuDauKy
        {
            get { return _soDuDauKy; }
            set { _soDuDauKy = value; }
        }

        /// <summary>
        /// Hidden
        /// </summary>
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }

        /// <summary>
        /// Constructor class.
        /// </summary>
        public Cls_KhachHang_DauKy()
        {
        }

        /// <summary>
        /// Fills the data columns only; ID and ID_find stay at 0 until set, which suits doInsert,
        /// as it sends no ID.
        /// </summary>
        public Cls_KhachHang_DauKy(string makhachhang, int nam, int sodudauky, bool hidden)
        {
            _maKhachHang = makhachhang;
            _nam = nam;
            _soDuDauKy = sodudauky;
            _hidden = hidden;
        }
        #endregion

        #region Static & Non Static Method Helper
        /// <summary>
        /// Counts rows through st_KhachHang_DauKy_Count, filtered by the Hidden bit.
        /// </summary>
        public static int countRows(Boolean Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_DauKy_Count", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                // The unboxing cast needs the procedure to return an int scalar; a null result
                // would throw NullReferenceException here.
                return (int)myCommand.ExecuteScalar();
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Reads the ID property, not ID_find, so a caller checking the row to update must copy the
        /// key into ID first.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_DauKy_Count_Key", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = ID;
                myConnection.Open();
                // True only when the count is exactly 1; a count of 0 or of 2 or more both give
                // false.
                if ((int)myCommand.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Same check as the instance overload but with the key passed in, so no object is needed.
        /// </summary>
        public static bool Exits_Key(int key_ID)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_DauKy_Count_Key", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = key_ID;
                myConnection.Open();
                if ((int)myCommand.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// COALESCE turns the NULL that MAX returns on an empty table into 0, e.g. IDs 3 and 7 give
        /// 7, and no rows give 0.
        /// </summary>
        public static int getMaxIdAuto()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            string sqlStr = "SELECT COALESCE(MAX(ID),0) FROM tbKhachHang_DauKy";
            SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
            myCommand.CommandType = CommandType.Text;
            try
            {
                myConnection.Open();
                return (int)myCommand.ExecuteScalar();
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// TOP 0 returns no rows but the full column schema, giving an empty DataTable shaped like
        /// tbKhachHang_DauKy for building rows in memory.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("Select Top 0 * From tbKhachHang_DauKy", myConnection);
            myCommand.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                DataTable myTable = new DataTable();
                myConnection.Open();
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Fills a table from st_KhachHang_DauKy_SelectAll_Key; the columns returned depend on that
        /// procedure.
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_DauKy_SelectAll_Key, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                DataTable myTable = new DataTable();
                myConnection.Open();
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// strWhere is appended with no separator, so it must begin with its own space and keyword,
        /// e.g. " WHERE Nam=5"; an empty string selects the whole table.
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string sqlStr = "SELECT * FROM tbKhachHang_DauKy" + strWhere;
                return getDataTable_SQL_pro(sqlStr);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a SELECT from bare clause bodies; blank or whitespace-only arguments drop the
        /// clause, and null arguments throw NullReferenceException at Trim, which the catch below
        /// does not handle.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // E.g. FieldSort "MaKhachHang" and strWhere "Nam=5" yield "SELECT * FROM
                // tbKhachHang_DauKy WHERE Nam=5 Order By MaKhachHang".
                if (FieldSort.Trim().Length == 0) FieldSort = ""; else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0) strWhere = ""; else strWhere = " WHERE " + strWhere;
                string sqlStr = "SELECT * FROM tbKhachHang_DauKy" + strWhere + FieldSort;
                return getDataTable_SQL_pro(sqlStr);
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs any SELECT text through the st_processSQL procedure, which receives the whole
        /// statement as one NVarChar parameter, and returns the filled table.
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_processSQL", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            DataTable myTable = new DataTable();
            try
            {
                myCommand.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                myConnection.Open();
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (SqlException exSql)
            {
                // The log entry includes the failing SQL text, unlike the other methods, which log
                // only the message.
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myTable != null) myTable.Dispose();
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Returns every row produced by st_KhachHang_DauKy_SelectAll.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_DauKy_SelectAll, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            try
            {
                myConnection.Open();
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myTable != null) myTable.Dispose();
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Returns the rows whose Hidden bit matches the argument, via
        /// st_KhachHang_DauKy_SelectAll_Hidden.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_DauKy_SelectAll_Hidden", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
            DataTable myTable = new DataTable();
            try
            {
                myConnection.Open();
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myAdapter != null) myAdapter.Dispose();
                if (myTable != null) myTable.Dispose();
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Returns the row for one ID from st_KhachHang_DauKy_SelectByID, as an empty table when
        /// the ID does not exist.
        /// </summary>
        public static DataTable getDataTable_My(int key_ID)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_DauKy_SelectByID, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myConnection.Open();
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = key_ID;
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                DataTable myTable = new DataTable();
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Returns one customer's rows filtered by the Hidden bit.
        /// </summary>
        public static DataTable getDataTable_With_MaKhachHang(string MaKhachHang, bool Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_DauKy_SelectByMaKhachHang", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                DataTable myTable = new DataTable();
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Sends no Hidden parameter, so the rows are filtered only by customer code, by whatever
        /// rule st_KhachHang_DauKy_SelectByMaKhachHang_All applies.
        /// </summary>
        public static DataTable getDataTable_With_MaKhachHang(string MaKhachHang)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_DauKy_SelectByMaKhachHang_All", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
            try
            {
                myConnection.Open();
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                DataTable myTable = new DataTable();
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                // Unlike the Hidden overload, a database error here is logged and returned as
                // null, so callers must test for null rather than catch.
                return null;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Counts one customer's rows with the given Hidden bit; the same int unboxing rule as
        /// countRows applies to the scalar.
        /// </summary>
        public static int countByMaKhachHang(string MaKhachHang, bool Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_DauKy_CountByMaKhachHang", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                return (int)myCommand.ExecuteScalar();
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Executes a statement that returns no rows through st_processSQL; it reports true on
        /// success, and a SqlException is rethrown without the Log_DB entry the other methods
        /// write.
        /// </summary>
        public static Boolean doSQL(string sSQL)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_processSQL", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch (SqlException exSql)
            {
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Inserts the current property values; no ID is sent, so whatever ID the new row gets is
        /// decided by st_KhachHang_DauKy_Insert, and getMaxIdAuto can read the highest one
        /// afterwards.
        /// </summary>
        public int doInsert()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_DauKy_Insert, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
                myCommand.Parameters.Add("@Nam", SqlDbType.Int).Value = Nam;
                myCommand.Parameters.Add("@SoDuDauKy", SqlDbType.Int).Value = SoDuDauKy;
                myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                myConnection.Open();
                myCommand.ExecuteNonQuery();
                // 1 is the only value returned, since any SqlException is rethrown rather than
                // turned into a code.
                return 1;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Rewrites MaKhachHang, Nam and SoDuDauKy of the row whose ID equals ID_find; Hidden is
        /// not sent, so changing it needs doUpdateHidden.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_DauKy_Update, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myConnection.Open();
                myCommand.Parameters.Add("@ID_find", SqlDbType.Int).Value = ID_find;
                myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
                myCommand.Parameters.Add("@Nam", SqlDbType.Int).Value = Nam;
                myCommand.Parameters.Add("@SoDuDauKy", SqlDbType.Int).Value = SoDuDauKy;

                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Changes a row's ID from the old key to the new one with a direct UPDATE; both keys
        /// arrive as strings and are bound to Int parameters, so they must hold integer text.
        /// </summary>
        public static int doUpdate_KEY(string Key_ID_Old, string Key_ID_New)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            string sqlStr = "Update tbKhachHang_DauKy Set ID=@ID_New Where ID=@ID_old";
            SqlCommand myCommand = new SqlCommand(sqlStr, myConnection);
            myCommand.CommandType = CommandType.Text;
            try
            {
                myCommand.Parameters.Add("@ID_New", SqlDbType.Int).Value = Key_ID_New;
                myCommand.Parameters.Add("@ID_old", SqlDbType.Int).Value = Key_ID_Old;

                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                throw exSql;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Sets only the Hidden bit of the row whose ID equals ID_find.
        /// </summary>
        public int doUpdateHidden()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_DauKy_Update_Hidden, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // The procedure's @ID parameter receives ID_find, not the ID property.
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = ID_find;
                myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                // Returns -1 after logging instead of throwing, so callers tell failure from
                // success (1) by the return value.
                return -1;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }

        /// <summary>
        /// Deletes the row whose ID equals ID_find through st_KhachHang_DauKy_Delete.
        /// </summary>
        public int doDelete()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_DauKy_Delete, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = ID_find;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException exSql)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, exSql.Message);
                // A failed delete is logged and reported as -1 rather than thrown, matching
                // doUpdateHidden.
                return -1;
            }
            finally
            {
                if (myCommand != null) myCommand.Dispose();
                if (myConnection != null) myConnection.Close();
            }
        }
        #endregion
    }
}
