/*
 * Handles the main form's menu, toolbar, tree and image-list events. Dialog items open modal
 * forms, and find-related labels open context menus just below themselves. A quick-filter item
 * builds a "Type>value" string from the focused file and hands it to the auto-mark form before
 * running auto-mark. A column click saves the sort choice, reorders each duplicate group's
 * members, disables toolbar items and re-runs filtering, with OnSearchFinished registered as the
 * completion callback. Two flags, isMenuDropDownClosed and isMenuClicked, are shared between the
 * drop-down-closed and toolbar mouse-leave handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;

using Manina.Windows.Forms;
using System.IO;
using NLog;
using PSTaskDialog;
using SortOrder = Manina.Windows.Forms.SortOrder;
using ColumnClickEventArgs = Manina.Windows.Forms.ColumnClickEventArgs;


namespace RalroVo
{
    public partial class MainForm : Form
    {
        #region events

        private void giveReviewOrFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and the thank-you message appears only when it returns OK.
            if (feedBackForm.ShowDialog(this) == DialogResult.OK)
            {
                MessageBox.Show(this, "Thank you very much for your feedback !", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void hideDeletedImagesToolStripMenuItem_EnabledChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // The tooltip changes with the enabled state, so a disabled item explains how to
            // enable it and an enabled item shows no tooltip.
            if (!item.Enabled)
            {
                item.ToolTipText = "To enable this option unhide orphaned groups first";
            }
            else
            {
                item.ToolTipText = "";
            }
        }

        private void viewLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            logForm.ShowDialog(this);
        }

        private void ascendingToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void ascendingToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        private void StatTreeview_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selects the clicked node for any mouse button, so the node under the pointer becomes
            // current even on a right click.
            StatTreeview.SelectedNode = e.Node;
        }

        private void SearchButton_MouseLeave(object sender, EventArgs e)
        {
        }

        private void SearchButton_DropDownClosed(object sender, EventArgs e)
        {
            if (sender is ToolStripDropDownButton)
            {
                // Only a drop-down button closing sets this flag, which toolStrip1_MouseLeave
                // reads.
                this.isMenuDropDownClosed = true;
            }
        }

        private void toolStrip1_MouseLeave(object sender, EventArgs e)
        {
            // isMenuClicked is cleared on leaving the strip only after a drop-down has closed, so
            // leaving while a menu is still open keeps it set.
            if (this.isMenuDropDownClosed)
            {
                this.isMenuClicked = false;
            }
        }

        private void FindQuickActionLabel_Click(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            // The label's bottom-left corner in client coordinates, e.g. (0, 20) for a
            // 20-pixel-high label, is converted to screen coordinates so the menu opens directly
            // under the label.
            Point point = new Point(0, control.Height);
            point = control.PointToScreen(point);
            findQuickActionContextMenuStrip.Show(point);
        }

        private void FindSettings_Click(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            Point point = new Point(0, control.Height);
            point = control.PointToScreen(point);
            findSettingContextMenuStrip.Show(point);
        }

        private void findInListToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Each menu item toggles its own check mark and sets the finder panel's visibility
            // from it; the other item's check state is not updated.
            this.findInListToolStripMenuItem2.Checked = !this.findInListToolStripMenuItem2.Checked;

            FinderPanel.Visible = this.findInListToolStripMenuItem2.Checked ;
        }

        private void findInListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.findInListToolStripMenuItem.Checked = !this.findInListToolStripMenuItem.Checked;

            FinderPanel.Visible = this.findInListToolStripMenuItem.Checked;
        }

        private void sameFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // The Tag must be a string, since the cast throws otherwise; its text before the first
            // '>' selects the filter type.
            string filterString = (string)item.Tag;


            ImageListViewItem cur = this.imageListView.Items.FocusedItem;
            if (cur != null)
            {
                TFileRecord fr = (TFileRecord)cur.Tag;

                // Split returns the whole string when there is no '>', so a plain tag such as
                // "FolderFilter" still matches its case.
                string filterType = filterString.Split('>')[0];
                string filterValueString = "";

                // The extension is lowercased so that ".JPG" and ".jpg" give the same filter value
                // and the same dictionary lookup.
                string ext = Path.GetExtension(fr.name).ToLower();
                switch (filterType)
                {
                    case "FolderFilter":
                        filterValueString = Path.GetDirectoryName(fr.name);
                        break;
                    case "FileExtensionFilter":
                        filterValueString = ext;

                        break;
                    case "ImageFormatFilter":
                        Dictionary<string, string> dict = SearchParameter.GetExtensionToImageFormatMapperDict();

                        if (dict.ContainsKey(ext))
                        {
                            filterValueString = dict[Path.GetExtension(fr.name).ToLower()];
                        }
                        else
                        {
                            // Extensions missing from the mapping all fall under the single value
                            // "Others".
                            filterValueString = "Others";
                        }

                        break;
                }
                // For example, tag "FolderFilter" with file C:\a\b.jpg gives "FolderFilter>C:\a";
                // an unrecognised type leaves the value empty and gives "Type>".
                filterString = filterString + ">" + filterValueString;
                this.autoMarkForm.SetFilterTo(filterString);
                // Runs auto-mark directly as if its button were clicked, passing null event
                // arguments.
                this.AutoMarkButton_Click(this.AutoMarkButton, null);
            }
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImageListViewItem cur = this.imageListView.Items.FocusedItem;
            if (cur != null)
            {

                TFileRecord fr = (TFileRecord)cur.Tag;
                ShellRelated. ShowFileProperties(fr.name);
            }
        }

        private void imageListView_ColumnClickValidation(object sender, ColumnClickValidationEventArgs e)
        {
            // Clicks on ClickField columns are refused, so only the other column types go on to
            // sorting and the ColumnClick handler.
            e.IsAllowed = e.Column.Type != ColumnType.ClickField;
        }

        private void imageListView_ItemHover(object sender, ItemHoverEventArgs e)
        {

        }

        /// <summary>
        /// Only the members inside each group are reordered; the order of the groups stays as it is.
        /// The filtered list takes this order when it is rebuilt. An unrecognised column text leaves every group unchanged.
        /// </summary>
        private void SortDuplicateGroups(string sortColumn, SortOrder order)
        {
            Trace.WriteLine("SortDuplicateGroups > " + sortColumn + ">" + imageListView.SortOrder);
            foreach (TDuplicateGroup g in AppObject.duplicateGroups.groupList)
            {
                switch (sortColumn)
                {
                    case "File Size":
                        if (order == SortOrder.Ascending)
                        {
                            // Descending order is obtained by swapping the comparison arguments;
                            // the other cases do the same through the ternary.
                            g.Members.Sort((x, y) => x.size.CompareTo(y.size));
                        }
                        else
                        {
                            g.Members.Sort((x, y) => y.size.CompareTo(x.size));
                        }

                        break;
                    case "Image Size":
                        // Members are compared by pixel area, so in ascending order 100x50 (5000)
                        // comes before 80x80 (6400).
                        g.Members.Sort((x, y) => { int s = x.imageSize.Width * x.imageSize.Height; int b = y.imageSize.Width * y.imageSize.Height; return order == SortOrder.Ascending ? s.CompareTo(b) : b.CompareTo(s); });

                        break;
                    case "Modified":
                        g.Members.Sort((x, y) => { return order == SortOrder.Ascending ? x.mdate.CompareTo(y.mdate) : y.mdate.CompareTo(x.mdate); });

                        break;
                    case "Created":
                        g.Members.Sort((x, y) => { return order == SortOrder.Ascending ? x.cdate.CompareTo(y.cdate) : y.cdate.CompareTo(x.cdate); });

                        break;
                    case "File Name":
                        g.Members.Sort((x, y) =>
                        {
                            // Only the file-name part is compared, so members in different folders
                            // sort by name alone.
                            string xx = Path.GetFileName(x.name);
                            string yy = Path.GetFileName(y.name);
                            return order == SortOrder.Ascending ? xx.CompareTo(yy) : yy.CompareTo(xx);
                        });

                        break;
                    case "Folder Path":
                        g.Members.Sort((x, y) =>
                        {
                            string xx = Path.GetDirectoryName(x.name);
                            string yy = Path.GetDirectoryName(y.name);
                            return order == SortOrder.Ascending ? xx.CompareTo(yy) : yy.CompareTo(xx);
                        });

                        break;
                }

            }
        }
        private void imageListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The column's header text is stored rather than its index, and that same text picks
            // the case in SortDuplicateGroups.
            this.AppObject.appSettings.ImageListView_SortOrder = this.imageListView.SortOrder;
            this.AppObject.appSettings.ImageListView_SortColumnText = this.imageListView.Columns[this.imageListView.SortColumn].Text;
            SortDuplicateGroups(this.AppObject.appSettings.ImageListView_SortColumnText, this.imageListView.SortOrder);

            // These toolbar items are disabled while filtering re-runs.
            SetToolStripItemDisabledList(new List<ToolStripItem> { AutoMarkButton, DeleteButton
                , ViewDropDownButton
                , SearchButton
            });
            Trace.WriteLine(AppObject.filterParameter.IsDisplayFileCopiesOnly);
            Trace.WriteLine(AppObject.filterParameter.HashThreshold);
            // The list is emptied and grouping is turned off (-1) before filtering refills it.
            imageListView.Items.Clear();
            imageListView.GroupColumn = -1;
            imageListView.SuspendLayout();
            // Clearing the cancel flag keeps an earlier cancellation from stopping this run.
            AppObject.isCanceled = false;
            // The completion callback is set before FilterDuplicates starts, so the end of this
            // run reaches OnSearchFinished.
            AppObject.OnSearchFinished = new ApplicationObject.SearchFinishedEventDelegate(OnSearchFinished);
            AppObject.FilterDuplicates();
            // The filter parameters are reset after FilterDuplicates has been called.
            AppObject.filterParameter.Reset();
            // Updates the progress status for the filtering run that was just started.
            SetProgressStatus(true, AppObject.isCanceled, false);

        }
        #endregion
}

}
