/*
 * Tests the goods-receipt business classes against the database: receipts, their lines, and the
 * weighed pieces a line is split into, including how a piece is marked as sold and later freed.
 * Three helpers each insert a row and then read back the highest auto id as the new key. Each test
 * builds its own receipts, lines and pieces, then checks lookups, counts, updates, hiding and
 * deletion. Line creates a missing product through CatalogTests.Product. Column turns one result
 * column into strings for comparison. Each test uses its own codes and dates, which keeps rows
 * from other tests out of its day, year and product filters.
 */
using System;
using System.Data;
using System.Linq;
using Library.Business;
using static Library.Tests.Tables;

namespace Library.Tests;

// Goods receipts, their lines and the pieces that a line is split into.
public class ReceiptTests
{
    /// <summary>
    /// Inserts a visible receipt with an empty note and returns getMaxIdAuto as its id. This only
    /// holds if nothing else inserts a receipt between the two calls.
    /// </summary>
    static int Receipt(string code, DateTime day)
    {
        new Cls_NhapHang(code, day, "", false).doInsert();
        return Cls_NhapHang.getMaxIdAuto();
    }

    /// <summary>
    /// Creates the product with group 501 and the given unit only when Exits_Key says it is
    /// missing, so two lines may share a product code. Every line gets the unit price 1000.
    /// </summary>
    static int Line(int receipt, string product, double quantity, string unit = "RU")
    {
        if (!Cls_HangHoa.Exits_Key(product)) CatalogTests.Product(product, 501, unit);
        new Cls_NhapHangChiTiet(receipt, product, 1000, quantity, unit, false).doInsert();
        return Cls_NhapHangChiTiet.getMaxIdAuto();
    }

    /// <summary>
    /// Inserts a visible piece with -1 as the fourth argument. In the tests below, such pieces
    /// count as unsold until CapNhat_XuatHang_PhanBanh assigns a bill to them.
    /// </summary>
    static int Piece(int line, int number, double weight)
    {
        new Cls_NhapHangChiTiet_PhanChia(line, number, weight, -1, false).doInsert();
        return Cls_NhapHangChiTiet_PhanChia.getMaxIdAuto();
    }

    [Fact]
    public void ManagingReceipts()
    {
        // countRows(false) counts only visible rows. Hiding the receipt brings the count back to
        // this baseline even though the row still exists until doDelete.
        int visible = Cls_NhapHang.countRows(false);
        int id = Receipt("N001", new DateTime(2031, 1, 1));
        Assert.True(Cls_NhapHang.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_NhapHang.countRows(false));

        // ID_NhapHang_find selects the row to change. The constructor values overwrite its code,
        // date and note, and doUpdate returns the number of affected rows.
        Cls_NhapHang receipt = new Cls_NhapHang("N002", new DateTime(2031, 1, 2), "sua", false) { ID_NhapHang_find = id };
        Assert.Equal(1, receipt.doUpdate());
        DataRow row = Cls_NhapHang.getDataTable_My(id).Rows[0];
        Assert.Equal(("N002", new DateTime(2031, 1, 2)), ((string)row["MaNhapHang"], (DateTime)row["NgayNhap"]));

        receipt.Hidden = true;
        Assert.Equal(1, receipt.doUpdateHidden());
        Assert.Equal(visible, Cls_NhapHang.countRows(false));

        Assert.Equal(1, receipt.doDelete());
        Assert.False(Cls_NhapHang.Exits_Key(id));
    }

    [Fact]
    public void HighestReceiptCodeOfADay()
    {
        // Receipts at 08:00 and 17:00 on 1 Feb and one on 2 Feb. Asking with noon of 1 Feb gives
        // N0107, so only the calendar day of the argument matters. A day with no receipt gives ""
        // and not null.
        Receipt("N0103", new DateTime(2031, 2, 1, 8, 0, 0));
        Receipt("N0107", new DateTime(2031, 2, 1, 17, 0, 0));
        Receipt("N0109", new DateTime(2031, 2, 2));

        Assert.Equal("N0107", Cls_NhapHang.GetPhieuNhapHangMax(new DateTime(2031, 2, 1, 12, 0, 0)));
        Assert.Equal("", Cls_NhapHang.GetPhieuNhapHangMax(new DateTime(2031, 2, 3)));
    }

