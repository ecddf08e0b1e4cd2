/*
 * Reads and writes rows of tbNhapHangChiTiet_PhanChia, where each row is a numbered piece
 * (SoThuTu) with a weight (TrongLuong), belongs to one ID_NhapHangCT, and carries an ID_XuatHang
 * and a Hidden flag. Static members run queries in three ways: through the DBcommon helpers
 * against the view v_NhapHangChiTiet_PhanChia, as ADO.NET commands on stored procedures, or as raw
 * SQL text forwarded to st_processSQL. Instance members hold one row's values in properties and
 * send them to the insert, update, hide and delete procedures. Rows whose ID_XuatHang is -1 form a
 * pool: the listing and count methods read it, CapNhat_XuatHang_PhanBanh takes one row out of it,
 * and CapNhatTinhTrang_ChuaXuatBanh puts a row back. Each method built on AccessDB opens its own
 * connection and closes it in finally, so no connection is shared between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
namespace Library.Business
{
	/// <summary>
	/// Works both as a row holder, whose properties feed doInsert, doUpdate, doUpdateHidden,
	/// doDelete and the instance Exits_Key, and as a set of static query helpers that need no
	/// instance.
	/// </summary>
	public class Cls_NhapHangChiTiet_PhanChia
	{
		#region "Khai báo stored"	
		/// <summary>
		/// These names are passed as CommandText with CommandType.StoredProcedure. A renamed
		/// procedure in the database must be matched here.
		/// </summary>
		protected const String st_NhapHangChiTiet_PhanChia_Insert	        = "st_NhapHangChiTiet_PhanChia_Insert";			
		protected const String st_NhapHangChiTiet_PhanChia_Update           = "st_NhapHangChiTiet_PhanChia_Update";
		protected const String st_NhapHangChiTiet_PhanChia_Update_Hidden    = "st_NhapHangChiTiet_PhanChia_Update_Hidden";
		protected const String st_NhapHangChiTiet_PhanChia_Delete           = "st_NhapHangChiTiet_PhanChia_Delete";
		protected const String st_NhapHangChiTiet_PhanChia_SelectAll		= "st_NhapHangChiTiet_PhanChia_SelectAll";
		protected const String st_NhapHangChiTiet_PhanChia_SelectAll_Key    = "st_NhapHangChiTiet_PhanChia_SelectAll_Key";
		protected const String st_NhapHangChiTiet_PhanChia_SelectByID       = "st_NhapHangChiTiet_PhanChia_SelectByID";
		protected const String st_NhapHangChiTiet_PhanChia_SelectByID_Stand = "st_NhapHangChiTiet_PhanChia_SelectByID_Stand";
		/// <summary>
		/// Used only as the source name for MyLog.Log_DB().setLog entries. The SQL text in this
		/// class spells the table name out directly.
		/// </summary>
		protected const String TABLE_NAME = "tbNhapHangChiTiet_PhanChia";
		#endregion

		#region"Khai báo table PhanChia"
			/// <summary>
			/// Each fn_ constant is a column name paired with a len_ value. fn_ID_NHPC is what
			/// CapNhat_XuatHang_PhanBanh uses to read the key from a result row.
			/// </summary>
			public const String fn_ID_NHPC = "ID_NHPC";
			public const int len_ID_NHPC = 4;
			public const String fn_ID_NhapHangCT = "ID_NhapHangCT";
			public const int len_ID_NhapHangCT = 4;
			public const String fn_SoThuTu = "SoThuTu";
			public const int len_SoThuTu = 4;
			public const String fn_TrongLuong = "TrongLuong";
			public const int len_TrongLuong = 8;
			public const String fn_ID_XuatHang = "ID_XuatHang";
            public const int len_ID_XuatHang = 4;
            public const String fn_Hidden = "Hidden";
            public const int len_Hidden = 1;
		#endregion
		#region"Khai báo biến"
	
			protected String sSQL;
			/// <summary>
			/// This is the key that doUpdate, doUpdateHidden and doDelete use to locate the row. It
			/// is kept apart from ID_NHPC, which only the instance Exits_Key reads, so both must be
			/// set to the right values before the matching call.
			/// </summary>
			private int _iD_NHPC_find;
			private int _iD_NHPC;
			private int _iD_NhapHangCT;
			private int _soThuTu;
			private double _trongLuong;
			private int _iD_XuatHang;
			private bool _hidden;
		#endregion

        #region"Khai báo PROPERTIES"
			public int ID_NHPC_find
			{
				get { return _iD_NHPC_find; }
				set { _iD_NHPC_find = value; }
			}
			public int ID_NHPC
			{
				get { return _iD_NHPC; }
				set { _iD_NHPC = value; }
			}
			public int ID_NhapHangCT
			{
				get { return _iD_NhapHangCT; }
				set { _iD_NhapHangCT = value; }
			}
			public int SoThuTu
			{
				get { return _soThuTu; }
				set { _soThuTu = value; }
			}
			public double TrongLuong
			{
				get { return _trongLuong; }
				set { _trongLuong = value; }
			}
			public int ID_XuatHang
			{
				get { return _iD_XuatHang; }
				set { _iD_XuatHang = value; }
			}
            public bool Hidden
            {
                get { return _hidden; }
                set { _hidden = value; }
            }
		#endregion
		#region"Khai báo Constructor"

		/// <summary>
        /// Khởi tạo biến cục bộ
        /// </summary>
		public Cls_NhapHangChiTiet_PhanChia()
		{  
		}	
		/// <summary>
        /// Phương thức khởi tạo 
		/// </summary>
		/// <param name="id_nhaphangct"></param>
		/// <param name="sothutu"></param>
		/// <param name="trongluong"></param>
		/// <param name="id_xuathang"></param>
		/// <param name="hidden"></param>
			public Cls_NhapHangChiTiet_PhanChia(int id_nhaphangct,int sothutu,double trongluong,int id_xuathang,bool hidden)
			{
				// Neither ID_NHPC nor ID_NHPC_find is set here, so both stay 0 until assigned.
				// That is enough for doInsert, which does not send them.
				_iD_NhapHangCT = id_nhaphangct;
				_soThuTu = sothutu;
				_trongLuong = trongluong;
				_iD_XuatHang = id_xuathang;
                _hidden = hidden;
			}
			
		#endregion	
		#region"Phương thức  (STATIC)"
        /// <summary>
        /// Returns each MaHangHoa once for which the view still has at least one row with
        /// ID_XuatHang = -1.
        /// </summary>
        public static DataTable GetData_List_Combo()
        {
            try
            {
                string strSQL = "Select Distinct MaHangHoa From v_NhapHangChiTiet_PhanChia Where ID_XuatHang=-1";
                return DBcommon.GetDataTable_SQL(strSQL);
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Puts one row back into the -1 pool by key. This reverses what CapNhat_XuatHang_PhanBanh
        /// writes, and the result is whatever DBcommon.doSQL returns.
        /// </summary>
        public static int CapNhatTinhTrang_ChuaXuatBanh(int id_NHPC)
        {
            try
            {
                string strSQL = "UPDATE tbNhapHangChiTiet_PhanChia SET ID_XuatHang=-1 WHERE ID_NHPC=" + id_NHPC;
                return DBcommon.doSQL(strSQL);
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Returns all view rows still in the -1 pool for one MaHangHoa. The code is bound as an
        /// NVarChar parameter instead of being concatenated into the text.
        /// </summary>
        public static DataTable GetView_HangPhanChia_ConLai(string maHangHoa)
        {
            try
            {
                string strSQL = "Select * From v_NhapHangChiTiet_PhanChia Where ID_XuatHang=-1 AND MaHangHoa=@MaHangHoa";
                SqlParameter prMaHH = new SqlParameter("MaHangHoa", SqlDbType.NVarChar);
                prMaHH.Value = maHangHoa;
                return DBcommon.GetDataTable_SQL(strSQL, prMaHH);
            }
            catch (Exception ex) { throw ex; }
        }
        public static DataTable GetView_HangPhanChia_DaBan_By_ID_NhapHang(int idNhapHang)
        {
            try
            {
                // Selects the view rows of one ID_NhapHang whose ID_XuatHang is anything other
                // than -1, i.e. rows that have left the pool. ID_NhapHang is a view column and
                // does not exist in this table.
                string strSQL = "Select * From v_NhapHangChiTiet_PhanChia Where ID_NhapHang=" + idNhapHang + " AND ID_XuatHang<>-1";
                return DBcommon.GetDataTable_SQL(strSQL);
            }
            catch (Exception ex) { throw ex; }
        }

        public static DataTable GetData_NhapHangChiTiet_PhanChia(int idNhapHangCT)
        {
            try
            {
                // Filters the view, not the table, so the rows carry whatever extra columns the
                // view adds. Hidden rows are not excluded here.
                string strSQL = "select * from v_NhapHangChiTiet_PhanChia Where ID_NhapHangCT = " + idNhapHangCT;
                return DBcommon.GetDataTable_SQL(strSQL);
            }
            catch (Exception ex) { throw ex; }
        }
        public static int Count_by_IdNhapHangCT(int idNhapHangCT)
        {
            try
            {
                // Counts every row of the table for this ID_NhapHangCT, with no filter on Hidden.
                string strSQL = "Select Count(*) FROM tbNhapHangChiTiet_PhanChia Where ID_NhapHangCT=" + idNhapHangCT;
                string strKQ = DBcommon.GetValue_SQL(strSQL);
                // An empty result string from GetValue_SQL is treated as a count of 0. Any other
                // text is parsed as a 16-bit integer and then widened to int.
                if (strKQ == string.Empty)
                    return 0;
                else
                    return Convert.ToInt16(strKQ);
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Returns the size of the -1 pool for one MaHangHoa, which is the row count behind
        /// GetView_HangPhanChia_ConLai for the same code.
        /// </summary>
        public static int GetCount_HangPhanChia_ConLai(string maHangHoa)
        {
            try
            {
                string strSQL = "Select Count(*) From v_NhapHangChiTiet_PhanChia Where ID_XuatHang=-1 AND MaHangHoa=@MaHangHoa";
                SqlParameter prMaHH = new SqlParameter("MaHangHoa", SqlDbType.NVarChar);
                prMaHH.Value = maHangHoa;
                string strKQ= DBcommon.GetValue_SQL(strSQL, prMaHH);
                // If GetValue_SQL returns "", the count is taken as 0.
                if (strKQ == "")
                    return 0;
                else
                    return Convert.ToInt16(strKQ);
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Moves one pooled row to an export. It reads the pool rows that match both MaHangHoa and
        /// this exact TrongLuong, then writes idXuatHang onto the first one. It returns
        /// DBcommon.doSQL's result, or -1 when nothing matches.
        /// </summary>
        public static int CapNhat_XuatHang_PhanBanh(string maHangHoa,double trongLuong,int idXuatHang)
        {
            try
            {
                // The weight is compared for exact Float equality, and the results are sorted by
                // ID_NHPC ascending. For example, if rows 12 and 15 both hold weight 2.5 for the
                // code, row 12 is the one taken.
                string strSQL = "SElECT * From v_NhapHangChiTiet_PhanChia WHERE ID_XuatHang=-1 AND MaHangHoa=@MaHangHoa AND TrongLuong=@TrongLuong Order by ID_NHPC ASC";
                SqlParameter prMaHH = new SqlParameter("MaHangHoa", SqlDbType.NVarChar);
                prMaHH.Value = maHangHoa;
                SqlParameter prTrongLuong = new SqlParameter("TrongLuong", SqlDbType.Float);
                prTrongLuong.Value = trongLuong;
                DataTable tb = DBcommon.GetDataTable_SQL(strSQL, new SqlParameter[] { prMaHH, prTrongLuong });
                // With no matching row, no UPDATE is run and -1 is returned. Callers must treat -1
                // as "nothing assigned".
                if (tb.Rows.Count > 0)
                {
                    int idPC = Convert.ToInt32(tb.Rows[0][fn_ID_NHPC]);
                    // The UPDATE targets the table by ID_NHPC, so only the single chosen row
                    // changes even if several rows share the weight.
                    strSQL = "UPDATE tbNhapHangChiTiet_PhanChia SET ID_XuatHang=" + idXuatHang + " WHERE ID_NHPC=" + idPC;
                    return DBcommon.doSQL(strSQL);
                }
                else
                    return -1;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
        #region "Truy xuất dữ liệu"

        /// <summary>
        /// Hàm dùng để đếm số lượng hàng của grid hiển thị
        /// </summary>
        public static int countRows(bool Hidden)
        {
            // Returns the scalar of st_NhapHangChiTiet_PhanChia_Count for the given Hidden flag.
            // The (int) cast requires the procedure to return an int; a null or other type throws
            // InvalidCastException, and the catch only handles SqlException, so that exception is
            // not logged.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_NhapHangChiTiet_PhanChia_Count", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                conn.Open();
                return (int)cmd.ExecuteScalar();
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// Hàm kiểm tra khóa chính có kết quả trả về khi gọi stored 
        /// </summary>
		public bool Exits_Key()    
		{
			// Checks the row whose key is this instance's ID_NHPC, not ID_NHPC_find.
			SqlConnection conn = new AccessDB().Conn;  
            SqlCommand cmd = new SqlCommand("st_NhapHangChiTiet_PhanChia_Count_Key", conn);
			cmd.CommandType = CommandType.StoredProcedure;
		    try
		    {
                cmd.Parameters.Add("@ID_NHPC", SqlDbType.Int).Value = this.ID_NHPC;
				conn.Open();
				// The result is true only when the count is exactly 1, so both 0 and any count
				// above 1 give false.
				if ((int)cmd.ExecuteScalar()==1)
					return true;
				else
					return false;
		    }
		    catch(SqlException ex)
		    {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
		        throw ex;
		    }
		    finally
		    {
		        if (cmd != null) cmd.Dispose();
		        if (conn != null) conn.Close();
		    }
		}

        /// <summary>
        /// Hàm kiểm tra khóa chính có kết quả trả về khi gọi stored 
        /// </summary>
		public static bool Exits_Key(int key_ID_NHPC)
		{
			// This is the static form of the same check for a key passed in directly. It also
			// returns true only for a count of exactly 1.
			SqlConnection conn = new AccessDB().Conn;   
            SqlCommand cmd = new SqlCommand("st_NhapHangChiTiet_PhanChia_Count_Key", conn);
			cmd.CommandType = CommandType.StoredProcedure;              
            try
            {
                cmd.Parameters.Add("@ID_NHPC", SqlDbType.Int).Value = key_ID_NHPC;
				conn.Open();
				if ((int)cmd.ExecuteScalar()==1)
					return true;
				else
					return false;
			}
            catch (SqlException ex)            
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
		}       

        /// <summary>
        /// Hàm lấy mã chính lớn nhất có thể sử dụng ID_AUTO
        /// </summary>
        public static int getMaxIdAuto()
        {
            SqlConnection conn = new AccessDB().Conn;
            // COALESCE makes an empty table return 0 instead of NULL, so the (int) cast below does
            // not fail. For example, with keys 3 and 7 present, the result is 7.
            string sSQL = "SELECT COALESCE(MAX(ID_NHPC),0) FROM tbNhapHangChiTiet_PhanChia";
            SqlCommand cmd = new SqlCommand(sSQL, conn);
            cmd.CommandType = CommandType.Text;
            try
            {
                conn.Open();
                return ((int)cmd.ExecuteScalar());
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        public static DataTable getDataTable_NULL()
        {
            SqlConnection conn = new AccessDB().Conn;
            // TOP 0 returns no rows but does fill the DataTable with the table's columns, giving
            // an empty table with the right schema.
            string sSQL = "Select Top 0 * From tbNhapHangChiTiet_PhanChia";
            SqlCommand cmd = new SqlCommand(sSQL,conn);
            cmd.CommandType = CommandType.Text;
            try
            {
                SqlDataAdapter dap = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();                
                conn.Open();
                dap.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Hàm lấy tất cả các khóa chính từ database 
        /// </summary>
        public static DataTable getDataTable_My_Key()
        {
            SqlConnection conn = new AccessDB().Conn;
            // Runs the SelectAll_Key procedure and returns whatever columns it selects, filled
            // into a new DataTable.
            SqlCommand cmd = new SqlCommand(st_NhapHangChiTiet_PhanChia_SelectAll_Key, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
            {
                SqlDataAdapter dap = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();                
                conn.Open();
                dap.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Hàm lấy các khóa chính từ database xét điều kiện
        /// </summary>
        /// <param name="strWhere">strWhere</param>
        public static DataTable getDataTable_Time( string strWhere)
        {
            try
            {
                // strWhere is appended with no separator or keyword, so it must begin with a space
                // and its own WHERE clause, for example " WHERE SoThuTu=1". An empty string
                // returns the whole table.
                string sSQL = "SELECT * FROM tbNhapHangChiTiet_PhanChia" + strWhere;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException) { return null; }
        }

        public static DataTable getDataTable_Where(string strWhere, string FieldSort)
        {
            try
            {
                string sSQL;
                // Blank or whitespace-only arguments are dropped, and any others get their keyword
                // prefixed. For example, ("ID_NhapHangCT=5", "SoThuTu") builds "SELECT * FROM
                // tbNhapHangChiTiet_PhanChia WHERE ID_NhapHangCT=5 Order By SoThuTu". A null
                // argument throws NullReferenceException, which the SqlException catch does not
                // handle.
                if (FieldSort.Trim().Length == 0) FieldSort = "";
                else FieldSort = " Order By " + FieldSort;
                if (strWhere.Trim().Length == 0) strWhere = "";
                else strWhere = " WHERE " + strWhere;
                sSQL = "SELECT * FROM tbNhapHangChiTiet_PhanChia"
                       + strWhere + FieldSort;
                return getDataTable_SQL_pro(sSQL);
            }
            catch (SqlException) { return null; }
        }

        public static DataTable getDataTable_SQL_pro(string sSQL)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_processSQL", conn);
            cmd.CommandType = CommandType.StoredProcedure; 
            DataTable dt = new DataTable();
            try
            {
                cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
                SqlDataAdapter dap = new SqlDataAdapter(cmd);                   
                conn.Open();
                dap.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                // Unlike the other handlers, this log entry includes the SQL text, so the failing
                // statement can be seen.
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL+" - "+ex.Message);
                throw ex;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns every row that the SelectAll procedure yields.
        /// </summary>
        public static DataTable getDataTable_My()
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_NhapHangChiTiet_PhanChia_SelectAll, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter dap = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                dap.Fill(dt);                
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Passes Hidden as a Bit parameter. Which rows the flag selects is decided inside the
        /// procedure.
        /// </summary>
        public static DataTable getDataTable_Hidden(bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_NhapHangChiTiet_PhanChia_SelectAll_Hidden", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Hidden", System.Data.SqlDbType.Bit).Value = Hidden;
            SqlDataAdapter dap = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            try
            {
                conn.Open();
                dap.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (dap != null) dap.Dispose();
                if (dt != null) dt.Dispose();
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Hàm lấy table theo khóa chính
        /// </summary>
        /// <param name="key_ID_NHPC">key_ID_NHPC</param>
        public static DataTable getDataTable_My(int key_ID_NHPC)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_NhapHangChiTiet_PhanChia_SelectByID, conn);
            cmd.CommandType = CommandType.StoredProcedure;            
            try
            {
                // Opening the connection before adding the parameter is harmless, because
                // parameters are only read when Fill executes the command.
                conn.Open();
                cmd.Parameters.Add("@ID_NHPC", SqlDbType.Int).Value = key_ID_NHPC;
                SqlDataAdapter dap = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();                
                dap.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns the rows of one ID_NhapHangCT filtered by the Hidden flag. The one-argument
        /// overload below calls the _All procedure with no Hidden parameter instead.
        /// </summary>
        public static DataTable getDataTable_With_ID_NhapHangCT(int ID_NhapHangCT, bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_NhapHangChiTiet_PhanChia_SelectByID_NhapHangCT", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = ID_NhapHangCT;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                conn.Open();
                SqlDataAdapter dap = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                dap.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
        /// <summary>
        /// On a SqlException this overload logs it and returns null instead of throwing, so callers
        /// must check for null.
        /// </summary>
        public static DataTable getDataTable_With_ID_NhapHangCT(int ID_NhapHangCT)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_NhapHangChiTiet_PhanChia_SelectByID_NhapHangCT_All", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = ID_NhapHangCT;
            try
            {
                conn.Open();
                SqlDataAdapter dap = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                dap.Fill(dt);
                return dt;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return null;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns the count from the CountByID_NhapHangCT procedure for one ID_NhapHangCT and
        /// Hidden flag. Like countRows, it relies on the procedure returning an int.
        /// </summary>
        public static int countByID_NhapHangCT(int ID_NhapHangCT, bool Hidden)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_NhapHangChiTiet_PhanChia_CountByID_NhapHangCT", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ID_NhapHangCT", SqlDbType.NVarChar).Value = ID_NhapHangCT;
            cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = Hidden;
            try
            {
                conn.Open();
                return ((int)cmd.ExecuteScalar());
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }


        /// <param name="sSQL"></param>
        public static bool doSQL(string sSQL)
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand("st_processSQL", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@sSQL", SqlDbType.NVarChar).Value = sSQL;
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                // This handler rethrows without writing a log entry, unlike the other methods in
                // this class.
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Hàm thêm vào một bản ghi
        /// </summary>
        public int doInsert()
        {
            // Sends the instance's ID_NhapHangCT, SoThuTu, TrongLuong, ID_XuatHang and Hidden to
            // the insert procedure. Neither key property is sent. It returns 1 after
            // ExecuteNonQuery regardless of how many rows were affected.
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_NhapHangChiTiet_PhanChia_Insert, conn);
            cmd.CommandType = CommandType.StoredProcedure;
            try
			{
                cmd.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = this.ID_NhapHangCT;
                cmd.Parameters.Add("@SoThuTu", SqlDbType.Int).Value = this.SoThuTu;
                cmd.Parameters.Add("@TrongLuong", SqlDbType.Float).Value = this.TrongLuong;
                cmd.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = this.ID_XuatHang;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;

				conn.Open();
                cmd.ExecuteNonQuery();
                // The new row's ID_NHPC is not read back into this instance. getMaxIdAuto can be
                // queried afterwards if the highest key is needed.
                return 1;
			}
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
		/// <summary>
		/// Updates the row located by ID_NHPC_find with the four data fields. Hidden is not sent
		/// here; that flag changes only through doUpdateHidden.
		/// </summary>
		public int doUpdate()   
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_NhapHangChiTiet_PhanChia_Update, conn);
            cmd.CommandType = CommandType.StoredProcedure;            
            try
            {
                conn.Open();
                cmd.Parameters.Add("@ID_NHPC_find", SqlDbType.Int).Value = this.ID_NHPC_find;
                cmd.Parameters.Add("@ID_NhapHangCT", SqlDbType.Int).Value = this.ID_NhapHangCT;
                cmd.Parameters.Add("@SoThuTu", SqlDbType.Int).Value = this.SoThuTu;
                cmd.Parameters.Add("@TrongLuong", SqlDbType.Float).Value = this.TrongLuong;
                cmd.Parameters.Add("@ID_XuatHang", SqlDbType.Int).Value = this.ID_XuatHang;
                cmd.ExecuteNonQuery();
                // It returns 1 even if no row matched ID_NHPC_find. Failures surface only as a
                // rethrown SqlException.
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                throw ex;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }

        /// <param name="Key_ID_NHPC_Old"></param>
        /// <param name="Key_ID_NHPC_New"></param>
		public static int doUpdate_KEY(string Key_ID_NHPC_Old,string Key_ID_NHPC_New)   
		{
			SqlConnection conn = new AccessDB().Conn;
			string sSQL = "Update tbNhapHangChiTiet_PhanChia Set ID_NHPC=@ID_NHPC_New Where ID_NHPC=@ID_NHPC_old";
		    SqlCommand cmd = new SqlCommand(sSQL, conn);
			cmd.CommandType = CommandType.Text;
		    try
		    {
                cmd.Parameters.Add("@ID_NHPC_New", SqlDbType.Int).Value = Key_ID_NHPC_New;
                cmd.Parameters.Add("@ID_NHPC_old", SqlDbType.Int).Value = Key_ID_NHPC_Old;
				conn.Open();                
				cmd.ExecuteNonQuery();                
				return 1;
		    }
		    catch(SqlException ex)
		    {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
		        throw ex;
		    }
		    finally
		    {
		        if (cmd != null) cmd.Dispose();
		        if (conn != null) conn.Close();
		    }
		}
        public int doUpdateHidden()   
		{
           SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_NhapHangChiTiet_PhanChia_Update_Hidden, conn);
			cmd.CommandType = CommandType.StoredProcedure;            
			try
			{
                cmd.Parameters.Add("@ID_NHPC", SqlDbType.Int).Value = this.ID_NHPC_find;
                cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = this.Hidden;
				conn.Open(); 
                cmd.ExecuteNonQuery();                
                return 1;
			}
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                // Unlike doUpdate, a database error is logged and reported as -1 rather than
                // thrown, so callers must check the return value.
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }
		/// <summary>
		/// Deletes the row whose key is ID_NHPC_find. It returns 1 on completion, or -1 after
		/// logging a SqlException.
		/// </summary>
		public int doDelete()   
        {
            SqlConnection conn = new AccessDB().Conn;
            SqlCommand cmd = new SqlCommand(st_NhapHangChiTiet_PhanChia_Delete, conn);
            cmd.CommandType = CommandType.StoredProcedure;            
            try
            {
                cmd.Parameters.Add("@ID_NHPC", SqlDbType.Int).Value = this.ID_NHPC_find;
                conn.Open();
                cmd.ExecuteNonQuery();                
                return 1;
            }
            catch (SqlException ex)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, ex.Message);
                return -1;
            }
            finally
            {
                if (cmd != null) cmd.Dispose();
                if (conn != null) conn.Close();
            }
        }		
		#endregion
    }
}
