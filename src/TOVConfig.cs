/*
 * A Windows form that edits a device configuration held in a TOVStruct, exchanges it with the unit
 * over a serial port, reads and sets the unit's clock, and records incoming lines in a filterable
 * log. Button handlers only write a command or set a state, and myTimer_Tick does the rest on each
 * tick: it polls the port through serial_receive, counts down the timers, and advances the upload
 * and download state machines. Every command shares one handshake. RxState is set to a wait state
 * when a line is written, and it returns to ST_IDLE either when serial_receive sees a "55AA"
 * reply, which also sets RxStatus, or when rx_timer runs out. Log rows are kept in dtLog, and
 * lvLogList is always rebuilt from dtLog through the filter text.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace tov_vista
{
    public partial class TOVConfig : Form
    {
        #region Fields and Start
        /// <summary>
        /// Holds the configuration being edited: each control handler writes one member, and
        /// update_config_struct_2_form copies every member back to the controls.
        /// </summary>
        private TOVStruct TOV;
        /// <summary>
        /// Countdowns that myTimer_Tick lowers by one per tick; a count of 0 means expired or
        /// stopped.
        /// </summary>
        private timer_struct rx_timer, key_timer, dot_timer;
        /// <summary>
        /// Holds everything received since the last command was written, because each command
        /// clears it; the upload counts "AA55" in it and hands it to LoadConfig.
        /// </summary>
        private string RxStrBuffer = "";
        // Holds what arrived after the last complete line from the unit.
        private string rx_line = "";
        /// <summary>
        /// RxStatus is meaningful only once RxState is back at ST_IDLE.
        /// </summary>
        private RxStateEnum RxState;
        private RxStatusEnum RxStatus;
        /// <summary>
        /// Both machines are advanced on every tick and both use the one RxState handshake, so the
        /// port buttons stay disabled while either runs.
        /// </summary>
        private UploadStateEnum UploadState;
        private DownloadStateEnum DownloadState;
        /// <summary>
        /// Set by each filter keystroke and cleared when key_timer runs out and the list is
        /// rebuilt.
        /// </summary>
        private bool f_new_key;
        private bool log_started;
        private log_mode_enum log_mode;
        /// <summary>
        /// Refreshed in each tick after serial_receive has run, so a log row carries the time of
        /// the previous tick.
        /// </summary>
        private DateTime pc_time;
        /// <summary>
        /// Holds the lines of txtTx being downloaded; tx_strs_linecount is the index of the next
        /// line to examine.
        /// </summary>
        private string[] tx_strs;
        private int tx_strs_lines, tx_strs_linecount;
        private int download_count, download_error_count, download_timeout_count, total_config_lines;
        /// <summary>
        /// The serial number in the first log column. removeItemToolStripMenuItem_Click finds rows
        /// by it, and it goes back to 0 only when every row is cleared, so it stays unique.
        /// </summary>
        private int lviSN;
        private DataTable dtLog = new DataTable();
        /// <summary>
        /// Index of the column that shows a sort arrow, or -1 for none.
        /// </summary>
        private int sortColumn = -1;
        /// <summary>
        /// Original header texts, used to remove an arrow that was appended to a header.
        /// </summary>
        private string[] col_strs;
        private const string CHAR_UP_ARROW = " \u25B2";
        private const string CHAR_DOWN_ARROW = " \u25BC";

        public TOVConfig()
        {
            InitializeComponent();
            TOV = new TOVStruct();

            // Counts are in myTimer ticks of 100 ms.
            rx_timer = new timer_struct(20, 0);
            key_timer = new timer_struct(5, 0);
            dot_timer = new timer_struct(5, 0);

            // The headers are captured before any arrow is added. dtLog gets the same columns in
            // the same order, and serial_receive's row values follow that order.
            col_strs = lvLogList.Columns.Cast<ColumnHeader>().Select(column => column.Text).ToArray();
            foreach (string col in col_strs)
                dtLog.Columns.Add(col);

            // An item must be selected before cmbComport_MouseClick calls SelectedItem.ToString().
            cmbComport.SelectedIndex = 0;
            cmbLogSelect.SelectedIndex = 0;
            cmbComport_MouseClick(cmbComport, null);

            // Setting trackbar values does not raise Scroll, so the demo label is placed by an
            // explicit call. The port buttons stay off until a port opens.
            update_config_struct_2_form();
            position_demo_text(TOV.DisplayControl.xoff, TOV.DisplayControl.yoff);
            COMM_BtnOnOff(false);
        }

        private void rx_timer_start()
        {
            // Gives the reply MAX_COUNT ticks. Incoming data does not reload the count, so a long
            // reply must finish inside that window.
            rx_timer.count = rx_timer.MAX_COUNT;
        }

        private void rx_timer_stop()
        {
            // Callers stop the timer only once RxState is idle, so no timeout follows.
            rx_timer.count = 0;
        }

        /// <summary>
        /// Enables or disables the controls that write to the port.
        /// </summary>
        private void COMM_BtnOnOff(bool on)
        {
            btnDownload.Enabled = on;
            btnUpload.Enabled = on;
            btnSend.Enabled = on;
            btnGetTIme.Enabled = on;
            btnSyncTime.Enabled = on;
            btnLogStart.Enabled = on;
        }

        /// <summary>
        /// Copies every TOV member into its control, for example after a config file is loaded or
        /// an upload.
        /// </summary>
        private void update_config_struct_2_form()
        {
            // The trackbar positions are the inverse of the Scroll mappings.
            tkbXOff.Value = Math.Max(0, Math.Min(50, (int)Math.Round((TOV.DisplayControl.xoff - 18.0d) * 50.0d / (192.0d - 18.0d))));
            // The y mapping runs inverted: yoff 255 gives 50 - 50 = 0 and yoff 54 gives 50.
            // Offsets outside 54..255 are clamped to 0..50.
            tkbYOff.Value = Math.Max(0, Math.Min(50, 50 - (int)Math.Round((TOV.DisplayControl.yoff - 54.0d) * 50.0d / (255.0d - 54.0d))));
            nudNumChars.Value = TOV.PrintControl.NumChars;
            chkExceptionTimeEnable.Checked = TOV.PrintControl.ExceptTimerEnable;
            chkForceCarriageReturn.Checked = TOV.PrintControl.ForceCarriageReturn;
            // The combo index doubles as the enum value, so the item order must match the enum, as
            // in cmbCommandEmulation_SelectedIndexChanged.
            cmbCommandEmulation.SelectedIndex = (int)TOV.PrintControl.COM1PortEmulation;
            // The ID is shown as its high byte and low byte in hex, so 0x12AB reads "12-AB", the
            // form that txtTOVID_Leave parses back.
            txtTOVID.Text = BitConverter.ToString(new byte[] { (byte)(TOV.TOVInfo.ID >> 8), (byte)TOV.TOVInfo.ID });
            tkbBuzzerVolume.Value = TOV.TOVInfo.BuzzerVolumeIndex;
        }

        private void position_demo_text(int xoff, int yoff)
        {
            // Maps each offset range linearly onto the free space in the panel: xoff 18 puts the
            // label at the left edge and 192 at the right edge, and yoff 54 puts it at the top and
            // 255 at the bottom.
            lblDemoText.Left = (int)((xoff - 18) / (192.0d - 18.0d) * (pnlPreview.ClientSize.Width - lblDemoText.Width));
            lblDemoText.Top = (int)((yoff - 54) / (255.0d - 54.0d) * (pnlPreview.ClientSize.Height - lblDemoText.Height));
        }

        /// <summary>
        /// Rebuilds the list from dtLog, keeping the rows where any column contains the filter text.
        /// </summary>
        private void addItems()
        {
            // Repainting is held off while the list is rebuilt. An empty filter matches every row,
            // because every string contains the empty string.
            lvLogList.BeginUpdate();
            lvLogList.Items.Clear();
            foreach (DataRow row in dtLog.Rows)
            {
                string[] cells = row.ItemArray.Select(cell => cell.ToString()).ToArray();
                if (cells.Any(cell => cell.Contains(txtFilter.Text)))
                    lvLogList.Items.Add(new ListViewItem(cells));
            }
            lvLogList.EndUpdate();
        }

        /// <summary>
        /// Reads what the unit sent since the last tick and acts on each complete line.
        /// </summary>
        private void serial_receive()
        {
            // Called at the start of each myTimer_Tick; nothing is done when no bytes are waiting.
            if (!mySerialPort.IsOpen || mySerialPort.BytesToRead == 0)
                return;
            string indata = mySerialPort.ReadExisting();
            txtRx.AppendText(indata);
            // RxStrBuffer keeps the raw text for the upload, while rx_line is consumed one line at
            // a time below.
            RxStrBuffer += indata;
            rx_line += indata;

            int n;
            while ((n = rx_line.IndexOf('\n')) != -1)
            {
                // Trim drops the '\r' of a CRLF ending and any padding. Text with no '\n' yet
                // stays in rx_line until a later tick.
                string line = rx_line.Substring(0, n).Trim();
                rx_line = rx_line.Substring(n + 1);
                string[] p = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // A reply starts with "55AA" and has at least four space-separated fields, the
                // third being the status byte in hex. Any such line ends the current wait,
                // whatever RxState was.
                if (line.StartsWith("55AA") && p.Length >= 4)
                {
                    // "55AA A1 06 hh mm ss DD MM YY FF" carries the unit's time instead of a status.
                    if (RxState == RxStateEnum.ST_WAIT_GETTIME && p[1] == "A1" && p.Length >= 10)
                    {
                        // Shown as DD/MM/YY, hh:mm:ss, the same layout that txtPCTime uses.
                        txtTOVTime.Text = p[6] + "/" + p[7] + "/" + p[8] + ", " + p[3] + ":" + p[4] + ":" + p[5];
                        RxStatus = RxStatusEnum.COMMAND_OK;
                    }
                    else
                        RxStatus = (RxStatusEnum)Convert.ToByte(p[2], 16);
                    RxState = RxStateEnum.ST_IDLE;
                }
                else if (log_started && line != "")
                {
                    // Lines that are not replies become rows only while logging is on. A row holds
                    // the serial number, the PC time, the mode name and the text.
                    dtLog.Rows.Add(++lviSN, pc_time.ToString("yyyy-MM-dd HH:mm:ss"), log_mode.ToString(), line);
                    addItems();
                }
            }
        }
        #endregion

        #region Serial-Port Control
        private void chkExceptionTimeEnable_CheckedChanged(object sender, EventArgs e)
        {
            TOV.PrintControl.ExceptTimerEnable = chkExceptionTimeEnable.Checked;
        }

        private void chkForceCarriageReturn_CheckedChanged(object sender, EventArgs e)
        {
            TOV.PrintControl.ForceCarriageReturn = chkForceCarriageReturn.Checked;
        }

        private void cmbCommandEmulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relies on the combo items being in enum order.
            TOV.PrintControl.COM1PortEmulation = (TOVStruct.PrintControlStruct.COM1PortEmulationEnum)cmbCommandEmulation.SelectedIndex;
        }

        private void nudNumChars_ValueChanged(object sender, EventArgs e)
        {
            TOV.PrintControl.NumChars = (byte)nudNumChars.Value;
        }

        private void tkbXOff_Scroll(object sender, EventArgs e)
        {
            // Maps 0..50 onto 18..192 and rounds by adding 0.5 before the cast. For example, 25
            // gives 25/50*174 + 18 + 0.5 = 105.5, which is stored as 105, and
            // update_config_struct_2_form maps 105 back to 25.
            TOV.DisplayControl.xoff = (byte)(((tkbXOff.Value / 50.0d) * (192.0d - 18.0d)) + 18.0d + 0.5);

            position_demo_text(TOV.DisplayControl.xoff, TOV.DisplayControl.yoff);
        }

        private void tkbYOff_Scroll(object sender, EventArgs e)
        {
            // Inverted mapping: position 50 gives 54.5, stored as 54, and position 0 gives 255.5,
            // stored as 255.
            TOV.DisplayControl.yoff = (byte)(((50.0d - tkbYOff.Value) / 50.0d) * (255.0d - 54.0d) + 54.0d + 0.5);

            position_demo_text(TOV.DisplayControl.xoff, TOV.DisplayControl.yoff);
        }

        private void tkbBuzzerVolume_Scroll(object sender, EventArgs e)
        {
            TOV.TOVInfo.BuzzerVolumeIndex = (byte)tkbBuzzerVolume.Value;
        }

        private void txtTOVID_Leave(object sender, EventArgs e)
        {
            string d;
            byte[] s = new byte[2];
            // Dashes are dropped, so "12-AB" and "12AB" both parse. Fewer than four characters or
            // a non-hex digit throws inside the try and leaves the ID unchanged; characters past
            // the fourth are ignored.
            d = txtTOVID.Text.Replace("-", "");
            try
            {
                s[0] = Convert.ToByte(d.Substring(0, 2), 16);
                s[1] = Convert.ToByte(d.Substring(2, 2), 16);
            }
            catch
            {
                MessageBox.Show("Invalid Hex ID.\nPlease enter valid 4-digit hex number.", "ID Errror");
                return;
            }

            // High byte first: "12AB" gives 0x12 * 256 + 0xAB = 4779.
            TOV.TOVInfo.ID = (ushort)(s[0] * 256 + s[1]);

            // The text is rewritten in the dashed form, which also drops any extra characters.
            txtTOVID.Text = BitConverter.ToString(s);
        }

        private void btnGetTIme_Click(object sender, EventArgs e)
        {
            rx_timer_start();
            RxStrBuffer = "";
            mySerialPort.WriteLine("AA55 A1 00 FFXXXXXXXXXXXXXXXXXXXXX");
            // ST_WAIT_GETTIME makes serial_receive read the A1 reply as a time rather than as a
            // status.
            RxState = RxStateEnum.ST_WAIT_GETTIME;
        }

        private void btnLoadFileTxTxt_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = (@".\");
            openFileDialog1.Title = "Load File";
            openFileDialog1.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The file text goes into txtTx unchanged; btnSend_Click later sends only the
                // command lines in it.
                using (StreamReader f = new StreamReader(openFileDialog1.FileName))
                    txtTx.Text = f.ReadToEnd();
            }
        }

        private void cmbComport_MouseClick(object sender, MouseEventArgs e)
        {
            string temp;
            string[] ports = SerialPort.GetPortNames();

            // The current choice is remembered, so after the refresh it stays selected if that
            // port still exists; otherwise the selection falls back to the placeholder at index 0.
            temp = cmbComport.SelectedItem.ToString();
            cmbComport.Items.Clear();
            cmbComport.Items.Add("Select COM..");
            foreach (string port in ports)
            {
                cmbComport.Items.Add(port);
            }
            if (cmbComport.Items.IndexOf(temp) != -1)
                cmbComport.SelectedItem = temp;
            else
                cmbComport.SelectedIndex = 0;
        }

        private void cmbComport_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The port is closed and the buttons disabled first, so a failed open or the
            // placeholder choice leaves no port in use.
            if (mySerialPort.IsOpen)
                mySerialPort.Close();
            COMM_BtnOnOff(false);
            if (cmbComport.SelectedIndex == 0)
                return;
            try
            {
                mySerialPort.PortName = cmbComport.SelectedItem.ToString();
                mySerialPort.Open();
                COMM_BtnOnOff(true);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Cannot open " + cmbComport.SelectedItem + ".\n" + exc.Message, "Port Error");
                // A change made in code does not raise SelectionChangeCommitted, so this reset
                // does not re-enter the handler.
                cmbComport.SelectedIndex = 0;
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            TOV.generate_config_cmdlines();
            // The generated lines are placed in txtTx, so the download sends exactly what is
            // shown, through the same path as a manual send.
            txtTx.Text = TOV.config_sb.ToString();
            btnSend_Click(sender, e);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // Only sets up the counters and the first state; myTimer_Tick does the sending on
            // later ticks.
            tx_strs = txtTx.Lines;
            tx_strs_lines = tx_strs.Length;
            tx_strs_linecount = 0;
            download_count = 0;
            download_error_count = 0;
            download_timeout_count = 0;
            // The lines that the download machine sends: longer than 4 and starting with "AA".
            total_config_lines = tx_strs.Count(line => line.Length > 4 && line.Substring(0, 2).Contains("AA"));
            lblStatus.ForeColor = Color.Black;
            // The port buttons stay off until the download finishes or fails.
            COMM_BtnOnOff(false);
            DownloadState = DownloadStateEnum.ST_TX_PRE;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            COMM_BtnOnOff(false);
            lblStatus.ForeColor = Color.Black;
            // The upload itself runs in myTimer_Tick, starting from ST_TX_PRE.
            UploadState = UploadStateEnum.ST_TX_PRE;
        }
        #endregion

        #region Download/Upload State Machine
        private void myTimer_Tick(object sender, EventArgs e)
        {
            // Replies are read first, so the checks below see any status that arrived during this
            // tick.
            serial_receive();

            //Rx Timeout
            if (rx_timer.count >= 1)
                rx_timer.count--;
            
            else if (RxState != RxStateEnum.ST_IDLE) {
                // Fires on the first tick after the count has reached 0, and only while a reply is
                // still awaited. With MAX_COUNT at 20, the 21st tick without a reply ends the
                // wait.
                txtRx.AppendText("Rx timeout\r\n");
                RxStatus = RxStatusEnum.COMMAND_TIMEOUT;
                RxState = RxStateEnum.ST_IDLE;
            }

            //Filter debounce
            if (key_timer.count >= 1)
                key_timer.count--;
            
            else if (f_new_key) {
                // Each keystroke reloads key_timer, so the list is rebuilt only after five ticks
                // without typing.
                f_new_key = false;
                addItems();
            }


            //Log indicator blink
            if (log_started)
            {
                if (dot_timer.count >= 1)
                    dot_timer.count--;
                else
                    dot_timer.count = dot_timer.MAX_COUNT;

                // The count runs from 5 down to 0 and is reloaded on the tick after that, so the
                // indicator toggles once every six ticks.
                if (dot_timer.count == 0)
                    lblLogIndicator.Visible = !lblLogIndicator.Visible;
            }

            //Refresh PC-Time
            pc_time = DateTime.Now;
            // btnSyncTime_Click slices the time out of this text by character position.
            txtPCTime.Text = pc_time.ToString("dd/MM/yy, HH:mm:ss");

            switch (UploadState) {
                case UploadStateEnum.ST_TX_PRE:
                    // The first upload step sends the same line that the stop branch of
                    // btnLogStart_Click sends, then waits for its reply.
                    RxState = RxStateEnum.ST_WAIT_OK;
                    UploadState = UploadStateEnum.ST_WAIT_OK_PRE;
                    rx_timer_start();
                    RxStrBuffer = "";

                    // RxStatus is reset before sending, so a status left from an earlier timeout
                    // or error is not read as the result of this reply.
                    RxStatus = RxStatusEnum.COMMAND_OK;
                    mySerialPort.WriteLine("AA55 90 02 00 00 FF");
                    break;

                case UploadStateEnum.ST_WAIT_OK_PRE:
                    // Still waiting; RxState turns idle on a reply or on timeout.
                    if (RxState != RxStateEnum.ST_IDLE)
                        break;
                    
                    if (RxStatus == RxStatusEnum.COMMAND_OK)
                        UploadState = UploadStateEnum.ST_TX;
                    else {
                        UploadState = UploadStateEnum.ST_IDLE;
                        rx_timer_stop();
                        COMM_BtnOnOff(true);
                        lblStatus.ForeColor = Color.Red;
                        if(RxStatus == RxStatusEnum.COMMAND_TIMEOUT)
                            lblStatus.Text = "Upload error: Timeout";
                        else
                            lblStatus.Text = "Upload error: Unknown config command";

                    }
                    break;

                case UploadStateEnum.ST_TX:
                    // While the state is ST_WAIT_UPLOAD, lines that are not replies collect in
                    // RxStrBuffer until a "55AA" line or the timeout ends the wait.
                    RxState = RxStateEnum.ST_WAIT_UPLOAD;
                    UploadState = UploadStateEnum.ST_WAIT_OK;
                    rx_timer_start();
                    RxStrBuffer = "";

                    RxStatus = RxStatusEnum.COMMAND_OK;
                    mySerialPort.WriteLine(" AA55 F0 00 FF");
                    break;

                case UploadStateEnum.ST_WAIT_OK:
                    // Rewritten on every tick of the wait as a running count of the "AA55"
                    // occurrences received so far.
                    lblStatus.Text = "" + Utils.CountStringOccurrences(RxStrBuffer, "AA55") + " configs uploaded.";
                    if (RxState != RxStateEnum.ST_IDLE)
                        break;
                    COMM_BtnOnOff(true);
                    UploadState = UploadStateEnum.ST_IDLE;
                    rx_timer_stop();
                    if (RxStatus == RxStatusEnum.COMMAND_OK)
                    {
                        // The reply text, plus a "Total Config Lines" line carrying this count, is
                        // wrapped in a stream for TOV.LoadConfig. A result of -1 is shown as an
                        // error, and any other result reloads the controls and moves the demo
                        // label.
                        int config_cnt = Utils.CountStringOccurrences(RxStrBuffer, "AA55");
                       
                        lblStatus.Text = "Upload done!\n" + config_cnt + " configs uploaded.";

                        //build up memory stream
                        MemoryStream mem_str = new MemoryStream();
                        StreamWriter writer = new StreamWriter(mem_str);
                        writer.Write(RxStrBuffer + "\nTotal Config Lines: " + config_cnt);
                        writer.Flush();
                        // Rewinds the stream after the flush, so the reader starts at the first
                        // character that was written.
                        mem_str.Position = 0;

                        StreamReader reader = new StreamReader(mem_str);
                       
                        //load configs from memory stream
                        if (TOV.LoadConfig(reader) == -1)
                            MessageBox.Show("Memory stream error", "Error");
                        else {
                            //reload config struct to TOVGui Form
                            update_config_struct_2_form();

                            //move the demo text to the offsets
                            position_demo_text(TOV.DisplayControl.xoff, TOV.DisplayControl.yoff);

                        }
                        mem_str.Dispose();
                        writer.Dispose();
                        reader.Dispose();
                    }
                    else
                    {
                        lblStatus.ForeColor = Color.Red;
                        // A timeout and an error status get different messages.
                        if (RxStatus == RxStatusEnum.COMMAND_TIMEOUT)
                            lblStatus.Text = "Upload error: Timeout";
                        else
                            lblStatus.Text = "Upload error: Unknown config command";
                    }

                    break;
                case UploadStateEnum.ST_IDLE: break;
                default: break;
            }

            switch (DownloadState)
            {
                case DownloadStateEnum.ST_TX_PRE:
                    // The download opens with the same line as the upload does, before its first
                    // command.
                    RxState = RxStateEnum.ST_WAIT_OK;
                    DownloadState = DownloadStateEnum.ST_WAIT_OK_PRE;
                    rx_timer_start();
                    RxStrBuffer = "";

                    RxStatus = RxStatusEnum.COMMAND_OK;
                    mySerialPort.WriteLine("AA55 90 02 00 00 FF");
                    break;

                case DownloadStateEnum.ST_WAIT_OK_PRE:
                    // Returns from the tick while waiting; the switch is the last step of the
                    // tick, so this has the same effect as break.
                    if (RxState != RxStateEnum.ST_IDLE)
                        return;
                    if (RxStatus == RxStatusEnum.COMMAND_OK)
                        DownloadState = DownloadStateEnum.ST_TX;
                    else
                    {
                        DownloadState = DownloadStateEnum.ST_IDLE;
                        rx_timer_stop();
                        COMM_BtnOnOff(true);
                        lblStatus.ForeColor = Color.Red;
                        if (RxStatus == RxStatusEnum.COMMAND_TIMEOUT)
                            lblStatus.Text = "Download error: Timeout";
                        else
                            lblStatus.Text = "Download error: Unknown config command";
                    }
                    break;

                case DownloadStateEnum.ST_TX:
                    // One line is examined per tick. A command line is sent and waited for, while
                    // any other line is skipped and the next tick examines the line after it.
                    if (tx_strs_lines != tx_strs_linecount)
                    {
                        // Uses the same test as total_config_lines: longer than four characters
                        // and "AA" in the first two.
                        if ((tx_strs[tx_strs_linecount].Length > 4) && ((tx_strs[tx_strs_linecount]).Substring(0, 2)).Contains("AA"))
                        {
                            RxState = RxStateEnum.ST_WAIT_OK;
                            DownloadState = DownloadStateEnum.ST_WAIT_OK;
                            rx_timer_start();
                            RxStrBuffer = "";

                            RxStatus = RxStatusEnum.COMMAND_OK;
                            string tx_string = tx_strs[tx_strs_linecount];
                            // The X filler at the end of the line is stripped before sending. An X in
                            // the quoted text stays.
                            tx_string = tx_string.TrimEnd('X');
                            mySerialPort.WriteLine(tx_string);

                        }
                        tx_strs_linecount++;
                    }
                    else
                    {
                        // After the last line, timeouts and error statuses are reported
                        // separately; when every reply is OK, download_count equals
                        // total_config_lines.
                        DownloadState = DownloadStateEnum.ST_IDLE;
                        RxState = RxStateEnum.ST_IDLE;
                        rx_timer_stop();
                        COMM_BtnOnOff(true);
                        if ((download_error_count > 0) || (download_timeout_count > 0))
                        {
                            lblStatus.ForeColor = Color.Red;
                            lblStatus.Text = "Download contains errors!\n" + download_timeout_count + " timeout errors, " + download_error_count + " cmd errors, " + download_count + "/" + total_config_lines + " OKs.";
                        }
                        else {
                            lblStatus.Text = "Download done!\n" + download_count + "/" + total_config_lines + " configs downloaded.";
                        }
                    }

                    break;

                case DownloadStateEnum.ST_WAIT_OK:
                    // A timeout is checked first because it also leaves RxState idle, and it must
                    // be counted as a timeout, not as a config error.
                    if (RxStatus == RxStatusEnum.COMMAND_TIMEOUT)
                    {
                        download_timeout_count++;
                        DownloadState = DownloadStateEnum.ST_TX;
                    }

                    else if (RxState == RxStateEnum.ST_IDLE)
                    {
                        DownloadState = DownloadStateEnum.ST_TX;
                        if (RxStatus != RxStatusEnum.COMMAND_OK)
                            download_error_count++;
                    }
                    // Runs once for each command line, on the tick its wait ends, before ST_TX
                    // examines the next line.
                    if (DownloadState == DownloadStateEnum.ST_TX)
                    {
                        // While no failure has happened yet, the label is written before the
                        // increment, so it shows the lines acknowledged before this one; the final
                        // summary shows the full count. After a failure, only OK replies are
                        // counted.
                        if ((download_error_count == 0) && (download_timeout_count == 0))
                        {
                            lblStatus.ForeColor = Color.Black;
                            lblStatus.Text = "" + download_count + "/" + total_config_lines + " configs downloaded.";

                            download_count++;
                        }
                        else {
                            if (RxStatus == RxStatusEnum.COMMAND_OK)
                                download_count++;
                            lblStatus.ForeColor = Color.Red;
                             lblStatus.Text =  download_count + "/" + total_config_lines + " configs downloaded.\n"
                            +download_timeout_count + " timeout errors, "+ download_error_count + " config errors.";
                        }

                    }
                    break;
                case DownloadStateEnum.ST_IDLE: break;
                // An unknown state falls back to idle.
                default: DownloadState = DownloadStateEnum.ST_IDLE; break;
            }
        }
        #endregion

        private void btnSyncTime_Click(object sender, EventArgs e)
        {
            rx_timer_start();
            RxStrBuffer = "";
            // txtPCTime has the layout dd/MM/yy, HH:mm:ss. Positions 10, 13 and 16 hold hours,
            // minutes and seconds, and 0, 3 and 6 hold day, month and year, so the line carries hh
            // mm ss DD MM YY, the order the time reply uses.
            string temp = txtPCTime.Text.Substring(10, 2) + " " + txtPCTime.Text.Substring(13, 2) + " " + txtPCTime.Text.Substring(16, 2);
            temp += " " + txtPCTime.Text.Substring(0, 2) + " " + txtPCTime.Text.Substring(3, 2) + " " + txtPCTime.Text.Substring(6, 2);
            
            // ST_WAIT_OK rather than ST_WAIT_GETTIME, so the reply is read as a status byte.
            RxState = RxStateEnum.ST_WAIT_OK;
            mySerialPort.WriteLine("AA55 A0 06 " + temp + " FF");
        }

        private void LoadConfig_MenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = (@".\");
            openFileDialog1.Title = "Load Config File";
            openFileDialog1.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                int ret;
                // A result of -1 is reported as a missing file. Otherwise ret is the number of
                // lines loaded, 0 is treated as an invalid format, and TOV.loadcfg_error_count
                // counts the rejected lines.
                if ((ret = TOV.LoadConfigFile(openFileDialog1.FileName)) == -1)
                {
                   MessageBox.Show("File not found: " + openFileDialog1.FileName, "File Error");
                    return;
                }

                //reload config struct to TOVGui Form
                update_config_struct_2_form();

                //move the demo text to the offsets
                position_demo_text(TOV.DisplayControl.xoff, TOV.DisplayControl.yoff);

                if (TOV.loadcfg_error_count == 0 && ret != 0)
                    MessageBox.Show("Done!\n" + ret + " config lines loaded successfully.", "Status");
                else if(ret != 0)
                    MessageBox.Show("Done!\n" + ret + " config lines loaded successfully.\n" +  TOV.loadcfg_error_count + " invalid config lines.", "Status");
                else
                    MessageBox.Show("Error! The file format is invalid.", "Status");

            }
        }

        private void SaveConfig_MenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = (@".\");
            saveFileDialog1.Title = "Save Config File";
            saveFileDialog1.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                TOV.generate_config_cmdlines();
                // The file holds the same lines that btnDownload_Click would send.
                File.WriteAllText(saveFileDialog1.FileName, TOV.config_sb.ToString());
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the logging controls are reset here; no stop line is written before the port
            // closes.
            if (log_started) {
                DialogResult result = MessageBox.Show("Logging is in progress. Do you want to \nstop it and proceed with this action?", "Stop Logging", MessageBoxButtons.OKCancel);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                    return;
                else
                    stop_logging();
            }

            if(mySerialPort.IsOpen)
                mySerialPort.Close();
            Close();
        }

        private void QuickStart_StripMenuItem_Click(object sender, EventArgs e)
        {
            try {
                // Opens the file with its associated program, and any failure, such as a missing
                // file, is reported in a message box.
                System.Diagnostics.Process.Start(@".\datafiles\Quick Start.pdf");
            }
            catch
            {
                MessageBox.Show("Quick Start.pdf not found.", "File Error");
            }
        }

        private void UserManul_StripMenuItem_Click(object sender, EventArgs e)
        {
            try {
                System.Diagnostics.Process.Start(@".\datafiles\TOV-340-OM.pdf");
            }
            catch
            {
                MessageBox.Show("TOV-340-OM.pdf not found.", "File Error");
            }
        }

        private void TOVConfig_StripMenuItem_Click(object sender, EventArgs e)
        {
            try {
                System.Diagnostics.Process.Start(@".\datafiles\TOVConfig_UM.pdf");
            }
            catch
            {
                MessageBox.Show("TOVConfig_UM.pdf not found.", "File Error");
            }
        }

        private void cmbLogSelect_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnLogStart_Click(object sender, EventArgs e)
        {
            // Starting sends the selected mode and stopping sends mode 00. Each waits on the
            // RxState handshake, but the reply only ends the wait and is not otherwise acted on.
            if (!log_started)
            {
                btnLogStart.Text = "Stop..";
                log_started = true;
                
                cmbLogSelect.Enabled = false;

                
                lblLogIndicator.Visible = true;

                rx_timer_start();
                RxStrBuffer = "";
                RxState = RxStateEnum.ST_WAIT_OK;
                // The mode is the list index plus one, so 00 stays the stop value. For example,
                // index 1 sends "AA55 90 02 00 02 FF".
                log_mode = (log_mode_enum)cmbLogSelect.SelectedIndex + 1;
                mySerialPort.WriteLine(String.Format("AA55 90 02 00 {0:X2} FF", (byte)log_mode));
            }
            else
            {
                btnLogStart.Text = "Start";
                log_started = false;
                cmbLogSelect.Enabled = true;

                lblLogIndicator.Visible = false;

                rx_timer_start();
                RxStrBuffer = "";
                RxState = RxStateEnum.ST_WAIT_OK;
                mySerialPort.WriteLine("AA55 90 02 00 00 FF");
            }
        }

        /// <summary>
        /// Resets only the logging controls; it writes nothing to the port.
        /// </summary>
        private void stop_logging() {
            btnLogStart.Text = "Start";
            log_started = false;
            cmbLogSelect.Enabled = true;

            lblLogIndicator.Visible = false;
        }

        private void btnLogClear_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when rows have been added since the last clear.
            if (lviSN != 0) {
                DialogResult result = MessageBox.Show("Are you sure to clear all?", "Clear Log", MessageBoxButtons.OKCancel);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                    return;
            }
            // Numbering restarts at 1 for the next row.
            lviSN = 0;
            lvLogList.Items.Clear();
            dtLog.Rows.Clear();

        }

        private void btnLogSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog
            {
                Title = "Save Log File",
                Filter = "Text Files (*.csv)|*.csv|All Files (*.*)|*.*",
                InitialDirectory = @".\"
            };
            // Exports what the list shows, so the filter and any sort order apply, with the header
            // texts as the first row.
            var headers = lvLogList.Columns.OfType<ColumnHeader>().Select(column => column.Text.Trim()).ToArray();
            var items = lvLogList.Items.OfType<ListViewItem>().Select(lvi => lvi.SubItems.OfType<ListViewItem.ListViewSubItem>().Select(si => si.Text).ToArray()).ToArray();
            string content = string.Join(",", headers) + Environment.NewLine;

            foreach (var subItemTexts in items)
                content += string.Join(",", subItemTexts) + Environment.NewLine;

            content = content.TrimEnd('\r', '\n'); // last Environment.NewLine
            if (sfd.ShowDialog()== DialogResult.OK) {
                File.WriteAllText(sfd.FileName, content);
            }
        }

        private void removeItemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each pass removes the first selected item, which moves the next selected item to
            // index 0, so n passes remove all of them.
            int n = lvLogList.SelectedIndices.Count;
            if (n > 0)
            {
                for (int i = 0; i < n; i++)
                {
                    // The row leaves dtLog too, or the next rebuild of the list would bring it back.
                    dtLog.Rows.Remove(dtLog.Rows.Cast<DataRow>().First(row => row[0].ToString() == lvLogList.SelectedItems[0].Text));
                    lvLogList.SelectedItems[0].Remove();
                }
            }
        }

        private void lvLogList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column again flips the order, and any other column starts
            // ascending.
            if (e.Column != sortColumn)
            {
                // Set the sort order to ascending by default.
                lvLogList.Sorting = SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and change it.
                if (lvLogList.Sorting == SortOrder.Ascending)
                    lvLogList.Sorting = SortOrder.Descending;
                else
                    lvLogList.Sorting = SortOrder.Ascending;
            }

            // ListViewItemComparer receives the column and the order, and Sort applies them at
            // once.
            lvLogList.ListViewItemSorter = new ListViewItemComparer(e.Column, lvLogList.Sorting);
            lvLogList.Sort();
            // The previous header gets its original text back before the arrow goes on the new
            // one.
            if(sortColumn!=-1)
                lvLogList.Columns[sortColumn].Text = col_strs[sortColumn];
            // Set the new arrow 
            if (lvLogList.Sorting == System.Windows.Forms.SortOrder.Ascending) {
                lvLogList.Columns[e.Column].Text += CHAR_UP_ARROW;
            }
            else {
            lvLogList.Columns[e.Column].Text += CHAR_DOWN_ARROW;
            }

            // Set the sort column to the new column.
            sortColumn = e.Column;
        }

        private void tabPage5_Leave(object sender, EventArgs e)
        {
            // Leaving the tab clears the arrow and the sort order, just as stop_sorting does.
            if (sortColumn != -1) {
                lvLogList.Columns[sortColumn].Text = col_strs[sortColumn];
            }
            lvLogList.Sorting = SortOrder.None;
            sortColumn = -1;

        }

        private void tabPage5_Click(object sender, EventArgs e)
        {
            stop_sorting();
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // Any column sort is cleared before the list is rebuilt from dtLog.
            stop_sorting();

            // The font is set once. A new one on every keystroke would leak its handle.
            if (txtFilter.Font.GdiCharSet != 134)
                txtFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, 134);
            
            // The rebuild itself waits for key_timer to run out in myTimer_Tick.
            key_timer.count = key_timer.MAX_COUNT;
            f_new_key = true;
        }

        /// <summary>
        /// Restores the header that carries an arrow and marks no column as sorted.
        /// </summary>
        private void stop_sorting()
        {
            if (sortColumn != -1)
            {
                lvLogList.Columns[sortColumn].Text = col_strs[sortColumn];
            }
            lvLogList.Sorting = SortOrder.None;
            sortColumn = -1;

        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components, which are disposed only on an
            // explicit Dispose and not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
     
         
    }
}
