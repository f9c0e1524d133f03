namespace RalroVo.Filter
{
    partial class StringFilterControl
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
            this.FilterMatchModeComboBox = new System.Windows.Forms.ComboBox();
            this.FilterValueTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // FilterMatchModeComboBox
            // 
            this.FilterMatchModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FilterMatchModeComboBox.FormattingEnabled = true;
            this.FilterMatchModeComboBox.Location = new System.Drawing.Point(0, 0);
            this.FilterMatchModeComboBox.Name = "FilterMatchModeComboBox";
            this.FilterMatchModeComboBox.Size = new System.Drawing.Size(90, 21);
            this.FilterMatchModeComboBox.TabIndex = 0;
            this.FilterMatchModeComboBox.SelectedIndexChanged += new System.EventHandler(this.FilterMatchModeComboBox_SelectedIndexChanged);
            this.FilterMatchModeComboBox.SelectedValueChanged += new System.EventHandler(this.FilterMatchModeComboBox_SelectedValueChanged);
            // 
            // FilterValueTextBox
            // 
            this.FilterValueTextBox.Location = new System.Drawing.Point(96, 0);
            this.FilterValueTextBox.Name = "FilterValueTextBox";
            this.FilterValueTextBox.Size = new System.Drawing.Size(141, 20);
            this.FilterValueTextBox.TabIndex = 1;
            this.FilterValueTextBox.TextChanged += new System.EventHandler(this.FilterValueTextBox_TextChanged);
            // 
            // StringFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FilterValueTextBox);
            this.Controls.Add(this.FilterMatchModeComboBox);
            this.Name = "StringFilterControl";
            this.Size = new System.Drawing.Size(237, 21);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox FilterMatchModeComboBox;
        private System.Windows.Forms.TextBox FilterValueTextBox;
    }
}
