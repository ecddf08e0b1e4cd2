/*
 * Exercises the user and setting classes against the database. Each test inserts rows under keys
 * of its own, then reads them back, renames, hides and deletes them, checking each step by row
 * counts and column values. Rows stay between tests, so counts are compared with a baseline read
 * first. A failing insert is expected to reach the caller as SqlException.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Library.Business;
using static Library.Tests.Tables;

namespace Library.Tests;

// Users and configuration settings.
public class AdminTests
{
    [Fact]
    public void ManagingUsers()
    {
        // Baseline of rows with Hidden false. After the insert the count should be one higher, and
        // it should return to this number once the user is hidden.
        int visible = Cls_User.countRows(false);
        Assert.Equal(1, new Cls_User("an", "mk1", 1, false).doInsert());
        Assert.True(Cls_User.Exits_Key("an"));
        Assert.Equal(visible + 1, Cls_User.countRows(false));

        // UserName_find picks the row to change and the constructor supplies the new values, so
        // the key stays "an" while the password and group become "mk2" and 2.
        Cls_User user = new Cls_User("an", "mk2", 2, false) { UserName_find = "an" };
        Assert.Equal(1, user.doUpdate());
        DataRow row = Cls_User.getDataTable_My("an").Rows[0];
        Assert.Equal(("mk2", 2), ((string)row["Password"], (int)row["NhomSuDung"]));

        // Only UserName_find and Hidden are set. The hide is expected to drop the visible count
        // back to the baseline, while getDataTable_Hidden(true) still lists "an".
        user = new Cls_User { UserName_find = "an", Hidden = true };
        Assert.Equal(1, user.doUpdateHidden());
        Assert.Equal(visible, Cls_User.countRows(false));
        Assert.Contains("an", Column(Cls_User.getDataTable_Hidden(true), "UserName"));

        Assert.Equal(1, user.doDelete());
        Assert.False(new Cls_User { UserName = "an" }.Exits_Key());
    }

    [Fact]
    public void RenamedUserIsFoundUnderTheNewNameOnly()
    {
        new Cls_User("binh", "mk", 1, false).doInsert();
        // Changing UserName while UserName_find is "binh" renames the row: afterwards "binh" finds
        // nothing, and "binh2" keeps the password "mk".
        new Cls_User("binh2", "mk", 1, false) { UserName_find = "binh" }.doUpdate();
        Assert.Empty(Cls_User.getDataTable_My("binh").Rows.Cast<DataRow>());
        Assert.Equal("mk", Cls_User.getDataTable_My("binh2").Rows[0]["Password"]);

        Assert.Equal(1, Cls_User.doUpdate_KEY("binh2", "binh3"));
        Assert.False(Cls_User.Exits_Key("binh2"));
        Assert.True(Cls_User.Exits_Key("binh3"));
    }

    [Fact]
    public void DuplicateUserNameFailsAndIsLogged()
    {
        new Cls_User("chi", "mk", 1, false).doInsert();
        // The second insert of "chi" is expected both to throw and to leave a log row under
        // NameClass 'tbUser' whose Description equals the exception message exactly.
        var err = Assert.Throws<SqlException>(() => new Cls_User("chi", "other", 2, false).doInsert());
        Assert.Contains(Column(Cls_SYS_LogErr.getDataTable_Where("NameClass='tbUser'", ""), "Description"), d => d == err.Message);
    }

    [Fact]
    public void UsersOfAGroup()
    {
        // Group 71 gets one visible and one hidden user. The unfiltered list expects both, in the
        // order "dung", "giang"; the false filter expects only "dung"; and countByNhomSuDung(71,
        // true) expects 1.
        new Cls_User("dung", "mk", 71, false).doInsert();
        new Cls_User("giang", "mk", 71, true).doInsert();
        new Cls_User("hoa", "mk", 72, false).doInsert();

        Assert.Equal(new[] { "dung", "giang" }, Column(Cls_User.getDataTable_With_NhomSuDung(71), "UserName"));
        Assert.Equal(new[] { "dung" }, Column(Cls_User.getDataTable_With_NhomSuDung(71, false), "UserName"));
        Assert.Equal(1, Cls_User.countByNhomSuDung(71, true));
        // getDataTable_Time takes the whole clause, including the WHERE keyword and the leading
        // space.
        Assert.Single(Cls_User.getDataTable_Time(" WHERE NhomSuDung=72").Rows.Cast<DataRow>());
    }

    [Fact]
    public void ManagingSettings()
    {
        int visible = Cls_CauHinh.countRows(false);
        Assert.Equal(1, new Cls_CauHinh(801, "TenCongTy", "Kho A", false).doInsert());
        Assert.True(new Cls_CauHinh { ID = 801 }.Exits_Key());
        Assert.Equal(visible + 1, Cls_CauHinh.countRows(false));

        // Here the key itself changes: ID_find 801 selects the row and 802 becomes its ID, so 801
        // no longer exists and 802 carries "Kho B".
        Cls_CauHinh setting = new Cls_CauHinh(802, "TenCongTy", "Kho B", false) { ID_find = 801 };
        Assert.Equal(1, setting.doUpdate());
        Assert.False(Cls_CauHinh.Exits_Key(801));
        Assert.Equal("Kho B", Cls_CauHinh.getDataTable_My(802).Rows[0]["GiaTri"]);

        setting = new Cls_CauHinh { ID_find = 802, Hidden = true };
        Assert.Equal(1, setting.doUpdateHidden());
        Assert.Equal(visible, Cls_CauHinh.countRows(false));
        Assert.Contains("802", Column(Cls_CauHinh.getDataTable_Hidden(true), "ID"));

        Assert.Equal(1, setting.doDelete());
        Assert.False(Cls_CauHinh.Exits_Key(802));
    }

    [Fact]
    public void ReadingSettings()
    {
        new Cls_CauHinh(811, "DiaChi", "Hue", false).doInsert();
        new Cls_CauHinh(812, "DienThoai", "0900", false).doInsert();

        Assert.Contains("811", Column(Cls_CauHinh.getDataTable_My(), "ID"));
        Assert.Contains("812", Column(Cls_CauHinh.getDataTable_My_Key(), "ID"));
        Assert.Contains("812", Column(Cls_CauHinh.getDataTable_Hidden(false), "ID"));
        Assert.Equal(new[] { "Hue" }, Column(Cls_CauHinh.getDataTable_Where("ThamSo='DiaChi'", ""), "GiaTri"));
    }
}
