using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
using MyLog;

namespace Library.Business
{
    /// <summary>
    /// Data access for tbXuatHangChiTiet. Every method opens its own connection and closes it in
    /// finally, and no transaction spans calls. Inserting several lines of one slip commits each
    /// line separately.
    /// </summary>
    public class Cls_XuatHangChiTiet
    {
        //Khai Báo tên Store Procedured
        #region Store Procedured
        protected const string st_XuatHangChiTiet_Insert = "st_XuatHangChiTiet_Insert";
        protected const string st_XuatHangChiTiet_Update = "st_XuatHangChiTiet_Update";
        protected const string st_XuatHangChiTiet_Update_Hidden = "st_XuatHangChiTiet_Update_Hidden";
        protected const string st_XuatHangChiTiet_Delete = "st_XuatHangChiTiet_Delete";
        protected const string st_XuatHangChiTiet_SelectAll = "st_XuatHangChiTiet_SelectAll";
        protected const string st_XuatHangChiTiet_SelectAll_Key = "st_XuatHangChiTiet_SelectAll_Key";
        protected const string st_XuatHangChiTiet_SelectByID = "st_XuatHangChiTiet_SelectByID";
        protected const string st_XuatHangChiTiet_SelectByID_Stand = "st_XuatHangChiTiet_SelectByID_Stand";
        /// <summary>
        /// Every Log_DB entry this class writes is tagged with this table name.
        /// </summary>
        protected const string TABLE_NAME = "tbXuatHangChiTiet";
        #endregion

        #region Đinh nghĩa các trường
        /// <summary>
        /// Mô tả cho trường ID_XuatHang_CT
        /// </summary>
        public const string fn_ID_XuatHang_CT = "ID_XuatHang_CT";
        public const int len_ID_XuatHang_CT = 4;
        /// <summary>
        /// Mô tả cho trường ID_XuatHang
        /// </summary>
        public const string fn_ID_XuatHang = "ID_XuatHang";
        public const int len_ID_XuatHang = 4;
        /// <summary>
        /// Mô tả cho trường MaHangHoa
        /// </summary>
        public const string fn_MaHangHoa = "MaHangHoa";
        public const int len_MaHangHoa = 10;
        /// <summary>
        /// Mô tả cho trường SoLuong
        /// </summary>
        public const string fn_SoLuong = "SoLuong";
        public const int len_SoLuong = 8;
        /// <summary>
        /// Mô tả cho trường DonGia
        /// </summary>
        public const string fn_DonGia = "DonGia";
        public const int len_DonGia = 4;
        /// <summary>
        /// Mô tả cho trường MaDVT
        /// </summary>
        public const string fn_MaDVT = "MaDVT";
        public const int len_MaDVT = 10;
        /// <summary>
        /// Mô tả cho trường HangTraLai
        /// </summary>
        public const string fn_HangTraLai = "HangTraLai";
        public const int len_HangTraLai = 1;
        /// <summary>
        /// Mô tả cho trường Hidden
        /// </summary>
        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;
        #endregion

        //Khai Báo tên biến Private
        #region Khai báo biến
        protected string sSQL;
        /// <summary>
        /// This key selects the row for doUpdate, doUpdateHidden and doDelete. It is separate from
        /// _iD_XuatHang_CT, which Exits_Key() reads and doInsert never sends. Setting one does not
        /// set the other.
        /// </summary>
        private int _iD_XuatHang_CT_find;
        private int _iD_XuatHang_CT;
        private int _iD_XuatHang;
        private string _maHangHoa;
        private double _soLuong;
        private int _donGia;
        private string _maDVT;
        private bool _hangTraLai;
        private bool _hidden;
        #endregion

        //Propertise dùng để điều kiện cho FIND
        #region Propertise của Find
        public int ID_XuatHang_CT_find
        {
            get
            {
                return _iD_XuatHang_CT_find;
            }
            set
            {
                _iD_XuatHang_CT_find = value;
            }
        }
        #endregion

        //Propertise dùng để insert và update cập nhật
        #region Properties
        // ID_XuatHang_CT Int
        public int ID_XuatHang_CT
        {
            get
            {
                return _iD_XuatHang_CT;
            }
            set
            {
                _iD_XuatHang_CT = value;
            }
        }

        // ID_XuatHang Int
        public int ID_XuatHang
        {
            get
            {
                return _iD_XuatHang;
            }
            set
            {
                _iD_XuatHang = value;
            }
        }

        // MaHangHoa NVarChar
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

        // SoLuong Float
        public double SoLuong
        {
            get
            {
                return _soLuong;
            }
            set
            {
                _soLuong = value;
            }
        }

        // DonGia Int
        public int DonGia
        {
            get
            {
                return _donGia;
            }
            set
            {
                _donGia = value;
            }
        }

