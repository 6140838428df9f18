/*
 * Runs a single sale (sales order or invoice) for one customer on a handheld. A barcode, typed or
 * scanned, goes through ProcessBarcode to a lookup in the download database, whose "current item"
 * then feeds AddItemRecordToTxn, either straight away or after the quantity box. The line is added
 * to the in-memory SalesTransaction, and DoFormState redraws the list and totals and resets the
 * input boxes. The item and freight menus edit lines through number and search dialogs.
 * BtnPayment_Click takes payment, writes the sale to the sales database, prints receipts and
 * advances the invoice and receipt counters kept in the XML settings file. FormSale_Load must open
 * both databases before any of this can run.
 */
using System;
using System.Windows.Forms;
using System.Data;
using RenroVik;

namespace PeldaLor
{
  public partial class FormItemSales : Form
  {
    // Enums -----------------------------------------------------------------
    private enum FormStates
    {
      /// <summary>
      /// Starts a fresh transaction and empties the list. It is used at load.
      /// </summary>
      ClearAll,
      /// <summary>
      /// Waits for the next barcode after a line was added or edited, and redraws the item list.
      /// </summary>
      ItemFoundAskBarcode,
      /// <summary>
      /// Waits for the next barcode without redrawing the item list. It is used after a lookup
      /// failure or a cancelled quantity.
      /// </summary>
      ItemNotFoundAskBarcode,
      /// <summary>
      /// Locks the barcode box and asks for a quantity for the item the download database currently
      /// holds.
      /// </summary>
      AskQuantity
    } // FormStates

    // Local Vars ------------------------------------------------------------
    // Database
    private LanveTraDownloadCEDB lanveTraDownloadCEDB = null;
    /// <summary>
    /// Opened in FormSale_Load. The committed sale is inserted here by BtnPayment_Click.
    /// </summary>
    private LanveTraSalesCEDB lanveTraSalesCEDB = null;
    // State
    private Defines.Func TheFunc = Defines.Func.ItemSalesOrder;
    /// <summary>
    /// The employee, customer, PO number and job come from the caller and are copied into each new
    /// transaction at ClearAll.
    /// </summary>
    private Guid fEmployeeUID = Guid.Empty;
    private string fCustPONb = "";
    private Guid fJobUID = Guid.Empty;
    /// <summary>
    /// Holds every line, freight and payment of the sale being built. It is cleared and restarted
    /// only by the ClearAll state.
    /// </summary>
    private SalesTransaction CurrSalesTxn = null;
    /// <summary>
    /// Two-digit prefix inside invoice and receipt numbers, read from the settings file (default
    /// 1).
    /// </summary>
    private int fScannerNb = 0;
    /// <summary>
    /// When false, a scan adds quantity 1 at once. When true, the AskQuantity state is entered.
    /// </summary>
    private bool fPromptForQty = false;
    private bool fStripLeadingZeros = false;
    private bool fDisplayItemDetails = false;
    /// <summary>
    /// Records the last state passed to DoFormState.
    /// </summary>
    private FormStates CurrState = FormStates.ClearAll;
    // Customer Info
    private Guid fCustomerUID = Guid.Empty;
    /// <summary>
    /// Passed to the price lookup so each line is priced at this customer's level.
    /// </summary>
    private string fCustItemPriceLevel = "";
    /// <summary>
    /// When true, every new line uses fCustTaxCodeUID instead of the item's own selling tax code.
    /// </summary>
    private bool fUseCustTaxCode = false;
    private Guid fCustTaxCodeUID = Guid.Empty;
    /// <summary>
    /// The freight tax code and rate are looked up once in GetCustomerInfo and handed to each new
    /// transaction.
    /// </summary>
    private Guid fCustFreightTaxCodeUID = Guid.Empty;
    private string fCustFreightTaxCode = "";
    private decimal fCustFreightTaxRate = 0;
    // Display Options
    private Defines.SalesItemFirstColDisplay fSalesItemFirstColDisplay;
    private Defines.SecondarySearchField fSecondarySearchField = Defines.SecondarySearchField.BarcodeOnly;
    // Printer
    private Receipt TheReceipt = null;
    /// <summary>
    /// Gates both receipt creation and printing. When false, a committed sale prints nothing.
    /// </summary>
    private bool FUseBluetoothPrinter = false;
    private string FReceiptHeaderText = "";

    /// <summary>
    /// Copies the caller's sale context into fields, then reads the device options from the
    /// settings file, each with a default when the key is missing. No database is opened here; that
    /// waits for Load.
    /// </summary>
    public FormItemSales(Defines.Func FuncType, Guid EmployeeUID, Guid CustomerUID, string CustPONb, Guid JobUID, bool UseBluetoothPrinter)
    {
      InitializeComponent();
      TheFunc = FuncType;
      fEmployeeUID = EmployeeUID;
      fCustomerUID = CustomerUID;
      fCustPONb = CustPONb;
      fJobUID = JobUID;

      // The same settings file and folder are reopened by the invoice and receipt counter helpers
      // below.
      BLXMLIniFile IniFile = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");

      FUseBluetoothPrinter = UseBluetoothPrinter;
      FReceiptHeaderText = IniFile.GetSetting("General", "ReceiptHeader", "Receipt Header Text");

      // Scanner Nb
      this.fScannerNb = IniFile.GetSetting("General", "ScannerNo", 1);
      // Defaults: scanner 1, prompt for quantity on, no leading-zero stripping, no item details.
      this.fPromptForQty = IniFile.GetSetting("General", "PromptForQty", true);
      this.fStripLeadingZeros = IniFile.GetSetting("General", "StripLeadingZeros", false);
      this.fDisplayItemDetails = IniFile.GetSetting("General", "DisplayItemDetails", false);
      // First column display
      this.fSalesItemFirstColDisplay = (Defines.SalesItemFirstColDisplay)
        IniFile.GetSetting("General", "SalesFirstColDisplay", 0);
      // The list header label follows the chosen first-column content.
      this.labelItemNoOrDesc.Text = Defines.GetFirstColDisplayName(fSalesItemFirstColDisplay);
      // For Secondary search.
      this.fSecondarySearchField = (Defines.SecondarySearchField)
        IniFile.GetSetting("General", "SecondarySearchField", 0);

      // Create CurrSalesTxn
      CurrSalesTxn = new SalesTransaction();
    } // Constructor

    // Support Fucntions -----------------------------------------------------
    #region Enable / Disable Scanner
    private void EnableScanner()
    {
      // this part ensures we don't have the event twice
      BLLaserScannerMDA.Scanned -= new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
      // Set the handler in this area
      BLLaserScannerMDA.Scanned += new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
      // Enable the laser scanner
      BLLaserScannerMDA.ScannerEnable();
    } // EnableScanner

    /// <summary>
    /// Turns the laser off before detaching the handler. It is called when the barcode box loses
    /// focus, before modal dialogs and on close, so a scan can't land while another dialog is up.
    /// </summary>
    private void DisableScanner()
    {
      // Disable the laser scanner
      BLLaserScannerMDA.ScannerDisable();
      // Remove the handler
      BLLaserScannerMDA.Scanned -= new BLLaserScannerMDA.LaserEventHandler(BLLaserScannerMDA_Scanned);
    } // DisableScanner
    #endregion
    /// <summary>
    /// Only reads the counter. For example, scanner 3 and counter 42 give "I0300042". D5 pads to
    /// five digits but does not truncate, so 123456 gives "I03123456".
    /// </summary>
    private String GetNextInvoiceNbStr(int ScannerNb)
    {
      int NextInvNb;

      BLXMLIniFile iniFile = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
      NextInvNb = iniFile.GetSetting("General", "NextInvoiceNo", 1);
      // The counter is not advanced here. The same number is reused by every ClearAll until a sale
      // commits.
      return String.Format("I{0:D2}{1:D5}", ScannerNb, NextInvNb);
    } // GetNextInvoiceNbStr

