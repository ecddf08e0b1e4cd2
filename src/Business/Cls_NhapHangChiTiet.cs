/*
 * Maps rows of the tbNhapHangChiTiet table to an object and runs reads and writes on them, mostly
 * through stored procedures. Most static methods open a fresh connection from AccessDB, run one
 * command and close it in a finally block. The instance methods doInsert, doUpdate, doUpdateHidden
 * and doDelete send the object's current property values as parameters. A row carries a Hidden
 * flag, and many reads filter on it. Updates, hides and deletes find the row by
 * ID_NhapHangCT_find, so callers set that property first, while Exits_Key() reads ID_NhapHangCT.
 * Most SqlExceptions are logged through MyLog.Log_DB and rethrown, but some methods return null or
 * -1 instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;

namespace Library.Business
{
    /// <summary>
    /// An instance only holds one row's values in memory; nothing is loaded or saved until one of
    /// its methods is called.
    /// </summary>
    public class Cls_NhapHangChiTiet
    {
        #region khai báo biến

        /// <summary>
        /// These constants are the procedure names used by the instance methods and some readers;
        /// other methods pass their procedure name or SQL text as a literal.
        /// </summary>
        protected const string st_NhapHangChiTiet_Insert = "st_NhapHangChiTiet_Insert";
        protected const string st_NhapHangChiTiet_Update = "st_NhapHangChiTiet_Update";
        protected const string st_NhapHangChiTiet_Update_Hidden = "st_NhapHangChiTiet_Update_Hidden";
        protected const string st_NhapHangChiTiet_Delete = "st_NhapHangChiTiet_Delete";
        protected const string st_NhapHangChiTiet_SelectAll = "st_NhapHangChiTiet_SelectAll";
        protected const string st_NhapHangChiTiet_SelectAll_Key = "st_NhapHangChiTiet_SelectAll_Key";
        protected const string st_NhapHangChiTiet_SelectByID = "st_NhapHangChiTiet_SelectByID";
        protected const string st_NhapHangChiTiet_SelectByID_Stand = "st_NhapHangChiTiet_SelectByID_Stand";
        /// <summary>
        /// Passed as the first argument of every setLog call in this class, so log entries from
        /// here are grouped under this table name.
        /// </summary>
        protected const string TABLE_NAME = "tbNhapHangChiTiet";

        //Các trường thông tin
        public const string fn_ID_NhapHangCT = "ID_NhapHangCT";
        public const int len_ID_NhapHangCT = 4;

        public const string fn_ID_NhapHang = "ID_NhapHang";
        public const int len_ID_NhapHang = 4;

        public const string fn_MaHangHoa = "MaHangHoa";
        /// <summary>
        /// Used as the parameter size in GetSoLuong, Get_ID_NhapHangCT and GetMaDVT, so a longer
        /// MaHangHoa is cut to 10 characters when sent.
        /// </summary>
        public const int len_MaHangHoa = 10;

        public const string fn_DonGia = "DonGia";
        public const int len_DonGia = 4;

        public const string fn_SoLuong = "SoLuong";
        public const int len_SoLuong = 8;

        public const string fn_MaDVT = "MaDVT";
        public const int len_MaDVT = 10;

        public const string fn_Hidden = "Hidden";
        public const int len_Hidden = 1;
        
        /// <summary>
        /// Instance field; each static method that builds SQL text declares its own local sSQL and
        /// does not use this one.
        /// </summary>
        protected string sSQL;
        /// <summary>
        /// Key that doUpdate, doUpdateHidden and doDelete use to locate the row; it is kept apart
        /// from _iD_NhapHangCT, which only Exits_Key() reads.
        /// </summary>
        private int _iD_NhapHangCT_find;
        private int _iD_NhapHangCT;
        private int _iD_NhapHang;
        private string _maHangHoa;
        /// <summary>
        /// Sent as SqlDbType.Int, so the price has no fractional part.
        /// </summary>
        private int _donGia;
        /// <summary>
        /// Sent as SqlDbType.Float, so quantities may be fractional.
        /// </summary>
        private double _soLuong;
        private string _maDVT;
        /// <summary>
        /// Sent by doInsert and doUpdateHidden; doUpdate does not send it, so the flag changes only
        /// through those two.
        /// </summary>
        private bool _hidden;

        public int ID_NhapHangCT_find
        {
            get { return _iD_NhapHangCT_find; }
            set { _iD_NhapHangCT_find = value; }
        }
        public int ID_NhapHangCT
        {
            get { return _iD_NhapHangCT; }
            set { _iD_NhapHangCT = value; }
        }
        public int ID_NhapHang
        {
            get { return _iD_NhapHang; }
            set { _iD_NhapHang = value; }
        }
        public string MaHangHoa
        {
            get { return _maHangHoa; }
            set { _maHangHoa = value; }
        }
        public int DonGia
        {
            get { return _donGia; }
            set { _donGia = value; }
        }
        public double SoLuong
        {
            get { return _soLuong; }
            set { _soLuong = value; }
        }
        public string MaDVT
        {
            get { return _maDVT; }
            set { _maDVT = value; }
        }
        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }
        #endregion

        #region thuộc tính - Properties

        #endregion

        #region phương thức - Methods

        #region Phương thức khởi tạo

        //Phương thức khởi tạo
        public Cls_NhapHangChiTiet()
        {
        }

        /// <summary>
        /// Leaves ID_NhapHangCT and ID_NhapHangCT_find at 0; doInsert sends neither, so an object
        /// built here can go straight to doInsert, but ID_NhapHangCT_find must be set before
        /// updating, hiding or deleting.
        /// </summary>
        public Cls_NhapHangChiTiet(int id_nhaphang, string mahanghoa, int dongia, double soluong, string madvt, bool hidden)
        {
            _iD_NhapHang = id_nhaphang;
            _maHangHoa = mahanghoa;
            _donGia = dongia;
            _soLuong = soluong;
            _maDVT = madvt;
            _hidden = hidden;
        }

        #endregion

        #region Các phương thức tĩnh lấy dữ liệu từ Database

        //Count rows
        public static int countRows(bool Hidden)
        {
            // Each call gets its own connection from AccessDB and closes it in the finally block,
            // so nothing stays open between calls.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_Count", conn);
            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                conn.Open();

                // The unboxing cast requires the scalar to be a non-null int; any other result
                // throws an exception that is not a SqlException, so it skips the logging below.
                return (int)comm.ExecuteScalar();
            }
            catch (SqlException ex)
            {

                // Logs the message under TABLE_NAME before rethrowing, so the caller still sees
                // the failure.
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);

                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        //Exits Key
        public bool Exits_Key()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_Count_Key", conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                // Reads ID_NhapHangCT, not ID_NhapHangCT_find, so set that property before
                // calling.
                comm.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = this.ID_NhapHangCT;
                conn.Open();

                // Only a count of exactly 1 gives true; a count of 0, or 2 or more, gives false.
                if ((int)comm.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        //Exits Key
        public static bool Exits_Key(int key_ID_NhapHangCT)
        {
            // Same check as the instance version, but the key comes from the argument instead of
            // the object.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_Count_Key", conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                comm.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = key_ID_NhapHangCT;
                conn.Open();

                if ((int)comm.ExecuteScalar() == 1) return true;
                return false;
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        //Lay Ma Tu Dong
        public static int getMaxIdAuto()
        {
            SqlConnection conn = new AccessDB().Conn;
            // COALESCE turns the NULL MAX of an empty table into 0 so the int cast below succeeds;
            // with keys 3, 5 and 9 the result is 9.
            string sSQL = "SELECT COALESCE(MAX(ID_NhapHangCT),0) FROM tbNhapHangChiTiet";
            SqlCommand comm = new SqlCommand(sSQL, conn);
            comm.CommandType = CommandType.Text;

            try
            {
                conn.Open();
                return (int)comm.ExecuteScalar();
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lay DataTable NULL
        public static DataTable getDataTable_NULL()
        {
            SqlConnection conn = new AccessDB().Conn;
            // TOP 0 returns no rows but still brings the full column schema, so the caller gets an
            // empty DataTable shaped like tbNhapHangChiTiet to fill.
            SqlCommand comm = new SqlCommand("Select Top 0 * From tbNhapHangChiTiet", conn);
            comm.CommandType = CommandType.Text;

            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable table = new DataTable();
                conn.Open();
                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lấy DataTable với các Key
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Fills a table from the SelectAll_Key procedure; the columns it returns are set by
            // that procedure.
            SqlCommand comm = new SqlCommand(st_NhapHangChiTiet_SelectAll_Key, conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable table = new DataTable();
                conn.Open();
                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        //Lay du lieu theo ngay
        public static DataTable getDataTable_Time(string strWhere)
        {
            try
            {
                // strWhere is appended with no space or keyword, so it must start with its own "
                // WHERE ..."; for example " WHERE ID_NhapHang=5" gives "SELECT * FROM
                // tbNhapHangChiTiet WHERE ID_NhapHang=5".
                string sSQL = "SELECT * FROM tbNhapHangChiTiet" + strWhere;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException )
            {
                // getDataTable_SQL_pro logs and rethrows a SqlException, and this turns it into
                // null, so callers must check for null.
                return null;
            }
        }

        //Lấy dữ liệu theo điều kiện tùy ý
        public static DataTable getDataTable_Where(string strWhere,string FieldSort)
        {
            try
            {
                string sSQL;
                // A blank or whitespace-only value adds no clause; strWhere "Hidden=0" with
                // FieldSort "MaHangHoa" gives "SELECT * FROM tbNhapHangChiTiet WHERE Hidden=0
                // Order By MaHangHoa". A null argument throws on Trim before the try-catch can
                // turn anything into null.
                if (FieldSort.Trim().Length == 0) FieldSort = ""; else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0) strWhere = ""; else strWhere = " WHERE " + strWhere;
                sSQL = "SELECT * FROM tbNhapHangChiTiet" + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException)
            {
                // Same as getDataTable_Time: a failure already logged by getDataTable_SQL_pro
                // comes back here as null.
                return null;
            }
        }

        //Hàm lấy dữ liệu với câu lệnh sql tùy ý
        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection conn = new AccessDB().Conn;
            // The whole statement text goes to the st_processSQL procedure as the single @sSQL
            // parameter, and the rows it returns fill the table.
            SqlCommand comm = new SqlCommand("st_processSQL", conn);
            comm.CommandType = CommandType.StoredProcedure;
            DataTable table = new DataTable();

            try
            {
                comm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                conn.Open();
                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {
                // Unlike the other methods, the log entry includes the SQL text ahead of the error
                // message.
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + ex.Message);
                throw ex;
            }
            finally { if (table != null) table.Dispose(); if (comm != null)  comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lay DataTable
        public static DataTable getDataTable_My()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Returns every row the SelectAll procedure gives, with no Hidden filter passed.
            SqlCommand comm = new SqlCommand(st_NhapHangChiTiet_SelectAll, conn);
            comm.CommandType = CommandType.StoredProcedure;

            SqlDataAdapter adapter = new SqlDataAdapter(comm);
            DataTable table = new DataTable();

            try
            {
                conn.Open();
                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (table != null) table.Dispose(); if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lay DataTable
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Passes the Hidden flag, so the procedure can return only rows whose flag matches the
            // caller's value.
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_SelectAll_Hidden", conn);
            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            SqlDataAdapter adapter = new SqlDataAdapter(comm);
            DataTable table = new DataTable();

            try
            {
                conn.Open();
                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if(adapter != null) adapter.Dispose(); if (table != null) table.Dispose(); if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lay DataTable
        public static DataTable getDataTable_My(int key_ID_NhapHangCT)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Fetches by the key given as the argument, not by a property of an instance.
            SqlCommand comm = new SqlCommand(st_NhapHangChiTiet_SelectByID, conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                conn.Open();
                comm.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = key_ID_NhapHangCT;

                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable table = new DataTable();

                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lay DataTable by ID_NhapHang and Hidden
        public static DataTable getDataTable_With_ID_NhapHang(int ID_NhapHang, bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // This overload passes the Hidden flag, while the one-argument overload calls the _All
            // procedure without it.
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_SelectByID_NhapHang", conn);
            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = ID_NhapHang;
            comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                conn.Open();

                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable table = new DataTable();

                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lay DataTable by Key: ID_NhapHang
        public static DataTable getDataTable_With_ID_NhapHang(int ID_NhapHang)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_SelectByID_NhapHang_All", conn);
            comm.CommandType = CommandType.StoredProcedure;

            // Without a Hidden argument, the _All procedure receives only the ID_NhapHang.
            comm.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = ID_NhapHang;

            try
            {
                conn.Open();

                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable table = new DataTable();

                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                // Unlike the two-argument overload, this one returns null after logging instead of
                // rethrowing, so callers must check for null.
                return null;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Count by ID_NhapHang and Hidden
        public static int countByID_NhapHang(int ID_NhapHang, bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Returns the row count from the procedure; the same int-cast rule as countRows
            // applies to the scalar.
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_CountByID_NhapHang", conn);
            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@ID_NhapHang", SqlDbType.NVarChar).Value = ID_NhapHang;
            comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                conn.Open();
                return (int)comm.ExecuteScalar();
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lay DataTable by MaDVT and Hidden
        public static DataTable getDataTable_With_MaDVT(string MaDVT, bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Same pattern as getDataTable_With_ID_NhapHang, filtered by MaDVT and the Hidden
            // flag.
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_SelectByMaDVT", conn);
            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
            comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                conn.Open();

                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable table = new DataTable();

                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Lay DataTable by Key: MaDVT
        public static DataTable getDataTable_With_MaDVT(string MaDVT)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_SelectByMaDVT_All", conn);
            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;

            try
            {
                conn.Open();

                SqlDataAdapter adapter = new SqlDataAdapter(comm);
                DataTable table = new DataTable();

                adapter.Fill(table);
                return table;//Trả về bảng
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                // Returns null after logging, matching the one-argument ID_NhapHang overload
                // rather than the throwing version.
                return null;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Count by MaDVT and Hidden
        public static int countByMaDVT(string MaDVT, bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Like countByID_NhapHang, the result must be a non-null int for the cast to succeed.
            SqlCommand comm = new SqlCommand("st_NhapHangChiTiet_CountByMaDVT", conn);
            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = MaDVT;
            comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;

            try
            {
                conn.Open();
                return (int)comm.ExecuteScalar();
            }
            catch (SqlException ex)
            {

                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        // Chạy câu lệnh SQL
        public static bool doSQL(string sSQL)
        {
            // Sends the statement through st_processSQL like getDataTable_SQL_pro, but with
            // ExecuteNonQuery, so no rows are read back.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand("st_processSQL", conn);
            comm.CommandType = CommandType.StoredProcedure;
            comm.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                // Unlike most methods here, the exception is rethrown without a setLog call, so
                // failures of doSQL leave no log entry.
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        #endregion

        #region Các phương thức động cập nhật database

        //Insert
        public int doInsert()
        {
            // Sends every column except ID_NhapHangCT, so the row's key is not taken from this
            // object.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand comm = new SqlCommand(st_NhapHangChiTiet_Insert, conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                comm.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = this.ID_NhapHang;
                comm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = this.MaHangHoa;
                comm.Parameters.Add("@DonGia", SqlDbType.Int).Value = this.DonGia;
                comm.Parameters.Add("@SoLuong", SqlDbType.Float).Value = this.SoLuong;
                comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = this.MaDVT;
                comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;

                conn.Open();
                comm.ExecuteNonQuery();
                // Returns 1 after any run without a SqlException; the affected-row count from
                // ExecuteNonQuery is not checked.
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        //Update
        public int doUpdate()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Rewrites ID_NhapHang, MaHangHoa, DonGia, SoLuong and MaDVT of the row matched by
            // ID_NhapHangCT_find; Hidden is not sent, so use doUpdateHidden for that flag.
            SqlCommand comm = new SqlCommand(st_NhapHangChiTiet_Update, conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                conn.Open();
                comm.Parameters.Add("@ID_NhapHangCT_find", SqlDbType.Int).Value = this.ID_NhapHangCT_find;
                comm.Parameters.Add("@ID_NhapHang", SqlDbType.Int).Value = this.ID_NhapHang;
                comm.Parameters.Add("@MaHangHoa", SqlDbType.NVarChar).Value = this.MaHangHoa;
                comm.Parameters.Add("@DonGia", SqlDbType.Int).Value = this.DonGia;
                comm.Parameters.Add("@SoLuong", SqlDbType.Float).Value = this.SoLuong;
                comm.Parameters.Add("@MaDVT", SqlDbType.NVarChar).Value = this.MaDVT;

                comm.ExecuteNonQuery();
                // Returns 1 even if no row matched ID_NhapHangCT_find, since the affected-row
                // count is ignored.
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        //Update khóa chính
        public static int doUpdate_KEY(string Key_ID_NhapHangCT_Old, string Key_ID_NhapHangCT_New)
        {
            SqlConnection conn = new AccessDB().Conn;
            // Changes the key of the row holding the old value to the new value with a
            // parameterised text command; if no row holds the old value nothing changes and 1 is
            // still returned.
            string sSQL = "Update tbNhapHangChiTiet Set ID_NhapHangCT=@ID_NhapHangCT_New Where ID_NhapHangCT=@ID_NhapHangCT_old" ;
            SqlCommand comm = new SqlCommand(sSQL, conn);
            comm.CommandType = CommandType.Text;

            try
            {
                comm.Parameters.Add("@ID_NhapHangCT_New", SqlDbType.Int).Value = Key_ID_NhapHangCT_New;
                comm.Parameters.Add("@ID_NhapHangCT_old", SqlDbType.Int).Value = Key_ID_NhapHangCT_Old;
                
                conn.Open();
                comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        //UpdateHidden
        public int doUpdateHidden()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Sets only the Hidden flag, keeping the row while changing its flag for the reads
            // that filter on Hidden.
            SqlCommand comm = new SqlCommand(st_NhapHangChiTiet_Update_Hidden, conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                // The procedure's @ID_NhapHangCT parameter is filled from ID_NhapHangCT_find, not
                // from ID_NhapHangCT.
                comm.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = this.ID_NhapHangCT_find;
                comm.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;


                conn.Open();
                comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                // A SqlException is logged and reported as -1 instead of thrown, so callers
                // compare the result with 1.
                return -1;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        //Delete
        public int doDelete()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Deletes the row located by ID_NhapHangCT_find; unlike doUpdateHidden, this does not
            // keep the row.
            SqlCommand comm = new SqlCommand(st_NhapHangChiTiet_Delete, conn);
            comm.CommandType = CommandType.StoredProcedure;

            try
            {
                comm.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = this.ID_NhapHangCT_find;

                conn.Open();
                comm.ExecuteNonQuery();
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                // Like doUpdateHidden, failure is logged and returned as -1 rather than thrown.
                return -1;
            }
            finally { if (comm != null) comm.Dispose(); if (conn != null) conn.Close(); }
        }

        #endregion

        #endregion

        #region Các phương thức new

        /// <summary>
        /// Reads rows of the v_NhapHangChiTiet view for one date and adds a CoChiaBanh column, then
        /// fills it row by row with a separate Count_by_IdNhapHangCT call per row, so 20 rows mean
        /// 20 such calls after the first query.
        /// </summary>
        public static DataTable GetXemNhapHangChiTiet(DateTime date)
        {
            try
            {
                // pra_NgayNhap carries the date value, and it is passed to
                // DBcommon.GetDataTable_SQL together with the WHERE text from BuilDateWhere_Equa.
                SqlParameter pra_NgayNhap = new SqlParameter();
                pra_NgayNhap.ParameterName = "NgayNhap";
                pra_NgayNhap.SqlDbType = SqlDbType.DateTime;
                pra_NgayNhap.Value = date;

                string sql = "Select * From v_NhapHangChiTiet Where "
                    + RenviRex.MyDateTime.BuilDateWhere_Equa("NgayNhap");

                DataTable myTable = DBcommon.GetDataTable_SQL(sql, pra_NgayNhap);
                // The added column starts as DBNull in every row; only the loop below writes to
                // it.
                myTable.Columns.Add("CoChiaBanh", typeof(System.String));

                foreach (DataRow row in myTable.Rows)
                {
                    // Each row's key is read through fn_ID_NhapHangCT, so the view must return
                    // that column.
                    int id_nhapCT = Convert.ToInt32(row[fn_ID_NhapHangCT]);
                    int coChiaBanh = Cls_NhapHangChiTiet_PhanChia.Count_by_IdNhapHangCT(id_nhapCT);

                    // Rows with a count of 1 or more get "X"; rows with a count of 0 keep DBNull
                    // in CoChiaBanh.
                    if (coChiaBanh > 0)
                        row["CoChiaBanh"] = "X";

                }
                return myTable;
            }
            catch (Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Reads v_NhatKyNhapHang_ChiTiet rows whose NgayNhap falls in year nam and whose MaHangHoa
        /// matches; nam is an int written into the text, while MaHangHoa is sent as a parameter.
        /// </summary>
        public static DataTable GetNhatKyNhapHangChiTiet_by_MaHangHoa(string maHangHoa, int nam)
        {
            try
            {
                SqlParameter pra_maHangHoa = new SqlParameter();
                pra_maHangHoa.ParameterName = fn_MaHangHoa;
                pra_maHangHoa.SqlDbType = SqlDbType.NVarChar;
                pra_maHangHoa.Value = maHangHoa;

                string sql = "Select * From v_NhatKyNhapHang_ChiTiet Where  Year(NgayNhap)="
                    + nam + " AND MaHangHoa=@MaHangHoa";

                return DBcommon.GetDataTable_SQL(sql, pra_maHangHoa);
            }
            catch (Exception ex)
            { throw ex; }
        }

        public static double GetSoLuong(int ID_NhapHang, string maHangHoa)
        {
            try
            {
                // ID_NhapHang is an int written into the text, while MaHangHoa is bound through
                // the parameter below.
                string sql = "Select SoLuong From tbNhapHangChiTiet Where MaHangHoa=@MaHangHoa AND ID_NhapHang=" + ID_NhapHang;
                SqlParameter pra_MaHangHoa = new SqlParameter(fn_MaHangHoa, SqlDbType.NVarChar, len_MaHangHoa);
                pra_MaHangHoa.Value = maHangHoa;

                string result = DBcommon.GetValue_SQL(sql, pra_MaHangHoa);
                if (result == string.Empty)
                    result = "0";
                return Convert.ToDouble(result);
            }
            catch (Exception ex)
            { throw ex; }
        }

        public static int Get_ID_NhapHangCT(int ID_NhapHang, string maHangHoa)
        {
            try
            {
                // Same lookup shape as GetSoLuong, returning the row key for the given ID_NhapHang
                // and MaHangHoa pair.
                string sql = "Select ID_NhapHangCT From tbNhapHangChiTiet Where MaHangHoa=@MaHangHoa AND ID_NhapHang=" + ID_NhapHang;
                SqlParameter pra_MaHangHoa = new SqlParameter(fn_MaHangHoa, SqlDbType.NVarChar, len_MaHangHoa);
                pra_MaHangHoa.Value = maHangHoa;

                string result = DBcommon.GetValue_SQL(sql, pra_MaHangHoa);
                // An empty result becomes 0, so callers cannot tell a missing row from a row keyed
                // 0.
                if (result == string.Empty)
                    result = "0";
                return Convert.ToInt32(result);
            }
            catch (Exception ex)
            { throw ex; }
        }

        public static string GetMaDVT(int ID_NhapHang, string maHangHoa)
        {
            try
            {
                // Same lookup shape as GetSoLuong, returning MaDVT as text with no conversion, so
                // an empty result comes back unchanged.
                string sql = "Select MaDVT From tbNhapHangChiTiet Where MaHangHoa=@MaHangHoa AND ID_NhapHang=" + ID_NhapHang;
                SqlParameter pra_MaHangHoa = new SqlParameter(fn_MaHangHoa, SqlDbType.NVarChar, len_MaHangHoa);
                pra_MaHangHoa.Value = maHangHoa;

                string result = DBcommon.GetValue_SQL(sql, pra_MaHangHoa);
                if (result == string.Empty)
                    result = "";
                return result;
            }
            catch (Exception ex)
            { throw ex; }
        }

        #endregion
    }
}