        // MaDVT NVarChar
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

        // HangTraLai Bit
        public bool HangTraLai
        {
            get
            {
                return _hangTraLai;
            }
            set
            {
                _hangTraLai = value;
            }
        }

        // Hidden Bit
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
        #endregion

        #region Contructor
        /// <summary>
        /// Phương thức khởi tạo của Class Cls_XuatHangChiTiet
        /// </summary>
        public Cls_XuatHangChiTiet()
        {}

        /// <summary>
        /// Phương thức khởi tạo của Class Cls_XuatHangChiTiet
        /// </summary>
        /// <param name="id_xuathang">Giá trị muốn gán cho ID_XuatHang</param>
        /// <param name="mahanghoa">Giá trị muốn gán cho MaHangHoa</param>
        /// <param name="soluong">Giá trị muốn gán cho SoLuong</param>
        /// <param name="dongia">Giá trị muốn gán cho DonGia</param>
        /// <param name="madvt">Giá trị muốn gán cho MaDVT</param>
        /// <param name="hangtralai">Giá trị muốn gán cho HangTraLai</param>
        /// <param name="hidden">Giá trị muốn gán cho Hidden</param>
        public Cls_XuatHangChiTiet(int id_xuathang, string mahanghoa, double soluong, int dongia, string madvt, bool hangtralai, bool hidden)
        {
            // This constructor leaves ID_XuatHang_CT and ID_XuatHang_CT_find at 0. Set
            // ID_XuatHang_CT_find before doUpdate, doUpdateHidden or doDelete, or they act on key
            // 0.
            _iD_XuatHang = id_xuathang;
            _maHangHoa = mahanghoa;
            _soLuong = soluong;
            _donGia = dongia;
            _maDVT = madvt;
            _hangTraLai = hangtralai;
            _hidden = hidden;
        }
        #endregion

