/*
 * A dialog lets the user edit one text value, seeded by the constructor, and record whether it was
 * confirmed or cancelled. OK refills a blank entry with a default and shows a notice before
 * closing, while Cancel or Escape sets a flag and closes. After the dialog closes, the caller
 * reads the flag and the current text through GetSelectedData.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using CYVIREN.Forms;
using static CYVIREN.Methods;
using static CYVIREN.TraceMethods;


namespace CYVIREN
{
    public class SelectionForm : Form
    {
        private Button ok_button;
        private Button cancel_button;
        private Button restart_button;
        private GroupBox variable_groupbox;
        private Label variable_label;
        private TextBox variable_textbox;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Starts false and only OnCancel sets it true, so any other way of closing reports the
        /// dialog as not cancelled.
        /// </summary>
        private bool cancelled;

        public SelectionForm(string resultVariable)
        {
            // Must come first, because it creates variable_textbox, which the next line writes to.
            InitializeComponent();
            variable_textbox.Text = resultVariable;
        }

        void OnOk(object sender, EventArgs e)
        {
            // Trimming serves only the blank test; the textbox keeps the untrimmed text, so "  abc
            // " is returned with its spaces.
            var selectedText = variable_textbox.Text.Trim();
            if (string.IsNullOrEmpty(selectedText))
            {
                // Blank or whitespace-only input is replaced by a default, and the dialog still
                // closes as OK; the notice only informs, it does not keep the dialog open.
                variable_textbox.Text = DebugForm.GetString(5L, 6, 91687666);
                var value = new StringBuilder();
                value.Append(DebugForm.GetString(11L, 2, 91688050));
                value.AppendLine();
                value.Append(string.Format(DebugForm.GetString(9L, 0, 91688150), DebugForm.GetString(14L, 3, 91687671)));
                value.AppendLine();
                value.AppendLine(DebugForm.GetString(6L, 4, 91688090));
                MessageBox.Show(value.ToString(), DebugForm.GetString(9L, 6, 91688292), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Cleared on OK so a dialog reused after an earlier Cancel reports the OK.
            cancelled = false;
            Close();
        }

        public Methods.SelectedData GetSelectedData()
        {
            var selectedData = new Methods.SelectedData();
            selectedData.Cancelled = cancelled;
            // Result is read from the textbox at call time, so after a blank OK it returns the
            // refilled default, never an empty or whitespace-only string.
            selectedData.Result = variable_textbox.Text;
            return selectedData;
        }

        private void OnCancel(object sender, EventArgs e)
        {
            // Closing through Escape also lands here, because CancelButton is cancel_button.
            cancelled = true;
            Close();
        }

        /// <summary>
        /// Shows information only; it changes neither the text nor the cancelled flag.
        /// </summary>
        private void OnRestart(object sender, EventArgs e)
        {
            MessageBox.Show(TraceMethods.Strings.Get(243, 'Ó'), DebugForm.GetString(4L, 2, 91688288), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires each button's Click handler; AcceptButton sends Enter to
        /// OnOk, and the button TabIndex values put Cancel first in tab order.
        /// </summary>
        private void InitializeComponent()
        {
            this.ok_button = new Button();
            this.cancel_button = new Button();
            this.restart_button = new Button();
            this.variable_groupbox = new GroupBox();
            this.variable_label = new Label();
            this.variable_textbox = new TextBox();
            this.variable_groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // ok_button
            // 
            this.ok_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ok_button.Location = new Point(261, 100);
            this.ok_button.Margin = new Padding(4);
            this.ok_button.Name = DebugForm.GetString(15L, 5, 91688250);
            this.ok_button.Size = new Size(100, 32);
            this.ok_button.TabIndex = 1;
            this.ok_button.Text = DebugForm.GetString(7L, 0, 91688251);
            this.ok_button.UseVisualStyleBackColor = true;
            this.ok_button.Click += new EventHandler(this.OnOk);
            // 
            // cancel_button
            // 
            this.cancel_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cancel_button.DialogResult = DialogResult.Cancel;
            this.cancel_button.Location = new Point(153, 100);
            this.cancel_button.Margin = new Padding(4);
            this.cancel_button.Name = DebugForm.GetString(7L, 8, 91688254);
            this.cancel_button.Size = new Size(100, 32);
            this.cancel_button.TabIndex = 0;
            this.cancel_button.Text = DebugForm.GetString(11L, 6, 91688244);
            this.cancel_button.UseVisualStyleBackColor = true;
            this.cancel_button.Click += new EventHandler(this.OnCancel);
            // 
            // restart_button
            // 
            this.restart_button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.restart_button.Location = new Point(45, 100);
            this.restart_button.Margin = new Padding(4);
            this.restart_button.Name = DebugForm.GetString(9L, 8, 91686921);
            this.restart_button.Size = new Size(100, 32);
            this.restart_button.TabIndex = 7;
            this.restart_button.Text = DebugForm.GetString(2L, 2, 91688231);
            this.restart_button.UseVisualStyleBackColor = true;
            this.restart_button.Click += new EventHandler(this.OnRestart);
            // 
            // variable_groupbox
            // 
            this.variable_groupbox.Controls.Add(this.variable_label);
            this.variable_groupbox.Controls.Add(this.variable_textbox);
            this.variable_groupbox.Location = new Point(9, 11);
            this.variable_groupbox.Margin = new Padding(4);
            this.variable_groupbox.Name = DebugForm.GetString(11L, 2, 91688224);
            this.variable_groupbox.Padding = new Padding(4);
            this.variable_groupbox.Size = new Size(387, 80);
            this.variable_groupbox.TabIndex = 11;
            this.variable_groupbox.TabStop = false;
            this.variable_groupbox.Text = DebugForm.GetString(0L, 3, 91688413);
            // 
            // variable_label
            // 
            this.variable_label.AutoSize = true;
            this.variable_label.ForeColor = TraceMethods.Colors.Get(856, 872);
            this.variable_label.Location = new Point(15, 51);
            this.variable_label.Margin = new Padding(4, 0, 4, 0);
            this.variable_label.Name = DebugForm.GetString(6L, 8, 91688432);
            this.variable_label.Size = new Size(370, 17);
            this.variable_label.TabIndex = 9;
            this.variable_label.Text = DebugForm.GetString(1L, 4, 91688432);
            // 
            // variable_textbox
            // 
            this.variable_textbox.Location = new Point(18, 24);
            this.variable_textbox.Margin = new Padding(4);
            this.variable_textbox.Name = DebugForm.GetString(4L, 8, 91688371);
            this.variable_textbox.Size = new Size(315, 23);
            this.variable_textbox.TabIndex = 6;
            // 
            // SelectionForm
            // 
            this.AcceptButton = this.ok_button;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancel_button;
            this.ClientSize = new Size(406, 146);
            this.ControlBox = false;
            this.Controls.Add(this.variable_groupbox);
            this.Controls.Add(this.restart_button);
            this.Controls.Add(this.cancel_button);
            this.Controls.Add(this.ok_button);
            this.Font = new Font(DebugForm.GetString(3L, 6, 91686946), 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Margin = new Padding(4);
            this.Name = DebugForm.GetString(11L, 4, 91688371);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = DebugForm.GetString(11L, 2, 91688357);
            this.variable_groupbox.ResumeLayout(false);
            this.variable_groupbox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
