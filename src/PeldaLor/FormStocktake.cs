/*
 * Runs one scan-and-record session on a handheld device for stocktake, labels, inventory
 * adjustment or receiving. Load opens the item lookup database (ItemPLUFile) and an upload
 * database (ItemUserFile) for the current function, and refuses to go on when their company file
 * IDs differ. It also gets the transaction identifier that is written into every record. After
 * that, DoFormState drives a small state machine: a barcode from the scanner or keyboard goes to
 * ProcessBarcode, which looks up the item and either saves a quantity of 1 straight away or moves
 * to AskQuantity, where ProcessQuantity validates and saves the typed amount. The methods share
 * the lookup file's current row, FTxnIdentStr, ScreenNb and the upload file's LastInsertedRecID,
 * and the scanner is only enabled while the barcode box has focus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace PeldaLor
{
    public partial class FormStocktake : System.Windows.Forms.Form
    {
        #region FormStocktake Variables Etc
        /// <summary>
        /// Item lookup database; its dataRowCurrItemLookupRec is the current item that the display
        /// and save methods read, so a search must select it before they run.
        /// </summary>
        LanveTraDownloadCEDB ItemPLUFile;
        /// <summary>
        /// Database that receives the scanned records; its LastInsertedRecID (-1 when there is
        /// none) controls the Delete Last button.
        /// </summary>
        LanveTraUploadCEDB ItemUserFile;
        /// <summary>
        /// Index of the detail panel shown, from 1 to 4, which the Left and Right keys change with
        /// wrap-around; it is reset to 1 by FormStates.ClearAll.
        /// </summary>
        int ScreenNb;
        Defines.Func TheFunc;
        /// <summary>
        /// Transaction identifier, taken from the chosen filename for ReceiveItems and from the
        /// selection dialog for the other functions; it is passed to every record create and total
        /// query.
        /// </summary>
        string FTxnIdentStr;
        /// <summary>
        /// Last text box that got focus, set by the GotFocus handlers; RestoreFocusedControl relies
        /// on one of them having run first.
        /// </summary>
        private Control FocusedControl;
        private bool fPromptForQty;
        private bool fStripLeadingZeros;
        private bool fDisplayItemDetails;
        private bool fAllowNegativeQty;
        private Defines.SecondarySearchField fSecondarySearchField;
        /// <summary>
        /// The numbers in the switch comments of DoFormState match these values.
        /// </summary>
        private enum FormStates { ClearAll = 1, ItemFoundAskBarcode = 2, ItemNotFoundAskBarcode = 3, AskQuantity = 4, }
        #endregion

        #region FormStocktake Supporting Methods
        /// <summary>
        /// Takes the function type before anything else, because the settings below and the later
        /// file and title choices all depend on it.
        /// </summary>
        public FormStocktake(Defines.Func FuncType)
        {
            InitializeComponent();
            this.TheFunc = FuncType;
            //
            BLXMLIniFile Settings = new BLXMLIniFile("\\Backup\\BLData\\", "PeldaLor");
            fPromptForQty = Settings.GetSetting("General", "PromptForQty", true);
            fStripLeadingZeros = Settings.GetSetting("General", "StripLeadingZeros", false);
            fDisplayItemDetails = Settings.GetSetting("General", "DisplayItemDetails", false);
            // The stored integer is cast straight to the enum, so it has to match one of that
            // enum's values.
            fSecondarySearchField = (Defines.SecondarySearchField)Settings.GetSetting("General", "SecondarySearchField", 0);
            //
            fAllowNegativeQty = (TheFunc == Defines.Func.AdjustInventory);
            buttonPlusMinus.Visible = fAllowNegativeQty;
        }

        /// <summary>
        /// Removes the handler before adding it, so repeated GotFocus events never attach it twice;
        /// removing a handler that is not attached does nothing.
        /// </summary>
        private void EnableScanner()
        {
            BLLaserScannerMDA.Scanned -= BLLaserScannerMDA_Scanned;
            BLLaserScannerMDA.Scanned += BLLaserScannerMDA_Scanned;

            BLLaserScannerMDA.ScannerEnable();
        }

        /// <summary>
        /// Turns the scanner off before detaching the handler, which stops any more scans from
        /// reaching this form.
        /// </summary>
        private void DisableScanner()
        {
            BLLaserScannerMDA.ScannerDisable();
            BLLaserScannerMDA.Scanned -= BLLaserScannerMDA_Scanned;
        }

        /// <summary>
        /// Puts focus back on whichever text box had it last, for example after a button click has
        /// taken it.
        /// </summary>
        private void RestoreFocusedControl()
        {
            FocusedControl.Focus();
        }

        /// <summary>
        /// Sets the title prefix and colour for the function, followed by the transaction
        /// identifier; for Stocktake, the NavajoWhite set here is replaced with PapayaWhip by every
        /// later DoFormState call.
        /// </summary>
        private void DoTitle()
        {
            switch (TheFunc)
            {
                case Defines.Func.Stocktake:
                    labelTitle.Text = "Count " + FTxnIdentStr;
                    this.BackColor = Color.NavajoWhite;
                    break;
                case Defines.Func.Labels:
                    labelTitle.Text = "Labels " + FTxnIdentStr;
                    this.BackColor = Color.Aquamarine;
                    break;
                case Defines.Func.AdjustInventory:
                    labelTitle.Text = "Adjust Inv. " + FTxnIdentStr;
                    this.BackColor = Color.Thistle;
                    break;
                case Defines.Func.ReceiveItems:
                    labelTitle.Text = "Receive Items " + FTxnIdentStr;
                    this.BackColor = Color.LightBlue;
                    break;
                default:
                    labelTitle.Text = "Error - Unknown Function";
                    break;
            }
        }

        /// <summary>
        /// Copies the form colour onto all four detail panels, then shows only the panel for the
        /// given number (1 item, 2 buy/sell figures, 3 custom lists, 4 custom fields); 0 hides them
        /// all, and any other value leaves visibility as it was.
        /// </summary>
        private void DoScreen(int TheScreenNb)
        {
            this.panel2.BackColor = this.BackColor;
            this.panel3.BackColor = this.BackColor;
            this.panel4.BackColor = this.BackColor;
            this.panel5.BackColor = this.BackColor;

            if (TheScreenNb == 0)
            {
                this.panel2.Visible = false;
                this.panel3.Visible = false;
                this.panel4.Visible = false;
                this.panel5.Visible = false;
            }
            // This is a separate if rather than an else-if, but 0 matches none of the later tests,
            // so the result is the same.
            if (TheScreenNb == 1)
            {
                this.panel2.Visible = true;
                this.panel3.Visible = false;
                this.panel4.Visible = false;
                this.panel5.Visible = false;
            }
            else if (TheScreenNb == 2)
            {
                this.panel2.Visible = false;
                this.panel3.Visible = true;
                this.panel4.Visible = false;
                this.panel5.Visible = false;
            }
            else if (TheScreenNb == 3)
            {
                this.panel2.Visible = false;
                this.panel3.Visible = false;
                this.panel4.Visible = true;
                this.panel5.Visible = false;
            }
            else if (TheScreenNb == 4)
            {
                this.panel2.Visible = false;
                this.panel3.Visible = false;
                this.panel4.Visible = false;
                this.panel5.Visible = true;
            }
            // Lets the panels repaint before the caller goes on.
            Application.DoEvents();
        }

        /// <summary>
        /// The scanner is turned off before the modal selection form opens, so no scans come here
        /// while it is up; a false return makes Load close the form.
        /// </summary>
        private bool GetTransactionIdentifierStr(LanveTraUploadCEDB ItemUserFile, out string TxnIdentifer)
        {
            this.DisableScanner();
            FormSelectTransactionIdentifier FormSelectIdentifier = new FormSelectTransactionIdentifier(TheFunc);
            return (FormSelectIdentifier.GetIdentifier(ItemUserFile, ItemPLUFile, out TxnIdentifer));
        }

        //Opens the File Selection form, returning the Filename selected or "" if none selected or new filename created
        private string GetUserFilename(Defines.Func CurrFunc)
        {
            // Reads the identifier from the chosen filename as a side effect, so FTxnIdentStr is
            // set without a separate dialog for ReceiveItems.
            String UserFilename;
            RenroVik.FormSelectUserFile SelectUserFile = new RenroVik.FormSelectUserFile();
            UserFilename = SelectUserFile.GetUserFilename(CurrFunc);
            FTxnIdentStr = SelectUserFile.GetIdentifierFromFilename(UserFilename, CurrFunc);
            SelectUserFile.Dispose();

            // Called again here because the selection form may have left the keypad in alphabetic
            // mode.
            DeviceSpecific.KeyboardAlphaModeOff();

            return UserFilename;
        }
        #endregion
        #region FormStocktake Events
        /// <summary>
        /// The panels sit side by side in the designer at x 0, 246, 492 and 738; stacking them at
        /// the same spot lets DoScreen flip between them by visibility alone.
        /// </summary>
        private void FormStocktake_Load(object sender, System.EventArgs e)
        {
            this.panel2.Left = 0; //Item and quantity
            this.panel2.Top = 90;
            this.panel3.Left = 0;
            this.panel3.Top = 90;
            this.panel4.Left = 0;
            this.panel4.Top = 90;
            this.panel5.Left = 0;
            this.panel5.Top = 90;
            //
            DisableScanner();
            DeviceSpecific.KeyboardAlphaModeOff();
            //
            //Open PLU File
            string ItemPLUFilename = System.IO.Path.Combine("\\Backup\\BLData\\", "LanveTra_Download.sdf");
            // Checks for the download file before opening it, so the user gets a message naming
            // the step that creates it.
            if (!System.IO.File.Exists(ItemPLUFilename))
            {
                MessageBox.Show("No item lookup file found. Please run 'Download Items to Scanner' from the PC program", "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                Close();
                return;
            }
            //
            ItemPLUFile = new LanveTraDownloadCEDB("\\Backup\\BLData\\", "LanveTra_Download.sdf", "barcode");
            if (!ItemPLUFile.Open()) { Close(); return; }
            //
            string LanveTraFilename = "";
            // Each function writes to its own upload file; ReceiveItems lets the user pick one,
            // and an empty name means nothing was chosen.
            switch (TheFunc)
            {
                case Defines.Func.Stocktake:
                    LanveTraFilename = "LanveTra_Stocktake.sdf";
                    break;
                case Defines.Func.Labels:
                    LanveTraFilename = "LanveTra_Labels.sdf";
                    break;
                case Defines.Func.AdjustInventory:
                    LanveTraFilename = "LanveTra_AdjustInventory.sdf";
                    break;
                case Defines.Func.ReceiveItems:
                    LanveTraFilename = GetUserFilename(TheFunc);
                    break;
                default:
                    labelTitle.Text = "Error - Unknown Function";
                    break;
            }

            // An empty name covers both a cancelled file selection and an unknown function, and
            // each failure path from here closes what has been opened so far.
            if (LanveTraFilename.Length == 0) { ItemPLUFile.Close(); Close(); return; }

            // The lookup file's parameter row is passed in so that a newly created upload file
            // starts with the same company parameters.
            DataRow PLUParamRec = ItemPLUFile.GetParamsRec();

            ItemUserFile = new LanveTraUploadCEDB("\\Backup\\BLData\\", LanveTraFilename, "barcode");
            if (!ItemUserFile.OpenOrCreateAndOpenDatabase(PLUParamRec)) { ItemPLUFile.Close(); Close(); return; }

            DataRow USERParamRec = ItemUserFile.GetParamsRec();

            // Data scanned against another company file must not be mixed with this one; the user
            // may delete the old file, but the form closes either way and has to be reopened.
            if ((Guid)PLUParamRec["Params_CompanyFileUID"] != (Guid)USERParamRec["Params_CompanyFileUID"])
            {
                if (MessageBox.Show("Data exists for a different company file\r\n(" + USERParamRec["Params_CompanyFileName"] + ")" +
                    "\r\nDo you want to delete it?", "Question",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.Yes)
                {
                    ItemUserFile.Close();
                    GenFuncs.DeleteFiles("\\Backup\\BLData\\" + LanveTraFilename, false, true);
                }
                Close(); return;
            }
            // ReceiveItems already has its identifier from the chosen filename.
            if (TheFunc != Defines.Func.ReceiveItems)
            {
                if (!GetTransactionIdentifierStr(ItemUserFile, out FTxnIdentStr))
                {
                    ItemUserFile.Close(); ItemPLUFile.Close(); Close(); return;
                }
            }

            // The title needs FTxnIdentStr, so it is drawn only after the identifier is known.
            this.DoTitle();
            this.DoFormState(FormStates.ClearAll);
        }

        /// <summary>
        /// Hides the soft keyboard, then closes whichever databases were opened; a field is still
        /// null if Load stopped before creating it.
        /// </summary>
        private void FormStocktake_Closed(object sender, EventArgs e)
        {
            inputPanel1.Enabled = false;

            if (ItemPLUFile != null) { ItemPLUFile.Close(); }
            if (ItemUserFile != null) { ItemUserFile.Close(); }

            DisableScanner();
        }

        /// <summary>
        /// Resets the caption labels as well as the values, because DisplayItemDetails only
        /// replaces a caption when the item supplies a non-empty one.
        /// </summary>
        private void ClearItemDetails()
        {
            this.labelCustomField1Label.Text = "Custom Field 1";
            this.labelCustomField2Label.Text = "Custom Field 2";
            this.labelCustomField3Label.Text = "Custom Field 3";
            this.labelCustomList1Label.Text = "Custom List 1";
            this.labelCustomList2Label.Text = "Custom List 2";
            this.labelCustomList3Label.Text = "Custom List 3";
            //
            this.labelBarcode.Text = "";
            this.labelItemNumber.Text = "";
            this.labelDesc.Text = "";
            this.labelQty.Text = "";
            this.labelTotItemQty.Text = "";
            this.labelCustomField1.Text = "";
            this.labelCustomField2.Text = "";
            this.labelCustomField3.Text = "";
            this.labelCustomList1.Text = "";
            this.labelCustomList2.Text = "";
            this.labelCustomList3.Text = "";
            this.labelBuyUnitMeasure.Text = "";
            this.labelBuyStandardCost.Text = "";
            this.labelLastPurchasePrice.Text = "";
            this.labelSellUnitMeasure.Text = "";
            this.labelBaseSellingPrice.Text = "";
            this.labelQtyOnHand.Text = "";
            this.labelQtyOnOrder.Text = "";
        }

        /// <summary>
        /// Shows the running total of all quantities saved for the current item under this
        /// transaction identifier, so a second scan of the same item shows the sum, for example 1 +
        /// 1 = 2; it shows "Err" when the query fails.
        /// </summary>
        private void DisplayTotalQty()
        {
            double TotCntdQty;
            //
            if (!(ItemUserFile.GetTotalCountedByItemAndTxnIdentifier((Guid)ItemPLUFile.dataRowCurrItemLookupRec["UID"],
                FTxnIdentStr, out TotCntdQty)))
            {
                this.labelTotItemQty.Text = "Err";
                return;
            }
            //
            this.labelTotItemQty.Text = GenFuncs.FormatAsQuantity(TotCntdQty);
        }

        /// <summary>
        /// Copies the current lookup row onto every panel; the price and quantity columns are
        /// parsed from their string form and formatted with GenFuncs, and the total from the upload
        /// file is shown last.
        /// </summary>
        private void DisplayItemDetails()
        {
            if (ItemPLUFile.dataRowCurrItemLookupRec["CustomField1_Label"].ToString() != "")
            { this.labelCustomField1Label.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomField1_Label"].ToString(); }
            if (ItemPLUFile.dataRowCurrItemLookupRec["CustomField2_Label"].ToString() != "")
            { this.labelCustomField2Label.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomField2_Label"].ToString(); }
            if (ItemPLUFile.dataRowCurrItemLookupRec["CustomField3_Label"].ToString() != "")
            { this.labelCustomField3Label.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomField3_Label"].ToString(); }
            if (ItemPLUFile.dataRowCurrItemLookupRec["CustomList1_Label"].ToString() != "")
            { this.labelCustomList1Label.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomList1_Label"].ToString(); }
            if (ItemPLUFile.dataRowCurrItemLookupRec["CustomList2_Label"].ToString() != "")
            { this.labelCustomList2Label.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomList2_Label"].ToString(); }
            if (ItemPLUFile.dataRowCurrItemLookupRec["CustomList3_Label"].ToString() != "")
            { this.labelCustomList3Label.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomList3_Label"].ToString(); }
            this.labelBarcode.Text = ItemPLUFile.dataRowCurrItemLookupRec["Barcode"].ToString();
            this.labelItemNumber.Text = ItemPLUFile.dataRowCurrItemLookupRec["Number"].ToString();
            this.labelDesc.Text = ItemPLUFile.dataRowCurrItemLookupRec["Name"].ToString();
            this.labelCustomField1.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomField1_Value"].ToString();
            this.labelCustomField2.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomField2_Value"].ToString();
            this.labelCustomField3.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomField3_Value"].ToString();
            this.labelCustomList1.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomList1_Value"].ToString();
            this.labelCustomList2.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomList2_Value"].ToString();
            this.labelCustomList3.Text = ItemPLUFile.dataRowCurrItemLookupRec["CustomList3_Value"].ToString();
            this.labelBuyUnitMeasure.Text = ItemPLUFile.dataRowCurrItemLookupRec["BuyingDetails_BuyingUnitOfMeasure"].ToString();
            this.labelBuyStandardCost.Text = GenFuncs.FormatAsPrice(double.Parse(ItemPLUFile.dataRowCurrItemLookupRec["BuyingDetails_StandardCost"].ToString()));
            this.labelLastPurchasePrice.Text = GenFuncs.FormatAsPrice(double.Parse(ItemPLUFile.dataRowCurrItemLookupRec["BuyingDetails_LastPurchasePrice"].ToString()));
            this.labelSellUnitMeasure.Text = ItemPLUFile.dataRowCurrItemLookupRec["SellingDetails_SellingUnitOfMeasure"].ToString();
            this.labelBaseSellingPrice.Text = GenFuncs.FormatAsPrice(double.Parse(ItemPLUFile.dataRowCurrItemLookupRec["SellingDetails_BaseSellingPrice"].ToString()));
            this.labelQtyOnHand.Text = GenFuncs.FormatAsQuantity(double.Parse(ItemPLUFile.dataRowCurrItemLookupRec["QuantityOnHand"].ToString()));
            this.labelQtyOnOrder.Text = GenFuncs.FormatAsQuantity(double.Parse(ItemPLUFile.dataRowCurrItemLookupRec["QuantityOnOrder"].ToString()));
            //
            DisplayTotalQty();
        }

        /// <summary>
        /// Every state first hides the soft keyboard and resets the keyboard button text, then sets
        /// the function colour and the enabled state of the two text boxes.
        /// </summary>
        private void DoFormState(FormStates State)
        {
            inputPanel1.Enabled = false;
            buttonSIP.Text = "Show Keyb";
            switch (TheFunc)
            {
                case Defines.Func.Stocktake:
                    this.BackColor = Color.PapayaWhip;
                    break;
                case Defines.Func.Labels:
                    this.BackColor = Color.Aquamarine;
                    break;
                case Defines.Func.AdjustInventory:
                    this.BackColor = Color.Thistle;
                    break;
                case Defines.Func.ReceiveItems:
                    this.BackColor = Color.LightBlue;
                    break;
            }

            switch (State)
            {
                // A fresh start: the item details are cleared, panel 1 is shown, and focus goes to
                // the barcode box, which turns the scanner on through its GotFocus handler.
                case FormStates.ClearAll: //1
                    ClearItemDetails();
                    ScreenNb = 1;
                    DoScreen(ScreenNb);
                    //
                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();
                    //
                    textBoxQty.Enabled = false;
                    textBoxQty.Text = "";
                    textBoxQty.Visible = true;
                    labelQty.Visible = true;
                    //
                    buttonDeleteLast.Enabled = (ItemUserFile.LastInsertedRecID != -1);
                    break;

                // Keeps the item that was just saved on screen, on the same panel, while waiting
                // for the next barcode.
                case FormStates.ItemFoundAskBarcode: //2
                    DisplayItemDetails();
                    DoScreen(ScreenNb);
                    //
                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();
                    //
                    textBoxQty.Enabled = false;
                    textBoxQty.Text = "";
                    textBoxQty.Visible = true;
                    labelQty.Visible = true;
                    //
                    buttonDeleteLast.Enabled = (ItemUserFile.LastInsertedRecID != -1);
                    break;

                // Clears the details but keeps the current panel, and puts the keypad back into
                // numeric mode after any message box.
                case FormStates.ItemNotFoundAskBarcode: //3
                    ClearItemDetails();
                    DoScreen(ScreenNb);
                    //
                    textBoxBarcode.Enabled = true;
                    textBoxBarcode.Text = "";
                    textBoxBarcode.Focus();
                    //
                    textBoxQty.Enabled = false;
                    textBoxQty.Text = "";
                    textBoxQty.Visible = true;
                    labelQty.Visible = true;
                    //
                    buttonDeleteLast.Enabled = (ItemUserFile.LastInsertedRecID != -1);
                    DeviceSpecific.KeyboardAlphaModeOff();
                    break;

                // Clears and then refills the details so the item's own captions replace the
                // defaults; the quantity starts as a selected "1", so typing replaces it and Enter
                // alone accepts it.
                case FormStates.AskQuantity: //4
                    ClearItemDetails();
                    DisplayItemDetails();
                    //
                    textBoxQty.Visible = true;
                    labelQty.Visible = true;
                    textBoxQty.Enabled = true;
                    textBoxQty.Text = "1";
                    textBoxQty.SelectAll();
                    textBoxQty.Focus();
                    //
                    textBoxBarcode.Enabled = false;
                    buttonDeleteLast.Enabled = false;
                    DeviceSpecific.KeyboardAlphaModeOff();
                    break;
            }
        }

        /// <summary>
        /// Central path for a barcode from either the scanner or the keyboard: clean it up, look it
        /// up, check that the item is valid for the function, then save or ask for a quantity.
        /// </summary>
        private void ProcessBarcode(string BarcodeStr, string Symbology)
        {
            inputPanel1.Enabled = false;
            //Manipulate the barcode if necessary
            BarcodeStr = GenFuncs.ManipulateBarcode(BarcodeStr, Symbology, fStripLeadingZeros);
            //Check item exists
            int MatchesFound;
            // Also searches the configured secondary field; MatchesFound gives how many rows
            // matched.
            if (ItemPLUFile.SearchByBarcode(BarcodeStr, fSecondarySearchField, out MatchesFound))
            {
                // The duplicates form gets the lookup file and the match count so the user can
                // pick between the matches; with one match, row 0 is read as the current item.
                if (MatchesFound > 1) //If duplicate barcodes in Item file
                {
                    BLSound sound = new BLSound("Question.wav");
                    sound.Play();
                    FormSelectFromDuplicates FormChoose = new FormSelectFromDuplicates(ItemPLUFile, MatchesFound);
                    FormChoose.ShowDialog();
                    FormChoose.Dispose();
                }
                else
                {
                    ItemPLUFile.ReadItemRecord(0);
                }
                //
                if (TheFunc == Defines.Func.Stocktake || TheFunc == Defines.Func.AdjustInventory)
                {
                    if (!(bool)ItemPLUFile.dataRowCurrItemLookupRec["IsInventoried"])
                    {
                        MessageBox.Show("Item is not inventoried\n\n" + BarcodeStr, "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        DoFormState(FormStates.ItemNotFoundAskBarcode);
                        return;
                    }
                }
                if (TheFunc == Defines.Func.ReceiveItems)
                {
                    if (!(bool)ItemPLUFile.dataRowCurrItemLookupRec["IsBought"])
                    {
                        MessageBox.Show("Item is not bought\n\n" + BarcodeStr, "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        DoFormState(FormStates.ItemNotFoundAskBarcode);
                        return;
                    }
                }
                //
                if (!(fPromptForQty))
                {
                    // Moving focus off the barcode box fires its LostFocus handler, which turns
                    // the scanner off while the record is saved.
                    this.btnNothing.Focus();
                    // With quantity prompting off, every scan saves a quantity of 1 straight away
                    // and the screen stays on that item ready for the next scan.
                    // A record that cannot be saved leaves the item off the screen.
                    if (!ItemUserFile.CreateNewRecord(FTxnIdentStr, 0,
                        (Guid)ItemPLUFile.dataRowCurrItemLookupRec["UID"],
                        ItemPLUFile.dataRowCurrItemLookupRec["Number"].ToString(),
                        ItemPLUFile.dataRowCurrItemLookupRec["Barcode"].ToString(),
                        ItemPLUFile.dataRowCurrItemLookupRec["RowVersion"].ToString(),
                        1))
                    {
                        DoFormState(FormStates.ItemNotFoundAskBarcode);
                        return;
                    }
                    // Shows the saved quantity in three-decimal form, so 1 appears as "1.000".
                    textBoxQty.Text = "1";
                    this.labelQty.Text = string.Format("{0:f3}", 1);
                    DoFormState(FormStates.ItemFoundAskBarcode); //Stay at this Item, Ask Barcode
                }
                else
                {
                    DoFormState(FormStates.AskQuantity);
                }
            }
            else //Item not found
            {
                // Unknown barcodes are reported, and the form goes back to waiting for a barcode
                // with the details cleared.
                MessageBox.Show("Item not on file\n\n" + BarcodeStr, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                DoFormState(FormStates.ItemNotFoundAskBarcode);
            }
        }

        /// <summary>
        /// Enter in the barcode box submits it; an empty box is ignored, and typed entries have no
        /// symbology, so "Unknown" is passed.
        /// </summary>
        private void textBoxBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)  //Barcode Entered
            {
                Application.DoEvents();
                if (textBoxBarcode.Text.Length > 0)
                {
                    ProcessBarcode(textBoxBarcode.Text, "Unknown");
                }
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        private bool ValidateQty(string QtyStr, out double ValidatedQty)
        {
            // Round-trips through a three-decimal format so the stored value is rounded to 3
            // places; for example "2.34567" becomes "    2.346" and then 2.346, and leading spaces
            // are allowed when parsing back.
            try //1 can it be converted to a number
            {
                string FormattedStr = string.Format("{0,9:f3}", double.Parse(QtyStr));
                ValidatedQty = double.Parse(FormattedStr);
            }
            catch
            {
                // Text that is not a number shows a message, returns 0 and resets the quantity
                // prompt to "1".
                MessageBox.Show("Invalid Quantity", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                ValidatedQty = 0;
                DoFormState(FormStates.AskQuantity);
                return false;
            }
            //
            if (ValidatedQty < 0 & !fAllowNegativeQty) //2 negative and not adj inv
            {
                MessageBox.Show("Quantity cannot be Negative", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                ValidatedQty = 0;
                DoFormState(FormStates.AskQuantity);
                return false;
            }
            //
            if (ValidatedQty > 9999999.999d) //3 too big
            {
                MessageBox.Show("Invalid Quantity - Too Large", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                ValidatedQty = 0;
                DoFormState(FormStates.AskQuantity);
                return false;
            }
            //
            if (ValidatedQty > 99999 && //over five figures
                (MessageBox.Show("Very large quantity entered. Are you sure?", "Question",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.No))
            {
                ValidatedQty = 0;
                DoFormState(FormStates.AskQuantity);
                return false;
            }
            return true;
        }
        /////////////////////////////////////////////////////////////////////////////////

        private void ProcessQuantity(string QtyStr)
        {
            // A failed validation has already shown its message and reset the prompt.
            inputPanel1.Enabled = false;
            double ValidatedQty;
            if (!ValidateQty(QtyStr, out ValidatedQty))
            {
                DoFormState(FormStates.AskQuantity);
                return;
            }

            // When the save fails, the form stays in AskQuantity with the typed value, so Enter
            // can be pressed again.
            if (!ItemUserFile.CreateNewRecord(FTxnIdentStr, 0,
                (Guid)ItemPLUFile.dataRowCurrItemLookupRec["UID"],
                ItemPLUFile.dataRowCurrItemLookupRec["Number"].ToString(),
                ItemPLUFile.dataRowCurrItemLookupRec["Barcode"].ToString(),
                ItemPLUFile.dataRowCurrItemLookupRec["RowVersion"].ToString(),
                ValidatedQty))
            {
                return;
            }
            this.labelQty.Text = string.Format("{0:f3}", ValidatedQty);

            // After a successful save the item stays on screen, and Delete Last now applies to
            // this record.
            DoFormState(FormStates.ItemFoundAskBarcode); //Item saved ok, Stay at same item and ask barcode
        }

        /// <summary>
        /// Escape drops the current item without saving anything; because the form has KeyPreview
        /// set, FormStocktake_KeyDown sees each key before this handler does.
        /// </summary>
        private void textBoxQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DoFormState(FormStates.ClearAll);
                return;
            }
            //
            if (e.KeyCode == Keys.Return) //Quantity typed and Entered
            {
                if (textBoxQty.Text.Length > 0)
                {
                    ProcessQuantity(textBoxQty.Text);
                }
            }
        }

        /// <summary>
        /// The scanner is only live while the barcode box has focus, which keeps scans from landing
        /// in the quantity box.
        /// </summary>
        private void textBoxBarcode_GotFocus(object sender, EventArgs e)
        {
            FocusedControl = textBoxBarcode;
            EnableScanner();
        }

        private void textBoxBarcode_LostFocus(object sender, EventArgs e)
        {
            DisableScanner();
        }

        private void DeleteCurrentUserFile()
        {
        }

        /// <summary>
        /// The enquiry form is modal, so the scanner is turned off while it is open and turned back
        /// on afterwards; the screen is always reset to ClearAll, even when nothing has been
        /// scanned yet.
        /// </summary>
        private void BtnView_Click(object sender, EventArgs e)
        {
            if (ItemUserFile.GetScannedRecCount() == 0)
            {
                MessageBox.Show("No items have been scanned", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            else
            {
                DisableScanner();
                FormEnquiry FrmView = new FormEnquiry(this.TheFunc, FTxnIdentStr, ItemPLUFile, ItemUserFile);
                FrmView.ShowDialog();
                FrmView.Dispose();
                DeviceSpecific.KeyboardAlphaModeOff();
                EnableScanner();
            }
            DoFormState(FormStates.ClearAll);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enter (13) and Escape (27) are already acted on in KeyDown, so they are marked handled
        /// here.
        /// </summary>
        private void textBoxBarcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // stops a beep being sent to the sbc
            if ((e.KeyChar == (char)13) || (e.KeyChar == (char)27))
            {
                e.Handled = true;
            }
        }

        private void textBoxQty_KeyPress(object sender, KeyPressEventArgs e)
        {
            // stops a beep being sent to the sbc
            if ((e.KeyChar == (char)13) || (e.KeyChar == (char)27))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Escape works in two steps: if the barcode box is not focused, focus moves there; if it
        /// is focused, the first press clears its text and a press on an empty box closes the form.
        /// </summary>
        private void FormStocktake_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) //Clear barcode entry field
            {
                if (!textBoxBarcode.Focused)
                {
                    if (textBoxBarcode.TextLength == 0) { textBoxBarcode.Focus(); return; } //if already clear, set focus to same, otherwise..
                    textBoxBarcode.Focus();
                    textBoxBarcode.SelectionLength = 0;
                    textBoxBarcode.SelectionStart = textBoxBarcode.TextLength;
                    textBoxBarcode.ScrollToCaret();
                }
                else //if already has focus and empty, exit form, else clear barcode
                {
                    if (textBoxBarcode.TextLength == 0) { this.Close(); return; }
                    textBoxBarcode.Text = "";
                }
                return;
            }
            // Function keys mirror the on-screen buttons: F1 view, F2 sign flip (adjust only), F3
            // nothing, F4 delete last (only when that button is enabled).
            if (e.KeyCode == Keys.F1)
            {
                BtnView_Click(sender, e);
                return;
            }
            if (e.KeyCode == Keys.F2)
            {
                if (fAllowNegativeQty) { ChangeQtyPosToNegAndVV(); }
                return;
            }
            if (e.KeyCode == Keys.F3)
            {
                return;
            }
            if (e.KeyCode == Keys.F4)
            {
                if (buttonDeleteLast.Enabled) { buttonDeleteLast_Click(sender, e); }
                return;
            }
            // Detail panels can only be cycled when DisplayItemDetails is switched on; Left from
            // panel 1 wraps to 4, and Right from 4 wraps to 1.
            if (e.KeyCode == Keys.Left)
            {
                if (fDisplayItemDetails == false) { return; }
                if (ScreenNb == 1) { ScreenNb = 4; } else { ScreenNb--; }
                DoScreen(ScreenNb);
                return;
            }
            if (e.KeyCode == Keys.Right)
            {
                if (fDisplayItemDetails == false) { return; }
                if (ScreenNb == 4) { ScreenNb = 1; } else { ScreenNb++; }
                DoScreen(ScreenNb);
                return;
            }
            // Any other key sends focus to the barcode box with the caret at the end, so typed
            // characters are appended there.
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right
                && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down && !textBoxBarcode.Focused) //Some other key pressed, set focus in Barcode field and set cursor to end of any text
            {
                if (textBoxBarcode.TextLength == 0) { textBoxBarcode.Focus(); return; }
                textBoxBarcode.Focus();
                textBoxBarcode.SelectionLength = 0;
                textBoxBarcode.SelectionStart = textBoxBarcode.TextLength;
                textBoxBarcode.ScrollToCaret();
            }
        }

        private void textBoxSerNb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // stops a beep being sent to the sbc
            if ((e.KeyChar == (char)13) || (e.KeyChar == (char)27))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only the most recently saved record can be undone: it is marked as deleted, not removed,
        /// and the ID is cleared so a second press has nothing left to delete.
        /// </summary>
        private void buttonDeleteLast_Click(object sender, EventArgs e)
        {
            if (ItemUserFile.LastInsertedRecID == -1)
            {
                MessageBox.Show("No record to delete", "Information",
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                RestoreFocusedControl();
                return;
            }
            else if (MessageBox.Show("Delete barcode " + ItemUserFile.CurrUserRec.Scanned_ItemBarcode + " ?", "Question",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) { }
            else
            {
                if (ItemUserFile.MarkScannedRecAsDeletedByID(ItemUserFile.LastInsertedRecID))
                {
                    // With the ID at -1, the ClearAll below disables the Delete Last button.
                    ItemUserFile.LastInsertedRecID = -1;
                }
            }
            DoFormState(FormStates.ClearAll);
        }

        private void textBoxQty_GotFocus(object sender, EventArgs e)
        {
            FocusedControl = textBoxQty;
        }

        /// <summary>
        /// Turns the scanner off at once so a second scan cannot arrive while this one is
        /// processed; the barcode box's GotFocus handler turns it back on when DoFormState focuses
        /// that box again.
        /// </summary>
        private void BLLaserScannerMDA_Scanned(string BarcodeStr, string Symbology)
        {
            DisableScanner();
            // Scans that arrive when the barcode box is not focused are dropped.
            if (textBoxBarcode.Focused)
            {
                textBoxBarcode.Text = BarcodeStr;
                ProcessBarcode(BarcodeStr, Symbology);
            }
        }

        /// <summary>
        /// GenFuncs flips the sign of the typed quantity text; focus is restored because the button
        /// click took it, and the caret goes to the end when the quantity box is the one restored.
        /// </summary>
        private void ChangeQtyPosToNegAndVV()
        {
            textBoxQty.Text = GenFuncs.ConvertPosToNegOrViceVersa(textBoxQty.Text);
            RestoreFocusedControl();
            if (FocusedControl == textBoxQty) { textBoxQty.SelectionLength = 0; textBoxQty.SelectionStart = textBoxQty.TextLength; textBoxQty.ScrollToCaret(); }
        }

        private void buttonPlusMinus_Click(object sender, EventArgs e)
        {
            ChangeQtyPosToNegAndVV();
        }

        /// <summary>
        /// Toggles the on-screen keyboard; every DoFormState call hides it again and resets the
        /// button text.
        /// </summary>
        private void buttonSIP_Click(object sender, EventArgs e)
        {
            if (inputPanel1.Enabled) { inputPanel1.Enabled = false; buttonSIP.Text = "Show Keyb"; }
            else { inputPanel1.Enabled = true; buttonSIP.Text = "Hide Keyb"; }
        }

        #endregion
    }
}