    [Fact]
    public void ReceiptsOfADayLeaveOtherDaysOut()
    {
        // The day filter includes 00:00 and 23:59 of 1 March and leaves out 00:00 of 2 March; the
        // 09:00 in the argument is ignored.
        Receipt("N0201", new DateTime(2031, 3, 1, 0, 0, 0));
        Receipt("N0202", new DateTime(2031, 3, 1, 23, 59, 0));
        Receipt("N0203", new DateTime(2031, 3, 2, 0, 0, 0));

        Assert.Equal(new[] { "N0201", "N0202" }, Column(Cls_NhapHang.GetNhapHang_By_NgayNhap(new DateTime(2031, 3, 1, 9, 0, 0)), "MaNhapHang").OrderBy(c => c));
    }

    [Fact]
    public void ReceiptJournal()
    {
        int first = Receipt("N0301", new DateTime(2031, 4, 1));
        int second = Receipt("N0302", new DateTime(2031, 4, 3));
        int later = Receipt("N0303", new DateTime(2031, 4, 4));
        // One line per receipt gives one journal row per receipt. The range 1 to 3 April includes
        // both ends, so N0301 and N0302 appear while N0303 on 4 April does not.
        Line(first, "RJ1", 5);
        Line(second, "RJ2", 6);
        Line(later, "RJ1", 7);

        DataTable journal = Cls_NhapHang.GetNhatKyNhapHangChung(new DateTime(2031, 4, 1), new DateTime(2031, 4, 3));
        // There is no OrderBy, so the journal must already return N0301 before N0302.
        Assert.Equal(new[] { "N0301", "N0302" }, Column(journal, "MaNhapHang"));
        // Row 1 carries the product and unit names joined in from the catalog, plus the line's
        // quantity.
        Assert.Equal(("Product RJ2", "Unit RU", 6.0), ((string)journal.Rows[1]["TenHangHoa"], (string)journal.Rows[1]["TenDVT"], (double)journal.Rows[1]["SoLuong"]));
    }

    [Fact]
    public void ManagingReceiptLines()
    {
        int receipt = Receipt("N0401", new DateTime(2031, 5, 1));
        // The baseline is taken after the receipt is inserted, so only the new line moves the
        // count.
        int visible = Cls_NhapHangChiTiet.countRows(false);
        int id = Line(receipt, "RM1", 10);
        Assert.True(Cls_NhapHangChiTiet.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_NhapHangChiTiet.countRows(false));

        // DonGia reads back as int and SoLuong as double, so a fractional quantity such as 12.5
        // survives the round trip.
        Cls_NhapHangChiTiet line = new Cls_NhapHangChiTiet(receipt, "RM1", 2500, 12.5, "RU", false) { ID_NhapHangCT_find = id };
        Assert.Equal(1, line.doUpdate());
        DataRow row = Cls_NhapHangChiTiet.getDataTable_My(id).Rows[0];
        Assert.Equal((2500, 12.5), ((int)row["DonGia"], (double)row["SoLuong"]));

        line.Hidden = true;
        Assert.Equal(1, line.doUpdateHidden());
        Assert.Equal(visible, Cls_NhapHangChiTiet.countRows(false));

        Assert.Equal(1, line.doDelete());
        Assert.False(Cls_NhapHangChiTiet.Exits_Key(id));
    }

    [Fact]
    public void LinesOfAReceiptOrAUnit()
    {
        int receipt = Receipt("N0501", new DateTime(2031, 6, 1));
        int other = Receipt("N0502", new DateTime(2031, 6, 1));
        // All three lines use unit RLU, and the first is hidden next. The overloads without the
        // bool return every row. Passing false keeps only visible rows, and
        // countByID_NhapHang(receipt, true) counts only the hidden one.
        int hidden = Line(receipt, "RL1", 1, "RLU");
        Line(receipt, "RL2", 2, "RLU");
        Line(other, "RL1", 3, "RLU");
        // An object holding only the key and the flag is enough for doUpdateHidden.
        new Cls_NhapHangChiTiet { ID_NhapHangCT_find = hidden, Hidden = true }.doUpdateHidden();

        Assert.Equal(2, Cls_NhapHangChiTiet.getDataTable_With_ID_NhapHang(receipt).Rows.Count);
        Assert.Equal(new[] { "RL2" }, Column(Cls_NhapHangChiTiet.getDataTable_With_ID_NhapHang(receipt, false), "MaHangHoa"));
        Assert.Equal(1, Cls_NhapHangChiTiet.countByID_NhapHang(receipt, true));

        // The unit filter spans both receipts: three lines in RLU, two of them visible.
        Assert.Equal(3, Cls_NhapHangChiTiet.getDataTable_With_MaDVT("RLU").Rows.Count);
        Assert.Equal(2, Cls_NhapHangChiTiet.getDataTable_With_MaDVT("RLU", false).Rows.Count);
        Assert.Equal(2, Cls_NhapHangChiTiet.countByMaDVT("RLU", false));
    }

