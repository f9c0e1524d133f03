/*
 * A modeless tool window that lists the images under a chosen folder which appear in none of the
 * current duplicate groups. Find reads the application's duplicate groups and search parameter at
 * that moment. It walks the folder with TSearchFiles using the search's type and hidden-file
 * options, and removes every path already in a group. ShowAndSearch lets other code fill in the
 * folder, show the window and run Find in one step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FentaVex.Controls;

namespace RalroVo
{
    /// <summary>
    /// Lists the images in a folder that have no duplicate in the current search. It hides rather
    /// than closes, so that it can be shown again.
    /// </summary>
    public class UniqueFinderForm : DialogForm
    {
        private readonly ApplicationObject AppObject;
        public readonly TextBox FolderTextBox = new TextBox { Width = 340 };
        public readonly ListBox ResultListBox = new ListBox { Width = 420, Height = 220, HorizontalScrollbar = true };
        private readonly Label countLabel;

        public UniqueFinderForm(ApplicationObject ao) : base("Unique files finder")
        {
            AppObject = ao;
            AddLabel("Folder:");
            FlowLayoutPanel folderPanel = Add(new FlowLayoutPanel { AutoSize = true, WrapContents = false });
            Button browseButton = new Button { Text = "...", Width = 30 };
            browseButton.Click += (s, e) =>
            {
                // The current text is the chooser's starting folder; a null result leaves the text
                // as it was.
                string folder = FolderChooser.ChooseFolder(FolderTextBox.Text);
                if (folder != null)
                    FolderTextBox.Text = folder;
            };
            folderPanel.Controls.AddRange(new Control[] { FolderTextBox, browseButton });
            Add(ResultListBox);
            countLabel = AddLabel("");
            AddButton("Close", DialogResult.Cancel).Click += (s, e) => Hide();
            AddButton("Find", DialogResult.None, true).Click += (s, e) => Search();
        }

        /// <summary>
        /// The images under the folder, of the search's types, that are in no group.
        /// </summary>
        public List<string> FindUniqueFiles(string folder)
        {
            // Both sides go through GetFullPath and compare case-insensitively, so "C:\Pics\a.JPG"
            // in a group hides "c:\pics\a.jpg" found by the walk.
            HashSet<string> grouped = new HashSet<string>(AppObject.duplicateGroups.GetAllRecords().Select(r => Path.GetFullPath(r.name)), StringComparer.OrdinalIgnoreCase);
            // These locals only fill the walk's ref parameters; their values afterwards are not
            // read.
            bool canceled = false;
            long prc = 0;
            string current = "";
            List<TFileRecord> files = new TSearchFiles().GetFilesRecursive(folder, AppObject.searchParameter.IsSearchHidden, ref canceled, ref prc, ref current, AppObject.searchParameter);
            return files.Select(f => f.name).Where(n => !grouped.Contains(Path.GetFullPath(n))).OrderBy(n => n).ToList();
        }

        public void Search()
        {
            ResultListBox.Items.Clear();
            // An empty or nonexistent path stops here, after the old results were already cleared.
            if (!Directory.Exists(FolderTextBox.Text))
            {
                countLabel.Text = "Please choose a folder.";
                return;
            }
            List<string> unique = FindUniqueFiles(FolderTextBox.Text);
            ResultListBox.Items.AddRange(unique.ToArray());
            countLabel.Text = string.Format("{0} files without a duplicate", unique.Count);
        }

        public void ShowAndSearch(string folder)
        {
            FolderTextBox.Text = folder;
            // Shown with Show(Owner) only when hidden; when already visible, only the results are
            // refreshed.
            if (!Visible)
                Show(Owner);
            Search();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user is turned into a hide; closing by the owner or at
            // application exit still closes and disposes the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
