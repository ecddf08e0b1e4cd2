using System;
using System.Data;
using System.Linq;

// Tests read counts and whole tables that other tests write: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Library.Tests;

static class Tables
{
    // The values of one column, as text, in the table's order.
    public static string[] Column(DataTable table, string column) =>
        table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();

    // Runs a call while the database cannot be reached, as when its server is down.
    public static T Unreachable<T>(Func<T> call)
    {
        string connection = Environment.GetEnvironmentVariable("QUANLYKHO_CONNECTION");
        Environment.SetEnvironmentVariable("QUANLYKHO_CONNECTION", "Server=127.0.0.1;Port=3306;Database=NoSuchDatabase;User ID=root");
        try { return call(); }
        finally { Environment.SetEnvironmentVariable("QUANLYKHO_CONNECTION", connection); }
    }
}