    [Fact]
    public void LinesOfADayWithTheirSplitFlag()
    {
        // Only the first line gets a piece. For 1 July both lines of N0601 are listed despite the
        // 10:00 time, and N0602's line is left out. CoChiaBanh is "X" for the line with a piece
        // and empty for the other.
        int receipt = Receipt("N0601", new DateTime(2031, 7, 1, 10, 0, 0));
        int split = Line(receipt, "RS1", 2);
        Line(receipt, "RS2", 3);
        Line(Receipt("N0602", new DateTime(2031, 7, 2)), "RS1", 4);
        Piece(split, 1, 20);

        DataTable lines = Cls_NhapHangChiTiet.GetXemNhapHangChiTiet(new DateTime(2031, 7, 1));
        Assert.Equal(new[] { ("RS1", "X"), ("RS2", "") },
            lines.Rows.Cast<DataRow>().Select(r => ((string)r["MaHangHoa"], r["CoChiaBanh"].ToString())).OrderBy(p => p.Item1));
    }

    [Fact]
    public void ProductReceiptJournalOfAYear()
    {
        // The year filter leaves out 31 Dec 2030, and the product filter leaves out RY2's line.
        Line(Receipt("N0701", new DateTime(2030, 12, 31)), "RY1", 1);
        Line(Receipt("N0702", new DateTime(2031, 8, 1)), "RY1", 2);
        Line(Receipt("N0703", new DateTime(2031, 8, 2)), "RY2", 3);

        DataTable journal = Cls_NhapHangChiTiet.GetNhatKyNhapHangChiTiet_by_MaHangHoa("RY1", 2031);
        Assert.Equal(new[] { "N0702" }, Column(journal, "MaNhapHang"));
    }

    [Fact]
    public void LookupsOfAProductInAReceipt()
    {
        int receipt = Receipt("N0801", new DateTime(2031, 9, 1));
        int line = Line(receipt, "RK1", 7.5, "RKU");

        // Lookups by receipt id and product code. An unknown product yields 0, 0 and "" rather
        // than an exception.
        Assert.Equal(7.5, Cls_NhapHangChiTiet.GetSoLuong(receipt, "RK1"));
        Assert.Equal(line, Cls_NhapHangChiTiet.Get_ID_NhapHangCT(receipt, "RK1"));
        Assert.Equal("RKU", Cls_NhapHangChiTiet.GetMaDVT(receipt, "RK1"));
        Assert.Equal((0.0, 0, ""), (Cls_NhapHangChiTiet.GetSoLuong(receipt, "none"), Cls_NhapHangChiTiet.Get_ID_NhapHangCT(receipt, "none"), Cls_NhapHangChiTiet.GetMaDVT(receipt, "none")));
    }

    [Fact]
    public void ManagingPieces()
    {
        int line = Line(Receipt("N0901", new DateTime(2031, 10, 1)), "RP1", 2);
        int visible = Cls_NhapHangChiTiet_PhanChia.countRows(false);
        int id = Piece(line, 1, 24.5);
        Assert.True(Cls_NhapHangChiTiet_PhanChia.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_NhapHangChiTiet_PhanChia.countRows(false));

        // The update moves the piece from number 1 at 24.5 to number 2 at 25.
        Cls_NhapHangChiTiet_PhanChia piece = new Cls_NhapHangChiTiet_PhanChia(line, 2, 25, -1, false) { ID_NHPC_find = id };
        Assert.Equal(1, piece.doUpdate());
        DataRow row = Cls_NhapHangChiTiet_PhanChia.getDataTable_My(id).Rows[0];
        Assert.Equal((2, 25.0), ((int)row["SoThuTu"], (double)row["TrongLuong"]));

        piece.Hidden = true;
        Assert.Equal(1, piece.doUpdateHidden());
        Assert.Equal(visible, Cls_NhapHangChiTiet_PhanChia.countRows(false));

        Assert.Equal(1, piece.doDelete());
        Assert.False(Cls_NhapHangChiTiet_PhanChia.Exits_Key(id));
    }

