namespace tov_vista
{
    partial class TOVConfig
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoadConfig_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveConfig_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.QuickStart_StripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UserManul_StripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TOVConfig_StripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbComport = new System.Windows.Forms.ComboBox();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tkbXOff = new System.Windows.Forms.TrackBar();
            this.tkbYOff = new System.Windows.Forms.TrackBar();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.lblDemoText = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lblNumChars = new System.Windows.Forms.Label();
            this.nudNumChars = new System.Windows.Forms.NumericUpDown();
            this.chkExceptionTimeEnable = new System.Windows.Forms.CheckBox();
            this.chkForceCarriageReturn = new System.Windows.Forms.CheckBox();
            this.lblCommandEmulation = new System.Windows.Forms.Label();
            this.cmbCommandEmulation = new System.Windows.Forms.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.lblTOVID = new System.Windows.Forms.Label();
            this.txtTOVID = new System.Windows.Forms.TextBox();
            this.lblBuzzerVolume = new System.Windows.Forms.Label();
            this.tkbBuzzerVolume = new System.Windows.Forms.TrackBar();
            this.lblPCTime = new System.Windows.Forms.Label();
            this.txtPCTime = new System.Windows.Forms.TextBox();
            this.lblTOVTime = new System.Windows.Forms.Label();
            this.txtTOVTime = new System.Windows.Forms.TextBox();
            this.btnGetTIme = new System.Windows.Forms.Button();
            this.btnSyncTime = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.txtTx = new System.Windows.Forms.TextBox();
            this.btnLoadFileTxTxt = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.txtRx = new System.Windows.Forms.TextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.cmbLogSelect = new System.Windows.Forms.ComboBox();
            this.btnLogStart = new System.Windows.Forms.Button();
            this.lblLogIndicator = new System.Windows.Forms.Label();
            this.lblFilter = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.lvLogList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnLogClear = new System.Windows.Forms.Button();
            this.btnLogSave = new System.Windows.Forms.Button();
            this.mySerialPort = new System.IO.Ports.SerialPort(this.components);
            this.myTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbXOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbYOff)).BeginInit();
            this.pnlPreview.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumChars)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbBuzzerVolume)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(584, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LoadConfig_MenuItem,
            this.SaveConfig_MenuItem,
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "File";
            // 
            // LoadConfig_MenuItem
            // 
            this.LoadConfig_MenuItem.Name = "LoadConfig_MenuItem";
            this.LoadConfig_MenuItem.Text = "Load Config";
            this.LoadConfig_MenuItem.Click += new System.EventHandler(this.LoadConfig_MenuItem_Click);
            // 
            // SaveConfig_MenuItem
            // 
            this.SaveConfig_MenuItem.Name = "SaveConfig_MenuItem";
            this.SaveConfig_MenuItem.Text = "Save Config";
            this.SaveConfig_MenuItem.Click += new System.EventHandler(this.SaveConfig_MenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.QuickStart_StripMenuItem,
            this.UserManul_StripMenuItem,
            this.TOVConfig_StripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // QuickStart_StripMenuItem
            // 
            this.QuickStart_StripMenuItem.Name = "QuickStart_StripMenuItem";
            this.QuickStart_StripMenuItem.Text = "Quick Start";
            this.QuickStart_StripMenuItem.Click += new System.EventHandler(this.QuickStart_StripMenuItem_Click);
            // 
            // UserManul_StripMenuItem
            // 
            this.UserManul_StripMenuItem.Name = "UserManul_StripMenuItem";
            this.UserManul_StripMenuItem.Text = "Unit Manual";
            this.UserManul_StripMenuItem.Click += new System.EventHandler(this.UserManul_StripMenuItem_Click);
            // 
            // TOVConfig_StripMenuItem
            // 
            this.TOVConfig_StripMenuItem.Name = "TOVConfig_StripMenuItem";
            this.TOVConfig_StripMenuItem.Text = "TOVConfig Manual";
            this.TOVConfig_StripMenuItem.Click += new System.EventHandler(this.TOVConfig_StripMenuItem_Click);
            // 
            // cmbComport
            // 
            this.cmbComport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbComport.Items.AddRange(new object[] {
            "Select COM.."});
            this.cmbComport.Location = new System.Drawing.Point(12, 32);
            this.cmbComport.Name = "cmbComport";
            this.cmbComport.Size = new System.Drawing.Size(140, 21);
            this.cmbComport.TabIndex = 1;
            this.cmbComport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbComport_MouseClick);
            this.cmbComport.SelectionChangeCommitted += new System.EventHandler(this.cmbComport_SelectionChangeCommitted);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(160, 31);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(80, 23);
            this.btnDownload.TabIndex = 2;
            this.btnDownload.Text = "Download";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(246, 31);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(80, 23);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "Upload";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(334, 28);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(240, 30);
            this.lblStatus.TabIndex = 4;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(12, 64);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(560, 360);
            this.tabControl1.TabIndex = 5;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tkbXOff);
            this.tabPage1.Controls.Add(this.tkbYOff);
            this.tabPage1.Controls.Add(this.pnlPreview);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "Display";
            // 
            // tkbXOff
            // 
            this.tkbXOff.Location = new System.Drawing.Point(60, 270);
            this.tkbXOff.Maximum = 50;
            this.tkbXOff.Name = "tkbXOff";
            this.tkbXOff.Size = new System.Drawing.Size(320, 45);
            this.tkbXOff.TabIndex = 0;
            this.tkbXOff.Scroll += new System.EventHandler(this.tkbXOff_Scroll);
            // 
            // tkbYOff
            // 
            this.tkbYOff.Location = new System.Drawing.Point(10, 10);
            this.tkbYOff.Maximum = 50;
            this.tkbYOff.Name = "tkbYOff";
            this.tkbYOff.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tkbYOff.Size = new System.Drawing.Size(45, 250);
            this.tkbYOff.TabIndex = 1;
            this.tkbYOff.Scroll += new System.EventHandler(this.tkbYOff_Scroll);
            // 
            // pnlPreview
            // 
            this.pnlPreview.BackColor = System.Drawing.Color.Black;
            this.pnlPreview.Controls.Add(this.lblDemoText);
            this.pnlPreview.Location = new System.Drawing.Point(60, 10);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(320, 250);
            this.pnlPreview.TabIndex = 2;
            // 
            // lblDemoText
            // 
            this.lblDemoText.AutoSize = true;
            this.lblDemoText.ForeColor = System.Drawing.Color.White;
            this.lblDemoText.Name = "lblDemoText";
            this.lblDemoText.Text = "ITEM 1.00";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lblNumChars);
            this.tabPage2.Controls.Add(this.nudNumChars);
            this.tabPage2.Controls.Add(this.chkExceptionTimeEnable);
            this.tabPage2.Controls.Add(this.chkForceCarriageReturn);
            this.tabPage2.Controls.Add(this.lblCommandEmulation);
            this.tabPage2.Controls.Add(this.cmbCommandEmulation);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "Print";
            // 
            // lblNumChars
            // 
            this.lblNumChars.Location = new System.Drawing.Point(10, 14);
            this.lblNumChars.Name = "lblNumChars";
            this.lblNumChars.Size = new System.Drawing.Size(140, 20);
            this.lblNumChars.Text = "Chars per line";
            // 
            // nudNumChars
            // 
            this.nudNumChars.Location = new System.Drawing.Point(160, 12);
            this.nudNumChars.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudNumChars.Name = "nudNumChars";
            this.nudNumChars.Size = new System.Drawing.Size(80, 20);
            this.nudNumChars.TabIndex = 0;
            this.nudNumChars.ValueChanged += new System.EventHandler(this.nudNumChars_ValueChanged);
            // 
            // chkExceptionTimeEnable
            // 
            this.chkExceptionTimeEnable.Location = new System.Drawing.Point(10, 44);
            this.chkExceptionTimeEnable.Name = "chkExceptionTimeEnable";
            this.chkExceptionTimeEnable.Size = new System.Drawing.Size(230, 24);
            this.chkExceptionTimeEnable.TabIndex = 1;
            this.chkExceptionTimeEnable.Text = "Exception timer";
            this.chkExceptionTimeEnable.CheckedChanged += new System.EventHandler(this.chkExceptionTimeEnable_CheckedChanged);
            // 
            // chkForceCarriageReturn
            // 
            this.chkForceCarriageReturn.Location = new System.Drawing.Point(10, 74);
            this.chkForceCarriageReturn.Name = "chkForceCarriageReturn";
            this.chkForceCarriageReturn.Size = new System.Drawing.Size(230, 24);
            this.chkForceCarriageReturn.TabIndex = 2;
            this.chkForceCarriageReturn.Text = "Force carriage return";
            this.chkForceCarriageReturn.CheckedChanged += new System.EventHandler(this.chkForceCarriageReturn_CheckedChanged);
            // 
            // lblCommandEmulation
            // 
            this.lblCommandEmulation.Location = new System.Drawing.Point(10, 108);
            this.lblCommandEmulation.Name = "lblCommandEmulation";
            this.lblCommandEmulation.Size = new System.Drawing.Size(140, 20);
            this.lblCommandEmulation.Text = "Printer emulation";
            // 
            // cmbCommandEmulation
            // 
            this.cmbCommandEmulation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCommandEmulation.Items.AddRange(new object[] {
            "ESC/POS",
            "Plain text"});
            this.cmbCommandEmulation.Location = new System.Drawing.Point(160, 106);
            this.cmbCommandEmulation.Name = "cmbCommandEmulation";
            this.cmbCommandEmulation.Size = new System.Drawing.Size(120, 21);
            this.cmbCommandEmulation.TabIndex = 3;
            this.cmbCommandEmulation.SelectedIndexChanged += new System.EventHandler(this.cmbCommandEmulation_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.lblTOVID);
            this.tabPage3.Controls.Add(this.txtTOVID);
            this.tabPage3.Controls.Add(this.lblBuzzerVolume);
            this.tabPage3.Controls.Add(this.tkbBuzzerVolume);
            this.tabPage3.Controls.Add(this.lblPCTime);
            this.tabPage3.Controls.Add(this.txtPCTime);
            this.tabPage3.Controls.Add(this.lblTOVTime);
            this.tabPage3.Controls.Add(this.txtTOVTime);
            this.tabPage3.Controls.Add(this.btnGetTIme);
            this.tabPage3.Controls.Add(this.btnSyncTime);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "Unit";
            // 
            // lblTOVID
            // 
            this.lblTOVID.Location = new System.Drawing.Point(10, 14);
            this.lblTOVID.Name = "lblTOVID";
            this.lblTOVID.Size = new System.Drawing.Size(100, 20);
            this.lblTOVID.Text = "ID";
            // 
            // txtTOVID
            // 
            this.txtTOVID.Location = new System.Drawing.Point(120, 12);
            this.txtTOVID.Name = "txtTOVID";
            this.txtTOVID.Size = new System.Drawing.Size(80, 20);
            this.txtTOVID.TabIndex = 0;
            this.txtTOVID.Leave += new System.EventHandler(this.txtTOVID_Leave);
            // 
            // lblBuzzerVolume
            // 
            this.lblBuzzerVolume.Location = new System.Drawing.Point(10, 50);
            this.lblBuzzerVolume.Name = "lblBuzzerVolume";
            this.lblBuzzerVolume.Size = new System.Drawing.Size(100, 20);
            this.lblBuzzerVolume.Text = "Buzzer volume";
            // 
            // tkbBuzzerVolume
            // 
            this.tkbBuzzerVolume.Location = new System.Drawing.Point(120, 44);
            this.tkbBuzzerVolume.Maximum = 7;
            this.tkbBuzzerVolume.Name = "tkbBuzzerVolume";
            this.tkbBuzzerVolume.Size = new System.Drawing.Size(160, 45);
            this.tkbBuzzerVolume.TabIndex = 1;
            this.tkbBuzzerVolume.Scroll += new System.EventHandler(this.tkbBuzzerVolume_Scroll);
            // 
            // lblPCTime
            // 
            this.lblPCTime.Location = new System.Drawing.Point(10, 104);
            this.lblPCTime.Name = "lblPCTime";
            this.lblPCTime.Size = new System.Drawing.Size(100, 20);
            this.lblPCTime.Text = "PC time";
            // 
            // txtPCTime
            // 
            this.txtPCTime.Location = new System.Drawing.Point(120, 102);
            this.txtPCTime.Name = "txtPCTime";
            this.txtPCTime.ReadOnly = true;
            this.txtPCTime.Size = new System.Drawing.Size(160, 20);
            this.txtPCTime.TabIndex = 2;
            // 
            // lblTOVTime
            // 
            this.lblTOVTime.Location = new System.Drawing.Point(10, 134);
            this.lblTOVTime.Name = "lblTOVTime";
            this.lblTOVTime.Size = new System.Drawing.Size(100, 20);
            this.lblTOVTime.Text = "Unit time";
            // 
            // txtTOVTime
            // 
            this.txtTOVTime.Location = new System.Drawing.Point(120, 132);
            this.txtTOVTime.Name = "txtTOVTime";
            this.txtTOVTime.ReadOnly = true;
            this.txtTOVTime.Size = new System.Drawing.Size(160, 20);
            this.txtTOVTime.TabIndex = 3;
            // 
            // btnGetTIme
            // 
            this.btnGetTIme.Location = new System.Drawing.Point(290, 130);
            this.btnGetTIme.Name = "btnGetTIme";
            this.btnGetTIme.Size = new System.Drawing.Size(80, 23);
            this.btnGetTIme.TabIndex = 4;
            this.btnGetTIme.Text = "Get Time";
            this.btnGetTIme.Click += new System.EventHandler(this.btnGetTIme_Click);
            // 
            // btnSyncTime
            // 
            this.btnSyncTime.Location = new System.Drawing.Point(290, 100);
            this.btnSyncTime.Name = "btnSyncTime";
            this.btnSyncTime.Size = new System.Drawing.Size(80, 23);
            this.btnSyncTime.TabIndex = 5;
            this.btnSyncTime.Text = "Sync Time";
            this.btnSyncTime.Click += new System.EventHandler(this.btnSyncTime_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.txtTx);
            this.tabPage4.Controls.Add(this.btnLoadFileTxTxt);
            this.tabPage4.Controls.Add(this.btnSend);
            this.tabPage4.Controls.Add(this.txtRx);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "Terminal";
            // 
            // txtTx
            // 
            this.txtTx.Location = new System.Drawing.Point(10, 10);
            this.txtTx.Multiline = true;
            this.txtTx.Name = "txtTx";
            this.txtTx.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtTx.Size = new System.Drawing.Size(440, 140);
            this.txtTx.TabIndex = 0;
            this.txtTx.WordWrap = false;
            // 
            // btnLoadFileTxTxt
            // 
            this.btnLoadFileTxTxt.Location = new System.Drawing.Point(460, 10);
            this.btnLoadFileTxTxt.Name = "btnLoadFileTxTxt";
            this.btnLoadFileTxTxt.Size = new System.Drawing.Size(80, 23);
            this.btnLoadFileTxTxt.TabIndex = 1;
            this.btnLoadFileTxTxt.Text = "Load File";
            this.btnLoadFileTxTxt.Click += new System.EventHandler(this.btnLoadFileTxTxt_Click);
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(460, 40);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(80, 23);
            this.btnSend.TabIndex = 2;
            this.btnSend.Text = "Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // txtRx
            // 
            this.txtRx.Location = new System.Drawing.Point(10, 160);
            this.txtRx.Multiline = true;
            this.txtRx.Name = "txtRx";
            this.txtRx.ReadOnly = true;
            this.txtRx.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtRx.Size = new System.Drawing.Size(530, 160);
            this.txtRx.TabIndex = 3;
            this.txtRx.WordWrap = false;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.cmbLogSelect);
            this.tabPage5.Controls.Add(this.btnLogStart);
            this.tabPage5.Controls.Add(this.lblLogIndicator);
            this.tabPage5.Controls.Add(this.lblFilter);
            this.tabPage5.Controls.Add(this.txtFilter);
            this.tabPage5.Controls.Add(this.lvLogList);
            this.tabPage5.Controls.Add(this.btnLogClear);
            this.tabPage5.Controls.Add(this.btnLogSave);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "Log";
            this.tabPage5.Click += new System.EventHandler(this.tabPage5_Click);
            this.tabPage5.Leave += new System.EventHandler(this.tabPage5_Leave);
            // 
            // cmbLogSelect
            // 
            this.cmbLogSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLogSelect.Items.AddRange(new object[] {
            "Exception",
            "Transaction"});
            this.cmbLogSelect.Location = new System.Drawing.Point(10, 10);
            this.cmbLogSelect.Name = "cmbLogSelect";
            this.cmbLogSelect.Size = new System.Drawing.Size(110, 21);
            this.cmbLogSelect.TabIndex = 0;
            this.cmbLogSelect.SelectedIndexChanged += new System.EventHandler(this.cmbLogSelect_SelectedIndexChanged);
            // 
            // btnLogStart
            // 
            this.btnLogStart.Location = new System.Drawing.Point(130, 9);
            this.btnLogStart.Name = "btnLogStart";
            this.btnLogStart.Size = new System.Drawing.Size(70, 23);
            this.btnLogStart.TabIndex = 1;
            this.btnLogStart.Text = "Start";
            this.btnLogStart.Click += new System.EventHandler(this.btnLogStart_Click);
            // 
            // lblLogIndicator
            // 
            this.lblLogIndicator.ForeColor = System.Drawing.Color.Red;
            this.lblLogIndicator.Location = new System.Drawing.Point(206, 12);
            this.lblLogIndicator.Name = "lblLogIndicator";
            this.lblLogIndicator.Size = new System.Drawing.Size(20, 20);
            this.lblLogIndicator.Text = "\u25CF";
            this.lblLogIndicator.Visible = false;
            // 
            // lblFilter
            // 
            this.lblFilter.Location = new System.Drawing.Point(240, 12);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(40, 20);
            this.lblFilter.Text = "Filter";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(284, 10);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(256, 20);
            this.txtFilter.TabIndex = 2;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // lvLogList
            // 
            this.lvLogList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvLogList.ContextMenuStrip = this.contextMenuStrip1;
            this.lvLogList.FullRowSelect = true;
            this.lvLogList.Location = new System.Drawing.Point(10, 40);
            this.lvLogList.Name = "lvLogList";
            this.lvLogList.Size = new System.Drawing.Size(530, 250);
            this.lvLogList.TabIndex = 3;
            this.lvLogList.View = System.Windows.Forms.View.Details;
            this.lvLogList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvLogList_ColumnClick);
            // 
            // columnHeaders
            // 
            this.columnHeader1.Text = "No.";
            this.columnHeader1.Width = 50;
            this.columnHeader2.Text = "Time";
            this.columnHeader2.Width = 130;
            this.columnHeader3.Text = "Type";
            this.columnHeader3.Width = 90;
            this.columnHeader4.Text = "Record";
            this.columnHeader4.Width = 240;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeItemToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // removeItemToolStripMenuItem
            // 
            this.removeItemToolStripMenuItem.Name = "removeItemToolStripMenuItem";
            this.removeItemToolStripMenuItem.Text = "Remove Item";
            this.removeItemToolStripMenuItem.Click += new System.EventHandler(this.removeItemToolStripMenuItem_Click);
            // 
            // btnLogClear
            // 
            this.btnLogClear.Location = new System.Drawing.Point(380, 298);
            this.btnLogClear.Name = "btnLogClear";
            this.btnLogClear.Size = new System.Drawing.Size(75, 23);
            this.btnLogClear.TabIndex = 4;
            this.btnLogClear.Text = "Clear";
            this.btnLogClear.Click += new System.EventHandler(this.btnLogClear_Click);
            // 
            // btnLogSave
            // 
            this.btnLogSave.Location = new System.Drawing.Point(465, 298);
            this.btnLogSave.Name = "btnLogSave";
            this.btnLogSave.Size = new System.Drawing.Size(75, 23);
            this.btnLogSave.TabIndex = 5;
            this.btnLogSave.Text = "Save";
            this.btnLogSave.Click += new System.EventHandler(this.btnLogSave_Click);
            // 
            // myTimer
            // 
            this.myTimer.Enabled = true;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // TOVConfig
            // 
            this.ClientSize = new System.Drawing.Size(584, 436);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.cmbComport);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.tabControl1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "TOVConfig";
            this.Text = "TOV Config";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbXOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkbYOff)).EndInit();
            this.pnlPreview.ResumeLayout(false);
            this.pnlPreview.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudNumChars)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbBuzzerVolume)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LoadConfig_MenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveConfig_MenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem QuickStart_StripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UserManul_StripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TOVConfig_StripMenuItem;
        private System.Windows.Forms.ComboBox cmbComport;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TrackBar tkbXOff;
        private System.Windows.Forms.TrackBar tkbYOff;
        private System.Windows.Forms.Panel pnlPreview;
        private System.Windows.Forms.Label lblDemoText;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label lblNumChars;
        private System.Windows.Forms.NumericUpDown nudNumChars;
        private System.Windows.Forms.CheckBox chkExceptionTimeEnable;
        private System.Windows.Forms.CheckBox chkForceCarriageReturn;
        private System.Windows.Forms.Label lblCommandEmulation;
        private System.Windows.Forms.ComboBox cmbCommandEmulation;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label lblTOVID;
        private System.Windows.Forms.TextBox txtTOVID;
        private System.Windows.Forms.Label lblBuzzerVolume;
        private System.Windows.Forms.TrackBar tkbBuzzerVolume;
        private System.Windows.Forms.Label lblPCTime;
        private System.Windows.Forms.TextBox txtPCTime;
        private System.Windows.Forms.Label lblTOVTime;
        private System.Windows.Forms.TextBox txtTOVTime;
        private System.Windows.Forms.Button btnGetTIme;
        private System.Windows.Forms.Button btnSyncTime;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TextBox txtTx;
        private System.Windows.Forms.Button btnLoadFileTxTxt;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.TextBox txtRx;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ComboBox cmbLogSelect;
        private System.Windows.Forms.Button btnLogStart;
        private System.Windows.Forms.Label lblLogIndicator;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.ListView lvLogList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem removeItemToolStripMenuItem;
        private System.Windows.Forms.Button btnLogClear;
        private System.Windows.Forms.Button btnLogSave;
        private System.IO.Ports.SerialPort mySerialPort;
        private System.Windows.Forms.Timer myTimer;
    }
}
