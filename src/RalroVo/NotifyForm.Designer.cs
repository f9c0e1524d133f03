namespace RalroVo {
  partial class NotifyForm {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.FadeTimer = new System.Windows.Forms.Timer(this.components);
      this.EndLabel = new System.Windows.Forms.Label();
      this.BeginingLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // FadeTimer
      // 
      this.FadeTimer.Tick += new System.EventHandler(this.FadeTimer_Tick);
      // 
      // EndLabel
      // 
      this.EndLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.EndLabel.ForeColor = System.Drawing.Color.Black;
      this.EndLabel.Image = global::RalroVo.Properties.Resources.arrow_circle_225;
      this.EndLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.EndLabel.Location = new System.Drawing.Point(59, 9);
      this.EndLabel.Name = "EndLabel";
      this.EndLabel.Size = new System.Drawing.Size(147, 16);
      this.EndLabel.TabIndex = 0;
      this.EndLabel.Text = "Passed the end of list";
      this.EndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // BeginingLabel
      // 
      this.BeginingLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.BeginingLabel.ForeColor = System.Drawing.Color.Black;
      this.BeginingLabel.Image = global::RalroVo.Properties.Resources.arrow_circle_135;
      this.BeginingLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.BeginingLabel.Location = new System.Drawing.Point(51, 11);
      this.BeginingLabel.Name = "BeginingLabel";
      this.BeginingLabel.Size = new System.Drawing.Size(168, 16);
      this.BeginingLabel.TabIndex = 1;
      this.BeginingLabel.Text = "Passed the beginning of list";
      this.BeginingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // NotifyForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Silver;
      this.ClientSize = new System.Drawing.Size(251, 36);
      this.Controls.Add(this.BeginingLabel);
      this.Controls.Add(this.EndLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "NotifyForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "NotifyForm";
      this.Load += new System.EventHandler(this.NotifyForm_Load);
      this.Shown += new System.EventHandler(this.NotifyForm_Shown);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Label EndLabel;
    private System.Windows.Forms.Timer FadeTimer;
    private System.Windows.Forms.Label BeginingLabel;
  }
}