    /// <summary>
    /// Reads and saves in one step, adding one to the stored counter (a missing key counts as 1, so
    /// 2 is saved). It is called only after a sale has been inserted.
    /// </summary>
    private void IncrementAndSaveNextInvoiceNo()
    {
      int NextInvNb;

      BLXMLIniFile iniFile = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
      NextInvNb = iniFile.GetSetting("General", "NextInvoiceNo", 1);
      iniFile.SaveSetting("General", "NextInvoiceNo", ++NextInvNb);
    } // IncrementAndSaveNextInvoiceNo

    /// <summary>
    /// Same scheme as the invoice number with an "R" prefix. Scanner 3 and counter 7 give
    /// "R0300007".
    /// </summary>
    private string GetNextReceiptNbStr(int ScannerNb)
    {
      int NextReceiptNo;

      BLXMLIniFile iniFile = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
      NextReceiptNo = iniFile.GetSetting("General", "NextReceiptNo", 1);
      return String.Format("R{0:D2}{1:D5}", ScannerNb, NextReceiptNo);
    } // GetNextReceiptNbStr

    /// <summary>
    /// Advanced together with the invoice counter after each committed sale, whether or not a
    /// payment was taken.
    /// </summary>
    private void IncrementAndSaveNextReceiptNo()
    {
      int NextReceiptNo;

      BLXMLIniFile iniFile = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
      NextReceiptNo = iniFile.GetSetting("General", "NextReceiptNo", 1);
      iniFile.SaveSetting("General", "NextReceiptNo", ++NextReceiptNo);
    } // IncrementAndSaveNextReceiptNo

    /// <summary>
    /// Loads the customer's price level, tax-code choice and freight tax details into fields. It
    /// returns false when the customer row can't be fetched, and Load then closes the form.
    /// </summary>
    private bool GetCustomerInfo(Guid CustID)
    {
      DataSet Dset = new DataSet();

      if (!lanveTraDownloadCEDB.GetRowByTableAndUID("TblCustomers", "UID", CustID, ref Dset))
        return (false);

      // Values come from the first row of the "Results" table that the lookup fills.
      fCustItemPriceLevel = Dset.Tables["Results"].Rows[0]["ItemPriceLevel"].ToString();
      fUseCustTaxCode = (bool)Dset.Tables["Results"].Rows[0]["UseCustomerTaxCode"];
      fCustTaxCodeUID = (Guid)Dset.Tables["Results"].Rows[0]["TaxCode_UID"];
      fCustFreightTaxCodeUID = (Guid)Dset.Tables["Results"].Rows[0]["FreightTaxCode_UID"];
      // Resolves the freight tax code UID into its code text and rate, which StartNewTransaction
      // needs.
      lanveTraDownloadCEDB.GetTaxCodeAndRate(fCustFreightTaxCodeUID, out fCustFreightTaxCode, out fCustFreightTaxRate);

      return (true);
    } // GetCustomerInfo

    /// <summary>
    /// Sets the title, the payment button text and the background colour from the function type.
    /// Only the invoice and order functions are recognised.
    /// </summary>
    private void DoTitle()
    {
      switch (TheFunc)
      {
        case Defines.Func.ItemSalesInvoice:
          this.labelTitle.Text = "Item Sale Invoice";
          this.BtnPayment.Text = "F2 Payment";
          this.BackColor = System.Drawing.Color.LightBlue;
          break;
        case Defines.Func.ItemSalesOrder:
          this.labelTitle.Text = "Item Sale Order";
          // For orders, payment is optional and the sale can be recorded without it, hence the
          // different caption.
          this.BtnPayment.Text = "F2 Pay/Record";
          this.BackColor = System.Drawing.Color.Khaki;
          break;
        default:
          this.labelTitle.Text = "Error - Unknown Function";
          break;
      } // Switch
    } // DoTitle

