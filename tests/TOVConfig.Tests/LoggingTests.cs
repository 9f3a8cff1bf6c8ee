using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tov_vista
{
    public class LoggingTests
    {
        /// <summary>
        /// Returns the sub-item texts of a row; the saved header shows the columns are No., Time,
        /// Type and Record.
        /// </summary>
        static string[] Row(ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        /// <summary>Clicks Start or Stop and waits for the unit's answer.</summary>
        static void StartOrStop(FormDriver d)
        {
            d.Click("btnLogStart");
            // ST_IDLE means the unit's reply has been handled; Pump returns false after its
            // default 5 seconds, which fails the test.
            Assert.True(FormDriver.Pump(() => d.Get<object>("RxState").ToString() == "ST_IDLE"));
        }

        [Fact]
        public void Logging_TurnsTheUnitsRecordsIntoRowsOfTheChosenType()
        {
            using (var unit = new UnitStandIn())
            using (var d = new FormDriver())
            {
                d.ChoosePort(unit.Port);
                var list = d.Get<ListView>("lvLogList");
                StartOrStop(d);
                Assert.Equal("Stop..", d.Get<Button>("btnLogStart").Text);
                unit.Print("VOID 1.00", "NOSALE");
                Assert.True(FormDriver.Pump(() => list.Items.Count == 2));
                StartOrStop(d);
                unit.Print("NOT LOGGED");
                // A condition that is never true just runs the message loop for 300 ms, giving a
                // stopped logger time to add a wrong row; the false result is ignored.
                FormDriver.Pump(() => false, 300);
                Assert.Equal(2, list.Items.Count);

                // Rows logged before this keep their Exception type, and numbering carries on at 3
                // after the restart with the new type.
                d.Get<ComboBox>("cmbLogSelect").SelectedIndex = 1;
                StartOrStop(d);
                unit.Print("TOTAL 5.00");
                Assert.True(FormDriver.Pump(() => list.Items.Count == 3));
                // Column 1, the time, is skipped here because it changes from run to run; it is
                // checked on its own below against the clock.
                Assert.Equal(new[] { "1", "Exception", "VOID 1.00" }, Row(list.Items[0]).Where((c, i) => i != 1));
                Assert.Equal(new[] { "2", "Exception", "NOSALE" }, Row(list.Items[1]).Where((c, i) => i != 1));
                Assert.Equal(new[] { "3", "Transaction", "TOTAL 5.00" }, Row(list.Items[2]).Where((c, i) => i != 1));
                DateTime time = DateTime.ParseExact(Row(list.Items[2])[1], "yyyy-MM-dd HH:mm:ss", null);
                Assert.InRange((DateTime.Now - time).TotalSeconds, 0, 5);

                // Cancel on the close prompt keeps the window open; logging was left running on
                // purpose so that the prompt appears.
                var texts = d.Answering(() => d.Click("closeToolStripMenuItem"), "Cancel");
                Assert.StartsWith("Logging is in progress.", texts.Single());
                Assert.True(d.Form.Visible);
            }
        }

        [Fact]
        public void LogList_FiltersSortsRemovesSavesAndClears()
        {
            using (var unit = new UnitStandIn())
            using (var d = new FormDriver())
            {
                d.ChoosePort(unit.Port);
                d.Get<TabControl>("tabControl1").SelectedTab = d.Get<TabPage>("tabPage5");
                var list = d.Get<ListView>("lvLogList");
                StartOrStop(d);
                unit.Print(Enumerable.Range(1, 10).Select(i => "ITEM " + i).Concat(new[] { "VOID 2.00" }).ToArray());
                Assert.True(FormDriver.Pump(() => list.Items.Count == 11));
                StartOrStop(d);

                var filter = d.Get<TextBox>("txtFilter");
                // The filter is applied a little later rather than at once, so the count is waited
                // for with Pump.
                filter.Text = "VOID";
                Assert.True(FormDriver.Pump(() => list.Items.Count == 1));
                Assert.Equal("VOID 2.00", Row(list.Items[0])[3]);
                filter.Text = "";
                Assert.True(FormDriver.Pump(() => list.Items.Count == 11));

                // The first click on column 0 sorts ascending and adds ▲ to the header; the second
                // click sorts descending with ▼.
                FormDriver.Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
                Assert.Equal("No. \u25B2", list.Columns[0].Text);
                Assert.Equal(Enumerable.Range(1, 11).Select(i => i.ToString()), list.Items.Cast<ListViewItem>().Select(i => i.Text));
                FormDriver.Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
                Assert.Equal("No. \u25BC", list.Columns[0].Text);
                Assert.Equal("11", list.Items[0].Text);
                Assert.Equal("1", list.Items[10].Text);

                // Removing the top row (number 11, the VOID line) leaves 10 rows headed by number
                // 10.
                list.Items[0].Selected = true;
                d.Click("removeItemToolStripMenuItem");
                Assert.Equal(10, list.Items.Count);
                Assert.Equal("10", list.Items[0].Text);

                string file = FormDriver.TempFile();
                d.Answering(() => d.Click("btnLogSave"), file);
                string[] lines = File.ReadAllLines(file);
                // A header plus 10 rows in the order shown; the header keeps the sort arrow, and
                // fields are separated by commas.
                Assert.Equal(11, lines.Length);
                Assert.Equal("No. \u25BC,Time,Type,Record", lines[0]);
                Assert.EndsWith(",Exception,ITEM 10", lines[1]);
                Assert.StartsWith("1,", lines[10]);
                filter.Text = "VOID";
                // VOID 2.00 was the removed row, so the filter now matches nothing; f_new_key
                // going false marks that the filter has run.
                Assert.True(FormDriver.Pump(() => !d.Get<bool>("f_new_key")));
                Assert.Empty(list.Items);

                var texts = d.Answering(() => d.Click("btnLogClear"), "OK");
                Assert.Equal("Are you sure to clear all?", texts.Single());
                Assert.Empty(list.Items);
            }
        }
    }
}
