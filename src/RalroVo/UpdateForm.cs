/*
 * Two small dialogs. UpdateForm only shows what the caller supplies: NewVersion, DetailUrl and the
 * notes set through SetMessage must be in place before it is shown, as the version line is built
 * at each showing. FeedbackForm posts the typed text and closes with OK only when the post
 * succeeds.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// Tells of a newer version, with its notes and a link to its details.
    /// </summary>
    public class UpdateForm : DialogForm
    {
        private readonly Label versionLabel;
        private readonly TextBox messageBox;
        public string NewVersion { get; set; }
        public string DetailUrl { get; set; }

        public UpdateForm(ApplicationObject ao) : base("Update")
        {
            versionLabel = AddLabel("", true);
            messageBox = Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Width = 400, Height = 150 });
            AddButton("Close", DialogResult.Cancel);
            // Process.Start with a URL hands it to the system's default handler, such as the
            // browser.
            AddButton("Details", DialogResult.None).Click += (s, e) => Process.Start(DetailUrl);
        }

        public void SetMessage(string msg)
        {
            messageBox.Text = msg;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // A null NewVersion gives "Version  is available." with a double space.
                versionLabel.Text = string.Format("Version {0} is available.", NewVersion);
            }
        }
    }

    /// <summary>
    /// Sends the user's feedback to the maker's feedback service, whose address is a hidden string:
    /// OK only once it is sent.
    /// </summary>
    public class FeedbackForm : DialogForm
    {
        private readonly ApplicationObject AppObject;
        private readonly TextBox feedbackBox;

        public FeedbackForm(ApplicationObject ao) : base("Give feedback")
        {
            AppObject = ao;
            AddLabel("Your feedback:");
            feedbackBox = Add(new TextBox { Multiline = true, Width = 400, Height = 150 });
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("Send", DialogResult.None, true).Click += SendButton_Click;
        }

        private void SendButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Decrypted anew on each click from the value held by RgnRec.
                string addr = AppObject.RgnRec.DecryptStr(AppObject.RgnRec.fbAddr);
                using (var client = new System.Net.WebClient())
                {
                    // UploadValues sends a form-encoded POST with one field named feedback, and
                    // blocks the UI thread until the server answers.
                    client.UploadValues(addr, new System.Collections.Specialized.NameValueCollection { { "feedback", feedbackBox.Text } });
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Any failure, in decrypting the address or in sending, lands here and keeps the
                // dialog open with the text intact.
                MessageBox.Show(this, "The feedback could not be sent: " + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
