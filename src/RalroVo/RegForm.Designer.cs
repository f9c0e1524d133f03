namespace RalroVo
{
  partial class RegForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.CancelButton = new System.Windows.Forms.Button();
      this.OkButton = new System.Windows.Forms.Button();
      this.LicenseKeyTextBox = new System.Windows.Forms.TextBox();
      this.UserNameTextBox = new System.Windows.Forms.TextBox();
      this.LicenseKeyLabel = new System.Windows.Forms.Label();
      this.UserNameLabel = new System.Windows.Forms.Label();
      this.ProgressImage = new System.Windows.Forms.PictureBox();
      this.SNSignatureTextBox = new System.Windows.Forms.TextBox();
      this.SNSignatureLabel = new System.Windows.Forms.Label();
      this.ManualButton = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.ProgressImage)).BeginInit();
      this.SuspendLayout();
      // 
      // CancelButton
      // 
      this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelButton.Location = new System.Drawing.Point(244, 70);
      this.CancelButton.Name = "CancelButton";
      this.CancelButton.Size = new System.Drawing.Size(75, 23);
      this.CancelButton.TabIndex = 11;
      this.CancelButton.Text = "Cancel";
      this.CancelButton.UseVisualStyleBackColor = true;
      this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
      // 
      // OkButton
      // 
      this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.OkButton.Location = new System.Drawing.Point(146, 70);
      this.OkButton.Name = "OkButton";
      this.OkButton.Size = new System.Drawing.Size(92, 23);
      this.OkButton.TabIndex = 12;
      this.OkButton.Text = "Register";
      this.OkButton.UseVisualStyleBackColor = true;
      this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
      // 
      // LicenseKeyTextBox
      // 
      this.LicenseKeyTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.LicenseKeyTextBox.Location = new System.Drawing.Point(86, 41);
      this.LicenseKeyTextBox.Name = "LicenseKeyTextBox";
      this.LicenseKeyTextBox.Size = new System.Drawing.Size(233, 20);
      this.LicenseKeyTextBox.TabIndex = 10;
      // 
      // UserNameTextBox
      // 
      this.UserNameTextBox.Location = new System.Drawing.Point(86, 12);
      this.UserNameTextBox.Name = "UserNameTextBox";
      this.UserNameTextBox.Size = new System.Drawing.Size(233, 20);
      this.UserNameTextBox.TabIndex = 9;
      // 
      // LicenseKeyLabel
      // 
      this.LicenseKeyLabel.AutoSize = true;
      this.LicenseKeyLabel.Location = new System.Drawing.Point(12, 44);
      this.LicenseKeyLabel.Name = "LicenseKeyLabel";
      this.LicenseKeyLabel.Size = new System.Drawing.Size(65, 13);
      this.LicenseKeyLabel.TabIndex = 8;
      this.LicenseKeyLabel.Text = "License Key";
      // 
      // UserNameLabel
      // 
      this.UserNameLabel.AutoSize = true;
      this.UserNameLabel.Location = new System.Drawing.Point(17, 15);
      this.UserNameLabel.Name = "UserNameLabel";
      this.UserNameLabel.Size = new System.Drawing.Size(60, 13);
      this.UserNameLabel.TabIndex = 7;
      this.UserNameLabel.Text = "User Name";
      // 
      // ProgressImage
      // 
      this.ProgressImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ProgressImage.Image = global::RalroVo.Properties.Resources.loader16x16;
      this.ProgressImage.Location = new System.Drawing.Point(124, 74);
      this.ProgressImage.Name = "ProgressImage";
      this.ProgressImage.Size = new System.Drawing.Size(16, 16);
      this.ProgressImage.TabIndex = 18;
      this.ProgressImage.TabStop = false;
      this.ProgressImage.Visible = false;
      // 
      // SNSignatureTextBox
      // 
      this.SNSignatureTextBox.Location = new System.Drawing.Point(86, 71);
      this.SNSignatureTextBox.Multiline = true;
      this.SNSignatureTextBox.Name = "SNSignatureTextBox";
      this.SNSignatureTextBox.Size = new System.Drawing.Size(233, 77);
      this.SNSignatureTextBox.TabIndex = 19;
      this.SNSignatureTextBox.Visible = false;
      // 
      // SNSignatureLabel
      // 
      this.SNSignatureLabel.AutoSize = true;
      this.SNSignatureLabel.Location = new System.Drawing.Point(9, 71);
      this.SNSignatureLabel.Name = "SNSignatureLabel";
      this.SNSignatureLabel.Size = new System.Drawing.Size(68, 13);
      this.SNSignatureLabel.TabIndex = 20;
      this.SNSignatureLabel.Text = "License Sign";
      this.SNSignatureLabel.Visible = false;
      // 
      // ManualButton
      // 
      this.ManualButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ManualButton.Location = new System.Drawing.Point(12, 70);
      this.ManualButton.Name = "ManualButton";
      this.ManualButton.Size = new System.Drawing.Size(92, 23);
      this.ManualButton.TabIndex = 21;
      this.ManualButton.Text = "Manual";
      this.ManualButton.UseVisualStyleBackColor = true;
      this.ManualButton.Visible = false;
      this.ManualButton.Click += new System.EventHandler(this.ManualButton_Click);
      // 
      // RegForm
      // 
      this.AcceptButton = this.OkButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(331, 105);
      this.Controls.Add(this.ManualButton);
      this.Controls.Add(this.ProgressImage);
      this.Controls.Add(this.CancelButton);
      this.Controls.Add(this.OkButton);
      this.Controls.Add(this.SNSignatureLabel);
      this.Controls.Add(this.SNSignatureTextBox);
      this.Controls.Add(this.LicenseKeyTextBox);
      this.Controls.Add(this.UserNameTextBox);
      this.Controls.Add(this.LicenseKeyLabel);
      this.Controls.Add(this.UserNameLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "RegForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Register";
      this.Load += new System.EventHandler(this.RegForm_Load);
      this.Shown += new System.EventHandler(this.RegForm_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.ProgressImage)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button CancelButton;
    private System.Windows.Forms.Button OkButton;
    private System.Windows.Forms.TextBox LicenseKeyTextBox;
    private System.Windows.Forms.TextBox UserNameTextBox;
    private System.Windows.Forms.Label LicenseKeyLabel;
    private System.Windows.Forms.Label UserNameLabel;
    private System.Windows.Forms.PictureBox ProgressImage;
    private System.Windows.Forms.TextBox SNSignatureTextBox;
    private System.Windows.Forms.Label SNSignatureLabel;
    private System.Windows.Forms.Button ManualButton;
  }
}
