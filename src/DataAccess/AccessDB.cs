using System;
using System.Data.SqlClient;

namespace Library.DataAccess
{
    public class AccessDB
    {
        protected const string DEFAULT_CONNECTION = "Server=127.0.0.1;Port=3306;Database=QuanLyKho;User ID=root";

        /// <summary>
        /// Ket noi moi, chua mo; chuoi ket noi lay tu bien moi truong QUANLYKHO_CONNECTION
        /// </summary>
        public SqlConnection Conn
        {
            get { return new SqlConnection(Environment.GetEnvironmentVariable("QUANLYKHO_CONNECTION") ?? DEFAULT_CONNECTION); }
        }
    }
}
