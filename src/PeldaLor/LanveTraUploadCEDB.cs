/*
 * Keeps scanned item records and one parameters row in a password-protected SQL Server Compact
 * database file, and reports every failure to the user instead of throwing it.
 * OpenOrCreateAndOpenDatabase builds the file with both tables and the parameters row when the
 * file is missing, then Open creates the shared connection, the two in-memory DataSets and a fresh
 * CurrUserRec, so query and navigation methods must run after a successful Open. New scans go
 * through CurrUserRec into TblScanned. Browsing loads an ordered list of Scanned_IDs into
 * dsScannedIDs, moves the dsScannedIndex cursor over it, fetches the row at the cursor into
 * dsScanned and copies it into CurrUserRec. Errors become false, 0 or null returns after a message
 * box or SQLCEGen.ShowErrors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace PeldaLor
{
    public class LanveTraUploadCEDB
    {
        private string dataPath;
        private string lanveTraUploadDBFilename ;
        /// <summary>
        /// Goes into the connection string as the PWD value, so the same password both creates the
        /// file in CreateDatabase and opens it later.
        /// </summary>
        private string databasePassword;
        /// <summary>
        /// Stays null until GetSQLCeConnection builds it; every instance query uses it. Close
        /// closes it without clearing it, so a later Open reopens this same object.
        /// </summary>
        private SqlCeConnection fsqlCeConnection;
        /// <summary>
        /// Holds table "Scanned" with the ID list loaded by GetScannedIDs; the Read*Record
        /// navigation methods index into it. The table only exists after GetScannedIDs has run
        /// once, and the methods that read it fail before that.
        /// </summary>
        private DataSet dsScannedIDs;
        /// <summary>
        /// Zero-based position in the dsScannedIDs list. ReadFirstRecord and ReadLastRecord set it,
        /// ReadNextRecord and ReadPrevRecord step it; GetScannedIDs does not reset it.
        /// </summary>
        private int dsScannedIndex;
        /// <summary>
        /// Row buffer for GetScannedRecordByScannedID; it is cleared before each fetch, so it holds
        /// the one fetched row, and ReadScannedRecord reads row 0.
        /// </summary>
        private DataSet dsScanned;
        /// <summary>
        /// Shared buffer for both directions: CreateNewRecord fills it before InsertOneScannedRec
        /// reads it, and ReadScannedRecord overwrites it from the database. Each successful Open
        /// replaces it with an empty instance.
        /// </summary>
        public UserMemRecord CurrUserRec;

        private int fLastInsertedRecID = -1;                                            // used to hold the last inserted rec ID so that UPDT can have a value if they did not delete an inserted rec

        /// <summary>
        /// Only stores the settings; no file or connection is touched until Open, TestConnection or
        /// OpenOrCreateAndOpenDatabase runs.
        /// </summary>
        public LanveTraUploadCEDB(string DataPath, string LanveTraUploadDBFilename, string DatabasePassword)
        {
            dataPath = DataPath;
            lanveTraUploadDBFilename = LanveTraUploadDBFilename;
            databasePassword = DatabasePassword;
        }

        /// <summary>
        /// Recomputed on each read by joining folder and file name, e.g. folder "C:\Data" and file
        /// "Upload.sdf" give "C:\Data\Upload.sdf".
        /// </summary>
        public string GetLanveTraUploadDBPathAndFilename
        {
            get { return Path.Combine(dataPath, lanveTraUploadDBFilename); }
        }
        public int LastInsertedRecID
        {
            get { return fLastInsertedRecID; }
            set { fLastInsertedRecID = value; }
        }
        /// <summary>
        /// Built fresh on each call from the current path and password; Persist Security Info=False
        /// keeps the password out of the connection string that an opened connection reports back.
        /// </summary>
        private string GetConnectionString()
        {
            return string.Format("Data Source={0};PWD={1};Persist Security Info=False;", GetLanveTraUploadDBPathAndFilename, this.databasePassword);
        }
        /// <summary>
        /// Opens and closes a separate throwaway connection, so it checks file and password without
        /// touching fsqlCeConnection or the DataSets.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                SqlCeConnection TestConn = new SqlCeConnection(GetConnectionString());
                TestConn.Open();
                TestConn.Close();
                return true;
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("LanveTraUpload TestConnection",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Failed to Connect to LanveTraUpload Database: " + Err.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// Only constructs the connection object; the file is not opened here, so a false return
        /// points to a connection string the provider rejects.
        /// </summary>
        public bool GetSQLCeConnection()
        {
            try
            {
                fsqlCeConnection = new SqlCeConnection(GetConnectionString());
                return true;
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("LanveTraUpload GetSQLCeConnection",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Failed to Connect to LanveTraUpload Database: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                fsqlCeConnection = null;
                return false;
            }
        }
        /// <summary>
        /// Three cases: an already-open connection returns true at once; a null connection is built
        /// first; an existing closed connection, e.g. after Close, is reopened. Only when the open
        /// itself succeeds are the DataSets and CurrUserRec replaced.
        /// </summary>
        public bool Open()
        {
            if (fsqlCeConnection != null)
            {
                // Returning here keeps any loaded ID list, fetched row and CurrUserRec intact, so
                // calling Open twice does not discard browse state.
                if (fsqlCeConnection.State == ConnectionState.Open)
                {
                    return true;
                }
            }
            else
            {
                if (GetSQLCeConnection() == false)
                {
                    return false;
                }
            }
            try
            {
                fsqlCeConnection.Open();

                // The DataSets are only ever created here, which is why GetScannedIDs and the
                // navigation methods need a prior successful Open.
                dsScannedIDs = new DataSet();
                dsScanned = new DataSet();

                CurrUserRec = new UserMemRecord();

                return true;
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("LanveTraUpload Open",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Failed to Open LanveTraUpload Database: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// Safe to call before Open: a null connection is skipped. The DataSets and CurrUserRec are
        /// kept and are replaced on the next successful Open.
        /// </summary>
        public void Close()
        {
            if (fsqlCeConnection == null)
                return;

            fsqlCeConnection.Close();
        }

        /// <summary>
        /// Runs one statement that returns no rows on the given connection, reports any error
        /// labelled with the caller's name, and turns it into false. The using block disposes the
        /// command on both paths.
        /// </summary>
        public static bool DoOneCommand(string CallingFuncIdentStr, string sqlCmdStr, SqlCeConnection sqlCeConnection)
        {
            using (SqlCeCommand qry = new SqlCeCommand(sqlCmdStr, sqlCeConnection))
            {
                try
                {
                    qry.ExecuteNonQuery();
                    return true;
                }
                catch (SqlCeException Err)
                {
                    // use this cast to get inner exception
                    SQLCEGen.ShowErrors("LanveTraUpload DoOneCommand " + CallingFuncIdentStr, Err);
                    return false;
                }
                catch (Exception Err)
                {
                    MessageBox.Show("Error in " + CallingFuncIdentStr + ": " + Err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
        }
        /// <summary>
        /// Builds TblScanned in two commands, table then primary key, stopping at the first
        /// failure. Scanned_ID is an identity starting at 1 with step 1, so inserts get 1, 2, 3 and
        /// so on; Scanned_Deleted defaults to 0 and serves as a soft-delete flag, rows being kept.
        /// </summary>
        public bool CreateTblScanned(SqlCeConnection sqlCeConnection)
        {
            string sqlCmdStr = @"
                CREATE TABLE [TblScanned] (
                  [Scanned_ID] int NOT NULL  IDENTITY (1,1)
                , [Scanned_TxnIdentifier] nvarchar(30) NOT NULL
                , [Scanned_LocationID] int NULL
                , [Scanned_ItemUID] uniqueidentifier NOT NULL
                , [Scanned_ItemNumber] nvarchar(30) NULL
                , [Scanned_ItemBarcode] nvarchar(30) NULL
                , [Scanned_Quantity] float NULL
                , [Scanned_DateTime] datetime NULL
                , [Scanned_Deleted] bit NOT NULL DEFAULT 0
                , [Scanned_ItemRowVersion] nvarchar(30) NULL
                )";

            if (DoOneCommand("CreateTblScanned Tbl", sqlCmdStr, sqlCeConnection) == false)
            {
                return false;
            }

            // TEXT INDEX 1 ***************************************************************************************************************************
            sqlCmdStr = @"ALTER TABLE [TblScanned] ADD CONSTRAINT [PK_TblScanned] PRIMARY KEY ([Scanned_ID])";
            if (DoOneCommand("CreateTblScanned Idx 1", sqlCmdStr, sqlCeConnection) == false)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Params_ID is not an identity, so the inserted row keeps the ID from the downloaded
        /// parameters row; GetParamsRec later looks only for Params_ID = 1. Steps run in order and
        /// stop at the first failure.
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

            if (DoOneCommand("CreateTblParams Tbl", sqlCmdStr, sqlCeConnection) == false)
            {
                return false;
            }

            // TEXT INDEX 1 ***************************************************************************************************************************
            sqlCmdStr = @"ALTER TABLE [TblParams] ADD CONSTRAINT [PK__TblParams__00000000000002F2] PRIMARY KEY ([Params_ID])";
            if (DoOneCommand("CreateTblParams Idx 1", sqlCmdStr, sqlCeConnection) == false)
            {
                return false;
            }

            // TEXT INDEX 2 ***************************************************************************************************************************
            sqlCmdStr = @"CREATE UNIQUE INDEX [UQ__TblParams__00000000000002F7] ON [TblParams] ([Params_ID] ASC)";
            if (DoOneCommand("CreateTblParams Idx 2", sqlCmdStr, sqlCeConnection) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the empty encrypted file through SqlCeEngine, then opens a separate connection
        /// to add both tables and the single parameters row. fsqlCeConnection is not used or
        /// changed here, so Open is still needed afterwards. Each step runs only if the previous
        /// one returned true.
        /// </summary>
        private bool CreateDatabase(DataRow DownloadParamsRec)
        {
            try
            {
                bool RetBool;
                // Create Database
                using (SqlCeEngine engine = new SqlCeEngine(GetConnectionString()))
                    engine.CreateDatabase();
                // The inner catches cover opening and table setup and say "Failed to Open"; the
                // outer ones cover the engine step and say "Failed to Create".
                using (SqlCeConnection sqlCeConnection = new SqlCeConnection(GetConnectionString()))
                {
                    try
                    {
                        // Create tables 
                        sqlCeConnection.Open();
                        RetBool = CreateTblScanned(sqlCeConnection);
                        if (RetBool)
                            RetBool = CreateTblParams(sqlCeConnection);
                        if (RetBool)
                            RetBool = InsertOneParamsRec(sqlCeConnection, DownloadParamsRec);
                        return RetBool;
                    }
                    catch (SqlCeException SQLCE_Exception)
                    {
                        // use this cast to get inner exception
                        SQLCEGen.ShowErrors("LanveTraUpload CreateDatabase", SQLCE_Exception);
                        return false;
                    }
                    catch (Exception Err)
                    {
                        MessageBox.Show("Error in CreateDatabase. Failed to Open Database: " + GetLanveTraUploadDBPathAndFilename + "  " + Err.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("LanveTraUpload CreateDatabase2", SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in CreateDatabase. Failed to Create Database: " + GetLanveTraUploadDBPathAndFilename + "  " + Err.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// A missing file counts as success; only a failed delete returns false.
        /// </summary>
        private bool DeleteDatabaseFile()
        {
            try
            {
                if (File.Exists(GetLanveTraUploadDBPathAndFilename))
                {
                    File.Delete(GetLanveTraUploadDBPathAndFilename);
                }
                return true;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Failed to delete Database: " + GetLanveTraUploadDBPathAndFilename + "  " + Err.Message, "Error", MessageBoxButtons.OK,  MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// DownloadParamsRec is used only when the file is missing; an existing file is opened as
        /// is and the row is ignored.
        /// </summary>
        public bool OpenOrCreateAndOpenDatabase(DataRow DownloadParamsRec)
        {
            if (File.Exists(GetLanveTraUploadDBPathAndFilename) == false)
            {
                if (CreateDatabase(DownloadParamsRec) == false)
                {
                    return false;
                }
            }

            return Open();
        }

        /// <summary>
        /// Returns each distinct transaction identifier in ascending order through the list, which
        /// is never null: it is empty on an empty table and may be empty or partial on failure.
        /// Uses fsqlCeConnection, so Open must have succeeded.
        /// </summary>
        public bool GetUsedTxnIDs(out List<string> usedTxnIDList)
        {
            usedTxnIDList = new List<string>();

            DataSet Ds = new DataSet();
            string sqlQueryString;
            sqlQueryString = @"
                SELECT DISTINCT Scanned_TxnIdentifier
                FROM TblScanned
                ORDER BY Scanned_TxnIdentifier               
                ";

            SqlCeDataAdapter sqlCeDataAdapter = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand qrySql = new SqlCeCommand(sqlQueryString, fsqlCeConnection);
                sqlCeDataAdapter.SelectCommand = qrySql;

                sqlCeDataAdapter.Fill(Ds, "UsedTxnIDs");

                // The loop copies the rows in the order ORDER BY gave them; the cast to string
                // holds because the column is declared NOT NULL.
                for (int idx = 0; idx < Ds.Tables["UsedTxnIDs"].Rows.Count; idx++)
                {
                    usedTxnIDList.Add((string)Ds.Tables["UsedTxnIDs"].Rows[idx]["Scanned_TxnIdentifier"]);
                }
                return true;

            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("GetUsedTxnIDs",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in GetUsedTxnIDs: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                sqlCeDataAdapter.SelectCommand.Dispose();
                sqlCeDataAdapter.Dispose();
            }

        }

        /// <summary>
        /// Sets the insert text and adds the nine typed parameters, with sizes matching the
        /// TblScanned columns, then prepares it. Scanned_ID is left out because the identity fills
        /// it. Each call adds parameters again, so it is meant for a freshly created command.
        /// </summary>
        public bool PrepareInsertOneScannedQuery(ref SqlCeCommand cmdSqlInsert)
        {
            try
            {
                cmdSqlInsert.CommandText = @"
                    INSERT INTO TblScanned 
                    ( Scanned_TxnIdentifier, Scanned_LocationID,  Scanned_ItemUID,  Scanned_ItemNumber,  Scanned_ItemBarcode,  Scanned_Quantity,  Scanned_DateTime,  Scanned_Deleted,  Scanned_ItemRowVersion)
                    VALUES 
                    (@Scanned_TxnIdentifier, @Scanned_LocationID, @Scanned_ItemUID, @Scanned_ItemNumber, @Scanned_ItemBarcode, @Scanned_Quantity, @Scanned_DateTime, @Scanned_Deleted,  @Scanned_ItemRowVersion)
                    ";

                cmdSqlInsert.Parameters.Add("Scanned_TxnIdentifier", SqlDbType.NVarChar, 30);
                cmdSqlInsert.Parameters.Add("Scanned_LocationID", SqlDbType.Int);
                cmdSqlInsert.Parameters.Add("Scanned_ItemUID", SqlDbType.UniqueIdentifier);
                cmdSqlInsert.Parameters.Add("Scanned_ItemNumber", SqlDbType.NVarChar, 30);
                cmdSqlInsert.Parameters.Add("Scanned_ItemBarcode", SqlDbType.NVarChar, 30);
                cmdSqlInsert.Parameters.Add("Scanned_Quantity", SqlDbType.Float);
                cmdSqlInsert.Parameters.Add("Scanned_DateTime", SqlDbType.DateTime);
                cmdSqlInsert.Parameters.Add("Scanned_Deleted", SqlDbType.Bit);
                cmdSqlInsert.Parameters.Add("Scanned_ItemRowVersion", SqlDbType.NVarChar, 30);

                cmdSqlInsert.Prepare();
                return true;
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("PrepareInsertOneScannedQuery",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in PrepareInsertOneScannedQuery: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// Inserts CurrUserRec as a new row and returns the new identity through ScannedID, which
        /// is -1 on every failure path, including a failure after the row was already written but
        /// before its ID was read.
        /// </summary>
        public bool InsertOneScannedRec(out int ScannedID)
        {
            ScannedID = -1;
            SqlCeCommand cmdSqlInsert = fsqlCeConnection.CreateCommand();
            try
            {
                if (PrepareInsertOneScannedQuery(ref cmdSqlInsert) == false)
                {
                    return false;
                }
                // set parameter values
                cmdSqlInsert.Parameters["@Scanned_TxnIdentifier"].Value = CurrUserRec.Scanned_TxnIdentifier;
                cmdSqlInsert.Parameters["@Scanned_LocationID"].Value = CurrUserRec.Scanned_LocationID;
                cmdSqlInsert.Parameters["@Scanned_ItemUID"].Value = CurrUserRec.Scanned_ItemUID;
                cmdSqlInsert.Parameters["@Scanned_ItemNumber"].Value = CurrUserRec.Scanned_ItemNumber;
                cmdSqlInsert.Parameters["@Scanned_ItemBarcode"].Value = CurrUserRec.Scanned_ItemBarcode;
                cmdSqlInsert.Parameters["@Scanned_Quantity"].Value = CurrUserRec.Scanned_Quantity;
                cmdSqlInsert.Parameters["@Scanned_DateTime"].Value = CurrUserRec.Scanned_DateTime;
                cmdSqlInsert.Parameters["@Scanned_Deleted"].Value = CurrUserRec.Scanned_Deleted;
                cmdSqlInsert.Parameters["@Scanned_ItemRowVersion"].Value = CurrUserRec.Scanned_ItemRowVersion;

                cmdSqlInsert.ExecuteNonQuery();
                // The same command and connection are reused for a second statement; @@IDENTITY
                // gives the last identity value produced on this connection, i.e. the row just
                // inserted.
                cmdSqlInsert.CommandText = "SELECT @@IDENTITY AS ScannedID";
                object result = cmdSqlInsert.ExecuteScalar();
                ScannedID = Convert.ToInt32(result);

                return true;
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("InsertOneScannedRec",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in InsertOneScannedRec: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                cmdSqlInsert.Dispose();
            }
        }
        /// <summary>
        /// Fills CurrUserRec with the arguments, the current local time and an undeleted flag, then
        /// inserts it. The new ID goes to LastInsertedRecID, not to CurrUserRec.Scanned_ID.
        /// Example: on an empty table the first call stores Scanned_ID 1 and LastInsertedRecID
        /// becomes 1.
        /// </summary>
        public bool CreateNewRecord(string TxnIdentifier, int LocationID, Guid ItemUID, string ItemNumber, string Barcode, string ItemRowVersion, double Qty)
        {
            CurrUserRec.Scanned_TxnIdentifier = TxnIdentifier;
            CurrUserRec.Scanned_LocationID = LocationID;
            CurrUserRec.Scanned_ItemUID = ItemUID;
            CurrUserRec.Scanned_ItemNumber = ItemNumber;
            CurrUserRec.Scanned_ItemBarcode = Barcode;
            CurrUserRec.Scanned_Quantity = Qty;
            CurrUserRec.Scanned_DateTime = DateTime.Now;
            CurrUserRec.Scanned_Deleted = false;
            CurrUserRec.Scanned_ItemRowVersion = ItemRowVersion;

            // Passing the field as the out argument means the -1 written at the start of
            // InsertOneScannedRec lands in it at once, so a failed insert replaces any earlier ID
            // with -1.
            return InsertOneScannedRec(out fLastInsertedRecID);
        }
        /// <summary>
        /// Soft delete: the row stays in the table, and only its flag changes. Totals from
        /// GetTotalCountedByItemAndTxnIdentifier leave it out, but the ID lists from
        /// GetScannedIDsByTxnID and GetScannedIDsByItemIDAndTxnID still include it. An unknown ID
        /// changes nothing and still returns true.
        /// </summary>
        public bool MarkScannedRecAsDeletedByID(int ScannedID)
        {
            string sqlCmdStr = "UPDATE TblScanned SET Scanned_Deleted = 'TRUE' WHERE Scanned_ID = @Scanned_ID";
            SqlCeCommand qry = fsqlCeConnection.CreateCommand();
            try
            {
                qry.CommandText = sqlCmdStr;
                qry.Parameters.Add("@Scanned_ID", SqlDbType.Int).Value = ScannedID;
                qry.ExecuteNonQuery();
                return true;
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("MarkScannedRecAsDeletedByID",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in MarkScannedRecAsDeletedByID: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                qry.Dispose();
            }
        }
        /// <summary>
        /// Replaces the stored quantity rather than adding to it. The affected row count is not
        /// checked, so an unknown ID still returns true.
        /// </summary>
        public bool UpdateScannedRecQuantityByScannedID(int ScannedID, double NewQty)
        {
            string sqlCmdStr = "UPDATE TblScanned SET Scanned_Quantity = @Scanned_Quantity WHERE Scanned_ID = @Scanned_ID";
            SqlCeCommand qry = fsqlCeConnection.CreateCommand();
            try
            {
                qry.CommandText = sqlCmdStr;
                qry.Parameters.Add("@Scanned_Quantity", SqlDbType.Float).Value = NewQty;
                qry.Parameters.Add("@Scanned_ID", SqlDbType.Int).Value = ScannedID;
                qry.ExecuteNonQuery();
                return true;
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("UpdateScannedRecQuantityByID",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in UpdateScannedRecQuantityByID: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                qry.Dispose();
            }
        }

        /// <summary>
        /// Returns the highest Scanned_ID rather than counting rows. Identities start at 1 and rows
        /// are only flagged here, so after five inserts with two marked deleted it returns 5.
        /// Errors also return 0, so 0 can mean an empty table or a failure.
        /// </summary>
        public int GetScannedRecCount()
        {
            SqlCeCommand qry = fsqlCeConnection.CreateCommand();
            try
            {
                qry.CommandText = "SELECT MAX(Scanned_ID) FROM TblScanned";
                object result = qry.ExecuteScalar();
                // MAX over an empty table yields one NULL value, reported here as DBNull.
                if ((result is DBNull) || (result == null))
                {
                    return 0;
                }
                return Convert.ToInt32(result);
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("GetScannedRecCount",SQLCE_Exception);
                return 0;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in GetScannedRecCount: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return 0;
            }
            finally
            {
                qry.Dispose();
            }

        }
        /// <summary>
        /// Copies row RecNo of the fetched "Scanned" table into CurrUserRec; callers pass 0. Text
        /// columns go through ToString, so DBNull becomes an empty string. The direct casts throw
        /// on DBNull in the nullable location, quantity and date columns, and that is reported and
        /// returns false with the fields before it already overwritten.
        /// </summary>
        public bool ReadScannedRecord(int RecNo)
        {
            try
            {
                CurrUserRec.Scanned_ID = (int)dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_ID"];
                CurrUserRec.Scanned_TxnIdentifier = dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_TxnIdentifier"].ToString();
                CurrUserRec.Scanned_LocationID = (int)dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_LocationID"];
                CurrUserRec.Scanned_ItemUID = (Guid)dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_ItemUID"];
                CurrUserRec.Scanned_ItemNumber = dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_ItemNumber"].ToString();
                CurrUserRec.Scanned_ItemBarcode = dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_ItemBarcode"].ToString();
                CurrUserRec.Scanned_Quantity = (double)dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_Quantity"];
                CurrUserRec.Scanned_DateTime = (DateTime)dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_DateTime"];
                CurrUserRec.Scanned_Deleted = (bool)dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_Deleted"];
                CurrUserRec.Scanned_ItemRowVersion = dsScanned.Tables["Scanned"].Rows[RecNo]["Scanned_ItemRowVersion"].ToString();
                return true;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in ReadScannedRecord: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// Reloads dsScanned with the rows matching one ID and returns true only when exactly one
        /// row came back, so an ID that is not in the table gives false.
        /// </summary>
        private bool GetScannedRecordByScannedID(int ScannedID)
        {
            // Without this Fill would append to the existing rows, and row 0 read by
            // ReadScannedRecord would stay the previously fetched record.
            dsScanned.Clear();

            string sqlQueryString;

            sqlQueryString = "SELECT * FROM tblScanned WHERE Scanned_ID = @Scanned_ID";

            SqlCeDataAdapter sqlCeDataAdapter = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand qrySql = new SqlCeCommand(sqlQueryString, fsqlCeConnection);
                sqlCeDataAdapter.SelectCommand = qrySql;

                qrySql.Parameters.Add("@Scanned_ID", SqlDbType.NVarChar, 30).Value = ScannedID;

                sqlCeDataAdapter.Fill(dsScanned, "Scanned");

                return (dsScanned.Tables["Scanned"].Rows.Count == 1);

            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("GetScannedRecordByScannedID",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in GetScannedRecordByScannedID Rec Nb: " + ScannedID.ToString() + "  Err: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                sqlCeDataAdapter.SelectCommand.Dispose();
                sqlCeDataAdapter.Dispose();
            }

        }
        /// <summary>
        /// Needs GetScannedIDs to have run. Returns false on an empty list; otherwise puts the
        /// cursor on the first ID and loads that record into CurrUserRec.
        /// </summary>
        public bool ReadFirstRecord()
        {
            if (dsScannedIDs.Tables["Scanned"].Rows.Count <= 0)
                return false;

            dsScannedIndex = 0;  // reset to first position

            // The cursor is moved before the fetch, so on a false return from here it already
            // points at the new position.
            if (GetScannedRecordByScannedID((int)dsScannedIDs.Tables["Scanned"].Rows[dsScannedIndex]["Scanned_ID"]) == false)
                return false;

            return ReadScannedRecord(0);
        }
        /// <summary>
        /// Same as ReadFirstRecord but for the end of the list: with 3 IDs the cursor becomes index
        /// 2.
        /// </summary>
        public bool ReadLastRecord()
        {
            if (dsScannedIDs.Tables["Scanned"].Rows.Count <= 0)
                return false;

            dsScannedIndex = dsScannedIDs.Tables["Scanned"].Rows.Count - 1;  // reset to last position

            if (GetScannedRecordByScannedID((int)dsScannedIDs.Tables["Scanned"].Rows[dsScannedIndex]["Scanned_ID"]) == false)
                return false;

            return ReadScannedRecord(0);
        }
        /// <summary>
        /// Steps the cursor forward one ID. Example with the list [4, 7, 9]: at index 0 it moves to
        /// 1 and loads ID 7; at index 2 it returns false without moving.
        /// </summary>
        public bool ReadNextRecord()
        {
            if (dsScannedIDs.Tables["Scanned"].Rows.Count <= 0)
                return false;

            // Count - 1 is the last valid index, so reaching it means there is no next record.
            if (dsScannedIndex >= dsScannedIDs.Tables["Scanned"].Rows.Count - 1)    // already at last
            {
                return false;
            }
            dsScannedIndex++;  // skip to next

            if (GetScannedRecordByScannedID((int)dsScannedIDs.Tables["Scanned"].Rows[dsScannedIndex]["Scanned_ID"]) == false)
                return false;

            return ReadScannedRecord(0);
        }
        /// <summary>
        /// Steps the cursor back one ID; at index 0 it returns false and stays there.
        /// </summary>
        public bool ReadPrevRecord()
        {
            if (dsScannedIDs.Tables["Scanned"].Rows.Count <= 0)
                return false;

            if (dsScannedIndex <= 0)  // already at first
            {
                return false;
            }
            dsScannedIndex--;  // back to one before previous one

            if (GetScannedRecordByScannedID((int)dsScannedIDs.Tables["Scanned"].Rows[dsScannedIndex]["Scanned_ID"]) == false)
                return false;

            return ReadScannedRecord(0);
        }
        /// <summary>
        /// Loads any ID directly without checking that it is in the loaded list and without moving
        /// dsScannedIndex, so Next and Prev still continue from the old cursor. It still needs a
        /// non-empty list.
        /// </summary>
        public bool ReadThisRecord(int ScannedID)
        {
            if (dsScannedIDs.Tables["Scanned"].Rows.Count <= 0)
                return false;
            if (GetScannedRecordByScannedID(ScannedID) == false)
                return false;

            return ReadScannedRecord(0);
        }

        /// <summary>
        /// Sums the quantities of the undeleted rows for one item in one transaction. Example: rows
        /// of 2.0, 3.5 (deleted) and 1.0 give 3.0. No matching rows still returns true with 0, so
        /// only a false return signals an error.
        /// </summary>
        public bool GetTotalCountedByItemAndTxnIdentifier(Guid ItemUID, string TxnIdentifier, out double TotCountQty)
        {
            TotCountQty = 0;

            DataSet Ds = new DataSet();
            string sqlQueryString;
            sqlQueryString = @"
                SELECT SUM(Scanned_Quantity) AS TotScannedQuantity
                FROM TblScanned
                WHERE Scanned_ItemUID = @ItemUID
                AND Scanned_TxnIdentifier = @TxnIdentifier
                AND Scanned_Deleted = 'False'
                ";

            SqlCeDataAdapter sqlCeDataAdapter = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand qrySql = new SqlCeCommand(sqlQueryString, fsqlCeConnection);
                sqlCeDataAdapter.SelectCommand = qrySql;

                qrySql.Parameters.Add("@ItemUID", SqlDbType.UniqueIdentifier).Value = ItemUID;
                qrySql.Parameters.Add("@TxnIdentifier", SqlDbType.NVarChar).Value = TxnIdentifier;

                sqlCeDataAdapter.Fill(Ds, "Temp");
                // An aggregate without GROUP BY always returns exactly one row, so Rows[0] exists,
                // and SUM over no rows gives DBNull, which is mapped to 0.
                if ((Ds.Tables["Temp"].Rows[0]["TotScannedQuantity"] is DBNull) || (Ds.Tables["Temp"].Rows[0]["TotScannedQuantity"] == null))
                {
                    TotCountQty = 0;
                }
                else
                {
                    TotCountQty = (double)Ds.Tables["Temp"].Rows[0]["TotScannedQuantity"];
                }
                return true;
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("GetTotalCountedByItemAndTxnIdentifier",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in GetTotalCountedByItemAndTxnIdentifier: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                sqlCeDataAdapter.SelectCommand.Dispose();
                sqlCeDataAdapter.Dispose();
            }

        }
        /// <summary>
        /// Runs the given SELECT text unchanged and keeps the result as the browse list. The result
        /// must have a Scanned_ID int column because navigation reads it. Returns true only for at
        /// least one row. The cursor is not reset, so callers follow this with ReadFirstRecord or
        /// ReadLastRecord.
        /// </summary>
        public bool GetScannedIDs(string SQLSelectStr)
        {
            // Clearing first means a failed or empty query leaves an empty list rather than the
            // previous one.
            dsScannedIDs.Clear();
            SqlCeDataAdapter sqlCeDataAdapter = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand qrySql = new SqlCeCommand(SQLSelectStr, fsqlCeConnection);
                sqlCeDataAdapter.SelectCommand = qrySql;
                sqlCeDataAdapter.Fill(dsScannedIDs, "Scanned");
                return (dsScannedIDs.Tables["Scanned"].Rows.Count > 0);
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("GetScannedIDs",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in GetScannedIDs Err: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                sqlCeDataAdapter.SelectCommand.Dispose();
                sqlCeDataAdapter.Dispose();
            }

        }

        /// <summary>
        /// Throws if GetScannedIDs has never run, because the "Scanned" table does not exist until
        /// then.
        /// </summary>
        public int GetdsScannedIDsRowCount { get { return  dsScannedIDs.Tables["Scanned"].Rows.Count; } }

        public int GetdsScannedIDsCurrentRowIndex { get { return dsScannedIndex; } }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. A null stays null, which string.Format then writes as an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string Value)
        {
            return (Value == null) ? null : Value.Replace("'", "''");
        }

        /// <summary>
        /// Sorted by Scanned_ID, i.e. insert order, so ReadFirstRecord gives the earliest scan of
        /// the transaction.
        /// </summary>
        public bool GetScannedIDsByTxnID(string TxnID)
        {
            string sqlQueryString = string.Format("SELECT Scanned_ID FROM tblScanned WHERE Scanned_TxnIdentifier = '{0}' ORDER BY Scanned_ID", EscapeSqlLiteral(TxnID));           
            return GetScannedIDs(sqlQueryString);
        }
        public bool GetScannedIDsByItemIDAndTxnID(Guid ItemUID, string TxnID)
        {
            // The Guid is written in its default hyphenated 36-character form, which has no
            // quotes, so only the transaction text needs escaping.
            string sqlQueryString = string.Format("SELECT Scanned_ID FROM tblScanned WHERE Scanned_ItemUID = '{0}' AND Scanned_TxnIdentifier = '{1}' ORDER BY Scanned_ID", ItemUID, EscapeSqlLiteral(TxnID));
            return GetScannedIDs(sqlQueryString);
        }

        /// <summary>
        /// Fetches the row with Params_ID = 1; a parameters row stored under another ID is reported
        /// as "No Record" and gives null. The returned DataRow still belongs to the local DataSet,
        /// which it keeps reachable after the adapter is disposed.
        /// </summary>
        public DataRow GetParamsRec()
        {
            string sqlQueryString = @"
                SELECT tblParams.*
                FROM tblParams
                WHERE Params_ID = 1
                ";

            DataSet Ds = new DataSet();

            SqlCeDataAdapter sqlCeDataAdapter = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand qrySql = new SqlCeCommand(sqlQueryString, fsqlCeConnection);
                sqlCeDataAdapter.SelectCommand = qrySql;

                sqlCeDataAdapter.Fill(Ds, "Params");

                if (Ds.Tables["Params"].Rows.Count <= 0)
                {
                    MessageBox.Show("Error in LanveTraUpload GetParamsRec: No Record", "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return null;
                }
                return Ds.Tables["Params"].Rows[0];
            }
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("LanveTraUpload GetParamsRec",SQLCE_Exception);
                return null;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in LanveTraUpload GetParamsRec: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return null;
            }
            finally
            {
                sqlCeDataAdapter.SelectCommand.Dispose();
                sqlCeDataAdapter.Dispose();
            }


        }

        /// <summary>
        /// Same pattern as PrepareInsertOneScannedQuery, but Params_ID is supplied explicitly since
        /// that column has no identity. It also expects a freshly created command.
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
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("PrepareInsertOneParamsQuery",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in PrepareInsertOneParamsQuery: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// Takes its connection as an argument because CreateDatabase calls it on its own setup
        /// connection before fsqlCeConnection exists. DownloadParamsRec must have all nine named
        /// columns; a missing one throws, is reported and returns false. DBNull values pass through
        /// into the nullable columns.
        /// </summary>
        public bool InsertOneParamsRec(SqlCeConnection sqlCeConnection, DataRow DownloadParamsRec)
        {
            SqlCeCommand cmdSqlInsert = sqlCeConnection.CreateCommand();
            try
            {
                if (PrepareInsertOneParamsQuery(ref cmdSqlInsert) == false)
                {
                    return false;
                }
                // set parameter values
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
            catch (SqlCeException SQLCE_Exception)
            {
                // use this cast to get inner exception
                SQLCEGen.ShowErrors("InsertOneParamsRec",SQLCE_Exception);
                return false;
            }
            catch (Exception Err)
            {
                MessageBox.Show("Error in InsertOneParamsRec: " + Err.Message, "Error", MessageBoxButtons.OK,   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                cmdSqlInsert.Dispose();
            }
        }

        /// <summary>
        /// Plain field holder mirroring one TblScanned row. Scanned_ID is only filled by
        /// ReadScannedRecord; inserts do not write back the new ID. Nullable database columns map
        /// to non-nullable value types here, which is why ReadScannedRecord fails on NULLs in them.
        /// </summary>
        public class UserMemRecord
        {
            public int Scanned_ID;
            public string Scanned_TxnIdentifier;
            public int Scanned_LocationID;
            public Guid Scanned_ItemUID;
            public string Scanned_ItemNumber;
            public string Scanned_ItemBarcode;
            public double Scanned_Quantity;
            public DateTime Scanned_DateTime;
            public bool Scanned_Deleted;
            public string Scanned_ItemRowVersion;
        }


    }
}
