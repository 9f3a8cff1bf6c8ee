using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tov_vista
{
    /// <summary>
    /// Drives the program's window as a user would: the form's own controls, menus and dialogs.
    /// </summary>
    class FormDriver : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        public readonly TOVConfig Form;

        /// <summary>The program runs from the folder that holds datafiles/.</summary>
        public static void RunFromProgramFolder()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        public FormDriver()
        {
            RunFromProgramFolder();
            Form = new TOVConfig();
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(TOVConfig).GetField(name, Any).GetValue(Form);
        }

        public TOVStruct TOV { get { return Get<TOVStruct>("TOV"); } }

        /// <summary>Raises a control's event as a user's action would, e.g. Raise(tkb, "OnScroll").</summary>
        public static void Raise(object control, string onMethod, EventArgs e = null)
        {
            control.GetType().GetMethod(onMethod, Any).Invoke(control, new object[] { e ?? EventArgs.Empty });
        }

        public void Click(string name)
        {
            object item = Get<object>(name);
            if (item is ToolStripItem)
                ((ToolStripItem)item).PerformClick();
            else
            {
                Assert.True(((Control)item).Enabled, name + " is disabled");
                Raise(item, "OnClick");
            }
        }

        /// <summary>Drops the port list down, which refreshes it, and chooses the port.</summary>
        public void ChoosePort(string port)
        {
            var cmb = Get<ComboBox>("cmbComport");
            Raise(cmb, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            cmb.SelectedItem = port;
            Raise(cmb, "OnSelectionChangeCommitted");
        }

        /// <summary>
        /// Runs the action while answering its modal dialogs in turn: a file dialog gets the next
        /// answer as its file name, a message box has the button with the answer's text clicked.
        /// Returns the message boxes' texts.
        /// </summary>
        public List<string> Answering(Action action, params string[] answers)
        {
            var texts = new List<string>();
            var queue = new Queue<string>(answers);
            var handled = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!dialog.Modal || !dialog.Visible || handled.Contains(dialog) || queue.Count == 0)
                        continue;
                    handled.Add(dialog);
                    string answer = queue.Dequeue();
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", Any);
                    if (text != null)
                    {
                        texts.Add((string)text.GetValue(dialog));
                        dialog.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
                        continue;
                    }
                    object fileDialog = dialog.GetType().GetField("owner", Any).GetValue(dialog);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(fileDialog)).Text = answer;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(fileDialog)).PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Empty(queue);
            return texts;
        }

        /// <summary>Lets the window run (its timer, the port) until done() or the time is up.</summary>
        public static bool Pump(Func<bool> done, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static string TempFile(string content = null)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            if (content != null)
                File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            if (!Form.IsDisposed)
            {
                Get<System.IO.Ports.SerialPort>("mySerialPort").Close();
                Form.Dispose();
            }
        }
    }

    /// <summary>
    /// The unit stand-in (stubs/tov_unit.py) at the far end of a pty, for the tests of the serial link.
    /// </summary>
    class UnitStandIn : IDisposable
    {
        readonly Process process;
        public readonly string Port;
        public readonly string Fifo;

        public UnitStandIn()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "tov_unit.py")))
                dir = Path.GetDirectoryName(dir);
            process = Process.Start(new ProcessStartInfo("python3", "stubs/tov_unit.py")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            Port = process.StandardOutput.ReadLine().Substring("port: ".Length);
            Fifo = process.StandardOutput.ReadLine().Substring("print text FIFO: ".Length);
        }

        public void Signal(string name)
        {
            Process.Start("kill", "-" + name + " " + process.Id).WaitForExit();
        }

        /// <summary>Gives the unit lines of print text, as the POS would.</summary>
        public void Print(params string[] lines)
        {
            using (var fifo = new StreamWriter(new FileStream(Fifo, FileMode.Open, FileAccess.Write)))
                fifo.Write(string.Join("\n", lines) + "\n");
        }

        public void Dispose()
        {
            Signal("CONT");
            Signal("TERM");
            process.WaitForExit(5000);
        }
    }
}
