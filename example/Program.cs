// A short tour of the library, the way a screen uses it (run stubs/start-db.sh first).
using System;
using System.Data;
using System.Data.SqlClient;
using Library.Business;

// Writes the title, then one indented line per row, with the row's column values in table order
// joined by " | ".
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
// The lookup key moves to the new code T, because the update above was printed as renaming TAN to
// T.
tan.MaDVT_find = "T";
tan.Hidden = true;
tan.doUpdateHidden();
Print("Visible units after hiding T:", Cls_DVT.getDataTable_Hidden(false));

try
{
    // KG was already inserted at the start, so this second insert is expected to fail; only
    // SqlException is caught, and any other exception ends the program.
    new Cls_DVT("KG", "Kilogram again", false).doInsert();
}
catch (SqlException err)
{
    Console.WriteLine("Adding KG twice: " + err.Message);
}
// DBcommon.execute writes a row through Log_DB for each SqlException before rethrowing it, so
// commands that fail through it show up here.
Print("Error log:", Cls_SYS_LogErr.getDataTable_My());

// A bill with two lines for a customer, its total and the year's debt report.
new Cls_LoaiHang(1, 1, "Gao", false).doInsert();
new Cls_HangHoa(1, "GAO1", "Gao tam thom", "KG", 1, 1, "", false).doInsert();
new Cls_HangHoa(2, "GAO2", "Gao nep", "KG", 1, 1, "", false).doInsert();
new Cls_LoaiKhachHang(1, 1, "Khach le", false).doInsert();
new Cls_KhachHang("KH01", "Chi Lan", 1, "Hue", "0900", 0, false).doInsert();
new Cls_KhachHang_DauKy("KH01", DateTime.Today.Year, 50000, false).doInsert();

new Cls_XuatHang(DateTime.Today, "X0001", "KH01", "Chi Lan", false, "Thu ngan", 100000, 0, false).doInsert();
int bill = Cls_XuatHang.getMaxIdAuto();
new Cls_XuatHangChiTiet(bill, "GAO1", 10, 18000, "KG", false, false).doInsert();
new Cls_XuatHangChiTiet(bill, "GAO2", 5, 25000, "KG", false, false).doInsert();
// The two lines hold 10 × 18000 and 5 × 25000, which sum to 305000.
Console.WriteLine("Total of bill X0001: " + Cls_XuatHangChiTiet.GetTongTienToaHang(bill));
Print("Debt report " + DateTime.Today.Year + " (customer | name | opening | goods | paid | debt payments | debt):",
    CongNoKhachHang.Get_uc_BaoCaoCongNo_Chung(DateTime.Today.Year));
