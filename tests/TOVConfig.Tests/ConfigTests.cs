/*
 * Tests the program's configuration side: loading and saving config files through the window's
 * menus, the settings controls that feed the TOVStruct, and TOVStruct's own line generator and
 * LoadConfig parser fed straight from memory. The form tests go through FormDriver, which answers
 * each modal file dialog and message box in turn and returns the message box texts. The TOVStruct
 * tests only set the working folder first. Config lines are hex bytes starting with AA55, and the
 * good ones shown end with FF. A line starting with // is counted neither as loaded nor as
 * invalid.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace tov_vista
{
    public class ConfigTests
    {
        /// <summary>
        /// Wraps text as a stream so LoadConfig can be fed without a file on disk; ASCII encoding
        /// turns any non-ASCII character into '?'.
        /// </summary>
        static StreamReader Reader(string text)
        {
            return new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(text)));
        }

        [Fact]
        public void LoadConfig_ShowsTheFileAndCountsGoodAndInvalidLines()
        {
            using (var d = new FormDriver())
            {
                // Four data lines plus a comment line: three are expected to load and one to fail,
                // so the comment line is not counted either way. The AA55 77 line also counts as
                // an error in the parser test below.
                string file = FormDriver.TempFile("// my settings\nAA55 11 09 0A 30 02 9C 13 01 00 00 03 FF\n" +
                    "AA55 14 02 AB CD FF\nAA55 80 01 01 FF\nAA55 77 01 01 FF\n");
                // The answers are used in order: the file name goes to the open dialog, then OK
                // closes the result box; Single() also proves exactly one message box appeared.
                var texts = d.Answering(() => d.Click("LoadConfig_MenuItem"), file, "OK");
                Assert.Equal("Done!\n3 config lines loaded successfully.\n1 invalid config lines.", texts.Single());
                Assert.Equal(48, d.Get<NumericUpDown>("nudNumChars").Value);
                Assert.True(d.Get<CheckBox>("chkExceptionTimeEnable").Checked);
                Assert.Equal(1, d.Get<ComboBox>("cmbCommandEmulation").SelectedIndex);
                // Two ID bytes in the file show in the text box as hex pairs joined by a dash.
                Assert.Equal("AB-CD", d.Get<TextBox>("txtTOVID").Text);

                // A file with no config line at all gets the format error instead of a
                // loaded/invalid count.
                texts = d.Answering(() => d.Click("LoadConfig_MenuItem"), FormDriver.TempFile("no config line\n"), "OK");
                Assert.Equal("Error! The file format is invalid.", texts.Single());
            }
        }

        [Fact]
        public void SaveConfig_ThenLoadConfig_BringsTheSavedSettingsBack()
        {
            using (var d = new FormDriver())
            {
                var chars = d.Get<NumericUpDown>("nudNumChars");
                var carriageReturn = d.Get<CheckBox>("chkForceCarriageReturn");
                var xoff = d.Get<TrackBar>("tkbXOff");
                var volume = d.Get<TrackBar>("tkbBuzzerVolume");
                // Each trackbar change is followed by a raised OnScroll, because setting Value in
                // code does not raise the Scroll event the form listens to.
                chars.Value = 77;
                carriageReturn.Checked = false;
                xoff.Value = 30;
                FormDriver.Raise(xoff, "OnScroll");
                volume.Value = 2;
                FormDriver.Raise(volume, "OnScroll");
                string file = FormDriver.TempFile();
                d.Answering(() => d.Click("SaveConfig_MenuItem"), file);
                // The saved file ends with a footer giving the line count, 34 here; loading the
                // same file later reports the same 34.
                Assert.EndsWith("Total Config Lines: 34", File.ReadAllText(file));

                // The settings are moved away from the saved values so that the asserts after
                // loading can only pass if the file brought them back.
                chars.Value = 12;
                carriageReturn.Checked = true;
                xoff.Value = 0;
                FormDriver.Raise(xoff, "OnScroll");
                volume.Value = 7;
                FormDriver.Raise(volume, "OnScroll");
                var texts = d.Answering(() => d.Click("LoadConfig_MenuItem"), file, "OK");
                Assert.Equal("Done!\n34 config lines loaded successfully.", texts.Single());
                Assert.Equal(77, chars.Value);
                Assert.False(carriageReturn.Checked);
                Assert.Equal(30, xoff.Value);
                Assert.Equal(2, volume.Value);
            }
        }

        [Fact]
        public void SettingsControls_MoveTheDemoTextAndTakeTheID()
        {
            using (var d = new FormDriver())
            {
                var panel = d.Get<Panel>("pnlPreview");
                var demo = d.Get<Label>("lblDemoText");
                var xoff = d.Get<TrackBar>("tkbXOff");
                var yoff = d.Get<TrackBar>("tkbYOff");
                xoff.Value = 50;
                FormDriver.Raise(xoff, "OnScroll");
                yoff.Value = 0;
                FormDriver.Raise(yoff, "OnScroll");
                // The asserted values are the ones the form derives for the struct: trackbar 50
                // gives xoff 192, and trackbar 0 gives yoff 255.
                Assert.Equal(192, d.TOV.DisplayControl.xoff);
                Assert.Equal(255, d.TOV.DisplayControl.yoff);
                // At these settings the demo label sits flush against the panel's right and bottom
                // edges; with yoff at 50 it moves up to the top.
                Assert.Equal(panel.ClientSize.Width - demo.Width, demo.Left);
                Assert.Equal(panel.ClientSize.Height - demo.Height, demo.Top);
                yoff.Value = 50;
                FormDriver.Raise(yoff, "OnScroll");
                Assert.Equal(54, d.TOV.DisplayControl.yoff);
                Assert.Equal(0, demo.Top);

                var id = d.Get<TextBox>("txtTOVID");
                // On leaving the box, lower-case hex is shown in upper case, and the ID becomes
                // the two bytes read as one number, 0x12AB.
                id.Text = "12-ab";
                FormDriver.Raise(id, "OnLeave");
                Assert.Equal("12-AB", id.Text);
                Assert.Equal(0x12AB, d.TOV.TOVInfo.ID);
                id.Text = "12";
                // A single byte is refused with a message box, and the earlier ID stays in place.
                var texts = d.Answering(() => FormDriver.Raise(id, "OnLeave"), "OK");
                Assert.StartsWith("Invalid Hex ID.", texts.Single());
                Assert.Equal(0x12AB, d.TOV.TOVInfo.ID);
            }
        }

        [Fact]
        public void GeneratedConfigLines_LoadBackToTheSameSettings()
        {
            // Needed because the program reads its datafiles/ folder relative to the current
            // directory, even when no form is created.
            FormDriver.RunFromProgramFolder();
            var saved = new TOVStruct();
            saved.DisplayControl.CharSize = TOVStruct.DisplayControlStruct.CharSizeEnum.Large;
            saved.PrintControl.ScrollTimerEnable = true;
            saved.PrintControl.Formatting = TOVStruct.PrintControlStruct.FormattingEnum.Right;
            saved.Exception[3].Str = "MY TEXT";
            saved.Exception[3].Enable = false;
            saved.ExceptionValue[3] = new byte[] { 0x01, 0x23, 0x45, 0x67 };
            saved.Exception[15].ValueMatch = TOVStruct.ExceptionStruct.ValueMatchEnum.Equal;
            saved.TOVInfo.StartupString = "HELLO THERE";
            saved.TOVInfo.ID = 0xBEEF;
            saved.TOVInfo.BuzzerVolumeIndex = 4;
            saved.POSCom1.Baud = TOVStruct.POSCom1_Struct.BaudEnum.bps9600_auto;
            saved.POSCom1.Parity = TOVStruct.POSCom1_Struct.ParityEnum.OddEven;
            saved.POSCom1.DataBits = TOVStruct.POSCom1_Struct.DataBitsEnum.bit7;
            saved.POSCom1.SWFlowControl = TOVStruct.POSCom1_Struct.SWFlowControlEnum.XOnXOff;
            saved.ProgCom2.Parity = TOVStruct.ProgCom2_Struct.ParityEnum.OddEven;
            saved.Alarm2_Control.Enable = true;
            saved.Alarm1_Control.DrawerOpeningTime = 99;
            saved.Log.PCLogType = TOVStruct.LogStruct.PCLogTypeEnum.Transaction;
            // Fills config_sb with the config lines for every setting, the same text that saving
            // writes.
            saved.generate_config_cmdlines();

            var loaded = new TOVStruct();
            // LoadConfig returns the number of lines it applied; errors are counted separately in
            // loadcfg_error_count.
            Assert.Equal(34, loaded.LoadConfig(Reader(saved.config_sb.ToString())));
            Assert.Equal(0, loaded.loadcfg_error_count);
            Assert.Equal(saved.DisplayControl, loaded.DisplayControl);
            Assert.Equal(saved.PrintControl, loaded.PrintControl);
            Assert.Equal(saved.Exception, loaded.Exception);
            Assert.Equal(saved.ExceptionValue, loaded.ExceptionValue);
            // Besides the raw bytes, loading also fills a float form of each exception value; it
            // is checked to 6 decimal places.
            Assert.Equal(12345.67, loaded.fExceptionValue[3], 6);
            Assert.Equal(saved.TOVInfo, loaded.TOVInfo);
            Assert.Equal(saved.POSCom1, loaded.POSCom1);
            Assert.Equal(saved.ProgCom2, loaded.ProgCom2);
            Assert.Equal(saved.Alarm1_Control, loaded.Alarm1_Control);
            Assert.Equal(saved.Alarm2_Control, loaded.Alarm2_Control);
            Assert.Equal(saved.Log, loaded.Log);
        }

        [Fact]
        public void LoadConfig_AppliesGoodLines_DropsNonHexOnes_AndCountsTheRestAsErrors()
        {
            FormDriver.RunFromProgramFolder();
            var tov = new TOVStruct();
            // Of these eight lines, only the AA55 13 line and the lower-case aa55 73 line load.
            // The line with the non-hex 1G is dropped without being counted. The unknown 77
            // opcode, the short line without FF, the unclosed quote and the bare AA55 make up the
            // 4 errors.
            int count = tov.LoadConfig(Reader("// comment\n" +
                "AA55 13 01 05 FF\n" +
                "aa55 73 01 07 FF\n" +
                "AA55 02 02 1G 20 FF\n" +
                "AA55 77 01 01 FF\n" +
                "AA55 11 09 0A\n" +
                "AA55 12 18 \"NO END FF\n" +
                "AA55\n"));
            Assert.Equal(2, count);
            Assert.Equal(4, tov.loadcfg_error_count);
            Assert.Equal(5, tov.PrintControl.SkipChars);
            Assert.Equal(7, tov.PrintControl.MinChars);
            Assert.Equal(21, tov.DisplayControl.xoff);
            Assert.Equal(10, tov.PrintControl.NumLines);
        }

        [Fact]
        public void RawBytes_DecodeByTheirRules()
        {
            FormDriver.RunFromProgramFolder();
            var tov = new TOVStruct();
            // The return count is not needed here; only the decoded fields are checked.
            tov.LoadConfig(Reader("AA55 50 02 15 10 FF\nAA55 70 01 05 FF\n"));
            // The autobaud flag wins over the baud index; parity code 1 means 8 data bits.
            Assert.Equal(TOVStruct.POSCom1_Struct.BaudEnum.bps9600_auto, tov.POSCom1.Baud);
            Assert.Equal(TOVStruct.POSCom1_Struct.ParityEnum.OddEven, tov.POSCom1.Parity);
            Assert.Equal(TOVStruct.POSCom1_Struct.DataBitsEnum.bit8, tov.POSCom1.DataBits);
            // A raw volume between table values takes the highest index not above it.
            Assert.Equal(3, tov.TOVInfo.BuzzerVolumeIndex);
        }
    }
}
