/*
 * Loads the general debt report for one year by calling stored procedure uc_BaoCaoCongNo_Chung
 * through DBcommon.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Library.Business
{
    public class CongNoKhachHang
    {
        #region Cong no khach hang
        /// <summary>
        /// Passes the year as the Int parameter Nam and returns the procedure's result table.
        /// Exceptions are rethrown.
        /// </summary>
        public static DataTable Get_uc_BaoCaoCongNo_Chung(int nam)
        {
            try
            {
                SqlParameter pNam = new SqlParameter("Nam", SqlDbType.Int);
                pNam.Value = nam;
                string fn = "uc_BaoCaoCongNo_Chung";
                return DBcommon.getDataTable_produce(fn, new SqlParameter[] { pNam});
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
