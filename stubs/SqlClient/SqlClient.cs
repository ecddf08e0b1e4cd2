// STAND-IN, not Microsoft's System.Data.SqlClient: SQL Server cannot run on these machines.
// Only the members that src/ calls. Every call is handed on to MySqlConnector and a MariaDB
// server (started by stubs/start-db.sh). Stored procedures stay stored procedures, parameter
// names may come with or without '@', provider errors are raised as SqlException, and the
// SQL Server syntax that the code's plain SQL uses is rewritten: "Select Top N ..." to
// "... LIMIT N", datediff(day,a,b) to DATEDIFF(b,a), and the "dbo." prefix is dropped.
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public sealed class SqlException : DbException
    {
        internal SqlException(MySqlException inner) : base(inner.Message, inner) { }
    }

    public sealed class SqlConnection : IDisposable
    {
        internal readonly MySqlConnection Inner;

        public SqlConnection(string connectionString) { Inner = new MySqlConnection(connectionString); }

        public void Open()
        {
            try { Inner.Open(); }
            catch (MySqlException err) { throw new SqlException(err); }
        }

        public void Close() { Inner.Close(); }

        public void Dispose() { Inner.Dispose(); }
    }

    public sealed class SqlParameter
    {
        public SqlParameter() { }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public SqlParameter(string parameterName, SqlDbType dbType) : this(parameterName, dbType, 0) { }

        public SqlParameter(string parameterName, SqlDbType dbType, int size)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public string ParameterName { get; set; }
        public SqlDbType SqlDbType { get; set; }
        public object Value { get; set; }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public SqlParameter Add(SqlParameter parameter)
        {
            Items.Add(parameter);
            return parameter;
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            return Add(new SqlParameter(parameterName, sqlDbType));
        }
    }

    public sealed class SqlCommand : IDisposable
    {
        private readonly MySqlCommand inner;

        public SqlCommand(string commandText, SqlConnection connection)
        {
            inner = new MySqlCommand(commandText, connection.Inner);
        }

        public CommandType CommandType { get; set; } = CommandType.Text;

        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public object ExecuteScalar() { return Run(c => c.ExecuteScalar()); }

        public int ExecuteNonQuery() { return Run(c => c.ExecuteNonQuery()); }

        public void Dispose() { inner.Dispose(); }

        // Hands the command, its text and parameters on to MySqlConnector and runs it.
        internal T Run<T>(Func<MySqlCommand, T> run)
        {
            inner.CommandType = CommandType;
            if (CommandType == CommandType.Text) inner.CommandText = Rewrite(inner.CommandText);
            inner.Parameters.Clear();
            foreach (SqlParameter p in Parameters.Items)
                inner.Parameters.AddWithValue(p.ParameterName.TrimStart('@'), p.Value ?? DBNull.Value);
            try { return run(inner); }
            catch (MySqlException err) { throw new SqlException(err); }
        }

        private static string Rewrite(string sql)
        {
            sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bdatediff\s*\(\s*day\s*,\s*([^,()]+?)\s*,\s*([^,()]+?)\s*\)", "DATEDIFF($2,$1)", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"^\s*select\s+top\s+(\d+)\s+(.*?);?\s*$", "SELECT $2 LIMIT $1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }

    public sealed class SqlDataAdapter : IDisposable
    {
        private readonly SqlCommand command;

        public SqlDataAdapter(SqlCommand selectCommand) { command = selectCommand; }

        public int Fill(DataTable dataTable)
        {
            return command.Run(c =>
            {
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(c)) return adapter.Fill(dataTable);
            });
        }

        public void Dispose() { }
    }
}
