-- Stand-in for the PC program's download: the item lookup database that the PC program puts on
-- the device as \Backup\BLData\LanveTra_Download.sdf. Laid down with sqlite3 (see README.md);
-- the SQL Server Compact stand-in reads it. Column types are those the stand-in reads back:
-- uniqueidentifier as Guid, bit as Boolean, numeric as Decimal, float as Double, int as Int32.
-- GUIDs are kept as lower-case text, bits as 1 or 0.

CREATE TABLE tblParams (
  Params_ID int NOT NULL PRIMARY KEY,
  Params_LanveTraDBVersion int NULL,
  Params_LastDataRefreshDate datetime NULL,
  Params_CompanyFileUID uniqueidentifier NULL,
  Params_CompanyFileName nvarchar(100) NULL,
  Params_DefaultStocktakeAccountUID uniqueidentifier NULL,
  Params_DefaultStocktakeJobUID uniqueidentifier NULL,
  Params_DefaultAdjustInventoryAccountUID uniqueidentifier NULL,
  Params_DefaultAdjustInventoryJobUID uniqueidentifier NULL
);
INSERT INTO tblParams VALUES (1, 3, '2026-12-01 09:00:00', 'c0000000-0000-0000-0000-000000000001', 'Sample Company File',
  'c0000000-0000-0000-0000-000000000011', 'e0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000012', 'e0000000-0000-0000-0000-000000000002');

CREATE TABLE TblTaxCodes (
  UID uniqueidentifier NOT NULL PRIMARY KEY,
  Code nvarchar(3) NOT NULL,
  Description nvarchar(30) NULL,
  Rate numeric(8,4) NOT NULL,
  IsRateNegative bit NOT NULL
);
INSERT INTO TblTaxCodes VALUES ('a0000000-0000-0000-0000-000000000001', 'GST', 'Goods and Services Tax', 10, 0);
INSERT INTO TblTaxCodes VALUES ('a0000000-0000-0000-0000-000000000002', 'FRE', 'GST Free', 0, 0);

CREATE TABLE tblItems (
  UID uniqueidentifier NOT NULL PRIMARY KEY,
  Number nvarchar(30) NOT NULL,
  Name nvarchar(30) NOT NULL,
  Description nvarchar(255) NULL,
  UseDescription bit NOT NULL,
  Barcode nvarchar(30) NULL,
  IsInventoried bit NOT NULL,
  IsBought bit NOT NULL,
  IsSold bit NOT NULL,
  BaseSellingPrice numeric(13,6) NOT NULL,
  SellingDetails_BaseSellingPrice numeric(13,6) NOT NULL,
  SellingDetails_IsTaxInclusive bit NOT NULL,
  SellingDetails_TaxCode_UID uniqueidentifier NOT NULL,
  SellingDetails_SellingUnitOfMeasure nvarchar(5) NULL,
  BuyingDetails_BuyingUnitOfMeasure nvarchar(5) NULL,
  BuyingDetails_StandardCost numeric(13,6) NOT NULL,
  BuyingDetails_LastPurchasePrice numeric(13,6) NOT NULL,
  BuyingDetails_RestockingInformation_SupplierItemNumber nvarchar(30) NULL,
  CustomField1_Label nvarchar(30) NULL, CustomField1_Value nvarchar(30) NULL,
  CustomField2_Label nvarchar(30) NULL, CustomField2_Value nvarchar(30) NULL,
  CustomField3_Label nvarchar(30) NULL, CustomField3_Value nvarchar(30) NULL,
  CustomList1_Label nvarchar(30) NULL, CustomList1_Value nvarchar(30) NULL,
  CustomList2_Label nvarchar(30) NULL, CustomList2_Value nvarchar(30) NULL,
  CustomList3_Label nvarchar(30) NULL, CustomList3_Value nvarchar(30) NULL,
  QuantityOnHand float NOT NULL,
  QuantityOnOrder float NOT NULL,
  RowVersion nvarchar(30) NULL
);
-- Widget: sold tax inclusive, with a price matrix; found also by custom field 1 and supplier number.
INSERT INTO tblItems VALUES ('b0000000-0000-0000-0000-000000000001', 'WID-001', 'Widget', 'Widget, large blue', 0, '9300000000011', 1, 1, 1,
  11, 11, 1, 'a0000000-0000-0000-0000-000000000001', 'EA', 'EA', 5, 5.5, 'SUP-W1',
  'Shelf', 'SHELF-A1', 'Colour', 'Blue', '', '', 'Group', 'Hardware', '', '', '', '', 25, 10, '1001');
