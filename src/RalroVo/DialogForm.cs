using System.Drawing;
using System.Windows.Forms;

namespace RalroVo
{
    /// <summary>
    /// A dialog laid out top to bottom, with its buttons in a row at the bottom.
    /// </summary>
    public class DialogForm : Form
    {
        private readonly FlowLayoutPanel body = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10), WrapContents = false };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill, Margin = new Padding(0, 8, 0, 0) };

        public DialogForm(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            body.Controls.Add(buttons);
            Controls.Add(body);
        }

        /// <summary>
        /// Adds a control above the buttons.
        /// </summary>
        protected T Add<T>(T control) where T : Control
        {
            body.Controls.Add(control);
            body.Controls.SetChildIndex(buttons, body.Controls.Count - 1);
            return control;
        }

        protected Label AddLabel(string text, bool isTitle = false)
        {
            Label label = Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(3, 3, 3, 6) });
            if (isTitle)
            {
                label.Font = new Font(Font.FontFamily, Font.Size * 1.25f, FontStyle.Bold);
            }
            return label;
        }

        /// <summary>
        /// Adds a button, right to left, that closes the dialog with the result. OK and Yes (or
        /// isAccept) make it the accept button, Cancel and No the cancel button.
        /// </summary>
        protected Button AddButton(string text, DialogResult result, bool isAccept = false)
        {
            Button button = new Button { Text = text, DialogResult = result, AutoSize = true };
            buttons.Controls.Add(button);
            if (isAccept || result == DialogResult.OK || result == DialogResult.Yes)
            {
                AcceptButton = button;
            }
            if (result == DialogResult.Cancel || result == DialogResult.No)
            {
                CancelButton = button;
            }
            return button;
        }
    }
}
