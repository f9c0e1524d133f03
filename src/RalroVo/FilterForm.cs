/*
 * A dialog that edits the shared filter settings on AppObject, with a similarity slider from 1 to
 * 5 and a file-copies-only box. Load copies the current settings into the controls. OK writes them
 * back, turning the slider position into a hash threshold. Cancel leaves them unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RalroVo
{
    public class FilterForm : System.Windows.Forms.Form
    {
        private ApplicationObject AppObject;
        
        private IContainer components;
        private TrackBar SimilarityTrackbar;
        private GroupBox SimilarityGroupBox;
        private CheckBox FileCopiesOnlyCK;
        private Button CancelButton;
        private Button OkButton;
        private Label label1;

        public FilterForm(ApplicationObject appObj)
        {
            InitializeComponent();
            AppObject = appObj;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Positions 1 to 5 map to thresholds 8, 6, 4, 2 and 0; the default position 3 gives 8
            // - 2*2 = 4.
            int threshold = 8-((SimilarityTrackbar.Value-1)*2);
            AppObject.filterParameter.IsDisplayFileCopiesOnly = FileCopiesOnlyCK.Checked;
            AppObject.filterParameter.HashThreshold = threshold;
            this.DialogResult = DialogResult.OK;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void FilterForm_Load(object sender, EventArgs e)
        {
            // Reverses the OK mapping: threshold 4 gives (8-4)/2+1 = 3. An odd threshold such as 5
            // rounds down to position 2 and comes back as 6 after OK. A threshold such as 10 gives
            // position 0, outside 1 to 5, which the TrackBar rejects with an exception.
            SimilarityTrackbar.Value = ((8 - AppObject.filterParameter.HashThreshold) / 2) + 1;
            FileCopiesOnlyCK.Checked = AppObject.filterParameter.IsDisplayFileCopiesOnly;
        }

        private void FileCopiesOnlyCK_CheckedChanged(object sender, EventArgs e)
        {
            SimilarityGroupBox.Visible = !FileCopiesOnlyCK.Checked;
            if (FileCopiesOnlyCK.Checked)
            {
                // The shorter height removes the space the slider group used; the controls
                // anchored to the bottom move up with the edge.
                this.Size = new Size(252, 128);
            }
            else
            {
                this.Size = new Size(252, 202);
            }
        }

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
            this.SimilarityTrackbar = new System.Windows.Forms.TrackBar();
            this.SimilarityGroupBox = new System.Windows.Forms.GroupBox();
            this.FileCopiesOnlyCK = new System.Windows.Forms.CheckBox();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.SimilarityTrackbar)).BeginInit();
            this.SimilarityGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SimilarityTrackbar
            // 
            this.SimilarityTrackbar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SimilarityTrackbar.Location = new System.Drawing.Point(6, 19);
            this.SimilarityTrackbar.Maximum = 5;
            this.SimilarityTrackbar.Minimum = 1;
            this.SimilarityTrackbar.Name = "SimilarityTrackbar";
            this.SimilarityTrackbar.Size = new System.Drawing.Size(199, 45);
            this.SimilarityTrackbar.TabIndex = 2;
            this.SimilarityTrackbar.Value = 3;
            // 
            // SimilarityGroupBox
            // 
            this.SimilarityGroupBox.Controls.Add(this.SimilarityTrackbar);
            this.SimilarityGroupBox.Location = new System.Drawing.Point(12, 12);
            this.SimilarityGroupBox.Name = "SimilarityGroupBox";
            this.SimilarityGroupBox.Size = new System.Drawing.Size(211, 70);
            this.SimilarityGroupBox.TabIndex = 3;
            this.SimilarityGroupBox.TabStop = false;
            this.SimilarityGroupBox.Text = "Similarity";
            // 
            // FileCopiesOnlyCK
            // 
            this.FileCopiesOnlyCK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.FileCopiesOnlyCK.AutoSize = true;
            this.FileCopiesOnlyCK.Location = new System.Drawing.Point(12, 88);
            this.FileCopiesOnlyCK.Name = "FileCopiesOnlyCK";
            this.FileCopiesOnlyCK.Size = new System.Drawing.Size(132, 17);
            this.FileCopiesOnlyCK.TabIndex = 4;
            this.FileCopiesOnlyCK.Text = "Display file copies only";
            this.FileCopiesOnlyCK.UseVisualStyleBackColor = true;
            this.FileCopiesOnlyCK.CheckedChanged += new System.EventHandler(this.FileCopiesOnlyCK_CheckedChanged);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.Location = new System.Drawing.Point(148, 128);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 5;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(67, 128);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 6;
            this.OkButton.Text = "Ok";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(-1, 117);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(238, 2);
            this.label1.TabIndex = 7;
            // 
            // FilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(236, 163);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.FileCopiesOnlyCK);
            this.Controls.Add(this.SimilarityGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Images";
            this.Load += new System.EventHandler(this.FilterForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SimilarityTrackbar)).EndInit();
            this.SimilarityGroupBox.ResumeLayout(false);
            this.SimilarityGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
