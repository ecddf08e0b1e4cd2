/*
 * Writes one error row through the st_SYS_LogErr_Insert stored procedure on a connection of its
 * own, so callers such as DBcommon.execute can log a failed command and then rethrow their
 * exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Library.Business;
using Library.DataAccess;

namespace MyLog
{
    public class Log_DB
    {
        /// <summary>
        /// Ghi mot dong vao tbSYS_LogErr; khong bao gio nem loi (loi ghi log khong thay the loi dang xu ly)
        /// </summary>
        public void setLog(string nameClass, string description)
        {
            SqlConnection cn = new AccessDB().Conn;

            SqlCommand Cmd = new SqlCommand("st_SYS_LogErr_Insert", cn);
            Cmd.CommandType = CommandType.StoredProcedure;

            try
            {
                // The description is cut to Cls_SYS_LogErr.len_Description characters before it is
                // sent; null passes through unchanged.
                if (description != null && description.Length > Cls_SYS_LogErr.len_Description)
                    description = description.Substring(0, Cls_SYS_LogErr.len_Description);

                Cmd.Parameters.Add("@Time_Sort", SqlDbType.DateTime).Value = DateTime.Now;
                Cmd.Parameters.Add("@NameClass", SqlDbType.NVarChar).Value = nameClass;
                Cmd.Parameters.Add("@Description", SqlDbType.NVarChar).Value = description;
                Cmd.Parameters.Add("@Hidden", SqlDbType.Bit).Value = false;

                cn.Open();
                Cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Disposal and closing run whether the insert succeeded or not, so a failed
                // attempt to log does not leave the connection open.
                if (Cmd != null) Cmd.Dispose();
                if (cn != null) cn.Close();
            }
        }
    }
}
