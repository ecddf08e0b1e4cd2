-- The QuanLyKho database for MariaDB (stand-in for the application's SQL Server database):
-- tables, views and stored procedures, named as the C# in src/ calls them.
-- Loaded by stubs/start-db.sh into a new, empty database.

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

DELIMITER ;
