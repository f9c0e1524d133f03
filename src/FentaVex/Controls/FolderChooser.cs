using System;
using System.Windows.Forms;

namespace FentaVex.Controls
{
    public static class FolderChooser
    {
        public static bool IsWin7OrLater()
        {
            Version version = Environment.OSVersion.Version;
            return Environment.OSVersion.Platform == PlatformID.Win32NT && (version.Major > 6 || (version.Major == 6 && version.Minor >= 1));
        }

        /// <summary>
        /// Asks for a folder, starting at initialFolder; null when the user cancels.
        /// </summary>
        public static string ChooseFolder(string initialFolder)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(initialFolder))
                {
                    dialog.SelectedPath = initialFolder;
                }
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }

    /// <summary>
    /// An item of a checked combo box: its Name is shown.
    /// </summary>
    public class CCBoxItem
    {
        public string Name { get; set; }
        public int Value { get; set; }

        public CCBoxItem(string name, int value)
        {
            Name = name;
            Value = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
