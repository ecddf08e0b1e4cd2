-- The QuanLyKho database for MariaDB (stand-in for the application's SQL Server database):
-- tables, views and stored procedures, named as the C# in src/ calls them.
-- Loaded by stubs/start-db.sh into a new, empty database.
-- Counts are selected through an INT variable: COUNT(*) is BIGINT here but INT on SQL Server, and the C# casts it with (int).

SET NAMES utf8mb4;
DELIMITER //

-- Runs the statement it is given and returns its rows.
CREATE PROCEDURE st_processSQL(IN sSQL TEXT)
BEGIN
  SET @st_processSQL = sSQL;
  PREPARE st_processSQL_stmt FROM @st_processSQL;
  EXECUTE st_processSQL_stmt;
  DEALLOCATE PREPARE st_processSQL_stmt;
END //

-- ============== tbSYS_LogErr (Cls_SYS_LogErr, MyLog.Log_DB) ==============

CREATE TABLE tbSYS_LogErr (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Time_Sort DATETIME NULL,
  NameClass VARCHAR(50),
  Description VARCHAR(200),
  Hidden BOOLEAN NOT NULL DEFAULT 0
) ENGINE=InnoDB //

CREATE PROCEDURE st_SYS_LogErr_Insert(IN Time_Sort DATETIME, IN NameClass VARCHAR(50), IN Description VARCHAR(200), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbSYS_LogErr (Time_Sort, NameClass, Description, Hidden) VALUES (Time_Sort, NameClass, Description, Hidden);
END //

CREATE PROCEDURE st_SYS_LogErr_Update(IN Id_find INT, IN Time_Sort DATETIME, IN NameClass VARCHAR(50), IN Description VARCHAR(200))
BEGIN
  UPDATE tbSYS_LogErr l SET l.Time_Sort = Time_Sort, l.NameClass = NameClass, l.Description = Description WHERE l.Id = Id_find;
END //

CREATE PROCEDURE st_SYS_LogErr_Update_Hidden(IN Id INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbSYS_LogErr l SET l.Hidden = Hidden WHERE l.Id = Id;
END //

CREATE PROCEDURE st_SYS_LogErr_Delete(IN Id INT)
BEGIN
  DELETE l FROM tbSYS_LogErr l WHERE l.Id = Id;
END //

CREATE PROCEDURE st_SYS_LogErr_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbSYS_LogErr l WHERE l.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_SYS_LogErr_Count_Key(IN Id INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbSYS_LogErr l WHERE l.Id = Id;
  SELECT n;
END //

CREATE PROCEDURE st_SYS_LogErr_SelectAll()
BEGIN
  SELECT * FROM tbSYS_LogErr l ORDER BY l.Time_Sort DESC, l.Id DESC;
END //

CREATE PROCEDURE st_SYS_LogErr_SelectAll_Key()
BEGIN
  SELECT l.Id FROM tbSYS_LogErr l ORDER BY l.Id;
END //

CREATE PROCEDURE st_SYS_LogErr_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbSYS_LogErr l WHERE l.Hidden = Hidden ORDER BY l.Time_Sort DESC, l.Id DESC;
END //

CREATE PROCEDURE st_SYS_LogErr_SelectByID(IN Id INT)
BEGIN
  SELECT * FROM tbSYS_LogErr l WHERE l.Id = Id;
END //

-- ============== tbDVT (Cls_DVT) ==============

CREATE TABLE tbDVT (
  MaDVT VARCHAR(10) PRIMARY KEY,
  TenDVT VARCHAR(50),
  Hidden BOOLEAN NOT NULL DEFAULT 0
) ENGINE=InnoDB //

CREATE PROCEDURE st_DVT_Insert(IN MaDVT VARCHAR(10), IN TenDVT VARCHAR(50), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbDVT (MaDVT, TenDVT, Hidden) VALUES (MaDVT, TenDVT, Hidden);
END //

CREATE PROCEDURE st_DVT_Update(IN MaDVT_find VARCHAR(10), IN MaDVT VARCHAR(10), IN TenDVT VARCHAR(50))
BEGIN
  UPDATE tbDVT d SET d.MaDVT = MaDVT, d.TenDVT = TenDVT WHERE d.MaDVT = MaDVT_find;
END //

CREATE PROCEDURE st_DVT_Update_Hidden(IN MaDVT VARCHAR(10), IN Hidden BOOLEAN)
BEGIN
  UPDATE tbDVT d SET d.Hidden = Hidden WHERE d.MaDVT = MaDVT;
END //

CREATE PROCEDURE st_DVT_Delete(IN MaDVT VARCHAR(10))
BEGIN
  DELETE d FROM tbDVT d WHERE d.MaDVT = MaDVT;
END //

CREATE PROCEDURE st_DVT_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbDVT d WHERE d.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_DVT_Count_Key(IN MaDVT VARCHAR(10))
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbDVT d WHERE d.MaDVT = MaDVT;
  SELECT n;
END //

CREATE PROCEDURE st_DVT_SelectAll()
BEGIN
  SELECT * FROM tbDVT d ORDER BY d.MaDVT;
END //

CREATE PROCEDURE st_DVT_SelectAll_Key()
BEGIN
  SELECT d.MaDVT FROM tbDVT d ORDER BY d.MaDVT;
END //

CREATE PROCEDURE st_DVT_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbDVT d WHERE d.Hidden = Hidden ORDER BY d.MaDVT;
END //

CREATE PROCEDURE st_DVT_SelectByID(IN MaDVT VARCHAR(10))
BEGIN
  SELECT * FROM tbDVT d WHERE d.MaDVT = MaDVT;
END //

-- ============== tbDVTHoanDoi (Cls_DVTHoanDoi) ==============

CREATE TABLE tbDVTHoanDoi (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MaDVT_GOC VARCHAR(10),
  MaDVT_HOANDOI VARCHAR(10),
  HeSo INT,
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (MaDVT_GOC) REFERENCES tbDVT (MaDVT) ON UPDATE CASCADE,
  FOREIGN KEY (MaDVT_HOANDOI) REFERENCES tbDVT (MaDVT) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_DVTHoanDoi_Insert(IN MaDVT_GOC VARCHAR(10), IN MaDVT_HOANDOI VARCHAR(10), IN HeSo INT, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbDVTHoanDoi (MaDVT_GOC, MaDVT_HOANDOI, HeSo, Hidden) VALUES (MaDVT_GOC, MaDVT_HOANDOI, HeSo, Hidden);
END //

CREATE PROCEDURE st_DVTHoanDoi_Update(IN Id_find INT, IN MaDVT_GOC VARCHAR(10), IN MaDVT_HOANDOI VARCHAR(10), IN HeSo INT)
BEGIN
  UPDATE tbDVTHoanDoi h SET h.MaDVT_GOC = MaDVT_GOC, h.MaDVT_HOANDOI = MaDVT_HOANDOI, h.HeSo = HeSo WHERE h.Id = Id_find;
END //

CREATE PROCEDURE st_DVTHoanDoi_Update_Hidden(IN Id INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbDVTHoanDoi h SET h.Hidden = Hidden WHERE h.Id = Id;
END //

CREATE PROCEDURE st_DVTHoanDoi_Delete(IN Id INT)
BEGIN
  DELETE h FROM tbDVTHoanDoi h WHERE h.Id = Id;
END //

CREATE PROCEDURE st_DVTHoanDoi_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbDVTHoanDoi h WHERE h.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_DVTHoanDoi_Count_Key(IN Id INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbDVTHoanDoi h WHERE h.Id = Id;
  SELECT n;
END //

CREATE PROCEDURE st_DVTHoanDoi_SelectAll()
BEGIN
  SELECT * FROM tbDVTHoanDoi h ORDER BY h.Id;
END //

CREATE PROCEDURE st_DVTHoanDoi_SelectAll_Key()
BEGIN
  SELECT h.Id FROM tbDVTHoanDoi h ORDER BY h.Id;
END //

CREATE PROCEDURE st_DVTHoanDoi_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbDVTHoanDoi h WHERE h.Hidden = Hidden ORDER BY h.Id;
END //

CREATE PROCEDURE st_DVTHoanDoi_SelectByID(IN Id INT)
BEGIN
  SELECT * FROM tbDVTHoanDoi h WHERE h.Id = Id;
END //

-- ============== tbLoaiHang (Cls_LoaiHang) ==============

CREATE TABLE tbLoaiHang (
  STT INT,
  LoaiHang INT PRIMARY KEY,
  MoTaLoaiHang VARCHAR(100),
  Hidden BOOLEAN NOT NULL DEFAULT 0
) ENGINE=InnoDB //

CREATE PROCEDURE st_LoaiHang_Insert(IN STT INT, IN LoaiHang INT, IN MoTaLoaiHang VARCHAR(100), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbLoaiHang (STT, LoaiHang, MoTaLoaiHang, Hidden) VALUES (STT, LoaiHang, MoTaLoaiHang, Hidden);
END //

CREATE PROCEDURE st_LoaiHang_Update(IN STT INT, IN LoaiHang_find INT, IN LoaiHang INT, IN MoTaLoaiHang VARCHAR(100))
BEGIN
  UPDATE tbLoaiHang l SET l.STT = STT, l.LoaiHang = LoaiHang, l.MoTaLoaiHang = MoTaLoaiHang WHERE l.LoaiHang = LoaiHang_find;
END //

CREATE PROCEDURE st_LoaiHang_Update_Hidden(IN LoaiHang INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbLoaiHang l SET l.Hidden = Hidden WHERE l.LoaiHang = LoaiHang;
END //

CREATE PROCEDURE st_LoaiHang_Update_List(IN STT INT, IN LoaiHang_find INT)
BEGIN
  UPDATE tbLoaiHang l SET l.STT = STT WHERE l.LoaiHang = LoaiHang_find;
END //

CREATE PROCEDURE st_LoaiHang_Delete(IN LoaiHang INT)
BEGIN
  DELETE l FROM tbLoaiHang l WHERE l.LoaiHang = LoaiHang;
END //

CREATE PROCEDURE st_LoaiHang_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbLoaiHang l WHERE l.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_LoaiHang_Count_Key(IN LoaiHang INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbLoaiHang l WHERE l.LoaiHang = LoaiHang;
  SELECT n;
END //

CREATE PROCEDURE st_LoaiHang_SelectAll()
BEGIN
  SELECT * FROM tbLoaiHang l ORDER BY l.STT;
END //

CREATE PROCEDURE st_LoaiHang_SelectAll_Key()
BEGIN
  SELECT l.LoaiHang FROM tbLoaiHang l ORDER BY l.STT;
END //

CREATE PROCEDURE st_LoaiHang_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbLoaiHang l WHERE l.Hidden = Hidden ORDER BY l.STT;
END //

CREATE PROCEDURE st_LoaiHang_SelectByID(IN LoaiHang INT)
BEGIN
  SELECT * FROM tbLoaiHang l WHERE l.LoaiHang = LoaiHang;
END //

-- One row: the category at that position, NULL when there is none.
CREATE PROCEDURE st_LoaiHang_getIDbySTT(IN STT INT)
BEGIN
  SELECT (SELECT l.LoaiHang FROM tbLoaiHang l WHERE l.STT = STT ORDER BY l.LoaiHang LIMIT 1) AS LoaiHang;
END //

-- ============== tbHangHoa (Cls_HangHoa) ==============

CREATE TABLE tbHangHoa (
  ViTriRec INT,
  MaHangHoa VARCHAR(20) PRIMARY KEY,
  TenHangHoa VARCHAR(50),
  MaDVT VARCHAR(10),
  LoaiHang INT,
  QuyDoiRaKg DOUBLE,
  MoTaHangHoa VARCHAR(100),
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (MaDVT) REFERENCES tbDVT (MaDVT) ON UPDATE CASCADE,
  FOREIGN KEY (LoaiHang) REFERENCES tbLoaiHang (LoaiHang) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_HangHoa_Insert(IN ViTriRec INT, IN MaHangHoa VARCHAR(20), IN TenHangHoa VARCHAR(50), IN MaDVT VARCHAR(10), IN LoaiHang INT, IN QuyDoiRaKg DOUBLE, IN MoTaHangHoa VARCHAR(100), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbHangHoa (ViTriRec, MaHangHoa, TenHangHoa, MaDVT, LoaiHang, QuyDoiRaKg, MoTaHangHoa, Hidden)
  VALUES (ViTriRec, MaHangHoa, TenHangHoa, MaDVT, LoaiHang, QuyDoiRaKg, MoTaHangHoa, Hidden);
END //

CREATE PROCEDURE st_HangHoa_Update(IN MaHangHoa_find VARCHAR(20), IN MaHangHoa VARCHAR(20), IN TenHangHoa VARCHAR(50), IN MaDVT VARCHAR(10), IN LoaiHang INT, IN QuyDoiRaKg DOUBLE, IN MoTaHangHoa VARCHAR(100))
BEGIN
  UPDATE tbHangHoa h SET h.MaHangHoa = MaHangHoa, h.TenHangHoa = TenHangHoa, h.MaDVT = MaDVT, h.LoaiHang = LoaiHang,
    h.QuyDoiRaKg = QuyDoiRaKg, h.MoTaHangHoa = MoTaHangHoa
  WHERE h.MaHangHoa = MaHangHoa_find;
END //

CREATE PROCEDURE st_HangHoa_Update_Hidden(IN MaHangHoa VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  UPDATE tbHangHoa h SET h.Hidden = Hidden WHERE h.MaHangHoa = MaHangHoa;
END //

CREATE PROCEDURE st_HangHoa_Update_List(IN ViTriRec INT, IN MaHangHoa_find VARCHAR(20))
BEGIN
  UPDATE tbHangHoa h SET h.ViTriRec = ViTriRec WHERE h.MaHangHoa = MaHangHoa_find;
END //

CREATE PROCEDURE st_HangHoa_Delete(IN MaHangHoa VARCHAR(20))
BEGIN
  DELETE h FROM tbHangHoa h WHERE h.MaHangHoa = MaHangHoa;
END //

CREATE PROCEDURE st_HangHoa_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbHangHoa h WHERE h.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_HangHoa_Count_Key(IN MaHangHoa VARCHAR(20))
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbHangHoa h WHERE h.MaHangHoa = MaHangHoa;
  SELECT n;
END //

CREATE PROCEDURE st_HangHoa_CountByLoaiHang(IN LoaiHang INT, IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbHangHoa h WHERE h.LoaiHang = LoaiHang AND h.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_HangHoa_CountByMaDVT(IN MaDVT VARCHAR(10), IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbHangHoa h WHERE h.MaDVT = MaDVT AND h.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_HangHoa_SelectAll()
BEGIN
  SELECT * FROM tbHangHoa h ORDER BY h.LoaiHang, h.ViTriRec;
END //

CREATE PROCEDURE st_HangHoa_SelectAll_Key()
BEGIN
  SELECT h.MaHangHoa FROM tbHangHoa h ORDER BY h.LoaiHang, h.ViTriRec;
END //

CREATE PROCEDURE st_HangHoa_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbHangHoa h WHERE h.Hidden = Hidden ORDER BY h.LoaiHang, h.ViTriRec;
END //

CREATE PROCEDURE st_HangHoa_SelectByID(IN MaHangHoa VARCHAR(20))
BEGIN
  SELECT * FROM tbHangHoa h WHERE h.MaHangHoa = MaHangHoa;
END //

CREATE PROCEDURE st_HangHoa_SelectByLoaiHang(IN LoaiHang INT, IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbHangHoa h WHERE h.LoaiHang = LoaiHang AND h.Hidden = Hidden ORDER BY h.ViTriRec;
END //

CREATE PROCEDURE st_HangHoa_SelectByLoaiHang_All(IN LoaiHang INT)
BEGIN
  SELECT * FROM tbHangHoa h WHERE h.LoaiHang = LoaiHang ORDER BY h.ViTriRec;
END //

CREATE PROCEDURE st_HangHoa_SelectByMaDVT(IN MaDVT VARCHAR(10), IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbHangHoa h WHERE h.MaDVT = MaDVT AND h.Hidden = Hidden ORDER BY h.LoaiHang, h.ViTriRec;
END //

CREATE PROCEDURE st_HangHoa_SelectByMaDVT_All(IN MaDVT VARCHAR(10))
BEGIN
  SELECT * FROM tbHangHoa h WHERE h.MaDVT = MaDVT ORDER BY h.LoaiHang, h.ViTriRec;
END //

-- One row: the product at that position, NULL when there is none.
CREATE PROCEDURE st_HangHoa_getIDbySTT(IN STT INT)
BEGIN
  SELECT (SELECT h.MaHangHoa FROM tbHangHoa h WHERE h.ViTriRec = STT ORDER BY h.LoaiHang, h.MaHangHoa LIMIT 1) AS MaHangHoa;
END //

-- Products with their category's description.
CREATE VIEW v_HangHoa_TenLoaiHang AS
  SELECT h.*, l.MoTaLoaiHang
  FROM tbHangHoa h LEFT JOIN tbLoaiHang l ON l.LoaiHang = h.LoaiHang //

-- Visible products for a combo box.
CREATE VIEW v_HangHoa_Combo AS
  SELECT h.MaHangHoa, h.TenHangHoa, d.TenDVT
  FROM tbHangHoa h LEFT JOIN tbDVT d ON d.MaDVT = h.MaDVT
  WHERE h.Hidden = 0 //

-- ============== tbHangHoa_DauKy (Cls_HangHoa_DauKy) ==============

CREATE TABLE tbHangHoa_DauKy (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  MaHangHoa VARCHAR(20),
  Nam INT,
  TonDauKy DOUBLE,
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (MaHangHoa) REFERENCES tbHangHoa (MaHangHoa) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_HangHoa_DauKy_Insert(IN MaHangHoa VARCHAR(20), IN Nam INT, IN TonDauKy DOUBLE, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbHangHoa_DauKy (MaHangHoa, Nam, TonDauKy, Hidden) VALUES (MaHangHoa, Nam, TonDauKy, Hidden);
END //

CREATE PROCEDURE st_HangHoa_DauKy_Update(IN ID_find INT, IN MaHangHoa VARCHAR(20), IN Nam INT, IN TonDauKy DOUBLE)
BEGIN
  UPDATE tbHangHoa_DauKy k SET k.MaHangHoa = MaHangHoa, k.Nam = Nam, k.TonDauKy = TonDauKy WHERE k.ID = ID_find;
END //

CREATE PROCEDURE st_HangHoa_DauKy_Update_Hidden(IN ID INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbHangHoa_DauKy k SET k.Hidden = Hidden WHERE k.ID = ID;
END //

CREATE PROCEDURE st_HangHoa_DauKy_Delete(IN ID INT)
BEGIN
  DELETE k FROM tbHangHoa_DauKy k WHERE k.ID = ID;
END //

CREATE PROCEDURE st_HangHoa_DauKy_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbHangHoa_DauKy k WHERE k.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_HangHoa_DauKy_Count_Key(IN ID INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbHangHoa_DauKy k WHERE k.ID = ID;
  SELECT n;
END //

CREATE PROCEDURE st_HangHoa_DauKy_CountByMaHangHoa(IN MaHangHoa VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbHangHoa_DauKy k WHERE k.MaHangHoa = MaHangHoa AND k.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_HangHoa_DauKy_SelectAll()
BEGIN
  SELECT * FROM tbHangHoa_DauKy k ORDER BY k.Nam, k.MaHangHoa;
END //

CREATE PROCEDURE st_HangHoa_DauKy_SelectAll_Key()
BEGIN
  SELECT k.ID FROM tbHangHoa_DauKy k ORDER BY k.ID;
END //

CREATE PROCEDURE st_HangHoa_DauKy_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbHangHoa_DauKy k WHERE k.Hidden = Hidden ORDER BY k.Nam, k.MaHangHoa;
END //

CREATE PROCEDURE st_HangHoa_DauKy_SelectByID(IN ID INT)
BEGIN
  SELECT * FROM tbHangHoa_DauKy k WHERE k.ID = ID;
END //

CREATE PROCEDURE st_HangHoa_DauKy_SelectByMaHangHoa(IN MaHangHoa VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbHangHoa_DauKy k WHERE k.MaHangHoa = MaHangHoa AND k.Hidden = Hidden ORDER BY k.Nam;
END //

CREATE PROCEDURE st_HangHoa_DauKy_SelectByMaHangHoa_All(IN MaHangHoa VARCHAR(20))
BEGIN
  SELECT * FROM tbHangHoa_DauKy k WHERE k.MaHangHoa = MaHangHoa ORDER BY k.Nam;
END //

-- Opening stock with the product's and its unit's names (filtered on Nam by the caller).
CREATE VIEW v_HangHoa_DauKy_Has_TenHangHoa_And_TenDVT AS
  SELECT k.*, h.TenHangHoa, d.TenDVT
  FROM tbHangHoa_DauKy k
  JOIN tbHangHoa h ON h.MaHangHoa = k.MaHangHoa
  LEFT JOIN tbDVT d ON d.MaDVT = h.MaDVT //

-- ============== tbLoaiKhachHang (Cls_LoaiKhachHang) ==============

CREATE TABLE tbLoaiKhachHang (
  STT INT,
  LoaiKhachHang INT PRIMARY KEY,
  MoTaLoaiKhachHang VARCHAR(100),
  Hidden BOOLEAN NOT NULL DEFAULT 0
) ENGINE=InnoDB //

CREATE PROCEDURE st_LoaiKhachHang_Insert(IN STT INT, IN LoaiKhachHang INT, IN MoTaLoaiKhachHang VARCHAR(100), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbLoaiKhachHang (STT, LoaiKhachHang, MoTaLoaiKhachHang, Hidden) VALUES (STT, LoaiKhachHang, MoTaLoaiKhachHang, Hidden);
END //

CREATE PROCEDURE st_LoaiKhachHang_Update(IN STT INT, IN LoaiKhachHang_find INT, IN LoaiKhachHang INT, IN MoTaLoaiKhachHang VARCHAR(100))
BEGIN
  UPDATE tbLoaiKhachHang l SET l.STT = STT, l.LoaiKhachHang = LoaiKhachHang, l.MoTaLoaiKhachHang = MoTaLoaiKhachHang
  WHERE l.LoaiKhachHang = LoaiKhachHang_find;
END //

CREATE PROCEDURE st_LoaiKhachHang_Update_Hidden(IN LoaiKhachHang INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbLoaiKhachHang l SET l.Hidden = Hidden WHERE l.LoaiKhachHang = LoaiKhachHang;
END //

CREATE PROCEDURE st_LoaiKhachHang_Update_List(IN STT INT, IN LoaiKhachHang_find INT)
BEGIN
  UPDATE tbLoaiKhachHang l SET l.STT = STT WHERE l.LoaiKhachHang = LoaiKhachHang_find;
END //

CREATE PROCEDURE st_LoaiKhachHang_Delete(IN LoaiKhachHang INT)
BEGIN
  DELETE l FROM tbLoaiKhachHang l WHERE l.LoaiKhachHang = LoaiKhachHang;
END //

CREATE PROCEDURE st_LoaiKhachHang_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbLoaiKhachHang l WHERE l.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_LoaiKhachHang_Count_Key(IN LoaiKhachHang INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbLoaiKhachHang l WHERE l.LoaiKhachHang = LoaiKhachHang;
  SELECT n;
END //

CREATE PROCEDURE st_LoaiKhachHang_SelectAll()
BEGIN
  SELECT * FROM tbLoaiKhachHang l ORDER BY l.STT;
END //

CREATE PROCEDURE st_LoaiKhachHang_SelectAll_Key()
BEGIN
  SELECT l.LoaiKhachHang FROM tbLoaiKhachHang l ORDER BY l.STT;
END //

CREATE PROCEDURE st_LoaiKhachHang_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbLoaiKhachHang l WHERE l.Hidden = Hidden ORDER BY l.STT;
END //

CREATE PROCEDURE st_LoaiKhachHang_SelectByID(IN LoaiKhachHang INT)
BEGIN
  SELECT * FROM tbLoaiKhachHang l WHERE l.LoaiKhachHang = LoaiKhachHang;
END //

-- One row: the customer type at that position, NULL when there is none.
CREATE PROCEDURE st_LoaiKhachHang_getIDbySTT(IN STT INT)
BEGIN
  SELECT (SELECT l.LoaiKhachHang FROM tbLoaiKhachHang l WHERE l.STT = STT ORDER BY l.LoaiKhachHang LIMIT 1) AS LoaiKhachHang;
END //

-- ============== tbKhachHang (Cls_KhachHang) ==============

CREATE TABLE tbKhachHang (
  MaKhachHang VARCHAR(20) PRIMARY KEY,
  TenKhachHang VARCHAR(120) NOT NULL,
  LoaiKhachHang INT,
  DiaChi VARCHAR(150) NULL,
  DienThoai VARCHAR(50) NULL,
  NoDauKy DOUBLE,
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (LoaiKhachHang) REFERENCES tbLoaiKhachHang (LoaiKhachHang) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_KhachHang_Insert(IN MaKhachHang VARCHAR(20), IN TenKhachHang VARCHAR(120), IN LoaiKhachHang INT, IN DiaChi VARCHAR(150), IN DienThoai VARCHAR(50), IN NoDauKy DOUBLE, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbKhachHang (MaKhachHang, TenKhachHang, LoaiKhachHang, DiaChi, DienThoai, NoDauKy, Hidden)
  VALUES (MaKhachHang, TenKhachHang, LoaiKhachHang, DiaChi, DienThoai, NoDauKy, Hidden);
END //

CREATE PROCEDURE st_KhachHang_Update(IN MaKhachHang_find VARCHAR(20), IN MaKhachHang VARCHAR(20), IN TenKhachHang VARCHAR(120), IN LoaiKhachHang INT, IN DiaChi VARCHAR(150), IN DienThoai VARCHAR(50), IN NoDauKy DOUBLE)
BEGIN
  UPDATE tbKhachHang k SET k.MaKhachHang = MaKhachHang, k.TenKhachHang = TenKhachHang, k.LoaiKhachHang = LoaiKhachHang,
    k.DiaChi = DiaChi, k.DienThoai = DienThoai, k.NoDauKy = NoDauKy
  WHERE k.MaKhachHang = MaKhachHang_find;
END //

CREATE PROCEDURE st_KhachHang_Update_Hidden(IN MaKhachHang VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  UPDATE tbKhachHang k SET k.Hidden = Hidden WHERE k.MaKhachHang = MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_Delete(IN MaKhachHang VARCHAR(20))
BEGIN
  DELETE k FROM tbKhachHang k WHERE k.MaKhachHang = MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang k WHERE k.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_KhachHang_Count_Key(IN MaKhachHang VARCHAR(20))
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang k WHERE k.MaKhachHang = MaKhachHang;
  SELECT n;
END //

CREATE PROCEDURE st_KhachHang_CountByLoaiKhachHang(IN LoaiKhachHang INT, IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang k WHERE k.LoaiKhachHang = LoaiKhachHang AND k.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_KhachHang_SelectAll()
BEGIN
  SELECT * FROM tbKhachHang k ORDER BY k.MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_SelectAll_Key()
BEGIN
  SELECT k.MaKhachHang FROM tbKhachHang k ORDER BY k.MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbKhachHang k WHERE k.Hidden = Hidden ORDER BY k.MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_SelectByID(IN MaKhachHang VARCHAR(20))
BEGIN
  SELECT * FROM tbKhachHang k WHERE k.MaKhachHang = MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_SelectByLoaiKhachHang(IN LoaiKhachHang INT, IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbKhachHang k WHERE k.LoaiKhachHang = LoaiKhachHang AND k.Hidden = Hidden ORDER BY k.MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_SelectByLoaiKhachHang_All(IN LoaiKhachHang INT)
BEGIN
  SELECT * FROM tbKhachHang k WHERE k.LoaiKhachHang = LoaiKhachHang ORDER BY k.MaKhachHang;
END //

-- Visible customers for a combo box.
CREATE VIEW v_KhachHang_Combo AS
  SELECT k.MaKhachHang, k.TenKhachHang FROM tbKhachHang k WHERE k.Hidden = 0 //

-- ============== tbKhachHang_DauKy (Cls_KhachHang_DauKy) ==============

CREATE TABLE tbKhachHang_DauKy (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  MaKhachHang VARCHAR(20),
  Nam INT,
  SoDuDauKy INT,
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (MaKhachHang) REFERENCES tbKhachHang (MaKhachHang) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_KhachHang_DauKy_Insert(IN MaKhachHang VARCHAR(20), IN Nam INT, IN SoDuDauKy INT, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbKhachHang_DauKy (MaKhachHang, Nam, SoDuDauKy, Hidden) VALUES (MaKhachHang, Nam, SoDuDauKy, Hidden);
END //

CREATE PROCEDURE st_KhachHang_DauKy_Update(IN ID_find INT, IN MaKhachHang VARCHAR(20), IN Nam INT, IN SoDuDauKy INT)
BEGIN
  UPDATE tbKhachHang_DauKy k SET k.MaKhachHang = MaKhachHang, k.Nam = Nam, k.SoDuDauKy = SoDuDauKy WHERE k.ID = ID_find;
END //

CREATE PROCEDURE st_KhachHang_DauKy_Update_Hidden(IN ID INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbKhachHang_DauKy k SET k.Hidden = Hidden WHERE k.ID = ID;
END //

CREATE PROCEDURE st_KhachHang_DauKy_Delete(IN ID INT)
BEGIN
  DELETE k FROM tbKhachHang_DauKy k WHERE k.ID = ID;
END //

CREATE PROCEDURE st_KhachHang_DauKy_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang_DauKy k WHERE k.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_KhachHang_DauKy_Count_Key(IN ID INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang_DauKy k WHERE k.ID = ID;
  SELECT n;
END //

CREATE PROCEDURE st_KhachHang_DauKy_CountByMaKhachHang(IN MaKhachHang VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang_DauKy k WHERE k.MaKhachHang = MaKhachHang AND k.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_KhachHang_DauKy_SelectAll()
BEGIN
  SELECT * FROM tbKhachHang_DauKy k ORDER BY k.Nam, k.MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_DauKy_SelectAll_Key()
BEGIN
  SELECT k.ID FROM tbKhachHang_DauKy k ORDER BY k.ID;
END //

CREATE PROCEDURE st_KhachHang_DauKy_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbKhachHang_DauKy k WHERE k.Hidden = Hidden ORDER BY k.Nam, k.MaKhachHang;
END //

CREATE PROCEDURE st_KhachHang_DauKy_SelectByID(IN ID INT)
BEGIN
  SELECT * FROM tbKhachHang_DauKy k WHERE k.ID = ID;
END //

CREATE PROCEDURE st_KhachHang_DauKy_SelectByMaKhachHang(IN MaKhachHang VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbKhachHang_DauKy k WHERE k.MaKhachHang = MaKhachHang AND k.Hidden = Hidden ORDER BY k.Nam;
END //

CREATE PROCEDURE st_KhachHang_DauKy_SelectByMaKhachHang_All(IN MaKhachHang VARCHAR(20))
BEGIN
  SELECT * FROM tbKhachHang_DauKy k WHERE k.MaKhachHang = MaKhachHang ORDER BY k.Nam;
END //

-- Opening balances with the customer's name and type (filtered on Nam by the caller).
CREATE VIEW v_KhachHang_DauKy_SoDuDauKy AS
  SELECT d.*, k.TenKhachHang, k.LoaiKhachHang, l.MoTaLoaiKhachHang
  FROM tbKhachHang_DauKy d
  JOIN tbKhachHang k ON k.MaKhachHang = d.MaKhachHang
  LEFT JOIN tbLoaiKhachHang l ON l.LoaiKhachHang = k.LoaiKhachHang //

-- ============== tbKhachHang_TraNo (Cls_KhachHang_TraNo) ==============

CREATE TABLE tbKhachHang_TraNo (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  NgayTra DATETIME NULL,
  MaKhachHang VARCHAR(20),
  SoTienTra INT,
  GhiChu VARCHAR(100),
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (MaKhachHang) REFERENCES tbKhachHang (MaKhachHang) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_KhachHang_TraNo_Insert(IN NgayTra DATETIME, IN MaKhachHang VARCHAR(20), IN SoTienTra INT, IN GhiChu VARCHAR(100), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbKhachHang_TraNo (NgayTra, MaKhachHang, SoTienTra, GhiChu, Hidden) VALUES (NgayTra, MaKhachHang, SoTienTra, GhiChu, Hidden);
END //

CREATE PROCEDURE st_KhachHang_TraNo_Update(IN ID_find INT, IN NgayTra DATETIME, IN MaKhachHang VARCHAR(20), IN SoTienTra INT, IN GhiChu VARCHAR(100))
BEGIN
  UPDATE tbKhachHang_TraNo t SET t.NgayTra = NgayTra, t.MaKhachHang = MaKhachHang, t.SoTienTra = SoTienTra, t.GhiChu = GhiChu
  WHERE t.ID = ID_find;
END //

CREATE PROCEDURE st_KhachHang_TraNo_Update_Hidden(IN ID INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbKhachHang_TraNo t SET t.Hidden = Hidden WHERE t.ID = ID;
END //

CREATE PROCEDURE st_KhachHang_TraNo_Delete(IN ID INT)
BEGIN
  DELETE t FROM tbKhachHang_TraNo t WHERE t.ID = ID;
END //

CREATE PROCEDURE st_KhachHang_TraNo_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang_TraNo t WHERE t.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_KhachHang_TraNo_Count_Key(IN ID INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang_TraNo t WHERE t.ID = ID;
  SELECT n;
END //

-- Hidden = true counts the hidden payments too (the comment beside countByMaKhachHang).
CREATE PROCEDURE st_KhachHang_TraNo_CountByMaKhachHang(IN MaKhachHang VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbKhachHang_TraNo t WHERE t.MaKhachHang = MaKhachHang AND (Hidden OR t.Hidden = 0);
  SELECT n;
END //

CREATE PROCEDURE st_KhachHang_TraNo_SelectAll()
BEGIN
  SELECT * FROM tbKhachHang_TraNo t ORDER BY t.NgayTra, t.ID;
END //

CREATE PROCEDURE st_KhachHang_TraNo_SelectAll_Key()
BEGIN
  SELECT t.ID FROM tbKhachHang_TraNo t ORDER BY t.ID;
END //

CREATE PROCEDURE st_KhachHang_TraNo_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbKhachHang_TraNo t WHERE t.Hidden = Hidden ORDER BY t.NgayTra, t.ID;
END //

CREATE PROCEDURE st_KhachHang_TraNo_SelectByID(IN ID INT)
BEGIN
  SELECT * FROM tbKhachHang_TraNo t WHERE t.ID = ID;
END //

CREATE PROCEDURE st_KhachHang_TraNo_SelectByMaKhachHang(IN MaKhachHang VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbKhachHang_TraNo t WHERE t.MaKhachHang = MaKhachHang AND t.Hidden = Hidden ORDER BY t.NgayTra, t.ID;
END //

CREATE PROCEDURE st_KhachHang_TraNo_SelectByMaKhachHang_All(IN MaKhachHang VARCHAR(20))
BEGIN
  SELECT * FROM tbKhachHang_TraNo t WHERE t.MaKhachHang = MaKhachHang ORDER BY t.NgayTra, t.ID;
END //

-- Payments with the customer's name (filtered on NgayTra by the caller).
CREATE VIEW v_KhachHang_TraNo_Has_TenKhachHang AS
  SELECT t.*, k.TenKhachHang
  FROM tbKhachHang_TraNo t JOIN tbKhachHang k ON k.MaKhachHang = t.MaKhachHang //

-- ============== tbDonGiaKhachHang (Cls_DonGiaKhachHang) ==============

CREATE TABLE tbDonGiaKhachHang (
  ID_DonGiaKhachHang INT AUTO_INCREMENT PRIMARY KEY,
  MaHangHoa VARCHAR(20),
  DonGiaBanLe INT,
  DonGiaBanSi INT,
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (MaHangHoa) REFERENCES tbHangHoa (MaHangHoa) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_DonGiaKhachHang_Insert(IN MaHangHoa VARCHAR(20), IN DonGiaBanLe INT, IN DonGiaBanSi INT, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbDonGiaKhachHang (MaHangHoa, DonGiaBanLe, DonGiaBanSi, Hidden) VALUES (MaHangHoa, DonGiaBanLe, DonGiaBanSi, Hidden);
END //

CREATE PROCEDURE st_DonGiaKhachHang_Update(IN ID_DonGiaKhachHang_find INT, IN MaHangHoa VARCHAR(20), IN DonGiaBanLe INT, IN DonGiaBanSi INT)
BEGIN
  UPDATE tbDonGiaKhachHang g SET g.MaHangHoa = MaHangHoa, g.DonGiaBanLe = DonGiaBanLe, g.DonGiaBanSi = DonGiaBanSi
  WHERE g.ID_DonGiaKhachHang = ID_DonGiaKhachHang_find;
END //

CREATE PROCEDURE st_DonGiaKhachHang_Update_Hidden(IN ID_DonGiaKhachHang INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbDonGiaKhachHang g SET g.Hidden = Hidden WHERE g.ID_DonGiaKhachHang = ID_DonGiaKhachHang;
END //

CREATE PROCEDURE st_DonGiaKhachHang_Delete(IN ID_DonGiaKhachHang INT)
BEGIN
  DELETE g FROM tbDonGiaKhachHang g WHERE g.ID_DonGiaKhachHang = ID_DonGiaKhachHang;
END //

CREATE PROCEDURE st_DonGiaKhachHang_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbDonGiaKhachHang g WHERE g.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_DonGiaKhachHang_Count_Key(IN ID_DonGiaKhachHang INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbDonGiaKhachHang g WHERE g.ID_DonGiaKhachHang = ID_DonGiaKhachHang;
  SELECT n;
END //

CREATE PROCEDURE st_DonGiaKhachHang_CountByMaHangHoa(IN MaHangHoa VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbDonGiaKhachHang g WHERE g.MaHangHoa = MaHangHoa AND g.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_DonGiaKhachHang_SelectAll()
BEGIN
  SELECT * FROM tbDonGiaKhachHang g ORDER BY g.MaHangHoa, g.ID_DonGiaKhachHang;
END //

CREATE PROCEDURE st_DonGiaKhachHang_SelectAll_Key()
BEGIN
  SELECT g.ID_DonGiaKhachHang FROM tbDonGiaKhachHang g ORDER BY g.ID_DonGiaKhachHang;
END //

CREATE PROCEDURE st_DonGiaKhachHang_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbDonGiaKhachHang g WHERE g.Hidden = Hidden ORDER BY g.MaHangHoa, g.ID_DonGiaKhachHang;
END //

CREATE PROCEDURE st_DonGiaKhachHang_SelectByID(IN ID_DonGiaKhachHang INT)
BEGIN
  SELECT * FROM tbDonGiaKhachHang g WHERE g.ID_DonGiaKhachHang = ID_DonGiaKhachHang;
END //

CREATE PROCEDURE st_DonGiaKhachHang_SelectByMaHangHoa(IN MaHangHoa VARCHAR(20), IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbDonGiaKhachHang g WHERE g.MaHangHoa = MaHangHoa AND g.Hidden = Hidden ORDER BY g.ID_DonGiaKhachHang;
END //

CREATE PROCEDURE st_DonGiaKhachHang_SelectByMaHangHoa_All(IN MaHangHoa VARCHAR(20))
BEGIN
  SELECT * FROM tbDonGiaKhachHang g WHERE g.MaHangHoa = MaHangHoa ORDER BY g.ID_DonGiaKhachHang;
END //

-- Prices with the product's name, its category's description and its unit's name.
CREATE VIEW v_DonGiaKhachHang_Has_TenHangHoa_MoTaLoaiHang_TenDVT AS
  SELECT g.*, h.TenHangHoa, l.MoTaLoaiHang, d.TenDVT
  FROM tbDonGiaKhachHang g
  JOIN tbHangHoa h ON h.MaHangHoa = g.MaHangHoa
  LEFT JOIN tbLoaiHang l ON l.LoaiHang = h.LoaiHang
  LEFT JOIN tbDVT d ON d.MaDVT = h.MaDVT //

-- ============== tbNhapHang (Cls_NhapHang) ==============

CREATE TABLE tbNhapHang (
  ID_NhapHang INT AUTO_INCREMENT PRIMARY KEY,
  MaNhapHang VARCHAR(10),
  NgayNhap DATETIME NULL,
  GhiChu VARCHAR(100),
  Hidden BOOLEAN NOT NULL DEFAULT 0
) ENGINE=InnoDB //

CREATE PROCEDURE st_NhapHang_Insert(IN MaNhapHang VARCHAR(10), IN NgayNhap DATETIME, IN GhiChu VARCHAR(100), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbNhapHang (MaNhapHang, NgayNhap, GhiChu, Hidden) VALUES (MaNhapHang, NgayNhap, GhiChu, Hidden);
END //

CREATE PROCEDURE st_NhapHang_Update(IN ID_NhapHang_find INT, IN MaNhapHang VARCHAR(10), IN NgayNhap DATETIME, IN GhiChu VARCHAR(100))
BEGIN
  UPDATE tbNhapHang n SET n.MaNhapHang = MaNhapHang, n.NgayNhap = NgayNhap, n.GhiChu = GhiChu WHERE n.ID_NhapHang = ID_NhapHang_find;
END //

CREATE PROCEDURE st_NhapHang_Update_Hidden(IN ID_NhapHang INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbNhapHang n SET n.Hidden = Hidden WHERE n.ID_NhapHang = ID_NhapHang;
END //

CREATE PROCEDURE st_NhapHang_Delete(IN ID_NhapHang INT)
BEGIN
  DELETE n FROM tbNhapHang n WHERE n.ID_NhapHang = ID_NhapHang;
END //

CREATE PROCEDURE st_NhapHang_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHang h WHERE h.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHang_Count_Key(IN ID_NhapHang INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHang h WHERE h.ID_NhapHang = ID_NhapHang;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHang_SelectAll()
BEGIN
  SELECT * FROM tbNhapHang n ORDER BY n.NgayNhap, n.MaNhapHang;
END //

CREATE PROCEDURE st_NhapHang_SelectAll_Key()
BEGIN
  SELECT n.ID_NhapHang FROM tbNhapHang n ORDER BY n.ID_NhapHang;
END //

CREATE PROCEDURE st_NhapHang_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbNhapHang n WHERE n.Hidden = Hidden ORDER BY n.NgayNhap, n.MaNhapHang;
END //

CREATE PROCEDURE st_NhapHang_SelectByID(IN ID_NhapHang INT)
BEGIN
  SELECT * FROM tbNhapHang n WHERE n.ID_NhapHang = ID_NhapHang;
END //

-- ============== tbNhapHangChiTiet (Cls_NhapHangChiTiet) ==============

CREATE TABLE tbNhapHangChiTiet (
  ID_NhapHangCT INT AUTO_INCREMENT PRIMARY KEY,
  ID_NhapHang INT,
  MaHangHoa VARCHAR(10),
  DonGia INT,
  SoLuong DOUBLE,
  MaDVT VARCHAR(10),
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (ID_NhapHang) REFERENCES tbNhapHang (ID_NhapHang) ON UPDATE CASCADE,
  FOREIGN KEY (MaHangHoa) REFERENCES tbHangHoa (MaHangHoa) ON UPDATE CASCADE,
  FOREIGN KEY (MaDVT) REFERENCES tbDVT (MaDVT) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_NhapHangChiTiet_Insert(IN ID_NhapHang INT, IN MaHangHoa VARCHAR(10), IN DonGia INT, IN SoLuong DOUBLE, IN MaDVT VARCHAR(10), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbNhapHangChiTiet (ID_NhapHang, MaHangHoa, DonGia, SoLuong, MaDVT, Hidden) VALUES (ID_NhapHang, MaHangHoa, DonGia, SoLuong, MaDVT, Hidden);
END //

CREATE PROCEDURE st_NhapHangChiTiet_Update(IN ID_NhapHangCT_find INT, IN ID_NhapHang INT, IN MaHangHoa VARCHAR(10), IN DonGia INT, IN SoLuong DOUBLE, IN MaDVT VARCHAR(10))
BEGIN
  UPDATE tbNhapHangChiTiet c SET c.ID_NhapHang = ID_NhapHang, c.MaHangHoa = MaHangHoa, c.DonGia = DonGia, c.SoLuong = SoLuong, c.MaDVT = MaDVT
  WHERE c.ID_NhapHangCT = ID_NhapHangCT_find;
END //

CREATE PROCEDURE st_NhapHangChiTiet_Update_Hidden(IN ID_NhapHangCT INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbNhapHangChiTiet c SET c.Hidden = Hidden WHERE c.ID_NhapHangCT = ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_Delete(IN ID_NhapHangCT INT)
BEGIN
  DELETE c FROM tbNhapHangChiTiet c WHERE c.ID_NhapHangCT = ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHangChiTiet c WHERE c.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHangChiTiet_Count_Key(IN ID_NhapHangCT INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHangChiTiet c WHERE c.ID_NhapHangCT = ID_NhapHangCT;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHangChiTiet_CountByID_NhapHang(IN ID_NhapHang INT, IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHangChiTiet c WHERE c.ID_NhapHang = ID_NhapHang AND c.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHangChiTiet_CountByMaDVT(IN MaDVT VARCHAR(10), IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHangChiTiet c WHERE c.MaDVT = MaDVT AND c.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHangChiTiet_SelectAll()
BEGIN
  SELECT * FROM tbNhapHangChiTiet c ORDER BY c.ID_NhapHang, c.ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_SelectAll_Key()
BEGIN
  SELECT c.ID_NhapHangCT FROM tbNhapHangChiTiet c ORDER BY c.ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbNhapHangChiTiet c WHERE c.Hidden = Hidden ORDER BY c.ID_NhapHang, c.ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_SelectByID(IN ID_NhapHangCT INT)
BEGIN
  SELECT * FROM tbNhapHangChiTiet c WHERE c.ID_NhapHangCT = ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_SelectByID_NhapHang(IN ID_NhapHang INT, IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbNhapHangChiTiet c WHERE c.ID_NhapHang = ID_NhapHang AND c.Hidden = Hidden ORDER BY c.ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_SelectByID_NhapHang_All(IN ID_NhapHang INT)
BEGIN
  SELECT * FROM tbNhapHangChiTiet c WHERE c.ID_NhapHang = ID_NhapHang ORDER BY c.ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_SelectByMaDVT(IN MaDVT VARCHAR(10), IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbNhapHangChiTiet c WHERE c.MaDVT = MaDVT AND c.Hidden = Hidden ORDER BY c.ID_NhapHangCT;
END //

CREATE PROCEDURE st_NhapHangChiTiet_SelectByMaDVT_All(IN MaDVT VARCHAR(10))
BEGIN
  SELECT * FROM tbNhapHangChiTiet c WHERE c.MaDVT = MaDVT ORDER BY c.ID_NhapHangCT;
END //

-- Receipt lines with their receipt's code and date, product and unit names
-- (GetXemNhapHangChiTiet adds the column CoChiaBanh itself).
CREATE VIEW v_NhapHangChiTiet AS
  SELECT c.*, n.MaNhapHang, n.NgayNhap, h.TenHangHoa, d.TenDVT
  FROM tbNhapHangChiTiet c
  JOIN tbNhapHang n ON n.ID_NhapHang = c.ID_NhapHang
  LEFT JOIN tbHangHoa h ON h.MaHangHoa = c.MaHangHoa
  LEFT JOIN tbDVT d ON d.MaDVT = c.MaDVT //

-- A product's receipt journal (filtered on the year of NgayNhap and MaHangHoa by the caller).
CREATE VIEW v_NhatKyNhapHang_ChiTiet AS
  SELECT * FROM v_NhapHangChiTiet //

-- The receipt journal: every receipt line from the day TuNgay to the day DenNgay.
CREATE PROCEDURE uc_NhatKyNhapHang(IN TuNgay DATETIME, IN DenNgay DATETIME)
BEGIN
  SELECT v.* FROM v_NhapHangChiTiet v
  WHERE DATEDIFF(v.NgayNhap, TuNgay) >= 0 AND DATEDIFF(DenNgay, v.NgayNhap) >= 0
  ORDER BY v.NgayNhap, v.MaNhapHang, v.ID_NhapHangCT;
END //

-- ============== tbNhapHangChiTiet_PhanChia (Cls_NhapHangChiTiet_PhanChia) ==============

-- ID_XuatHang is the bill that a piece was sold on, -1 while it is not sold: no foreign key.
CREATE TABLE tbNhapHangChiTiet_PhanChia (
  ID_NHPC INT AUTO_INCREMENT PRIMARY KEY,
  ID_NhapHangCT INT,
  SoThuTu INT,
  TrongLuong DOUBLE,
  ID_XuatHang INT,
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (ID_NhapHangCT) REFERENCES tbNhapHangChiTiet (ID_NhapHangCT) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_Insert(IN ID_NhapHangCT INT, IN SoThuTu INT, IN TrongLuong DOUBLE, IN ID_XuatHang INT, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbNhapHangChiTiet_PhanChia (ID_NhapHangCT, SoThuTu, TrongLuong, ID_XuatHang, Hidden) VALUES (ID_NhapHangCT, SoThuTu, TrongLuong, ID_XuatHang, Hidden);
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_Update(IN ID_NHPC_find INT, IN ID_NhapHangCT INT, IN SoThuTu INT, IN TrongLuong DOUBLE, IN ID_XuatHang INT)
BEGIN
  UPDATE tbNhapHangChiTiet_PhanChia p SET p.ID_NhapHangCT = ID_NhapHangCT, p.SoThuTu = SoThuTu, p.TrongLuong = TrongLuong, p.ID_XuatHang = ID_XuatHang
  WHERE p.ID_NHPC = ID_NHPC_find;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_Update_Hidden(IN ID_NHPC INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbNhapHangChiTiet_PhanChia p SET p.Hidden = Hidden WHERE p.ID_NHPC = ID_NHPC;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_Delete(IN ID_NHPC INT)
BEGIN
  DELETE p FROM tbNhapHangChiTiet_PhanChia p WHERE p.ID_NHPC = ID_NHPC;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHangChiTiet_PhanChia p WHERE p.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_Count_Key(IN ID_NHPC INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHangChiTiet_PhanChia p WHERE p.ID_NHPC = ID_NHPC;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_CountByID_NhapHangCT(IN ID_NhapHangCT INT, IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbNhapHangChiTiet_PhanChia p WHERE p.ID_NhapHangCT = ID_NhapHangCT AND p.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_SelectAll()
BEGIN
  SELECT * FROM tbNhapHangChiTiet_PhanChia p ORDER BY p.ID_NhapHangCT, p.SoThuTu;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_SelectAll_Key()
BEGIN
  SELECT p.ID_NHPC FROM tbNhapHangChiTiet_PhanChia p ORDER BY p.ID_NHPC;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbNhapHangChiTiet_PhanChia p WHERE p.Hidden = Hidden ORDER BY p.ID_NhapHangCT, p.SoThuTu;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_SelectByID(IN ID_NHPC INT)
BEGIN
  SELECT * FROM tbNhapHangChiTiet_PhanChia p WHERE p.ID_NHPC = ID_NHPC;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_SelectByID_NhapHangCT(IN ID_NhapHangCT INT, IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbNhapHangChiTiet_PhanChia p WHERE p.ID_NhapHangCT = ID_NhapHangCT AND p.Hidden = Hidden ORDER BY p.SoThuTu;
END //

CREATE PROCEDURE st_NhapHangChiTiet_PhanChia_SelectByID_NhapHangCT_All(IN ID_NhapHangCT INT)
BEGIN
  SELECT * FROM tbNhapHangChiTiet_PhanChia p WHERE p.ID_NhapHangCT = ID_NhapHangCT ORDER BY p.SoThuTu;
END //

-- Pieces with their receipt line's product and receipt, and names for display.
CREATE VIEW v_NhapHangChiTiet_PhanChia AS
  SELECT p.*, c.MaHangHoa, c.ID_NhapHang, n.MaNhapHang, n.NgayNhap, h.TenHangHoa
  FROM tbNhapHangChiTiet_PhanChia p
  JOIN tbNhapHangChiTiet c ON c.ID_NhapHangCT = p.ID_NhapHangCT
  JOIN tbNhapHang n ON n.ID_NhapHang = c.ID_NhapHang
  LEFT JOIN tbHangHoa h ON h.MaHangHoa = c.MaHangHoa //

-- ============== tbXuatHang (Cls_XuatHang) ==============

CREATE TABLE tbXuatHang (
  ID_XuatHang INT AUTO_INCREMENT PRIMARY KEY,
  NgayXuat DATETIME NULL,
  MaXuatHang VARCHAR(10),
  MaKhachHang VARCHAR(20),
  TenKhachHang VARCHAR(100),
  CoHoaDonDo BOOLEAN NOT NULL DEFAULT 0,
  NguoiNhanTien VARCHAR(150),
  ThanhToan INT,
  PhiVanChuyen INT,
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (MaKhachHang) REFERENCES tbKhachHang (MaKhachHang) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_XuatHang_Insert(IN NgayXuat DATETIME, IN MaXuatHang VARCHAR(10), IN MaKhachHang VARCHAR(20), IN TenKhachHang VARCHAR(100),
  IN CoHoaDonDo BOOLEAN, IN NguoiNhanTien VARCHAR(150), IN ThanhToan INT, IN PhiVanChuyen INT, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbXuatHang (NgayXuat, MaXuatHang, MaKhachHang, TenKhachHang, CoHoaDonDo, NguoiNhanTien, ThanhToan, PhiVanChuyen, Hidden)
  VALUES (NgayXuat, MaXuatHang, MaKhachHang, TenKhachHang, CoHoaDonDo, NguoiNhanTien, ThanhToan, PhiVanChuyen, Hidden);
END //

CREATE PROCEDURE st_XuatHang_Update(IN ID_XuatHang_find INT, IN NgayXuat DATETIME, IN MaXuatHang VARCHAR(10), IN MaKhachHang VARCHAR(20),
  IN TenKhachHang VARCHAR(100), IN CoHoaDonDo BOOLEAN, IN NguoiNhanTien VARCHAR(150), IN ThanhToan INT, IN PhiVanChuyen INT)
BEGIN
  UPDATE tbXuatHang x SET x.NgayXuat = NgayXuat, x.MaXuatHang = MaXuatHang, x.MaKhachHang = MaKhachHang, x.TenKhachHang = TenKhachHang,
    x.CoHoaDonDo = CoHoaDonDo, x.NguoiNhanTien = NguoiNhanTien, x.ThanhToan = ThanhToan, x.PhiVanChuyen = PhiVanChuyen
  WHERE x.ID_XuatHang = ID_XuatHang_find;
END //

CREATE PROCEDURE st_XuatHang_Update_Hidden(IN ID_XuatHang INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbXuatHang x SET x.Hidden = Hidden WHERE x.ID_XuatHang = ID_XuatHang;
END //

CREATE PROCEDURE st_XuatHang_Delete(IN ID_XuatHang INT)
BEGIN
  DELETE x FROM tbXuatHang x WHERE x.ID_XuatHang = ID_XuatHang;
END //

CREATE PROCEDURE st_XuatHang_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbXuatHang x WHERE x.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_XuatHang_Count_Key(IN ID_XuatHang INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbXuatHang x WHERE x.ID_XuatHang = ID_XuatHang;
  SELECT n;
END //

CREATE PROCEDURE st_XuatHang_SelectAll()
BEGIN
  SELECT * FROM tbXuatHang x ORDER BY x.NgayXuat, x.MaXuatHang;
END //

CREATE PROCEDURE st_XuatHang_SelectAll_Key()
BEGIN
  SELECT x.ID_XuatHang FROM tbXuatHang x ORDER BY x.ID_XuatHang;
END //

CREATE PROCEDURE st_XuatHang_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbXuatHang x WHERE x.Hidden = Hidden ORDER BY x.NgayXuat, x.MaXuatHang;
END //

CREATE PROCEDURE st_XuatHang_SelectByID(IN ID_XuatHang INT)
BEGIN
  SELECT * FROM tbXuatHang x WHERE x.ID_XuatHang = ID_XuatHang;
END //

-- Bills to print, with the customer's address and phone (filtered on NgayXuat by the caller).
CREATE VIEW v_DanhSachXuatHang_InDonHang AS
  SELECT x.*, k.DiaChi, k.DienThoai
  FROM tbXuatHang x LEFT JOIN tbKhachHang k ON k.MaKhachHang = x.MaKhachHang //

-- ============== tbXuatHangChiTiet (Cls_XuatHangChiTiet) ==============

CREATE TABLE tbXuatHangChiTiet (
  ID_XuatHang_CT INT AUTO_INCREMENT PRIMARY KEY,
  ID_XuatHang INT,
  MaHangHoa VARCHAR(10),
  SoLuong DOUBLE,
  DonGia INT,
  MaDVT VARCHAR(10),
  HangTraLai BOOLEAN NOT NULL DEFAULT 0,
  Hidden BOOLEAN NOT NULL DEFAULT 0,
  FOREIGN KEY (ID_XuatHang) REFERENCES tbXuatHang (ID_XuatHang) ON UPDATE CASCADE,
  FOREIGN KEY (MaHangHoa) REFERENCES tbHangHoa (MaHangHoa) ON UPDATE CASCADE,
  FOREIGN KEY (MaDVT) REFERENCES tbDVT (MaDVT) ON UPDATE CASCADE
) ENGINE=InnoDB //

CREATE PROCEDURE st_XuatHangChiTiet_Insert(IN ID_XuatHang INT, IN MaHangHoa VARCHAR(10), IN SoLuong DOUBLE, IN DonGia INT, IN MaDVT VARCHAR(10), IN HangTraLai BOOLEAN, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbXuatHangChiTiet (ID_XuatHang, MaHangHoa, SoLuong, DonGia, MaDVT, HangTraLai, Hidden)
  VALUES (ID_XuatHang, MaHangHoa, SoLuong, DonGia, MaDVT, HangTraLai, Hidden);
END //

CREATE PROCEDURE st_XuatHangChiTiet_Update(IN ID_XuatHang_CT_find INT, IN ID_XuatHang INT, IN MaHangHoa VARCHAR(10), IN SoLuong DOUBLE, IN DonGia INT, IN MaDVT VARCHAR(10), IN HangTraLai BOOLEAN)
BEGIN
  UPDATE tbXuatHangChiTiet c SET c.ID_XuatHang = ID_XuatHang, c.MaHangHoa = MaHangHoa, c.SoLuong = SoLuong, c.DonGia = DonGia,
    c.MaDVT = MaDVT, c.HangTraLai = HangTraLai
  WHERE c.ID_XuatHang_CT = ID_XuatHang_CT_find;
END //

CREATE PROCEDURE st_XuatHangChiTiet_Update_Hidden(IN ID_XuatHang_CT INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbXuatHangChiTiet c SET c.Hidden = Hidden WHERE c.ID_XuatHang_CT = ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_Delete(IN ID_XuatHang_CT INT)
BEGIN
  DELETE c FROM tbXuatHangChiTiet c WHERE c.ID_XuatHang_CT = ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbXuatHangChiTiet c WHERE c.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_XuatHangChiTiet_Count_Key(IN ID_XuatHang_CT INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbXuatHangChiTiet c WHERE c.ID_XuatHang_CT = ID_XuatHang_CT;
  SELECT n;
END //

CREATE PROCEDURE st_XuatHangChiTiet_CountByID_XuatHang(IN ID_XuatHang INT, IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbXuatHangChiTiet c WHERE c.ID_XuatHang = ID_XuatHang AND c.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_XuatHangChiTiet_CountByMaDVT(IN MaDVT VARCHAR(10), IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbXuatHangChiTiet c WHERE c.MaDVT = MaDVT AND c.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_XuatHangChiTiet_CountBy_MaDVT_ID_XuatHang(IN MaDVT VARCHAR(10), IN ID_XuatHang INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbXuatHangChiTiet c WHERE c.MaDVT = MaDVT AND c.ID_XuatHang = ID_XuatHang;
  SELECT n;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectAll()
BEGIN
  SELECT * FROM tbXuatHangChiTiet c ORDER BY c.ID_XuatHang, c.ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectAll_Key()
BEGIN
  SELECT c.ID_XuatHang_CT FROM tbXuatHangChiTiet c ORDER BY c.ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbXuatHangChiTiet c WHERE c.Hidden = Hidden ORDER BY c.ID_XuatHang, c.ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectByID(IN ID_XuatHang_CT INT)
BEGIN
  SELECT * FROM tbXuatHangChiTiet c WHERE c.ID_XuatHang_CT = ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectByID_XuatHang(IN ID_XuatHang INT, IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbXuatHangChiTiet c WHERE c.ID_XuatHang = ID_XuatHang AND c.Hidden = Hidden ORDER BY c.ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectByID_XuatHang_All(IN ID_XuatHang INT)
BEGIN
  SELECT * FROM tbXuatHangChiTiet c WHERE c.ID_XuatHang = ID_XuatHang ORDER BY c.ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectByMaDVT(IN MaDVT VARCHAR(10), IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbXuatHangChiTiet c WHERE c.MaDVT = MaDVT AND c.Hidden = Hidden ORDER BY c.ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectByMaDVT_All(IN MaDVT VARCHAR(10))
BEGIN
  SELECT * FROM tbXuatHangChiTiet c WHERE c.MaDVT = MaDVT ORDER BY c.ID_XuatHang_CT;
END //

CREATE PROCEDURE st_XuatHangChiTiet_SelectBy_MaDVT_ID_XuatHang(IN MaDVT VARCHAR(10), IN ID_XuatHang INT)
BEGIN
  SELECT * FROM tbXuatHangChiTiet c WHERE c.MaDVT = MaDVT AND c.ID_XuatHang = ID_XuatHang ORDER BY c.ID_XuatHang_CT;
END //

-- Bill lines with product and unit names, by product code (filtered on ID_XuatHang by the caller).
CREATE VIEW v_XuatHangChiTiet_Has_TenHangHoa AS
  SELECT c.*, h.TenHangHoa, d.TenDVT, c.SoLuong * c.DonGia AS ThanhTien
  FROM tbXuatHangChiTiet c
  LEFT JOIN tbHangHoa h ON h.MaHangHoa = c.MaHangHoa
  LEFT JOIN tbDVT d ON d.MaDVT = c.MaDVT
  ORDER BY c.MaHangHoa, c.ID_XuatHang_CT //

-- Bill lines with their bill's date, code and customer, and product and unit names.
CREATE VIEW v_NhatKyBanHang_ChiTiet AS
  SELECT c.*, x.NgayXuat, x.MaXuatHang, x.MaKhachHang, x.TenKhachHang, x.CoHoaDonDo, h.TenHangHoa, d.TenDVT,
    c.SoLuong * c.DonGia AS ThanhTien
  FROM tbXuatHangChiTiet c
  JOIN tbXuatHang x ON x.ID_XuatHang = c.ID_XuatHang
  LEFT JOIN tbHangHoa h ON h.MaHangHoa = c.MaHangHoa
  LEFT JOIN tbDVT d ON d.MaDVT = c.MaDVT //

-- The day's line report (filtered on NgayXuat by the caller).
CREATE VIEW v_XuatHangChiTiet_BaoCaoBanHangTheoNgay AS
  SELECT * FROM v_NhatKyBanHang_ChiTiet //

-- ============== Sales reports ==============

-- The day's overview: its bills, the goods sold (returned lines left out), paid and shipping.
CREATE PROCEDURE uc_BaoCaoBanHang_TongQuan(IN NgayXuat DATETIME)
BEGIN
  SELECT COUNT(*) AS SoToaHang,
    COALESCE(SUM((SELECT SUM(c.SoLuong * c.DonGia) FROM tbXuatHangChiTiet c WHERE c.ID_XuatHang = x.ID_XuatHang AND c.HangTraLai = 0)), 0) AS TienHang,
    COALESCE(SUM(x.ThanhToan), 0) AS ThanhToan, COALESCE(SUM(x.PhiVanChuyen), 0) AS PhiVanChuyen
  FROM tbXuatHang x WHERE DATEDIFF(NgayXuat, x.NgayXuat) = 0;
END //

-- A customer's total paid and shipping on the bills of a year.
CREATE PROCEDURE uc_TongTien_ThanhToan_AND_PhiVC(IN MaKhachHang VARCHAR(20), IN Nam INT)
BEGIN
  SELECT COALESCE(SUM(x.ThanhToan), 0) AS ThanhToan, COALESCE(SUM(x.PhiVanChuyen), 0) AS PhiVanChuyen
  FROM tbXuatHang x WHERE x.MaKhachHang = MaKhachHang AND YEAR(x.NgayXuat) = Nam;
END //

-- The sales journal from the day TuNgay to the day DenNgay; an empty filter means all.
CREATE PROCEDURE uc_NhatKyBanHang(IN TuNgay DATETIME, IN DenNgay DATETIME, IN MaKhachHang VARCHAR(20), IN TenKhachHang VARCHAR(100), IN CoHoaDonDo VARCHAR(1))
BEGIN
  SELECT v.* FROM v_NhatKyBanHang_ChiTiet v
  WHERE DATEDIFF(v.NgayXuat, TuNgay) >= 0 AND DATEDIFF(DenNgay, v.NgayXuat) >= 0
    AND (COALESCE(MaKhachHang, '') = '' OR v.MaKhachHang = MaKhachHang)
    AND (COALESCE(TenKhachHang, '') = '' OR v.TenKhachHang LIKE CONCAT('%', TenKhachHang, '%'))
    AND (COALESCE(CoHoaDonDo, '') = '' OR v.CoHoaDonDo = CoHoaDonDo)
  ORDER BY v.NgayXuat, v.MaXuatHang, v.ID_XuatHang_CT;
END //

-- A customer's sales journal from the day TuNgay to the day DenNgay.
CREATE PROCEDURE uc_NhatKyXuatHangHang_TheoKhachHang(IN TuNgay DATETIME, IN DenNgay DATETIME, IN MaKhachHang VARCHAR(20))
BEGIN
  SELECT v.* FROM v_NhatKyBanHang_ChiTiet v
  WHERE v.MaKhachHang = MaKhachHang AND DATEDIFF(v.NgayXuat, TuNgay) >= 0 AND DATEDIFF(DenNgay, v.NgayXuat) >= 0
  ORDER BY v.NgayXuat, v.MaXuatHang, v.ID_XuatHang_CT;
END //

-- The total of each bill of a customer in a year (returned lines left out).
CREATE PROCEDURE uc_TongTienToaHang_XuatHang(IN MaKhachHang VARCHAR(20), IN Nam INT)
BEGIN
  SELECT x.ID_XuatHang, x.MaXuatHang, x.NgayXuat, x.ThanhToan, x.PhiVanChuyen,
    COALESCE(SUM(CASE WHEN c.HangTraLai = 0 THEN c.SoLuong * c.DonGia END), 0) AS TongTien
  FROM tbXuatHang x LEFT JOIN tbXuatHangChiTiet c ON c.ID_XuatHang = x.ID_XuatHang
  WHERE x.MaKhachHang = MaKhachHang AND YEAR(x.NgayXuat) = Nam
  GROUP BY x.ID_XuatHang, x.MaXuatHang, x.NgayXuat, x.ThanhToan, x.PhiVanChuyen
  ORDER BY x.NgayXuat, x.MaXuatHang;
END //

-- The total of each bill of a customer on a day (returned lines left out).
CREATE PROCEDURE uc_TongTienToaHang_XuatHang_TheoNgay(IN MaKhachHang VARCHAR(20), IN NgayXuat DATETIME)
BEGIN
  SELECT x.ID_XuatHang, x.MaXuatHang, x.NgayXuat, x.ThanhToan, x.PhiVanChuyen,
    COALESCE(SUM(CASE WHEN c.HangTraLai = 0 THEN c.SoLuong * c.DonGia END), 0) AS TongTien
  FROM tbXuatHang x LEFT JOIN tbXuatHangChiTiet c ON c.ID_XuatHang = x.ID_XuatHang
  WHERE x.MaKhachHang = MaKhachHang AND DATEDIFF(NgayXuat, x.NgayXuat) = 0
  GROUP BY x.ID_XuatHang, x.MaXuatHang, x.NgayXuat, x.ThanhToan, x.PhiVanChuyen
  ORDER BY x.NgayXuat, x.MaXuatHang;
END //

-- ============== Debt reports ==============
-- A customer's debt on a day: the opening balance of that day's year (tbKhachHang_DauKy), plus the
-- goods of its bills from the year's start to that day (lines not returned), less what was paid on
-- those bills and the debt payments (tbKhachHang_TraNo) in the same time.

CREATE PROCEDURE uc_BaoCaoCongNo(IN NgayXuat DATETIME)
BEGIN
  SELECT r.*, r.SoDuDauKy + r.TienHang - r.ThanhToan - r.TraNo AS ConNo
  FROM (
    SELECT k.MaKhachHang, k.TenKhachHang,
      COALESCE((SELECT SUM(d.SoDuDauKy) FROM tbKhachHang_DauKy d
        WHERE d.MaKhachHang = k.MaKhachHang AND d.Nam = YEAR(NgayXuat)), 0) AS SoDuDauKy,
      COALESCE((SELECT SUM(c.SoLuong * c.DonGia) FROM tbXuatHangChiTiet c JOIN tbXuatHang x ON x.ID_XuatHang = c.ID_XuatHang
        WHERE x.MaKhachHang = k.MaKhachHang AND c.HangTraLai = 0
          AND YEAR(x.NgayXuat) = YEAR(NgayXuat) AND DATEDIFF(NgayXuat, x.NgayXuat) >= 0), 0) AS TienHang,
      COALESCE((SELECT SUM(x.ThanhToan) FROM tbXuatHang x
        WHERE x.MaKhachHang = k.MaKhachHang AND YEAR(x.NgayXuat) = YEAR(NgayXuat) AND DATEDIFF(NgayXuat, x.NgayXuat) >= 0), 0) AS ThanhToan,
      COALESCE((SELECT SUM(t.SoTienTra) FROM tbKhachHang_TraNo t
        WHERE t.MaKhachHang = k.MaKhachHang AND YEAR(t.NgayTra) = YEAR(NgayXuat) AND DATEDIFF(NgayXuat, t.NgayTra) >= 0), 0) AS TraNo
    FROM tbKhachHang k
  ) r
  ORDER BY r.MaKhachHang;
END //

-- Every customer's debt so far (today).
CREATE PROCEDURE uc_BaoCaoCongNo_TongQuan()
BEGIN
  CALL uc_BaoCaoCongNo(NOW());
END //

-- Every customer's debt over the whole year Nam.
CREATE PROCEDURE uc_BaoCaoCongNo_Chung(IN Nam INT)
BEGIN
  CALL uc_BaoCaoCongNo(MAKEDATE(Nam + 1, 1) - INTERVAL 1 DAY);
END //

-- Customers with an opening balance and no bill.
CREATE PROCEDURE uc_KhachHang_ChuaMuaHang_Has_NoDauKy()
BEGIN
  SELECT k.MaKhachHang, k.TenKhachHang, d.Nam, d.SoDuDauKy
  FROM tbKhachHang_DauKy d JOIN tbKhachHang k ON k.MaKhachHang = d.MaKhachHang
  WHERE d.SoDuDauKy <> 0 AND NOT EXISTS (SELECT 1 FROM tbXuatHang x WHERE x.MaKhachHang = k.MaKhachHang)
  ORDER BY k.MaKhachHang, d.Nam;
END //

-- ============== tbUser (Cls_User) ==============

CREATE TABLE tbUser (
  UserName VARCHAR(100) PRIMARY KEY,
  Password VARCHAR(150),
  NhomSuDung INT,
  Hidden BOOLEAN NOT NULL DEFAULT 0
) ENGINE=InnoDB //

CREATE PROCEDURE st_User_Insert(IN UserName VARCHAR(100), IN Password VARCHAR(150), IN NhomSuDung INT, IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbUser (UserName, Password, NhomSuDung, Hidden) VALUES (UserName, Password, NhomSuDung, Hidden);
END //

CREATE PROCEDURE st_User_Update(IN UserName_find VARCHAR(100), IN UserName VARCHAR(100), IN Password VARCHAR(150), IN NhomSuDung INT)
BEGIN
  UPDATE tbUser u SET u.UserName = UserName, u.Password = Password, u.NhomSuDung = NhomSuDung WHERE u.UserName = UserName_find;
END //

CREATE PROCEDURE st_User_Update_Hidden(IN UserName VARCHAR(100), IN Hidden BOOLEAN)
BEGIN
  UPDATE tbUser u SET u.Hidden = Hidden WHERE u.UserName = UserName;
END //

CREATE PROCEDURE st_User_Delete(IN UserName VARCHAR(100))
BEGIN
  DELETE u FROM tbUser u WHERE u.UserName = UserName;
END //

CREATE PROCEDURE st_User_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbUser u WHERE u.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_User_Count_Key(IN UserName VARCHAR(100))
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbUser u WHERE u.UserName = UserName;
  SELECT n;
END //

CREATE PROCEDURE st_User_CountByNhomSuDung(IN NhomSuDung INT, IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbUser u WHERE u.NhomSuDung = NhomSuDung AND u.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_User_SelectAll()
BEGIN
  SELECT * FROM tbUser u ORDER BY u.UserName;
END //

CREATE PROCEDURE st_User_SelectAll_Key()
BEGIN
  SELECT u.UserName FROM tbUser u ORDER BY u.UserName;
END //

CREATE PROCEDURE st_User_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbUser u WHERE u.Hidden = Hidden ORDER BY u.UserName;
END //

CREATE PROCEDURE st_User_SelectByID(IN UserName VARCHAR(100))
BEGIN
  SELECT * FROM tbUser u WHERE u.UserName = UserName;
END //

CREATE PROCEDURE st_User_SelectByNhomSuDung(IN NhomSuDung INT, IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbUser u WHERE u.NhomSuDung = NhomSuDung AND u.Hidden = Hidden ORDER BY u.UserName;
END //

CREATE PROCEDURE st_User_SelectByNhomSuDung_All(IN NhomSuDung INT)
BEGIN
  SELECT * FROM tbUser u WHERE u.NhomSuDung = NhomSuDung ORDER BY u.UserName;
END //

-- ============== tbCauHinh (Cls_CauHinh) ==============

CREATE TABLE tbCauHinh (
  ID INT PRIMARY KEY,
  ThamSo VARCHAR(30),
  GiaTri VARCHAR(100),
  Hidden BOOLEAN NOT NULL DEFAULT 0
) ENGINE=InnoDB //

CREATE PROCEDURE st_CauHinh_Insert(IN ID INT, IN ThamSo VARCHAR(30), IN GiaTri VARCHAR(100), IN Hidden BOOLEAN)
BEGIN
  INSERT INTO tbCauHinh (ID, ThamSo, GiaTri, Hidden) VALUES (ID, ThamSo, GiaTri, Hidden);
END //

CREATE PROCEDURE st_CauHinh_Update(IN ID_find INT, IN ID INT, IN ThamSo VARCHAR(30), IN GiaTri VARCHAR(100))
BEGIN
  UPDATE tbCauHinh h SET h.ID = ID, h.ThamSo = ThamSo, h.GiaTri = GiaTri WHERE h.ID = ID_find;
END //

CREATE PROCEDURE st_CauHinh_Update_Hidden(IN ID INT, IN Hidden BOOLEAN)
BEGIN
  UPDATE tbCauHinh h SET h.Hidden = Hidden WHERE h.ID = ID;
END //

CREATE PROCEDURE st_CauHinh_Delete(IN ID INT)
BEGIN
  DELETE h FROM tbCauHinh h WHERE h.ID = ID;
END //

CREATE PROCEDURE st_CauHinh_Count(IN Hidden BOOLEAN)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbCauHinh h WHERE h.Hidden = Hidden;
  SELECT n;
END //

CREATE PROCEDURE st_CauHinh_Count_Key(IN ID INT)
BEGIN
  DECLARE n INT;
  SELECT COUNT(*) INTO n FROM tbCauHinh h WHERE h.ID = ID;
  SELECT n;
END //

CREATE PROCEDURE st_CauHinh_SelectAll()
BEGIN
  SELECT * FROM tbCauHinh h ORDER BY h.ID;
END //

CREATE PROCEDURE st_CauHinh_SelectAll_Key()
BEGIN
  SELECT h.ID FROM tbCauHinh h ORDER BY h.ID;
END //

CREATE PROCEDURE st_CauHinh_SelectAll_Hidden(IN Hidden BOOLEAN)
BEGIN
  SELECT * FROM tbCauHinh h WHERE h.Hidden = Hidden ORDER BY h.ID;
END //

CREATE PROCEDURE st_CauHinh_SelectByID(IN ID INT)
BEGIN
  SELECT * FROM tbCauHinh h WHERE h.ID = ID;
END //

DELIMITER ;
