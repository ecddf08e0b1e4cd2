// A short tour of the library, the way a screen uses it (run stubs/start-db.sh first).
using System;
using System.Data;
using System.Data.SqlClient;
using Library.Business;

static void Print(string title, DataTable table)
{
    Console.WriteLine(title);
    foreach (DataRow row in table.Rows) Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
}

new Cls_DVT("KG", "Kilogram", false).doInsert();
new Cls_DVT("TAN", "Tan", false).doInsert();
Print("Units:", Cls_DVT.getDataTable_My());

Cls_DVT tan = new Cls_DVT("T", "Tấn", false) { MaDVT_find = "TAN" };
tan.doUpdate();
Print("After renaming TAN to T:", Cls_DVT.getDataTable_My());
tan.MaDVT_find = "T";
tan.Hidden = true;
tan.doUpdateHidden();
Print("Visible units after hiding T:", Cls_DVT.getDataTable_Hidden(false));

try
{
    new Cls_DVT("KG", "Kilogram again", false).doInsert();
}
catch (SqlException err)
{
    Console.WriteLine("Adding KG twice: " + err.Message);
}
Print("Error log:", Cls_SYS_LogErr.getDataTable_My());
