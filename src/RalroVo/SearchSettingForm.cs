using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// MainForm creates it and never shows it; SearchSettingFormAlt edits the search settings.
    /// </summary>
    public class SearchSettingForm : Form
    {
        public SearchSettingForm(ApplicationObject ao)
        {
        }
    }

    /// <summary>
    /// MainForm creates it and never shows it.
    /// </summary>
    public class FilterFloatingForm : Form
    {
    }
}
