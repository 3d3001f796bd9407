namespace AutoNote
{
    partial class frmReminder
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
            this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.cmbTime = new System.Windows.Forms.ComboBox();
            this.cmdSetReminder = new System.Windows.Forms.Button();
            this.cmdClearReminder = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtReminderNote = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.Location = new System.Drawing.Point(1, 51);
            this.monthCalendar1.Margin = new System.Windows.Forms.Padding(9, 10, 9, 10);
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.TabIndex = 1;
            this.monthCalendar1.TabStop = false;
            // 
            // cmbTime
            // 
            this.cmbTime.FormattingEnabled = true;
            this.cmbTime.Location = new System.Drawing.Point(187, 72);
            this.cmbTime.Name = "cmbTime";
            this.cmbTime.Size = new System.Drawing.Size(116, 23);
            this.cmbTime.TabIndex = 2;
            this.cmbTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbTime_KeyDown);
            // 
            // cmdSetReminder
            // 
            this.cmdSetReminder.Location = new System.Drawing.Point(185, 115);
            this.cmdSetReminder.Name = "cmdSetReminder";
            this.cmdSetReminder.Size = new System.Drawing.Size(58, 33);
            this.cmdSetReminder.TabIndex = 3;
            this.cmdSetReminder.Text = "Set";
            this.cmdSetReminder.UseVisualStyleBackColor = true;
            this.cmdSetReminder.Click += new System.EventHandler(this.cmdSetReminder_Click);
            // 
            // cmdClearReminder
            // 
            this.cmdClearReminder.Location = new System.Drawing.Point(249, 115);
            this.cmdClearReminder.Name = "cmdClearReminder";
            this.cmdClearReminder.Size = new System.Drawing.Size(58, 33);
            this.cmdClearReminder.TabIndex = 4;
            this.cmdClearReminder.Text = "Clear";
            this.cmdClearReminder.UseVisualStyleBackColor = true;
            this.cmdClearReminder.Click += new System.EventHandler(this.cmdClearReminder_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(186, 56);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "Time:";
            // 
            // txtReminderNote
            // 
            this.txtReminderNote.Location = new System.Drawing.Point(12, 21);
            this.txtReminderNote.Name = "txtReminderNote";
            this.txtReminderNote.Size = new System.Drawing.Size(295, 23);
            this.txtReminderNote.TabIndex = 1;
            this.txtReminderNote.Text = "Follow up";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "Reminder Note:";
            // 
            // frmReminder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 226);
            this.ControlBox = false;
            this.Controls.Add(this.txtReminderNote);
            this.Controls.Add(this.cmdClearReminder);
            this.Controls.Add(this.cmdSetReminder);
            this.Controls.Add(this.cmbTime);
            this.Controls.Add(this.monthCalendar1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmReminder";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmReminder_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MonthCalendar monthCalendar1;
        private System.Windows.Forms.ComboBox cmbTime;
        private System.Windows.Forms.Button cmdSetReminder;
        private System.Windows.Forms.Button cmdClearReminder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtReminderNote;
        private System.Windows.Forms.Label label2;
    }
}
