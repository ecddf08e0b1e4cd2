/*
 * Exercises the conversion, category, product and opening-stock classes against the database. Each
 * test uses codes of its own. The Product helper creates a product along with any unit or category
 * that is still missing. The rename test then checks that new category, unit and product keys are
 * followed by the rows that refer to them. Lookups are expected to throw SqlException when the
 * database cannot be opened, and an impossible conversion is expected to throw a plain Exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Library.Business;
using static Library.Tests.Tables;

namespace Library.Tests;

// Unit conversions, categories, products and opening stock.
public class CatalogTests
{
    /// <summary>
    /// The unit and the category are created only when Exits_Key reports them missing, so several
    /// products in one test can share them without a duplicate-key failure. The category also gets
    /// its key as its STT. The names "Unit X", "Category N" and "Product X" are what the lookup and
    /// view tests later expect.
    /// </summary>
    internal static void Product(string code, int category, string unit, int position = 1)
    {
        if (!Cls_DVT.Exits_Key(unit)) new Cls_DVT(unit, "Unit " + unit, false).doInsert();
        if (!Cls_LoaiHang.Exits_Key(category)) new Cls_LoaiHang(category, category, "Category " + category, false).doInsert();
        new Cls_HangHoa(position, code, "Product " + code, unit, category, 1, "", false).doInsert();
    }

    [Fact]
    public void ManagingConversions()
    {
        new Cls_DVT("CB1", "Bao", false).doInsert();
        new Cls_DVT("CB2", "Kg", false).doInsert();
        new Cls_DVT("CB3", "Tan", false).doInsert();
        int visible = Cls_DVTHoanDoi.countRows(false);

        Assert.Equal(1, new Cls_DVTHoanDoi("CB1", "CB2", 50, false).doInsert());
        // The value getMaxIdAuto returns right after the insert is taken as the new row's id. That
        // holds only because tests run one at a time, so no other insert comes between.
        int id = Cls_DVTHoanDoi.getMaxIdAuto();
        Assert.True(Cls_DVTHoanDoi.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_DVTHoanDoi.countRows(false));

        // Id_find selects the row and the constructor gives the new values: the first unit stays
        // CB1, while the second unit and the factor become CB3 and 20.
        Cls_DVTHoanDoi conversion = new Cls_DVTHoanDoi("CB1", "CB3", 20, false) { Id_find = id };
        Assert.Equal(1, conversion.doUpdate());
        DataRow row = Cls_DVTHoanDoi.getDataTable_My(id).Rows[0];
        Assert.Equal(("CB3", 20), ((string)row["MaDVT_HOANDOI"], (int)row["HeSo"]));

        conversion.Hidden = true;
        Assert.Equal(1, conversion.doUpdateHidden());
        Assert.Equal(visible, Cls_DVTHoanDoi.countRows(false));
        Assert.Contains(id.ToString(), Column(Cls_DVTHoanDoi.getDataTable_Hidden(true), "Id"));

        Assert.Equal(1, conversion.doDelete());
        Assert.False(Cls_DVTHoanDoi.Exits_Key(id));
    }

    [Fact]
    public void ConversionsOfABaseUnit()
    {
        new Cls_DVT("CG1", "Thung", false).doInsert();
        new Cls_DVT("CG2", "Hop", false).doInsert();
        new Cls_DVT("CG3", "Cai", false).doInsert();
        new Cls_DVTHoanDoi("CG1", "CG2", 10, false).doInsert();
        new Cls_DVTHoanDoi("CG1", "CG3", 100, false).doInsert();
        new Cls_DVTHoanDoi("CG2", "CG3", 10, false).doInsert();

        // Of the three conversions, CG1 is the first unit of two (to CG2 and to CG3), so two rows
        // come back; their order is not checked, hence the sort. No conversion starts from CG3,
        // which gives 0.
        Assert.Equal(new[] { "CG2", "CG3" }, Column(Cls_DVTHoanDoi.GetDVTHoanDoi_DVTGoc("CG1"), "MaDVT_HOANDOI").OrderBy(c => c));
        Assert.Equal(2, Cls_DVTHoanDoi.CountDVTHoanDoi_DVTGoc("CG1"));
        Assert.Equal(0, Cls_DVTHoanDoi.CountDVTHoanDoi_DVTGoc("CG3"));
        // Unreachable points QUANLYKHO_CONNECTION at a database that does not exist; AccessDB.Conn
        // reads that variable for every new connection. The count must then fail with SqlException
        // instead of returning a number.
        Assert.Throws<SqlException>(() => Unreachable(() => Cls_DVTHoanDoi.CountDVTHoanDoi_DVTGoc("CG1")));
    }

    [Fact]
    public void ConvertingAQuantity()
    {
        new Cls_DVT("CQ1", "Bao", false).doInsert();
        new Cls_DVT("CQ2", "Kg", false).doInsert();
        new Cls_DVTHoanDoi("CQ1", "CQ2", 50, false).doInsert();

        // The stored row goes from CQ1 to CQ2 with factor 50, so 3 is expected to become 3 × 50 =
        // 150 when the arguments name CQ2 and then CQ1. Equal units return the amount unchanged.
        Assert.Equal(150, Cls_DVTHoanDoi.GetGiaTri_HoanDoi(3, "CQ2", "CQ1"));
        Assert.Equal(3, Cls_DVTHoanDoi.GetGiaTri_HoanDoi(3, "CQ1", "CQ1"));
        // No row goes from CQ2 to CQ1. Assert.Throws matches the exact type, so the method must
        // throw Exception itself and not a subclass such as SqlException.
        Assert.Throws<Exception>(() => Cls_DVTHoanDoi.GetGiaTri_HoanDoi(3, "CQ1", "CQ2"));
    }

    [Fact]
    public void ManagingCategories()
    {
        int visible = Cls_LoaiHang.countRows(false);
        Assert.Equal(1, new Cls_LoaiHang(1, 301, "Gao", false).doInsert());
        Assert.True(new Cls_LoaiHang { LoaiHang = 301 }.Exits_Key());
        Assert.Equal(visible + 1, Cls_LoaiHang.countRows(false));

        // LoaiHang_find 301 selects the row, and the new values include the key 302, so the update
        // renames the category as well as changing its description.
        Cls_LoaiHang category = new Cls_LoaiHang(2, 302, "Gao thom", false) { LoaiHang_find = 301 };
        Assert.Equal(1, category.doUpdate());
        Assert.False(Cls_LoaiHang.Exits_Key(301));
        Assert.Equal("Gao thom", Cls_LoaiHang.getDataTable_My(302).Rows[0]["MoTaLoaiHang"]);

        category = new Cls_LoaiHang { LoaiHang_find = 302, Hidden = true };
        Assert.Equal(1, category.doUpdateHidden());
        Assert.Equal(visible, Cls_LoaiHang.countRows(false));
        Assert.Contains("302", Column(Cls_LoaiHang.getDataTable_Hidden(true), "LoaiHang"));

        Assert.Equal(1, category.doDelete());
        Assert.False(Cls_LoaiHang.Exits_Key(302));
    }

    [Fact]
    public void CategoryOrder()
    {
        // One above the current highest STT, so the new category holds the top position and
        // getMaxSTT then returns it.
        int next = Cls_LoaiHang.getMaxSTT() + 1;
        new Cls_LoaiHang(next, 311, "Bot", false).doInsert();
        Assert.Equal(next, Cls_LoaiHang.getMaxSTT());
        Assert.Equal("311", Cls_LoaiHang.getIdBySTT(next));

        // doUpdateList changes only STT. The old position then finds no key, which getIdBySTT is
        // expected to report as an empty string.
        Assert.Equal(1, new Cls_LoaiHang { LoaiHang_find = 311, STT = next + 5 }.doUpdateList());
        Assert.Equal("311", Cls_LoaiHang.getIdBySTT(next + 5));
        Assert.Equal("", Cls_LoaiHang.getIdBySTT(next));
    }

    [Fact]
    public void ManagingProducts()
    {
        Product("PM1", 321, "PMU");
        new Cls_DVT("PMV", "Tan", false).doInsert();
        // Read after Product inserted PM1, so hiding that product (by then renamed PM3) later
        // leaves visible - 1.
        int visible = Cls_HangHoa.countRows(false);
        Assert.True(Cls_HangHoa.Exits_Key("PM1"));

        Cls_HangHoa product = new Cls_HangHoa(1, "PM2", "Gao tam", "PMV", 321, 1000, "loai 1", false) { MaHangHoa_find = "PM1" };
        Assert.Equal(1, product.doUpdate());
        DataRow row = Cls_HangHoa.getDataTable_My("PM2").Rows[0];
        // The casts require TenHangHoa and MaDVT to come back as strings and QuyDoiRaKg as a
        // double.
        Assert.Equal(("Gao tam", "PMV", 1000.0), ((string)row["TenHangHoa"], (string)row["MaDVT"], (double)row["QuyDoiRaKg"]));

        Assert.Equal(1, Cls_HangHoa.doUpdate_KEY("PM2", "PM3"));
        Assert.True(new Cls_HangHoa { MaHangHoa = "PM3" }.Exits_Key());
        Assert.False(Cls_HangHoa.Exits_Key("PM2"));

        product = new Cls_HangHoa { MaHangHoa_find = "PM3", Hidden = true };
        Assert.Equal(1, product.doUpdateHidden());
        Assert.Equal(visible - 1, Cls_HangHoa.countRows(false));
        Assert.Contains("PM3", Column(Cls_HangHoa.getDataTable_Hidden(true), "MaHangHoa"));

        Assert.Equal(1, product.doDelete());
        Assert.False(Cls_HangHoa.Exits_Key("PM3"));
    }

    [Fact]
    public void ProductsOfACategoryOrAUnit()
    {
        // In category 331, PC1 gets position 2 and PC2 position 1; PC3 goes to another category.
        // With PC1 then hidden, the category list expects PC2 before PC1 by position, the false
        // filter expects only PC2, and countByLoaiHang(331, true) expects 1, the hidden one.
        Product("PC1", 331, "PCU", 2);
        Product("PC2", 331, "PCU", 1);
        Product("PC3", 332, "PCU");
        new Cls_HangHoa { MaHangHoa_find = "PC1", Hidden = true }.doUpdateHidden();

        Assert.Equal(new[] { "PC2", "PC1" }, Column(Cls_HangHoa.getDataTable_With_LoaiHang(331), "MaHangHoa"));
        Assert.Equal(new[] { "PC2" }, Column(Cls_HangHoa.getDataTable_With_LoaiHang(331, false), "MaHangHoa"));
        Assert.Equal(1, Cls_HangHoa.countByLoaiHang(331, true));
        Assert.Equal(0, Cls_HangHoa.countByLoaiHang(333, false));

        // By unit PCU all three rows come back, hidden PC1 included. With false only PC2 and PC3
        // come back, and they are counted as 2.
        Assert.Equal(3, Cls_HangHoa.getDataTable_With_MaDVT("PCU").Rows.Count);
        Assert.Equal(new[] { "PC2", "PC3" }, Column(Cls_HangHoa.getDataTable_With_MaDVT("PCU", false), "MaHangHoa"));
        Assert.Equal(2, Cls_HangHoa.countByMaDVT("PCU", false));
    }

    [Fact]
    public void ProductOrder()
    {
        // Positions are PO1 7 and PO2 3 in category 341, and PO3 5 in category 342. The maximum
        // for 341 is 7, an empty category gives 0, and unit POU (PO1 and PO3) gives max(7, 5) = 7.
        Product("PO1", 341, "POU", 7);
        Product("PO2", 341, "POV", 3);
        Product("PO3", 342, "POU", 5);
        Assert.Equal(7, Cls_HangHoa.getMaxSTT_LoaiHang("341"));
        Assert.Equal(0, Cls_HangHoa.getMaxSTT_LoaiHang("343"));
        Assert.Equal(7, Cls_HangHoa.getMaxSTT_MaDVT("POU"));

        // 9041 is meant to exceed every other position, so the table-wide getMaxSTT returns it,
        // and the unused 9042 finds no key.
        Assert.Equal(1, new Cls_HangHoa { MaHangHoa_find = "PO3", ViTriRec = 9041 }.doUpdateList());
        Assert.Equal(9041, Cls_HangHoa.getMaxSTT());
        Assert.Equal("PO3", Cls_HangHoa.getIdBySTT(9041));
        Assert.Equal("", Cls_HangHoa.getIdBySTT(9042));

        // The test expects positions to be renumbered from 1 within each category, in old position
        // order. In 341, PO2 (3) becomes 1 and PO1 (7) becomes 2; PO3, alone in 342, becomes 1.
        // The sequence is compared in order.
        Assert.True(new Cls_HangHoa().doSortList());
        var positions = Cls_HangHoa.getDataTable_Where("MaHangHoa LIKE 'PO%'", "MaHangHoa").Rows.Cast<DataRow>()
            .Select(r => ((string)r["MaHangHoa"], (int)r["ViTriRec"]));
        Assert.Equal(new[] { ("PO2", 1), ("PO3", 1), ("PO1", 2) }, positions);
    }

    [Fact]
    public void ProductNameLookups()
    {
        Product("PN1", 351, "PNU");
        // Both names come from the product code: the product's own name, and the name of its unit.
        // An unknown code is expected to give an empty string rather than an exception.
        Assert.Equal("Product PN1", Cls_HangHoa.GetTenHangHang("PN1"));
        Assert.Equal("Unit PNU", Cls_HangHoa.GetTenDVT("PN1"));
        Assert.Equal("", Cls_HangHoa.GetTenHangHang("none"));
    }

    [Fact]
    public void ProductViews()
    {
        Product("PV1", 361, "PVU");
        Product("PV2", 361, "PVU");
        new Cls_HangHoa { MaHangHoa_find = "PV2", Hidden = true }.doUpdateHidden();

        // The category-name view still lists hidden PV2, while the combo leaves it out and adds
        // the unit name.
        DataRow row = Cls_HangHoa.GetView_HangHoa_Has_TenLoaiHangHoa().Select("MaHangHoa='PV2'")[0];
        Assert.Equal("Category 361", row["MoTaLoaiHang"]);

        DataTable combo = Cls_HangHoa.GetView_HangHoa_Combo();
        Assert.Equal("Unit PVU", combo.Select("MaHangHoa='PV1'")[0]["TenDVT"]);
        Assert.Empty(combo.Select("MaHangHoa='PV2'"));
    }

    [Fact]
    public void ManagingOpeningStock()
    {
        Product("SM1", 371, "SMU");
        int visible = Cls_HangHoa_DauKy.countRows(false);
        Assert.Equal(1, new Cls_HangHoa_DauKy("SM1", 2025, 40, false).doInsert());
        int id = Cls_HangHoa_DauKy.getMaxIdAuto();
        Assert.True(Cls_HangHoa_DauKy.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_HangHoa_DauKy.countRows(false));

        Cls_HangHoa_DauKy stock = new Cls_HangHoa_DauKy("SM1", 2026, 45, false) { ID_find = id };
        Assert.Equal(1, stock.doUpdate());
        Assert.Equal(45.0, Cls_HangHoa_DauKy.getDataTable_My(id).Rows[0]["TonDauKy"]);

        stock.Hidden = true;
        Assert.Equal(1, stock.doUpdateHidden());
        Assert.Equal(visible, Cls_HangHoa_DauKy.countRows(false));

        Assert.Equal(1, stock.doDelete());
        Assert.False(Cls_HangHoa_DauKy.Exits_Key(id));
    }

    [Fact]
    public void OpeningStockOfAProductAndAYear()
    {
        Product("SP1", 381, "SPU");
        Product("SP2", 381, "SPU");
        // SP1 has a visible 2025 row and a hidden 2026 row; SP2 has rows for 2026 and 2027, the
        // last one fractional. Without a flag both SP1 rows come back, with false only 2025, and
        // the count with true finds the hidden row.
        new Cls_HangHoa_DauKy("SP1", 2025, 12, false).doInsert();
        new Cls_HangHoa_DauKy("SP1", 2026, 30, true).doInsert();
        new Cls_HangHoa_DauKy("SP2", 2026, 8, false).doInsert();
        new Cls_HangHoa_DauKy("SP2", 2027, 12.5, false).doInsert();

        Assert.Equal(2, Cls_HangHoa_DauKy.getDataTable_With_MaHangHoa("SP1").Rows.Count);
        Assert.Equal(new[] { "2025" }, Column(Cls_HangHoa_DauKy.getDataTable_With_MaHangHoa("SP1", false), "Nam"));
        Assert.Equal(1, Cls_HangHoa_DauKy.countByMaHangHoa("SP1", true));

        DataRow row = Cls_HangHoa_DauKy.GetData_Has_TenHangHoa_And_TenDVT(2026).Select("MaHangHoa='SP2'")[0];
        Assert.Equal(("Product SP2", "Unit SPU", 8.0), ((string)row["TenHangHoa"], (string)row["TenDVT"], (double)row["TonDauKy"]));
        Assert.Empty(Cls_HangHoa_DauKy.GetData_Has_TenHangHoa_And_TenDVT(2025).Select("MaHangHoa='SP2'"));

        Assert.Equal(1, Cls_HangHoa_DauKy.Count_MaHang_And_Nam("SP1", 2025));
        Assert.Equal(0, Cls_HangHoa_DauKy.Count_MaHang_And_Nam("SP2", 2025));
        // The 2026 row is hidden, yet 30 is expected; 12.5 keeps its fraction, and a year with no
        // row gives 0.
        Assert.Equal(30, Cls_HangHoa_DauKy.GetSoDuDauKy("SP1", 2026));
        Assert.Equal(12.5, Cls_HangHoa_DauKy.GetSoDuDauKy("SP2", 2027));
        Assert.Equal(0, Cls_HangHoa_DauKy.GetSoDuDauKy("SP2", 2025));
        Assert.Throws<SqlException>(() => Unreachable(() => Cls_HangHoa_DauKy.Count_MaHang_And_Nam("SP1", 2025)));
        Assert.Throws<SqlException>(() => Unreachable(() => Cls_HangHoa_DauKy.GetSoDuDauKy("SP1", 2026)));
    }

    [Fact]
    public void RenamesCarryOver()
    {
        Product("RC1", 391, "RCU");
        new Cls_DVT("RCV", "Kg", false).doInsert();
        new Cls_DVTHoanDoi("RCU", "RCV", 5, false).doInsert();
        new Cls_HangHoa_DauKy("RC1", 2026, 3, false).doInsert();

        // The category, unit and product keys are renamed in turn. The product, the conversion and
        // the opening-stock row are then expected to be found under the new keys 392, RCW and RC2.
        Cls_LoaiHang.doUpdate_KEY("391", "392");
        new Cls_DVT("RCW", "Bao", false) { MaDVT_find = "RCU" }.doUpdate();
        Cls_HangHoa.doUpdate_KEY("RC1", "RC2");

        DataRow product = Cls_HangHoa.getDataTable_My("RC2").Rows[0];
        Assert.Equal((392, "RCW"), ((int)product["LoaiHang"], (string)product["MaDVT"]));
        Assert.Equal(1, Cls_DVTHoanDoi.CountDVTHoanDoi_DVTGoc("RCW"));
        Assert.Equal(1, Cls_HangHoa_DauKy.Count_MaHang_And_Nam("RC2", 2026));
    }
}
