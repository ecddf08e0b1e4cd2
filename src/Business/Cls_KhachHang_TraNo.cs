/*
 * Reads and writes customer repayment records in the tbKhachHang_TraNo SQL Server table through
 * stored procedures, a few inline queries, and the shared DBcommon and MyDateTime helpers. Each
 * method opens its own SqlConnection from AccessDB, runs one command, and closes the connection in
 * its finally block, so no connection or transaction is shared between calls. Static methods take
 * their inputs as arguments, while doInsert, doUpdate, doUpdateHidden, doDelete and the instance
 * Exits_Key read the object's properties, which must be set first. Most failures are logged with
 * MyLog.Log_DB under TABLE_NAME and rethrown, but some methods return null or -1 instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
using RenviRex;

namespace Library.Business
{
    /// <summary>
    /// Holds one repayment row in its properties and offers static query helpers over the whole
    /// table. Two keys are kept apart: ID is the key sent by the instance Exits_Key, while ID_find
    /// picks the row that doUpdate, doUpdateHidden and doDelete act on.
    /// </summary>
    public class Cls_KhachHang_TraNo
    {
        #region "Properties"
        //----------------------------------------------------------------------
        //----------------------------------------------------------------------
        protected const string st_KhachHang_TraNo_Insert = "st_KhachHang_TraNo_Insert"; //insert in System
        protected const string st_KhachHang_TraNo_Update = "st_KhachHang_TraNo_Update"; //update in System
        protected const string st_KhachHang_TraNo_Update_Hidden = "st_KhachHang_TraNo_Update_Hidden"; //update in System
        protected const string st_KhachHang_TraNo_Delete = "st_KhachHang_TraNo_Delete"; //delete in System
        protected const string st_KhachHang_TraNo_SelectAll = "st_KhachHang_TraNo_SelectAll";
        protected const string st_KhachHang_TraNo_SelectAll_Key = "st_KhachHang_TraNo_SelectAll_Key";
        protected const string st_KhachHang_TraNo_SelectByID = "st_KhachHang_TraNo_SelectByID";
        protected const string st_KhachHang_TraNo_SelectByID_Stand = "st_KhachHang_TraNo_SelectByID_Stand";
        /// <summary>
        /// Serves as the tag for every log entry and also as the table name in
        /// GetKhachHang_By_MaKhachHang. The other inline queries spell tbKhachHang_TraNo out, so
        /// renaming the table means changing those strings as well as this constant.
        /// </summary>
        protected const string TABLE_NAME = "tbKhachHang_TraNo";
        //---------------------Fields---------------------------

        public const string fn_ID = "ID";
        /// <summary>
        /// Each fn_ constant is a column name and its len_ partner is that column's length. Within
        /// this class only len_MaKhachHang is read, as the parameter size in GetTongTienDaTra.
        /// </summary>
        public const int len_ID = 4;

        public const string fn_NgayTra = "NgayTra";
        public const int len_NgayTra = 8;

        public const string fn_MaKhachHang = "MaKhachHang";
        public const int len_MaKhachHang = 20;

        public const string fn_SoTienTra = "SoTienTra";
        public const int len_SoTienTra = 4;

        public const string fn_GhiChu = "GhiChu";
        public const int len_GhiChu = 100;

        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;

        //----------PRIVATE VARIABLES SECTION-------------
        protected string sSQL; // dung de luu cau leenh SQL
        int _iD_find;
        /// <summary>
        /// Key checked by the instance Exits_Key. doInsert does not send it, so the stored
        /// procedure or the table decides the key of a new row.
        /// </summary>
        int _iD;
        /// <summary>
        /// Stays at DateTime's default, whose Year is 1, until it is assigned. doInsert and
        /// doUpdate treat that value as "no date" and write NULL.
        /// </summary>
        DateTime _ngayTra;
        string _maKhachHang;
        int _soTienTra;
        string _ghiChu;
        bool _hidden;

        //------------------------------------------- 
        //properties
        //-------------------------------------------

        public int ID_find
        {
            get { return _iD_find; }
            set { _iD_find = value; }
        }
        public int ID
        {
            get { return _iD; }
            set { _iD = value; }
        }

        public DateTime NgayTra
        {
            get { return _ngayTra; }
            set { _ngayTra = value; }
        }

        public string MaKhachHang
        {
            get { return _maKhachHang; }
            set { _maKhachHang = value; }
        }

        public int SoTienTra
        {
            get { return _soTienTra; }
            set { _soTienTra = value; }
        }

        public string GhiChu
        {
            get { return _ghiChu; }
            set { _ghiChu = value; }
        }

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }

        #endregion

        #region "Constructor - Khoi tao"

        public Cls_KhachHang_TraNo()
        { }

        /// <summary>
        /// Fills every data field except ID and ID_find. An object built here is ready for
        /// doInsert, but ID_find must still be set before doUpdate or doDelete.
        /// </summary>
        public Cls_KhachHang_TraNo(DateTime ngaytra, string makhachhang, int sotientra, string ghichu, bool hidden)
        {
            _ngayTra = ngaytra;
            _maKhachHang = makhachhang;
            _soTienTra = sotientra;
            _ghiChu = ghichu;
            _hidden = hidden;
        }
        #endregion

        #region "1.Kiểu Trả Về Table dữ liệu DataTable"

        /// <summary>
        /// false 0, true 1 dùng hidden
        /// </summary>
        public static int countRows(bool Hidden)
        {
            // Returns the count that st_KhachHang_TraNo_Count gives for the requested Hidden flag.
            // The scalar is cast straight to int, so the procedure has to return an int.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_TraNo_Count", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                return (int)myCommand.ExecuteScalar();
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        /// <summary>
        ///  trả về true nếu tồn tại, không có trả về false
        /// </summary>
        public bool Exits_Key()
        {
            // Counts rows matching this object's ID property, not ID_find, so ID has to be set
            // before the call.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_TraNo_Count_Key", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            try
            {
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = ID;

                myConnection.Open();

                // Only a count of exactly 1 gives true. A count of 0, or of 2 or more, gives
                // false.
                if ((int)myCommand.ExecuteScalar() == 1)
                    return true;

                return false;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        public static bool Exits_Key(int key_ID)
        {
            // Works like the instance Exits_Key, but the key comes from the argument, so no object
            // is needed.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_TraNo_Count_Key", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            try
            {
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = key_ID;

                myConnection.Open();

                if ((int)myCommand.ExecuteScalar() == 1)
                    return true;

                return false;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        public static int getMaxIdAuto()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // COALESCE turns the NULL that MAX gives on an empty table into 0. An empty table
            // therefore returns 0, and a table whose largest ID is 57 returns 57.
            string sSQL = "SELECT COALESCE(MAX(ID),0) FROM tbKhachHang_TraNo";

            SqlCommand myCommand = new SqlCommand(sSQL, myConnection);
            myCommand.CommandType = CommandType.Text;
            try
            {
                myConnection.Open();
                return (int)myCommand.ExecuteScalar();
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        /// <summary>
        /// tra ve 1 dong du lieu rỗng
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // TOP 0 returns no rows, so Fill builds only the table's columns. Callers get an empty
            // DataTable with the right schema that they can add rows to.
            SqlCommand myCommand = new SqlCommand("Select Top 0 * From tbKhachHang_TraNo", myConnection);
            myCommand.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable dt = new DataTable();
                myConnection.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }
        /// <summary>
        /// lay toan bo table key
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Returns whatever columns st_KhachHang_TraNo_SelectAll_Key selects, for all rows,
            // with no filter argument.
            SqlCommand myCommand = new SqlCommand(st_KhachHang_TraNo_SelectAll_Key, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable dt = new DataTable();
                myConnection.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }
        /// <summary>
        /// tra ve cac record phu hop voi dieu kien thoi gian
        /// </summary>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                // strWhere is appended with no space or keyword added, so the caller must supply
                // both. For example, " WHERE Hidden = 0" gives "SELECT * FROM tbKhachHang_TraNo
                // WHERE Hidden = 0".
                string sSQL = "SELECT * FROM tbKhachHang_TraNo" + strWhere;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                // getDataTable_SQL_pro has already logged and rethrown the error, and this catch
                // turns it into a null result. Callers must check for null.
                return null;
            }
        }
        /// <summary>
        /// lay toan bo cac dong du lieu phu hop voi dieu kien loc have order by
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                string sSQL;
                // Trim is used only to test for blank text. A blank sort or filter adds nothing,
                // while non-blank text is used exactly as given. A null argument throws
                // NullReferenceException, which the SqlException catch does not handle.
                if (FieldSort.Trim().Length == 0)
                    FieldSort = "";
                else
                    FieldSort = " Order By " + FieldSort;

                // With strWhere "Hidden = 0" and FieldSort "NgayTra DESC", the query becomes
                // "SELECT * FROM tbKhachHang_TraNo WHERE Hidden = 0 Order By NgayTra DESC". With
                // both blank it becomes "SELECT * FROM tbKhachHang_TraNo".
                if (strWhere.Trim().Length == 0)
                    strWhere = "";
                else
                    strWhere = " WHERE " + strWhere;

                sSQL = "SELECT * FROM tbKhachHang_TraNo" + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }
        /// <summary>
        /// Thuc hien cau lenh select tra ve table,. it, get, all
        /// </summary>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Hands the whole SQL text to the st_processSQL stored procedure as one NVarChar
            // parameter. The server runs the text as given, so this method adds no filtering or
            // parameters of its own. getDataTable_Time and getDataTable_Where send their queries
            // through here.
            SqlCommand myCommand = new SqlCommand("st_processSQL", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            DataTable dt = new DataTable();
            try
            {
                myCommand.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                myConnection.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException myException)
            {
                // Unlike the other methods, this log entry includes the failing SQL text before
                // the message, so the statement that broke can be seen in the log.
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + myException.Message);
                throw myException;
            }
            finally
            {
                dt.Dispose();
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        /// <summary>
        /// lay toan bo record
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Returns every row that st_KhachHang_TraNo_SelectAll gives, with no Hidden filter.
            SqlCommand myCommand = new SqlCommand(st_KhachHang_TraNo_SelectAll, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
            DataTable dt = new DataTable();
            try
            {
                myConnection.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                dt.Dispose();
                myCommand.Dispose();
                myConnection.Close();
            }
        }
        /// <summary>
        /// lay toan bo record phu hop voi dieu kien an hien
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Hidden is sent as a bit, so false selects rows stored with 0 and true selects rows
            // stored with 1, as far as the procedure filters on it.
            SqlCommand myCommand = new SqlCommand("st_KhachHang_TraNo_SelectAll_Hidden", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
            DataTable dt = new DataTable();

            try
            {
                myConnection.Open();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                adapter.Dispose();
                dt.Dispose();
                myCommand.Dispose();
                myConnection.Close();
            }
        }
        /// <summary>
        /// lay toan bo cot kieu key
        /// </summary>
        public static DataTable getDataTable_My(int key_ID)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Returns the rows st_KhachHang_TraNo_SelectByID finds for the key. An unknown key
            // gives an empty table, not null.
            SqlCommand myCommand = new SqlCommand(st_KhachHang_TraNo_SelectByID, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myConnection.Open();
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = key_ID;

                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        public static DataTable getDataTable_With_MaKhachHang(string MaKhachHang, bool Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Filters by customer code and by the Hidden flag together. The overload without
            // Hidden calls a different procedure that ignores the flag.
            SqlCommand myCommand = new SqlCommand("st_KhachHang_TraNo_SelectByMaKhachHang", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        public static DataTable getDataTable_With_MaKhachHang(string MaKhachHang)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Uses the _All procedure, which receives no Hidden argument, for a per-customer list
            // without the flag filter.
            SqlCommand myCommand = new SqlCommand("st_KhachHang_TraNo_SelectByMaKhachHang_All", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
            try
            {
                myConnection.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                // This overload logs the error and returns null, while the Hidden overload
                // rethrows. Callers of this one must handle a null table.
                return null;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }
        #endregion

        #region "2.Kiểu Trả Về Table dữ liệu kiểu int"
        /// <summary>
        /// true bao gom record khong hien thi
        /// </summary>
        public static int countByMaKhachHang(string MaKhachHang, bool Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Counts one customer's repayment rows, with the Hidden flag passed to
            // st_KhachHang_TraNo_CountByMaKhachHang as a bit.
            SqlCommand myCommand = new SqlCommand("st_KhachHang_TraNo_CountByMaKhachHang", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                return (int)myCommand.ExecuteScalar();
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }
        #endregion


        #region "3. Can thiệp trục tiếp vào Function "

        /// <summary>
        /// lam cac cong viec khác SQL
        /// </summary>
        public static bool doSQL(string sSQL)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Runs any statement through st_processSQL with ExecuteNonQuery and ignores the
            // affected row count. It returns true whenever the statement runs, even if no row
            // changed.
            SqlCommand myCommand = new SqlCommand("st_processSQL", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch (SqlException myException)
            {
                // Errors are rethrown without a log entry, unlike the other methods, so a failed
                // statement leaves no record in the table log.
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }
        #endregion

        #region "4.Function Update và dependencies (bao gồm update và insert )"
        //----------------------------------------------------------------------
        //----------------------------------------------------------------------
        /// <returns>1: tra ve thanh cong</returns>
        public int doInsert()
        {
            // Sends NgayTra, MaKhachHang, SoTienTra, GhiChu and Hidden to the insert procedure. ID
            // and ID_find are not sent.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_TraNo_Insert, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // Year 1 means the property was never assigned, since DateTime's default is
                // 0001-01-01. In that case DBNull is written so the column gets NULL instead of
                // that date.
                if (NgayTra.Year == 1)
                    myCommand.Parameters.Add("@NgayTra", SqlDbType.DateTime).Value = DBNull.Value;
                else
                    myCommand.Parameters.Add("@NgayTra", SqlDbType.DateTime).Value = NgayTra;

                myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
                myCommand.Parameters.Add("@SoTienTra", SqlDbType.Int).Value = SoTienTra;
                myCommand.Parameters.Add("@GhiChu", SqlDbType.NVarChar).Value = GhiChu;
                myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                // Returns 1 once ExecuteNonQuery completes, whatever the row count. Failures never
                // return; they are logged and thrown.
                return 1;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }
        /// <summary>
        ///  1. tra ve cap nhat thanh cong
        /// </summary>
        public int doUpdate()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Rewrites the row picked by ID_find with the object's date, customer code, amount and
            // note.
            SqlCommand myCommand = new SqlCommand(st_KhachHang_TraNo_Update, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myConnection.Open();

                // ID_find is sent instead of ID, so the row to update is chosen by ID_find even
                // when ID holds a different value.
                myCommand.Parameters.Add("@ID_find", SqlDbType.Int).Value = ID_find;

                if (NgayTra.Year == 1)
                    myCommand.Parameters.Add("@NgayTra", SqlDbType.DateTime).Value = DBNull.Value;
                else
                    myCommand.Parameters.Add("@NgayTra", SqlDbType.DateTime).Value = NgayTra;

                myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
                myCommand.Parameters.Add("@SoTienTra", SqlDbType.Int).Value = SoTienTra;
                myCommand.Parameters.Add("@GhiChu", SqlDbType.NVarChar).Value = GhiChu;
                // Hidden is not among the parameters, so this update leaves the flag as stored.
                // doUpdateHidden changes it.
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
            
        }
        /// <summary>
        /// update lại khóa ID
        /// </summary>
        public static int doUpdate_KEY(string Key_ID_Old, string Key_ID_New)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Renumbers a row by changing its ID, using a parameterised text command instead of a
            // stored procedure. The old and new keys arrive as strings but are bound as Int
            // parameters, so both must hold integer text.
            string sSQL = "Update tbKhachHang_TraNo Set ID=@ID_New Where ID=@ID_old";
            SqlCommand myCommand = new SqlCommand(sSQL, myConnection);
            myCommand.CommandType = CommandType.Text;
            try
            {
                // Both parameters must be added before ExecuteNonQuery because the SQL text refers
                // to @ID_New and @ID_old by name. If no row has the old ID, the method still
                // returns 1.
                myCommand.Parameters.Add("@ID_New", SqlDbType.Int).Value = Key_ID_New;
                myCommand.Parameters.Add("@ID_old", SqlDbType.Int).Value = Key_ID_Old;

                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                throw myException;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        public int doUpdateHidden()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Sets only the Hidden flag of the row whose key is ID_find.
            SqlCommand myCommand = new SqlCommand(st_KhachHang_TraNo_Update_Hidden, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = ID_find;
                myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                // A SqlException is logged and reported as -1 instead of being thrown, so callers
                // must check for 1 or -1.
                return -1;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        /// <summary>
        /// tra ve cap nhat thanh cong, -1 loi he thong
        /// </summary>
        public int doDelete()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Deletes the row whose key is ID_find, not ID.
            SqlCommand myCommand = new SqlCommand(st_KhachHang_TraNo_Delete, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@ID", SqlDbType.Int).Value = ID_find;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException myException)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, myException.Message);
                // As in doUpdateHidden, a database error gives -1 instead of an exception, and a
                // key that matches no row still gives 1.
                return -1;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
            }
        }

        #endregion

        #region "5. Business Add On"
        public static DataTable GetKhachHang_By_MaKhachHang(string maKhachHang, int nam)
        {
            try
            {
                // The year is an int, so it is written into the text as digits, while the customer
                // code goes through the MaKhachHang parameter. For nam equal to N, the query is
                // "SELECT * FROM tbKhachHang_TraNo WHERE YEAR(NgayTra)=N AND
                // MaKhachHang=@MaKhachHang".
                string sql = "SELECT * FROM " + TABLE_NAME + " WHERE YEAR(" + fn_NgayTra + ")=" + nam + " AND " + fn_MaKhachHang + "=@" + fn_MaKhachHang;
                SqlParameter myparam = new SqlParameter(fn_MaKhachHang, SqlDbType.NVarChar);
                myparam.Value = maKhachHang;
                return DBcommon.GetDataTable_SQL(sql, myparam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

      
        /// <summary>
        /// lấy ra tổng tiền đã trả theo năm
        /// </summary>
        public static double GetTongTienDaTra(string maKhachHang, int nam)
        {
            try
            {
                // Sums SoTienTra for one customer and one year. The parameter is sized to
                // len_MaKhachHang, which is 20, and the year is appended as digits the same way as
                // in GetKhachHang_By_MaKhachHang.
                string sql = "select SUM(" + fn_SoTienTra + ") as SoTienTra from tbKhachHang_TraNo  Where " + fn_MaKhachHang + "=@" + fn_MaKhachHang + " AND Year(" + fn_NgayTra + ")=" + nam;
                SqlParameter MaKhach = new SqlParameter(fn_MaKhachHang, SqlDbType.NVarChar,len_MaKhachHang);
                MaKhach.Value = maKhachHang;
                string tongtien = DBcommon.GetValue_SQL(sql, MaKhach);
                if (tongtien == "") tongtien = "0";
                return Convert.ToDouble(tongtien);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static DataTable GetKhachHangTraNo_By_NgayTra(DateTime tuNgay, DateTime denNgay)
        {
            try
            {
                // Reads from the v_KhachHang_TraNo_Has_TenKhachHang view, not the table. The
                // date-range condition on NgayTra comes from MyDateTime.BuilDateWhere_Between.
                string sql = "SELECT * FROM v_KhachHang_TraNo_Has_TenKhachHang WHERE " + MyDateTime.BuilDateWhere_Between(fn_NgayTra);
                // The two parameters are named TuNgay and DenNgay and are bound by name, so the
                // condition built for NgayTra must refer to exactly those names.
                SqlParameter _TuNgay = new SqlParameter("TuNgay", SqlDbType.DateTime);
                _TuNgay.Value = tuNgay;
                SqlParameter _DenNgay = new SqlParameter("DenNgay", SqlDbType.DateTime);
                _DenNgay.Value = denNgay;
                return DBcommon.GetDataTable_SQL(sql, _TuNgay, _DenNgay);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion



    }

}