-- Gadget: sold tax exclusive, described by its Description.
INSERT INTO tblItems VALUES ('b0000000-0000-0000-0000-000000000002', 'GAD-002', 'Gadget', 'Gadget with description', 1, '9300000000028', 1, 1, 1,
  20, 20, 0, 'a0000000-0000-0000-0000-000000000001', 'EA', 'BOX', 12, 12.5, 'SUP-G2',
  '', '', '', '', '', '', '', '', '', '', '', '', 8, 0, '1002');
-- Two items that share one barcode.
INSERT INTO tblItems VALUES ('b0000000-0000-0000-0000-000000000003', 'BLT-RED', 'Bolt red', '', 0, '5555', 1, 1, 1,
  1.1, 1.1, 1, 'a0000000-0000-0000-0000-000000000001', 'EA', 'EA', 0.4, 0.45, 'SUP-B3',
  '', '', '', '', '', '', '', '', '', '', '', '', 100, 0, '1003');
INSERT INTO tblItems VALUES ('b0000000-0000-0000-0000-000000000004', 'BLT-BLU', 'Bolt blue', '', 0, '5555', 1, 1, 1,
  1.2, 1.2, 1, 'a0000000-0000-0000-0000-000000000001', 'EA', 'EA', 0.4, 0.45, 'SUP-B4',
  '', '', '', '', '', '', '', '', '', '', '', '', 90, 0, '1004');
-- Stored without the leading zeros its labels carry (scanned as 0004567).
INSERT INTO tblItems VALUES ('b0000000-0000-0000-0000-000000000005', 'NUT-005', 'Nut', '', 0, '4567', 1, 1, 1,
  0.5, 0.5, 1, 'a0000000-0000-0000-0000-000000000002', 'EA', 'EA', 0.1, 0.1, 'SUP-N5',
  '', '', '', '', '', '', '', '', '', '', '', '', 500, 0, '1005');
-- Bought and inventoried, not sold.
INSERT INTO tblItems VALUES ('b0000000-0000-0000-0000-000000000006', 'RAW-006', 'Raw material', '', 0, '9300000000066', 1, 1, 0,
  0, 0, 0, 'a0000000-0000-0000-0000-000000000001', 'KG', 'KG', 2, 2, 'SUP-R6',
  '', '', '', '', '', '', '', '', '', '', '', '', 40, 5, '1006');
-- Not inventoried (a service).
INSERT INTO tblItems VALUES ('b0000000-0000-0000-0000-000000000007', 'SRV-007', 'Service call', '', 0, '9300000000073', 0, 1, 1,
  55, 55, 1, 'a0000000-0000-0000-0000-000000000001', 'HR', 'HR', 0, 0, '',
  '', '', '', '', '', '', '', '', '', '', '', '', 0, 0, '1007');
-- Made here, not bought.
INSERT INTO tblItems VALUES ('b0000000-0000-0000-0000-000000000008', 'KIT-008', 'Assembled kit', '', 0, '9300000000080', 1, 0, 1,
  33, 33, 1, 'a0000000-0000-0000-0000-000000000001', 'EA', 'EA', 15, 0, '',
  '', '', '', '', '', '', '', '', '', '', '', '', 3, 0, '1008');

