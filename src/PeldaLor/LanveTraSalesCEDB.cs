/*
 * Stores completed sales in a local SQL Server Compact database file and reads them back one at a
 * time. A connection string is built from the folder, file name and password given to the
 * constructor. OpenOrCreateAndOpenDatabase creates the file with four tables and one parameters
 * row when the file is missing, then opens the connection held in fsqlCeConnection, which the
 * insert, search and read methods all use. InsertOneItemSale writes a master row, its detail rows
 * and its payment rows in one transaction, and links the children through the master's identity
 * value. For reading, GetSalesCount must run first to record the count and ID range; the First,
 * Last, Prev and Next methods then move a cursor ID inside that range, and ReadOneItemSale reloads
 * the master, detail and payment rows for that ID. Errors go to SQLCEGen.ShowErrors or a message
 * box and come back as false or null rather than as exceptions.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.IO;           // for Directory and File


namespace PeldaLor
{
	/// <summary>
	/// A SQL CE database management class that saves ItemSales to the LanveTra
    /// sales database for later upload.
	/// </summary>
	public class LanveTraSalesCEDB
	{
        /// <summary>
        /// Folder part of the database path, set once in the constructor and joined with the file
        /// name in GetLanveTraSalesDBPathAndFilename.
        /// </summary>
        private string dataPath;
        /// <summary>
        /// File name part of the database path; it is combined with dataPath on every use, so the
        /// full path is never cached.
        /// </summary>
        private string lanveTraSalesDBFilename;
        /// <summary>
        /// Placed as PWD in every connection string, so the same value both sets the password when
        /// the file is created and is needed to open it later.
        /// </summary>
        private string databasePassword;
        /// <summary>
        /// Shared connection for inserts, searches and reads. It stays null until
        /// GetSQLCeConnection or Open runs, and the insert and read methods dereference it without
        /// a null check, so Open or OpenOrCreateAndOpenDatabase must succeed before they are
        /// called.
        /// </summary>
        private SqlCeConnection fsqlCeConnection;

        // Stats fields
        private int fTotSales;
        /// <summary>
        /// Lowest SaleMast_ID found by GetSalesCount, which also fills the sale count just above;
        /// both stay 0 when the master table is empty or the count query fails.
        /// </summary>
        private int fMinSalesID;
        /// <summary>
        /// Highest SaleMast_ID found by GetSalesCount; the Next method never moves the cursor past
        /// this value.
        /// </summary>
        private int fMaxSalesID;
        /// <summary>
        /// ID of the sale the navigation methods read last. Only the First, Last, Prev and Next
        /// methods set it, and each keeps it between fMinSalesID and fMaxSalesID. GetSalesCount
        /// does not reset it.
        /// </summary>
        private int fCurrSalesID; // Current position in file

        /// <summary>
        /// Starts at -1 and is read and written through LastInsertedRecID.
        /// </summary>
        private int fLastInsertedMastID = -1;




        /// <summary>
        /// Only stores the three values. No file or connection is touched here, so a wrong folder,
        /// name or password shows up first at Open, TestConnection or database creation.
        /// </summary>
        public LanveTraSalesCEDB(string DataPath, string LanveTraSalesDBFilename, string DatabasePassword)
        {
            dataPath = DataPath;
            lanveTraSalesDBFilename = LanveTraSalesDBFilename;
            databasePassword = DatabasePassword;
        }

        // Handy Read-only Properties
        public string GetLanveTraSalesDBPathAndFilename
        {
            // Path.Combine joins the two parts with a separator when needed, so a folder "data"
            // and a file "sales.sdf" give "data\sales.sdf"; if the file name is itself a rooted
            // path, the folder is ignored and the file name is returned alone.
            get { return System.IO.Path.Combine(dataPath, lanveTraSalesDBFilename); }
        }

        /// <summary>
        /// Gives read and write access to fLastInsertedMastID.
        /// </summary>
        public int LastInsertedRecID
        {
            get { return fLastInsertedMastID; }
            set { fLastInsertedMastID = value; }
        }

        private string GetConnectionString()
        {
            // Both SqlCeEngine in CreateDatabase and every SqlCeConnection use this string.
            // Persist Security Info=False keeps the password out of the connection's
            // ConnectionString once the connection is open.
            return string.Format("Data Source={0};PWD={1};Persist Security Info=False;", GetLanveTraSalesDBPathAndFilename, databasePassword);
        }


        /// <summary>
        /// Opens and closes a separate, throwaway connection to check that the file exists and the
        /// password is accepted. It leaves fsqlCeConnection untouched, so a true result does not
        /// mean Open has been called.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                SqlCeConnection sqlCeConnection = new SqlCeConnection(GetConnectionString());
                sqlCeConnection.Open();
                sqlCeConnection.Close();
                return true;
            }
            catch (SqlCeException sqlex)
            {
                // A SqlCeException is routed to SQLCEGen.ShowErrors, which receives the exception
                // together with a label naming the caller; other exceptions fall through to the
                // generic message box below.
                SQLCEGen.ShowErrors("LanveTraSales TestConnection", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Failed to Connect to LanveTraSales Database: " + ex.Message,
                                                     "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Builds the SqlCeConnection object but does not open it. Open calls this when
        /// fsqlCeConnection is null, and the object is then kept for the life of the instance.
        /// </summary>
        public bool GetSQLCeConnection()
        {
            try
            {
                fsqlCeConnection = new SqlCeConnection(GetConnectionString());
                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("LanveTraSales GetSQLCeConnection", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Failed to Connect to LanveTraSales Database: " + ex.Message,
                                                     "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                // Clearing the field on failure means the next Open call takes the null branch
                // again and retries building the connection.
                fsqlCeConnection = null;
                return false;
            }
        }

        /// <summary>
        /// Returns true at once when the shared connection is already open. A connection that
        /// exists but was closed, for example by Close, is reopened as the same object; a null
        /// field is first filled by GetSQLCeConnection. So calling Open several times in a row is
        /// harmless.
        /// </summary>
        public bool Open()
        {
            if (fsqlCeConnection != null)
            {
                if (fsqlCeConnection.State == ConnectionState.Open)
                    return true;
            }
            else
            {
                // If the connection object cannot be built there is nothing to open; the error has
                // already been reported by GetSQLCeConnection.
                if (!GetSQLCeConnection())
                    return false;
            }

            try
            {
                // Reached both for a freshly built connection and for one that exists in a closed
                // state.
                fsqlCeConnection.Open();
                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("LanveTraSales Open", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Failed to Open LanveTraSales Database: " + ex.Message,
                                                     "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        

        /// <summary>
        /// Closes the shared connection but keeps the object, so a later Open reopens it rather
        /// than building a new one. Does nothing if no connection was ever created.
        /// </summary>
        public void Close()
        {
            if (fsqlCeConnection == null)
                    return;

            fsqlCeConnection.Close();
        }


        /// <summary>
        /// Runs one statement that returns no rows on the connection the caller passes in. The
        /// create-table methods use it for their DDL steps. CallingFuncIdentStr only labels the
        /// error report. The command is disposed by the using block on every path, and errors
        /// become a false return.
        /// </summary>
        public static bool DoOneCommand(string CallingFuncIdentStr, string sqlCmdStr, SqlCeConnection sqlCeConnection )
        {
            using (SqlCeCommand cmd = new SqlCeCommand(sqlCmdStr, sqlCeConnection ))
                {
                    try
                    {
                        cmd.ExecuteNonQuery();
                        return true;
                    }
                    catch (SqlCeException sqlex)
                    {
                        SQLCEGen.ShowErrors("LanveTraSales DoOneCommand " + CallingFuncIdentStr, sqlex);
                        return false;
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Error in " + CallingFuncIdentStr + ": " + ex.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
        }


         /// <summary>
         /// Creates the sales master table on the given, already open connection in two steps, the
         /// table and then its primary key on SaleMast_ID. It returns false at the first step that
         /// fails.
         /// </summary>
         public bool CreateTblSalesMaster(SqlCeConnection sqlCeConnection)
        {
            string sqlCmdStr = @"
                CREATE TABLE [TblSalesMaster] (
                  [SaleMast_ID] int IDENTITY (1,1) NOT NULL
                , [SaleMast_DateTime] datetime NOT NULL
                , [SaleMast_FuncType] int NOT NULL
                , [SaleMast_EmpUID] uniqueidentifier NOT NULL
                , [SaleMast_CustUID] uniqueidentifier NOT NULL
                , [SaleMast_InvoiceNumber] nvarchar(8) NULL
                , [SaleMast_CustPONumber] nvarchar(20) NULL
                , [SaleMast_IsTaxInclusive] bit NOT NULL
                , [SaleMast_FreightEx] numeric(13,6) NULL
                , [SaleMast_FreightInc] numeric(13,6) NOT NULL
                , [SaleMast_FreightTaxCodeUID] uniqueidentifier NOT NULL
                , [SaleMast_FreightTaxCode] nvarchar(8) NOT NULL
                , [SaleMast_FreightTaxRate] numeric(8,4) NOT NULL
                , [SaleMast_SubTotalEx] numeric(13,6) NOT NULL
                , [SaleMast_SubTotalInc] numeric(13,6) NOT NULL
                , [SaleMast_TotalEx] numeric(13,6) NOT NULL
                , [SaleMast_TotalInc] numeric(13,6) NOT NULL
                , [SaleMast_TotalTax] numeric(13,6) NOT NULL
                , [SaleMast_TotalTendered] numeric(13,6) NOT NULL
                , [SaleMast_Deleted] bit NOT NULL
                )";

                // IDENTITY(1,1) numbers master rows 1, 2, 3 and so on. These values are what
                // InsertOneSaleMasterRec reads back, what the detail and payment rows store as
                // their master ID, and what the navigation cursor steps through.
                if (!DoOneCommand("CreateTblScanned Tbl", sqlCmdStr, sqlCeConnection))
                    return false;

                // The primary key is added as a second statement after the table exists, on the
                // same identity column.
                if (!DoOneCommand("CreateTblScanned Idx 1",
                                  "ALTER TABLE [TblSalesMaster] ADD CONSTRAINT [PK_TblSalesMaster] PRIMARY KEY ([SaleMast_ID])",
                                  sqlCeConnection))
                    return false;

                return true;
        }


         /// <summary>
         /// Creates the sales detail table. Its own SaleDet_ID is an identity, but the primary key
         /// is the pair of master ID and line number.
         /// </summary>
         public bool CreateTblSalesDetail(SqlCeConnection sqlCeConnection)
         {
             string sqlCmdStr = @"
                CREATE TABLE [TblSalesDetail] (
                  [SaleDet_ID] int IDENTITY (1,1) NOT NULL
                , [SaleDet_MastID] int NOT NULL
                , [SaleDet_LineNb] int NOT NULL
                , [SaleDet_ItemUID] uniqueidentifier NOT NULL
                , [SaleDet_ItemNumber] nvarchar(30) NOT NULL
                , [SaleDet_ItemBarcode] nvarchar(30) NOT NULL
                , [SaleDet_Quantity] numeric(13,6) NOT NULL
                , [SaleDet_UnitPriceEx] numeric(13,6) NOT NULL
                , [SaleDet_UnitPriceInc] numeric(13,6) NOT NULL
                , [SaleDet_DiscountPercent] numeric(8,4) NOT NULL
                , [SaleDet_TotalEx] numeric(13,6) NOT NULL
                , [SaleDet_TotalInc] numeric(13,6) NOT NULL
                , [SaleDet_JobUID] uniqueidentifier NULL
                , [SaleDet_JobNumber] nvarchar(14) NULL
                , [SaleDet_TaxCodeUID] uniqueidentifier NOT NULL
                , [SaleDet_TaxCode] nvarchar(3) NOT NULL
                , [SaleDet_TaxRate] numeric(8,4) NOT NULL
                , [SaleDet_Deleted] bit NOT NULL
                )";

             if (!DoOneCommand("CreateTblScanned Tbl", sqlCmdStr, sqlCeConnection))
                 return false;

             if (!DoOneCommand("CreateTblScanned Idx 1",
                               "ALTER TABLE [TblSalesDetail] ADD CONSTRAINT [PK_TblSalesDetail] PRIMARY KEY ([SaleDet_MastID], [SaleDet_LineNb])",
                               sqlCeConnection))
                 return false;

             return true;
         }


         /// <summary>
         /// Creates the customer payment table. Unlike the detail table, its key is the CustPay_ID
         /// identity alone, so two payment rows of one sale may share a line number.
         /// </summary>
         public bool CreateTblCustomerPayment(SqlCeConnection sqlCeConnection)
         {
             // CustPay_AmountReceived is numeric(13,2), two decimal places, while the money
             // columns of the master and detail tables are numeric(13,6).
             string sqlCmdStr = @"
                CREATE TABLE [TblCustomerPayment] (
                  [CustPay_ID] int IDENTITY (1,1) NOT NULL
                , [CustPay_SaleMastID] int NOT NULL
                , [CustPay_LineNb] int NOT NULL
                , [CustPay_AccountUID] uniqueidentifier NOT NULL
                , [CustPay_CustUID] uniqueidentifier NOT NULL
                , [CustPay_ReceiptNumber] nvarchar(8) NOT NULL
                , [CustPay_DateTime] datetime NOT NULL
                , [CustPay_AmountReceived] numeric(13,2) NOT NULL
                , [CustPay_PaymentMethod] nvarchar(20) NOT NULL
                , [CustPay_Deleted] bit NOT NULL
                )";

             if (!DoOneCommand("CreateTblScanned Tbl", sqlCmdStr, sqlCeConnection))
                 return false;

             if (!DoOneCommand("CreateTblScanned Idx 1",
                               "ALTER TABLE [TblCustomerPayment] ADD CONSTRAINT [PK_TblCustomerPayment] PRIMARY KEY ([CustPay_ID])",
                               sqlCeConnection))
                 return false;

             return true;
         }


         /// <summary>
         /// Creates the one-row parameters table. Params_ID is not an identity, so its value comes
         /// from the downloaded row in InsertOneParamsRec; GetParamsRec only looks for Params_ID =
         /// 1, so that row must carry 1 to be found again.
         /// </summary>
         public bool CreateTblParams(SqlCeConnection sqlCeConnection)
         {
                string sqlCmdStr = @"
                CREATE TABLE [TblParams] (
                  [Params_ID] int NOT NULL
                , [Params_LanveTraDBVersion] int NULL
                , [Params_LastDataRefreshDate] datetime NULL
                , [Params_CompanyFileUID] uniqueidentifier NULL
                , [Params_CompanyFileName] nvarchar(100) NULL
                , [Params_DefaultStocktakeAccountUID] uniqueidentifier NULL
                , [Params_DefaultStocktakeJobUID] uniqueidentifier NULL
                , [Params_DefaultAdjustInventoryAccountUID] uniqueidentifier NULL
                , [Params_DefaultAdjustInventoryJobUID] uniqueidentifier NULL
                )";

                if (!DoOneCommand("CreateTblParams Tbl", sqlCmdStr, sqlCeConnection))
                    return false;

                if (!DoOneCommand("CreateTblParams Idx 1",
                                  "ALTER TABLE [TblParams] ADD CONSTRAINT [PK__TblParams__00000000000002F2] PRIMARY KEY ([Params_ID])",
                                  sqlCeConnection))
                    return false;

                // A unique index on Params_ID is added in addition to the primary key on that
                // column.
                if (!DoOneCommand("CreateTblParams Idx 2",
                                  "CREATE UNIQUE INDEX [UQ__TblParams__00000000000002F7] ON [TblParams] ([Params_ID] ASC)",
                                  sqlCeConnection))
                    return false;

                return true;
        }
        
          
        /// <summary>
        /// Creates a new database file and fills it. SqlCeEngine writes the empty file with the
        /// password from the connection string; a separate connection, disposed by the using block,
        /// then creates the four tables in order and inserts the parameters row. Each step runs
        /// only if every earlier one returned true, so the first failure stops the chain and its
        /// result is returned.
        /// </summary>
        private bool CreateDatabase(DataRow DownloadParamsRec)
        {
            try
            {
                // Create the database file.
                using (SqlCeEngine sqlCeDB = new SqlCeEngine(GetConnectionString()))
                    sqlCeDB.CreateDatabase();

                // Ceate the table in the database.
                using (SqlCeConnection sqlCeConnection = new SqlCeConnection(GetConnectionString()))
                {
                    try
                    {
                        // This is a local connection of its own, not fsqlCeConnection; the shared
                        // connection is opened afterwards by OpenOrCreateAndOpenDatabase.
                        sqlCeConnection.Open();

                        bool result;
                        result = CreateTblSalesMaster(sqlCeConnection);

                        if (result)
                            result = CreateTblSalesDetail(sqlCeConnection);

                        if (result)
                            result = CreateTblCustomerPayment(sqlCeConnection);

                        if (result)
                            result = CreateTblParams(sqlCeConnection);

                        // The parameters row is inserted last, on the same local connection and
                        // outside any transaction.
                        if (result)
                            result = InsertOneParamsRec(sqlCeConnection, DownloadParamsRec);


                        return result;
                    }
                    catch (SqlCeException sqlex)
                    {
                        SQLCEGen.ShowErrors("LanveTraSales CreateDatabase", sqlex);
                        return false;
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Error in LanveTraSales CreateDatabase. Failed to Open Database: " + GetLanveTraSalesDBPathAndFilename + "  " + ex.Message,
                                                     "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
            }
            catch (SqlCeException sqlex)
            {
                // This outer handler catches failures of the file creation itself; failures once
                // the file exists are caught by the inner handlers, which name the open step
                // instead.
                SQLCEGen.ShowErrors("LanveTraSales CreateDatabase2", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error in CreateDatabase. Failed to Create Database: " + GetLanveTraSalesDBPathAndFilename + "  " + ex.Message,
                                                     "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Removes the database file if it exists. A missing file counts as success; only an
        /// exception from the delete, for example while a connection still holds the file, gives
        /// false.
        /// </summary>
        private bool DeleteDatabaseFile()
        {
            try
            {
                if (System.IO.File.Exists(GetLanveTraSalesDBPathAndFilename))
                    System.IO.File.Delete(GetLanveTraSalesDBPathAndFilename);

                return true;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Failed to delete Database: " + GetLanveTraSalesDBPathAndFilename + "  " + ex.Message,
                                                     "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

        }

        /// <summary>
        /// Presence of the file is the only test: a missing file is created from DownloadParamsRec,
        /// while an existing file is opened as it is and DownloadParamsRec is not used. The shared
        /// connection is then opened through Open.
        /// </summary>
        public bool OpenOrCreateAndOpenDatabase(DataRow DownloadParamsRec)
        {
            if (!System.IO.File.Exists(GetLanveTraSalesDBPathAndFilename))
            {
                if (!CreateDatabase(DownloadParamsRec))
                    return false;
            }

            return Open();
        }

        
        /// <summary>
        /// Fills a fresh command with the master INSERT text and one typed parameter per
        /// placeholder, then prepares it. SaleMast_ID is left out of the column list because the
        /// identity supplies it. InsertOneSaleMasterRec calls this on a new command for each sale,
        /// so parameters are never added twice to the same command.
        /// </summary>
        public bool PrepareInsertOneSalesMasterQuery (ref SqlCeCommand cmdSqlInsert)
        {
            try
            {
                cmdSqlInsert.CommandText = @"
                    INSERT INTO [TblSalesMaster]
                    (
                        SaleMast_DateTime, 
                        SaleMast_FuncType,
                        SaleMast_EmpUID, 
                        SaleMast_CustUID, 
                        SaleMast_InvoiceNumber, 
                        SaleMast_CustPONumber, 
                        SaleMast_IsTaxInclusive,
                        SaleMast_FreightEx,
                        SaleMast_FreightInc, 
                        SaleMast_FreightTaxCodeUID, 
                        SaleMast_FreightTaxCode,
                        SaleMast_FreightTaxRate,
                        SaleMast_SubTotalEx,
                        SaleMast_SubTotalInc,
                        SaleMast_TotalEx,
                        SaleMast_TotalInc,
                        SaleMast_TotalTax,
                        SaleMast_TotalTendered,
                        SaleMast_Deleted)
                    VALUES 
                    (
                        @SaleMast_DateTime,
                        @SaleMast_FuncType, 
                        @SaleMast_EmpUID, 
                        @SaleMast_CustUID, 
                        @SaleMast_InvoiceNumber, 
                        @SaleMast_CustPONumber, 
                        @SaleMast_IsTaxInclusive,
                        @SaleMast_FreightEx,
                        @SaleMast_FreightInc, 
                        @SaleMast_FreightTaxCodeUID, 
                        @SaleMast_FreightTaxCode,
                        @SaleMast_FreightTaxRate,
                        @SaleMast_SubTotalEx,
                        @SaleMast_SubTotalInc,
                        @SaleMast_TotalEx,
                        @SaleMast_TotalInc,
                        @SaleMast_TotalTax,
                        @SaleMast_TotalTendered,
                        @SaleMast_Deleted)
                    ";

                // Parameter types follow the column types in CreateTblSalesMaster: datetime, int,
                // uniqueidentifier, bit and numeric map to DateTime, Int, UniqueIdentifier, Bit
                // and Decimal.
                cmdSqlInsert.Parameters.Add("SaleMast_DateTime", SqlDbType.DateTime);
                cmdSqlInsert.Parameters.Add("SaleMast_FuncType", SqlDbType.Int);
                cmdSqlInsert.Parameters.Add("SaleMast_EmpUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("SaleMast_CustUID", SqlDbType.UniqueIdentifier);
                // The NVarChar sizes 8 and 20 match the column widths of the invoice number and
                // customer order number.
                cmdSqlInsert.Parameters.Add("SaleMast_InvoiceNumber", SqlDbType.NVarChar, 8);
                cmdSqlInsert.Parameters.Add("SaleMast_CustPONumber", SqlDbType.NVarChar, 20);
                cmdSqlInsert.Parameters.Add("SaleMast_IsTaxInclusive", SqlDbType.Bit);
                cmdSqlInsert.Parameters.Add("SaleMast_FreightEx", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_FreightInc", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_FreightTaxCodeUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("SaleMast_FreightTaxCode", SqlDbType.NVarChar, 8);
                cmdSqlInsert.Parameters.Add("SaleMast_FreightTaxRate", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_SubTotalEx", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_SubTotalInc", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_TotalEx", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_TotalInc", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_TotalTax", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_TotalTendered", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleMast_Deleted", SqlDbType.Bit);

                // Prepare runs after all parameters exist because the statement is compiled
                // against their declared types.
                cmdSqlInsert.Prepare();
                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("PrepareInsertOneSalesMasterQuery", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in PrepareInsertOneSalesMasterQuery: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }


        /// <summary>
        /// Same pattern as the master query for the detail table: SaleDet_ID is supplied by the
        /// identity and is not listed, while SaleDet_MastID is an ordinary parameter the caller
        /// fills with the master's new ID.
        /// </summary>
        public bool PrepareInsertOneSalesDetailQuery(ref SqlCeCommand cmdSqlInsert)
        {
            try
            {
                cmdSqlInsert.CommandText = @"
                    INSERT INTO [TblSalesDetail]
                    (
                        SaleDet_MastID, 
                        SaleDet_LineNb, 
                        SaleDet_ItemUID, 
                        SaleDet_ItemNumber, 
                        SaleDet_ItemBarcode, 
                        SaleDet_Quantity,
                        SaleDet_UnitPriceEx, 
                        SaleDet_UnitPriceInc, 
                        SaleDet_DiscountPercent, 
                        SaleDet_TotalEx, 
                        SaleDet_TotalInc, 
                        SaleDet_JobUID, 
                        SaleDet_JobNumber, 
                        SaleDet_TaxCodeUID, 
                        SaleDet_TaxCode, 
                        SaleDet_TaxRate, 
                        SaleDet_Deleted)
                    VALUES 
                    (
                        @SaleDet_MastID, 
                        @SaleDet_LineNb, 
                        @SaleDet_ItemUID, 
                        @SaleDet_ItemNumber, 
                        @SaleDet_ItemBarcode, 
                        @SaleDet_Quantity,
                        @SaleDet_UnitPriceEx, 
                        @SaleDet_UnitPriceInc, 
                        @SaleDet_DiscountPercent, 
                        @SaleDet_TotalEx, 
                        @SaleDet_TotalInc, 
                        @SaleDet_JobUID, 
                        @SaleDet_JobNumber, 
                        @SaleDet_TaxCodeUID, 
                        @SaleDet_TaxCode, 
                        @SaleDet_TaxRate, 
                        @SaleDet_Deleted)
                    ";

                cmdSqlInsert.Parameters.Add("SaleDet_MastID", SqlDbType.Int);
                cmdSqlInsert.Parameters.Add("SaleDet_LineNb", SqlDbType.Int);
                cmdSqlInsert.Parameters.Add("SaleDet_ItemUID", SqlDbType.UniqueIdentifier);
                // Sizes 30, 30, 14 and 3 for the text parameters match the widths of the item
                // number, barcode, job number and tax code columns.
                cmdSqlInsert.Parameters.Add("SaleDet_ItemNumber", SqlDbType.NVarChar, 30);
                cmdSqlInsert.Parameters.Add("SaleDet_ItemBarcode", SqlDbType.NVarChar, 30);
                cmdSqlInsert.Parameters.Add("SaleDet_Quantity", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleDet_UnitPriceEx", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleDet_UnitPriceInc", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleDet_DiscountPercent", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleDet_TotalEx", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleDet_TotalInc", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleDet_JobUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("SaleDet_JobNumber", SqlDbType.NVarChar, 14);
                cmdSqlInsert.Parameters.Add("SaleDet_TaxCodeUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("SaleDet_TaxCode", SqlDbType.NVarChar, 3);
                cmdSqlInsert.Parameters.Add("SaleDet_TaxRate", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("SaleDet_Deleted", SqlDbType.Bit);

                cmdSqlInsert.Prepare();
                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("PrepareInsertOneSalesDetailQuery", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in PrepareInsertOneSalesDetailQuery: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }


        /// <summary>
        /// Same pattern for payments: CustPay_ID is left to the identity, and CustPay_SaleMastID is
        /// filled by the caller with the master's new ID.
        /// </summary>
        public bool PrepareInsertOneCustomerPaymentQuery(ref SqlCeCommand cmdSqlInsert)
        {
            try
            {
                cmdSqlInsert.CommandText = @"
                    INSERT INTO [TblCustomerPayment]
                    (CustPay_SaleMastID, CustPay_LineNb, CustPay_AccountUID, CustPay_CustUID, CustPay_ReceiptNumber, CustPay_DateTime, CustPay_AmountReceived, CustPay_PaymentMethod, CustPay_Deleted)
                    VALUES 
                    (@CustPay_SaleMastID, @CustPay_LineNb, @CustPay_AccountUID, @CustPay_CustUID, @CustPay_ReceiptNumber, @CustPay_DateTime, @CustPay_AmountReceived, @CustPay_PaymentMethod, @CustPay_Deleted)
                    ";

                cmdSqlInsert.Parameters.Add("CustPay_SaleMastID", SqlDbType.Int);
                cmdSqlInsert.Parameters.Add("CustPay_LineNb", SqlDbType.Int);
                cmdSqlInsert.Parameters.Add("CustPay_AccountUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("CustPay_CustUID", SqlDbType.UniqueIdentifier);
                // Sizes 8 and 20 match the receipt number and payment method columns.
                cmdSqlInsert.Parameters.Add("CustPay_ReceiptNumber", SqlDbType.NVarChar, 8);
                cmdSqlInsert.Parameters.Add("CustPay_DateTime", SqlDbType.DateTime);
                cmdSqlInsert.Parameters.Add("CustPay_AmountReceived", SqlDbType.Decimal);
                cmdSqlInsert.Parameters.Add("CustPay_PaymentMethod", SqlDbType.NVarChar, 20);
                cmdSqlInsert.Parameters.Add("CustPay_Deleted", SqlDbType.Bit);

                cmdSqlInsert.Prepare();
                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("PrepareInsertOneCustomerPaymentQuery", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in PrepareInsertOneCustomerPaymentQuery: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }


        
        /// <summary>
        /// Inserts one master row inside the caller's transaction and returns its new identity
        /// through saleMasterID. The out value is set to -1 first, so it stays -1 on every failure
        /// path. The command comes from the shared connection and must carry the transaction, since
        /// a command on a connection with an open transaction has to be enlisted in it.
        /// </summary>
        public bool InsertOneSaleMasterRec(SqlCeTransaction sqlCeTransaction, SalesTransaction.ItemSaleMasterMemRecord saleMaster,
                                            out int saleMasterID)
        {
            saleMasterID = -1;
            SqlCeCommand cmdSqlInsert = fsqlCeConnection.CreateCommand();
            cmdSqlInsert.Transaction = sqlCeTransaction;

            try
            {
                if (!PrepareInsertOneSalesMasterQuery(ref cmdSqlInsert))
                    return false;

                // Each field of the in-memory master record goes into the parameter of the same
                // name; SaleMast_ID is not copied because the table assigns it.
                cmdSqlInsert.Parameters["@SaleMast_DateTime"].Value = saleMaster.SaleMast_DateTime;
                cmdSqlInsert.Parameters["@SaleMast_FuncType"].Value = saleMaster.SaleMast_FuncType;
                cmdSqlInsert.Parameters["@SaleMast_EmpUID"].Value = saleMaster.SaleMast_EmpUID;
                cmdSqlInsert.Parameters["@SaleMast_CustUID"].Value = saleMaster.SaleMast_CustUID;
                cmdSqlInsert.Parameters["@SaleMast_InvoiceNumber"].Value = saleMaster.SaleMast_InvoiceNumber;
                cmdSqlInsert.Parameters["@SaleMast_CustPONumber"].Value = saleMaster.SaleMast_CustPONumber;
                cmdSqlInsert.Parameters["@SaleMast_IsTaxInclusive"].Value = saleMaster.SaleMast_IsTaxInclusive;
                cmdSqlInsert.Parameters["@SaleMast_FreightEx"].Value = saleMaster.SaleMast_FreightEx;
                cmdSqlInsert.Parameters["@SaleMast_FreightInc"].Value = saleMaster.SaleMast_FreightInc;
                cmdSqlInsert.Parameters["@SaleMast_FreightTaxCodeUID"].Value = saleMaster.SaleMast_FreightTaxCodeUID;
                cmdSqlInsert.Parameters["@SaleMast_FreightTaxCode"].Value = saleMaster.SaleMast_FreightTaxCode;
                cmdSqlInsert.Parameters["@SaleMast_FreightTaxRate"].Value = saleMaster.SaleMast_FreightTaxRate;
                cmdSqlInsert.Parameters["@SaleMast_SubTotalEx"].Value = saleMaster.SaleMast_SubTotalEx;
                cmdSqlInsert.Parameters["@SaleMast_SubTotalInc"].Value = saleMaster.SaleMast_SubTotalInc;
                cmdSqlInsert.Parameters["@SaleMast_TotalEx"].Value = saleMaster.SaleMast_TotalEx;
                cmdSqlInsert.Parameters["@SaleMast_TotalInc"].Value = saleMaster.SaleMast_TotalInc;
                cmdSqlInsert.Parameters["@SaleMast_TotalTax"].Value = saleMaster.SaleMast_TotalTax;
                cmdSqlInsert.Parameters["@SaleMast_TotalTendered"].Value = saleMaster.SaleMast_TotalTendered;
                cmdSqlInsert.Parameters["@SaleMast_Deleted"].Value = saleMaster.SaleMast_Deleted;

                cmdSqlInsert.ExecuteNonQuery();

                // The same command, still on this connection and transaction, is reused to read
                // @@IDENTITY, the last identity value generated on the connection. It runs
                // straight after the master insert and before any detail row, so the value is the
                // new master ID: if the highest existing ID is 41, the new row and saleMasterID
                // are 42.
                cmdSqlInsert.CommandText = "SELECT @@IDENTITY AS SalesMasterID";
                object result = cmdSqlInsert.ExecuteScalar();
                // Convert.ToInt32 is used instead of a cast because the boxed type of the scalar
                // need not be int.
                saleMasterID = Convert.ToInt32(result);

                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("InsertOneSaleMasterRec", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in InsertOneSaleMasterRec: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                // Disposal sits in finally so the command is released on every path, including the
                // early false return when preparing fails.
                cmdSqlInsert.Dispose();
            }
        }


        /// <summary>
        /// Inserts one detail line inside the caller's transaction. The master ID comes from the
        /// saleMasterID argument, not from the record's own SaleDet_MastID field, so lines always
        /// point at the master row just written.
        /// </summary>
        public bool InsertOneSaleDetailRec(SqlCeTransaction sqlCeTransaction, SalesTransaction.ItemSaleDetailMemRecord saleDetail,
                                            int saleMasterID)
        {
            SqlCeCommand cmdSqlInsert = fsqlCeConnection.CreateCommand();
            cmdSqlInsert.Transaction = sqlCeTransaction;

            try
            {
                if (!PrepareInsertOneSalesDetailQuery(ref cmdSqlInsert))
                    return false;

                // saleMasterID is the value InsertOneSaleMasterRec read back through @@IDENTITY.
                cmdSqlInsert.Parameters["@SaleDet_MastID"].Value = saleMasterID;
                cmdSqlInsert.Parameters["@SaleDet_LineNb"].Value = saleDetail.SaleDet_LineNb;
                cmdSqlInsert.Parameters["@SaleDet_ItemUID"].Value = saleDetail.SaleDet_ItemUID;
                cmdSqlInsert.Parameters["@SaleDet_ItemNumber"].Value = saleDetail.SaleDet_ItemNumber;
                cmdSqlInsert.Parameters["@SaleDet_ItemBarcode"].Value = saleDetail.SaleDet_ItemBarcode;
                cmdSqlInsert.Parameters["@SaleDet_Quantity"].Value = saleDetail.SaleDet_Quantity;
                cmdSqlInsert.Parameters["@SaleDet_UnitPriceEx"].Value = saleDetail.SaleDet_UnitPriceEx;
                cmdSqlInsert.Parameters["@SaleDet_UnitPriceInc"].Value = saleDetail.SaleDet_UnitPriceInc;
                cmdSqlInsert.Parameters["@SaleDet_DiscountPercent"].Value = saleDetail.SaleDet_DiscountPercent;
                cmdSqlInsert.Parameters["@SaleDet_TotalEx"].Value = saleDetail.SaleDet_TotalEx;
                cmdSqlInsert.Parameters["@SaleDet_TotalInc"].Value = saleDetail.SaleDet_TotalInc;
                cmdSqlInsert.Parameters["@SaleDet_JobUID"].Value = saleDetail.SaleDet_JobUID;
                cmdSqlInsert.Parameters["@SaleDet_JobNumber"].Value = saleDetail.SaleDet_JobNumber;
                cmdSqlInsert.Parameters["@SaleDet_TaxCodeUID"].Value = saleDetail.SaleDet_TaxCodeUID;
                cmdSqlInsert.Parameters["@SaleDet_TaxCode"].Value = saleDetail.SaleDet_TaxCode;
                cmdSqlInsert.Parameters["@SaleDet_TaxRate"].Value = saleDetail.SaleDet_TaxRate;
                cmdSqlInsert.Parameters["@SaleDet_Deleted"].Value = saleDetail.SaleDet_Deleted;

                cmdSqlInsert.ExecuteNonQuery();

                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("InsertOneSaleDetailRec", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in InsertOneSaleDetailRec: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                cmdSqlInsert.Dispose();
            }
        }


        /// <summary>
        /// Inserts one payment row inside the caller's transaction, linked to the master through
        /// the saleMasterID argument rather than through any ID stored in the payment record.
        /// </summary>
        public bool InsertOneCustPaymentRec(SqlCeTransaction sqlCeTransaction, SalesTransaction.CustomerPaymentMemRecord custPayment,
                                            int saleMasterID)
        {
            SqlCeCommand cmdSqlInsert = fsqlCeConnection.CreateCommand();
            cmdSqlInsert.Transaction = sqlCeTransaction;

            try
            {
                if (!PrepareInsertOneCustomerPaymentQuery(ref cmdSqlInsert))
                    return false;

                cmdSqlInsert.Parameters["@CustPay_SaleMastID"].Value = saleMasterID;
                cmdSqlInsert.Parameters["@CustPay_LineNb"].Value = custPayment.CustPay_LineNb;
                cmdSqlInsert.Parameters["@CustPay_AccountUID"].Value = custPayment.CustPay_AccountUID;
                cmdSqlInsert.Parameters["@CustPay_CustUID"].Value = custPayment.CustPay_CustUID;
                cmdSqlInsert.Parameters["@CustPay_ReceiptNumber"].Value = custPayment.CustPay_ReceiptNumber;
                cmdSqlInsert.Parameters["@CustPay_DateTime"].Value = custPayment.CustPay_DateTime;
                cmdSqlInsert.Parameters["@CustPay_AmountReceived"].Value = custPayment.CustPay_AmountReceived;
                cmdSqlInsert.Parameters["@CustPay_PaymentMethod"].Value = custPayment.CustPay_PaymentMethod;
                cmdSqlInsert.Parameters["@CustPay_Deleted"].Value = custPayment.CustPay_Deleted;

                cmdSqlInsert.ExecuteNonQuery();

                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("InsertOneCustPaymentRec", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in InsertOneCustPaymentRec: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                cmdSqlInsert.Dispose();
            }
        }


        /// <summary>
        /// Saves one whole sale atomically. The master row goes first because its identity value is
        /// needed by every detail and payment row; then all detail lines, then all payments. Any
        /// false result rolls back everything written so far, so no partial sale stays in the file.
        /// Empty detail or payment lists simply skip their loops, and the master alone is
        /// committed. fsqlCeConnection must already be open.
        /// </summary>
        public bool InsertOneItemSale(SalesTransaction ItemSale)
        {
            int saleMasterID;

            // The transaction is started on the shared connection, and each insert method sets it
            // on its own command.
            SqlCeTransaction sqlCeTransaction = fsqlCeConnection.BeginTransaction();

            if (!InsertOneSaleMasterRec(sqlCeTransaction, ItemSale.ItemSaleMasterRec, out saleMasterID))
            {
                // The insert method has already reported its error, so only the rollback and the
                // false return are left here.
                sqlCeTransaction.Rollback();
                return false;
            }

            foreach (SalesTransaction.ItemSaleDetailMemRecord saleDetail in ItemSale.ItemSaleDetailList)
            {
                if (!InsertOneSaleDetailRec(sqlCeTransaction, saleDetail, saleMasterID))
                {
                    sqlCeTransaction.Rollback();
                    return false;
                }
            }

            foreach (SalesTransaction.CustomerPaymentMemRecord custPayment in ItemSale.CustPaymentList)
            {
                if (!InsertOneCustPaymentRec(sqlCeTransaction, custPayment, saleMasterID))
                {
                    sqlCeTransaction.Rollback();
                    return false;
                }
            }


            try
            {
                // Only a successful commit makes the sale permanent; a failing commit is rolled
                // back and reported here.
                sqlCeTransaction.Commit();
                return true;
            }
            catch (SqlCeException sqlex)
            {
                sqlCeTransaction.Rollback();
                SQLCEGen.ShowErrors("InsertOneItemSale", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                sqlCeTransaction.Rollback();
                MessageBox.Show("Error in InsertOneItemSale: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }



        // Interrogative Download Functions
        public DataRow GetParamsRec()
        {
            // Reads the parameters row whose Params_ID is 1, the same table CreateTblParams
            // creates, and returns it as a DataRow. It returns null, after a message, when no such
            // row exists or the query fails.
            string cmdSelectStr = @"
                SELECT tblParams.*
                FROM tblParams
                WHERE Params_ID = 1
                ";

            DataSet dataSetResults = new DataSet();
            SqlCeDataAdapter sqlCeDataAdapt = new SqlCeDataAdapter();

            try
            {
                SqlCeCommand sqlCeSelectCmd = new SqlCeCommand(cmdSelectStr, fsqlCeConnection);
                sqlCeDataAdapt.SelectCommand = sqlCeSelectCmd;
                // A data adapter opens a closed connection for the duration of Fill and closes it
                // again, so this works whether or not fsqlCeConnection is open, as long as it is
                // not null.
                sqlCeDataAdapt.Fill(dataSetResults, "Params");

                if (dataSetResults.Tables["Params"].Rows.Count <= 0)
                {
                    System.Windows.Forms.MessageBox.Show("Error in LanveTraSales GetParamsRec: No Record", "Error",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return null;
                }

                // The returned row keeps a reference to its table, so it stays usable after this
                // method returns.
                return dataSetResults.Tables["Params"].Rows[0];
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("LanveTraSales GetParamsRec", sqlex);
                return null;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Error in LanveTraSales GetParamsRec: " + ex.Message, "Error",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return null;
            }
            finally
            {
                // The select command and the adapter are disposed here on every path.
                sqlCeDataAdapt.SelectCommand.Dispose();
                sqlCeDataAdapt.Dispose();
            }
        }


        /// <summary>
        /// Builds the INSERT for the parameters table. Params_ID is listed explicitly because that
        /// column has no identity.
        /// </summary>
        public bool PrepareInsertOneParamsQuery(ref SqlCeCommand cmdSqlInsert)
        {
            try
            {
                cmdSqlInsert.CommandText = @"
                    INSERT INTO [TblParams]
                               ([Params_ID]
                               ,[Params_LanveTraDBVersion]
                               ,[Params_LastDataRefreshDate]
                               ,[Params_CompanyFileUID] 
                               ,[Params_CompanyFileName]
                               ,[Params_DefaultStocktakeAccountUID]
                               ,[Params_DefaultStocktakeJobUID]
                               ,[Params_DefaultAdjustInventoryAccountUID]
                               ,[Params_DefaultAdjustInventoryJobUID])
                         VALUES
                               (@Params_ID
                               ,@Params_LanveTraDBVersion
                               ,@Params_LastDataRefreshDate
                               ,@Params_CompanyFileUID
                               ,@Params_CompanyFileName 
                               ,@Params_DefaultStocktakeAccountUID
                               ,@Params_DefaultStocktakeJobUID
                               ,@Params_DefaultAdjustInventoryAccountUID
                               ,@Params_DefaultAdjustInventoryJobUID)
                    ";

                cmdSqlInsert.Parameters.Add("Params_ID", SqlDbType.Int);
                cmdSqlInsert.Parameters.Add("Params_LanveTraDBVersion", SqlDbType.Int);
                cmdSqlInsert.Parameters.Add("Params_LastDataRefreshDate", SqlDbType.DateTime);
                cmdSqlInsert.Parameters.Add("Params_CompanyFileUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("Params_CompanyFileName", SqlDbType.NVarChar, 100);
                cmdSqlInsert.Parameters.Add("Params_DefaultStocktakeAccountUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("Params_DefaultStocktakeJobUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("Params_DefaultAdjustInventoryAccountUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("Params_DefaultAdjustInventoryJobUID", SqlDbType.UniqueIdentifier);

                cmdSqlInsert.Prepare();
                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("PrepareInsertOneParamsQuery", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in PrepareInsertOneParamsQuery: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }


        /// <summary>
        /// Copies one downloaded parameters row into the new file. It takes a connection argument
        /// instead of using fsqlCeConnection because CreateDatabase calls it on its own local
        /// connection before the shared one is opened. No transaction is used.
        /// </summary>
        public bool InsertOneParamsRec(SqlCeConnection sqlCeConnection, DataRow DownloadParamsRec)
        {
            SqlCeCommand cmdSqlInsert = sqlCeConnection.CreateCommand();

            try
            {
                if (!PrepareInsertOneParamsQuery(ref cmdSqlInsert))
                    return false;

                // Values are read by column name, so DownloadParamsRec must contain all nine
                // columns; a missing column throws and ends in the generic handler with false. A
                // DBNull value is passed through and stored as NULL, which every column except
                // Params_ID accepts.
                cmdSqlInsert.Parameters["@Params_ID"].Value = DownloadParamsRec["Params_ID"];
                cmdSqlInsert.Parameters["@Params_LanveTraDBVersion"].Value = DownloadParamsRec["Params_LanveTraDBVersion"];
                cmdSqlInsert.Parameters["@Params_LastDataRefreshDate"].Value = DownloadParamsRec["Params_LastDataRefreshDate"];
                cmdSqlInsert.Parameters["@Params_CompanyFileUID"].Value = DownloadParamsRec["Params_CompanyFileUID"];
                cmdSqlInsert.Parameters["@Params_CompanyFileName"].Value = DownloadParamsRec["Params_CompanyFileName"];
                cmdSqlInsert.Parameters["@Params_DefaultStocktakeAccountUID"].Value = DownloadParamsRec["Params_DefaultStocktakeAccountUID"];
                cmdSqlInsert.Parameters["@Params_DefaultStocktakeJobUID"].Value = DownloadParamsRec["Params_DefaultStocktakeJobUID"];
                cmdSqlInsert.Parameters["@Params_DefaultAdjustInventoryAccountUID"].Value = DownloadParamsRec["Params_DefaultAdjustInventoryAccountUID"];
                cmdSqlInsert.Parameters["@Params_DefaultAdjustInventoryJobUID"].Value = DownloadParamsRec["Params_DefaultAdjustInventoryJobUID"];

                cmdSqlInsert.ExecuteNonQuery();

                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("InsertOneParamsRec", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in InsertOneParamsRec: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                cmdSqlInsert.Dispose();
            }
        }



        public bool GenericSearch(string SearchStr, string TableName, string[] FieldNameArray, ref DataSet DataSetResults)
        {
            // Clearing first empties any rows left from an earlier call, so the row count checked
            // after Fill only reflects this search.
            DataSetResults.Clear();

            // Concatinate the searched for Table Name and the Index field to make SQL Table Query.
            string cmdSelectStr = "SELECT * FROM " + TableName + " WHERE ";
            // FieldNameArray must hold at least one name: an empty array throws
            // IndexOutOfRangeException here, outside the try, so it reaches the caller instead of
            // a message box.
            cmdSelectStr += FieldNameArray[0] + " LIKE @SearchStr0 ";
            for (int idx = 1; idx < FieldNameArray.Length; idx++)
                cmdSelectStr += " OR " + FieldNameArray[idx] + " LIKE @SearchStr" + idx.ToString();


            SqlCeDataAdapter dbDataAdapt = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, fsqlCeConnection);
                dbDataAdapt.SelectCommand = dbSelectCmd;
                for (int idx = 0; idx < FieldNameArray.Length; idx++)
                    dbSelectCmd.Parameters.Add("@SearchStr" + idx.ToString(), SqlDbType.NVarChar).Value = "%" + SearchStr + "%";

                // Execute the Fill method on SQL Adapter.  This creates a Table
                // within the DataSet.  If you called this function multiple times
                // each call would create additional tables within the set.
                dbDataAdapt.Fill(DataSetResults, "Results");

                // How did we do?
                if (DataSetResults.Tables["Results"].Rows.Count <= 0)
                    return false;  // No matches were found.

                return true;
            }
            catch (SqlCeException sqlex)
            {
                // DataSetResults is passed by ref, so on an error the caller's own variable
                // becomes null and must be checked before it is used again.
                DataSetResults = null;
                SQLCEGen.ShowErrors("GenericSearch", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                DataSetResults = null;
                System.Windows.Forms.MessageBox.Show("Error in GenericSearch: " + ex.Message, "Error",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                dbDataAdapt.SelectCommand.Dispose();
                dbDataAdapt.Dispose();
            }
        }


        /// <summary>
        /// Runs one aggregate query to count master rows and find their lowest and highest IDs,
        /// caching them for NumberOfSales and the navigation methods. The fields are reset first,
        /// so a failed query leaves a count of 0 and every navigation method then returns false.
        /// For master IDs 3, 4 and 7 the count is 3, the minimum 3 and the maximum 7.
        /// </summary>
        public bool GetSalesCount()
        {
            // Clear previous results just in case we have a problem  
            fTotSales = 0;
            fMinSalesID = 0;
            fMaxSalesID = 0;

            string cmdSelectStr = "SELECT COUNT(*) AS NumSales,  MIN(SaleMast_ID) AS FirstID, MAX(SaleMast_ID) AS LastID FROM TblSalesMaster";

            DataSet ds = new DataSet();
            SqlCeDataAdapter dbDataAdapt = new SqlCeDataAdapter();
            SqlCeCommand dbSelectCmd = fsqlCeConnection.CreateCommand();
            try
            {
                dbSelectCmd.CommandText = cmdSelectStr;
                dbDataAdapt.SelectCommand = dbSelectCmd;
                dbDataAdapt.Fill(ds, "Results");

                // An aggregate query without GROUP BY always yields exactly one row, even on an
                // empty table, so Rows[0] exists.
                DataRow statRow = ds.Tables["Results"].Rows[0];
                fTotSales = (int)statRow["NumSales"];

                // On an empty table MIN and MAX come back as NULL, which cannot be cast to int, so
                // they are read only when the count is above zero and otherwise stay 0.
                if (fTotSales > 0)
                {
                    fMinSalesID = (int)statRow["FirstID"];
                    fMaxSalesID = (int)statRow["LastID"];
                }

                return true;
            }
            catch (SqlCeException sqlex)
            {
                SQLCEGen.ShowErrors("GetSalesCount", sqlex);
                return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error in GetSalesCount: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                dbSelectCmd.Dispose();
            }
        }


        /// <summary>
        /// Returns the count cached by the last GetSalesCount call, not a live count, so sales
        /// inserted since then are not included until GetSalesCount runs again.
        /// </summary>
        public int NumberOfSales()
        {
            return fTotSales;
        }

        /// <summary>
        /// Moves the cursor to the highest ID and loads that sale into ItemSaleTxn. It needs a
        /// prior GetSalesCount; with a cached count of zero it returns false without touching the
        /// database.
        /// </summary>
        public bool ReadLastSaleFromFile(ref SalesTransaction ItemSaleTxn)
        {
            if (fTotSales <= 0)
                return false;

            fCurrSalesID = fMaxSalesID;

            if (!ReadOneItemSale(fCurrSalesID, ref ItemSaleTxn))
                return false;


            return true;
        }

        /// <summary>
        /// Moves the cursor to the lowest ID and loads that sale, with the same GetSalesCount
        /// precondition as ReadLastSaleFromFile.
        /// </summary>
        public bool ReadFirstSaleFromFile(ref SalesTransaction ItemSaleTxn)
        {
            if (fTotSales <= 0)
                return false;

            fCurrSalesID = fMinSalesID;

            if (!ReadOneItemSale(fCurrSalesID, ref ItemSaleTxn))
                return false;


            return true;
        }

        /// <summary>
        /// Steps the cursor down by one ID and loads that sale. At the lower bound the cursor stays
        /// put and the same sale is read again, for example cursor 3 with minimum 3 reads sale 3
        /// once more. Steps count IDs, not rows: with IDs 3, 4 and 7, going back from 7 asks for 6,
        /// which has no master row, so the read returns false with the cursor left at 6.
        /// </summary>
        public bool ReadPrevSaleFromFile(ref SalesTransaction ItemSaleTxn)
        {
            if (fTotSales <= 0)
                return false;

            if (fCurrSalesID > fMinSalesID)
                fCurrSalesID--;

            if (!ReadOneItemSale(fCurrSalesID, ref ItemSaleTxn))
                return false;


            return true;
        }


        /// <summary>
        /// Steps the cursor up by one ID and loads that sale. At the upper bound the same sale is
        /// read again; as in ReadPrevSaleFromFile, an ID with no master row gives false and the
        /// cursor stays on that ID.
        /// </summary>
        public bool ReadNextSaleFromFile(ref SalesTransaction ItemSaleTxn)
        {
            if (fTotSales <= 0)
                return false;

            if (fCurrSalesID < fMaxSalesID)
                fCurrSalesID++;

            if (!ReadOneItemSale(fCurrSalesID, ref ItemSaleTxn))
                return false;


            return true;
        }



        /// <summary>
        /// Loads the master row with the given ID into the ItemSaleMasterRec of the transaction
        /// passed in, overwriting its fields in place rather than replacing the record. Returns
        /// false with a message when no row has that ID.
        /// </summary>
        private bool GetSalesMasterBySaleID(int SaleID, ref SalesTransaction ItemSaleTxn)
        {
                DataSet dsResults = new DataSet();
                dsResults.Clear();
                SqlCeDataAdapter dataSetAdapter = new SqlCeDataAdapter();

                string cmdSelectStr = "SELECT * FROM tblSalesMaster WHERE SaleMast_ID = @SaleMast_ID";
                try
                {
                    SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, fsqlCeConnection);
                    dataSetAdapter.SelectCommand = dbSelectCmd;
                    dbSelectCmd.Parameters.Add("@SaleMast_ID", SqlDbType.NVarChar, 30).Value = SaleID;

                    dataSetAdapter.Fill(dsResults, "Results");
                    // This is the path taken when a navigation step lands on an ID that has no
                    // master row.
                    if (dsResults.Tables["Results"].Rows.Count <= 0)
                    {
                            // Failed to find it.
                            System.Windows.Forms.MessageBox.Show("Error in LanveTraSalesCEDB GetSalesMasterBySaleID: No Record", "Error",
                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            return false;
                    }

                    DataRow drResults = dsResults.Tables["Results"].Rows[0];
                    
                    // Each cast follows the column type: int to int, datetime to DateTime,
                    // uniqueidentifier to Guid, bit to bool and numeric to decimal. SaleMast_ID is
                    // filled here from the stored row, unlike on insert.
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_ID = (int)drResults["SaleMast_ID"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_DateTime = (System.DateTime)drResults["SaleMast_DateTime"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_FuncType = (int)drResults["SaleMast_FuncType"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_EmpUID = (System.Guid)drResults["SaleMast_EmpUID"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_CustUID = (System.Guid)drResults["SaleMast_CustUID"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_InvoiceNumber = (string)drResults["SaleMast_InvoiceNumber"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_CustPONumber = (string)drResults["SaleMast_CustPONumber"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_IsTaxInclusive = (bool)drResults["SaleMast_IsTaxInclusive"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_FreightEx = (decimal)drResults["SaleMast_FreightEx"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_FreightInc = (decimal)drResults["SaleMast_FreightInc"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_FreightTaxCodeUID = (System.Guid)drResults["SaleMast_FreightTaxCodeUID"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_FreightTaxCode = (string)drResults["SaleMast_FreightTaxCode"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_FreightTaxRate = (decimal)drResults["SaleMast_FreightTaxRate"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_SubTotalEx = (decimal)drResults["SaleMast_SubTotalEx"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_SubTotalInc = (decimal)drResults["SaleMast_SubTotalInc"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_TotalEx = (decimal)drResults["SaleMast_TotalEx"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_TotalInc = (decimal)drResults["SaleMast_TotalInc"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_TotalTax = (decimal)drResults["SaleMast_TotalTax"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_TotalTendered = (decimal)drResults["SaleMast_TotalTendered"];
                    ItemSaleTxn.ItemSaleMasterRec.SaleMast_Deleted = (bool)drResults["SaleMast_Deleted"];

                    return true;
                }
                catch (SqlCeException sqlex)
                {
                    SQLCEGen.ShowErrors("GetSalesMasterBySaleID", sqlex);
                    return false;
                }
                catch (System.Exception ex)
                {
                        // Failed to find it.
                        System.Windows.Forms.MessageBox.Show("Error in GetSalesMasterBySaleID Rec Nb: " + SaleID.ToString() + "  Err: " + ex.Message, "Error",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        return false;
                }
                finally
                {
                    dataSetAdapter.SelectCommand.Dispose();
                    dataSetAdapter.Dispose();
                }
        }




        /// <summary>
        /// Loads every detail row of one sale and appends each as a new record to
        /// ItemSaleDetailList. Appending means the list has to be empty beforehand, which
        /// ReadOneItemSale ensures by clearing the transaction first.
        /// </summary>
        private bool GetSalesDetailsBySaleMasterID(int SaleID, ref SalesTransaction ItemSaleTxn)
        {
                DataSet dsResults = new DataSet();
                dsResults.Clear();
                SqlCeDataAdapter dataSetAdapter = new SqlCeDataAdapter();

                string cmdSelectStr = "SELECT * FROM tblSalesDetail WHERE SaleDet_MastID = @SaleDet_MastID";
                try
                {
                        SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, fsqlCeConnection);
                        dataSetAdapter.SelectCommand = dbSelectCmd;
                        dbSelectCmd.Parameters.Add("@SaleDet_MastID", SqlDbType.NVarChar, 30).Value = SaleID;


                        // Execute the Fill method on SQL Adapter.  This creates a Table within the DataSet.
                        dataSetAdapter.Fill(dsResults, "Results");
                        // Zero detail rows count as an error, so a sale is only readable here if
                        // it has at least one detail line.
                        if (dsResults.Tables["Results"].Rows.Count <= 0)
                        {
                            // Failed to find it.
                            System.Windows.Forms.MessageBox.Show("Error in LanveTraSalesCEDB GetSalesDetailsBySaleMasterID: No Record", "Error",
                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            return false;
                        }

                        // The query has no ORDER BY, so lines are appended in whatever order the
                        // engine returns them, not necessarily by SaleDet_LineNb.
                        foreach (DataRow drResults in dsResults.Tables["Results"].Rows)
                        {
                            SalesTransaction.ItemSaleDetailMemRecord itemSaleDetail = new SalesTransaction.ItemSaleDetailMemRecord();

                            itemSaleDetail.SaleDet_ID = (int)drResults["SaleDet_ID"];
                            itemSaleDetail.SaleDet_MastID = (int)drResults["SaleDet_MastID"];
                            itemSaleDetail.SaleDet_LineNb = (int)drResults["SaleDet_LineNb"];
                            itemSaleDetail.SaleDet_ItemUID = (System.Guid)drResults["SaleDet_ItemUID"];
                            itemSaleDetail.SaleDet_ItemNumber = (string)drResults["SaleDet_ItemNumber"];
                            itemSaleDetail.SaleDet_ItemBarcode = (string)drResults["SaleDet_ItemBarcode"];
                            itemSaleDetail.SaleDet_Quantity = (decimal)drResults["SaleDet_Quantity"];
                            itemSaleDetail.SaleDet_UnitPriceEx = (decimal)drResults["SaleDet_UnitPriceEx"];
                            itemSaleDetail.SaleDet_UnitPriceInc = (decimal)drResults["SaleDet_UnitPriceInc"];
                            itemSaleDetail.SaleDet_DiscountPercent = (decimal)drResults["SaleDet_DiscountPercent"];
                            itemSaleDetail.SaleDet_TotalEx = (decimal)drResults["SaleDet_TotalEx"];
                            itemSaleDetail.SaleDet_TotalInc = (decimal)drResults["SaleDet_TotalInc"];
                            itemSaleDetail.SaleDet_JobUID = (System.Guid)drResults["SaleDet_JobUID"];
                            itemSaleDetail.SaleDet_JobNumber = (string)drResults["SaleDet_JobNumber"];
                            itemSaleDetail.SaleDet_TaxCodeUID = (System.Guid)drResults["SaleDet_TaxCodeUID"];
                            itemSaleDetail.SaleDet_TaxCode = (string)drResults["SaleDet_TaxCode"];
                            itemSaleDetail.SaleDet_TaxRate = (decimal)drResults["SaleDet_TaxRate"];
                            itemSaleDetail.SaleDet_Description = "TODO We don't keep the description on the sale file";
                            itemSaleDetail.SaleDet_Deleted = (bool)drResults["SaleDet_Deleted"];

                            ItemSaleTxn.ItemSaleDetailList.Add(itemSaleDetail);
                        }

                        return true;
                }
                catch (SqlCeException sqlex)
                {
                    SQLCEGen.ShowErrors("GetSalesDetailsBySaleMasterID", sqlex);
                    return false;
                }
                catch (System.Exception ex)
                {
                        // Failed to find it.
                        System.Windows.Forms.MessageBox.Show("Error in GetSalesDetailsBySaleMasterID Rec Nb: " + SaleID.ToString() + "  Err: " + ex.Message, "Error",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        return false;
                }
                finally
                {
                    dataSetAdapter.SelectCommand.Dispose();
                    dataSetAdapter.Dispose();
                }
        }





        /// <summary>
        /// Loads every payment row of one sale and appends each to CustPaymentList. It reads
        /// SaleMast_FuncType from ItemSaleTxn, so the master record must already be loaded;
        /// ReadOneItemSale calls it last for that reason.
        /// </summary>
        private bool GetCustomerPaymentsBySaleMasterID(int SaleID, ref SalesTransaction ItemSaleTxn)
        {
                DataSet dsResults = new DataSet();
                dsResults.Clear();
                SqlCeDataAdapter dataSetAdapter = new SqlCeDataAdapter();

                string cmdSelectStr = "SELECT * FROM tblCustomerPayment WHERE CustPay_SaleMastID = @CustPay_SaleMastID";
                try
                {
                        SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, fsqlCeConnection);
                        dataSetAdapter.SelectCommand = dbSelectCmd;
                        dbSelectCmd.Parameters.Add("@CustPay_SaleMastID", SqlDbType.NVarChar, 30).Value = SaleID;

                        // Execute the Fill method on SQL Adapter.  This creates a Table within the DataSet.
                        dataSetAdapter.Fill(dsResults, "Results");
                        // With no payment rows the master's function type decides: an invoice is
                        // an error, an order succeeds with an empty payment list, and any other
                        // type is an error.
                        if (dsResults.Tables["Results"].Rows.Count <= 0)
                        {
                            // Failed to find it.
                            if (ItemSaleTxn.ItemSaleMasterRec.SaleMast_FuncType == (int)Defines.Func.ItemSalesInvoice)
                            {
                                System.Windows.Forms.MessageBox.Show("Error in LanveTraSalesCEDB GetCustomerPaymentsBySaleMasterID: No Record", "Error",
                                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                return false;
                            }
                            else if (ItemSaleTxn.ItemSaleMasterRec.SaleMast_FuncType == (int)Defines.Func.ItemSalesOrder)
                            {
                                return true;
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Error in LanveTraSalesCEDB GetCustomerPaymentsBySaleMasterID: Invalid Fund Type", "Error",
                                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                return false;
                            }

                        }

                        // Each row becomes a new payment record; as with the detail lines, there
                        // is no ORDER BY.
                        foreach (DataRow drResults in dsResults.Tables["Results"].Rows)
                        {
                            SalesTransaction.CustomerPaymentMemRecord custPayment = new SalesTransaction.CustomerPaymentMemRecord();
                            custPayment.CustPay_ID = (int)drResults["CustPay_ID"];
                            custPayment.CustPay_SaleMastID = (int)drResults["CustPay_SaleMastID"];
                            custPayment.CustPay_LineNb = (int)drResults["CustPay_LineNb"];
                            custPayment.CustPay_AccountUID = (System.Guid)drResults["CustPay_AccountUID"];
                            custPayment.CustPay_CustUID = (System.Guid)drResults["CustPay_CustUID"];
                            custPayment.CustPay_ReceiptNumber = (string)drResults["CustPay_ReceiptNumber"];
                            custPayment.CustPay_DateTime = (System.DateTime)drResults["CustPay_DateTime"];
                            custPayment.CustPay_AmountReceived = (decimal)drResults["CustPay_AmountReceived"];
                            custPayment.CustPay_PaymentMethod = (string)drResults["CustPay_PaymentMethod"];
                            custPayment.CustPay_Deleted = (bool)drResults["CustPay_Deleted"];

                            ItemSaleTxn.CustPaymentList.Add(custPayment);
                        }

                        return true;
                }
                catch (SqlCeException sqlex)
                {
                    SQLCEGen.ShowErrors("GetCustomerPaymentsBySaleMasterID", sqlex);
                    return false;
                }
                catch (System.Exception ex)
                {
                        // Failed to find it.
                        System.Windows.Forms.MessageBox.Show("Error in GetCustomerPaymentsBySaleMasterID Rec Nb: " + SaleID.ToString() + "  Err: " + ex.Message, "Error",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        return false;
                }
                finally
                {
                    dataSetAdapter.SelectCommand.Dispose();
                    dataSetAdapter.Dispose();
                }
        }



        /// <summary>
        /// Loads one complete sale by master ID without touching the navigation cursor. The
        /// transaction is cleared first so the detail and payment lists start empty, then master,
        /// details and payments are read in that order. The order matters because the payment step
        /// checks the master's function type. On a false return ItemSale may hold only the parts
        /// read before the failing step.
        /// </summary>
        public bool ReadOneItemSale(int SaleMastID, ref SalesTransaction ItemSale)
        {
            ItemSale.Clear();

            // First get the Sales Master Record
            if (!GetSalesMasterBySaleID(SaleMastID, ref ItemSale))
                return false;

            // Second get the Sales Detail Records
            if (!GetSalesDetailsBySaleMasterID(SaleMastID, ref ItemSale))
                return false;

            // Third get the Customer Payment Records
            if (!GetCustomerPaymentsBySaleMasterID(SaleMastID, ref ItemSale))
                return false;

            return true;
        }


    }
}
