using System;
using System.Globalization;
using System.Windows.Forms;
using Xunit;

namespace tov_vista
{
    public class SerialLinkTests
    {
        [Fact]
        public void Download_ThenUpload_GivesTheSameSettings()
        {
            using (var unit = new UnitStandIn())
            using (var d = new FormDriver())
            {
                // The download button stays disabled until a port is chosen.
                Assert.False(d.Get<Button>("btnDownload").Enabled);
                d.ChoosePort(unit.Port);
                var status = d.Get<Label>("lblStatus");
                var chars = d.Get<NumericUpDown>("nudNumChars");
                // Puts known text into Exception[0] before the download, so the upload can show it
                // came back from the unit.
                d.Answering(() => d.Click("LoadConfig_MenuItem"), FormDriver.TempFile("AA55 20 13 01 01 00 00 00 00 00 \"EXCHANGE\" FF\n"), "OK");
                chars.Value = 66;
                d.Click("btnDownload");
                Assert.True(FormDriver.Pump(() => status.Text.StartsWith("Download"), 30000), status.Text);
                Assert.Equal("Download done!\n34/34 configs downloaded.", status.Text);

                // Changing the value after the download means the final 66 can only come from the
                // unit's upload.
                chars.Value = 11;
                d.Click("btnUpload");
                Assert.True(FormDriver.Pump(() => status.Text.StartsWith("Upload"), 10000), status.Text);
                Assert.Equal("Upload done!\n34 configs uploaded.", status.Text);
                Assert.Equal(66, chars.Value);
                Assert.Equal("EXCHANGE", d.TOV.Exception[0].Str);
            }
        }

        [Fact]
        public void GetTime_ShowsTheUnitClock_AndSyncTimeSetsItToThePCs()
        {
            using (var unit = new UnitStandIn())
            using (var d = new FormDriver())
            {
                d.ChoosePort(unit.Port);
                var unitTime = d.Get<TextBox>("txtTOVTime");
                d.Click("btnGetTIme");
                Assert.True(FormDriver.Pump(() => unitTime.Text != ""));
                Assert.StartsWith("01/01/00, 00:00:", unitTime.Text);

                var rx = d.Get<TextBox>("txtRx");
                d.Click("btnSyncTime");
                // Waits until the unit's reply to the sync appears in the received-text box.
                Assert.True(FormDriver.Pump(() => rx.Text.Contains("55AA A0 03 FF")), rx.Text);
                unitTime.Text = "";
                d.Click("btnGetTIme");
                Assert.True(FormDriver.Pump(() => unitTime.Text != ""));
                DateTime shown = DateTime.ParseExact(unitTime.Text, "dd/MM/yy, HH:mm:ss", CultureInfo.InvariantCulture);
                // The range of -1 to 3 seconds covers truncated seconds and the time taken by the
                // round trip.
                Assert.InRange((DateTime.Now - shown).TotalSeconds, -1, 3);
            }
        }

        [Fact]
        public void SendingALoadedFile_WithAnUnknownOpcode_ReportsOneCmdError()
        {
            using (var unit = new UnitStandIn())
            using (var d = new FormDriver())
            {
                d.ChoosePort(unit.Port);
                // CRLF line endings are accepted. The 99 line is the one expected to be refused by
                // the unit, which leaves 2 of 3 OK.
                string file = FormDriver.TempFile("AA55 02 02 20 40 FF\r\nAA55 99 01 00 FF\r\nAA55 14 02 12 34 FF\r\n");
                d.Answering(() => d.Click("btnLoadFileTxTxt"), file);
                d.Click("btnSend");
                var status = d.Get<Label>("lblStatus");
                Assert.True(FormDriver.Pump(() => status.Text.StartsWith("Download contains"), 10000), status.Text);
                Assert.Equal("Download contains errors!\n0 timeout errors, 1 cmd errors, 2/3 OKs.", status.Text);
            }
        }

        [Fact]
        public void Download_ToAUnitThatDoesNotAnswer_TimesOut()
        {
            using (var unit = new UnitStandIn())
            using (var d = new FormDriver())
            {
                d.ChoosePort(unit.Port);
                unit.Signal("STOP");
                d.Click("btnDownload");
                var status = d.Get<Label>("lblStatus");
                Assert.True(FormDriver.Pump(() => status.Text.StartsWith("Download error"), 10000), status.Text);
                Assert.Equal("Download error: Timeout", status.Text);
                // After the timeout the button is enabled again, so another download can be tried.
                Assert.True(d.Get<Button>("btnDownload").Enabled);
            }
        }
    }
}
