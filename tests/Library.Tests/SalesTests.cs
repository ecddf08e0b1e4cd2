/*
 * Tests the sales business classes against the database: bills, bill lines, daily and yearly sales
 * reports, journals, and customer debt reports. Bill creates a missing customer through
 * CustomerTests.Customer and copies that customer's current name onto the bill. Line creates a
 * missing product through CatalogTests.Product. Both take the new key from getMaxIdAuto right
 * after doInsert. Many tests trace how returned lines, payments, shipping fees and debt payments
 * feed into each total. Some calls wrapped in Unreachable are expected to raise a SqlException
 * rather than return a default. Distinct codes and dates keep each test's rows apart from the
 * others.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Library.Business;
using static Library.Tests.Tables;

namespace Library.Tests;

// Sales bills, their lines, the sales reports and the debt reports.
public class SalesTests
{
    /// <summary>
    /// Paid and shipping amounts default to 0 and the red-invoice flag to false. The customer's
    /// name is read at insert time and stored on the bill.
    /// </summary>
    static int Bill(string code, DateTime day, string customer, int paid = 0, int shipping = 0, bool redInvoice = false)
    {
        if (!Cls_KhachHang.Exits_Key(customer)) CustomerTests.Customer(customer, 601);
        new Cls_XuatHang(day, code, customer, Cls_KhachHang.GetTenKhachHang(customer), redInvoice, "Thu ngan", paid, shipping, false).doInsert();
        return Cls_XuatHang.getMaxIdAuto();
    }

    /// <summary>
    /// The line is not returned and uses unit SU unless stated otherwise. A missing product is
    /// created with group 602 in that unit.
    /// </summary>
    static int Line(int bill, string product, double quantity, int price, bool returned = false, string unit = "SU")
    {
        if (!Cls_HangHoa.Exits_Key(product)) CatalogTests.Product(product, 602, unit);
        new Cls_XuatHangChiTiet(bill, product, quantity, price, unit, returned, false).doInsert();
        return Cls_XuatHangChiTiet.getMaxIdAuto();
    }

    [Fact]
    public void ManagingBills()
    {
        int visible = Cls_XuatHang.countRows(false);
        int id = Bill("X001", new DateTime(2033, 1, 1), "SB1", 100);
        Assert.True(Cls_XuatHang.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_XuatHang.countRows(false));

        // The update rewrites the date, code, customer name, red-invoice flag, the fixed string,
        // payment and shipping fee of the row chosen by ID_XuatHang_find.
        Cls_XuatHang bill = new Cls_XuatHang(new DateTime(2033, 1, 2), "X002", "SB1", "Khach SB1", true, "Lan", 150, 20, false) { ID_XuatHang_find = id };
        Assert.Equal(1, bill.doUpdate());
        DataRow row = Cls_XuatHang.getDataTable_My(id).Rows[0];
        Assert.Equal(("X002", true, 150, 20), ((string)row["MaXuatHang"], (bool)row["CoHoaDonDo"], (int)row["ThanhToan"], (int)row["PhiVanChuyen"]));

        bill.Hidden = true;
        Assert.Equal(1, bill.doUpdateHidden());
        Assert.Equal(visible, Cls_XuatHang.countRows(false));

        Assert.Equal(1, bill.doDelete());
        Assert.False(Cls_XuatHang.Exits_Key(id));
    }

    [Fact]
    public void DeletingABillWithItsLines()
    {
        // While the bill still has lines, a plain doDelete returns -1 and the bill stays.
        // Delete_ToaHang removes the lines together with the bill.
        int bill = Bill("X011", new DateTime(2033, 1, 3), "SD1");
        Line(bill, "SD1", 1, 10);
        Line(bill, "SD2", 2, 20);
        Assert.Equal(-1, new Cls_XuatHang { ID_XuatHang_find = bill }.doDelete());

        Assert.True(Cls_XuatHang.Delete_ToaHang(bill));
        Assert.False(Cls_XuatHang.Exits_Key(bill));
        Assert.Empty(Cls_XuatHangChiTiet.getDataTable_With_ID_XuatHang(bill).Rows.Cast<DataRow>());
    }

    [Fact]
    public void HighestBillCodeOfADay()
    {
        // As with receipts, only the day counts: the 07:00 and 19:00 bills of 1 Feb compete, and
        // X0204 wins. An empty day gives "".
        Bill("X0201", new DateTime(2033, 2, 1, 7, 0, 0), "SH1");
        Bill("X0204", new DateTime(2033, 2, 1, 19, 0, 0), "SH1");
        Bill("X0205", new DateTime(2033, 2, 2), "SH1");
        Assert.Equal("X0204", Cls_XuatHang.GetPhieuXuatHangMax(new DateTime(2033, 2, 1)));
        Assert.Equal("", Cls_XuatHang.GetPhieuXuatHangMax(new DateTime(2033, 2, 3)));
    }

    [Fact]
    public void ADaysReportsLeaveOtherDaysOut()
    {
        DateTime day = new DateTime(2033, 3, 1, 9, 0, 0);
        // Same-day bills pay 100 and 50 with shipping 10 and 5; the next day's 999 and 99 stay
        // out. Paid total is 150, and five days later it is 0. Goods are 2×100 + 1×100 = 300,
        // because the returned 40 line is not counted. The detail report still lists all 3 of the
        // day's lines, the returned one included.
        int first = Bill("X0301", day, "SR1", 100, 10);
        int second = Bill("X0302", day.AddHours(8), "SR2", 50, 5);
        int other = Bill("X0303", day.AddDays(1), "SR1", 999, 99);
        Line(first, "SR1", 2, 100);
        Line(first, "SR2", 1, 40, returned: true);
        Line(second, "SR1", 1, 100);
        Line(other, "SR1", 9, 100);

        Assert.Equal(150, Cls_XuatHang.GetTongTienDaThanhToan(day.Date));
        Assert.Equal(0, Cls_XuatHang.GetTongTienDaThanhToan(day.AddDays(5)));
        // Wrapped in Unreachable, the same query must surface a SqlException rather than return 0.
        Assert.Throws<SqlException>(() => Unreachable(() => Cls_XuatHang.GetTongTienDaThanhToan(day.Date)));
        Assert.Equal(new[] { "X0301", "X0302" }, Column(Cls_XuatHang.GetData_XuatHang_BaoCaoXuatHang(day), "MaXuatHang").OrderBy(c => c));
        Assert.Equal(new[] { "X0301", "X0302" }, Column(Cls_XuatHang.GetXuatHang_TheoNgayXuat(day), "MaXuatHang").OrderBy(c => c));
        Assert.Equal(3, Cls_XuatHangChiTiet.GetXuatHangChiTiet_BaoCaoXuatHang(day).Rows.Count);

        DataRow overview = Cls_XuatHang.GetData_XuatHang_BaoCaoXuatHang_TongQuan(day).Rows[0];
        // Convert is used because the aggregate columns come back as different numeric types.
        Assert.Equal((2L, 300.0, 150m, 15m), (Convert.ToInt64(overview["SoToaHang"]), Convert.ToDouble(overview["TienHang"]), Convert.ToDecimal(overview["ThanhToan"]), Convert.ToDecimal(overview["PhiVanChuyen"])));
    }

    [Fact]
    public void BillsToPrintWithTheCustomersAddress()
    {
        // The print list joins in the customer's address and phone as set up by
        // CustomerTests.Customer. A day without bills yields an empty table.
        Bill("X0401", new DateTime(2033, 4, 1), "SP1");
        DataRow row = Cls_XuatHang.GetDanhSachXuatHang_InToaHang(new DateTime(2033, 4, 1)).Rows[0];
        Assert.Equal(("X0401", "Hue", "0900"), ((string)row["MaXuatHang"], (string)row["DiaChi"], (string)row["DienThoai"]));
        Assert.Empty(Cls_XuatHang.GetDanhSachXuatHang_InToaHang(new DateTime(2033, 4, 2)).Rows.Cast<DataRow>());
    }

    [Fact]
    public void CustomerNameOfABillAndANewNameCarriedToBills()
    {
        // The bill keeps a copy of the name. Update_TenKhachHang rewrites TenKhachHang on that
        // customer's existing bills.
        int bill = Bill("X0501", new DateTime(2033, 5, 1), "SN1");
        Assert.Equal("Customer SN1", Cls_XuatHang.GetTenKhachHang_IDXuatHang(bill));

        Cls_XuatHang.Update_TenKhachHang("SN1", "Co Nam");
        Assert.Equal("Co Nam", Cls_XuatHang.getDataTable_My(bill).Rows[0]["TenKhachHang"]);
    }

    [Fact]
    public void ACustomersBillsOfAYear()
    {
        // For SY1 in 2033, only the June and July bills qualify; the 2034 bill and SY2's bill are
        // left out. Payments sum to 100 + 200 = 300 and shipping to 10 + 20 = 30.
        Bill("X0601", new DateTime(2033, 6, 15), "SY1", 100, 10);
        Bill("X0602", new DateTime(2033, 7, 20), "SY1", 200, 20);
        Bill("X0603", new DateTime(2034, 1, 1), "SY1", 400, 40);
        Bill("X0604", new DateTime(2033, 6, 15), "SY2", 800, 80);

        DataTable bills = Cls_XuatHang.GetXuatHang_TheoMaKhachHang("SY1", 2033);
        Assert.Equal(new[] { (2033, 6, 15), (2033, 7, 20) },
            bills.Rows.Cast<DataRow>().Select(r => (Convert.ToInt32(r["Year"]), Convert.ToInt32(r["Month"]), Convert.ToInt32(r["Day"]))).OrderBy(d => d));

        DataRow sums = Cls_XuatHang.GetData_Sum_ThanhToanAndPhiVC("SY1", 2033).Rows[0];
        Assert.Equal((300.0, 30.0), (Convert.ToDouble(sums["ThanhToan"]), Convert.ToDouble(sums["PhiVanChuyen"])));
    }

    [Fact]
    public void SalesJournalFilters()
    {
        // Arguments after the range are customer code, customer name and a red-invoice mode: 0 for
        // all, 1 for red only, 2 for the rest. X0703 on 4 August is outside 1 to 3 August, so the
        // name filter for SJ1 finds only X0701. Results come back ordered by code without sorting.
        int red = Bill("X0701", new DateTime(2033, 8, 1), "SJ1", redInvoice: true);
        int plain = Bill("X0702", new DateTime(2033, 8, 2), "SJ2");
        int late = Bill("X0703", new DateTime(2033, 8, 4), "SJ1");
        Line(red, "SJ1", 1, 10);
        Line(plain, "SJ1", 2, 10);
        Line(late, "SJ1", 3, 10);
        DateTime from = new DateTime(2033, 8, 1), to = new DateTime(2033, 8, 3);

        Assert.Equal(new[] { "X0701", "X0702" }, Column(Cls_XuatHang.GetNhatKyBanHangChung(from, to, "", "", 0), "MaXuatHang"));
        Assert.Equal(new[] { "X0702" }, Column(Cls_XuatHang.GetNhatKyBanHangChung(from, to, "SJ2", "", 0), "MaXuatHang"));
        Assert.Equal(new[] { "X0701" }, Column(Cls_XuatHang.GetNhatKyBanHangChung(from, to, "", "Customer SJ1", 0), "MaXuatHang"));
        Assert.Equal(new[] { "X0701" }, Column(Cls_XuatHang.GetNhatKyBanHangChung(from, to, "", "", 1), "MaXuatHang"));
        Assert.Equal(new[] { "X0702" }, Column(Cls_XuatHang.GetNhatKyBanHangChung(from, to, "", "", 2), "MaXuatHang"));
    }

    [Fact]
    public void BillsAndLinesListedNewestFirst()
    {
        int older = Bill("X0801", new DateTime(2033, 9, 1), "ST1");
        int newer = Bill("X0802", new DateTime(2033, 9, 2), "ST1");
        Line(older, "ST1", 1, 1);
        Line(older, "ST1", 2, 1);

        // getDataTable_Time appends the given WHERE text and lists the newest first. For two lines
        // of one bill, the later insert (quantity 2) comes first.
        Assert.Equal(new[] { "X0802", "X0801" }, Column(Cls_XuatHang.getDataTable_Time(" WHERE MaKhachHang='ST1'"), "MaXuatHang"));
        Assert.Equal(new[] { "2", "1" }, Column(Cls_XuatHangChiTiet.getDataTable_Time(" WHERE ID_XuatHang=" + older), "SoLuong"));
    }

    [Fact]
    public void ManagingBillLines()
    {
        int bill = Bill("X0901", new DateTime(2033, 10, 1), "SL1");
        int visible = Cls_XuatHangChiTiet.countRows(false);
        int id = Line(bill, "SL1", 3, 100);
        Assert.True(Cls_XuatHangChiTiet.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_XuatHangChiTiet.countRows(false));

        // The update sets quantity 4.5, price 120 and the returned flag.
        Cls_XuatHangChiTiet line = new Cls_XuatHangChiTiet(bill, "SL1", 4.5, 120, "SU", true, false) { ID_XuatHang_CT_find = id };
        Assert.Equal(1, line.doUpdate());
        DataRow row = Cls_XuatHangChiTiet.getDataTable_My(id).Rows[0];
        Assert.Equal((4.5, 120, true), ((double)row["SoLuong"], (int)row["DonGia"], (bool)row["HangTraLai"]));

        line.Hidden = true;
        Assert.Equal(1, line.doUpdateHidden());
        Assert.Equal(visible, Cls_XuatHangChiTiet.countRows(false));

        Assert.Equal(1, line.doDelete());
        Assert.False(Cls_XuatHangChiTiet.Exits_Key(id));
    }

    [Fact]
    public void LinesOfABillOrAUnit()
    {
        int bill = Bill("X1001", new DateTime(2033, 11, 1), "SU1");
        int other = Bill("X1002", new DateTime(2033, 11, 1), "SU1");
        // The hidden line is in unit SUA on this bill. By bill: the plain overload gives 2 rows,
        // false gives SU2 only, and true counts the hidden one. By unit SUA: 2 rows across both
        // bills, of which only quantity 3 is visible.
        int hidden = Line(bill, "SU1", 1, 1, unit: "SUA");
        Line(bill, "SU2", 2, 1, unit: "SUB");
        Line(other, "SU1", 3, 1, unit: "SUA");
        new Cls_XuatHangChiTiet { ID_XuatHang_CT_find = hidden, Hidden = true }.doUpdateHidden();

        Assert.Equal(2, Cls_XuatHangChiTiet.getDataTable_With_ID_XuatHang(bill).Rows.Count);
        Assert.Equal(new[] { "SU2" }, Column(Cls_XuatHangChiTiet.getDataTable_With_ID_XuatHang(bill, false), "MaHangHoa"));
        Assert.Equal(1, Cls_XuatHangChiTiet.countByID_XuatHang(bill, true));

        Assert.Equal(2, Cls_XuatHangChiTiet.getDataTable_With_MaDVT("SUA").Rows.Count);
        Assert.Equal(new[] { "3" }, Column(Cls_XuatHangChiTiet.getDataTable_With_MaDVT("SUA", false), "SoLuong"));
        Assert.Equal(1, Cls_XuatHangChiTiet.countByMaDVT("SUA", true));

        // The unit-and-bill query still returns the hidden line (quantity 1), so it does not
        // filter on Hidden.
        Assert.Equal(new[] { "1" }, Column(Cls_XuatHangChiTiet.getDataTable_With_MaDVT_ID_XuatHang("SUA", bill), "SoLuong"));
        Assert.Equal(1, Cls_XuatHangChiTiet.count_With_MaDVT_ID_XuatHang("SUB", bill));
    }

    [Fact]
    public void ABillsLinesByProductCode()
    {
        int bill = Bill("X1101", new DateTime(2033, 12, 1), "SS1");
        // Lines are inserted in the order C, A, B. The sorted query returns them by product code
        // with the product name joined in.
        Line(bill, "SSC", 1, 10);
        Line(bill, "SSA", 2, 10);
        Line(bill, "SSB", 3, 10);

        DataTable lines = Cls_XuatHangChiTiet.GetXuatHangChiTiet_SortMaHangHoa(bill);
        Assert.Equal(new[] { "SSA", "SSB", "SSC" }, Column(lines, "MaHangHoa"));
        Assert.Equal("Product SSA", lines.Rows[0]["TenHangHoa"]);
        Assert.Equal(new[] { "3" }, Column(Cls_XuatHangChiTiet.GetXuatHangChiTiet_IDXuatHang_AND_MaHangHoa(bill, "SSB"), "SoLuong"));
    }

    [Fact]
    public void BillTotals()
    {
        DateTime day = new DateTime(2034, 2, 1);
        // Bill X1201 has goods 2×100 plus a returned 50 line, so its per-bill total is 200 with
        // the return left out. The customer-and-day overload gives 250 for 1 Feb and 0 for 2 Feb.
        // GetData_TongTien by year lists both bills in code order, and by date only X1201.
        int bill = Bill("X1201", day, "SK1", 300);
        int second = Bill("X1202", day.AddMonths(1), "SK1");
        Line(bill, "SK1", 2, 100);
        Line(bill, "SK2", 1, 50, returned: true);
        Line(second, "SK1", 1, 70);

        Assert.Equal(200, Cls_XuatHangChiTiet.GetTongTienToaHang(bill));
        Assert.Equal(250, Cls_XuatHangChiTiet.GetTongTienToaHang("SK1", day));
        Assert.Equal(0, Cls_XuatHangChiTiet.GetTongTienToaHang("SK1", day.AddDays(1)));
        Assert.Throws<SqlException>(() => Unreachable(() => Cls_XuatHangChiTiet.GetTongTienToaHang(bill)));
        Assert.Throws<SqlException>(() => Unreachable(() => Cls_XuatHangChiTiet.GetTongTienToaHang("SK1", day)));
        Assert.Equal(new[] { ("X1201", 200.0), ("X1202", 70.0) }, Cls_XuatHangChiTiet.GetData_TongTien("SK1", 2034).Rows.Cast<DataRow>()
            .Select(r => ((string)r["MaXuatHang"], Convert.ToDouble(r["TongTien"]))));
        Assert.Equal(new[] { "X1201" }, Column(Cls_XuatHangChiTiet.GetData_TongTien("SK1", day), "MaXuatHang"));
    }

    [Fact]
    public void SalesJournalsOfAProductAndOfACustomer()
    {
        // The product journal of 2034 covers both customers' bills and leaves out 2035. The
        // customer journal for SM1 over 2034 has X1301 only, with the product name joined in.
        Line(Bill("X1301", new DateTime(2034, 3, 1), "SM1"), "SMP", 1, 5);
        Line(Bill("X1302", new DateTime(2035, 3, 1), "SM1"), "SMP", 2, 5);
        Line(Bill("X1303", new DateTime(2034, 3, 9), "SM2"), "SMP", 3, 5);

        Assert.Equal(new[] { "X1301", "X1303" }, Column(Cls_XuatHangChiTiet.GetNhatKyBanHangChiTiet_by_MaHangHoa("SMP", 2034), "MaXuatHang").OrderBy(c => c));
        DataTable journal = Cls_XuatHangChiTiet.GetPro_NhatKyBanHangTheoMaKH("SM1", new DateTime(2034, 1, 1), new DateTime(2034, 12, 31));
        Assert.Equal(new[] { "X1301" }, Column(journal, "MaXuatHang"));
        Assert.Equal("Product SMP", journal.Rows[0]["TenHangHoa"]);
    }

    [Fact]
    public void DeletingAllLinesOfABill()
    {
        // XoaXuatHangChiTiet removes only the given bill's lines; the other bill keeps its one
        // line.
        int bill = Bill("X1401", new DateTime(2034, 4, 1), "SX1");
        int kept = Bill("X1402", new DateTime(2034, 4, 1), "SX1");
        Line(bill, "SX1", 1, 1);
        Line(bill, "SX1", 2, 1);
        Line(kept, "SX1", 3, 1);

        Assert.True(Cls_XuatHangChiTiet.XoaXuatHangChiTiet(bill));
        Assert.Equal(0, Cls_XuatHangChiTiet.countByID_XuatHang(bill, false));
        Assert.Equal(1, Cls_XuatHangChiTiet.countByID_XuatHang(kept, false));
    }

    [Fact]
    public void DebtIsOpeningBalancePlusGoodsLessPaymentsInEveryReport()
    {
        // Opening balance 1000. Goods are 2×250 + 100 = 600, with the returned 999 line excluded.
        // The bill payment is 300 and the debt payment 400, so the balance owed is 1000 + 600 −
        // 300 − 400 = 900. All three reports must agree.
        int year = DateTime.Today.Year;
        CustomerTests.Customer("SCN", 603);
        new Cls_KhachHang_DauKy("SCN", year, 1000, false).doInsert();
        int first = Bill("X1501", new DateTime(year, 1, 1), "SCN", 300);
        int second = Bill("X1502", DateTime.Today, "SCN");
        Line(first, "SC1", 2, 250);
        Line(first, "SC1", 1, 999, returned: true);
        Line(second, "SC1", 1, 100);
        new Cls_KhachHang_TraNo(DateTime.Today, "SCN", 400, "", false).doInsert();

        var expected = (1000.0, 600.0, 300.0, 400.0, 900.0);
        var reports = new[]
        {
            Cls_XuatHangChiTiet.GetView_CongNoKhachHang(DateTime.Today),
            Cls_XuatHangChiTiet.GetView_CongNoKhachHang(),
            CongNoKhachHang.Get_uc_BaoCaoCongNo_Chung(year),
        };
        foreach (DataTable report in reports)
        {
            DataRow r = report.Select("MaKhachHang='SCN'")[0];
            Assert.Equal(expected, (Convert.ToDouble(r["SoDuDauKy"]), Convert.ToDouble(r["TienHang"]), Convert.ToDouble(r["ThanhToan"]), Convert.ToDouble(r["TraNo"]), Convert.ToDouble(r["ConNo"])));
        }

        // On 1 January both bills share a day, so the cutoff check below is skipped.
        if (DateTime.Today.DayOfYear == 1) return;
        // With the cutoff at 1 January, only the first bill counts: 1000 + 500 − 300 = 1200.
        // Today's bill and today's debt payment are left out.
        DataRow before = Cls_XuatHangChiTiet.GetView_CongNoKhachHang(new DateTime(year, 1, 1)).Select("MaKhachHang='SCN'")[0];
        Assert.Equal(1200.0, Convert.ToDouble(before["ConNo"]));
    }

    [Fact]
    public void CustomersWithAnOpeningBalanceAndNoBill()
    {
        // SO1 has an opening balance and no bill, so it is listed. SO2 has a bill and SO3 has no
        // opening balance, so neither is listed.
        CustomerTests.Customer("SO1", 604);
        CustomerTests.Customer("SO2", 604);
        CustomerTests.Customer("SO3", 604);
        new Cls_KhachHang_DauKy("SO1", 2026, 500, false).doInsert();
        new Cls_KhachHang_DauKy("SO2", 2026, 700, false).doInsert();
        Bill("X1601", new DateTime(2026, 5, 5), "SO2");

        DataTable report = Cls_KhachHang.GetKhachHang_ChuaMuaHang_Has_NoDauKu();
        Assert.Contains("SO1", Column(report, "MaKhachHang"));
        Assert.DoesNotContain("SO2", Column(report, "MaKhachHang"));
        Assert.DoesNotContain("SO3", Column(report, "MaKhachHang"));
    }
}
