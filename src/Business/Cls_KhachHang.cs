/*
 * Reads and writes customer records in table tbKhachHang, mostly through stored procedures and a
 * few direct SQL statements. Instance members carry one customer's column values for doInsert,
 * doUpdate, doUpdateHidden and doDelete. For the last three, MaKhachHang_find picks the stored row
 * and MaKhachHang holds the value written. The static methods query, count or run SQL without
 * needing an instance. Each data call opens its own connection from AccessDB, and many log a
 * SqlException through Log_DB under the table name before rethrowing it; a few return null or -1
 * instead. Free-form SQL text is handed to stored procedure st_processSQL by getDataTable_SQL_pro
 * and doSQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
using MyLog;
namespace Library.Business
{
    /// <summary>
    /// Holds one customer's fields for the instance write methods. Set MaKhachHang_find to the
    /// stored key before calling doUpdate, doUpdateHidden or doDelete, because those methods locate
    /// the row by it and not by MaKhachHang.
    /// </summary>
    public class Cls_KhachHang
    {
        #region Common
        protected string sSQL;
        /// <summary>
        /// These stored procedure names are used as command text with CommandType.StoredProcedure.
        /// Other procedures, such as st_KhachHang_Count and st_processSQL, are named inline inside
        /// their methods.
        /// </summary>
        protected const string st_KhachHang_Insert = "st_KhachHang_Insert";
        protected const string st_KhachHang_Update = "st_KhachHang_Update";
        protected const string st_KhachHang_Update_Hidden = "st_KhachHang_Update_Hidden";
        protected const string st_KhachHang_Delete = "st_KhachHang_Delete";
        protected const string st_KhachHang_SelectAll = "st_KhachHang_SelectAll";
        protected const string st_KhachHang_SelectAll_Key = "st_KhachHang_SelectAll_Key";
        protected const string st_KhachHang_SelectByID = "st_KhachHang_SelectByID";
        protected const string st_KhachHang_SelectByID_Stand = "st_KhachHang_SelectByID_Stand";
        /// <summary>
        /// The table name is used in the direct SQL text built here and as the source tag on every
        /// Log_DB entry this class writes.
        /// </summary>
        protected const string TABLE_NAME = "tbKhachHang";

        #endregion

        /*====================================================================================
* Function Name : GetTenKhachHang
* Input : string maKhachHang
* Output : string
* Description : Hàm lấy tên khách hàng theo mã khách hàng.
*======================================================================================*/
        public static string GetTenKhachHang(string maKhachHang)
        {
            // Any failure returns an empty string. That includes an SQL error and a key with no
            // row, where Rows[0] throws. Callers therefore cannot tell a missing customer from a
            // blank name.
            try
            {
                DataTable dt = getDataTable_My(maKhachHang);
                // Only the first row is read. The lookup goes through getDataTable_My(string),
                // which runs procedure st_KhachHang_SelectByID.
                return dt.Rows[0][fn_TenKhachHang].ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Hàm lấy danh sách khách hàng cho combo
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable Get_KhachHang_Combo()
        {
            // The view is read with no error handling here, so any exception from DBcommon reaches
            // the caller unchanged.
            return DBcommon.GetDataTable_SQL("SELECT * FROM v_KhachHang_Combo");
        }

        /// <summary>
        /// Hàm lấy danh sách khách hàng chưa mua hàng có nợ đầu kỳ
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable GetKhachHang_ChuaMuaHang_Has_NoDauKu()
        {
            try
            {
                // Exceptions pass to the caller as they are; nothing is logged in this method.
                return DBcommon.getDataTable_produce("uc_KhachHang_ChuaMuaHang_Has_NoDauKy");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Hàm lấy số dư đầu kỳ của khách hàng theo năm
        /// </summary>
        /// <param name="maKhachHang">NVarchar</param>
        /// <param name="nam">Int</param>
        /// <returns>Double</returns>
        public static double GetNoDauKy(string maKhachHang, int nam)
        {
            try
            {
                // The customer key goes in as a parameter, while the year is appended as integer
                // text. The query therefore filters on exactly one key and one year.
                string strSQL = "SELECT SoDuDauKy FROM tbKhachHang_DauKy WHERE MaKhachHang=@MaKhachHang AND Nam=" + nam;
                // The parameter is named by fn_MaKhachHang and sized by len_MaKhachHang (20),
                // which matches the column's NVARCHAR(20).
                SqlParameter para = new SqlParameter(fn_MaKhachHang, SqlDbType.NVarChar, len_MaKhachHang);
                para.Value = maKhachHang;
                string value = DBcommon.GetValue_SQL(strSQL, new SqlParameter[] { para });
                if (value == string.Empty) return 0;
                return Convert.ToDouble(value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Properties Variables
        /// <summary>
        /// HIDDEN
        /// </summary>
        public const string fn_Hidden = "Hidden";
        /// <summary>
        /// DATATYPE BIT
        /// </summary>
        public const int len_Hidden = 1;
        private bool _hidden;
        /// <summary>
        /// DATATYPE NVARCHAR(20) NOT NULL
        /// </summary>
        public const string fn_MaKhachHang = "MaKhachHang";
        /// <summary>
        /// Of the len_ constants, only len_MaKhachHang is used in this class, to size the parameter
        /// in GetNoDauKy.
        /// </summary>
        public const int len_MaKhachHang = 20;
        private string _maKhachHang;
        /// <summary>
        /// Key of the existing row to change. It is kept separate from _maKhachHang so that
        /// doUpdate can locate a row by its old key and write a new key in the same call.
        /// </summary>
        private string _maKhachHang_find;
        /// <summary>
        /// DATATYPE NVARCHAR(120) NOT NULL
        /// </summary>
        public const string fn_TenKhachHang = "TenKhachHang";
        public const int len_TenKhachHang = 120;
        private string _tenKhachHang;
        /// <summary>
        /// DATATYPE INT
        /// </summary>
        public const string fn_LoaiKhachHang = "LoaiKhachHang";
        /// <summary>
        /// 4 is the storage size in bytes of a SQL Server INT, not a character length.
        /// </summary>
        public const int len_LoaiKhachHang = 4;
        private int _loaiKhachHang;
        /// <summary>
        /// DATATYPE NVARCHAR(150) NULL
        /// </summary>
        public const string fn_DiaChi = "DiaChi";
        public const int len_DiaChi = 150;
        private string _diaChi;
        /// <summary>
        /// DATATYPE NVARCHAR(50) NULL
        /// </summary>
        public const string fn_DienThoai = "DienThoai";
        public const int len_DienThoai = 50;
        private string _dienThoai;
        /// <summary>
        /// DATATYPE FLOAT
        /// </summary>
        public const string fn_NoDauKy = "NoDauKy";
        /// <summary>
        /// 8 is the storage size in bytes of a SQL Server FLOAT.
        /// </summary>
        public const int len_NoDauKy = 8;
        private double _noDauKy;

        #endregion

        /// <summary>
        /// Set this to the currently stored key before doUpdate, doUpdateHidden or doDelete.
        /// Neither constructor fills it.
        /// </summary>
        public string MaKhachHang_find
        {
            set { _maKhachHang_find = value; }
            get { return _maKhachHang_find; }
        }
        /// <summary>
        /// Value written by doInsert and doUpdate. In doUpdate, making it differ from
        /// MaKhachHang_find changes the row's key.
        /// </summary>
        public string MaKhachHang
        {
            set { _maKhachHang = value; }
            get { return _maKhachHang; }
        }
        public string TenKhachHang
        {
            set { _tenKhachHang = value; }
            get { return _tenKhachHang; }
        }
        public int LoaiKhachHang
        {
            set { _loaiKhachHang = value; }
            get { return _loaiKhachHang; }
        }
        public string DiaChi
        {
            set { _diaChi = value; }
            get { return _diaChi; }
        }
        public string DienThoai
        {
            set { _dienThoai = value; }
            get { return _dienThoai; }
        }
        public double NoDauKy
        {
            set { _noDauKy = value; }
            get { return _noDauKy; }
        }
        public bool Hidden
        {
            set { _hidden = value; }
            get { return _hidden; }
        }

        /// <summary>
        /// Khởi tạo giá trị mặc định cho lớp
        /// </summary>
        public Cls_KhachHang()
        {
        }
        /// <summary>
        /// Khởi tạo có tham số
        /// </summary>
        /// <param name="makhachhang">NVarchar</param>
        /// <param name="tenkhachhang">NVarchar</param>
        /// <param name="loaikhachhang">Int</param>
        /// <param name="diachi">NVarchar</param>
        /// <param name="dienthoai">NVarchar</param>
        /// <param name="nodauky">Float</param>
        /// <param name="hidden">Bit</param>
        public Cls_KhachHang(string makhachhang, string tenkhachhang, int loaikhachhang, string diachi, string dienthoai, double nodauky, bool hidden)
        {
            // MaKhachHang_find is not set here and stays null. An object built with this
            // constructor still needs it assigned before any update or delete.
            _maKhachHang = makhachhang;
            _tenKhachHang = tenkhachhang;
            _loaiKhachHang = loaikhachhang;
            _diaChi = diachi;
            _dienThoai = dienthoai;
            _noDauKy = nodauky;
            _hidden = hidden;
        }

        #region Data access methods
        /// <summary>
        /// Hàm lấy ra giá trị tổng số dòng
        /// </summary>
        /// <param name="Hidden">Bit</param>
        /// <returns>Int</returns>
        public static int countRows(Boolean Hidden)
        {
            // Each call gets a fresh connection from AccessDB and closes it in finally, so no
            // connection is shared between calls or between methods of this class.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_Count", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@Hidden", System.Data.SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                // The cast requires the procedure's scalar to be a SQL int; a value of any other
                // type throws InvalidCastException.
                return (int)myCommand.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                // Only SqlException is logged, tagged with the table name, and then rethrown.
                // Other exceptions skip the log but still go through the finally cleanup.
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                // This cleanup runs on both the return path and the rethrow path, so the command
                // is disposed and the connection closed either way.
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end countRows

        /// <summary>
        /// Hàm kiểm tra tồn tại khóa
        /// </summary>
        /// <returns>Bool</returns>
        public Boolean Exits_Key()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_Count_Key", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // This overload checks the value in the instance's MaKhachHang, not
                // MaKhachHang_find.
                myCommand.Parameters.Add("@MaKhachHang", System.Data.SqlDbType.NVarChar).Value = MaKhachHang;
                myConnection.Open();
                // Returns true only when the count is exactly 1. A count of 0, or of 2 or more,
                // gives false.
                if ((int)myCommand.ExecuteScalar() == 1) return true;
                else return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end Exits_Key
        /// <summary>
        /// Hàm kiểm tra tồn tại khóa
        /// </summary>
        /// <returns>Bool</returns>
        public static Boolean Exits_Key(string key_MaKhachHang)
        {
            // Performs the same count check as the instance overload, but takes the key as an
            // argument, so no customer object is needed.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_Count_Key", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myCommand.Parameters.Add("@MaKhachHang", System.Data.SqlDbType.NVarChar).Value = key_MaKhachHang;
                myConnection.Open();
                if ((int)myCommand.ExecuteScalar() == 1) return true;
                else return false;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end Exits_Key
        /// <summary>
        /// Hàm thực thi câu lệnh SQL (DataTable rỗng)
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Top 0 returns the table's columns with no rows. The result is an empty DataTable
            // that carries the schema of tbKhachHang.
            SqlCommand myCommand = new SqlCommand("Select Top 0 * From " + TABLE_NAME, myConnection);
            myCommand.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable tb = new DataTable();
                myConnection.Open();
                adapter.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end getDataTable_NULL
        /// <summary>
        /// Hàm thực thi câu lệnh SQL
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable getDataTable_My_Key()
        {
            // Follows the same open, fill, close pattern as getDataTable_My, but the rows come
            // from procedure st_KhachHang_SelectAll_Key.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_SelectAll_Key, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable tb = new DataTable();
                myConnection.Open();
                adapter.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end getDataTable_My_Key
        /*====================================================================================
* Function Name : getDataTable_Time
* Input : string strWhere
* Output : DATATABLE
*======================================================================================*/
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string strSQL;
                // strWhere is appended with no separator or keyword, so it must begin with a space
                // and contain WHERE itself. For example, ' WHERE Hidden=0' gives 'SELECT * FROM
                // tbKhachHang WHERE Hidden=0', and an empty string selects every row.
                strSQL = "SELECT * FROM " + TABLE_NAME + strWhere;
                return getDataTable_SQL_pro(strSQL);
            }
            catch (SqlException)
            {
                // getDataTable_SQL_pro has already logged the SqlException before rethrowing it.
                // This catch only turns the failure into a null result, which callers must check.
                return null;
            }
        }
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                string strSQL;
                string sWhere, sOrderBy;
                // A blank or whitespace sort string or filter string drops its clause. A null
                // string throws NullReferenceException at Trim, and that exception is not caught
                // here.
                if (FieldSort.Trim().Length == 0)
                    sOrderBy = "";
                else
                    sOrderBy = " Order By " + FieldSort;

                if (strWhere.Trim().Length == 0)
                    sWhere = "";
                else
                    sWhere = " WHERE " + strWhere;

                // With strWhere 'Hidden=0' and FieldSort 'TenKhachHang', the text becomes 'SELECT
                // * FROM tbKhachHang WHERE Hidden=0 Order By TenKhachHang'. With both strings
                // blank, it is just 'SELECT * FROM tbKhachHang'.
                strSQL = "SELECT * FROM " + TABLE_NAME + sWhere + sOrderBy;
                return getDataTable_SQL_pro(strSQL);
            }
            catch (SqlException)
            {
                return null;
            }
        }
        /// <summary>
        /// Hàm thực thi câu lệnh SQL
        /// </summary>
        /// <param name="sSQL">NVarchar</param>
        /// <returns>DataTable</returns>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // The statement is not run as command text. It is passed as the @sSQL parameter to
            // stored procedure st_processSQL, and the rows that procedure returns fill the table.
            SqlCommand myCommand = new SqlCommand("st_processSQL", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            DataTable tb = new DataTable();
            try
            {
                myCommand.Parameters.Add("@sSQL", System.Data.SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                myConnection.Open();
                adapter.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                // The log entry puts the failing statement in front of the error message, whereas
                // the other methods log only the message.
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                throw ex;
            }
            finally
            {
                if (tb != null)
                {
                    tb.Dispose();
                    tb = null;
                }
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end getDataTable_SQL
        /// <summary>
        /// Hàm thực thi câu lệnh SQL
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable getDataTable_My()
        {
            // Returns every row that st_KhachHang_SelectAll gives. The overload that takes a key
            // narrows the result to one customer through st_KhachHang_SelectByID.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_SelectAll, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
            DataTable tb = new DataTable();
            try
            {
                myConnection.Open();
                adapter.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (tb != null)
                {
                    tb.Dispose();
                    tb = null;
                }
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end getDataTable_My
        /// <summary>
        ///  Hàm lấy danh sách khách hàng theo trạng thái ẩn
        /// </summary>
        /// <param name="Hidden">Bit</param>
        /// <returns>DataTable</returns>
        public static DataTable getDataTable_Hidden(Boolean Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_SelectAll_Hidden", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            // The Hidden flag is passed to the procedure, so callers can request hidden and
            // visible customers separately.
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
            DataTable tb = new DataTable();
            try
            {
                myConnection.Open();
                adapter.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                // This method also disposes the adapter in finally. The other readers in this
                // class do not dispose their adapters explicitly.
                if (adapter != null)
                {
                    adapter.Dispose();
                    adapter = null;
                }
                if (tb != null)
                {
                    tb.Dispose();
                    tb = null;
                }
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end getDataTable_Hidden
        /// <summary>
        /// Hàm thực thi câu lệnh SQL
        /// </summary>
        /// <returns>DataTable</returns>
        public static DataTable getDataTable_My(string key_MaKhachHang)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_SelectByID, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // The connection opens before the parameter is added. The order has no effect,
                // because nothing executes until Fill.
                myConnection.Open();
                myCommand.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = key_MaKhachHang;
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable tb = new DataTable();
                adapter.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end getDataTable_My

        /// <summary>
        /// Hàm dùng để chọn combo Khách hàng theo LoaiKhachHang
        /// </summary>
        /// <param name="LoaiKhachHang">Int</param>
        /// <param name="Hidden">Bit</param>
        /// <returns>DataTable</returns>
        public static DataTable getDataTable_With_LoaiKhachHang(int LoaiKhachHang, Boolean Hidden)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_SelectByLoaiKhachHang", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            // The type filter and the Hidden flag both narrow the list. The one-argument overload
            // calls the _All procedure and sends no Hidden value.
            myCommand.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = LoaiKhachHang;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable tb = new DataTable();
                adapter.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end getDataTable_With_LoaiKhachHang
        /// <summary>
        /// Hàm dùng để chọn combo Khách hàng theo LoaiKhachHang
        /// </summary>
        /// <param name="LoaiKhachHang">Int</param>
        /// <returns>DataTable</returns>
        public static DataTable getDataTable_With_LoaiKhachHang(int LoaiKhachHang)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_SelectByLoaiKhachHang_All", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@LoaiKhachHang", SqlDbType.Int).Value = LoaiKhachHang;
            try
            {
                myConnection.Open();
                SqlDataAdapter adapter = new SqlDataAdapter(myCommand);
                DataTable tb = new DataTable();
                adapter.Fill(tb);
                return tb;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                // Unlike the two-argument overload, a SqlException here is logged and swallowed,
                // and null is returned. Callers must check for null.
                return null;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end getDataTable_With_LoaiKhachHang
        /// <summary>
        /// Hàm lấy ra giá trị tổng số dòng
        /// </summary>
        /// <param name="LoaiKhachHang">Int</param>
        /// <param name="Hidden">Bit</param>
        /// <returns>Int</returns>
        public static int countByLoaiKhachHang(int LoaiKhachHang, bool Hidden)
        {
            // Counts the customers of one type that have the given Hidden flag, using
            // st_KhachHang_CountByLoaiKhachHang.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_KhachHang_CountByLoaiKhachHang", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@LoaiKhachHang", SqlDbType.NVarChar).Value = LoaiKhachHang;
            myCommand.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                myConnection.Open();
                // As in countRows, the scalar must be a SQL int for the cast to succeed.
                return (int)myCommand.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end countByLoaiKhachHang

        /// <summary>
        /// Hàm thực thi câu lệnh SQL
        /// </summary>
        /// <param name="sSQL">NVarchar</param>
        /// <returns>Boolean</returns>
        public static Boolean doSQL(string sSQL)
        {
            // Runs any statement through st_processSQL without reading results. It returns true on
            // completion and otherwise throws, so it never returns false.
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand("st_processSQL", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            myCommand.Parameters.Add("@sSQL", System.Data.SqlDbType.NVarChar).Value = sSQL;
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                // Unlike the other writers, this method rethrows the SqlException without writing
                // a Log_DB entry.
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end doSQL

        /// <summary>
        /// Hàm thêm mới
        /// </summary>
        /// <returns>Int</returns>
        public int doInsert()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_Insert, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // All seven instance values are sent, including Hidden and NoDauKy, so the object
                // must be fully filled before the call.
                myCommand.Parameters.Add("@MaKhachHang", System.Data.SqlDbType.NVarChar).Value = MaKhachHang;
                myCommand.Parameters.Add("@TenKhachHang", System.Data.SqlDbType.NVarChar).Value = TenKhachHang;
                myCommand.Parameters.Add("@LoaiKhachHang", System.Data.SqlDbType.Int).Value = LoaiKhachHang;
                myCommand.Parameters.Add("@DiaChi", System.Data.SqlDbType.NVarChar).Value = DiaChi;
                myCommand.Parameters.Add("@DienThoai", System.Data.SqlDbType.NVarChar).Value = DienThoai;
                myCommand.Parameters.Add("@NoDauKy", System.Data.SqlDbType.Float).Value = NoDauKy;
                myCommand.Parameters.Add("@Hidden", System.Data.SqlDbType.Bit).Value = Hidden;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                // Returns 1 whenever ExecuteNonQuery finishes, whatever its affected-row count.
                // Failure arrives only as a rethrown exception, never as another return value.
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end doInsert

        /// <summary>
        /// Hàm cập nhật
        /// </summary>
        /// <returns>Int</returns>
        public int doUpdate()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_Update, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                myConnection.Open();
                // MaKhachHang_find locates the row and MaKhachHang is the value written, so
                // setting them to different values renames the key. Hidden is not sent;
                // doUpdateHidden changes that flag.
                myCommand.Parameters.Add("@MaKhachHang_find", System.Data.SqlDbType.NVarChar).Value = MaKhachHang_find;
                myCommand.Parameters.Add("@MaKhachHang", System.Data.SqlDbType.NVarChar).Value = MaKhachHang;
                myCommand.Parameters.Add("@TenKhachHang", System.Data.SqlDbType.NVarChar).Value = TenKhachHang;
                myCommand.Parameters.Add("@LoaiKhachHang", System.Data.SqlDbType.Int).Value = LoaiKhachHang;
                myCommand.Parameters.Add("@DiaChi", System.Data.SqlDbType.NVarChar).Value = DiaChi;
                myCommand.Parameters.Add("@DienThoai", System.Data.SqlDbType.NVarChar).Value = DienThoai;
                myCommand.Parameters.Add("@NoDauKy", System.Data.SqlDbType.Float).Value = NoDauKy;
                myCommand.ExecuteNonQuery();
                // As in doInsert, 1 means the call completed; it does not mean a row matched
                // MaKhachHang_find.
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end doUpdate
        /// <summary>
        /// Hàm cập nhật
        /// </summary>
        /// <returns>Int</returns>
        public static int doUpdate_KEY(string Key_MaKhachHang_Old, string Key_MaKhachHang_New)
        {
            SqlConnection myConnection = new AccessDB().Conn;
            // Only the key column changes, and both keys go in as parameters. For old 'KH01' and
            // new 'KH02', the row keyed KH01 becomes KH02. If no row has KH01, nothing changes,
            // but 1 is still returned.
            string ssql = "Update " + TABLE_NAME + " Set " + fn_MaKhachHang + "=@MaKhachHang_New Where " + fn_MaKhachHang + "=@MaKhachHang_old";
            SqlCommand myCommand = new SqlCommand(ssql, myConnection);
            myCommand.CommandType = CommandType.Text;
            try
            {
                myCommand.Parameters.Add("@MaKhachHang_New", System.Data.SqlDbType.NVarChar).Value = Key_MaKhachHang_New;
                myCommand.Parameters.Add("@MaKhachHang_old", System.Data.SqlDbType.NVarChar).Value = Key_MaKhachHang_Old;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end doUpdate_KEY
        /// <summary>
        /// Hàm cập nhật
        /// </summary>
        /// <returns>Int</returns>
        public int doUpdateHidden()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_Update_Hidden, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // The row is found by MaKhachHang_find, which is bound to the procedure's
                // @MaKhachHang parameter, so MaKhachHang itself is ignored here.
                myCommand.Parameters.Add("@MaKhachHang", System.Data.SqlDbType.NVarChar).Value = MaKhachHang_find;
                myCommand.Parameters.Add("@Hidden", System.Data.SqlDbType.Bit).Value = Hidden;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                // After logging, a SqlException becomes -1 instead of propagating. Success returns
                // 1 even when no row matched, because the affected-row count is not read.
                return -1;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end doUpdateHidden

        /// <summary>
        /// Hàm xóa
        /// </summary>
        /// <returns>Int</returns>
        public int doDelete()
        {
            SqlConnection myConnection = new AccessDB().Conn;
            SqlCommand myCommand = new SqlCommand(st_KhachHang_Delete, myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            try
            {
                // Deletion also targets MaKhachHang_find, not MaKhachHang. If it was never set,
                // the procedure receives a null key.
                myCommand.Parameters.Add("@MaKhachHang", System.Data.SqlDbType.NVarChar).Value = MaKhachHang_find;
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new Log_DB().setLog(TABLE_NAME, ex.Message);
                // Same contract as doUpdateHidden: 1 on completion, -1 after a logged
                // SqlException, and other exception types still propagate to the caller.
                return -1;
            }
            finally
            {
                if (myCommand != null)
                {
                    myCommand.Dispose();
                    myCommand = null;
                }
                if (myConnection != null)
                {
                    myConnection.Close();
                    myConnection = null;
                }
            }
        }//end doDelete
        #endregion

    }
}
