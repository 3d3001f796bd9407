namespace AutoNote
{
    partial class frmNote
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
            this.txtNote = new System.Windows.Forms.TextBox();
            this.cmdReminder = new System.Windows.Forms.Button();
            this.lblReminder = new System.Windows.Forms.Label();
            this.chkDisplayAutomatically = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(12, 12);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNote.Size = new System.Drawing.Size(295, 130);
            this.txtNote.TabIndex = 1;
            // 
            // cmdReminder
            // 
            this.cmdReminder.Location = new System.Drawing.Point(12, 150);
            this.cmdReminder.Name = "cmdReminder";
            this.cmdReminder.Size = new System.Drawing.Size(80, 33);
            this.cmdReminder.TabIndex = 2;
            this.cmdReminder.Text = "Reminder...";
            this.cmdReminder.UseVisualStyleBackColor = true;
            this.cmdReminder.Click += new System.EventHandler(this.cmdReminder_Click);
            // 
            // lblReminder
            // 
            this.lblReminder.Location = new System.Drawing.Point(98, 150);
            this.lblReminder.Name = "lblReminder";
            this.lblReminder.Size = new System.Drawing.Size(209, 33);
            this.lblReminder.TabIndex = 3;
            this.lblReminder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkDisplayAutomatically
            // 
            this.chkDisplayAutomatically.AutoSize = true;
            this.chkDisplayAutomatically.Location = new System.Drawing.Point(12, 192);
            this.chkDisplayAutomatically.Name = "chkDisplayAutomatically";
            this.chkDisplayAutomatically.Size = new System.Drawing.Size(190, 19);
            this.chkDisplayAutomatically.TabIndex = 4;
            this.chkDisplayAutomatically.Text = "Display notes automatically";
            this.chkDisplayAutomatically.UseVisualStyleBackColor = true;
            // 
            // frmNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 220);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.cmdReminder);
            this.Controls.Add(this.lblReminder);
            this.Controls.Add(this.chkDisplayAutomatically);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmNote";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmNote_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNote_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtNote;
        private System.Windows.Forms.Button cmdReminder;
        private System.Windows.Forms.Label lblReminder;
        private System.Windows.Forms.CheckBox chkDisplayAutomatically;
    }
}