        #region Phương thức đếm số dòng
        /// <summary>
        /// Phương thức đếm tất cả các dòng một table trong bảng
        /// </summary>
        /// <param name="Hidden">Giá trị muốn tìm cho Hidden</param>
        /// <returns>Số dòng tất cả của một table </returns>
        public static int countRows(bool Hidden)
        {
            // The Hidden flag is passed to the count procedure. The (int) cast needs an int
            // scalar, so a null or other-typed result fails here.
            SqlConnection Conn = new AccessDB().Conn;
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_Count", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            Comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                Conn.Open();
                return (int)Comm.ExecuteScalar();
            }
            catch (SqlException x)
            {
                // The SqlException is logged first and then rethrown, so callers still see the
                // failure. Most methods below follow this pattern.
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                // finally runs after the return value is computed, so the command is disposed and
                // the connection closed on success and on failure.
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức Exits_Key
        /// <summary>
        /// Phương thức hàm kiểm tra Khóa có tồn tại ID_XuatHang_CT
        /// </summary>
        /// <returns>True nếu có Khóa, False nếu không có Khóa</returns>
        public bool Exits_Key()
        {
            SqlConnection Conn = new AccessDB().Conn;
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_Count_Key", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            try
            {
                // Exits_Key() checks ID_XuatHang_CT, not ID_XuatHang_CT_find.
                Comm.Parameters.Add("@ID_XuatHang_CT", SqlDbType.Int).Value = ID_XuatHang_CT;
                Conn.Open();
                // This returns true only for a count of exactly 1. A count of 0 gives false, and
                // so would any count above 1.
                if ((int)Comm.ExecuteScalar() == 1)
                {
                    return true;
                }
                return false;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức Exits_Key
        /// <summary>
        /// Phương thức hàm kiểm tra Khóa có tồn tại key_ID_XuatHang_CT
        /// </summary>
        /// <param name = "key_ID_XuatHang_CT">Giá trị khóa muốn kiểm tra</param>
        /// <returns>True nếu có Khóa, False nếu không có Khóa</returns>
        public static bool Exits_Key(int key_ID_XuatHang_CT)
        {
            SqlConnection Conn = new AccessDB().Conn;
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_Count_Key", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            try
            {
                Comm.Parameters.Add("@ID_XuatHang_CT", SqlDbType.Int).Value = key_ID_XuatHang_CT;
                Conn.Open();
                if ((int)Comm.ExecuteScalar() == 1)
                {
                    return true;
                }
                return false;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một tự động(MaTuDong) ID tăng tự động cho một Table Bất kỳ

        /// <summary>
        /// Phương thức hàm lấy ID_XuatHang_CT lớn nhất
        /// </summary>
        public static int getMaxIdAuto()
        {
            SqlConnection Conn = new AccessDB().Conn;
            // COALESCE turns the NULL that MAX gives on an empty table into 0. Keys 3 and 7 give
            // 7; no rows give 0. There is no Hidden filter, so hidden rows count too.
            string strSQL = "SELECT COALESCE(MAX(ID_XuatHang_CT),0) FROM tbXuatHangChiTiet";
            SqlCommand Comm = new SqlCommand(strSQL, Conn);
            Comm.CommandType = CommandType.Text;
            try
            {
                Conn.Open();
                return (int)Comm.ExecuteScalar();
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một Table rỗng
        /// <summary>
        /// Phương thức lấy một Table rỗng có cấu trúc của bảng
        /// </summary>
        /// <returns>Một table không có dòng</returns>
        public static DataTable getDataTable_NULL()
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand
            SqlCommand Comm = new SqlCommand("Select Top 0 * From tbXuatHangChiTiet", Conn);
            // Top 0 returns no rows, but Fill still builds the columns. The result has the table's
            // schema and zero rows.
            Comm.CommandType = CommandType.Text;
            try
            {
                // Khoi tao
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                DataTable objDataTable = new DataTable();
                // Mo ket noi
                Conn.Open();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một Table phần Key
        /// <summary>
        /// Phương thức lấy một Table - Chỉ lấy ID_XuatHang_CT trên store procedure
        /// </summary>
        /// <returns>Một table với tham số từ Store procedured</returns>
        public static DataTable getDataTable_My_Key()
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand(st_XuatHangChiTiet_SelectAll_Key, Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            try
            {
                // Khoi tao
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                DataTable objDataTable = new DataTable();
                // Mo ket noi
                Conn.Open();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một Table có thời gian
        /// <summary>
        /// Phương thức lấy một Table sắp xếp theo thời gian
        /// </summary>
        /// <param name="strWhere">điều kiện lọc nối sau tên bảng</param>
        /// <returns>Một table</returns>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                // strWhere goes straight after the table name with no space added. It must start
                // with a space and carry its own WHERE, e.g. " WHERE ID_XuatHang=5". An empty
                // string returns every row, highest ID_XuatHang_CT first.
                string strSQL = "SELECT * FROM tbXuatHangChiTiet" + strWhere + " Order By ID_XuatHang_CT Desc";
                return getDataTable_SQL_pro(strSQL);
            }
            catch (SqlException)
            {
                // Only a SqlException becomes null, after getDataTable_SQL_pro has logged it.
                // Other exceptions reach the caller.
                return null;
            }
        }
        #endregion

        #region Phương thức lấy một Table theo điều kiện
        /// <summary>
        /// Phương thức lấy một Table theo điều kiện và sắp xếp
        /// </summary>
        /// <param name="strWhere">điều kiện WHERE</param>
        /// <param name="FieldSort">field muốn sort</param>
        /// <returns>Một table</returns>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // Blank or whitespace-only FieldSort and strWhere drop their clauses. A null
                // argument throws a NullReferenceException, which the SqlException handler does
                // not catch.
                if (FieldSort.Trim().Length == 0) FieldSort = "";
                else FieldSort = " Order By " + FieldSort;

                if (strWhere.Trim().Length == 0) strWhere = ""; else strWhere = " WHERE " + strWhere;
                string strSQL;
                // Example: ("ID_XuatHang=5", "MaHangHoa") gives "SELECT * FROM tbXuatHangChiTiet
                // WHERE ID_XuatHang=5 Order By MaHangHoa". ("", "") gives the bare SELECT.
                strSQL = "SELECT * FROM tbXuatHangChiTiet" + strWhere + FieldSort;
                return getDataTable_SQL_pro(strSQL);
            }
            catch (SqlException)
            {
                // The SqlException was already logged and rethrown by getDataTable_SQL_pro. Here
                // it is turned into null, so callers must test for null.
                return null;
            }
        }
        #endregion

        #region Phương thức lấy một Table
        /// <summary>
        /// Phương thức lấy một Table trên procedure
        /// </summary>
        /// <param name="sSQL">câu sql muốn gọi ra</param>
        /// <returns>Một table</returns>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_processSQL", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            // Khoi tao
            DataTable objDataTable = new DataTable();
            try
            {
                // The whole statement text goes to st_processSQL as one NVarChar value. The
                // columns returned are whatever that statement selects.
                Comm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                // Mo ket noi
                Conn.Open();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                // The log entry carries the SQL text, so the statement that failed can be read
                // from the log.
                new Log_DB().setLog(TABLE_NAME, sSQL + " - " + x.Message);
                throw x;
            }
            finally
            {
                if (objDataTable != null) objDataTable.Dispose();
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }

        }
        #endregion

        #region Phương thức lấy một Table
        /// <summary>
        /// Phương thức lấy một Table trên store procedure
        /// </summary>
        /// <returns>Một table với tham số từ Store procedured</returns>
        public static DataTable getDataTable_My()
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand(st_XuatHangChiTiet_SelectAll, Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            // Khoi tao
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
            DataTable objDataTable = new DataTable();
            try
            {
                // Mo ket noi
                Conn.Open();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (objDataTable != null) objDataTable.Dispose();
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy ra một bảng với field Hidden cho trước
        /// <summary>
        /// Phương thức lấy một Table theo trường Hidden đã biết
        /// </summary>
        ///  <param name="Hidden">Giá trị muốn tìm theo Hidden</param>
        /// <returns>Trả về một Table có kèm tham số</returns>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_SelectAll_Hidden", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            Comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            // Khoi tao
            SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
            DataTable objDataTable = new DataTable();
            try
            {
                // Mo ket noi
                Conn.Open();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (objSqlDataAdapter != null) objSqlDataAdapter.Dispose();
                if (objDataTable != null) objDataTable.Dispose();
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một item cho trước trên KEY của table
        /// <summary>
        /// Phương thức lấy một Table theo Khóa Chính Cho Trước, Trường khóa chính (key_ID_XuatHang_CT)
        /// </summary>
        ///  <param name="key_ID_XuatHang_CT">Giá trị muốn tìm cho Khóa Chính ID_XuatHang_CT</param>
        /// <returns>Trả về một Table có kèm tham số</returns>
        public static DataTable getDataTable_My(int key_ID_XuatHang_CT)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand(st_XuatHangChiTiet_SelectByID, Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            try
            {
                // Mo ket noi
                Conn.Open();
                // The parameter can be added after Open because nothing is sent until Fill. With
                // the connection already open, Fill leaves it open and the finally block closes
                // it.
                Comm.Parameters.Add("@ID_XuatHang_CT", SqlDbType.Int).Value = key_ID_XuatHang_CT;
                // Khoi tao
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                DataTable objDataTable = new DataTable();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region lấy dữ liệu với điều kiện Theo MaDVT and ID_XuatHang
        /// <summary>
        /// Phương thức lấy dữ liệu với điều kiện Theo MaDVT and ID_XuatHang
        /// </summary>
        /// <param name="MaDVT">Giá trị muốn tìm cho MaDVT</param>
        /// <param name="ID_XuatHang">Giá trị muốn tìm cho ID_XuatHang</param>
        /// <returns>Một table, null nếu lỗi</returns>
        public static DataTable getDataTable_With_MaDVT_ID_XuatHang(String MaDVT, int ID_XuatHang)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_SelectBy_MaDVT_ID_XuatHang", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            Comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
            Comm.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang;
            try
            {
                // Mo ket noi
                Conn.Open();
                // Khoi tao
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                DataTable objDataTable = new DataTable();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                // This overload logs the error and returns null instead of rethrowing. Callers
                // must test for null.
                return null;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức đếm số dòng trên trường MaDVT and ID_XuatHang

        public static int count_With_MaDVT_ID_XuatHang(String MaDVT, int ID_XuatHang)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_CountBy_MaDVT_ID_XuatHang", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            Comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
            Comm.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang;
            try
            {
                // Mo ket noi
                Conn.Open();

                // This counts rows matching both MaDVT and ID_XuatHang. As elsewhere, the scalar
                // must be an int for the cast.
                return (int)Comm.ExecuteScalar();
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một Table trên trường MaDVT
        /// <summary>
        /// Phương thức lấy một Table theo Trường MaDVT Đã biết,Hidden
        /// </summary>
        ///  <param name="MaDVT">Giá trị muốn tìm cho MaDVT</param>
        ///  <param name="Hidden">Giá trị muốn tìm cho Hidden</param>
        /// <returns>Trả về một Table có kèm tham số</returns>
        public static DataTable getDataTable_With_MaDVT(String MaDVT, bool Hidden)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_SelectByMaDVT", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            Comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
            Comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                // Mo ket noi
                Conn.Open();
                // Khoi tao
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                DataTable objDataTable = new DataTable();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một Table trên trường MaDVT
        /// <summary>
        /// Phương thức lấy một Table theo Trường MaDVT Đã biết
        /// </summary>
        ///  <param name="MaDVT">Giá trị muốn tìm cho MaDVT</param>
        /// <returns>Trả về một Table có kèm tham số</returns>
        public static DataTable getDataTable_With_MaDVT(String MaDVT)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_SelectByMaDVT_All", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            // The _All procedure receives no @Hidden, unlike the two-argument overload.
            Comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
            try
            {
                // Mo ket noi
                Conn.Open();
                // Khoi tao
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                DataTable objDataTable = new DataTable();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                // This overload returns null after logging instead of rethrowing.
                return null;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức đếm số dòng vói trường MaDVT
        /// <summary>
        /// Phương thức đếm số dòng của Table theo Trường MaDVT Đã biết,Hidden
        /// </summary>
        ///  <param name="MaDVT">Giá trị muốn tìm cho MaDVT</param>
        ///  <param name="Hidden">Giá trị muốn tìm cho Hidden</param>
        /// <returns>Số dòng tìm được</returns>
        public static int countByMaDVT(string MaDVT, bool Hidden)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_CountByMaDVT", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            Comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
            Comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                // Mo ket noi
                Conn.Open();

                return (int)Comm.ExecuteScalar();
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một Table trên trường ID_XuatHang
        /// <summary>
        /// Phương thức lấy một Table theo Trường ID_XuatHang Đã biết,Hidden
        /// </summary>
        ///  <param name="ID_XuatHang">Giá trị muốn tìm cho ID_XuatHang</param>
        ///  <param name="Hidden">Giá trị muốn tìm cho Hidden</param>
        /// <returns>Trả về một Table có kèm tham số</returns>
        public static DataTable getDataTable_With_ID_XuatHang(int ID_XuatHang, bool Hidden)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_SelectByID_XuatHang", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            Comm.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang;
            Comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                // Mo ket noi
                Conn.Open();
                // Khoi tao
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                DataTable objDataTable = new DataTable();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức lấy một Table trên trường ID_XuatHang
        /// <summary>
        /// Phương thức lấy một Table theo Trường ID_XuatHang Đã biết
        /// </summary>
        ///  <param name="ID_XuatHang">Giá trị muốn tìm cho ID_XuatHang</param>
        /// <returns>Trả về một Table có kèm tham số</returns>
        public static DataTable getDataTable_With_ID_XuatHang(int ID_XuatHang)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_SelectByID_XuatHang_All", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            // The _All procedure receives no @Hidden, unlike the two-argument overload.
            Comm.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang;

            try
            {
                // Mo ket noi
                Conn.Open();
                // Khoi tao
                SqlDataAdapter objSqlDataAdapter = new SqlDataAdapter(Comm);
                DataTable objDataTable = new DataTable();
                // Fill data vao table
                objSqlDataAdapter.Fill(objDataTable);
                // return DataTable
                return objDataTable;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                // This overload returns null after logging instead of rethrowing.
                return null;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức đếm một Table trên trường ID_XuatHang
        /// <summary>
        /// Phương thức đếm một Table theo Trường ID_XuatHang Đã biết,Hidden
        /// </summary>
        ///  <param name="ID_XuatHang">Giá trị muốn tìm cho ID_XuatHang</param>
        ///  <param name="Hidden">Giá trị muốn tìm cho Hidden</param>
        /// <returns>Số dòng tìm được</returns>
        public static int countByID_XuatHang(int ID_XuatHang, bool Hidden)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_XuatHangChiTiet_CountByID_XuatHang", Conn);
            Comm.CommandType = CommandType.StoredProcedure;
            Comm.Parameters.Add("@ID_XuatHang", SqlDbType.NVarChar).Value = ID_XuatHang;
            Comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                // Mo ket noi
                Conn.Open();

                return (int)Comm.ExecuteScalar();
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức thực thi SQL chuỗi
        /// <summary>
        /// Phương thức hàm thực thi câu lệnh
        /// </summary>
        /// <param name="sSQL">câu lệnh thức thi chuỗi</param>
        /// <returns>Trả về true nếu thực thi thành công</returns>
        public static bool doSQL(string sSQL)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand("st_processSQL", Conn);
            Comm.CommandType = CommandType.StoredProcedure;

            // doSQL writes no Log_DB entry on failure, unlike the other methods here. The
            // exception is rethrown. A return of true only means no exception was raised.
            Comm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;

            try
            {
                Conn.Open();

                Comm.ExecuteNonQuery();
                return true;
            }
            catch (SqlException x)
            {
                // Throw Exception
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức thêm một dòng vào Table
        /// <summary>
        /// Phương thức thêm một dòng vào Table - Dùng store procedured
        /// </summary>
        /// <returns>
        /// Khi Thực thi đúng nó trả về 1
        /// </returns>
        public int doInsert()
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand(st_XuatHangChiTiet_Insert, Conn);
            Comm.CommandType = CommandType.StoredProcedure;

            try
            {
                // The insert sends no ID_XuatHang_CT. The object's ID_XuatHang_CT is not used as
                // the new row's key and is not filled in after the insert.
                Comm.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang;
                Comm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
                Comm.Parameters.Add("@SoLuong", SqlDbType.Float).Value = SoLuong;
                Comm.Parameters.Add("@DonGia", SqlDbType.Int).Value = DonGia;
                Comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
                Comm.Parameters.Add("@HangTraLai", SqlDbType.Bit).Value = HangTraLai;
                Comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                Conn.Open();

                // The affected-row count from ExecuteNonQuery is not read. A return of 1 only
                // means no exception was raised.
                Comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức cập nhật một dòng vào Table
        /// <summary>
        /// Phương thức Cập nhật dữ liệu - Dùng store procedured
        /// </summary>
        /// <returns>
        /// Khi Thực thi đúng nó trả về 1
        /// </returns>
        public int doUpdate()
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand(st_XuatHangChiTiet_Update, Conn);
            Comm.CommandType = CommandType.StoredProcedure;

            try
            {
                Conn.Open();
                // doUpdate finds the row by ID_XuatHang_CT_find. It sends neither @Hidden nor
                // ID_XuatHang_CT, so it never changes the Hidden flag or the key. Use
                // doUpdateHidden and doUpdate_KEY for those.
                Comm.Parameters.Add("@ID_XuatHang_CT_find", SqlDbType.Int).Value = ID_XuatHang_CT_find;
                Comm.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang;
                Comm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = MaHangHoa;
                Comm.Parameters.Add("@SoLuong", SqlDbType.Float).Value = SoLuong;
                Comm.Parameters.Add("@DonGia", SqlDbType.Int).Value = DonGia;
                Comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
                Comm.Parameters.Add("@HangTraLai", SqlDbType.Bit).Value = HangTraLai;

                // This also returns 1 whatever the number of rows matched.
                Comm.ExecuteNonQuery();

                return 1;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức cập nhật khóa của một dòng
        /// <summary>
        /// Phương thức Cập nhật giá trị khóa ID_XuatHang_CT
        /// </summary>
        /// <param name="Key_ID_XuatHang_CT_Old">Giá Trị Khóa Cũ</param>
        /// <param name="Key_ID_XuatHang_CT_New">Giá Trị Muốn Thay Thế</param>
        /// <returns>
        /// Khi Thực thi đúng nó trả về 1
        /// </returns>
        public static int doUpdate_KEY(string Key_ID_XuatHang_CT_Old, string Key_ID_XuatHang_CT_New)
        {
            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand
            string sSQL = "Update tbXuatHangChiTiet Set ID_XuatHang_CT=@ID_XuatHang_CT_New" +
                        " Where ID_XuatHang_CT=@ID_XuatHang_CT_old";
            SqlCommand Comm = new SqlCommand(sSQL, Conn);
            Comm.CommandType = CommandType.Text;
            try
            {
                // The string keys are bound to Int parameters, so they must hold integer text such
                // as "12". The conversion happens at ExecuteNonQuery. An old key that matches no
                // row updates nothing and still returns 1.
                Comm.Parameters.Add("@ID_XuatHang_CT_New", SqlDbType.Int).Value = Key_ID_XuatHang_CT_New;
                Comm.Parameters.Add("@ID_XuatHang_CT_old", SqlDbType.Int).Value = Key_ID_XuatHang_CT_Old;
                Conn.Open();
                Comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                throw x;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức cập nhật trường Hidden
        /// <summary>
        /// Phương thức cập nhật trường Hidden với khóa ID_XuatHang_CT_find
        /// </summary>
        /// <returns>
        /// Nếu Thực thi lỗi nó trả về -1
        /// Khi Thực thi đúng nó trả về 1
        /// </returns>
        public int doUpdateHidden()
        {

            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand(st_XuatHangChiTiet_Update_Hidden, Conn);
            Comm.CommandType = CommandType.StoredProcedure;

            try
            {
                // The find key is sent under the name @ID_XuatHang_CT, so the row changed is the
                // one in ID_XuatHang_CT_find, not ID_XuatHang_CT.
                Comm.Parameters.Add("@ID_XuatHang_CT", SqlDbType.Int).Value = ID_XuatHang_CT_find;
                Comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
                Conn.Open();
                Comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                // Here a SqlException is logged and turned into -1 instead of being rethrown.
                // Callers learn of a failure only from the return value.
                return -1;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        #region Phương thức xóa dòng hiện hành tìm được
        /// <summary>
        /// Phương thức xóa dòng với khóa ID_XuatHang_CT_find
        /// </summary>
        /// <returns> 
        /// Nếu Thực thi lỗi nó trả về -1
        /// Khi Thực thi đúng nó trả về 1
        /// </returns>
        public int doDelete()
        {

            // Tao ket noi
            SqlConnection Conn = new AccessDB().Conn;
            // Tao sqlCommand su dung sqlstore
            SqlCommand Comm = new SqlCommand(st_XuatHangChiTiet_Delete, Conn);
            Comm.CommandType = CommandType.StoredProcedure;

            try
            {
                // doDelete removes the row keyed by ID_XuatHang_CT_find. It returns 1 even when no
                // row has that key, since the row count is not read.
                Comm.Parameters.Add("@ID_XuatHang_CT", SqlDbType.Int).Value = ID_XuatHang_CT_find;
                Conn.Open();

                Comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException x)
            {
                new Log_DB().setLog(TABLE_NAME, x.Message);
                // As in doUpdateHidden, a failure is logged and reported as -1, not thrown.
                return -1;
            }
            finally
            {
                if (Comm != null) Comm.Dispose();
                if (Conn != null) Conn.Close();
            }
        }
        #endregion

        public static DataTable GetXuatHangChiTiet_SortMaHangHoa(int iD_XuatHang)
        {
            try
            {
                // The view is filtered only by slip id, and the query has no ORDER BY. Row order
                // is whatever the server returns.
                return DBcommon.GetDataTable_SQL("Select * From v_XuatHangChiTiet_Has_TenHangHoa Where ID_XuatHang=" + iD_XuatHang);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Lấy nhật ký bán hàng
        public static DataTable GetNhatKyBanHangChiTiet_by_MaHangHoa(string maHangHoa, int nam)
        {
            try
            {
                // The parameter name comes from fn_MaHangHoa and must match the @MaHangHoa
                // placeholder apart from the '@'. Renaming the constant breaks the binding.
                SqlParameter spMaHangHoa = new SqlParameter(Cls_XuatHangChiTiet.fn_MaHangHoa, SqlDbType.NVarChar);
                spMaHangHoa.Value = maHangHoa;

                // Year(NgayXuat) = nam matches every row in that calendar year for the given goods
                // code.
                return DBcommon.GetDataTable_SQL("Select * From v_NhatKyBanHang_ChiTiet " +
                                                          " Where Year(NgayXuat) = " + nam + " AND MaHangHoa=@MaHangHoa", spMaHangHoa);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Lấy xuất hàng chi tiết theo phiếu và mã hàng hóa
        public static DataTable GetXuatHangChiTiet_IDXuatHang_AND_MaHangHoa(int iD_XuatHang, string maHangHoa)
        {
            try
            {
                SqlParameter spMaHangHoa = new SqlParameter(Cls_XuatHangChiTiet.fn_MaHangHoa, SqlDbType.NVarChar);
                spMaHangHoa.Value = maHangHoa;
                // The goods code is bound through the fn_MaHangHoa-named parameter, while the slip
                // id is put into the text. Both must match for a row to return.
                return DBcommon.GetDataTable_SQL("Select * From v_XuatHangChiTiet_Has_TenHangHoa Where MaHangHoa=@MaHangHoa AND ID_XuatHang=" + iD_XuatHang, spMaHangHoa);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Lấy báo cáo bán hàng theo ngày
        public static DataTable GetXuatHangChiTiet_BaoCaoXuatHang(DateTime date)
        {
            try
            {
                SqlParameter spNgayXuat = new SqlParameter("NgayXuat", SqlDbType.DateTime);
                spNgayXuat.Value = date;
                // datediff by day ignores the time of day. A date at 15:30 matches rows at 00:05
                // and at 23:59 of the same day, but not 00:00 of the next day.
                return DBcommon.GetDataTable_SQL("SELECT* FROM v_XuatHangChiTiet_BaoCaoBanHangTheoNgay WHERE datediff(day,NgayXuat,@NgayXuat)=0", spNgayXuat);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //Lấy báo cáo công nợ theo ngày
        public static DataTable GetView_CongNoKhachHang(DateTime date)
        {
            try
            {
                SqlParameter spNgayXuat = new SqlParameter("NgayXuat", SqlDbType.DateTime);
                spNgayXuat.Value = date;
                // The name NgayXuat must match the parameter of uc_BaoCaoCongNo.
                return DBcommon.getDataTable_produce("uc_BaoCaoCongNo", spNgayXuat);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Lấy nhật ký bán hàng
        public static DataTable GetPro_NhatKyBanHangTheoMaKH(string maKhachHang, DateTime tuNgay, DateTime denNgay)
        {
            try
            {
                SqlParameter spTuNgay = new SqlParameter("TuNgay", SqlDbType.DateTime);
                spTuNgay.Value = tuNgay;

                SqlParameter spDenNgay = new SqlParameter("DenNgay", SqlDbType.DateTime);
                spDenNgay.Value = denNgay;

                SqlParameter spMaKhachHang = new SqlParameter("MaKhachHang", SqlDbType.NVarChar);
                spMaKhachHang.Value = maKhachHang;
                // TuNgay, DenNgay and MaKhachHang must match the procedure's parameter names.
                return DBcommon.getDataTable_produce("uc_NhatKyXuatHangHang_TheoKhachHang", spTuNgay, spDenNgay, spMaKhachHang);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Lấy báo cáo công nợ tổng quan
        public static DataTable GetView_CongNoKhachHang()
        {
            try
            {
                // This overload passes no parameters and gets the overall report, not one for a
                // single day.
                return DBcommon.getDataTable_produce("uc_BaoCaoCongNo_TongQuan");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // lấy tổng tiền hóa đơn
        public static double GetTongTienToaHang(string maKhachHang, DateTime ngayXuat)
        {
            try
            {
                // The parameter size comes from Cls_XuatHang.len_MaKhachHang, so a longer customer
                // code is cut to that length before it is sent.
                SqlParameter spMaKH = new SqlParameter("MaKhachHang", SqlDbType.NVarChar, Cls_XuatHang.len_MaKhachHang);
                spMaKH.Value = maKhachHang;
                SqlParameter spNgayXuat = new SqlParameter("NgayXuat", SqlDbType.DateTime);
                spNgayXuat.Value = ngayXuat;
                return Convert.ToDouble(DBcommon.GetValue_SQL
                    ("SELECT Sum(SoLuong*DonGia) " +
                    "FROM " +
                    " tbXuatHangChiTiet INNER JOIN " +
                    " dbo.tbXuatHang ON dbo.tbXuatHangChiTiet.ID_XuatHang = dbo.tbXuatHang.ID_XuatHang " +
                    " Where MaKhachHang=@MaKhachHang AND datediff(day,NgayXuat,@NgayXuat)=0", spMaKH, spNgayXuat));
            }
            catch (FormatException)
            {
                // Only a FormatException from the conversion becomes 0. Any other exception
                // propagates.
                return 0;
            }
        }

        //lấy tổng tiền hóa đơn
        public static double GetTongTienToaHang(int idXuatHang)
        {
            try
            {
                // Only lines with HangTraLai=0 are summed. Example: a kept line of 2 × 5000 and a
                // returned line of 1 × 3000 give 10000.
                return Convert.ToDouble(DBcommon.GetValue_SQL
                    ("SELECT Sum(SoLuong*DonGia) " +
                    "FROM " +
                    " tbXuatHangChiTiet INNER JOIN " +
                    " dbo.tbXuatHang ON dbo.tbXuatHangChiTiet.ID_XuatHang = dbo.tbXuatHang.ID_XuatHang " +
                    " Where tbXuatHangChiTiet.ID_XuatHang=" + idXuatHang + " AND tbXuatHangChiTiet.HangTraLai=0"));
            }
            catch (FormatException)
            {
                // As above, only a FormatException becomes 0.
                return 0;
            }
        }

        // Lấy view tổng tiền
        public static DataTable GetData_TongTien(string maKhachHang, int nam)
        {
            try
            {
                // The size is tied to Cls_XuatHang.len_MaKhachHang, as in GetTongTienToaHang.
                SqlParameter spMaKH = new SqlParameter("MaKhachHang", SqlDbType.NVarChar, Cls_XuatHang.len_MaKhachHang);
                spMaKH.Value = maKhachHang;

                SqlParameter spNam = new SqlParameter("Nam", SqlDbType.Int);
                spNam.Value = nam;

                // The names MaKhachHang and Nam must match the procedure's own parameter names.
                return DBcommon.getDataTable_produce("uc_TongTienToaHang_XuatHang", spMaKH, spNam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Lấy view tổng tiền
        public static DataTable GetData_TongTien(string maKhachHang, DateTime date)
        {
            try
            {
                // The size is tied to Cls_XuatHang.len_MaKhachHang; a longer value is cut to that
                // length.
                SqlParameter spMaKH = new SqlParameter("MaKhachHang", SqlDbType.NVarChar, Cls_XuatHang.len_MaKhachHang);
                spMaKH.Value = maKhachHang;

                SqlParameter spNgayXuat = new SqlParameter("NgayXuat", SqlDbType.DateTime);
                spNgayXuat.Value = date;

                // The names MaKhachHang and NgayXuat must match the procedure's parameters.
                return DBcommon.getDataTable_produce("uc_TongTienToaHang_XuatHang_TheoNgay", spMaKH, spNgayXuat);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        // xóa toàn bộ xuất hàng chi tiết theo phiếu
        public static bool XoaXuatHangChiTiet(int idXuatHang)
        {
            try
            {
                // This deletes every line of the slip outright rather than setting Hidden. It
                // returns true even when the slip had no lines, and errors propagate. It runs
                // through DBcommon.doSQL, not this class's doSQL.
                string sql = "DELETE FROM tbXuatHangChiTiet WHERE ID_XuatHang=" + idXuatHang;
                DBcommon.doSQL(sql);
                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
