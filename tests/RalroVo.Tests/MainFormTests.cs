using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalroVo.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Creates the main window with a fresh data folder and lets Load and Shown run, closing
        /// every modal dialog that the start shows.
        /// </summary>
        public static MainForm Start(Func<Form, bool> onDialog = null)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", TestImages.NewFolder());
            MainForm form = new MainForm();
            bool shown = false;
            form.Shown += (s, e) => shown = true;
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToList())
                {
                    if (onDialog == null || !onDialog(dialog))
                        dialog.DialogResult = DialogResult.OK;
                }
            };
            closer.Start();
            form.Show();
            Pump(() => shown);
            closer.Stop();
            return form;
        }

        /// <summary>
        /// Closes the window, answering "don't save" to the prompt about an unsaved search.
        /// </summary>
        public static void Close(MainForm form)
        {
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToList())
                    dialog.DialogResult = DialogResult.No;
            };
            closer.Start();
            form.Close();
            closer.Stop();
            // The dialogs MainForm keeps are disposed while it is still alive: Mono's finalizer of
            // a dialog that was shown with an owner lays out that owner again.
            foreach (FieldInfo field in typeof(MainForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => typeof(Form).IsAssignableFrom(f.FieldType)))
                ((Form)field.GetValue(form))?.Dispose();
            form.Dispose();
        }

        /// <summary>
        /// Answers Mono's open or save file dialog with the path; false for any other dialog and
        /// for one not yet shown. The click runs after the caller's timer tick, which can then
        /// answer a box that it opens.
        /// </summary>
        public static bool AnswerFileDialog(Form dialog, string path)
        {
            Button accept = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
            ComboBox name = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (accept == null || name == null || !dialog.IsHandleCreated)
                return false;
            name.Text = path;
            dialog.BeginInvoke((Action)accept.PerformClick);
            return true;
        }

        /// <summary>
        /// The texts a dialog shows, its own fields included (Mono's message box draws its text).
        /// </summary>
        public static string DialogText(Form dialog)
        {
            var fields = dialog.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(string));
            return string.Join("|", fields.Select(f => (string)f.GetValue(dialog)).Concat(new[] { dialog.Text }));
        }

        public static void Pump(Func<bool> until, int seconds = 60)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!until())
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                if (sw.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException();
            }
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void ProgramStartsInTheTrialStateOnTheFrontPage()
        {
            bool trialShown = false;
            MainForm form = Start(d => { trialShown |= d is TrialForm; return false; });
            try
            {
                Assert.True(trialShown);
                Assert.StartsWith("RalroVo", form.Text);
                Assert.True(Get<ToolStripMenuItem>(form, "registerToolStripMenuItem").Available);
                Assert.True(Get<ToolStripButton>(form, "BuyButton").Visible);
                Assert.Same(Get<TabPage>(form, "frontPage"), Get<TabControl>(form, "MainTabControl").SelectedTab);
                Assert.True(Get<Label>(form, "PerformSearchLabel").Visible);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
