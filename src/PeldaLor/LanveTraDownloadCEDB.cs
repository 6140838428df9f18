/*
 * Wraps one password-protected SQL Server CE database file and reads item, tax, price, job,
 * payment-method, employee, customer and parameter records from it. Callers either call Open,
 * which builds the shared connection on first use and creates the dsItems cache, or call
 * TestConnection, which checks the file with a throwaway connection. The item searches fill
 * dsItems and can set dataRowCurrItemLookupRec, and the CurrItem properties and the price methods
 * then read from that current row. The lookups return bool or null rather than throwing, and show
 * errors in message boxes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;

namespace PeldaLor
{
    /// <summary>
    /// Every query runs on the single sqlCeConnection, so Open must succeed before any search or
    /// lookup; dsItems is only created there, and the item searches fail without it.
    /// </summary>
    public class LanveTraDownloadCEDB
    {
        /// <summary>
        /// Folder that is combined with lanveTraDownloadDBFilename to give the database file path.
        /// </summary>
        private string dataPath;
        private string lanveTraDownloadDBFilename;
        /// <summary>
        /// Put into the connection string as PWD, so it must match the password the .sdf file was
        /// created with.
        /// </summary>
        private string databasePassword;
        /// <summary>
        /// Shared connection for all queries; created lazily by GetSQLCeConnection and reopened by
        /// Open after Close, since Close leaves the object in place.
        /// </summary>
        private SqlCeConnection sqlCeConnection;
        /// <summary>
        /// Item result cache refilled by each item search under the table name "Items"; null until
        /// Open succeeds.
        /// </summary>
        private DataSet dsItems;
        /// <summary>
        /// Current item row, set by ReadItemRecord; every CurrItem property reads its columns from
        /// here, so it must hold a tblItems row before they are used.
        /// </summary>
        public DataRow dataRowCurrItemLookupRec;

        /// <summary>
        /// Only stores the settings; no connection is made until TestConnection, GetSQLCeConnection
        /// or Open is called.
        /// </summary>
        public LanveTraDownloadCEDB(string DataPath, string LanveTraDownloadDBFilename, string DatabasePassword)
        {
            dataPath = DataPath;
            lanveTraDownloadDBFilename = LanveTraDownloadDBFilename;
            databasePassword = DatabasePassword;
        }

        public string LanveTraDownloadDBPathAndFilename
        {
            // Path.Combine inserts a separator only if needed, so a DataPath with or without a
            // trailing backslash gives the same path.
            get { return Path.Combine(dataPath, lanveTraDownloadDBFilename); }
        }

        private string GetConnectionString()
        {
            // Persist Security Info=False keeps the password out of the connection's
            // ConnectionString once it is open.
            return String.Format("Data Source={0};PWD={1};Persist Security Info=False;", LanveTraDownloadDBPathAndFilename, databasePassword);
        }

        /// <summary>
        /// Tests the connection to the database
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                // A separate local connection is used so the shared sqlCeConnection and its state
                // are not touched by the test.
                SqlCeConnection TestSqlCeConn = new SqlCeConnection(GetConnectionString());
                TestSqlCeConn.Open();
                TestSqlCeConn.Close();
                return true;
            }
            catch (SqlCeException myException)
            {
                // SQL CE errors go to SQLCEGen.ShowErrors with the method label; all other
                // exceptions show a warning box, and both paths return false.
                SQLCEGen.ShowErrors("LanveTraDownload TestConnection", myException);
                return false;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Failed to Connect to LanveTraDownload Database: " + myException.Message, "Error",
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Gets a SQL CE Database Connection for the LanveTraDownload database
        /// </summary>
        public bool GetSQLCeConnection()
        {
            try
            {
                // Constructing the connection does not open the file; errors in the path or
                // password usually appear only later, in Open.
                sqlCeConnection = new SqlCeConnection(GetConnectionString());
                return true;
            }
            catch (SqlCeException myException)
            {
                SQLCEGen.ShowErrors("LanveTraDownload GetSQLCeConnection", myException);
                return false;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Failed to Connect to LanveTraDownload Database: " + myException.Message, "Error",
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                sqlCeConnection = null;
                return false;
            }
        }

        /// <summary>
        /// Opens the LanveTraDownload database connection
        /// </summary>
        public bool Open()
        {
            // Three cases: an open connection returns true at once and keeps the existing dsItems;
            // a closed one is reopened; a missing one is created first.
            if (sqlCeConnection != null)
            {
                if (sqlCeConnection.State == ConnectionState.Open)
                    return true;
            }
            else
            {
                if (!GetSQLCeConnection())
                    return false;
            }

            try
            {
                sqlCeConnection.Open();
                // A new DataSet is made on every real open, so reopening after Close discards any
                // earlier search results and the current-row source.
                dsItems = new DataSet();
                return true;
            }
            catch (SqlCeException myException)
            {
                SQLCEGen.ShowErrors("LanveTraDownload Open", myException);
                return false;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Failed to Open LanveTraDownload Database: " + myException.Message, "Error",
                                 MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Closes the LanveTraDownload database
        /// </summary>
        public void Close()
        {
            if (sqlCeConnection == null)
                return;
            // The connection object is kept, so a later Open reopens the same instance instead of
            // building a new one.
            sqlCeConnection.Close();
        }

        #region Read Records

        /// <summary>
        /// Moves the current item record pointer to the RecNo record
        /// </summary>
        public bool ReadItemRecord(int RecNo)
        {
            try
            {
                // RecNo is a zero-based index into the last filled "Items" table; an index out of
                // range is caught, shown, and leaves the previous current row in place.
                dataRowCurrItemLookupRec = dsItems.Tables["Items"].Rows[RecNo];
                return true;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Error in ReadItemRecord: " + myException.Message, "Error",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        #endregion

        #region Search for Item

        /// <summary>
        /// Runs a single-field item search into dsItems and gives the row count through NumFound;
        /// it does not set the current row, so callers follow up with ReadItemRecord.
        /// </summary>
        public bool SearchByBarcodeOnGivenField(String ItemBarcode, Defines.SecondarySearchField SecondarySearchField, out int NumFound)
        {
            NumFound = 0;
            // Clearing first makes sure the Rows.Count test below sees only this query's rows, not
            // those of an earlier search.
            dsItems.Clear();

            String cmdSelectStr;
            // The field choice picks the column; None or any value not listed falls to the final
            // branch and searches the Barcode column.
            if (SecondarySearchField == Defines.SecondarySearchField.CustomField1)
            {
                cmdSelectStr = "SELECT tblItems.* FROM tblItems WHERE CustomField1_Value = @Barcode";
            }
            else if (SecondarySearchField == Defines.SecondarySearchField.CustomField2)
            {
                cmdSelectStr = "SELECT tblItems.* FROM tblItems WHERE CustomField2_Value = @Barcode";
            }
            else if (SecondarySearchField == Defines.SecondarySearchField.CustomField3)
            {
                cmdSelectStr = "SELECT tblItems.* FROM tblItems WHERE CustomField3_Value = @Barcode";
            }
            else if (SecondarySearchField == Defines.SecondarySearchField.ItemNumber)
            {
                cmdSelectStr = "SELECT tblItems.* FROM tblItems WHERE Number = @Barcode";
            }
            else if (SecondarySearchField == Defines.SecondarySearchField.SupplierItemNumber)
            {
                cmdSelectStr = "SELECT tblItems.* FROM tblItems WHERE BuyingDetails_RestockingInformation_SupplierItemNumber = @Barcode";
            }
            else if (SecondarySearchField == Defines.SecondarySearchField.Name)
            {
                // Name is the one fuzzy match: LIKE with the value wrapped in % further down, so
                // "bolt" matches "Hex Bolt 10mm".
                cmdSelectStr = "SELECT tblItems.* FROM tblItems WHERE Name LIKE @Barcode";
            }
            else
            {
                cmdSelectStr = "SELECT tblItems.* FROM tblItems WHERE Barcode = @Barcode";
            }

            SqlCeDataAdapter ad = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, sqlCeConnection);
                ad.SelectCommand = dbSelectCmd;
                // The parameter is NVarChar of size 30 in both branches, so for Name the %
                // wildcards count toward those 30 characters.
                if (SecondarySearchField == Defines.SecondarySearchField.Name)
                {
                    dbSelectCmd.Parameters.Add("@Barcode", SqlDbType.NVarChar, 30).Value = "%" + ItemBarcode + "%";
                }
                else
                {
                    dbSelectCmd.Parameters.Add("@Barcode", SqlDbType.NVarChar, 30).Value = ItemBarcode;
                }

                // Fill appends to the existing "Items" table or creates it, which is why dsItems
                // is cleared at the start.
                ad.Fill(dsItems, "Items");

                // NumFound stays 0 when nothing matches; on a match it is the full row count,
                // which can be more than one for shared values.
                if (dsItems.Tables["Items"].Rows.Count > 0)
                {
                    NumFound = dsItems.Tables["Items"].Rows.Count;
                    return true;
                }
                else
                    return false;
            }
            catch (SqlCeException myException)
            {
                SQLCEGen.ShowErrors("SearchByBarcodeOnGivenField", myException);
                return false;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Error in SearchByBarcodeOnGivenField: " + myException.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                // Disposes the command and adapter on every path, including the early returns
                // inside try.
                ad.SelectCommand.Dispose();
                ad.Dispose();
            }
        }

        /// <summary>
        /// Searches for an Item by the Item's barcode, returns NumFound
        /// </summary>
        public bool SearchByBarcode(String ItemBarcode, Defines.SecondarySearchField SecondarySearchField, out int NumFound)
        {
            // Tries the Barcode column first and, only if that finds nothing and a secondary field
            // is given, the secondary field; e.g. scanning "1234" with ItemNumber finds a barcode
            // match if one exists, otherwise an item whose Number is "1234".
            NumFound = 0;
            dsItems.Clear();

            //apply primary search, always done
            if (SearchByBarcodeOnGivenField(ItemBarcode, Defines.SecondarySearchField.None, out NumFound))
                return true;

            // When the primary search fails, NumFound is 0, so returning false here still reports
            // zero found.
            if (SecondarySearchField != Defines.SecondarySearchField.None)
            {
                if (SearchByBarcodeOnGivenField(ItemBarcode, SecondarySearchField, out NumFound))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Searches for an Item that matches a given ItemUID
        /// </summary>
        public bool GetItemByUID(Guid ItemUID)
        {
            String cmdSelectStr = @"
                SELECT tblItems.*
                FROM tblItems
                WHERE UID = @UID
                ";

            SqlCeDataAdapter ad = new SqlCeDataAdapter();
            try
            {
                // Replaces the item cache, so earlier search results can no longer be read through
                // ReadItemRecord after this call.
                dsItems.Clear();

                SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, sqlCeConnection);
                ad.SelectCommand = dbSelectCmd;

                dbSelectCmd.Parameters.Add("@UID", SqlDbType.UniqueIdentifier).Value = ItemUID;

                ad.Fill(dsItems, "Items");

                // Only exactly one match counts; it then becomes the current item through
                // ReadItemRecord(0), so the CurrItem properties refer to this UID.
                if (dsItems.Tables["Items"].Rows.Count == 1)
                    return ReadItemRecord(0);
                else
                    return false;
            }
            catch (SqlCeException myException)
            {
                SQLCEGen.ShowErrors("GetItemByUID", myException);
                return false;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Error in GetItemByUID: " + myException.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                ad.SelectCommand.Dispose();
                ad.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Reads the single tblParams row with Params_ID 1; returns null if it is missing or on any
        /// error, after showing a message.
        /// </summary>
        public DataRow GetParamsRec()
        {
            String cmdSelectStr = @"
                SELECT tblParams.*
                FROM tblParams
                WHERE Params_ID = 1
                ";

            // A local DataSet is used so reading parameters leaves dsItems and the current item
            // row untouched.
            DataSet ds = new DataSet();
            SqlCeDataAdapter ad = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, sqlCeConnection);
                ad.SelectCommand = dbSelectCmd;
                ad.Fill(ds, "Params");
                
                if (ds.Tables["Params"].Rows.Count > 0)
                {
                    return ds.Tables["Params"].Rows[0];
                }
                else
                {
                    MessageBox.Show("Error in LanveTraDownload GetParamsRec: No Record", "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return null;
                }
            }
            catch (SqlCeException myException)
            {
                SQLCEGen.ShowErrors("LanveTraDownload GetParamsRec", myException);
                return null;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Error in LanveTraDownload GetParamsRec: " + myException.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return null;
            }
            finally
            {
                ad.SelectCommand.Dispose();
                ad.Dispose();
            }
        }

        #region Generic Search Methods

        /// <summary>
        /// Fills the caller's DataSet with rows of TableName where any listed field contains
        /// SearchStr, as table "Results"; true only when at least one row matched.
        /// </summary>
        public bool GenericSearch(String SearchStr, String TableName, String[] FieldNameArray, ref DataSet DataSetResults)
        {
            DataSetResults.Clear();

            // TableName and the field names are pasted into the SQL text, so they must be valid
            // identifiers; only the search text is a parameter.
            String cmdSelectStr = "SELECT * FROM " + TableName + " WHERE ";
            
            //set up table search
            cmdSelectStr += FieldNameArray[0] + " LIKE @SearchStr ";
            // FieldNameArray needs at least one entry, since index 0 is used before the loop; for
            // {"Name","Number"} the clause becomes "Name LIKE @SearchStr  OR Number LIKE
            // @SearchStr", all sharing one parameter.
            for (int j = 1; j < FieldNameArray.Length; j++)
            {
                cmdSelectStr += " OR " + FieldNameArray[j] + " LIKE @SearchStr";
            }

            SqlCeDataAdapter ad = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, sqlCeConnection);
                ad.SelectCommand = dbSelectCmd;
                // AddWithValue infers the parameter type from the string; the value is wrapped in
                // % so each field is matched as a substring.
                dbSelectCmd.Parameters.AddWithValue("@SearchStr", "%" + SearchStr + "%");

                ad.Fill(DataSetResults, "Results");

                if (DataSetResults.Tables["Results"].Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (SqlCeException myException)
            {
                // On failure the caller's reference is set to null through ref, so the caller must
                // not reuse its DataSet without checking.
                DataSetResults = null;
                SQLCEGen.ShowErrors("GenericSearch", myException);
                return false;
            }
            catch (Exception myException)
            {
                DataSetResults = null;
                MessageBox.Show("Error in GenericSearch: " + myException.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                ad.SelectCommand.Dispose();
                ad.Dispose();
            }
        }

        #endregion

        #region GetRowByUID

        /// <summary>
        /// Tries to locate a record in the specified table by its UID (GUID).
        /// </summary>
        public bool GetRowByTableAndUID(String TableName, String KeyFieldName, Guid SearchUID, ref DataSet DataSetResults)
        {
            // Shared lookup behind the tax, job, employee, customer and item-description helpers;
            // they read Rows[0] of "Results" only after it returns true.
            DataSetResults.Clear();

            // TableName and KeyFieldName are formatted straight into the SQL text, so only the UID
            // value is passed as a parameter.
            String cmdSelectStr = String.Format("SELECT * FROM {0} WHERE {1} = @UID", TableName,KeyFieldName);
            SqlCeDataAdapter ad = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, sqlCeConnection);
                ad.SelectCommand = dbSelectCmd;
                // Typed as UniqueIdentifier so the Guid is compared as a GUID and not as text.
                dbSelectCmd.Parameters.Add("@UID", SqlDbType.UniqueIdentifier).Value = SearchUID;

                ad.Fill(DataSetResults, "Results");

                // Zero rows or more than one row both return false, so a duplicated key is treated
                // like a missing one.
                if (DataSetResults.Tables["Results"].Rows.Count == 1)
                    return true;
                else
                    return false;
            }
            catch (SqlCeException myException)
            {
                SQLCEGen.ShowErrors("GetRowByTableAndUID", myException);
                return false;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Error in GetRowByTableAndUID: " + myException.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                ad.SelectCommand.Dispose();
                ad.Dispose();
            }
        }
       
        #endregion

        #region Get Item Price Matrix Fieldname

        /// <summary>
        /// Maps a customer price level label such as "Level C" to its TblItemPriceMatrix column
        /// name "LevelC"; the match is exact and case-sensitive.
        /// </summary>
        private String GetItemPriceMatrixLevelFieldNameString(String CustItemPriceLevelString)
        {
            switch (CustItemPriceLevelString)
            {
                case "Level A":
                    return "LevelA";
                case "Level B":  
                    return "LevelB";
                case "Level C":
                    return "LevelC";
                case "Level D":
                    return "LevelD";
                case "Level E":
                    return "LevelE";
                case "Level F":
                    return "LevelF";
                // Any other label gives an empty column name, which is then put into the price
                // matrix SELECT as it stands.
                default:
                    return "";
            }
        }

        #endregion

        #region Current Item Read Only Properties

        /// <summary>
        /// These properties read dataRowCurrItemLookupRec directly; with no current row they throw,
        /// and a DBNull value in a cast column makes the cast throw.
        /// </summary>
        public Guid CurrItemUID
        {
            get { return (Guid)dataRowCurrItemLookupRec["UID"]; }
        }

        public String CurrItemDescription
        {
            get
            {
                // UseDescription decides the text: true returns the Description column, false the
                // Name column.
                if ((bool)dataRowCurrItemLookupRec["UseDescription"])
                    return dataRowCurrItemLookupRec["Description"].ToString();
                else
                    return dataRowCurrItemLookupRec["Name"].ToString();
            }
        }

        public String CurrItemNumber
        {
            get { return dataRowCurrItemLookupRec["Number"].ToString(); }
        }

        public String CurrItemBarcode
        {
            get { return dataRowCurrItemLookupRec["Barcode"].ToString(); }
        }
 
        public bool CurrItemIsInventoried
        {
            get { return (bool)dataRowCurrItemLookupRec["IsInventoried"]; }
        }

        public bool CurrItemIsBought
        {
            get { return (bool)dataRowCurrItemLookupRec["IsBought"]; }
        }

        public bool CurrItemIsSold
        {
            get { return (bool)dataRowCurrItemLookupRec["IsSold"]; }
        }

        /// <summary>
        /// Gives the tax code that GetUnitPricesExAndInc looks up to convert the current item's
        /// selling prices.
        /// </summary>
        public Guid CurrItemSellingDetailsTaxCodeUID
        {
            get
            {
                return (Guid)dataRowCurrItemLookupRec["SellingDetails_TaxCode_UID"];
            }
        }

        public bool CurrItemIsTaxInclusive
        {
            get { return (bool)dataRowCurrItemLookupRec["SellingDetails_IsTaxInclusive"]; }
        }

        public decimal CurrItemBaseSellingPrice
        {
            get { return (decimal)dataRowCurrItemLookupRec["BaseSellingPrice"]; }
        }

        #endregion

        #region Get Tax Code Info

        /// <summary>
        /// Looks up a tax code row by UID and returns its Code text and signed Rate; on failure the
        /// outputs stay "" and 0.
        /// </summary>
        public bool GetTaxCodeAndRate(Guid TaxCodeUID, out string TaxCode, out decimal TaxRate)
        {
            DataSet dsTaxCode = new DataSet();
            TaxCode = "";
            TaxRate = 0;

            if (!GetRowByTableAndUID("TblTaxCodes", "UID", TaxCodeUID, ref dsTaxCode))
                return false;

            // Safe to read Rows[0] because GetRowByTableAndUID returned true only for exactly one
            // row.
            TaxCode = dsTaxCode.Tables["Results"].Rows[0]["Code"].ToString();

            // The stored Rate is kept positive and the sign comes from IsRateNegative; a stored 10
            // with the flag set gives TaxRate -10.
            if ((bool)dsTaxCode.Tables["Results"].Rows[0]["IsRateNegative"])
                TaxRate = -(decimal)dsTaxCode.Tables["Results"].Rows[0]["Rate"];
            else
                TaxRate = (decimal)dsTaxCode.Tables["Results"].Rows[0]["Rate"];

            return true;
        }

        #endregion

        #region Get Unit Prices

        /// <summary>
        /// Turns one stored unit price into both tax-exclusive and tax-inclusive forms using the
        /// current item's tax code; the side already given is returned unchanged.
        /// </summary>
        private bool GetUnitPricesExAndInc(decimal FileUnitPrice, bool FilePriceIsTaxInc, out decimal UnitPriceEx, out decimal UnitPriceInc)
        {
            UnitPriceEx = 0M;
            UnitPriceInc = 0M;
            string TaxCode;
            decimal TaxRate;
            
            // The tax code comes from the current item row, not from any UID argument, so the
            // current item must be the priced item.
            if (!GetTaxCodeAndRate(CurrItemSellingDetailsTaxCodeUID, out TaxCode, out TaxRate))
                return false;

            
            // A tax-inclusive stored price becomes UnitPriceInc and is passed to
            // CommonFuncs.RemoveTax for the exclusive one; otherwise it becomes UnitPriceEx and
            // AddTax gives the inclusive one.
            if (FilePriceIsTaxInc)
            {
                UnitPriceInc = FileUnitPrice;
                UnitPriceEx = CommonFuncs.RemoveTax(FileUnitPrice, TaxRate); 
            }
            else
            {
                UnitPriceInc = CommonFuncs.AddTax(FileUnitPrice, TaxRate);
                UnitPriceEx = FileUnitPrice;
            }

            return true;
        }

        /// <summary>
        /// Prices an item for a customer price level and quantity; ItemUID selects the matrix rows,
        /// but the base price, tax flag and tax code come from the current item row.
        /// </summary>
        public bool GetFileUnitPricesByPriceLevelAndQuantity(Guid ItemUID, String CustItemPriceLevel, decimal Quantity, 
                                                                out decimal UnitPriceEx, out decimal UnitPriceInc)
        {
            decimal FileUnitPrice = 0M;
            UnitPriceEx = 0M;
            UnitPriceInc = 0M;

            //if no price level just get item 
            if (CustItemPriceLevel == "")
            {
                // An empty price level skips the matrix and uses the current item's
                // BaseSellingPrice.
                FileUnitPrice = CurrItemBaseSellingPrice;
                return GetUnitPricesExAndInc(FileUnitPrice, CurrItemIsTaxInclusive, out UnitPriceEx, out UnitPriceInc);
            }

            // The level label decides which price column is selected from TblItemPriceMatrix.
            String ItemPriceMatrixLevelFieldName = GetItemPriceMatrixLevelFieldNameString(CustItemPriceLevel);

            DataSet ds = new DataSet();
            ds.Clear();

            // Rows are sorted by QuantityOver from highest to lowest so the first qualifying row
            // below is the highest break the quantity exceeds.
            String cmdSelectStr = "SELECT QuantityOver, " + ItemPriceMatrixLevelFieldName + " FROM TblItemPriceMatrix WHERE ItemUID = @UID ORDER BY QuantityOver DESC";

            SqlCeDataAdapter ad = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, sqlCeConnection);
                ad.SelectCommand = dbSelectCmd;

                dbSelectCmd.Parameters.Add("@UID", SqlDbType.UniqueIdentifier).Value = ItemUID;

                ad.Fill(ds, "Results");

                // With breaks 100, 10 and 0, a quantity of 12 skips 100 and takes the 10 row; a
                // quantity of exactly 10 is not over 10 and takes the 0 row.
                foreach (DataRow Row in ds.Tables["Results"].Rows)
                {
                    // The test is strictly greater, so a quantity of 0 against a lowest break of 0
                    // matches no row and falls through to the "Price not found" message.
                    if (Quantity > (decimal)Row["QuantityOver"])
                    {
                        FileUnitPrice = (decimal)Row[ItemPriceMatrixLevelFieldName];
                        return GetUnitPricesExAndInc(FileUnitPrice, CurrItemIsTaxInclusive, out UnitPriceEx, out UnitPriceInc);
                    }
                }

                // Reached when the item has no matrix rows or the quantity is not over any
                // QuantityOver value; the outputs stay 0.
                MessageBox.Show("Error in GetUnitPriceExByPriceLevelAndQuantity: Price not found ", "Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            catch (SqlCeException myException)
            {
                SQLCEGen.ShowErrors("GetUnitPriceExByPriceLevelAndQuantity", myException);
                return false;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Error in GetUnitPriceExByPriceLevelAndQuantity: " + myException.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                ad.SelectCommand.Dispose();
                ad.Dispose();
            }
        }

        #endregion

        #region Get Job By UID

        /// <summary>
        /// Gives the Number and Name of the TblJobs row with the given UID; both stay "" when no
        /// single row matches.
        /// </summary>
        public bool GetJobNumberAndName(Guid JobUID, out string JobNumber, out string JobName)
        {
            DataSet dsJob = new DataSet();
            JobNumber = "";
            JobName = "";

            if (!GetRowByTableAndUID("TblJobs", "UID", JobUID, ref dsJob))
                return false;

            // Both columns go through ToString, so a DBNull value becomes an empty string instead
            // of throwing.
            JobNumber = dsJob.Tables["Results"].Rows[0]["Number"].ToString();
            JobName = dsJob.Tables["Results"].Rows[0]["Name"].ToString();

            return true;
        }

        #endregion

        #region Get PaymentMethods

        /// <summary>
        /// Fills the caller's DataSet with every payment method as table "Results"; true only if at
        /// least one exists.
        /// </summary>
        public bool GetAllPaymentMethods(ref DataSet DataSetResults)
        {
            DataSetResults.Clear();

            // Sorted by Name so callers can show the rows in alphabetical order as they stand.
            String cmdSelectStr = "SELECT * FROM TblPaymentMethods ORDER BY Name";

            SqlCeDataAdapter ad = new SqlCeDataAdapter();
            try
            {
                SqlCeCommand dbSelectCmd = new SqlCeCommand(cmdSelectStr, sqlCeConnection);
                ad.SelectCommand = dbSelectCmd;

                ad.Fill(DataSetResults, "Results");

                // An empty table still leaves "Results" in the DataSet; false here means no rows,
                // not an error.
                if (DataSetResults.Tables["Results"].Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (SqlCeException myException)
            {
                SQLCEGen.ShowErrors("GetAllPaymentMethods", myException);
                return false;
            }
            catch (Exception myException)
            {
                MessageBox.Show("Error in GetAllPaymentMethods: " + myException.Message, "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                ad.SelectCommand.Dispose();
                ad.Dispose();
            }
        }

        #endregion

        #region Get Employee

        /// <summary>
        /// Builds a display name from the employee's first and last names joined by one space; ""
        /// when no single row matches.
        /// </summary>
        public bool GetEmployeeNameByUID(Guid EmployeeUID, out String EmployeeName)
        {
            EmployeeName = "";

            DataSet dsEmployees = new DataSet();

            if (!GetRowByTableAndUID("TblEmployees", "UID", EmployeeUID, ref dsEmployees))
                return false;

            // Adding the char ' ' to a string concatenates it, so "Ann" and "Lee" give "Ann Lee";
            // an empty first name leaves a leading space.
            EmployeeName = dsEmployees.Tables["Results"].Rows[0]["FirstName"].ToString() + ' ' +
                           dsEmployees.Tables["Results"].Rows[0]["LastName"].ToString();

            return true;
        }

        #endregion

        #region Get Customer

        /// <summary>
        /// Returns a display name for a customer UID, choosing personal or company naming by the
        /// IsIndividual column.
        /// </summary>
        public bool GetCustomerNameByUID(Guid CustomerUID, out String CustomerName)
        {
            CustomerName = "";

            DataSet dsCustomer = new DataSet();

            if (!GetRowByTableAndUID("TblCustomers", "UID", CustomerUID, ref dsCustomer))
                return false;

            // Individuals get "FirstName LastName"; others get CompanyName alone.
            if ((bool)dsCustomer.Tables["Results"].Rows[0]["IsIndividual"])
            {
                CustomerName = dsCustomer.Tables["Results"].Rows[0]["FirstName"].ToString() + ' ' +
                               dsCustomer.Tables["Results"].Rows[0]["LastName"].ToString();
            }
            else
            {
                CustomerName = dsCustomer.Tables["Results"].Rows[0]["CompanyName"].ToString();
            }


            return true;
        }

        #endregion

        #region Get Item

        /// <summary>
        /// Reads from TblItems with its own DataSet, so dsItems and the current item row are not
        /// changed.
        /// </summary>
        public bool GetItemDescriptionByUID(Guid ItemUID, out String ItemDescription)
        {
            ItemDescription = "";

            DataSet dsItem = new DataSet();

            if (!GetRowByTableAndUID("TblItems", "UID", ItemUID, ref dsItem))
                return false;

            // Always returns the Name column; unlike CurrItemDescription it does not check
            // UseDescription.
            ItemDescription = dsItem.Tables["Results"].Rows[0]["Name"].ToString();
 
            return true;
        }

        #endregion
    }
}
