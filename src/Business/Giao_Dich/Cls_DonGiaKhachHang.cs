/*
 * Reads and writes rows of tbDonGiaKhachHang, each pairing a MaHangHoa with a DonGiaBanLe and a
 * DonGiaBanSi price and a Hidden flag. Static methods run lookups, counts and caller-built SQL and
 * return a DataTable or a scalar. Instance methods take their values from the properties, so a
 * caller sets MaHangHoa, the prices, Hidden and ID_DonGiaKhachHang_find first, then calls
 * doInsert, doUpdate, doUpdateHidden or doDelete. Most methods open their own connection from
 * AccessDB and close it in a finally block, so no connection outlives a call. Most catch blocks
 * log the SQL error through Log_DB and rethrow, but a few return null or -1 instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;
using MyLog;
namespace Library.Business
{
	public class Cls_DonGiaKhachHang
	{
		#region Khai báo các procedure tác động đến Database Server
		/// <summary>
		/// Stored procedure names used by the insert, update, delete and select methods; the count,
		/// hidden-filter and by-MaHangHoa procedures are written as literals inside their methods
		/// instead.
		/// </summary>
		protected const string st_DonGiaKhachHang_Insert          = "st_DonGiaKhachHang_Insert";
		protected const string st_DonGiaKhachHang_Update          = "st_DonGiaKhachHang_Update";
		protected const string st_DonGiaKhachHang_Update_Hidden   = "st_DonGiaKhachHang_Update_Hidden";
		protected const string st_DonGiaKhachHang_Delete          = "st_DonGiaKhachHang_Delete";
		protected const string st_DonGiaKhachHang_SelectAll       = "st_DonGiaKhachHang_SelectAll";
		protected const string st_DonGiaKhachHang_SelectAll_Key   = "st_DonGiaKhachHang_SelectAll_Key";
		protected const string st_DonGiaKhachHang_SelectByID      = "st_DonGiaKhachHang_SelectByID";
		protected const string st_DonGiaKhachHang_SelectByID_Stand= "st_DonGiaKhachHang_SelectByID_Stand";
		#endregion
		#region Khai báo tên bảng làm việc
		/// <summary>
		/// Used as the source name in every Log_DB entry, and to build the SQL in doUpdate_KEY and
		/// Delete_MaHangHoa; the other SQL strings spell the table name out.
		/// </summary>
		protected const string TABLE_NAME = "tbDonGiaKhachHang";
		#endregion
		#region Khai báo các Field
		/// <summary>
		/// The fn_ values are the column names, and with "@" prepended they become the procedure
		/// parameter names. Of the len_ sizes, only len_MaHangHoa is used here, to size the
		/// parameter in Delete_MaHangHoa.
		/// </summary>
		public const string fn_ID_DonGiaKhachHang="ID_DonGiaKhachHang";
		public const int    len_ID_DonGiaKhachHang=4;
		public const string fn_MaHangHoa="MaHangHoa";
		public const int  len_MaHangHoa=20;
		public const string fn_DonGiaBanLe="DonGiaBanLe";
		public const int  len_DonGiaBanLe=4;
		public const string fn_DonGiaBanSi="DonGiaBanSi";
		public const int  len_DonGiaBanSi=4;
		public const string fn_Hidden="Hidden";
		public const int  len_Hidden=1;
		#endregion
		#region Khai báo Properties và biến tự động
		//------	DECLARE - START	------//
		protected string sSQL;
		/// <summary>
		/// Picks the target row for doUpdate, doUpdateHidden and doDelete. ID_DonGiaKhachHang,
		/// below, is read only by the instance Exits_Key, and setting one does not set the other.
		/// </summary>
		private int _iD_DonGiaKhachHang_find;
		public int ID_DonGiaKhachHang_find
		{
			set {_iD_DonGiaKhachHang_find = value;}
			get {return _iD_DonGiaKhachHang_find;}
		}
		private int _iD_DonGiaKhachHang;
		public int ID_DonGiaKhachHang
		{
			set {_iD_DonGiaKhachHang = value;}
			get {return _iD_DonGiaKhachHang;}
		}
		private string _maHangHoa;
		public string MaHangHoa
		{
			set { _maHangHoa=value; }
			get {return _maHangHoa;}
		}
		private int _donGiaBanLe;
		public int DonGiaBanLe
		{
			set { _donGiaBanLe=value; }
			get {return _donGiaBanLe;}
		}
		private int _donGiaBanSi;
		public int DonGiaBanSi
		{
			set { _donGiaBanSi=value; }
			get {return _donGiaBanSi;}
		}
		private bool _hidden;
		public bool Hidden
		{
			set { _hidden=value; }
			get {return _hidden;}
		}
		//------	DECLARE - END	------//
		#endregion
		#region Phuong thuc khoi tao
		public Cls_DonGiaKhachHang()
		{
		}
		/// <summary>
		/// Fills only the data fields, so both IDs stay 0. A caller must set
		/// ID_DonGiaKhachHang_find before updating or deleting through this instance.
		/// </summary>
		public Cls_DonGiaKhachHang(string mahanghoa,int dongiabanle,int dongiabansi,bool hidden)
		{
			//------	CONVERT - START	------//
			_maHangHoa=mahanghoa;
			_donGiaBanLe=dongiabanle;
			_donGiaBanSi=dongiabansi;
			_hidden=hidden;
			//------	CONVERT - END------//
		}
		#endregion
		#region Các hàm và thủ tục public
		/// <summary>
		/// Passes the Hidden flag as a bit to st_DonGiaKhachHang_Count and casts the single scalar
		/// it returns to int.
		/// </summary>
		public static int countRows(bool Hidden) //Hàm này dùng để count số rows trong table
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand("st_DonGiaKhachHang_Count",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add("@" + fn_Hidden, SqlDbType.Bit).Value = Hidden;
			try 
			{
				cnn.Open();
				return (int)cmd.ExecuteScalar();
			} 
			catch (SqlException ex) 
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) cnn.Close();
			}	
		}
		/// <summary>
		/// Checks the ID_DonGiaKhachHang property, not ID_DonGiaKhachHang_find. It returns true
		/// only when the count is exactly 1, so a count of 0 or 2 both give false.
		/// </summary>
		public bool Exits_Key()
		{
			#region Exits
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand("st_DonGiaKhachHang_Count_Key",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			try
			{
				cmd.Parameters.Add("@" + fn_ID_DonGiaKhachHang, SqlDbType.Int).Value = ID_DonGiaKhachHang;
				cnn.Open();
				if (((int)cmd.ExecuteScalar())==1) return true; else return false;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex; 
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose(); 
				if(!(cnn==null)) cnn.Close();
			}
			#endregion
		}
		/// <summary>
		/// Same test as the instance overload, but for the given key. For example, key 7 with one
		/// matching row gives true.
		/// </summary>
		public static bool Exits_Key(int key_ID_DonGiaKhachHang)
		{
			#region Exits
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand("st_DonGiaKhachHang_Count_Key",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			try
			{
				cmd.Parameters.Add("@" + fn_ID_DonGiaKhachHang, SqlDbType.Int).Value = key_ID_DonGiaKhachHang;
				cnn.Open();
				if (((int)cmd.ExecuteScalar())==1) return true; else return false;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose(); 
				if(!(cnn==null)) cnn.Close();
			}
			#endregion
		}
		/// <summary>
		/// COALESCE turns the MAX over an empty table into 0. With IDs 3 and 7 it returns 7, and
		/// with no rows it returns 0.
		/// </summary>
		public static int getMaxIdAuto()
		{
			SqlConnection cnn = new AccessDB().Conn;
			string strSQL ="SELECT COALESCE(MAX(ID_DonGiaKhachHang),0) FROM tbDonGiaKhachHang";
			SqlCommand cmd = new SqlCommand(strSQL,cnn);
			cmd.CommandType=CommandType.Text;
			try
			{
				cnn.Open();
				return (int)cmd.ExecuteScalar();
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)){cnn.Close();}
			}
		}

		/// <summary>
		/// TOP 0 returns no rows but still brings back the column set, so the table has the schema
		/// of tbDonGiaKhachHang and is empty.
		/// </summary>
		public static DataTable getDataTable_NULL() //tao ra 1 table co schema giong table ban dau
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd =new SqlCommand("Select Top 0 * From tbDonGiaKhachHang",cnn);
			cmd.CommandType=CommandType.Text;
			try
			{   
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				DataTable My_Table = new DataTable();
				cnn.Open();
				da.Fill(My_Table);
				return My_Table;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)){cnn.Close();}
			}
		}
		
		public static DataTable getDataTable_My_Key()
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand(st_DonGiaKhachHang_SelectAll_Key,cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			try
			{   
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				DataTable My_Table = new DataTable();
				cnn.Open();
				da.Fill(My_Table);
				return My_Table;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)){cnn.Close();}
			}
		}
		/// <summary>
		/// strWhere is appended with no space and no WHERE keyword, so the caller must pass
		/// something like " WHERE Hidden=0". A SqlException rethrown by getDataTable_SQL_pro is
		/// caught here and turned into null.
		/// </summary>
		public static DataTable getDataTable_Time(string strWhere)
		{
			try
			{
				string sSQL;
				sSQL="SELECT * FROM tbDonGiaKhachHang" + strWhere;
				return getDataTable_SQL_pro(sSQL);
			}
			catch(SqlException)
			{
				return null;
			}
		}
		/// <summary>
		/// Adds the WHERE and Order By keywords itself. For example, ("MaHangHoa='A'",
		/// "DonGiaBanLe") gives SELECT * FROM tbDonGiaKhachHang WHERE MaHangHoa='A' Order By
		/// DonGiaBanLe. Blank or whitespace parts are dropped. A null argument fails at Trim with a
		/// non-SQL exception that the catch does not handle.
		/// </summary>
		public static DataTable getDataTable_Where(string strWhere,string FieldSort)
		{
			try
			{
				string sSQL;
				if (FieldSort.Trim().Length==0)
					FieldSort="";
				else
					FieldSort=" Order By " + FieldSort;
				if (strWhere.Trim().Length==0)
					strWhere="";
				else
					strWhere=" WHERE " + strWhere;

				sSQL="SELECT * FROM tbDonGiaKhachHang" + strWhere + FieldSort;
				return getDataTable_SQL_pro(sSQL);
			}
			catch(SqlException)
			{
				return null;
			}
		}
		public static DataTable getDataTable_SQL_pro(string sSQL)
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand("st_processSQL",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			DataTable My_Table = new DataTable();
			try
			{	
				cmd.Parameters.Add("@sSQL",SqlDbType.NVarChar).Value=sSQL;
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				cnn.Open();
				da.Fill(My_Table);
				return My_Table;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,sSQL + " - " + ex.Message);
				throw ex;
			}
			finally
			{
				if(!(My_Table==null)) My_Table.Dispose();
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) cnn.Close();
			}
		}
		/// <summary>
		/// Loads every row returned by st_DonGiaKhachHang_SelectAll.
		/// </summary>
		public static DataTable getDataTable_My()
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand(st_DonGiaKhachHang_SelectAll,cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			SqlDataAdapter da =new SqlDataAdapter(cmd);
			DataTable My_Table = new DataTable();
			try
			{
				cnn.Open();
				da.Fill(My_Table);
				return My_Table;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(My_Table==null)) My_Table.Dispose();
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) cnn.Close();
			}
		}
		/// <summary>
		/// Filters by the Hidden flag through st_DonGiaKhachHang_SelectAll_Hidden.
		/// </summary>
		public static DataTable getDataTable_Hidden(bool Hidden)
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand("st_DonGiaKhachHang_SelectAll_Hidden",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_Hidden, SqlDbType.Bit).Value= Hidden;
			SqlDataAdapter da =new SqlDataAdapter(cmd);
			DataTable My_Table = new DataTable();
			try
			{
				cnn.Open();
				da.Fill(My_Table);
				return My_Table;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(da==null)) da.Dispose();
				if(!(My_Table==null)) My_Table.Dispose();
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) cnn.Close();
			}
		}

		/// <summary>
		/// The parameter is added after the connection opens; that order does not matter, because
		/// it only has to be in place before Fill runs.
		/// </summary>
		public static DataTable getDataTable_My(int key_ID_DonGiaKhachHang)
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand(st_DonGiaKhachHang_SelectByID,cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			try
			{
				cnn.Open();
				cmd.Parameters.Add("@"+ Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang, SqlDbType.Int).Value= key_ID_DonGiaKhachHang;
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				DataTable My_Table = new DataTable();
				da.Fill(My_Table);
				return My_Table;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) cnn.Close();
			}
		}
		/// <summary>
		/// Matches one MaHangHoa and one Hidden state. The overload below matches all Hidden
		/// states, and on a SqlException it logs and returns null instead of throwing.
		/// </summary>
		public static DataTable getDataTable_With_MaHangHoa(string MaHangHoa,bool Hidden)
		{
			SqlConnection  cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand("st_DonGiaKhachHang_SelectByMaHangHoa",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_MaHangHoa , SqlDbType.NVarChar).Value= MaHangHoa;
			cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_Hidden , SqlDbType.Bit).Value= Hidden;
			try
			{
				cnn.Open();
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				DataTable My_Table = new DataTable();
				da.Fill(My_Table);
				return My_Table;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) cnn.Close();
			}
		}
		public static DataTable getDataTable_With_MaHangHoa(string MaHangHoa)
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand("st_DonGiaKhachHang_SelectByMaHangHoa_All",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_MaHangHoa , SqlDbType.NVarChar).Value= MaHangHoa;
			try
			{
				cnn.Open();
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				DataTable My_Table = new DataTable();
				da.Fill(My_Table);
				return My_Table;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				return null;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) cnn.Close();
			}
		}
		/// <summary>
		/// Counts the rows for one MaHangHoa and Hidden state; the scalar is cast to int.
		/// </summary>
		public static int countByMaHangHoa(string MaHangHoa,bool Hidden)
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd =new SqlCommand("st_DonGiaKhachHang_CountByMaHangHoa",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_MaHangHoa , SqlDbType.NVarChar).Value= MaHangHoa;
			cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_Hidden , SqlDbType.Bit).Value= Hidden;
			try
			{
				cnn.Open();
				return (int) cmd.ExecuteScalar();
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) cnn.Close();
			}
		}
		/// <summary>
		/// Runs caller-built SQL through st_processSQL with no result set. It returns true on
		/// success and never returns false: errors are rethrown without being logged.
		/// </summary>
		public static bool doSQL(string sSQL)
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand("st_processSQL",cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.Parameters.Add("@sSQL",SqlDbType.NVarChar).Value=sSQL;
			try
			{	
				cnn.Open();
				cmd.ExecuteNonQuery();
				return true;
			}
			catch(SqlException ex)
			{
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) 	cnn.Close();
			}
		}
		#endregion
		#region Các hàm và thủ tục dùng nội bộ
		/// <summary>
		/// The ID is not sent, so the procedure decides the new key. getMaxIdAuto can read the
		/// highest ID afterwards. It returns 1 once ExecuteNonQuery completes.
		/// </summary>
		public int doInsert()
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand(st_DonGiaKhachHang_Insert,cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			try
			{
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_MaHangHoa ,SqlDbType.NVarChar).Value = this.MaHangHoa;
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_DonGiaBanLe ,SqlDbType.Int).Value = this.DonGiaBanLe;
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_DonGiaBanSi ,SqlDbType.Int).Value = this.DonGiaBanSi;
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_Hidden ,SqlDbType.Bit).Value = Hidden;
				cnn.Open();
				cmd.ExecuteNonQuery();
				return 1;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) 	cnn.Close();
			}
		}
		/// <summary>
		/// Sends the row selector and the three data values but not Hidden, which changes only
		/// through doUpdateHidden.
		/// </summary>
		public int doUpdate()
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand(st_DonGiaKhachHang_Update,cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			try
			{
				cnn.Open();
				// Named @ID_DonGiaKhachHang_find, so it is separate from any @ID_DonGiaKhachHang
				// parameter in the procedure.
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang + "_find" , SqlDbType.Int).Value= this.ID_DonGiaKhachHang_find;
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_MaHangHoa,SqlDbType.NVarChar).Value=MaHangHoa;
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_DonGiaBanLe,SqlDbType.Int).Value=DonGiaBanLe;
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_DonGiaBanSi,SqlDbType.Int).Value=DonGiaBanSi;
				cmd.ExecuteNonQuery();
				return 1;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) 	cnn.Close();
			}
		}
		
		public static int doUpdate_KEY(string Key_ID_DonGiaKhachHang_Old, string Key_ID_DonGiaKhachHang_New)
		{
			SqlConnection cnn = new AccessDB().Conn;
			string sSQL ="Update " + Cls_DonGiaKhachHang.TABLE_NAME 
				+" Set " + Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang + "=@" + Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang + "_New"
				+" Where " + Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang + "=@" + Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang + "_old";
			SqlCommand cmd = new SqlCommand(sSQL,cnn);
			cmd.CommandType=CommandType.Text;
			try
			{
				cmd.Parameters.Add("@" + Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang + "_New",SqlDbType.Int).Value=Key_ID_DonGiaKhachHang_New;
				cmd.Parameters.Add("@" + Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang + "_old",SqlDbType.Int).Value=Key_ID_DonGiaKhachHang_Old;
				cnn.Open();
				cmd.ExecuteNonQuery();
				return 1;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				throw ex;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) 	cnn.Close();
			}
		}
		public int doUpdateHidden()
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand(st_DonGiaKhachHang_Update_Hidden,cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			try
			{
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang , SqlDbType.Int).Value= this.ID_DonGiaKhachHang_find;
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_Hidden,SqlDbType.Bit).Value=Hidden;
				cnn.Open();
				cmd.ExecuteNonQuery();
				return 1;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				return -1;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) 	cnn.Close();
			}
		}
		/// <summary>
		/// Deletes the row chosen by ID_DonGiaKhachHang_find. It returns 1 on success and -1 after
		/// logging a SqlException.
		/// </summary>
		public int doDelete()
		{
			SqlConnection cnn = new AccessDB().Conn;
			SqlCommand cmd = new SqlCommand(st_DonGiaKhachHang_Delete,cnn);
			cmd.CommandType=CommandType.StoredProcedure;
			try
			{
				cmd.Parameters.Add("@"+Cls_DonGiaKhachHang.fn_ID_DonGiaKhachHang , SqlDbType.Int).Value= this.ID_DonGiaKhachHang_find;
				cnn.Open();
				cmd.ExecuteNonQuery();
				return 1;
			}
			catch(SqlException ex)
			{
				new Log_DB().setLog(TABLE_NAME,ex.Message);
				return -1;
			}
			finally
			{
				if(!(cmd==null)) cmd.Dispose();
				if(!(cnn==null)) 	cnn.Close();
			}
		}
		#endregion
		#region Views
    /// <summary>
    /// Reads the whole view through DBcommon rather than through a local connection, and any
    /// exception is rethrown.
    /// </summary>
    public static DataTable GetView_DonGiaKhachHang_Has_TenHangHoa_MoTaLoaiHang()
    {
        try
        {
            string sSQL = "Select * From v_DonGiaKhachHang_Has_TenHangHoa_MoTaLoaiHang_TenDVT";
            return DBcommon.GetDataTable_SQL(sSQL);
        }
        catch (Exception ex) { throw ex; }
    }
		#endregion
		#region Procedures  public nếu có
    /// <summary>
    /// Removes every price row for one MaHangHoa with a parameterized DELETE run by DBcommon.doSQL.
    /// The parameter is capped at len_MaHangHoa, which is 20 characters.
    /// </summary>
    public static void Delete_MaHangHoa(string maHangHoa)
    {
        try
        {
            SqlParameter prMaHangHoa = new SqlParameter(fn_MaHangHoa, SqlDbType.NVarChar, len_MaHangHoa);
            prMaHangHoa.Value = maHangHoa;

            string strSQL = "DELETE FROM " + TABLE_NAME + " WHERE " + fn_MaHangHoa + "=@" + fn_MaHangHoa;
            DBcommon.doSQL(strSQL, prMaHangHoa);
        }
        catch (Exception ex) { throw ex; }
    }
		#endregion
	}
}
