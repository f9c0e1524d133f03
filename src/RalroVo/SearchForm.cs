/*
 * Two dialogs edit a SearchParameter: SearchForm edits the folder list, and SearchSettingFormAlt
 * edits the types, similarity, minimum size, hidden-file and EXIF options. Each refills its
 * controls from the parameter whenever it becomes visible. Each writes the parameter only from its
 * accepting button, so Cancel drops every edit made since the form was shown. SearchForm opens the
 * settings dialog from its Settings button and leaves that dialog's saving to it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FentaVex.Controls;

namespace RalroVo
{
    /// <summary>
    /// Picks the folders to search, then starts the search with OK; the settings button opens the
    /// search settings.
    /// </summary>
    public class SearchForm : DialogForm
    {
        /// <summary>
        /// Written only by Accept; until then, added or removed folders live only in the list box.
        /// </summary>
        private readonly SearchParameter searchParameter;
        public readonly ListBox FolderListBox = new ListBox { Width = 420, Height = 160, HorizontalScrollbar = true };

        public SearchForm(SearchParameter sp, SearchSettingFormAlt settingForm) : base("New search")
        {
            searchParameter = sp;
            AddLabel("Folders to search:");
            Add(FolderListBox);
            FlowLayoutPanel folderButtons = Add(new FlowLayoutPanel { AutoSize = true });
            Button addButton = new Button { Text = "Add folder...", AutoSize = true };
            // AddFolder ignores a null or empty folder and one already listed, so a chooser that
            // returns nothing adds no row.
            addButton.Click += (s, e) => AddFolder(FolderChooser.ChooseFolder(null));
            Button removeButton = new Button { Text = "Remove", AutoSize = true };
            removeButton.Click += (s, e) => { if (FolderListBox.SelectedIndex >= 0) FolderListBox.Items.RemoveAt(FolderListBox.SelectedIndex); };
            Button settingsButton = new Button { Text = "Settings...", AutoSize = true };
            settingsButton.Click += (s, e) => settingForm.ShowDialog(this);
            folderButtons.Controls.AddRange(new Control[] { addButton, removeButton, settingsButton });
            AddButton("Cancel", DialogResult.Cancel);
            // Passed DialogResult.None, so the dialog closes only when Accept sets OK after its
            // check passes.
            AddButton("Search", DialogResult.None, true).Click += (s, e) => Accept();
        }

        public void AddFolder(string folder)
        {
            // Items.Contains compares by string equality, so a path that differs only in letter
            // case or a trailing separator is listed twice.
            if (!string.IsNullOrEmpty(folder) && !FolderListBox.Items.Contains(folder))
            {
                FolderListBox.Items.Add(folder);
            }
        }

        /// <summary>
        /// Needs at least one folder; the folders go into the search parameter.
        /// </summary>
        public void Accept()
        {
            if (FolderListBox.Items.Count == 0)
            {
                MessageBox.Show(this, "Please add at least one folder to search.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            searchParameter.Folders = FolderListBox.Items.Cast<string>().ToList();
            DialogResult = DialogResult.OK;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Clearing first drops rows left from an earlier showing that was canceled, so the
                // list again matches the saved folders.
                FolderListBox.Items.Clear();
                searchParameter.Folders.ForEach(AddFolder);
            }
        }
    }

    /// <summary>
    /// Edits the search settings: image types, similarity, minimum file size, hidden files and EXIF
    /// auto-rotation.
    /// </summary>
    public class SearchSettingFormAlt : DialogForm
    {
        private readonly SearchParameter searchParameter;
        private readonly CheckedListBox typeList = new CheckedListBox { Width = 200, Height = 120, CheckOnClick = true };
        private readonly TrackBar similarityTrackBar = new TrackBar { Minimum = 0, Maximum = 8, Width = 200, TickFrequency = 1 };
        private readonly NumericUpDown minSizeBox = new NumericUpDown { Maximum = 1000000, Width = 100 };
        private readonly CheckBox hiddenCheckBox = new CheckBox { Text = "Search hidden files and folders", AutoSize = true };
        private readonly CheckBox exifCheckBox = new CheckBox { Text = "Rotate images by their EXIF orientation", AutoSize = true };

        public SearchSettingFormAlt(SearchParameter sp) : base("Search settings")
        {
            searchParameter = sp;
            // Every member of SearchImageType, All included, becomes one checkable row holding the
            // enum value itself.
            foreach (SearchImageType type in Enum.GetValues(typeof(SearchImageType)))
            {
                typeList.Items.Add(type);
            }
            AddLabel("Image types:");
            Add(typeList);
            AddLabel("Similarity (left: loose, right: exact):");
            Add(similarityTrackBar);
            AddLabel("Minimum file size (KB):");
            Add(minSizeBox);
            Add(hiddenCheckBox);
            Add(exifCheckBox);
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK).Click += (s, e) => Save();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                for (int i = 0; i < typeList.Items.Count; i++)
                {
                    // A row is checked when all of its bits are in ImageType, so All shows checked
                    // only when ImageType holds every bit of All.
                    typeList.SetItemChecked(i, searchParameter.ImageType.HasFlag((SearchImageType)typeList.Items[i]));
                }
                // The slider runs opposite to the threshold, and out-of-range values are clamped
                // first: threshold 8 shows at 0, 2 shows at 6, and 12 is clamped to 8 and shows at
                // 0.
                similarityTrackBar.Value = 8 - Math.Max(0, Math.Min(8, searchParameter.SimThreshold));
                // Bytes become whole KB, rounded down, so 1536 bytes shows as 1; the cap keeps the
                // value within the box's maximum.
                minSizeBox.Value = Math.Min(minSizeBox.Maximum, searchParameter.MinFileSize / 1024);
                hiddenCheckBox.Checked = searchParameter.IsSearchHidden;
                exifCheckBox.Checked = searchParameter.IsAutoRotateExif;
            }
        }

        private void Save()
        {
            SearchImageType types = 0;
            foreach (SearchImageType type in typeList.CheckedItems)
            {
                types |= type;
            }
            // With nothing checked the search falls back to All, so the saved type set is never
            // empty.
            searchParameter.ImageType = types == 0 ? SearchImageType.All : types;
            searchParameter.SimThreshold = 8 - similarityTrackBar.Value;
            // Sizes are saved in whole KB, so a loaded 1536 bytes comes back as 1024 after OK.
            searchParameter.MinFileSize = (long)minSizeBox.Value * 1024;
            searchParameter.IsSearchHidden = hiddenCheckBox.Checked;
            searchParameter.IsAutoRotateExif = exifCheckBox.Checked;
        }
    }
}
