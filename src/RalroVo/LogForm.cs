/*
 * Shows the log of the current duplicate database as a Date, Action and File list, reloaded each
 * time the form becomes visible.
 */
using System;
using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// Lists the logged actions of the current search.
    /// </summary>
    public class LogForm : DialogForm
    {
        private readonly ApplicationObject AppObject;
        public readonly ListView LogListView = new ListView { View = View.Details, Width = 600, Height = 300, FullRowSelect = true };

        public LogForm(ApplicationObject ao) : base("Log")
        {
            AppObject = ao;
            LogListView.Columns.Add("Date", 130);
            LogListView.Columns.Add("Action", 120);
            LogListView.Columns.Add("File", 340);
            Add(LogListView);
            AddButton("Close", DialogResult.Cancel);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Clearing first keeps a reopened form from listing entries twice; with no
                // database the list stays empty.
                LogListView.Items.Clear();
                if (AppObject.CurrentAppDatabases.DuplicateDB == null)
                {
                    return;
                }
                // LogSettings decides the order. Each entry is a time, an action and a file, and
                // the time is shown in the current culture's short date and time format.
                foreach (var entry in AppObject.CurrentAppDatabases.DuplicateDB.LoadLog(AppObject.appSettings.LogSettings.IsLogDescending))
                {
                    LogListView.Items.Add(new ListViewItem(new[] { entry.Item1.ToString("g"), entry.Item2, entry.Item3 }));
                }
            }
        }
    }
}