CREATE TABLE TblItemPriceMatrix (
  ItemUID uniqueidentifier NOT NULL,
  QuantityOver numeric(13,3) NOT NULL,
  LevelA numeric(13,6) NOT NULL, LevelB numeric(13,6) NOT NULL, LevelC numeric(13,6) NOT NULL,
  LevelD numeric(13,6) NOT NULL, LevelE numeric(13,6) NOT NULL, LevelF numeric(13,6) NOT NULL
);
INSERT INTO TblItemPriceMatrix VALUES ('b0000000-0000-0000-0000-000000000001', 0, 11, 10.45, 9.9, 9.9, 9.9, 9.9);
INSERT INTO TblItemPriceMatrix VALUES ('b0000000-0000-0000-0000-000000000001', 10, 10.45, 9.9, 9.35, 9.35, 9.35, 9.35);
INSERT INTO TblItemPriceMatrix VALUES ('b0000000-0000-0000-0000-000000000002', 0, 20, 18, 17, 17, 17, 17);
INSERT INTO TblItemPriceMatrix VALUES ('b0000000-0000-0000-0000-000000000002', 5, 19, 16, 15, 15, 15, 15);

CREATE TABLE TblEmployees (
  UID uniqueidentifier NOT NULL PRIMARY KEY,
  CardID nvarchar(15) NULL,
  FirstName nvarchar(30) NULL,
  LastName nvarchar(50) NOT NULL,
  CompanyName nvarchar(50) NULL
);
INSERT INTO TblEmployees VALUES ('d0000000-0000-0000-0000-000000000001', 'EMP001', 'Mary', 'Jones', 'Sample Hardware');
INSERT INTO TblEmployees VALUES ('d0000000-0000-0000-0000-000000000002', 'EMP002', 'Peter', 'Brown', 'Sample Hardware');

CREATE TABLE TblCustomers (
  UID uniqueidentifier NOT NULL PRIMARY KEY,
  CardID nvarchar(15) NULL,
  IsIndividual bit NOT NULL,
  FirstName nvarchar(30) NULL,
  LastName nvarchar(50) NULL,
  CompanyName nvarchar(50) NULL,
  ItemPriceLevel nvarchar(10) NULL,
  UseCustomerTaxCode bit NOT NULL,
  TaxCode_UID uniqueidentifier NOT NULL,
  FreightTaxCode_UID uniqueidentifier NOT NULL
);
-- An individual on price level B, and a company that uses its own (GST free) tax code.
INSERT INTO TblCustomers VALUES ('f0000000-0000-0000-0000-000000000001', 'CUS001', 1, 'John', 'Smith', '', 'Level B', 0,
  'a0000000-0000-0000-0000-000000000001', 'a0000000-0000-0000-0000-000000000001');
INSERT INTO TblCustomers VALUES ('f0000000-0000-0000-0000-000000000002', 'CUS002', 0, '', '', 'Acme Exports', '', 1,
  'a0000000-0000-0000-0000-000000000002', 'a0000000-0000-0000-0000-000000000002');

CREATE TABLE TblJobs (
  UID uniqueidentifier NOT NULL PRIMARY KEY,
  Number nvarchar(14) NOT NULL,
  Name nvarchar(30) NULL
);
INSERT INTO TblJobs VALUES ('e0000000-0000-0000-0000-000000000001', '100', 'Shop fit-out');
INSERT INTO TblJobs VALUES ('e0000000-0000-0000-0000-000000000002', '200', 'Warehouse');

CREATE TABLE TblPaymentMethods (
  UID uniqueidentifier NOT NULL PRIMARY KEY,
  Name nvarchar(20) NOT NULL
);
INSERT INTO TblPaymentMethods VALUES ('90000000-0000-0000-0000-000000000001', 'Cash');
INSERT INTO TblPaymentMethods VALUES ('90000000-0000-0000-0000-000000000002', 'Credit Card');
INSERT INTO TblPaymentMethods VALUES ('90000000-0000-0000-0000-000000000003', 'Cheque');
