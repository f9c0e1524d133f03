using System;
using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// Asks to delete the marked images, saying how many and where they go.
    /// </summary>
    public class DeleteForm : DialogForm
    {
        private readonly ApplicationObject AppObject;
        private readonly Label messageLabel;

        public DeleteForm(ApplicationObject ao) : base("Delete")
        {
            AppObject = ao;
            messageLabel = AddLabel("", true);
            AddButton("No", DialogResult.No);
            AddButton("Yes", DialogResult.Yes);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                AppObject.CalculateStat();
                messageLabel.Text = string.Format(AppObject.appSettings.DeleteSettings.IsDeletePermanently
                    ? "Delete {0} marked images permanently?" : "Move {0} marked images to the recycle bin?", AppObject.duplicateStat.MarkedItem);
            }
        }
    }

    /// <summary>
    /// Warns that a drive has no recycle bin: OK deletes there all the same, Ignore skips the
    /// drive, Cancel stops.
    /// </summary>
    public class WarnNoRecycleBinForm : DialogForm
    {
        public WarnNoRecycleBinForm(string root) : base("No recycle bin")
        {
            AddLabel(string.Format("The drive {0} has no recycle bin: its files would be deleted permanently.", root), true);
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("Skip this drive", DialogResult.Ignore);
            AddButton("Delete permanently", DialogResult.OK);
        }
    }
}
