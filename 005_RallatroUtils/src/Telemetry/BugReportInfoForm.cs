/*
 * Read-only dialog that shows bug-report text in a fixed-width, scrollable, non-wrapping box.
 * Information reads and writes that box directly, so it works only after the constructor has run
 * InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace Rallatro.Common
{
    /// <summary>
    /// Окно просмотра технической информации отчета об ошибке.
    /// </summary>
    public class BugReportInfoForm : Form
    {
        private TextBox informationTextBox;

        private Button closeButton;

        /// <summary>
        /// Показываемая информация.
        /// </summary>
        public string Information
        {
            get { return informationTextBox.Text; }
            set { informationTextBox.Text = value; }
        }

        public BugReportInfoForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.informationTextBox = new System.Windows.Forms.TextBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // informationTextBox
            // 
            this.informationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.informationTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.informationTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.informationTextBox.Location = new System.Drawing.Point(12, 12);
            this.informationTextBox.Multiline = true;
            this.informationTextBox.Name = "informationTextBox";
            this.informationTextBox.ReadOnly = true;
            this.informationTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.informationTextBox.Size = new System.Drawing.Size(560, 378);
            this.informationTextBox.TabIndex = 0;
            this.informationTextBox.WordWrap = false;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(497, 399);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "Закрыть";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // BugReportInfoForm
            // 
            this.AcceptButton = this.closeButton;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(584, 434);
            this.Controls.Add(this.informationTextBox);
            this.Controls.Add(this.closeButton);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "BugReportInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Техническая информация";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
