/*
 * Mirrors eight flags of the application's AppSettings in check boxes. Each time the dialog
 * becomes visible the boxes are loaded from the settings, and OK copies all eight back. The values
 * go into the same settings object the application holds, so they take effect in memory at once;
 * nothing here writes them to disk. Cancel leaves the object untouched, and the next showing
 * reloads the boxes, dropping any clicks that were not applied.
 */
using System;
using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// Edits the settings the program reads; OK applies them.
    /// </summary>
    public class SettingsForm : DialogForm
    {
        /// <summary>
        /// Taken from the ApplicationObject once, at construction; if appSettings is later replaced
        /// by another object, this form keeps editing the old one.
        /// </summary>
        private readonly AppSettings settings;
        private readonly CheckBox deletePermanentlyCheckBox = new CheckBox { Text = "Delete permanently, not to the recycle bin", AutoSize = true };
        private readonly CheckBox preserveThumbnailsCheckBox = new CheckBox { Text = "Keep the thumbnails of deleted images", AutoSize = true };
        private readonly CheckBox confirmDiscardCheckBox = new CheckBox { Text = "Ask before discarding an unsaved search", AutoSize = true };
        private readonly CheckBox checkUpdateCheckBox = new CheckBox { Text = "Check for update on start", AutoSize = true };
        private readonly CheckBox saveLastSearchCheckBox = new CheckBox { Text = "Keep the last search and open it at start", AutoSize = true };
        private readonly CheckBox openLastOpenedCheckBox = new CheckBox { Text = "Open the last opened search at start", AutoSize = true };
        private readonly CheckBox saveSearchSettingsCheckBox = new CheckBox { Text = "Remember the search settings", AutoSize = true };
        private readonly CheckBox disableLogCheckBox = new CheckBox { Text = "Don't log what is deleted", AutoSize = true };

        public SettingsForm(ApplicationObject ao) : base("Settings")
        {
            settings = ao.appSettings;
            foreach (CheckBox checkBox in new[] { deletePermanentlyCheckBox, preserveThumbnailsCheckBox, confirmDiscardCheckBox, checkUpdateCheckBox,
                saveLastSearchCheckBox, openLastOpenedCheckBox, saveSearchSettingsCheckBox, disableLogCheckBox })
            {
                Add(checkBox);
            }
            AddButton("Cancel", DialogResult.Cancel);
            // OK gets DialogResult.OK and also runs Apply from its Click handler, so the values
            // are copied before ShowDialog returns to the caller.
            AddButton("OK", DialogResult.OK).Click += (s, e) => Apply();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Reading on every showing, not once, keeps the boxes right when the settings were
                // changed elsewhere since the last showing.
                deletePermanentlyCheckBox.Checked = settings.DeleteSettings.IsDeletePermanently;
                preserveThumbnailsCheckBox.Checked = settings.DeleteSettings.IsPreserveThumbnails;
                confirmDiscardCheckBox.Checked = settings.ConfirmationSettings.IsShowOnDiscardingUnsavedSearch;
                checkUpdateCheckBox.Checked = settings.IsCheckForUpdateOnStart;
                saveLastSearchCheckBox.Checked = settings.IsSaveLastSearch;
                openLastOpenedCheckBox.Checked = settings.IsAutoOpenLastOpened;
                saveSearchSettingsCheckBox.Checked = settings.IsSaveLastSearchSettings;
                disableLogCheckBox.Checked = settings.IsDisableSearchLog;
            }
        }

        private void Apply()
        {
            // Every flag is written, changed or not; the nested DeleteSettings and
            // ConfirmationSettings objects must already exist, as they are dereferenced directly.
            settings.DeleteSettings.IsDeletePermanently = deletePermanentlyCheckBox.Checked;
            settings.DeleteSettings.IsPreserveThumbnails = preserveThumbnailsCheckBox.Checked;
            settings.ConfirmationSettings.IsShowOnDiscardingUnsavedSearch = confirmDiscardCheckBox.Checked;
            settings.IsCheckForUpdateOnStart = checkUpdateCheckBox.Checked;
            settings.IsSaveLastSearch = saveLastSearchCheckBox.Checked;
            settings.IsAutoOpenLastOpened = openLastOpenedCheckBox.Checked;
            settings.IsSaveLastSearchSettings = saveSearchSettingsCheckBox.Checked;
            settings.IsDisableSearchLog = disableLogCheckBox.Checked;
        }
    }
}