    [Fact]
    public void PiecesOfALine()
    {
        int receipt = Receipt("N1001", new DateTime(2031, 11, 1));
        int line = Line(receipt, "RQ1", 3);
        // Piece 1 is hidden. The plain overload returns both pieces, false returns only piece 2,
        // and countByID_NhapHangCT(line, true) counts the hidden one. Count_by_IdNhapHangCT
        // returns 2, so it counts hidden pieces too.
        int hidden = Piece(line, 1, 10);
        Piece(line, 2, 11);
        new Cls_NhapHangChiTiet_PhanChia { ID_NHPC_find = hidden, Hidden = true }.doUpdateHidden();

        Assert.Equal(2, Cls_NhapHangChiTiet_PhanChia.getDataTable_With_ID_NhapHangCT(line).Rows.Count);
        Assert.Equal(new[] { "2" }, Column(Cls_NhapHangChiTiet_PhanChia.getDataTable_With_ID_NhapHangCT(line, false), "SoThuTu"));
        Assert.Equal(1, Cls_NhapHangChiTiet_PhanChia.countByID_NhapHangCT(line, true));
        Assert.Equal(2, Cls_NhapHangChiTiet_PhanChia.Count_by_IdNhapHangCT(line));

        // Each piece row is joined to its line and receipt, giving the product code and the
        // receipt id.
        DataRow row = Cls_NhapHangChiTiet_PhanChia.GetData_NhapHangChiTiet_PhanChia(line).Rows[0];
        Assert.Equal(("RQ1", receipt), ((string)row["MaHangHoa"], (int)row["ID_NhapHang"]));
    }

    [Fact]
    public void UnsoldPiecesOfAProduct()
    {
        // Selling weight 32 to bill 77 marks the third piece as sold, leaving the 30 and 31 pieces
        // as the remaining stock. An unknown product has zero remaining pieces.
        int line = Line(Receipt("N1101", new DateTime(2031, 12, 1)), "RU1", 3);
        Piece(line, 1, 30);
        Piece(line, 2, 31);
        int sold = Piece(line, 3, 32);
        Cls_NhapHangChiTiet_PhanChia.CapNhat_XuatHang_PhanBanh("RU1", 32, 77);

        Assert.Equal(new[] { "30", "31" }, Column(Cls_NhapHangChiTiet_PhanChia.GetView_HangPhanChia_ConLai("RU1"), "TrongLuong").OrderBy(w => w));
        Assert.Equal(2, Cls_NhapHangChiTiet_PhanChia.GetCount_HangPhanChia_ConLai("RU1"));
        Assert.Contains("RU1", Column(Cls_NhapHangChiTiet_PhanChia.GetData_List_Combo(), "MaHangHoa"));
        Assert.Equal(0, Cls_NhapHangChiTiet_PhanChia.GetCount_HangPhanChia_ConLai("none"));
    }

    [Fact]
    public void SellingTakesTheLowestUnsoldPieceOfThatWeight()
    {
        int receipt = Receipt("N1201", new DateTime(2032, 1, 1));
        int line = Line(receipt, "RV1", 3);
        // Two pieces weigh 12.5 and one weighs 13. Each sale of 12.5 takes the first unsold piece
        // of exactly that weight: first piece 1, then piece 2. A third sale returns -1 instead of
        // falling back to the 13 piece.
        int first = Piece(line, 1, 12.5);
        int second = Piece(line, 2, 12.5);
        Piece(line, 3, 13);

        Assert.Equal(1, Cls_NhapHangChiTiet_PhanChia.CapNhat_XuatHang_PhanBanh("RV1", 12.5, 501));
        Assert.Equal(501, Cls_NhapHangChiTiet_PhanChia.getDataTable_My(first).Rows[0]["ID_XuatHang"]);
        Assert.Equal(1, Cls_NhapHangChiTiet_PhanChia.CapNhat_XuatHang_PhanBanh("RV1", 12.5, 502));
        Assert.Equal(502, Cls_NhapHangChiTiet_PhanChia.getDataTable_My(second).Rows[0]["ID_XuatHang"]);
        Assert.Equal(-1, Cls_NhapHangChiTiet_PhanChia.CapNhat_XuatHang_PhanBanh("RV1", 12.5, 503));
        // The sold view for the receipt lists the bill ids written into the two pieces.
        Assert.Equal(new[] { "501", "502" }, Column(Cls_NhapHangChiTiet_PhanChia.GetView_HangPhanChia_DaBan_By_ID_NhapHang(receipt), "ID_XuatHang").OrderBy(s => s));

        // Freeing piece 1 makes it unsold again, so two pieces remain: piece 1 and the 13 piece.
        // The next 12.5 sale takes piece 1 again.
        Assert.Equal(1, Cls_NhapHangChiTiet_PhanChia.CapNhatTinhTrang_ChuaXuatBanh(first));
        Assert.Equal(2, Cls_NhapHangChiTiet_PhanChia.GetCount_HangPhanChia_ConLai("RV1"));
        Assert.Equal(1, Cls_NhapHangChiTiet_PhanChia.CapNhat_XuatHang_PhanBanh("RV1", 12.5, 504));
        Assert.Equal(504, Cls_NhapHangChiTiet_PhanChia.getDataTable_My(first).Rows[0]["ID_XuatHang"]);
    }
}
