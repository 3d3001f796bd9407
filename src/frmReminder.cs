/*
 * A small dialog that edits the reminder and follow-up flag on one Outlook mail item handed in by
 * the caller. The constructor fills the time list with half-hour slots. Load places the window at
 * the caller's coordinates and seeds the calendar, time and note from the item's reminder, or from
 * the next full hour. Set checks the chosen date and time, writes reminder, due date, flag and
 * note to the item, saves it and returns OK. Clear removes them and returns Cancel, and Enter in
 * the time box acts as Set.
 */
using System;
using System.Windows.Forms;

using System.Windows;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AutoNote
{
    public partial class frmReminder : Form
    {

        /// <summary>
        /// The item is changed and saved in place; the form keeps no separate copy of the edits.
        /// </summary>
        private Outlook.MailItem currentemail;
        private int posx, posy;
        public frmReminder(ref Outlook.MailItem CurrentEmail,int posX,int posY)
        {
            InitializeComponent();
            this.posy = posY;
            this.posx = posX;
            currentemail = CurrentEmail;
            // Builds 48 entries, for example i = 13 gives 13:00 and 13:30, written in the
            // culture's short time format so that Set can parse them back.
            for (int i = 0; i < 24; i++)
            {
                DateTime time = DateTime.Parse(i.ToString() + ":00");
                cmbTime.Items.Add(time.ToShortTimeString());
                time = DateTime.Parse(i.ToString()+":30");
                cmbTime.Items.Add(time.ToShortTimeString());
            }
        }

        private void frmReminder_Load(object sender, EventArgs e)
        {
            this.Top = posy;
            this.Left = posx;
            if (currentemail.ReminderSet)
            {
                monthCalendar1.SetDate(currentemail.ReminderTime);
                cmbTime.Text = currentemail.ReminderTime.ToShortTimeString();
            }
            else
            {
                // The next full hour, on its own date: tomorrow after 23:00.
                DateTime nextHour = DateTime.Today.AddHours(DateTime.Now.Hour + 1);
                monthCalendar1.SetDate(nextHour);
                cmbTime.Text = nextHour.ToShortTimeString();
            }
            // Replaces the designer's default note with the item's FlagRequest, even when no
            // reminder is set.
            txtReminderNote.Text = currentemail.FlagRequest;
            txtReminderNote.Focus();
            txtReminderNote.SelectAll();
        }

        private void cmdClearReminder_Click(object sender, EventArgs e)
        {
            currentemail.ReminderSet = false;
            // Both dates get the same fixed far-future value, alongside ReminderSet being turned
            // off.
            currentemail.ReminderTime = DateTime.Parse("1/01/4501 12:00:00 AM");
            currentemail.FlagDueBy = DateTime.Parse("1/01/4501 12:00:00 AM");
            currentemail.FlagRequest = "";
            AutoNote.Properties.Settings AutoNoteSettings = new AutoNote.Properties.Settings();
            // The icon comes from an application setting cast to the Outlook enum, so the setting
            // must hold a valid icon number.
            currentemail.FlagIcon = (Outlook.OlFlagIcon) AutoNoteSettings.FlagWithNote;
            currentemail.Save();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cmdSetReminder_Click(object sender, EventArgs e)
        {
            try
            {
                // Joins the last selected calendar day with the typed or chosen time text; text
                // that will not parse throws FormatException, which is caught below.
                DateTime dte = DateTime.Parse(monthCalendar1.SelectionEnd.ToShortDateString() + " " + cmbTime.Text);
                if (cmbTime.Text == "")
                {
                    System.Windows.Forms.MessageBox.Show("No Time Was Selected !", "Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // A moment earlier than now is refused, for example today's 09:00 chosen at 09:10.
                if (dte.CompareTo(DateTime.Now) < 0)
                {
                    System.Windows.Forms.MessageBox.Show("Selected Date/Time is in the Past !", "Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                currentemail.ReminderTime = dte;
                currentemail.ReminderSet = true;
                AutoNote.Properties.Settings AutoNoteSettings = new AutoNote.Properties.Settings();
                currentemail.FlagIcon = (Outlook.OlFlagIcon)AutoNoteSettings.FlagWithReminder;
                currentemail.FlagDueBy = dte;
                currentemail.FlagStatus = Outlook.OlFlagStatus.olFlagMarked;
                currentemail.FlagRequest = txtReminderNote.Text ;
                currentemail.Save();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch(FormatException )
            {
                System.Windows.Forms.MessageBox.Show("Invalid Date/Time Selected", "Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
        }

        private void cmbTime_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same checks and save as the Set button; the null sender and args are
            // not read by that handler.
            if(e.KeyValue ==(int) (Keys.Enter))
            {
                cmdSetReminder_Click(null,null);
            }
            
        }
    }
}
