/*
 * Runs the sales menu screen of a handheld app, where staff sign on and start invoice or order
 * sales or view past sales. Settings and the current employee and customer IDs are read from and
 * written back to an XML ini store under \Backup\BLData\, so they carry over between sessions.
 * Each lookup opens the downloaded item database, reads one row and closes it again, so no
 * connection is held between actions. Starting a sale runs a fixed chain of steps: clock check,
 * signed-on employee, customer, optional PO number and job, then the modal sales form. Menu
 * actions are reached by button click, Enter on a focused button, or the digit keys 1 to 5.
 */
namespace PeldaLor
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using RenroVik;

    public class FormMenuSales : Form
    {
        /// <summary>
        /// Employee now signed on. Guid.Empty means nobody is signed on, and DoItemSales refuses to
        /// start a sale in that state.
        /// </summary>
        private Guid FCurrEmpUID;
        /// <summary>
        /// Set by OpenDownloadDB for each lookup and closed again after it, so it refers to an open
        /// database only inside a lookup.
        /// </summary>
        private LanveTraDownloadCEDB lanveTraDownloadCEDB;
        private bool PromptForCustPONumber;
        private bool PromptForJob;
        /// <summary>
        /// Read from the ini store at load. FormMenu_Load clears it if the user gives up on
        /// connecting, so later forms and the Closing handler then treat the device as having no
        /// printer.
        /// </summary>
        private bool UseBluetoothPrinter;
        private IContainer components;
        private Button btnMenuItem1;
        private Panel panel1;
        private Label labelTitle;
        private Button btnMenuItem2;
        private Label label2;
        private Label label1;
        private Label label3;
        private Button btnMenuItem3;
        private Label label4;
        private Button btnMenuItem4;
        private Label label5;
        private Button btnMenuItem5;
        private Button buttonClose;
        private Label labelStaffName;
        private Label label7;
        private Label labelStaffCompany;
        private Label label6;
        private Label labelPrinter;

        public FormMenuSales()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Has to run before the Bluetooth connect in FormMenu_Load, because it sets the printer
        /// address that the connect uses. The invoice and order buttons are disabled here when the
        /// matching setting is off.
        /// </summary>
        private void LoadOptionsFromIniFile()
        {
            BLXMLIniFile file = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
            this.btnMenuItem2.Enabled = file.GetSetting("General", "EnableSalesInvoice", true);
            this.btnMenuItem3.Enabled = file.GetSetting("General", "EnableSalesOrder", true);
            this.PromptForCustPONumber = file.GetSetting("General", "SalesPromptForCustPONumber", false);
            this.PromptForJob = file.GetSetting("General", "SalesPromptForJob", false);
            // The printer address is stored in a static on BLBTPrinterMDA rather than on this
            // form.
            BLBTPrinterMDA.BluetoothDeviceAddr = file.GetSetting("General", "PrinterBTAddr", "");
            this.UseBluetoothPrinter = file.GetSetting("General", "UseBluetoothPrinter", false);
        }

        private Guid GetCurrentEmpID()
        {
            Guid EmpUID;
            BLXMLIniFile file = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
            // The result of the parse is ignored, so a missing or malformed setting leaves EmpUID as
            // Guid.Empty, which callers treat as no employee.
            GenFuncs.TryStrToGuid(file.GetSetting("General", "CurrEmpUID", ""), out EmpUID);
            return EmpUID;
        }

        private void SetCurrentEmpID(Guid EmpUID)
        {
            new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor").SaveSetting("General", "CurrEmpUID", EmpUID.ToString());
        }

        /// <summary>
        /// Does the same as GetCurrentEmpID: if the stored value is missing or fails to parse, the
        /// result is Guid.Empty and callers treat it as no saved customer.
        /// </summary>
        private Guid GetCurrentCustID()
        {
            Guid CustUID;
            BLXMLIniFile file = new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor");
            GenFuncs.TryStrToGuid(file.GetSetting("General", "CurrCustUID", ""), out CustUID);
            return CustUID;
        }

        private void SetCurrentCustID(Guid CustUID)
        {
            new BLXMLIniFile(@"\Backup\BLData\", "PeldaLor").SaveSetting("General", "CurrCustUID", CustUID.ToString());
        }

        /// <summary>
        /// Also serves as the user-facing check: a missing database file produces the message box
        /// here, so callers only need to stop when it returns false.
        /// </summary>
        private bool DownloadDBExists()
        {
            if (File.Exists(Path.Combine(@"\Backup\BLData\", "LanveTra_Download.sdf")))
            {
                return true;
            }
            MessageBox.Show("No item lookup file found. Please run 'Download Items to Scanner' from the PC program", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return false;
        }

        private bool OpenDownloadDB()
        {
            this.lanveTraDownloadCEDB = new LanveTraDownloadCEDB(@"\Backup\BLData\", "LanveTra_Download.sdf", "barcode");
            return this.lanveTraDownloadCEDB.Open();
        }

        private void CloseDownloadDB()
        {
            this.lanveTraDownloadCEDB.Close();
        }

        /// <summary>
        /// Returns false without touching FCurrEmpUID or the labels when the database file is
        /// missing or won't open. An ID with no matching row is cleared to Guid.Empty, so a stale
        /// or deleted employee can't be used to start a sale.
        /// </summary>
        private bool GetAndDisplayCurrentEmployee()
        {
            if (!this.DownloadDBExists())
            {
                return false;
            }
            if (!this.OpenDownloadDB())
            {
                return false;
            }
            this.FCurrEmpUID = this.GetCurrentEmpID();
            DataSet dataSet = new DataSet();
            if (!this.lanveTraDownloadCEDB.GetRowByTableAndUID("TblEmployees", "UID", this.FCurrEmpUID, ref dataSet))
            {
                this.labelStaffCompany.Text = "";
                this.labelStaffName.Text = "Unknown";
                this.CloseDownloadDB();
                this.FCurrEmpUID = Guid.Empty;
                return false;
            }
            // The lookup's row comes back as the first row of a table named "Results".
            this.labelStaffCompany.Text = dataSet.Tables["Results"].Rows[0]["CompanyName"].ToString();
            this.labelStaffName.Text = dataSet.Tables["Results"].Rows[0]["FirstName"].ToString() + ' ' + dataSet.Tables["Results"].Rows[0]["LastName"].ToString();
            this.CloseDownloadDB();
            return true;
        }

        /// <summary>
        /// The employee chosen in the search is saved to the ini store before it is looked up, so
        /// the sign-on lasts across restarts even if the display lookup then fails.
        /// </summary>
        private void DoSignOn()
        {
            FormSearchEmployees employees = new FormSearchEmployees();
            employees.DefaultNumeric = false;
            if (employees.ShowDialog() != DialogResult.OK)
            {
                employees.Dispose();
                DeviceSpecific.KeyboardAlphaModeOff();
            }
            else
            {
                this.FCurrEmpUID = employees.SearchResultGuid;
                employees.Dispose();
                this.SetCurrentEmpID(this.FCurrEmpUID);
                this.GetAndDisplayCurrentEmployee();
            }
        }

        /// <summary>
        /// The return value only says whether the database could be reached. The chosen customer
        /// comes back through CustUID. For example, if a saved customer is found and the user
        /// answers No, CustUID becomes Guid.Empty and the method still returns true, so DoItemSales
        /// goes on to the customer search.
        /// </summary>
        private bool AskUseLastCustomerUID(out Guid CustUID)
        {
            CustUID = Guid.Empty;
            if (!this.DownloadDBExists())
            {
                return false;
            }
            if (!this.OpenDownloadDB())
            {
                return false;
            }
            try
            {
                CustUID = this.GetCurrentCustID();
                DataSet dataSet = new DataSet();
                if (this.lanveTraDownloadCEDB.GetRowByTableAndUID("TblCustomers", "UID", CustUID, ref dataSet))
                {
                    FormQuestion question = new FormQuestion("\r\nSame Customer ?\r\n\r\n" + dataSet.Tables["Results"].Rows[0]["CompanyName"].ToString() + "\r\n" + dataSet.Tables["Results"].Rows[0]["FirstName"].ToString() + " " + dataSet.Tables["Results"].Rows[0]["LastName"].ToString());
                    if (question.ShowDialog() == DialogResult.No)
                    {
                        CustUID = Guid.Empty;
                    }
                    question.Dispose();
                }
                else
                {
                    CustUID = Guid.Empty;
                }
            }
            finally
            {
                // Sits in a finally block so the database is closed even when the question dialog
                // or the row read throws.
                this.CloseDownloadDB();
            }
            return true;
        }

        /// <summary>
        /// Saves the chosen customer as the current one, so the next sale offers it in the "Same
        /// Customer ?" question.
        /// </summary>
        private bool GetNewCustomer(out Guid CustUID)
        {
            CustUID = Guid.Empty;
            FormSearchCustomers customers = new FormSearchCustomers();
            customers.DefaultNumeric = false;
            if (customers.ShowDialog() != DialogResult.OK)
            {
                customers.Dispose();
                return false;
            }
            CustUID = customers.SearchResultGuid;
            customers.Dispose();
            this.SetCurrentCustID(CustUID);
            return true;
        }

        /// <summary>
        /// Only Cancel aborts the sale. Any other result, including an empty string entered by
        /// pressing ENT, counts as success. Input is limited to 20 characters.
        /// </summary>
        private bool GetPONumber(out string CustPONb)
        {
            CustPONb = "";
            FormGetString GetStringForm = new FormGetString();
            GetStringForm.MaxLength = 20;
            GetStringForm.Title = "Customer PO Nb.";
            GetStringForm.Message = "Enter the Customer Purchase Order Number\r\n\r\nPress ENT to leave blank";
            GetStringForm.AllowSIP = true;
            if (GetStringForm.ShowDialog() == DialogResult.Cancel)
            {
                GetStringForm.Dispose();
                return false;
            }
            CustPONb = GetStringForm.TheString;
            GetStringForm.Dispose();
            return true;
        }

        /// <summary>
        /// Unlike the employee and customer searches, this one opens in numeric entry mode.
        /// </summary>
        private bool GetJob(out Guid JobUID)
        {
            JobUID = Guid.Empty;
            FormSearchJobs jobs = new FormSearchJobs();
            jobs.DefaultNumeric = true;
            if (jobs.ShowDialog() != DialogResult.OK)
            {
                jobs.Dispose();
                return false;
            }
            JobUID = jobs.SearchResultGuid;
            jobs.Dispose();
            return true;
        }

        /// <summary>
        /// Each step can end the sale before FormItemSales opens: a missing sign-on, an unreachable
        /// database, a cancelled customer search, or a cancelled PO entry. The customer prompt
        /// comes before the PO and job prompts, so the "Same Customer ?" question is always the
        /// first dialog shown.
        /// </summary>
        private void DoItemSales(Defines.Func SalesFuncType)
        {
            Guid CustUID;
            Guid JobUID;
            string custPONb = "";
            this.CheckDate();
            if (this.FCurrEmpUID == Guid.Empty)
            {
                MessageBox.Show("Please Sign on", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            if (!this.AskUseLastCustomerUID(out CustUID))
            {
                return;
            }
            if ((CustUID == Guid.Empty) && !this.GetNewCustomer(out CustUID))
            {
                return;
            }
            if (this.PromptForCustPONumber && !this.GetPONumber(out custPONb))
            {
                return;
            }
            JobUID = Guid.Empty;
            // The result of GetJob is ignored, so cancelling the job search does not stop the
            // sale; JobUID just stays Guid.Empty.
            if (this.PromptForJob)
            {
                this.GetJob(out JobUID);
            }
            FormItemSales sales = new FormItemSales(SalesFuncType, this.FCurrEmpUID, CustUID, custPONb, JobUID, this.UseBluetoothPrinter);
            sales.ShowDialog();
            sales.Dispose();
        }

        private void CheckDate()
        {
            // Keeps reopening the clock picker until the clock is past February 2016, so no sale or
            // view can start with the device clock still set before that point.
            while (DateTime.Now < new DateTime(2016, 3, 1))
            {
                MessageBox.Show("The System Clock is Incorrect. Press ENTER to correct it", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                FormDateTime pick = new FormDateTime();
                pick.ShowDialog();
                pick.Dispose();
                DeviceSpecific.KeyboardAlphaModeOff();
            }
        }

        private void DoMenuItem1()
        {
            this.DoSignOn();
            DeviceSpecific.KeyboardAlphaModeOff();
        }

        private void DoMenuItem2()
        {
            // The Enabled check is needed because the digit-key shortcut in FormSystem_KeyPress
            // calls this directly and would otherwise get past a button the ini settings disabled.
            if (this.btnMenuItem2.Enabled)
            {
                this.CheckDate();
                this.DoItemSales(Defines.Func.ItemSalesInvoice);
                DeviceSpecific.KeyboardAlphaModeOff();
            }
        }

        private void DoMenuItem3()
        {
            if (this.btnMenuItem3.Enabled)
            {
                this.CheckDate();
                this.DoItemSales(Defines.Func.ItemSalesOrder);
                DeviceSpecific.KeyboardAlphaModeOff();
            }
        }

        private void DoMenuItem4()
        {
            this.CheckDate();
            FormViewSales sales = new FormViewSales(this.UseBluetoothPrinter);
            sales.ShowDialog();
            sales.Dispose();
            DeviceSpecific.KeyboardAlphaModeOff();
        }

        private void DoMenuItem5()
        {
        }

        /// <summary>
        /// One handler is shared by all five menu buttons, and it dispatches on the sender.
        /// InitializeComponent wires each button to it.
        /// </summary>
        private void btnMenuItem1_Click(object sender, EventArgs e)
        {
            if (sender == this.btnMenuItem1)
            {
                this.DoMenuItem1();
            }
            else if (sender == this.btnMenuItem2)
            {
                this.DoMenuItem2();
            }
            else if (sender == this.btnMenuItem3)
            {
                this.DoMenuItem3();
            }
            else if (sender == this.btnMenuItem4)
            {
                this.DoMenuItem4();
            }
            else if (sender == this.btnMenuItem5)
            {
                this.DoMenuItem5();
            }
        }

        /// <summary>
        /// Handles Enter on a focused button. A button only fires Click on its own keys, so this
        /// handler is what makes Enter start the action, dispatching on the sender just as the
        /// click handler does.
        /// </summary>
        private void btnMenuItem1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (sender == this.btnMenuItem1)
                {
                    this.DoMenuItem1();
                }
                else if (sender == this.btnMenuItem2)
                {
                    this.DoMenuItem2();
                }
                else if (sender == this.btnMenuItem3)
                {
                    this.DoMenuItem3();
                }
                else if (sender == this.btnMenuItem4)
                {
                    this.DoMenuItem4();
                }
                else if (sender == this.btnMenuItem5)
                {
                    this.DoMenuItem5();
                }
            }
        }

        /// <summary>
        /// Works while any control has focus because KeyPreview is on. Focusing the button first
        /// and pumping messages lets the blue focus colour from btnMenuItem1_GotFocus paint before
        /// a modal dialog blocks the screen.
        /// </summary>
        private void FormSystem_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '1')
            {
                this.btnMenuItem1.Focus();
                Application.DoEvents();
                this.DoMenuItem1();
            }
            else if (e.KeyChar == '2')
            {
                this.btnMenuItem2.Focus();
                Application.DoEvents();
                this.DoMenuItem2();
            }
            else if (e.KeyChar == '3')
            {
                this.btnMenuItem3.Focus();
                Application.DoEvents();
                this.DoMenuItem3();
            }
            else if (e.KeyChar == '4')
            {
                this.btnMenuItem4.Focus();
                Application.DoEvents();
                this.DoMenuItem4();
            }
            else if (e.KeyChar == '5')
            {
                this.btnMenuItem5.Focus();
                Application.DoEvents();
                this.DoMenuItem5();
            }
        }

        private void FormSystem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shared by all five menu buttons to show which one has focus, since the buttons are the
        /// only sign of the current selection on this screen.
        /// </summary>
        private void btnMenuItem1_GotFocus(object sender, EventArgs e)
        {
            ((Button) sender).ForeColor = Color.Blue;
        }

        private void btnMenuItem1_LostFocus(object sender, EventArgs e)
        {
            ((Button) sender).ForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// Order matters: the employee display runs first, and the options load comes before the
        /// printer connect because it supplies both the Bluetooth address and the
        /// UseBluetoothPrinter flag.
        /// </summary>
        private void FormMenu_Load(object sender, EventArgs e)
        {
            DeviceSpecific.KeyboardAlphaModeOff();
            this.GetAndDisplayCurrentEmployee();
            this.LoadOptionsFromIniFile();
            if (this.UseBluetoothPrinter)
            {
                bool Finished = false;
                // Retries until the connect succeeds or the user answers No. A No turns printing
                // off for the rest of the session instead of closing the form.
                while (!Finished)
                {
                    if (!BLBTPrinterMDA.Connect(5, false))
                    {
                        if (MessageBox.Show("Failed to Connect to Bluetooth Printer. Retry?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        {
                            this.UseBluetoothPrinter = false;
                            Finished = true;
                        }
                    }
                    else
                    {
                        Finished = true;
                    }
                }
            }
            // The focus starts on the invoice button, so pressing Enter straight away starts an
            // invoice sale.
            this.btnMenuItem2.Focus();
            if (this.UseBluetoothPrinter)
            {
                this.labelPrinter.Text = "Yes - Bluetooth";
            }
            else
            {
                this.labelPrinter.Text = "No";
            }
        }

        private void FormMenu_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disconnects only when a connection was kept at load. If the user declined the retry,
        /// UseBluetoothPrinter is already false and this is skipped.
        /// </summary>
        private void FormMenuSales_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.UseBluetoothPrinter)
            {
                BLBTPrinterMDA.Disconnect(3, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the 240 by 320 screen with no border or control box, so the X button and Escape
        /// are the ways out. Every menu button is wired to the same four shared handlers.
        /// KeyPreview is set so the form's own key handlers see key presses before the focused
        /// button does.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnMenuItem1 = new Button();
            this.panel1 = new Panel();
            this.buttonClose = new Button();
            this.labelTitle = new Label();
            this.btnMenuItem2 = new Button();
            this.label2 = new Label();
            this.label1 = new Label();
            this.label3 = new Label();
            this.btnMenuItem3 = new Button();
            this.label4 = new Label();
            this.btnMenuItem4 = new Button();
            this.label5 = new Label();
            this.btnMenuItem5 = new Button();
            this.labelStaffName = new Label();
            this.label7 = new Label();
            this.labelStaffCompany = new Label();
            this.label6 = new Label();
            this.labelPrinter = new Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.btnMenuItem1.Font = new Font("Tahoma", 14f, FontStyle.Regular);
            this.btnMenuItem1.Location = new Point(39, 39);
            this.btnMenuItem1.Name = "btnMenuItem1";
            this.btnMenuItem1.Size = new Size(188, 44);
            this.btnMenuItem1.TabIndex = 0;
            this.btnMenuItem1.Text = "Sign on";
            this.btnMenuItem1.Click += new EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem1.GotFocus += new EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem1.LostFocus += new EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem1.KeyDown += new KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.panel1.BackColor = SystemColors.Highlight;
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(240, 24);
            this.buttonClose.Font = new Font("Tahoma", 10f, FontStyle.Bold);
            this.buttonClose.Location = new Point(217, 2);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(21, 20);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.TabStop = false;
            this.buttonClose.Text = "X";
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.labelTitle.Font = new Font("Arial", 10f, FontStyle.Bold);
            this.labelTitle.ForeColor = SystemColors.ActiveCaptionText;
            this.labelTitle.Location = new Point(4, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(148, 16);
            this.labelTitle.Text = "Sales Menu";
            this.btnMenuItem2.Font = new Font("Tahoma", 14f, FontStyle.Regular);
            this.btnMenuItem2.Location = new Point(39, 89);
            this.btnMenuItem2.Name = "btnMenuItem2";
            this.btnMenuItem2.Size = new Size(188, 44);
            this.btnMenuItem2.TabIndex = 1;
            this.btnMenuItem2.Text = "Item Sales Invoice";
            this.btnMenuItem2.Click += new EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem2.GotFocus += new EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem2.LostFocus += new EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem2.KeyDown += new KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.label2.Font = new Font("Tahoma", 18f, FontStyle.Regular);
            this.label2.Location = new Point(18, 97);
            this.label2.Name = "label2";
            this.label2.Size = new Size(17, 28);
            this.label2.Text = "2";
            this.label1.Font = new Font("Tahoma", 18f, FontStyle.Regular);
            this.label1.Location = new Point(18, 47);
            this.label1.Name = "label1";
            this.label1.Size = new Size(17, 28);
            this.label1.Text = "1";
            this.label3.Font = new Font("Tahoma", 18f, FontStyle.Regular);
            this.label3.Location = new Point(18, 147);
            this.label3.Name = "label3";
            this.label3.Size = new Size(17, 28);
            this.label3.Text = "3";
            this.btnMenuItem3.Font = new Font("Tahoma", 14f, FontStyle.Regular);
            this.btnMenuItem3.Location = new Point(39, 139);
            this.btnMenuItem3.Name = "btnMenuItem3";
            this.btnMenuItem3.Size = new Size(188, 44);
            this.btnMenuItem3.TabIndex = 4;
            this.btnMenuItem3.Text = "Item Sales Order";
            this.btnMenuItem3.Click += new EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem3.GotFocus += new EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem3.LostFocus += new EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem3.KeyDown += new KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.label4.Font = new Font("Tahoma", 18f, FontStyle.Regular);
            this.label4.Location = new Point(18, 197);
            this.label4.Name = "label4";
            this.label4.Size = new Size(17, 28);
            this.label4.Text = "4";
            this.btnMenuItem4.Font = new Font("Tahoma", 14f, FontStyle.Regular);
            this.btnMenuItem4.Location = new Point(39, 189);
            this.btnMenuItem4.Name = "btnMenuItem4";
            this.btnMenuItem4.Size = new Size(188, 44);
            this.btnMenuItem4.TabIndex = 7;
            this.btnMenuItem4.Text = "View Sales";
            this.btnMenuItem4.Click += new EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem4.GotFocus += new EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem4.LostFocus += new EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem4.KeyDown += new KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.label5.Font = new Font("Tahoma", 18f, FontStyle.Regular);
            this.label5.Location = new Point(28, 233);
            this.label5.Name = "label5";
            this.label5.Size = new Size(17, 28);
            this.label5.Text = "5";
            this.label5.Visible = false;
            this.btnMenuItem5.Font = new Font("Tahoma", 14f, FontStyle.Regular);
            this.btnMenuItem5.Location = new Point(49, 225);
            this.btnMenuItem5.Name = "btnMenuItem5";
            this.btnMenuItem5.Size = new Size(188, 44);
            this.btnMenuItem5.TabIndex = 10;
            this.btnMenuItem5.Text = "MenuItem5";
            this.btnMenuItem5.Visible = false;
            this.btnMenuItem5.Click += new EventHandler(this.btnMenuItem1_Click);
            this.btnMenuItem5.GotFocus += new EventHandler(this.btnMenuItem1_GotFocus);
            this.btnMenuItem5.LostFocus += new EventHandler(this.btnMenuItem1_LostFocus);
            this.btnMenuItem5.KeyDown += new KeyEventHandler(this.btnMenuItem1_KeyDown);
            this.labelStaffName.Font = new Font("Tahoma", 12f, FontStyle.Bold);
            this.labelStaffName.Location = new Point(18, 286);
            this.labelStaffName.Name = "labelStaffName";
            this.labelStaffName.Size = new Size(209, 20);
            this.labelStaffName.Text = "labelStaffName";
            this.label7.Font = new Font("Tahoma", 12f, FontStyle.Bold);
            this.label7.Location = new Point(18, 266);
            this.label7.Name = "label7";
            this.label7.Size = new Size(56, 20);
            this.label7.Text = "Staff:";
            this.labelStaffCompany.Font = new Font("Tahoma", 12f, FontStyle.Bold);
            this.labelStaffCompany.Location = new Point(76, 266);
            this.labelStaffCompany.Name = "labelStaffCompany";
            this.labelStaffCompany.Size = new Size(151, 20);
            this.labelStaffCompany.Text = "labelStaffCompany";
            this.label6.Font = new Font("Tahoma", 12f, FontStyle.Bold);
            this.label6.Location = new Point(51, 221);
            this.label6.Name = "label6";
            this.label6.Size = new Size(165, 20);
            this.label6.Text = "Printer connected:";
            this.label6.Visible = false;
            this.labelPrinter.Font = new Font("Tahoma", 12f, FontStyle.Bold);
            this.labelPrinter.Location = new Point(49, 241);
            this.labelPrinter.Name = "labelPrinter";
            this.labelPrinter.Size = new Size(165, 20);
            this.labelPrinter.Text = "labelPrinter";
            this.labelPrinter.Visible = false;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.DarkGray;
            this.ClientSize = new Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.labelPrinter);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelStaffCompany);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.labelStaffName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnMenuItem5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnMenuItem4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnMenuItem3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnMenuItem2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnMenuItem1);
            this.ForeColor = SystemColors.ControlLight;
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMenuSales";
            this.Load += new EventHandler(this.FormMenu_Load);
            this.Closed += new EventHandler(this.FormMenu_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMenuSales_Closing);
            this.KeyPress += new KeyPressEventHandler(this.FormSystem_KeyPress);
            this.KeyDown += new KeyEventHandler(this.FormSystem_KeyDown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
