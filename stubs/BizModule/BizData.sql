-- STAND-IN business database (see BizBackupConfig.cs): the schema and first rows of the business product's SQLite
-- database, made by the module beside itself as BizData.db when the file is missing.
-- Whole-number columns are INT and flags BOOLEAN, which the SQLite provider reads as Int32 and Boolean, the types of the
-- entity properties.

-- The framework tables the login and the main window read (012/003 entity mappings).
CREATE TABLE T_SD_USERS (UserId TEXT NOT NULL PRIMARY KEY, UserAccount TEXT, UserName TEXT, UserPassword TEXT,
    CloudAccount TEXT, DepartmentId TEXT, LevelCode TEXT, UserState INT, DataAuthority INT, AccountType INT,
    IsSystemUser BOOLEAN, Remark TEXT, CreateTime DATETIME, ModifySign TEXT);
CREATE TABLE T_SD_USERROLE (UserRoleId TEXT NOT NULL PRIMARY KEY, UserId TEXT, RoleId TEXT);
CREATE TABLE T_SD_ROLES (RoleId TEXT NOT NULL PRIMARY KEY, RoleName TEXT, IsSystemRole BOOLEAN, Remark TEXT);
CREATE TABLE T_SD_RIGHT (PopedomId TEXT NOT NULL PRIMARY KEY, RoleId TEXT, ModuleId TEXT);
CREATE TABLE T_SD_MODULE (ModuleId TEXT NOT NULL PRIMARY KEY, ModuleName TEXT, ShortName TEXT, Hint TEXT,
    ModuleSort INT, ModuleState INT, SeqNo INT);
CREATE TABLE Sys_L_Config (UUID TEXT NOT NULL PRIMARY KEY, Config_Id TEXT, Config_Value TEXT, Config_Type INT, User_Sign TEXT);
CREATE TABLE Sys_L_Software_Activity (UUID TEXT NOT NULL PRIMARY KEY, Biz_Id TEXT, Biz_Type INT, Use_Num INT);
CREATE TABLE Sys_L_Params (Params_Id TEXT NOT NULL PRIMARY KEY, Params_Value TEXT, Lock_Time DATETIME);
CREATE TABLE Sys_C_Code_Rule (Rule_UUID TEXT NOT NULL PRIMARY KEY, Module_Id TEXT, Rule_Type INT, Code_Prefix TEXT,
    Start_Number INT, Number_Length INT, Is_System BOOLEAN, Is_Visible BOOLEAN, Update_Sign TEXT);
CREATE TABLE Sys_L_Code_Rule (Record_Id TEXT NOT NULL PRIMARY KEY, Rule_UUID TEXT, Module_Id TEXT, Rule_Type INT,
    Code_Prefix TEXT, Start_Number INT, Number_Length INT, Is_System BOOLEAN, Is_Visible BOOLEAN, User_Id TEXT,
    Update_Sign TEXT);
CREATE TABLE Sys_L_Max_Number (Number_Id TEXT NOT NULL PRIMARY KEY, Rule_UUID TEXT, Number_Date DATETIME, Max_Number INT,
    Biz_Code TEXT, Number_Prefix TEXT);
CREATE TABLE Sys_C_Switch (SwitchId TEXT NOT NULL PRIMARY KEY, SwitchName TEXT, SwitchValue BOOLEAN, Describle TEXT,
    ModuleId TEXT, GroupId TEXT, OrgCode TEXT, UpdateSign TEXT);
CREATE TABLE Sys_C_Switch_Group (GroupId TEXT NOT NULL PRIMARY KEY, GroupName TEXT, GroupSeq INT, ModuleId TEXT);
CREATE TABLE Sys_L_Switch (UUID TEXT NOT NULL PRIMARY KEY, SwitchId TEXT, SwitchName TEXT, SwitchValue BOOLEAN,
    Describle TEXT, ModuleId TEXT, GroupId TEXT, OrgCode TEXT, UpdateSign TEXT, UserSign TEXT);

-- The execution log the backup program writes into the business database (005 MExecuteLog).
CREATE TABLE Sys_Backup_Execute_Log (Record_Id TEXT NOT NULL PRIMARY KEY, Log_Type INT, Backup_Type INT,
    Assembly_Version TEXT, Client_Id TEXT, Client_Version TEXT, Cloud_Account TEXT, Create_Date DATETIME, DB_Version INT,
    Is_Remote BOOLEAN, Is_Hand BOOLEAN, Is_Exception BOOLEAN, Table_Count INT, Total_Time TEXT, Detail TEXT,
    Extend_Params TEXT);

-- The deletions the business product records for an increment backup to report (005 BDeleteManage).
CREATE TABLE delete_temp (temp_id TEXT NOT NULL PRIMARY KEY, data_table TEXT, data_id TEXT, delete_date DATETIME,
    is_upload INT);

-- The administrator; its cloud account is the software account, which the business product logs in with.
INSERT INTO T_SD_ROLES VALUES ('R001', 'Administrators', 1, NULL);
INSERT INTO T_SD_USERS VALUES ('U001', 'admin', 'Administrator', '', '{SoftwareAccount}', NULL, NULL, 0, 0, 1, 1, NULL,
    '2024-01-01 00:00:00', NULL);
INSERT INTO T_SD_USERROLE VALUES ('UR001', 'U001', 'R001');

-- The business tables: customers, sales orders (a business date each) and their lines.
CREATE TABLE T_Customer (Customer_Id TEXT NOT NULL PRIMARY KEY, Customer_Name TEXT, Phone TEXT, Modify_Date DATETIME);
CREATE TABLE T_Sale_Order (Order_Id TEXT NOT NULL PRIMARY KEY, Order_No TEXT, Customer_Id TEXT, Order_Date DATETIME,
    Amount NUMERIC, Remark TEXT);
CREATE TABLE T_Sale_Order_Detail (Detail_Id TEXT NOT NULL PRIMARY KEY, Order_Id TEXT, Goods_Name TEXT, Qty INT,
    Price NUMERIC);

INSERT INTO T_Customer VALUES ('C001', 'North Trading', '010-1000', '2024-01-05 09:00:00');
INSERT INTO T_Customer VALUES ('C002', 'East Supplies', '021-2000', '2024-02-12 10:30:00');
INSERT INTO T_Customer VALUES ('C003', 'West Market', '028-3000', '2024-03-20 14:00:00');
INSERT INTO T_Sale_Order VALUES ('O001', 'SO-0001', 'C001', '2024-01-10 08:00:00', 120.5, NULL);
INSERT INTO T_Sale_Order VALUES ('O002', 'SO-0002', 'C002', '2024-02-15 11:00:00', 80, NULL);
INSERT INTO T_Sale_Order VALUES ('O003', 'SO-0003', 'C001', '2024-03-22 16:45:00', 300, 'urgent');
INSERT INTO T_Sale_Order VALUES ('O004', 'SO-0004', 'C003', '2024-04-02 09:15:00', 45, NULL);
INSERT INTO T_Sale_Order_Detail VALUES ('D001', 'O001', 'Paper', 10, 12.05);
INSERT INTO T_Sale_Order_Detail VALUES ('D002', 'O002', 'Ink', 4, 20);
INSERT INTO T_Sale_Order_Detail VALUES ('D003', 'O003', 'Printer', 1, 250);
INSERT INTO T_Sale_Order_Detail VALUES ('D004', 'O003', 'Cable', 5, 10);
INSERT INTO T_Sale_Order_Detail VALUES ('D005', 'O004', 'Paper', 3, 15);
