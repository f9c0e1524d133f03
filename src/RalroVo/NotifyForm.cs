/*
 * Shows a borderless, round-cornered notice over its owner window saying the list was passed at
 * its beginning or end, then fades it out and closes it. ShowNotify picks the visible label and
 * shows the form; Load places it, Shown starts the timer, and each tick lowers opacity until it
 * reaches zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalroVo {
  public partial class NotifyForm : Form {

    public enum NotifyShowType { Beginning, End }

    [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
    private static extern IntPtr CreateRoundRectRgn
    (
        int nLeftRect,
        int nTopRect,
        int nRightRect,
        int nBottomRect,
        int nWidthEllipse,
        int nHeightEllipse
    );

    public bool isFirst;

    public NotifyForm() {
      InitializeComponent();
      this.FormBorderStyle = FormBorderStyle.None;
      // The region is taken from the size set by InitializeComponent, so it must come after that
      // call.
      this.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, this.Width, this.Height, 20, 20));
      this.isFirst = true;
    }

    public void ShowNotify(IWin32Window owner, NotifyShowType typ) {
      this.BeginingLabel.Visible = typ == NotifyShowType.Beginning;
      this.EndLabel.Visible = typ == NotifyShowType.End;
      this.Show(owner);
    }

    private void NotifyForm_Shown(object sender, EventArgs e) {
      this.Opacity = 1;
      this.FadeTimer.Interval = 1500;
      this.FadeTimer.Enabled = true;
    }
    private void FadeTimer_Tick(object sender, EventArgs e) {
      // The first tick comes after the 1.5 s hold; later ticks come every 400 ms, so ten 0.1 steps
      // fade the form in about 4 s.
      if (this.isFirst) {
        ((Timer)sender).Interval = 400;
        this.isFirst = false;
      }
      if (this.Opacity > 0) {
        this.Opacity -= 0.1;
      } else {
        ((Timer)sender).Enabled = false;
        this.Close();
      }
    }

    private void NotifyForm_Load(object sender, EventArgs e) {
      if (this.Owner != null) {
        // This centres the form on the owner, then moves it down a third of the owner's height; an
        // owner at Y=100 with height 300 and this 36-pixel form gives 100+150-18+100=332.
        int top = 0 + (this.Owner.Location.Y + this.Owner.Height / 2 - this.Height / 2)
          + (this.Owner.Height / 3);
        this.Location = new Point(this.Owner.Location.X + this.Owner.Width / 2 - this.Width / 2, top);
      }
    }
  }
}
