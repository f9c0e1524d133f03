namespace RalroVo.Filter
{
    partial class FolderFilterControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FilterValueTextBox = new System.Windows.Forms.TextBox();
            this.FilterMatchModeComboBox = new System.Windows.Forms.ComboBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.SubFolderCheckBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // FilterValueTextBox
            // 
            this.FilterValueTextBox.Location = new System.Drawing.Point(96, 0);
            this.FilterValueTextBox.Name = "FilterValueTextBox";
            this.FilterValueTextBox.Size = new System.Drawing.Size(114, 20);
            this.FilterValueTextBox.TabIndex = 3;
            this.FilterValueTextBox.TextChanged += new System.EventHandler(this.FilterValueTextBox_TextChanged);
            // 
            // FilterMatchModeComboBox
            // 
            this.FilterMatchModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FilterMatchModeComboBox.FormattingEnabled = true;
            this.FilterMatchModeComboBox.Location = new System.Drawing.Point(0, 0);
            this.FilterMatchModeComboBox.Name = "FilterMatchModeComboBox";
            this.FilterMatchModeComboBox.Size = new System.Drawing.Size(90, 21);
            this.FilterMatchModeComboBox.TabIndex = 2;
            this.FilterMatchModeComboBox.SelectedValueChanged += new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
            // 
            // BrowseButton
            // 
            this.BrowseButton.Location = new System.Drawing.Point(216, -1);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(21, 21);
            this.BrowseButton.TabIndex = 4;
            this.BrowseButton.Text = "..";
            this.toolTip1.SetToolTip(this.BrowseButton, "Browse");
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // SubFolderCheckBox
            // 
            this.SubFolderCheckBox.AutoSize = true;
            this.SubFolderCheckBox.Location = new System.Drawing.Point(96, 26);
            this.SubFolderCheckBox.Name = "SubFolderCheckBox";
            this.SubFolderCheckBox.Size = new System.Drawing.Size(115, 17);
            this.SubFolderCheckBox.TabIndex = 5;
            this.SubFolderCheckBox.Text = "Include sub folders";
            this.SubFolderCheckBox.UseVisualStyleBackColor = true;
            this.SubFolderCheckBox.CheckedChanged += new System.EventHandler(this.SubFolderCheckBox_CheckedChanged);
            // 
            // FolderFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SubFolderCheckBox);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.FilterValueTextBox);
            this.Controls.Add(this.FilterMatchModeComboBox);
            this.Name = "FolderFilterControl";
            this.Size = new System.Drawing.Size(237, 46);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox FilterValueTextBox;
        private System.Windows.Forms.ComboBox FilterMatchModeComboBox;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.CheckBox SubFolderCheckBox;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
