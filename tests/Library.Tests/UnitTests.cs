/*
 * Integration tests that run the unit-of-measure class Cls_DVT and the error log Cls_SYS_LogErr
 * against a live database. They cover the unit's insert, rename, hide and delete cycle, its
 * listing queries and raw SQL. They also check that failing calls either throw, return -1 or
 * return null, and that each failure leaves a row in the log. All tests share one database, so
 * counts are taken as baselines rather than fixed numbers.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Library.Business;

namespace Library.Tests;

// Units of measure (Cls_DVT), ad-hoc SQL and the error log (Cls_SYS_LogErr, MyLog.Log_DB).
public class UnitTests
{
    [Fact]
    public void ManagingUnits()
    {
        // countRows(false) counts visible rows only; the baseline keeps the checks true whatever
        // rows other tests leave behind.
        int visible = Cls_DVT.countRows(false);
        Assert.Equal(1, new Cls_DVT("U1", "Cai", false).doInsert());
        Assert.True(Cls_DVT.Exits_Key("U1"));
        Assert.Equal(visible + 1, Cls_DVT.countRows(false));

        // MaDVT_find picks the row to change and MaDVT holds its new key, so doUpdate renames U1
        // to U2 and sets the new name in one step.
        Cls_DVT unit = new Cls_DVT("U2", "Chiec", false) { MaDVT_find = "U1" };
        Assert.Equal(1, unit.doUpdate());
        Assert.False(Cls_DVT.Exits_Key("U1"));
        Assert.Equal("Chiec", Cls_DVT.getDataTable_My("U2").Rows[0]["TenDVT"]);

        // doUpdate_KEY changes only the key, and returns 1 for the one row affected.
        Assert.Equal(1, Cls_DVT.doUpdate_KEY("U2", "U3"));
        Assert.True(new Cls_DVT { MaDVT = "U3" }.Exits_Key());

        // Hiding U3 takes it out of countRows(false), so the count falls back to the baseline. For
        // example, 5 before the insert, 6 after it, and 5 once hidden.
        unit = new Cls_DVT { MaDVT_find = "U3", Hidden = true };
        Assert.Equal(1, unit.doUpdateHidden());
        Assert.Equal(true, Cls_DVT.getDataTable_My("U3").Rows[0]["Hidden"]);
        Assert.Equal(visible, Cls_DVT.countRows(false));

        Assert.Equal(1, unit.doDelete());
        Assert.False(Cls_DVT.Exits_Key("U3"));
    }

    [Fact]
    public void ListingUnits()
    {
        new Cls_DVT("L1", "Hop", false).doInsert();
        new Cls_DVT("L2", "Thung", true).doInsert();

        // With no argument, getDataTable_My still lists hidden rows such as L2.
        Assert.Contains(Cls_DVT.getDataTable_My().Rows.Cast<DataRow>(), r => (string)r["MaDVT"] == "L2");
        Assert.Equal("Hop", Cls_DVT.getDataTable_My("L1").Rows[0]["TenDVT"]);
        Assert.Empty(Cls_DVT.getDataTable_My("none").Rows.Cast<DataRow>());
        Assert.Contains(Cls_DVT.getDataTable_My_Key().Rows.Cast<DataRow>(), r => (string)r["MaDVT"] == "L1");

        var hidden = Cls_DVT.getDataTable_Hidden(true).Rows.Cast<DataRow>().Select(r => (string)r["MaDVT"]).ToList();
        Assert.Contains("L2", hidden);
        Assert.DoesNotContain("L1", hidden);

        DataTable empty = Cls_DVT.getDataTable_NULL();
        Assert.Empty(empty.Rows.Cast<DataRow>());
        // getDataTable_NULL returns the table's schema with no rows, columns in this order.
        Assert.Equal(new[] { "MaDVT", "TenDVT", "Hidden" }, empty.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

        // The condition and the sort text pass through as written; DESC puts L2 before L1.
        DataTable where = Cls_DVT.getDataTable_Where("MaDVT IN ('L1','L2')", "MaDVT DESC");
        Assert.Equal(new[] { "L2", "L1" }, where.Rows.Cast<DataRow>().Select(r => (string)r["MaDVT"]));
        // getDataTable_Time takes a whole clause, including its leading WHERE.
        Assert.Single(Cls_DVT.getDataTable_Time(" WHERE MaDVT='L2'").Rows.Cast<DataRow>());
    }

    [Fact]
    public void AdHocSql()
    {
        Assert.True(Cls_DVT.doSQL("INSERT INTO tbDVT (MaDVT, TenDVT) VALUES ('S1', 'Bao')"));
        DataTable tbl = Cls_DVT.getDataTable_SQL_pro("SELECT TenDVT FROM tbDVT WHERE MaDVT='S1'");
        Assert.Equal("Bao", tbl.Rows[0][0]);
    }

    [Fact]
    public void DuplicateUnitFailsAndIsLogged()
    {
        new Cls_DVT("D1", "Kg", false).doInsert();
        // A repeated key throws rather than returning -1. The log lookup relies on the server's
        // message naming the key value D1.
        var err = Assert.Throws<SqlException>(() => new Cls_DVT("D1", "Kg", false).doInsert());

        DataTable log = Cls_SYS_LogErr.getDataTable_Where("NameClass='tbDVT' AND Description LIKE '%D1%'", "");
        Assert.Contains(log.Rows.Cast<DataRow>(), r => (string)r["Description"] == err.Message);
    }

    [Fact]
    public void BadConditionGivesNull()
    {
        // An invalid condition gives null instead of an exception.
        Assert.Null(Cls_DVT.getDataTable_Where("NoSuchColumn = 1", ""));
    }

    [Fact]
    public void ErrorLogListsHidesAndDeletes()
    {
        // An 11-character key is expected to make doUpdateHidden fail with -1. The test relies on
        // getDataTable_My listing the newest log entry first, and on that entry's Id being the
        // largest.
        Assert.Equal(-1, new Cls_DVT { MaDVT_find = new string('x', 11), Hidden = true }.doUpdateHidden());
        DataRow row = Cls_SYS_LogErr.getDataTable_My().Rows[0];
        Assert.Equal("tbDVT", row["NameClass"]);
        int id = (int)row["Id"];
        Assert.Equal(id, Cls_SYS_LogErr.getMaxIdAuto());

        int visible = Cls_SYS_LogErr.countRows(false);
        Cls_SYS_LogErr log = new Cls_SYS_LogErr { Id_find = id, Hidden = true };
        Assert.Equal(1, log.doUpdateHidden());
        Assert.Equal(visible - 1, Cls_SYS_LogErr.countRows(false));
        Assert.Contains(Cls_SYS_LogErr.getDataTable_Hidden(true).Rows.Cast<DataRow>(), r => (int)r["Id"] == id);

        Assert.Equal(1, log.doDelete());
        Assert.False(Cls_SYS_LogErr.Exits_Key(id));
    }

    [Fact]
    public void MaxIdOfAnEmptyTableIsZero()
    {
        // Empties every table whose getMaxIdAuto is checked below.
        foreach (string table in new[] { "tbNhapHangChiTiet_PhanChia", "tbNhapHangChiTiet", "tbNhapHang", "tbXuatHangChiTiet", "tbXuatHang",
                     "tbKhachHang_TraNo", "tbKhachHang_DauKy", "tbDonGiaKhachHang", "tbHangHoa_DauKy", "tbDVTHoanDoi", "tbSYS_LogErr" })
            DBcommon.doSQL("DELETE FROM " + table);

        // new int[11] is eleven zeros, so getMaxIdAuto must give 0 for each empty table.
        Assert.Equal(new int[11], new[] { Cls_NhapHangChiTiet_PhanChia.getMaxIdAuto(), Cls_NhapHangChiTiet.getMaxIdAuto(), Cls_NhapHang.getMaxIdAuto(),
            Cls_XuatHangChiTiet.getMaxIdAuto(), Cls_XuatHang.getMaxIdAuto(), Cls_KhachHang_TraNo.getMaxIdAuto(), Cls_KhachHang_DauKy.getMaxIdAuto(),
            Cls_DonGiaKhachHang.getMaxIdAuto(), Cls_HangHoa_DauKy.getMaxIdAuto(), Cls_DVTHoanDoi.getMaxIdAuto(), Cls_SYS_LogErr.getMaxIdAuto() });
    }

    [Fact]
    public void LongMessageIsCutToTheLogColumn()
    {
        // The stored text must come out exactly len_Description long, so the text logged for this
        // failure has to be longer than that before it is cut.
        Assert.Null(Cls_DVT.getDataTable_Where("MaDVT = '" + new string('y', 300) + "' AND NoSuchColumn = 1", ""));
        string description = (string)Cls_SYS_LogErr.getDataTable_My().Rows[0]["Description"];
        Assert.Equal(Cls_SYS_LogErr.len_Description, description.Length);
    }
}
