/*
 * A dialog with the program name (no search name), a one-line description and an OK button.
 */
using System.Windows.Forms;

namespace RalroVo
{
    public class AboutForm : DialogForm
    {
        public AboutForm(ApplicationObject ao) : base("About")
        {
            AddLabel(ao.GetFullAppName(false), true);
            AddLabel("Finds duplicate and similar images.");
            AddButton("OK", DialogResult.OK);
        }
    }
}