    // Local Functions -------------------------------------------------------
    #region Form Event Functions
    private void FormSale_Load(object sender, EventArgs e)
    {
      // Opens the download database, then opens or creates the sales database from the download
      // parameters. Any failure closes the form and skips the rest.
      DataRow DownloadParamsRec;

      lanveTraDownloadCEDB = new LanveTraDownloadCEDB(@"\Backup\BLData\", "LanveTra_Download.sdf", "<database-password>");
      // Check the ARDownload database is open
      if (!lanveTraDownloadCEDB.Open())
      {
        Close();
        return;
      } // if
      // This parameters record seeds a newly created sales database and supplies the company file
      // UID compared below.
      DownloadParamsRec = lanveTraDownloadCEDB.GetParamsRec();

      // Create (if required) then open the transactiondatabase
      lanveTraSalesCEDB = new LanveTraSalesCEDB(@"\Backup\BLData\", "LanveTra_Sales.sdf", "<database-password>");
      // Check the LanveTra database has opened or created.
      if (!lanveTraSalesCEDB.OpenOrCreateAndOpenDatabase(DownloadParamsRec))
      {
        // The download database is closed here because FormSale_Closed only closes what is
        // non-null, and both are non-null by now.
        lanveTraDownloadCEDB.Close();
        Close();
        return;
      } // if
      // Need to check this is the same company file. If not prompt user to delete or exit
      DataRow SalesParamsRec = lanveTraSalesCEDB.GetParamsRec();
      // A sales database left from another company file can't be mixed with this one. The user may
      // delete it, but the form closes either way, and the sale must be started again.
      if ((Guid)SalesParamsRec["Params_CompanyFileUID"] != (Guid)DownloadParamsRec["Params_CompanyFileUID"])
      {
        // Different UIDs means different company files. The database is not valid for this transaction type.
        DialogResult Res = MessageBox.Show("Data exists for a different company file\r\n(" +
          SalesParamsRec["Params_CompanyFileName"] + ")\r\nDo you want to delete it?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                         MessageBoxDefaultButton.Button2);
        if (Res == DialogResult.Yes)
        {
          // The database is closed first so its file can be deleted.
          lanveTraSalesCEDB.Close();
          GenFuncs.DeleteFiles(@"\Backup\BLData\" + "LanveTra_Sales.sdf", false, true);
        } // if
        Close();
        return;
      } // if

      // Get some customer lookup details now while the database is open
      if (!GetCustomerInfo(this.fCustomerUID))
      {
        // Both databases are open at this point, so both are closed before the form closes.
        lanveTraSalesCEDB.Close();
        lanveTraDownloadCEDB.Close();
        this.Close();
        return;
      } // if

      // Do Title
      DoTitle();
      // Default keyboard to numeric
      DeviceSpecific.KeyboardAlphaModeOff();
      // Reset the item and quantity
      DoFormState(FormStates.ClearAll);
    } // FormSale_Load

    /// <summary>
    /// Runs after any close, including the early closes in Load. The null checks cover the case
    /// where a database object was never created.
    /// </summary>
    private void FormSale_Closed(object sender, EventArgs e)
    {
      inputPanel1.Enabled = false;
      if (lanveTraDownloadCEDB != null)
        lanveTraDownloadCEDB.Close();
      if (lanveTraSalesCEDB != null)
        lanveTraSalesCEDB.Close();
      this.DisableScanner();
    } // FormSale_Closed
    #endregion

    #region Display Info Routines
    /// <summary>
    /// Clears all list items and columns of the list view.
    /// </summary>
    private void ClearTxnItemDisplay()
    {
      this.listViewSaleItems.Clear();
    } // ClearTxnItemDisplay

    /// <summary>
    /// Rebuilds the list from the transaction, showing tax-inclusive or exclusive amounts to match
    /// the checkbox. The last line is then selected so F3, F4 and the item menu act on the newest
    /// entry by default.
    /// </summary>
    private void DisplayTxnItems()
    {
      CurrSalesTxn.FillItemListViewWithTxnItems(ref this.listViewSaleItems, checkBoxPricesAreTaxInc.Checked, this.fSalesItemFirstColDisplay);
      if (this.listViewSaleItems.Items.Count > 0)
      {
        this.listViewSaleItems.Items[this.listViewSaleItems.Items.Count - 1].Selected = true;
        this.listViewSaleItems.Items[this.listViewSaleItems.Items.Count - 1].Focused = true;
        this.listViewSaleItems.EnsureVisible(this.listViewSaleItems.Items.Count - 1);
      } // if 
    } // DisplayTxnItems

    /// <summary>
    /// Subtotal and freight follow the tax-inclusive checkbox. The total is requested with only one
    /// flag.
    /// </summary>
    private void DisplayTotals()
    {
      if (CurrSalesTxn != null)
      {
        labelSubtotal.Text = this.CurrSalesTxn.GetSubTotalStr(true, this.checkBoxPricesAreTaxInc.Checked);
        labelFreight.Text = this.CurrSalesTxn.GetFreightPriceStr(true, this.checkBoxPricesAreTaxInc.Checked);
        this.labelTotal.Text = this.CurrSalesTxn.GetTotalStr(true);
      } // if
    } // DisplayTotals
    #endregion

    #region Form States
    /// <summary>
    /// Central switch for input mode. Every state first hides the soft keyboard and resets its
    /// button caption, so the keyboard never stays open across a state change.
    /// </summary>
    private void DoFormState(FormStates State)
    {
      inputPanel1.Enabled = false;
      this.buttonSIP.Text = "Show Keyb";
      CurrState = State;
      switch (State)
      {
        case FormStates.ClearAll: // Page start and new items entered.
          // Clear is called before StartNewTransaction so no lines, freight or payments carry over
          // into the new sale.
          CurrSalesTxn.Clear(); // Reset the transaction. Clear any old info.
          CurrSalesTxn.StartNewTransaction(TheFunc, this.fEmployeeUID, this.fCustomerUID,
            fCustFreightTaxCodeUID, fCustFreightTaxCode, fCustFreightTaxRate,
            this.fCustPONb,
            GetNextInvoiceNbStr(this.fScannerNb), checkBoxPricesAreTaxInc.Checked);
          // With no lines, the item menu and payment buttons are disabled. The handlers for F1 and
          // F2 check the line count again because the keys bypass the buttons.
          BtnItemMenu.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
          BtnPayment.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
          textBoxBarcode.Enabled = true;
          textBoxBarcode.Text = "";
          // Focusing the barcode box fires its GotFocus handler, which re-enables the scanner.
          textBoxBarcode.Focus();
          textBoxQty.Enabled = false;
          textBoxQty.Text = "";
          textBoxQty.Visible = true;
          DisplayTxnItems();
          DisplayTotals();
          break;
        case FormStates.ItemFoundAskBarcode:
          BtnItemMenu.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
          BtnPayment.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
          textBoxBarcode.Enabled = true;
          textBoxBarcode.Text = "";
          textBoxBarcode.Focus();
          textBoxQty.Enabled = false;
          textBoxQty.Text = "";
          textBoxQty.Visible = true;
          DisplayTxnItems();
          DisplayTotals();
          break;
        // Same as ItemFoundAskBarcode except the item list is not rebuilt, because nothing was
        // added.
        case FormStates.ItemNotFoundAskBarcode:
          BtnItemMenu.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
          BtnPayment.Enabled = (CurrSalesTxn.GetNbItemRecordsInTxn() > 0);
          textBoxBarcode.Enabled = true;
          textBoxBarcode.Text = "";
          textBoxBarcode.Focus();
          textBoxQty.Enabled = false;
          textBoxQty.Text = "";
          textBoxQty.Visible = true;
          DisplayTotals();
          break;
        case FormStates.AskQuantity:
          textBoxQty.Visible = true;
          textBoxQty.Enabled = true;
          // Populate the quantity with the default value
          textBoxQty.Text = "1";
          textBoxQty.SelectAll();
          textBoxQty.Focus();
          // Disabling the barcode box moves focus away from it, and its LostFocus handler turns
          // the scanner off until a quantity is entered.
          textBoxBarcode.Enabled = false;
          DeviceSpecific.KeyboardAlphaModeOff();
          break;
      } // switch
    } // DoFormState
    #endregion

    /// <summary>
    /// Normalises the code, looks it up and leaves the matching item as the download database's
    /// current item. It then either adds it with quantity 1 or asks for a quantity. Not-found and
    /// not-sold items show a warning and return to ItemNotFoundAskBarcode.
    /// </summary>
    private void ProcessBarcode(string BarcodeStr, string Symbology)
    {
      int NbOfItemsFound;

      inputPanel1.Enabled = false;

      // Clean up the barcode. Remove the leading 0 in some cases if user requests
      BarcodeStr = GenFuncs.ManipulateBarcode(BarcodeStr, Symbology, this.fStripLeadingZeros);

      if (lanveTraDownloadCEDB.SearchByBarcode(BarcodeStr, fSecondarySearchField, out NbOfItemsFound))
      {
        // With several matches, the duplicates dialog picks one and sets it as current. With one
        // match, record 0 is read.
        if (NbOfItemsFound > 1) // Need to select 1 from many items
        {
          BLSound Sound = new BLSound("Question.wav");
          Sound.Play();
          FormSelectFromDuplicates frmSelDups = new FormSelectFromDuplicates(lanveTraDownloadCEDB, NbOfItemsFound);
          frmSelDups.ShowDialog();
          frmSelDups.Dispose();
        } // if
        else // Just 1 Item
        { lanveTraDownloadCEDB.ReadItemRecord(0); }
        // The sold flag is read from whichever record was made current above.
        if (lanveTraDownloadCEDB.CurrItemIsSold) // Item could be non-stock
        {
          // Check for PromptForQty here.
          if (!fPromptForQty)
          {
            textBoxQty.Text = CommonFuncs.QuantityToStr(1m);
            // A false result (no price for this price level and quantity) is treated like a failed
            // lookup, so nothing is added.
            if (!AddItemRecordToTxn(1m))
            { DoFormState(FormStates.ItemNotFoundAskBarcode); }
            else
            { DoFormState(FormStates.ItemFoundAskBarcode); }
          } // if
          else // prompt for qty
          { DoFormState(FormStates.AskQuantity); }
        } // if
        else // Item not sellable
        {
          MessageBox.Show("Item is not sold\n\n" + BarcodeStr, "Error",
              MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
          DoFormState(FormStates.ItemNotFoundAskBarcode);
        } // else
      } // if
      else // Barcode not found
      {
        MessageBox.Show("Item not on file\n\n" + BarcodeStr, "Error",
          MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        DoFormState(FormStates.ItemNotFoundAskBarcode);
      } // else
    } // ProcessBarcode

    /// <summary>
    /// Parses the text and rounds to 6 places, the same precision the change-quantity dialog uses.
    /// For example, "2.1234567" becomes 2.123457. Every failure shows a message, returns to
    /// AskQuantity and reports false with a zero quantity.
    /// </summary>
    private bool ValidateQty(string QtyStr, out decimal ValidatedQty)
    {
      // Turn it into a number
      try
      {
        ValidatedQty = Math.Round(Decimal.Parse(QtyStr), 6);
      } // try
      catch // Invalid number ie strings etc.
      {
        MessageBox.Show("Invalid Quantity", "Error",
            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        ValidatedQty = 0m;
        DoFormState(FormStates.AskQuantity);
        return (false);
      } // catch
      // Check for a quantity that is too large
      if (ValidatedQty > 9999999.999m) // Too large
      {
        MessageBox.Show("Invalid Quantity - Too Large", "Error",
            MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        ValidatedQty = 0m;
        DoFormState(FormStates.AskQuantity);
        return (false);
      } // if too large
      // Check for really big order
      if (ValidatedQty > 99999)
      {
        DialogResult Ans = MessageBox.Show("Very large quantity entered. Are you sure?",
          "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        if (Ans == DialogResult.No)
        {
          ValidatedQty = 0m;
          DoFormState(FormStates.AskQuantity);
          return (false);
        } // if
      } // if really big order
      // Passed, so return true
      return (true);
    } // ValidateQty

    /// <summary>
    /// Handles Enter in the quantity box. A valid quantity is written back in display format, then
    /// added against the current item from the download database.
    /// </summary>
    private void ProcessQuantity(string QtyStr)
    {
      decimal ValidatedQty;

      inputPanel1.Enabled = false;
      // check to see if this is valid, if not continue asking for qty
      if (!ValidateQty(QtyStr, out ValidatedQty))
      { DoFormState(FormStates.AskQuantity); }
      else
      {
        // Write the time, date, employee, etc information to the file
        this.textBoxQty.Text = CommonFuncs.QuantityToStr(ValidatedQty);
        // Write it to the database
        if (!AddItemRecordToTxn(ValidatedQty))
        { DoFormState(FormStates.ItemNotFoundAskBarcode); }
        else
        { DoFormState(FormStates.ItemFoundAskBarcode); }
      } // else
    } // ProcessQuantity

    #region Keyboard Routines
    /// <summary>
    /// Enter runs the lookup on whatever is typed. An empty box is ignored.
    /// </summary>
    private void textBoxBarcode_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        if (textBoxBarcode.Text.Length != 0)
        { ProcessBarcode(textBoxBarcode.Text, "Unknown"); }
      } // if
    } // textBoxBarcode_KeyDown
    #endregion

    /// <summary>
    /// Builds one sale line from the download database's current item, so the current item must
    /// have been set first by ProcessBarcode or GetItemByUID. It returns false only when no unit
    /// price is found.
    /// </summary>
    private bool AddItemRecordToTxn(decimal Quantity)
    {
      // Initialzie strings
      string ItemNumber, TaxCode, Description;
      // Discount always starts at zero. It can be changed later through the item menu.
      decimal UnitPriceEx, UnitPriceInc, TaxRate, DiscPercent;
      Guid TaxCodeUID;
      string JobNb = "";
      string JobName = "";

      DiscPercent = 0m;

      // Customer's tax or item's tax?
      TaxCodeUID = (fUseCustTaxCode) ? fCustTaxCodeUID : lanveTraDownloadCEDB.CurrItemSellingDetailsTaxCodeUID;

      // Get the name and rate for that tax code
      lanveTraDownloadCEDB.GetTaxCodeAndRate(TaxCodeUID, out TaxCode, out TaxRate);
      // Get Job Nb and Name
      lanveTraDownloadCEDB.GetJobNumberAndName(this.fJobUID, out JobNb, out JobName);

      // Get the unit prices ex and inc tax depending on quantity and price level
      if (!lanveTraDownloadCEDB.GetFileUnitPricesByPriceLevelAndQuantity(lanveTraDownloadCEDB.CurrItemUID, fCustItemPriceLevel, Quantity,
        out UnitPriceEx, out UnitPriceInc))
      { return (false); }

      // Get Item Number and description
      ItemNumber = lanveTraDownloadCEDB.CurrItemNumber;
      Description = lanveTraDownloadCEDB.CurrItemDescription;

      // Get Item Barcode
      String Barcode = lanveTraDownloadCEDB.CurrItemBarcode;

      // The job and its number and name come from the job given to the form, so every new line
      // starts on that job.
      CurrSalesTxn.AddItemRecord(lanveTraDownloadCEDB.CurrItemUID, ItemNumber, Barcode,
        Quantity, UnitPriceEx, UnitPriceInc, DiscPercent,
        fJobUID, JobNb, TaxCodeUID, TaxCode, TaxRate, Description);
      return (true);
    } // AddItemRecordToTxn

    /// <summary>
    /// Paired with LostFocus, so the scanner is on only while the barcode box has focus.
    /// </summary>
    private void textBoxBarcode_GotFocus(object sender, EventArgs e)
    {
      EnableScanner();
    } // textBoxBarcode_GotFocus

    private void textBoxBarcode_LostFocus(object sender, EventArgs e)
    {
      DisableScanner();
    } // textBoxBarcode_LostFocus

    /// <summary>
    /// Closing with lines present needs a Yes. The default button is No, so a stray Enter keeps the
    /// sale.
    /// </summary>
    private void buttonClose_Click(object sender, EventArgs e)
    {
      if (CurrSalesTxn.GetNbItemRecordsInTxn() > 0) // Sale has items. Must cancel sale
      {
        if (MessageBox.Show("Cancel this Sale Transaction?", "Question",
          MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
          DialogResult.Yes)
          this.Close();
      } // if
      else // No items in transaction so there's no need for cancel
        this.Close();
    } // buttonClose_Click

    /// <summary>
    /// KeyDown has already handled Enter. Marking the key press handled stops the Enter character
    /// from being processed again by the text box.
    /// </summary>
    private void textBoxBarcode_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)Keys.Enter)
        e.Handled = true;
    } // textBoxBarcode_KeyPress

    /// <summary>
    /// KeyPreview is set on the form, so these keys arrive before the focused control sees them.
    /// Escape first brings focus back to the barcode box, then clears its text, then offers to
    /// cancel the sale. F1 to F4 open the item menu, pay, change quantity and delete.
    /// </summary>
    private void FormSales_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        // When focus is elsewhere, Escape only returns focus to the barcode box and places the
        // caret after any existing text.
        if (!this.textBoxBarcode.Focused) // Its in the barcode box or nowhere, so move it there
        {
          if (this.textBoxBarcode.TextLength == 0)
            this.textBoxBarcode.Focus();
          else
          {
            this.textBoxBarcode.Focus();
            this.textBoxBarcode.SelectionLength = 0;
            this.textBoxBarcode.SelectionStart = this.textBoxBarcode.TextLength;
            this.textBoxBarcode.ScrollToCaret();
          } // else
        } // if
        else
        {
          // Escape in an empty barcode box closes the form, asking first if the sale has lines.
          if (this.textBoxBarcode.TextLength == 0) // No text, so set focus to cancel
          {
            if (CurrSalesTxn.GetNbItemRecordsInTxn() > 0) // Sale has items. Must cancel sale
            {
              if (MessageBox.Show("Cancel this Sale Transaction?", "Question",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
                this.Close();
            } // if
            else // No items in transaction so hitting press can mean finish
              this.Close();
          } // if
          else // Barcode has text, so clear it
          { this.textBoxBarcode.Text = ""; }
        } // else
      } // if
      else if (e.KeyCode == Keys.F1) // F1
      { BtnMenu_Click(sender, e); }
      else if (e.KeyCode == Keys.F2) // F2
      { BtnPayment_Click(sender, e); }
      else if (e.KeyCode == Keys.F3) // F3 - Change Quantity
      {
        int ItemIndex;

        ListView.SelectedIndexCollection index = this.listViewSaleItems.SelectedIndices;
        // F3 and F4 act on the first selected list row and do nothing when no row is selected.
        if (index.Count > 0) { ItemIndex = index[0]; }
        else { return; }

        DoChangeQuantity(ItemIndex);
        // The form state is reset afterwards so the list and totals show the change.
        DoFormState(FormStates.ItemFoundAskBarcode);
      } // if
      else if (e.KeyCode == Keys.F4) // F4 - Delete item
      {
        int ItemIndex;

        ListView.SelectedIndexCollection index = this.listViewSaleItems.SelectedIndices;
        if (index.Count > 0) { ItemIndex = index[0]; }
        else { return; }

        // Delete the item
        this.DoDeleteItem(ItemIndex);
        DoFormState(FormStates.ItemFoundAskBarcode);
      } // if
      else if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Left && e.KeyCode != Keys.Right
        && e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
      {
        if (!this.textBoxBarcode.Focused) // Its in the barcode box or nowhere, so move it there
        {
          if (this.textBoxBarcode.TextLength == 0)
            this.textBoxBarcode.Focus();
          else
          {
            this.textBoxBarcode.Focus();
            this.textBoxBarcode.SelectionLength = 0;
            this.textBoxBarcode.SelectionStart = this.textBoxBarcode.TextLength;
            this.textBoxBarcode.ScrollToCaret();
          } // else
        } // if
      } // if
    } // FormSales_KeyDown

    #region Do Show Menu & Sub functions
    /// <summary>
    /// Opens the number dialog preloaded with the line's quantity, allowing negatives and 6
    /// decimals. Cancel changes nothing. Zero goes to DoDeleteItem, which asks for confirmation, so
    /// answering No there keeps the line unchanged.
    /// </summary>
    private bool DoChangeQuantity(int ItemIndex)
    {
      decimal NewQuantity;

      FormGetNumber frmGetNumber = new FormGetNumber();
      frmGetNumber.AllowNegative = true;
      frmGetNumber.Message = "\r\n\r\n\r\n\r\nNew Quantity:";
      frmGetNumber.TheDecimalValue = this.CurrSalesTxn.GetItemQuantityDecimal(ItemIndex);
      frmGetNumber.NumDecimalPlaces = 6;
      if (frmGetNumber.ShowDialog() == DialogResult.Cancel)
      {
        frmGetNumber.Dispose();
        return (false);
      } // if
      NewQuantity = frmGetNumber.TheDecimalValue;
      frmGetNumber.Dispose();

      if (NewQuantity == 0) // Zero quantity removes the item
      {
        DoDeleteItem(ItemIndex);
        return (true);
      } // if

      return (CurrSalesTxn.UpdateQuantityInTxnItemRecord(ItemIndex, NewQuantity));
    } // DoChangeQuantity

    /// <summary>
    /// Edits the unit price in whichever tax basis the form is showing. Negatives are not allowed.
    /// The transaction applies the new price with the IncTax flag so it knows which basis the value
    /// is in.
    /// </summary>
    private bool DoChangePrice(int ItemIndex, bool IncTax)
    {
      decimal NewPrice;

      FormGetNumber frmGetNumber = new FormGetNumber();
      frmGetNumber.AllowNegative = false;
      if (IncTax)
      {
        frmGetNumber.Message = String.Format("\r\n\r\nPrice Inc Tax {0}\r\n\r\nNew Price Inc Tax:",
          this.CurrSalesTxn.GetItemUnitPriceStr(ItemIndex, true, true));
        frmGetNumber.TheDecimalValue = this.CurrSalesTxn.GetItemUnitPriceDecimal(ItemIndex, true);
      } // if
      else
      {
        frmGetNumber.Message = String.Format("\r\n\r\nPrice Ex Tax {0}\r\n\r\nNew Price Ex Tax:",
          this.CurrSalesTxn.GetItemUnitPriceStr(ItemIndex, true, false));
        frmGetNumber.TheDecimalValue = this.CurrSalesTxn.GetItemUnitPriceDecimal(ItemIndex, false);
      } // else
      frmGetNumber.NumDecimalPlaces = 6;
      if (frmGetNumber.ShowDialog() == DialogResult.Cancel)
      {
        frmGetNumber.Dispose();
        return (false);
      } // if
      NewPrice = frmGetNumber.TheDecimalValue;
      frmGetNumber.Dispose();

      return (CurrSalesTxn.UpdatePriceInTxnItemRecord(ItemIndex, NewPrice, IncTax));
    } // DoChangePrice

    /// <summary>
    /// Discount percent allows negatives and 6 decimals. The new value is handed to the transaction
    /// unchanged.
    /// </summary>
    private bool DoChangeDiscount(int ItemIndex)
    {
      decimal NewDiscount;

      FormGetNumber frmGetNumber = new FormGetNumber();
      frmGetNumber.AllowNegative = true;
      frmGetNumber.Message = String.Format("\r\n\r\nDiscount {0}\r\n\r\nNew Discount %:",
        this.CurrSalesTxn.GetItemDiscountPercentStr(ItemIndex));
      frmGetNumber.TheDecimalValue = this.CurrSalesTxn.GetItemDiscountPercentDecimal(ItemIndex);
      frmGetNumber.NumDecimalPlaces = 6;
      if (frmGetNumber.ShowDialog() == DialogResult.Cancel)
      {
        frmGetNumber.Dispose();
        return (false);
      } // if
      NewDiscount = frmGetNumber.TheDecimalValue;
      frmGetNumber.Dispose();

      return (CurrSalesTxn.UpdateDiscountInTxnItemRecord(ItemIndex, NewDiscount));
    } // DoChnageDiscount

    /// <summary>
    /// Sets the line total directly, to 2 decimals and in the current tax basis. The transaction
    /// updates the line from this total.
    /// </summary>
    private bool DoChangeTotal(int ItemIndex, bool IncTax)
    {
      decimal NewTotal;

      FormGetNumber frmGetNumber = new FormGetNumber();
      frmGetNumber.AllowNegative = false;
      if (IncTax)
      {
        frmGetNumber.Message = String.Format("\r\n\r\nTotal Inc Tax {0}\r\n\r\nNew Total Inc Tax:",
          this.CurrSalesTxn.GetItemTotalPriceStr(ItemIndex, true, true));
        frmGetNumber.TheDecimalValue = this.CurrSalesTxn.GetItemTotalPriceDecimal(ItemIndex, true);
      } // if
      else
      {
        frmGetNumber.Message = String.Format("\r\n\r\nTotal Ex Tax {0}\r\n\r\nNew Total Ex Tax:",
          this.CurrSalesTxn.GetItemTotalPriceStr(ItemIndex, true, false));
        frmGetNumber.TheDecimalValue = this.CurrSalesTxn.GetItemTotalPriceDecimal(ItemIndex, false);
      } // else
      // Totals are money amounts, so 2 places are used here, unlike the 6 used for quantity and
      // unit price.
      frmGetNumber.NumDecimalPlaces = 2;
      if (frmGetNumber.ShowDialog() == DialogResult.Cancel)
      {
        frmGetNumber.Dispose();
        return (false);
      } // if
      NewTotal = frmGetNumber.TheDecimalValue;
      frmGetNumber.Dispose();

      return (CurrSalesTxn.UpdateTotalInTxnItemRecord(ItemIndex, NewTotal, IncTax));
    } // DoChnageTotal

    /// <summary>
    /// Shows the job search and returns its UID and number. The outputs are set to empty first so
    /// they are defined when the dialog is not confirmed.
    /// </summary>
    private bool SelectJob(out Guid JobUID, out String JobNumber)
    {
      JobUID = Guid.Empty;
      JobNumber = "";

      FormSearchJobs frmSelJobs = new FormSearchJobs();
      frmSelJobs.DefaultNumeric = true;
      if (frmSelJobs.ShowDialog() != DialogResult.OK)
      {
        frmSelJobs.Dispose();
        return (false);
      } // if
      JobUID = frmSelJobs.SearchResultGuid;
      JobNumber = frmSelJobs.SearchResultNumber;
      frmSelJobs.Dispose();
      return (true);
    } // SelectJob

    /// <summary>
    /// Only the selected line's job changes. Other lines keep theirs.
    /// </summary>
    private bool DoChangeJob(int ItemIndex)
    {
      Guid JobUID;
      string JobNb;

      if (!SelectJob(out JobUID, out JobNb))
        return (false);

      return (CurrSalesTxn.UpdateJobInTxnItemRecord(ItemIndex, JobUID, JobNb));
    } // DoChangeJob

    /// <summary>
    /// Shared by the line tax-code change and the freight tax-code change. It returns false and
    /// empty outputs unless the dialog ends with OK.
    /// </summary>
    private bool SelectTaxCode(out Guid TaxCodeUID, out String TaxCode, out decimal TaxRate)
    {
      TaxCodeUID = Guid.Empty;
      TaxCode = "";
      TaxRate = 0;

      FormSearchTaxCodes frmSelTax = new FormSearchTaxCodes();
      frmSelTax.DefaultNumeric = false;
      if (frmSelTax.ShowDialog() != DialogResult.OK)
      {
        frmSelTax.Dispose();
        return (false);
      } // if
      TaxCodeUID = frmSelTax.SearchResultGuid;
      TaxCode = frmSelTax.SearchResultCode;
      TaxRate = frmSelTax.SearchResultRate;
      frmSelTax.Dispose();
      return (true);
    } // SelectTaxCode

    private bool DoChangeTaxCode(int ItemIndex)
    {
      Guid TaxCodeUID;
      string TaxCode;
      decimal TaxRate;

      if (!SelectTaxCode(out TaxCodeUID, out TaxCode, out TaxRate))
        return (false);

      return (CurrSalesTxn.UpdateTaxCodeInTxnItemRecord(ItemIndex, TaxCodeUID, TaxCode, TaxRate));
    } // DoChangeTaxCode

    /// <summary>
    /// Every delete path comes through here, so each removal asks first, and the default answer is
    /// No.
    /// </summary>
    private bool DoDeleteItem(int ItemIndex)
    {
      DialogResult Ans = MessageBox.Show("Remove this item from the sale?", "Question",
        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
      if (Ans != DialogResult.Yes)
        return (false);

      return (CurrSalesTxn.DeleteItemRecordFromTxn(ItemIndex));
    } // DoDeleteItem

    /// <summary>
    /// Opens the per-line menu for the selected row and runs the chosen edit. Each edit helper does
    /// its own dialog and update. The form state is reset at the end so the list and totals redraw.
    /// </summary>
    private void DoItemMenu()
    {
      Defines.SalesTxnMenuOption MenuOption;

      if (this.CurrSalesTxn.GetNbItemRecordsInTxn() == 0)
        return; // no items in txn to manipulate

      int ItemIndex;

      ListView.SelectedIndexCollection index = this.listViewSaleItems.SelectedIndices;
      if (index.Count > 0) { ItemIndex = index[0]; }
      else
      {
        ItemIndex = -1;
        MessageBox.Show("No Item Selected", "Info",
          MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        return;
      }

      // Must set it to the right item. As the user may have changed the listbox selection
      if (!lanveTraDownloadCEDB.GetItemByUID(CurrSalesTxn.GetItemUID(ItemIndex)))
      {
        MessageBox.Show("System Error: Item not found", "Error",
          MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        return;
      } // if

      // Turns the scanner off while the menu and edit dialogs are open. It comes back when
      // DoFormState focuses the barcode box.
      DisableScanner();

      FormItemSalesTxnMenu frmSaleTxnMenu = new FormItemSalesTxnMenu(this.CurrSalesTxn, ItemIndex, checkBoxPricesAreTaxInc.Checked);
      frmSaleTxnMenu.ShowDialog();
      MenuOption = frmSaleTxnMenu.MenuOption;
      frmSaleTxnMenu.Dispose();

      // Any option not listed, such as closing the menu without a choice, falls through with no
      // change.
      switch (MenuOption)
      {
        case Defines.SalesTxnMenuOption.ChangeQty:
          DoChangeQuantity(ItemIndex);
          break;
        case Defines.SalesTxnMenuOption.ChangePrice:
          DoChangePrice(ItemIndex, checkBoxPricesAreTaxInc.Checked);
          break;
        case Defines.SalesTxnMenuOption.ChangeDiscount:
          DoChangeDiscount(ItemIndex);
          break;
        case Defines.SalesTxnMenuOption.ChangeTotal:
          DoChangeTotal(ItemIndex, checkBoxPricesAreTaxInc.Checked);
          break;
        case Defines.SalesTxnMenuOption.ChangeJob:
          DoChangeJob(ItemIndex);
          break;
        case Defines.SalesTxnMenuOption.ChangeTaxCode:
          DoChangeTaxCode(ItemIndex);
          break;
        case Defines.SalesTxnMenuOption.DeleteItem:
          DoDeleteItem(ItemIndex);
          break;
      } // switch

      DeviceSpecific.KeyboardAlphaModeOff();
      DoFormState(FormStates.ItemFoundAskBarcode);
    } // DoItemMenu
    #endregion

    /// <summary>
    /// Wired to the F1 Item Menu button and the F1 key. The Freight button uses BtnMenu_Click_1.
    /// </summary>
    private void BtnMenu_Click(object sender, EventArgs e)
    {
      DoItemMenu();
    } // BtnMenu_Click

    /// <summary>
    /// Same pattern as DoItemMenu but for the transaction's freight, which belongs to the whole
    /// sale, so no row needs to be selected.
    /// </summary>
    private void DoFreightMenu()
    {
      Defines.SalesTxnFreightMenuOption MenuOption;

      DisableScanner();

      FormItemSalesTxnFreightMenu frmFreight = new FormItemSalesTxnFreightMenu(this.CurrSalesTxn, checkBoxPricesAreTaxInc.Checked);
      frmFreight.ShowDialog();
      MenuOption = frmFreight.MenuOption;
      frmFreight.Dispose();

      switch (MenuOption)
      {
        case Defines.SalesTxnFreightMenuOption.ChangePrice:
          DoChangeFreightPrice(checkBoxPricesAreTaxInc.Checked);
          break;
        case Defines.SalesTxnFreightMenuOption.ChangeTaxCode:
          DoChangeFreightTaxCode();
          break;
      } // Switch

      DeviceSpecific.KeyboardAlphaModeOff();
      DoFormState(FormStates.ItemFoundAskBarcode);
    } // DoFreightMenu

    /// <summary>
    /// Edits total freight to 2 decimals in the current tax basis. The transaction stores it on the
    /// master record.
    /// </summary>
    private bool DoChangeFreightPrice(Boolean IncTax)
    {
      decimal NewPrice;

      FormGetNumber frmGetNumber = new FormGetNumber();
      frmGetNumber.AllowNegative = false;
      if (IncTax)
      {
        frmGetNumber.Message = String.Format("\r\n\r\nTotal Freight Inc Tax {0}\r\n\r\nNew Total Freight Inc Tax:",
          this.CurrSalesTxn.GetFreightPriceStr(true, true));
        frmGetNumber.TheDecimalValue = this.CurrSalesTxn.GetFreightPriceDecimal(true);
      } // if
      else
      {
        frmGetNumber.Message = String.Format("\r\n\r\nTotal Freight Ex Tax {0}\r\n\r\nNew Total Freight Ex Tax:",
          this.CurrSalesTxn.GetFreightPriceStr(true, false));
        frmGetNumber.TheDecimalValue = this.CurrSalesTxn.GetFreightPriceDecimal(false);
      } // else
      frmGetNumber.NumDecimalPlaces = 2;
      if (frmGetNumber.ShowDialog() == DialogResult.Cancel)
      {
        frmGetNumber.Dispose();
        return (false);
      } // if
      NewPrice = frmGetNumber.TheDecimalValue;
      frmGetNumber.Dispose();

      return (CurrSalesTxn.UpdateFreightPriceInTxnMastRecord(NewPrice, IncTax));
    } // DoChangeFreightPrice

    /// <summary>
    /// Replaces the freight tax code chosen for the customer in StartNewTransaction for this sale
    /// only.
    /// </summary>
    private bool DoChangeFreightTaxCode()
    {
      Guid FreightTaxCodeUID;
      string FreightTaxCode;
      decimal FreightTaxRate;

      if (!SelectTaxCode(out FreightTaxCodeUID, out FreightTaxCode, out FreightTaxRate))
        return (false);

      return (this.CurrSalesTxn.UpdateFreightTaxCodeInTxnMastRecord(FreightTaxCodeUID, FreightTaxCode, FreightTaxRate));
    } // DoChangeFreightTaxCode

    /// <summary>
    /// Commits the sale. Invoices always go through the payment form. Orders ask whether to take
    /// payment, and if not, ask to commit. After commit the sale is finalised and inserted,
    /// receipts are printed if a printer is set, the counters advance and the form closes.
    /// Declining to commit or cancelling payment leaves the sale open for more edits.
    /// </summary>
    private void BtnPayment_Click(object sender, EventArgs e)
    {
      DialogResult PayRes;
      bool TxnOk = true;

      // Nothing can be paid with no lines, which also guards the F2 key path.
      if (this.CurrSalesTxn.GetNbItemRecordsInTxn() == 0)
        return; // No items in txn

      DisableScanner();

      // Show the payment form , it will create the customer payment data
      if (TheFunc == Defines.Func.ItemSalesInvoice)
      {
        // The next receipt number is only read here and passed in. It is advanced after a
        // successful insert.
        FormPayment frmSalePayment = new FormPayment(lanveTraDownloadCEDB, GetNextReceiptNbStr(this.fScannerNb), TheFunc, ref this.CurrSalesTxn);
        TxnOk = (frmSalePayment.ShowDialog() == DialogResult.OK);
        frmSalePayment.Dispose();
      } // if
      else
      {
        FormQuestion frmQuest = new FormQuestion("\r\n\r\nTake partial or full payment?");
        PayRes = frmQuest.ShowDialog();
        if (PayRes == DialogResult.Yes) // User wants a payment (full or partial)
        {
          FormPayment frmSalePayment = new FormPayment(lanveTraDownloadCEDB, GetNextReceiptNbStr(this.fScannerNb), TheFunc, ref this.CurrSalesTxn);
          TxnOk = (frmSalePayment.ShowDialog() == DialogResult.OK);
          frmSalePayment.Dispose();
        } // if
        else // no payment just sales order 
        {
          FormQuestion frmQuest1 = new FormQuestion("\r\n\r\nCommit Transaction?");
          // Answering No keeps the sale open. The scanner is re-enabled here because this path
          // returns before the common re-enable below.
          if (frmQuest1.ShowDialog() == DialogResult.No)
          {
            frmQuest1.Dispose();
            frmQuest.Dispose();
            EnableScanner();
            return;
          } // if
          frmQuest1.Dispose();
        } // else
        frmQuest.Dispose();
      } // else

      // If we got out of the Payment OK from the user create receipt here
      if (TxnOk)
      {
        // The tax-inclusive flag is copied from the checkbox just before finalising, so the stored
        // sale matches what the user saw.
        CurrSalesTxn.ItemSaleMasterRec.SaleMast_IsTaxInclusive = this.checkBoxPricesAreTaxInc.Checked;
        this.CurrSalesTxn.FinaliseTransactionDetails();

        // TxnOk now reflects the database insert rather than the payment dialog result. A sale
        // that was not saved gets no receipt.
        TxnOk = this.lanveTraSalesCEDB.InsertOneItemSale(CurrSalesTxn);

        if (TxnOk && this.FUseBluetoothPrinter)
        {
          // The first copy is printed without the duplicate banner. Each "Print Again" rebuilds it
          // with the banner before printing again.
          CreateReceipt(false);

          bool Finished = false;

          while (!Finished)
          {
            PrintReceipt();

            if (MessageBox.Show("Print Again?", "Question",
              MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
              Finished = true;
            }
            else // Duplicate receipt
            {
              CreateReceipt(true);
            }
          } // while
        } // if
      } // if

      // Runs on every path that reaches here, so the scanner is back on whether or not the sale
      // committed.
      DeviceSpecific.KeyboardAlphaModeOff();
      EnableScanner();
      if (TxnOk)
      {
        // Both counters advance together after a committed sale. For example, counters at 42 and 7
        // become 43 and 8.
        IncrementAndSaveNextInvoiceNo();
        IncrementAndSaveNextReceiptNo();
        this.Close(); // Clears the transaction done above and returns to the calling form.
      } // if
    } // BtnPayment_Click

    // Printing Routines
    private void CreateReceipt(bool IsDuplicate)
    {
      // Stores the built receipt in TheReceipt for PrintReceipt. Without a Bluetooth printer it
      // returns without building one.
      if (!this.FUseBluetoothPrinter)
        return;

      TheReceipt = CreateReceipt(CurrSalesTxn, lanveTraDownloadCEDB, FReceiptHeaderText, IsDuplicate);
    } //CreateReceipt

    // Shared with FormViewSales, which reprints a saved sale as a duplicate.
    internal static Receipt CreateReceipt(SalesTransaction CurrSalesTxn, LanveTraDownloadCEDB lanveTraDownloadCEDB, string FReceiptHeaderText, bool IsDuplicate)
    {
      string RecString, TempStr;

      // Lays out a fixed-width receipt from the transaction: a header, the function type and date,
      // the invoice number, the employee and customer names, the item lines, the totals, the
      // payments and the GST line. Names are looked up in the download database, so it must be
      // open.
      Receipt TheReceipt = new Receipt();
      // Need to do the db queries here for names, while still in db open etc
      TheReceipt.AddCBMBoldText(FReceiptHeaderText);
      // Duplicate Text is optional
      if (IsDuplicate)
      { TheReceipt.Add("************** DUPLICATE RECEIPT ***************"); }
      // The receipt title is taken from the stored function type, not from the form, so a saved
      // sale prints its own type.
      if (CurrSalesTxn.ItemSaleMasterRec.SaleMast_FuncType == (int)Defines.Func.ItemSalesOrder)
      { TempStr = "ITEM SALE ORDER "; }
      else if (CurrSalesTxn.ItemSaleMasterRec.SaleMast_FuncType == (int)Defines.Func.ItemSalesInvoice)
      { TempStr = "ITEM SALE INVOICE "; }
      else
      { TempStr = "ERROR: INVALID FUNC "; }
      RecString = TempStr + DateTimeFuncs.GetDateTimeStr(CurrSalesTxn.ItemSaleMasterRec.SaleMast_DateTime);
      TheReceipt.Add(RecString);
      RecString = string.Format("Inv Nb {0,-20}", CurrSalesTxn.ItemSaleMasterRec.SaleMast_InvoiceNumber);
      TheReceipt.Add(RecString);
      lanveTraDownloadCEDB.GetEmployeeNameByUID(CurrSalesTxn.ItemSaleMasterRec.SaleMast_EmpUID, out TempStr);
      TheReceipt.Add("Served by " + TempStr);
      lanveTraDownloadCEDB.GetCustomerNameByUID(CurrSalesTxn.ItemSaleMasterRec.SaleMast_CustUID, out TempStr);
      TheReceipt.Add("Customer  " + TempStr);
      TheReceipt.Add("");


      foreach (SalesTransaction.ItemSaleDetailMemRecord DetRec in CurrSalesTxn.ItemSaleDetailList)
      {
        // Zero-rated lines are marked with a leading asterisk. Width 47 after the asterisk keeps
        // every description row 48 characters wide.
        if (DetRec.SaleDet_TaxRate == 0m)
        { RecString = string.Format("*{0,-47}", DetRec.SaleDet_Description); }
        else
        { RecString = string.Format("{0,-48}", DetRec.SaleDet_Description); }
        TheReceipt.Add(RecString);
        // Quantity is left-aligned in 8 characters with 3 decimals, and the unit and line prices
        // are currency values right-aligned in 11. For example, quantity 2 prints as "2.000"
        // padded to 8.
        RecString = string.Format("{0,-8:f3} @ {1,11:C}               {2,11:C}",
          DetRec.SaleDet_Quantity, DetRec.SaleDet_UnitPriceInc, DetRec.SaleDet_TotalInc);
        TheReceipt.Add(RecString);
      } // foreach
      TheReceipt.Add("");
      // All receipt amounts are tax inclusive, whatever the form's checkbox shows.
      RecString = string.Format("Subtot                           {0,15}", CurrSalesTxn.GetSubTotalStr(true, true));
      TheReceipt.Add(RecString);
      RecString = string.Format("Freight                          {0,15}", CurrSalesTxn.GetFreightPriceStr(true, true));
      TheReceipt.Add(RecString);
      RecString = string.Format("Total                            {0,15}", CurrSalesTxn.GetTotalStr(true));
      TheReceipt.AddCBMBoldText(RecString);
      foreach (SalesTransaction.CustomerPaymentMemRecord CustPayRec in CurrSalesTxn.CustPaymentList)
      {
        // One line per payment with the method name and the amount received. For an order with no
        // payment, no lines are printed here.
        RecString = string.Format("{0,-15}                  {1,15:C}", CustPayRec.CustPay_PaymentMethod, CustPayRec.CustPay_AmountReceived);
        TheReceipt.Add(RecString);
      } // foreach
      // The GST line is printed only when the subtotal including tax is above the subtotal
      // excluding it. The amount shown is the difference between the inclusive and exclusive
      // totals.
      if (CurrSalesTxn.ItemSaleMasterRec.SaleMast_SubTotalInc - CurrSalesTxn.ItemSaleMasterRec.SaleMast_SubTotalEx > 0)
      {
        RecString = string.Format("Total includes GST                 {0,13:C}",
          CurrSalesTxn.ItemSaleMasterRec.SaleMast_TotalInc - CurrSalesTxn.ItemSaleMasterRec.SaleMast_TotalEx);
        TheReceipt.Add(RecString);
      } // if
      TheReceipt.AddLine();
      // The print time is the device clock now, while the sale time above comes from the record.
      RecString = "Printed " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
      TheReceipt.Add(RecString);
      TheReceipt.Add("");
      TheReceipt.Add("");
      TheReceipt.Add("");
      return TheReceipt;
    } //CreateReceipt

    /// <summary>
    /// Prints the receipt last built by the instance CreateReceipt. It does nothing when no
    /// Bluetooth printer is in use.
    /// </summary>
    private void PrintReceipt()
    {
      if (!this.FUseBluetoothPrinter)
        return;

      PrintReceipt(TheReceipt);
    } // PrintReceipt

    /// <summary>
    /// Sends the whole receipt and, on failure, asks to retry. The default button is Yes, so it
    /// keeps trying until the send works or the user answers No.
    /// </summary>
    internal static void PrintReceipt(Receipt TheReceipt)
    {
      bool Finished = false;

      while (!Finished)
      {
        if (!BLBTPrinterMDA.SendList(TheReceipt.ReceiptStringList))
        {
          DialogResult Res = MessageBox.Show("Receipt Print Failed. Retry?", "Question",
            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
          if (Res == DialogResult.No)
            Finished = true;
        } // if
        else // Ok
        { Finished = true; }
      } // while
    } // PrintReceipt

    /// <summary>Event trapping routine to handle when the laser scanner event triggers and barcode has been scanned</summary>
    private void BLLaserScannerMDA_Scanned(string BarcodeStr, string Symbology)
    {
      this.textBoxBarcode.Text = BarcodeStr;
      ProcessBarcode(BarcodeStr, Symbology);
    } // BLLaserScannerMDA_Scanned event

    private void checkBoxPricesAreTaxInc_CheckStateChanged(object sender, EventArgs e)
    {
      // The transaction's tax flag and the display are updated together, so lines and totals
      // switch basis at once.
      CurrSalesTxn.ItemSaleMasterRec.SaleMast_IsTaxInclusive = this.checkBoxPricesAreTaxInc.Checked;
      this.DisplayTxnItems();
      this.DisplayTotals();
    } // checkBoxPricesAreTaxInc_CheckStateChanged

    /// <summary>
    /// Escape abandons the pending item without adding it. Enter with text submits the quantity,
    /// and an empty box is ignored.
    /// </summary>
    private void textBoxQty_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      { DoFormState(FormStates.ItemNotFoundAskBarcode); }
      else if (e.KeyCode == Keys.Enter)
      {
        if (textBoxQty.Text.Length != 0)
        { ProcessQuantity(textBoxQty.Text); }
      } // if
    } // textBoxQty_KeyDown

    private void textBoxQty_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Both keys are fully handled in KeyDown. This stops their characters from being processed
      // again by the text box.
      if (e.KeyChar == (char)Keys.Enter || e.KeyChar == (char)Keys.Escape)
        e.Handled = true;
    } // textBoxQty_KeyPress

    /// <summary>
    /// Activating a row opens the same item menu as F1.
    /// </summary>
    private void listViewSaleItems_ItemActivate(object sender, EventArgs e)
    {
      DoItemMenu();
    } // listViewSaleItems_ItemActivate

    private void BtnMenu_Click_1(object sender, EventArgs e)
    {
      DoFreightMenu();
    } // BtnMenu_Click_1

    /// <summary>
    /// Toggles the soft keyboard and keeps the button caption in step. DoFormState and the barcode
    /// and quantity handlers hide it again.
    /// </summary>
    private void buttonSIP_Click(object sender, EventArgs e)
    {
      if (inputPanel1.Enabled)
      {
        inputPanel1.Enabled = false;
        buttonSIP.Text = "Show Keyb";
      } // if
      else
      {
        inputPanel1.Enabled = true;
        buttonSIP.Text = "Hide Keyb";
      } // else
    } // buttonSIP_Click

    /// <summary>
    /// Hides the soft keyboard as the form closes so it is not left on screen.
    /// </summary>
    private void FormItemSales_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      inputPanel1.Enabled = false;
    } // FormItemSales_Closing
  } // Class FormItemSales : Form
} // PeldaLor
