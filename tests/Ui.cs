/*
 * Base for window tests: each test writes the server data file, signs in, opens the main window
 * and then works its grids, tool strips and dialogs through these helpers. Grid helpers read the
 * DataGridView inside a GridControl, and most actions pump messages with Application.DoEvents so
 * their effects show before the next check. Tests run one at a time, which these static helpers
 * and the shared Application.OpenForms rely on, and Dispose closes every window so the next test
 * starts empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Regent;
using Regent.FgsForms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torvoza.Eip.Tests
{
    /// <summary>
    /// Writes the server's data and drives the program's windows as a user would.
    /// </summary>
    public abstract class Ui : IDisposable
    {
        /// <summary>
        /// Read once when the type is first used, so the data shift and every test's expected dates
        /// agree even if a run passes midnight.
        /// </summary>
        protected static readonly DateTime Today = DateTime.Today;

        /// <summary>
        /// Writes the shipped data with its dates moved so that the day it was written is today,
        /// after the test's own change.
        /// </summary>
        protected static void WriteData(Action<DataSet> change = null)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            var data = new DataSet();
            // The stub data sits four folders above the test binaries.
            data.ReadXml(Path.Combine(folder, @"../../../../stubs/Server/ServerData.xml"), XmlReadMode.ReadSchema);
            // Number of days from the day the shipped data was written to today; if today is 10
            // days later, shift is 10 and every date moves 10 days forward, or back if negative.
            int shift = (Today - new DateTime(2026, 12, 14)).Days;
            foreach (DataTable table in data.Tables)
                foreach (DataColumn column in table.Columns.Cast<DataColumn>().Where(c => c.DataType == typeof(DateTime)))
                    foreach (DataRow row in table.Rows)
                        row[column] = ((DateTime)row[column]).AddDays(shift);
            // Runs after the shift, so dates a test sets are kept as written.
            change?.Invoke(data);
            // Written beside the test binaries with its schema, matching how the shipped copy is
            // read.
            data.WriteXml(Path.Combine(folder, "ServerData.xml"), XmlWriteMode.WriteSchema);
        }

        protected static void SetOption(DataSet data, string name, string value)
        {
            // Changes only the first row with that name and throws if no row matches.
            data.Tables["Option"].Select("Name = '" + name + "'")[0]["Value"] = value;
        }

        /// <summary>Signs in as the start does and opens the main window with 业务提醒 in it.</summary>
        protected static FormAlert Open(string user = "admin")
        {
            // Sign-in must come before MainConsole is built.
            GlobalRegent.SignIn(user);
            var main = new MainConsole();
            main.Show();
            // Lets the main window finish loading; Single then throws unless exactly one 业务提醒
            // window is open.
            Application.DoEvents();
            return main.MdiChildren.OfType<FormAlert>().Single();
        }

        /// <summary>The windows that 业务提醒 opened beside itself.</summary>
        protected static Form[] Opened(Form alert)
        {
            return alert.MdiParent.MdiChildren.Where(f => f != alert).ToArray();
        }

        protected static IEnumerable<Control> All(Control control)
        {
            // Depth first: each control comes before its own children.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        protected static T Find<T>(Control form, string name) where T : Control
        {
            // Searches all descendants and throws unless exactly one control has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        protected static DataGridView Cells(Control form, string grid)
        {
            return (DataGridView)Find<GridControl>(form, grid).Controls[0];
        }

        /// <summary>The shown rows, each as its cells' text joined by spaces.</summary>
        protected static string[] Rows(Control form, string grid)
        {
            // Pending updates are processed first so the text reflects the latest data.
            Application.DoEvents();
            return Cells(form, grid).Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToArray();
        }

        protected static string[] Headers(Control form, string grid)
        {
            return Cells(form, grid).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
        }

        /// <summary>Selects a row of a grid.</summary>
        protected static void Select(Control form, string grid, int row)
        {
            DataGridView cells = Cells(form, grid);
            cells.CurrentCell = cells.Rows[row].Cells[0];
            Application.DoEvents();
        }

        protected static void DoubleClick(Control form, string grid, int row)
        {
            Select(form, grid, row);
            // DataGridView has no public way to raise the event, so its protected handler is
            // called.
            Raise(Cells(form, grid), "OnCellDoubleClick", new DataGridViewCellEventArgs(0, row));
        }

        protected static void ClickCell(Control form, string grid, int row, int column)
        {
            Raise(Cells(form, grid), "OnCellContentClick", new DataGridViewCellEventArgs(column, row));
        }

        protected static void Raise(Control control, string method, EventArgs e)
        {
            // Picks the non-public instance method taking exactly the argument's runtime type.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>Clicks a tool strip button.</summary>
        protected static void Press(Control form, string item)
        {
            // Throws unless exactly one item in all the form's tool strips has the name.
            All(form).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Name == item).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the action, answering each message box (its text is returned) and saving a file
        /// dialog as the file given.
        /// </summary>
        protected static List<string> Answer(Action action, string file = null)
        {
            var messages = new List<string>();
            // A Windows Forms timer ticks on the UI thread, including inside a modal dialog's
            // loop, so it can close dialogs while the action waits on them.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Message boxes are known by type name, and their text is read from a private
                    // field.
                    if (dialog.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                        dialog.Close();
                    }
                    else
                    {
                        // Any other modal dialog is taken as the save dialog: the file name goes
                        // into the box showing a .csv name, then Save is clicked.
                        All(dialog).OfType<ComboBox>().Single(c => c.Text.EndsWith(".csv")).Text = file;
                        All(dialog).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                    }
                }
            };
            timer.Start();
            action();
            // Dialogs opened after the action returns are not answered.
            timer.Dispose();
            return messages;
        }

        public void Dispose()
        {
            // Copied first because disposing a form changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
        }
    }
}
