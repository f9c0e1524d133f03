/*
 * Builds the trial dialog's text and buttons once, then refreshes the allowance line each time the
 * dialog becomes visible, so the count includes deletions made since it was last shown.
 */
using System;
using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// Shown while the program is unregistered: this is the trial, and this much of its delete
    /// allowance is left.
    /// </summary>
    public class TrialForm : DialogForm
    {
        private readonly ApplicationObject AppObject;
        private readonly Label allowanceLabel;

        public TrialForm(ApplicationObject ao) : base("Trial")
        {
            AppObject = ao;
            AddLabel("This is the trial version of " + ApplicationObject.AppName + ".", true);
            // Left empty here and filled in by OnVisibleChanged when the dialog appears.
            allowanceLabel = AddLabel("");
            AddButton("Continue trial", DialogResult.OK);
            AddButton("Buy now", DialogResult.None).Click += (s, e) => AppObject.BuyNow("trial_form");
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // Clamped at zero: a limit of 50 with 53 deleted shows 0 left rather than -3.
                int left = Math.Max(0, AppObject.TrlRec.TrLimit - AppObject.TrlRec.DeletedCount);
                allowanceLabel.Text = string.Format("The trial deletes up to {0} images: {1} left.", AppObject.TrlRec.TrLimit, left);
            }
        }
    }
}
