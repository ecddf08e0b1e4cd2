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
}
