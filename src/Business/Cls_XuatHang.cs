/*
 * Reads and writes rows of table tbXuatHang. An instance holds one row's column values, set
 * through the properties or the constructor, and doInsert, doUpdate, doUpdateHidden, doDelete and
 * Exits_Key send those values as stored-procedure parameters. Static methods run lookups, per-day
 * reports and aggregates, returning DataTables, scalars or strings, and some of them go through
 * DBcommon instead of building their own SqlCommand. Each method that builds its own command takes
 * a new connection from AccessDB and closes it in finally. Update, hide and delete find their row
 * through ID_XuatHang_find, not ID_XuatHang, so callers must set that property first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;

namespace Library.Business
{
    /// <summary>
    /// One instance stands for one tbXuatHang row, and the static members work on the table as a
    /// whole.
    /// </summary>
    public class Cls_XuatHang
    {
        #region stored procedure
        /// <summary>
        /// These names are passed as CommandText with CommandType.StoredProcedure. Some methods
        /// below use literal procedure names instead, such as st_XuatHang_Count and
        /// st_XuatHang_SelectAll_Hidden.
        /// </summary>
        protected const string st_XuatHang_Insert = "st_XuatHang_Insert";
        protected const string st_XuatHang_Update = "st_XuatHang_Update";
        protected const string st_XuatHang_Update_Hidden = "st_XuatHang_Update_Hidden";
        protected const string st_XuatHang_Delete = "st_XuatHang_Delete";
        protected const string st_XuatHang_SelectAll = "st_XuatHang_SelectAll";
        protected const string st_XuatHang_SelectAll_Key = "st_XuatHang_SelectAll_Key";
        protected const string st_XuatHang_SelectByID = "st_XuatHang_SelectByID";

        protected const string st_XuatHang_SelectByID_Stand = "st_XuatHang_SelectByID_Stand";
        #endregion
        #region DataMember

        /// <summary>
        /// Every MyLog.Log_DB entry in this class is keyed by TABLE_NAME. The fn_ names and len_
        /// sizes name and size the SqlParameters built for the DBcommon helpers further down.
        /// </summary>
        protected const string TABLE_NAME = "tbXuatHang";
        public const string fn_ID_XuatHang = "ID_XuatHang";
        public const int len_ID_XuatHang = 4;

        public const string fn_NgayXuat = "NgayXuat";
        public const int len_NgayXuat = 8;

        public const string fn_MaXuatHang = "MaXuatHang";
        public const int len_MaXuatHang = 10;

       
        public const string fn_MaKhachHang = "MaKhachHang";
         public const int len_MaKhachHang = 20;

        public const string fn_TenKhachHang = "TenKhachHang";
        public const int len_TenKhachHang = 100;

        public const string fn_CoHoaDonDo = "CoHoaDonDo";
        public const int len_CoHoaDonDo = 1;

        public const string fn_NguoiNhanTien = "NguoiNhanTien";
        public const int len_NguoiNhanTien = 150;

        public const string fn_ThanhToan = "ThanhToan";
        public const int len_ThanhToan = 4;

        public const string fn_PhiVanChuyen = "PhiVanChuyen";
        public const int len_PhiVanChuyen = 4;

        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;

        #endregion
        # region field
        protected string sSQL;

        /// <summary>
        /// Holds the key of the row that doUpdate, doUpdateHidden and doDelete act on. It is kept
        /// apart from _iD_XuatHang, and neither constructor sets it.
        /// </summary>
        private int _iD_XuatHang_find;

        /// <summary>
        /// Only the instance Exits_Key reads this value. doInsert does not send any ID.
        /// </summary>
        private int _iD_XuatHang;

        /// <summary>
        /// The default value of this field is in year 1. doInsert and doUpdate treat year 1 as "no
        /// date" and store NULL.
        /// </summary>
        private DateTime _ngayXuat;

        private string _maXuatHang;

        
        private string _maKhachHang;

        private string _tenKhachHang;

        /// <summary>
        /// Sent as a SQL bit by doInsert and doUpdate.
        /// </summary>
        private bool _coHoaDonDo;

        private string _nguoiNhanTien;

        /// <summary>
        /// ThanhToan and PhiVanChuyen are whole-number Int parameters. GetTongTienDaThanhToan adds
        /// up ThanhToan for a single day.
        /// </summary>
        private int _thanhToan;

        private int _phiVanChuyen;

        /// <summary>
        /// doInsert and doUpdateHidden send this value. doUpdate does not, so changing it needs
        /// doUpdateHidden.
        /// </summary>
        private bool _hidden;

        # endregion

        #region Get-Set
        /// <summary>
        /// Must be set before doUpdate, doUpdateHidden or doDelete. At its default of 0 they target
        /// the row whose ID is 0.
        /// </summary>
        public  int ID_XuatHang_find
        {
            get { return _iD_XuatHang_find; }
            set { _iD_XuatHang_find = value; }
        }
        public  int ID_XuatHang
        {
            get { return _iD_XuatHang; }
            set { _iD_XuatHang = value; }
        }
        public  DateTime NgayXuat
        {
            get { return _ngayXuat; }
            set { _ngayXuat = value; }
        }
        public  string MaXuatHang
        {
            get { return _maXuatHang; }
            set { _maXuatHang = value; }
        }

        
        public  string MaKhachHang
        {
            get { return _maKhachHang; }
            set { _maKhachHang = value; }
        }
        public  string TenKhachHang
        {
            get { return _tenKhachHang; }
            set { _tenKhachHang = value; }
        }
        public  bool CoHoaDonDo
        {
            get { return _coHoaDonDo; }
            set { _coHoaDonDo = value; }
        }
        public  string NguoiNhanTien
        {
            get { return _nguoiNhanTien; }
            set { _nguoiNhanTien = value; }
        }
        public int ThanhToan
        {
            get { return _thanhToan; }
            set { _thanhToan = value; }
        }
        public  int PhiVanChuyen
        {
            get { return _phiVanChuyen; }
            set { _phiVanChuyen = value; }
        }
        public  bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every field at its default: strings null, flags false, numbers 0, and NgayXuat in
        /// year 1, which is saved as NULL.
        /// </summary>
        public Cls_XuatHang()
        {
        }

        /// <summary>
        /// Fills every column value except the two IDs. Set ID_XuatHang_find separately before any
        /// update or delete.
        /// </summary>
        public Cls_XuatHang(DateTime ngayxuat, string maxuathang,string makhachhang, string tenkhachhang
            , bool cohoadondo, string nguoinhantien, int thanhtoan, int phivanchuyen, bool hidden)
        {
            this._ngayXuat=ngayxuat;
            this._maXuatHang=maxuathang;
          
            
            this._maKhachHang=makhachhang;
            this._tenKhachHang=tenkhachhang;
            this._coHoaDonDo=cohoadondo;
            this._nguoiNhanTien=nguoinhantien;
            this._thanhToan=thanhtoan;
            this._phiVanChuyen=phivanchuyen;
            this._hidden=hidden;
        }
        #endregion

        #region Function
        /// <summary>
        /// Tong so dong trong field
        /// </summary>

        public static int countRows(bool Hidden)
        {
            // Sends Hidden as a bit to st_XuatHang_Count and casts the scalar result to int. Only
            // a SqlException is logged; a null or non-int result fails at the cast and is not
            // logged.
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand("st_XuatHang_Count", Con);
            Com.CommandType = CommandType.StoredProcedure;
            

            Com.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                // The connection opens only after the parameter is attached. finally closes it
                // whether ExecuteScalar returns or throws.
                Con.Open();

                return (int)Com.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                // The error message is recorded under TABLE_NAME, and then the same exception goes
                // to the caller.
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Checks the instance's ID_XuatHang, not ID_XuatHang_find. It returns true only when the
        /// procedure's scalar is exactly 1, so a result of 0 or of 2 or more gives false.
        /// </summary>
        public bool Exits_Key()
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand("st_XuatHang_Count_Key", Con);
            Com.CommandType = CommandType.StoredProcedure;
            try
            {
                Com.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang;
                Con.Open();

                if ((int)Com.ExecuteScalar() == 1) return true; return false;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Same check as the instance overload, but the key comes in as an argument, so no object
        /// is needed.
        /// </summary>
        public static bool Exits_Key(int key_ID_XuatHang)
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand("st_XuatHang_Count_Key", Con);
            Com.CommandType = CommandType.StoredProcedure;
            try
            {
                Com.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = key_ID_XuatHang;
                Con.Open();

                if ((int)Com.ExecuteScalar() == 1) return true; return false;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// COALESCE turns the NULL that MAX gives on an empty table into 0. With IDs 3 and 7 the
        /// result is 7; with no rows it is 0.
        /// </summary>
        public static int getMaxIdAuto()
        {
            SqlConnection Con = new AccessDB().Conn;
            string sSQL = "SELECT COALESCE(MAX(ID_XuatHang),0) FROM tbXuatHang";
            SqlCommand Com = new SqlCommand(sSQL, Con);
            Com.CommandType = CommandType.Text;
            try
            {
                Con.Open();
                return (int)Com.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// TOP 0 returns no rows, but Fill still builds the columns. The result is an empty table
        /// shaped like tbXuatHang, ready for new rows.
        /// </summary>
        public static DataTable getDataTable_NULL()
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand("Select Top 0 * From tbXuatHang", Con);
            Com.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter Adp = new SqlDataAdapter(Com);
                DataTable dtbl = new DataTable();
                Con.Open();
                Adp.Fill(dtbl);
                return dtbl;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Function select distinct Key of table tbXuatHang
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand(st_XuatHang_SelectAll_Key, Con);
            Com.CommandType = CommandType.StoredProcedure;
            try
            {
                // The adapter wraps the same command, so Fill runs st_XuatHang_SelectAll_Key on
                // the connection opened just below.
                SqlDataAdapter Adp = new SqlDataAdapter(Com);
                DataTable dtbl = new DataTable();
                Con.Open();
                Adp.Fill(dtbl);
                return dtbl;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Path information in SQL Script
        /// </summary>
        /// <param name="strWhere">Path information SQL,strWhere le ngay thang</param>
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                string strSQL = "SELECT * FROM tbXuatHang" + strWhere+" Order By NgayXuat DESC,ID_XuatHang Desc";                
                // getDataTable_SQL_pro logs the failing SQL and rethrows. This catch then turns
                // that SqlException into a null result, so callers must check for null.
                return getDataTable_SQL_pro(strSQL);
            }
            catch (SqlException)
            {
                return null;
            }
            
        }
        /// <summary>
        /// Adds WHERE and ORDER BY only when the matching argument is not blank. For ("Hidden=0",
        /// "NgayXuat") the text becomes "SELECT * FROM tbXuatHang WHERE Hidden=0 Order By
        /// NgayXuat"; for ("", "") it is the bare SELECT.
        /// </summary>
        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                // A null argument throws NullReferenceException at Trim. The catch below takes
                // only SqlException, so that error reaches the caller.
                if (FieldSort.Trim().Length == 0) FieldSort = "";  else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0)  strWhere = "";   else strWhere = " WHERE " + strWhere;
                string strSQL = "SELECT * FROM tbXuatHang" + strWhere + FieldSort;

                return getDataTable_SQL_pro(strSQL);
            }
            catch (SqlException)
            {
                return null;
            }
 
        }
        /// <summary>
        /// Thuc thi cau SQL
        /// </summary>
        /// <param name="sSQL"></param>
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand("st_processSQL", Con);
            Com.CommandType = CommandType.StoredProcedure;
            DataTable dtbl = new DataTable();
            try
            {
                Com.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter Adp = new SqlDataAdapter(Com);
                Con.Open();
                Adp.Fill(dtbl);
                return dtbl;
            }
            catch (SqlException ex)
            {
                // Unlike most logs in this class, this one also records the SQL text, so the
                // failing statement can be seen next to the error message.
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL+" - "+ex.Message);
                throw ex;
            }
            finally
            {
                if (dtbl != null) dtbl.Dispose();
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Fills a table from st_XuatHang_SelectAll with no parameters.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand(st_XuatHang_SelectAll, Con);
            Com.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter Adp = new SqlDataAdapter(Com);
            DataTable dtbl = new DataTable();
            try
            {
                Con.Open();
                Adp.Fill(dtbl);
                return dtbl;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (dtbl != null) dtbl.Dispose();
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Filters by the Hidden bit through st_XuatHang_SelectAll_Hidden. The parameter is
        /// attached before the try, so only errors while opening or filling are logged.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand("st_XuatHang_SelectAll_Hidden", Con);
            Com.CommandType = CommandType.StoredProcedure;
            Com.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter Adp = new SqlDataAdapter(Com);
            DataTable dtbl = new DataTable();
            try
            {
                Con.Open();
                Adp.Fill(dtbl);
                return dtbl;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Adp != null) Adp.Dispose();
                if (dtbl != null) dtbl.Dispose();
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        public static DataTable getDataTable_My(int key_ID_XuatHang)
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand(st_XuatHang_SelectByID, Con);
            Com.CommandType = CommandType.StoredProcedure;
            try
            {
                Con.Open();
                Com.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = key_ID_XuatHang;
                SqlDataAdapter Adp = new SqlDataAdapter(Com);
                DataTable dtbl = new DataTable();
                Adp.Fill(dtbl);
                return dtbl;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Thuc thi mot cau lenh SQL
        /// </summary>
        /// <param name="sSQL"></param>
        public static bool doSQL(string sSQL)
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand("st_processSQL", Con);
            Com.CommandType = CommandType.StoredProcedure;
            Com.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {

                Con.Open();
                Com.ExecuteNonQuery();
                return true;

            }
            catch (SqlException ex)
            {
               throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Sends every column except the ID. It returns 1 once ExecuteNonQuery finishes, without
        /// checking how many rows were affected; a SqlException is logged and rethrown.
        /// </summary>
        public int doInsert()
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand(st_XuatHang_Insert, Con);
            Com.CommandType = CommandType.StoredProcedure;
            try
            {
                // A DateTime left at its default is in year 1. That case is sent as DBNull, so an
                // unset date is stored as NULL.
                if (NgayXuat.Year == 1) Com.Parameters.Add("@NgayXuat", SqlDbType.DateTime).Value = System.DBNull.Value;
                else Com.Parameters.Add("@NgayXuat", SqlDbType.DateTime).Value = NgayXuat;
                

               
                Com.Parameters.Add("@MaXuatHang", SqlDbType.NVarChar).Value = MaXuatHang;
             
                Com.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
                Com.Parameters.Add("@TenKhachHang", SqlDbType.NVarChar).Value = TenKhachHang;
                Com.Parameters.Add("@CoHoaDonDo", SqlDbType.Bit).Value = CoHoaDonDo;
                Com.Parameters.Add("@NguoiNhanTien", SqlDbType.NVarChar).Value = NguoiNhanTien;
                Com.Parameters.Add("@ThanhToan", SqlDbType.Int).Value = ThanhToan;
                Com.Parameters.Add("@PhiVanChuyen", SqlDbType.Int).Value = PhiVanChuyen;
                Com.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

                Con.Open();
                Com.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Finds the row by ID_XuatHang_find and rewrites the same columns that doInsert sends,
        /// except Hidden. It returns 1 even when no row matched.
        /// </summary>
        public int doUpdate()
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand(st_XuatHang_Update, Con);
            Com.CommandType = CommandType.StoredProcedure;
            try
            {
                Con.Open();
                Com.Parameters.Add("@ID_XuatHang_find", SqlDbType.Int).Value = ID_XuatHang_find;

                if (NgayXuat.Year == 1) Com.Parameters.Add("@NgayXuat", SqlDbType.DateTime).Value = System.DBNull.Value;
                else Com.Parameters.Add("@NgayXuat", SqlDbType.DateTime).Value = NgayXuat;

                Com.Parameters.Add("@MaXuatHang", SqlDbType.NVarChar).Value = MaXuatHang;

               
                Com.Parameters.Add("@MaKhachHang", SqlDbType.NVarChar).Value = MaKhachHang;
                Com.Parameters.Add("@TenKhachHang", SqlDbType.NVarChar).Value = TenKhachHang;
                Com.Parameters.Add("@CoHoaDonDo", SqlDbType.Bit).Value = CoHoaDonDo;
                Com.Parameters.Add("@NguoiNhanTien", SqlDbType.NVarChar).Value = NguoiNhanTien;
                Com.Parameters.Add("@ThanhToan", SqlDbType.Int).Value = ThanhToan;
                Com.Parameters.Add("@PhiVanChuyen", SqlDbType.Int).Value = PhiVanChuyen;
                Com.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }

        /// <summary>
        /// Moves one row from the old ID to the new ID. Both keys arrive as strings but go into Int
        /// parameters, so they must hold whole numbers. The conversion happens when the command
        /// runs.
        /// </summary>
        public static int doUpdate_KEY(string Key_ID_XuatHang_Old,string Key_ID_XuatHang_New)
        {
            SqlConnection Con = new AccessDB().Conn;
            string sSQL = "Update tbXuatHang Set ID_XuatHang=@ID_XuatHang_New Where ID_XuatHang=@ID_XuatHang_old";
            SqlCommand Com = new SqlCommand(sSQL, Con);
            Com.CommandType = CommandType.Text;
            try
            {
                Com.Parameters.Add("@ID_XuatHang_New", SqlDbType.Int).Value = Key_ID_XuatHang_New;
                Com.Parameters.Add("@ID_XuatHang_old", SqlDbType.Int).Value = Key_ID_XuatHang_Old;

                Con.Open();
                Com.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        public int doUpdateHidden()
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand(st_XuatHang_Update_Hidden, Con);
            Com.CommandType = CommandType.StoredProcedure;
            try
            {
                Com.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang_find;
                Com.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden ;

                Con.Open();
                Com.ExecuteNonQuery();
                return 1;

            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }
        /// <summary>
        /// Deletes the row whose ID equals ID_XuatHang_find. It returns 1 on success and -1 after
        /// logging a SqlException; it does not throw that exception.
        /// </summary>
        public int doDelete()
        {
            SqlConnection Con = new AccessDB().Conn;
            SqlCommand Com = new SqlCommand(st_XuatHang_Delete, Con);
            Com.CommandType = CommandType.StoredProcedure;
            try
            {
                Com.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = ID_XuatHang_find;

                Con.Open();
                Com.ExecuteNonQuery();
                return 1;            
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (Com != null) Com.Dispose();
                if (Con != null) Con.Close();
            }
        }

        /// <summary>
        /// Ham đưa ra Mã đơn hàng lớn nhất
        /// </summary>       
        public static string GetPhieuXuatHangMax(DateTime date)
        {
            try
            {
               
                SqlParameter pNgayXuat = new SqlParameter(fn_NgayXuat, SqlDbType.DateTime);
                pNgayXuat.Value = date;

                string sSQL = "SELECT Max(MaXuatHang) FROM tbXuatHang WHERE datediff(day,NgayXuat,@NgayXuat)=0";
                return DBcommon.GetValue_SQL(sSQL, new SqlParameter[] { pNgayXuat });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Adds up ThanhToan over the same calendar day and converts the string that GetValue_SQL
        /// returns to double. Only a FormatException is turned into 0; other errors reach the
        /// caller.
        /// </summary>
        public static double GetTongTienDaThanhToan(DateTime date)
        {
            try
            {

                SqlParameter pNgayXuat = new SqlParameter(fn_NgayXuat, SqlDbType.DateTime);
                pNgayXuat.Value = date;

                string sSQL = "SELECT SUM(ThanhToan) FROM tbXuatHang WHERE datediff(day,NgayXuat,@NgayXuat)=0";
                return Convert.ToDouble(DBcommon.GetValue_SQL(sSQL, new SqlParameter[] { pNgayXuat }));
            }
            catch (FormatException)
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns all tbXuatHang columns for rows on the given calendar day.
        /// GetXuatHang_TheoNgayXuat runs the same query.
        /// </summary>
        public static DataTable GetData_XuatHang_BaoCaoXuatHang(DateTime date)
        {
            try
            {

                SqlParameter pNgayXuat = new SqlParameter(fn_NgayXuat, SqlDbType.DateTime);
                pNgayXuat.Value = date;

                string sSQL = "SELECT* FROM tbXuatHang WHERE datediff(day,NgayXuat,@NgayXuat)=0";
                return DBcommon.GetDataTable_SQL(sSQL, new SqlParameter[] { pNgayXuat });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Runs stored procedure uc_BaoCaoBanHang_TongQuan through DBcommon, passing only the date
        /// as a parameter named NgayXuat.
        /// </summary>
        public static DataTable GetData_XuatHang_BaoCaoXuatHang_TongQuan(DateTime date)
        {
            try
            {

                SqlParameter pNgayXuat = new SqlParameter(fn_NgayXuat, SqlDbType.DateTime);
                pNgayXuat.Value = date;

                string sSQL = "uc_BaoCaoBanHang_TongQuan";
                return DBcommon.getDataTable_produce(sSQL, new SqlParameter[] { pNgayXuat });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same day filter and columns as GetData_XuatHang_BaoCaoXuatHang.
        /// </summary>
        public static DataTable GetXuatHang_TheoNgayXuat(DateTime date)
        {
            try
            {

                SqlParameter pNgayXuat = new SqlParameter(fn_NgayXuat, SqlDbType.DateTime);
                pNgayXuat.Value = date;

                string sSQL = "SELECT * FROM tbXuatHang WHERE datediff(day,NgayXuat,@NgayXuat)=0";
                return DBcommon.GetDataTable_SQL(sSQL, new SqlParameter[] { pNgayXuat });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Dung de in Toa Hang
        /// </summary>
        /// <param name="date"></param>
        public static DataTable GetDanhSachXuatHang_InToaHang(DateTime date)
        {
            try
            {

                SqlParameter pNgayXuat = new SqlParameter(fn_NgayXuat, SqlDbType.DateTime);
                pNgayXuat.Value = date;

                string sSQL = "SELECT * FROM v_DanhSachXuatHang_InDonHang WHERE datediff(day,NgayXuat,@NgayXuat)=0";
                return DBcommon.GetDataTable_SQL(sSQL, new SqlParameter[] { pNgayXuat });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Works in two steps: it reads the MaKhachHang stored on the row with this ID, then asks
        /// Cls_KhachHang.GetTenKhachHang for the name. The ID is an int, so the text it adds to the
        /// query is a number. Any exception gives an empty string.
        /// </summary>
        public static string GetTenKhachHang_IDXuatHang(int id_XuatHang)
        {
            try
            {
                string sSQL = "SELECT MaKhachHang From tbXuatHang Where ID_XuatHang="+id_XuatHang;
                string maKhachHang = DBcommon.GetValue_SQL(sSQL);
                return Cls_KhachHang.GetTenKhachHang(maKhachHang);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Tinh toán  
        /// 1 .Tong so tien da thanh toan
        /// 2. Tong so phi van chuyển
        /// </summary>
        /// <param name="maKhachHang"></param>
        /// <param name="nam"></param>
        public static DataTable GetData_Sum_ThanhToanAndPhiVC(string maKhachHang, int nam)
        {
            try
            {

                SqlParameter pMaKhachHang = new SqlParameter(fn_MaKhachHang, SqlDbType.NVarChar, len_MaKhachHang);
                pMaKhachHang.Value = maKhachHang;
                SqlParameter pNam = new SqlParameter("Nam", SqlDbType.Int);
                pNam.Value = nam;

                string fn = "uc_TongTien_ThanhToan_AND_PhiVC";
                return DBcommon.getDataTable_produce(fn, new SqlParameter[] { pMaKhachHang ,pNam});
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Dung de hien thi cho bao cao cac Dong theo tung Khach hang
        /// </summary>
        /// <param name="maKhachHang"></param>
        /// <param name="nam"></param>
        /// <returns>tbXuatHang columns with Year, Month, Day of NgayXuat</returns>
        public static DataTable GetXuatHang_TheoMaKhachHang(string maKhachHang,int nam)
        {
            try
            {

                SqlParameter pMaKhachHang = new SqlParameter(fn_MaKhachHang, SqlDbType.NVarChar, len_MaKhachHang);
                pMaKhachHang.Value = maKhachHang;

                string sSQL = "SELECT *,Year(NgayXuat) as Year, Month(NgayXuat) as Month , Day(NgayXuat) as Day FROM tbXuatHang WHERE YEAR(NgayXuat)=" + nam + " AND MaKhachHang=@MaKhachHang";
                return DBcommon.GetDataTable_SQL(sSQL, new SqlParameter[] { pMaKhachHang });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes the detail rows through Cls_XuatHangChiTiet.XoaXuatHangChiTiet before deleting
        /// the header row by ID. It returns false when doDelete reports -1, and by then the detail
        /// call has already run.
        /// </summary>
        public static bool Delete_ToaHang(int idXuatHang)
        {
            Cls_XuatHangChiTiet.XoaXuatHangChiTiet(idXuatHang);
            Cls_XuatHang xuathang = new Cls_XuatHang();
            xuathang.ID_XuatHang_find = idXuatHang;
            return xuathang.doDelete() == 1;
        }
        /// <summary>
        /// Rewrites the stored TenKhachHang on every tbXuatHang row that has this MaKhachHang, so
        /// the name copied onto each row matches the new value.
        /// </summary>
        public static void Update_TenKhachHang(string maKhachHang,string tenKhachHang)
        {
            try
            {
                SqlParameter pMaKhachHang = new SqlParameter(fn_MaKhachHang, SqlDbType.NVarChar, len_MaKhachHang);
                SqlParameter pTenKhachHang = new SqlParameter(fn_TenKhachHang, SqlDbType.NVarChar, len_TenKhachHang);
                pMaKhachHang.Value = maKhachHang;
                pTenKhachHang.Value = tenKhachHang;
                string sSQL = "UPDATE tbXuatHang Set TenKhachHang=@TenKhachHang Where MaKhachHang=@MaKhachHang";
                DBcommon.doSQL(sSQL, new SqlParameter[] { pMaKhachHang ,pTenKhachHang});
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #region Nhat Ky Ban Hang
        /// <summary>
        /// Maps coHoaDonDo to text: 0 gives "", 1 gives "1", and any other value gives "0". For
        /// example, 2 and -1 both become "0". The result is passed as NVarChar to uc_NhatKyBanHang
        /// together with the date range and customer filters.
        /// </summary>
        public static DataTable GetNhatKyBanHangChung(DateTime tuNgay, DateTime denNgay, string maKhachHang, string tenKhachHang, int coHoaDonDo)
        {
            string strCoHoaDonDo;
            if (coHoaDonDo == 0) strCoHoaDonDo = "";
            else
            {
                if (coHoaDonDo == 1) strCoHoaDonDo = "1";
                else strCoHoaDonDo = "0";
            }
            
            try
            {

                SqlParameter pTuNgay = new SqlParameter("TuNgay", SqlDbType.DateTime);
                pTuNgay.Value = tuNgay;
                SqlParameter pDenNgay = new SqlParameter("DenNgay", SqlDbType.DateTime);
                pDenNgay.Value = denNgay;
                SqlParameter pMaKhachHang = new SqlParameter(fn_MaKhachHang, SqlDbType.NVarChar );
                pMaKhachHang.Value = maKhachHang;
                SqlParameter pTenKhachHang = new SqlParameter(fn_TenKhachHang, SqlDbType.NVarChar);
                pTenKhachHang.Value = tenKhachHang;
                SqlParameter pCoHoaDonDo = new SqlParameter(fn_CoHoaDonDo, SqlDbType.NVarChar);
                pCoHoaDonDo.Value = strCoHoaDonDo;
              
                string fn = "uc_NhatKyBanHang";
                return DBcommon.getDataTable_produce(fn, new SqlParameter[] {pTuNgay, pDenNgay, pMaKhachHang, pTenKhachHang, pCoHoaDonDo });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
