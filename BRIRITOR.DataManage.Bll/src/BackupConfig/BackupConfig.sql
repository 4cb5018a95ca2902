-- Schema of the settings database BackupConfig\BackupConfig.db (SQLite), run by MBizConfig.GetConfigVersion
-- each time it opens the file; every statement leaves existing tables and rows as they are.
-- Sys_L_Params: the settings rows (MLocalParam); Sys_Backup_Table: the tables to back up (MBizTable);
-- Sys_Backup_System: the business systems of the application (MSystemDefine). Whole-number columns are INT, which
-- the SQLite provider reads as Int32, the type of the entity properties.
CREATE TABLE IF NOT EXISTS Sys_L_Params (
    Params_Id TEXT NOT NULL PRIMARY KEY,
    Params_Value TEXT
);
CREATE TABLE IF NOT EXISTS Sys_Backup_Table (
    Table_Name TEXT NOT NULL PRIMARY KEY,
    Table_CName TEXT,
    Table_Type INT NOT NULL DEFAULT 0,
    Parent_Table_Name TEXT,
    Primary_Key TEXT,
    Foreign_Key TEXT,
    Biz_Date_Field TEXT,
    Max_Count INT NOT NULL DEFAULT 0,
    System_Id TEXT
);
CREATE TABLE IF NOT EXISTS Sys_Backup_System (
    System_Id TEXT NOT NULL PRIMARY KEY,
    System_Name TEXT
);
