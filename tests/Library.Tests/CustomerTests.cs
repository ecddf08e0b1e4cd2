/*
 * Exercises the customer-type, customer, opening-balance, payment and price classes against the
 * database, each test under codes of its own. The Customer helper creates a customer along with
 * its type when that is missing, and the price tests reuse CatalogTests.Product for the product
 * they price. Besides insert, update, hide and delete, the tests pin down filtering by Hidden,
 * yearly lookups and totals, a day-based date range, a delete by year, and that renamed keys carry
 * over to balances and payments.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Library.Business;
using static Library.Tests.Tables;

namespace Library.Tests;

// Customer types, customers, opening balances, debt payments and customer prices.
public class CustomerTests
{
    /// <summary>
    /// The type is inserted only when Exits_Key reports it missing, with its key also used as STT
    /// and "Type N" as the description. The customer gets a fixed address and phone, and 0 as its
    /// own opening debt.
    /// </summary>
    internal static void Customer(string code, int type, string name = null)
    {
        if (!Cls_LoaiKhachHang.Exits_Key(type)) new Cls_LoaiKhachHang(type, type, "Type " + type, false).doInsert();
        new Cls_KhachHang(code, name ?? "Customer " + code, type, "Hue", "0900", 0, false).doInsert();
    }

    [Fact]
    public void ManagingCustomerTypes()
    {
        int visible = Cls_LoaiKhachHang.countRows(false);
        Assert.Equal(1, new Cls_LoaiKhachHang(1, 401, "Si", false).doInsert());
        Assert.True(new Cls_LoaiKhachHang { LoaiKhachHang = 401 }.Exits_Key());
        Assert.Equal(visible + 1, Cls_LoaiKhachHang.countRows(false));

        // LoaiKhachHang_find 401 picks the row and the new key 402 renames it, while the STT stays
        // 1.
        Cls_LoaiKhachHang type = new Cls_LoaiKhachHang(1, 402, "Ban si", false) { LoaiKhachHang_find = 401 };
        Assert.Equal(1, type.doUpdate());
        Assert.False(Cls_LoaiKhachHang.Exits_Key(401));
        Assert.Equal("Ban si", Cls_LoaiKhachHang.getDataTable_My(402).Rows[0]["MoTaLoaiKhachHang"]);

        type = new Cls_LoaiKhachHang { LoaiKhachHang_find = 402, Hidden = true };
        Assert.Equal(1, type.doUpdateHidden());
        Assert.Equal(visible, Cls_LoaiKhachHang.countRows(false));
        Assert.Contains("402", Column(Cls_LoaiKhachHang.getDataTable_Hidden(true), "LoaiKhachHang"));

        Assert.Equal(1, type.doDelete());
        Assert.False(Cls_LoaiKhachHang.Exits_Key(402));
    }

    [Fact]
    public void CustomerTypeOrder()
    {
        // One above the current highest STT. doUpdateList then moves only STT, to next + 3, which
        // leaves no key at next, and getIdBySTT reports that as an empty string.
        int next = Cls_LoaiKhachHang.getMaxSTT() + 1;
        new Cls_LoaiKhachHang(next, 411, "Le", false).doInsert();
        Assert.Equal(next, Cls_LoaiKhachHang.getMaxSTT());
        Assert.Equal("411", Cls_LoaiKhachHang.getIdBySTT(next));

        Assert.Equal(1, new Cls_LoaiKhachHang { LoaiKhachHang_find = 411, STT = next + 3 }.doUpdateList());
        Assert.Equal("411", Cls_LoaiKhachHang.getIdBySTT(next + 3));
        Assert.Equal("", Cls_LoaiKhachHang.getIdBySTT(next));
    }

    [Fact]
    public void ManagingCustomers()
    {
        Customer("KM1", 421);
        // Read after the helper inserted KM1, so hiding the renamed customer later gives visible -
        // 1.
        int visible = Cls_KhachHang.countRows(false);
        Assert.True(Cls_KhachHang.Exits_Key("KM1"));

        // Renames KM1 to KM2 and changes the name, the phone and NoDauKy. The casts expect NoDauKy
        // back as a double, 500.0.
        Cls_KhachHang customer = new Cls_KhachHang("KM2", "Co Ba", 421, "Hue", "0911", 500, false) { MaKhachHang_find = "KM1" };
        Assert.Equal(1, customer.doUpdate());
        DataRow row = Cls_KhachHang.getDataTable_My("KM2").Rows[0];
        Assert.Equal(("Co Ba", "0911", 500.0), ((string)row["TenKhachHang"], (string)row["DienThoai"], (double)row["NoDauKy"]));

        Assert.Equal(1, Cls_KhachHang.doUpdate_KEY("KM2", "KM3"));
        Assert.True(new Cls_KhachHang { MaKhachHang = "KM3" }.Exits_Key());

        customer = new Cls_KhachHang { MaKhachHang_find = "KM3", Hidden = true };
        Assert.Equal(1, customer.doUpdateHidden());
        Assert.Equal(visible - 1, Cls_KhachHang.countRows(false));

        Assert.Equal(1, customer.doDelete());
        Assert.False(Cls_KhachHang.Exits_Key("KM3"));
    }

    [Fact]
    public void CustomersOfAType()
    {
        Customer("KT1", 431);
        Customer("KT2", 431);
        Customer("KT3", 432);
        // With KT2 hidden, type 431 lists KT1 then KT2 with no flag and only KT1 with false. The
        // count with true finds the one hidden customer.
        new Cls_KhachHang { MaKhachHang_find = "KT2", Hidden = true }.doUpdateHidden();

        Assert.Equal(new[] { "KT1", "KT2" }, Column(Cls_KhachHang.getDataTable_With_LoaiKhachHang(431), "MaKhachHang"));
        Assert.Equal(new[] { "KT1" }, Column(Cls_KhachHang.getDataTable_With_LoaiKhachHang(431, false), "MaKhachHang"));
        Assert.Equal(1, Cls_KhachHang.countByLoaiKhachHang(431, true));
        Assert.Equal(0, Cls_KhachHang.countByLoaiKhachHang(433, false));
    }

    [Fact]
    public void CustomerNameComboAndOpeningDebt()
    {
        Customer("KL1", 441, "Chi Tu");
        Customer("KL2", 441);
        new Cls_KhachHang { MaKhachHang_find = "KL2", Hidden = true }.doUpdateHidden();
        // The helper left the customer's own opening debt at 0, so the 700 that GetNoDauKy reads
        // for 2026 comes from this yearly row. 2025 has no row and gives 0.
        new Cls_KhachHang_DauKy("KL1", 2026, 700, false).doInsert();

        Assert.Equal("Chi Tu", Cls_KhachHang.GetTenKhachHang("KL1"));
        Assert.Equal("", Cls_KhachHang.GetTenKhachHang("none"));

        DataTable combo = Cls_KhachHang.Get_KhachHang_Combo();
        Assert.Equal("Chi Tu", combo.Select("MaKhachHang='KL1'")[0]["TenKhachHang"]);
        Assert.Empty(combo.Select("MaKhachHang='KL2'"));

        Assert.Equal(700, Cls_KhachHang.GetNoDauKy("KL1", 2026));
        Assert.Equal(0, Cls_KhachHang.GetNoDauKy("KL1", 2025));
        Assert.Throws<SqlException>(() => Unreachable(() => Cls_KhachHang.GetNoDauKy("KL1", 2026)));
    }

    [Fact]
    public void ManagingOpeningBalances()
    {
        Customer("BM1", 451);
        int visible = Cls_KhachHang_DauKy.countRows(false);
        Assert.Equal(1, new Cls_KhachHang_DauKy("BM1", 2025, 100, false).doInsert());
        // Taken right after the insert as the new row's id. Tests run one at a time, so no other
        // insert comes between.
        int id = Cls_KhachHang_DauKy.getMaxIdAuto();
        Assert.True(Cls_KhachHang_DauKy.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_KhachHang_DauKy.countRows(false));

        Cls_KhachHang_DauKy balance = new Cls_KhachHang_DauKy("BM1", 2026, 150, false) { ID_find = id };
        Assert.Equal(1, balance.doUpdate());
        // Assert.Equal compares against the boxed cell, so SoDuDauKy must come back as an int; the
        // opening-stock test, by contrast, reads its quantity as a double.
        Assert.Equal(150, Cls_KhachHang_DauKy.getDataTable_My(id).Rows[0]["SoDuDauKy"]);

        balance.Hidden = true;
        Assert.Equal(1, balance.doUpdateHidden());
        Assert.Equal(visible, Cls_KhachHang_DauKy.countRows(false));

        Assert.Equal(1, balance.doDelete());
        Assert.False(Cls_KhachHang_DauKy.Exits_Key(id));
    }

    [Fact]
    public void OpeningBalancesOfACustomerAndAYear()
    {
        Customer("BY1", 461, "Anh Nam");
        Customer("BY2", 461);
        // BY1 gets a visible 1998 row and a hidden 1999 row, and BY2 a 1999 row. The year-wide
        // checks below count every 1999 row, so they expect only these two.
        new Cls_KhachHang_DauKy("BY1", 1998, 10, false).doInsert();
        new Cls_KhachHang_DauKy("BY1", 1999, 20, true).doInsert();
        new Cls_KhachHang_DauKy("BY2", 1999, 30, false).doInsert();

        Assert.Equal(2, Cls_KhachHang_DauKy.getDataTable_With_MaKhachHang("BY1").Rows.Count);
        Assert.Equal(new[] { "1998" }, Column(Cls_KhachHang_DauKy.getDataTable_With_MaKhachHang("BY1", false), "Nam"));
        Assert.Equal(1, Cls_KhachHang_DauKy.countByMaKhachHang("BY1", true));
        Assert.Equal(1, Cls_KhachHang_DauKy.Count_MaKhachHang_And_Nam("BY2", 1999));

        // The 1999 view includes the hidden BY1 row with its customer name, its type description
        // and 20.
        DataRow row = Cls_KhachHang_DauKy.GetData_Has_TenKhachHang_And_MoTaKKH(1999).Select("MaKhachHang='BY1'")[0];
        Assert.Equal(("Anh Nam", "Type 461", 20), ((string)row["TenKhachHang"], (string)row["MoTaLoaiKhachHang"], (int)row["SoDuDauKy"]));
        Assert.Equal(2, Cls_KhachHang_DauKy.GetData_Has_TenKhachHang_And_MoTaKKH(1999).Rows.Count);

        // XoaSoDuDauKy_Nam(1999) is expected to remove every 1999 row, hidden or not, while the
        // 1998 row remains.
        Cls_KhachHang_DauKy.XoaSoDuDauKy_Nam(1999);
        Assert.Empty(Cls_KhachHang_DauKy.GetData_Has_TenKhachHang_And_MoTaKKH(1999).Rows.Cast<DataRow>());
        Assert.Equal(1, Cls_KhachHang_DauKy.Count_MaKhachHang_And_Nam("BY1", 1998));
        Assert.Throws<SqlException>(() => Unreachable(() => Cls_KhachHang_DauKy.Count_MaKhachHang_And_Nam("BY1", 1998)));
    }

    [Fact]
    public void ManagingPayments()
    {
        Customer("PA1", 471);
        int visible = Cls_KhachHang_TraNo.countRows(false);
        Assert.Equal(1, new Cls_KhachHang_TraNo(new DateTime(2026, 3, 1), "PA1", 200, "tien mat", false).doInsert());
        int id = Cls_KhachHang_TraNo.getMaxIdAuto();
        Assert.True(Cls_KhachHang_TraNo.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_KhachHang_TraNo.countRows(false));

        Cls_KhachHang_TraNo payment = new Cls_KhachHang_TraNo(new DateTime(2026, 3, 2), "PA1", 250, "chuyen khoan", false) { ID_find = id };
        Assert.Equal(1, payment.doUpdate());
        DataRow row = Cls_KhachHang_TraNo.getDataTable_My(id).Rows[0];
        // The tuple comparison needs NgayTra back as a DateTime at midnight, and SoTienTra as an
        // int.
        Assert.Equal((new DateTime(2026, 3, 2), 250), ((DateTime)row["NgayTra"], (int)row["SoTienTra"]));

        payment.Hidden = true;
        Assert.Equal(1, payment.doUpdateHidden());
        Assert.Equal(visible, Cls_KhachHang_TraNo.countRows(false));

        Assert.Equal(1, payment.doDelete());
        Assert.False(Cls_KhachHang_TraNo.Exits_Key(id));
    }

    [Fact]
    public void PaymentsOfACustomer()
    {
        Customer("PC1", 481);
        new Cls_KhachHang_TraNo(new DateTime(2025, 12, 30), "PC1", 100, "", false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2026, 1, 5), "PC1", 200, "", false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2026, 2, 5), "PC1", 300, "", true).doInsert();

        Assert.Equal(3, Cls_KhachHang_TraNo.getDataTable_With_MaKhachHang("PC1").Rows.Count);
        // With true only the hidden 300 comes back. countByMaKhachHang with true, however, counts
        // all three, and with false the two visible ones.
        Assert.Equal(new[] { "300" }, Column(Cls_KhachHang_TraNo.getDataTable_With_MaKhachHang("PC1", true), "SoTienTra"));
        Assert.Equal(3, Cls_KhachHang_TraNo.countByMaKhachHang("PC1", true));
        Assert.Equal(2, Cls_KhachHang_TraNo.countByMaKhachHang("PC1", false));
        // The 2026 lookup returns the 200 and the hidden 300 but not the 2025 payment; the values
        // are sorted because their order is not checked.
        Assert.Equal(new[] { "200", "300" }, Column(Cls_KhachHang_TraNo.GetKhachHang_By_MaKhachHang("PC1", 2026), "SoTienTra").OrderBy(s => s));
    }

    [Fact]
    public void YearlyTotalPaidCountsOnlyThatCustomerAndYear()
    {
        Customer("PT1", 491);
        Customer("PT2", 491);
        // PT1 pays 100 and 250 on the first and last days of 2026 and 1000 on the last day of
        // 2025; PT2 pays 5000 in 2026. The expected total is 100 + 250 = 350, so both ends of the
        // year count and the other year and customer are left out.
        new Cls_KhachHang_TraNo(new DateTime(2026, 1, 1), "PT1", 100, "", false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2026, 12, 31), "PT1", 250, "", false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2025, 12, 31), "PT1", 1000, "", false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2026, 6, 1), "PT2", 5000, "", false).doInsert();

        Assert.Equal(350, Cls_KhachHang_TraNo.GetTongTienDaTra("PT1", 2026));
        Assert.Equal(0, Cls_KhachHang_TraNo.GetTongTienDaTra("PT1", 2024));
    }

    [Fact]
    public void PaymentJournalIncludesBothEndDays()
    {
        Customer("PJ1", 495, "Ba Hai");
        // The payments fall at 23:00 on the day before the range, 08:00 on its first day, 18:00 on
        // its last day and 01:00 on the day after.
        new Cls_KhachHang_TraNo(new DateTime(2024, 5, 9, 23, 0, 0), "PJ1", 1, "", false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2024, 5, 10, 8, 0, 0), "PJ1", 2, "", false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2024, 5, 20, 18, 0, 0), "PJ1", 3, "", false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2024, 5, 21, 1, 0, 0), "PJ1", 4, "", false).doInsert();

        // The range starts at 12:00 and ends at midnight, yet amounts 2 and 3 are expected, so
        // whole calendar days at both ends count whatever the time of day. Sorting by SoTienTra
        // puts amount 2 first, and its row also carries the customer name.
        DataRow[] rows = Cls_KhachHang_TraNo.GetKhachHangTraNo_By_NgayTra(new DateTime(2024, 5, 10, 12, 0, 0), new DateTime(2024, 5, 20))
            .Select("MaKhachHang='PJ1'", "SoTienTra");
        Assert.Equal(new[] { 2, 3 }, rows.Select(r => (int)r["SoTienTra"]));
        Assert.Equal("Ba Hai", rows[0]["TenKhachHang"]);
    }

    [Fact]
    public void ManagingPrices()
    {
        CatalogTests.Product("GM1", 496, "GMU");
        int visible = Cls_DonGiaKhachHang.countRows(false);
        Cls_DonGiaKhachHang price = new Cls_DonGiaKhachHang { MaHangHoa = "GM1", DonGiaBanLe = 12000, DonGiaBanSi = 11000 };
        Assert.Equal(1, price.doInsert());
        int id = Cls_DonGiaKhachHang.getMaxIdAuto();
        Assert.True(Cls_DonGiaKhachHang.Exits_Key(id));
        Assert.Equal(visible + 1, Cls_DonGiaKhachHang.countRows(false));

        // The same object is reused: with its find id set to the new row, the update, hide and
        // delete all act on that row.
        price.ID_DonGiaKhachHang_find = id;
        price.DonGiaBanLe = 13000;
        Assert.Equal(1, price.doUpdate());
        Assert.Equal(13000, Cls_DonGiaKhachHang.getDataTable_My(id).Rows[0]["DonGiaBanLe"]);

        price.Hidden = true;
        Assert.Equal(1, price.doUpdateHidden());
        Assert.Equal(visible, Cls_DonGiaKhachHang.countRows(false));

        Assert.Equal(1, price.doDelete());
        Assert.False(Cls_DonGiaKhachHang.Exits_Key(id));
    }

    [Fact]
    public void PricesOfAProduct()
    {
        CatalogTests.Product("GP1", 497, "GPU");
        new Cls_DonGiaKhachHang { MaHangHoa = "GP1", DonGiaBanLe = 10, DonGiaBanSi = 9 }.doInsert();
        // One visible and one hidden price for GP1. The unfiltered list has both, false gives only
        // DonGiaBanLe 10, and the count with true finds the hidden one.
        new Cls_DonGiaKhachHang { MaHangHoa = "GP1", DonGiaBanLe = 20, DonGiaBanSi = 18, Hidden = true }.doInsert();

        Assert.Equal(2, Cls_DonGiaKhachHang.getDataTable_With_MaHangHoa("GP1").Rows.Count);
        Assert.Equal(new[] { "10" }, Column(Cls_DonGiaKhachHang.getDataTable_With_MaHangHoa("GP1", false), "DonGiaBanLe"));
        Assert.Equal(1, Cls_DonGiaKhachHang.countByMaHangHoa("GP1", true));

        // Sorting by DonGiaBanLe picks the price of 10; the view joins in the product name, the
        // category description and the unit name.
        DataRow row = Cls_DonGiaKhachHang.GetView_DonGiaKhachHang_Has_TenHangHoa_MoTaLoaiHang().Select("MaHangHoa='GP1'", "DonGiaBanLe")[0];
        Assert.Equal(("Product GP1", "Category 497", "Unit GPU"), ((string)row["TenHangHoa"], (string)row["MoTaLoaiHang"], (string)row["TenDVT"]));

        // Expected to remove every price of the product, the hidden one included.
        Cls_DonGiaKhachHang.Delete_MaHangHoa("GP1");
        Assert.Empty(Cls_DonGiaKhachHang.getDataTable_With_MaHangHoa("GP1").Rows.Cast<DataRow>());
    }

    [Fact]
    public void RenamesCarryOver()
    {
        Customer("RK1", 498);
        new Cls_KhachHang_DauKy("RK1", 2026, 5, false).doInsert();
        new Cls_KhachHang_TraNo(new DateTime(2026, 4, 4), "RK1", 7, "", false).doInsert();

        // Both keys are renamed by string. The customer row must then hold type 499 as an int, and
        // the balance and the payment of 7 must be found under RK2.
        Cls_LoaiKhachHang.doUpdate_KEY("498", "499");
        Cls_KhachHang.doUpdate_KEY("RK1", "RK2");

        Assert.Equal(499, Cls_KhachHang.getDataTable_My("RK2").Rows[0]["LoaiKhachHang"]);
        Assert.Equal(1, Cls_KhachHang_DauKy.Count_MaKhachHang_And_Nam("RK2", 2026));
        Assert.Equal(7, Cls_KhachHang_TraNo.GetTongTienDaTra("RK2", 2026));
    }
}
