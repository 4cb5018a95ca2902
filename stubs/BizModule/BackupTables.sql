-- STAND-IN business product's entries in the backup program's settings database BackupConfig\BackupConfig.db (its
-- schema is part 005's BackupConfig.sql): the business system and the tables to back up, with their keys and business
-- dates. Run by the module (BizBackupConfig.cs) when it is loaded; rows already there stay as they are.
INSERT OR IGNORE INTO Sys_Backup_System (System_Id, System_Name) VALUES ('SALE', 'Sales');
INSERT OR IGNORE INTO Sys_Backup_Table (Table_Name, Table_CName, Table_Type, Parent_Table_Name, Primary_Key, Foreign_Key,
    Biz_Date_Field, Max_Count, System_Id) VALUES ('T_Customer', 'Customers', 0, NULL, 'Customer_Id', NULL, 'Modify_Date', 0, 'SALE');
INSERT OR IGNORE INTO Sys_Backup_Table (Table_Name, Table_CName, Table_Type, Parent_Table_Name, Primary_Key, Foreign_Key,
    Biz_Date_Field, Max_Count, System_Id) VALUES ('T_Sale_Order', 'Sales orders', 0, NULL, 'Order_Id', NULL, 'Order_Date', 0, 'SALE');
INSERT OR IGNORE INTO Sys_Backup_Table (Table_Name, Table_CName, Table_Type, Parent_Table_Name, Primary_Key, Foreign_Key,
    Biz_Date_Field, Max_Count, System_Id) VALUES ('T_Sale_Order_Detail', 'Sales order lines', 1, 'T_Sale_Order', 'Detail_Id', 'Order_Id', NULL, 0, 'SALE');
