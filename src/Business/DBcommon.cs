using System;
using System.Data;
using System.Data.SqlClient;
using Library.DataAccess;

namespace Library.Business
{
    public static class DBcommon
    {
        private const string TABLE_NAME = "DBcommon";

        /// <summary>
        /// Lay bang du lieu tu cau lenh SQL
        /// </summary>
        public static DataTable GetDataTable_SQL(string sSQL, params SqlParameter[] parameters)
        {
            return (DataTable)execute(sSQL, CommandType.Text, parameters, fill);
        }

        /// <summary>
        /// Lay bang du lieu tu stored procedure
        /// </summary>
        public static DataTable getDataTable_produce(string sProcedure, params SqlParameter[] parameters)
        {
            return (DataTable)execute(sProcedure, CommandType.StoredProcedure, parameters, fill);
        }

        /// <summary>
        /// Lay gia tri dau tien; "" khi khong co dong hoac gia tri NULL
        /// </summary>
        public static string GetValue_SQL(string sSQL, params SqlParameter[] parameters)
        {
            object value = execute(sSQL, CommandType.Text, parameters, Cmd => Cmd.ExecuteScalar());
            if (value == null || value == DBNull.Value) return string.Empty;
            return value.ToString();
        }

        /// <summary>
        /// Thuc hien lenh SQL, tra ve so dong bi anh huong
        /// </summary>
        public static int doSQL(string sSQL, params SqlParameter[] parameters)
        {
            return (int)execute(sSQL, CommandType.Text, parameters, Cmd => Cmd.ExecuteNonQuery());
        }

        private static object fill(SqlCommand Cmd)
        {
            DataTable tbl = new DataTable();
            new SqlDataAdapter(Cmd).Fill(tbl);
            return tbl;
        }

        private static object execute(string sSQL, CommandType type, SqlParameter[] parameters, Func<SqlCommand, object> run)
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand(sSQL, cn);
            Cmd.CommandType = type;

            try
            {
                foreach (SqlParameter param in parameters) Cmd.Parameters.Add(param);

                cn.Open();
                return run(Cmd);
            }
            catch (SqlException err)
            {
                new MyLog.Log_DB().setLog(TABLE_NAME, sSQL + " - " + err.Message);
                throw;
            }
            finally
            {
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }
    }
}
