/*
 * Shows and edits the note that one mail item keeps in BillingInformation after the marker,
 * together with the mail's reminder and the display-automatically setting. The constructor reads
 * the note, and Load fills the reminder label and the check box. The reminder button opens
 * frmReminder over the same mail and relabels from its result. Closing writes the text back and
 * saves the mail only when the text changed.
 */
using System;
using System.Windows.Forms;

using Outlook = Microsoft.Office.Interop.Outlook;

namespace AutoNote
{
    public partial class frmNote : Form
    {
        // ThisApplication writes this marker into BillingInformation; the note text follows it.
        private const string Marker = "AutoNote:";

        private Outlook.MailItem currentemail;
        private string note;
        public frmNote(ref Outlook.MailItem CurrentEmail)
        {
            InitializeComponent();
            currentemail = CurrentEmail;
            this.Text = currentemail.Subject;
            string billing = currentemail.BillingInformation;
            // "AutoNote:x" gives the note "x"; a value without the marker, such as "abc", gives an
            // empty note.
            note = billing.StartsWith(Marker) ? billing.Substring(Marker.Length) : "";
            txtNote.Text = note;
        }

        private void frmNote_Load(object sender, EventArgs e)
        {
            ShowReminder(currentemail.ReminderSet);
            AutoNote.Properties.Settings AutoNoteSettings = new AutoNote.Properties.Settings();
            chkDisplayAutomatically.Checked = AutoNoteSettings.optDisplayNoteAutomatically;
            // Hooked only now, so showing the setting does not write it back.
            chkDisplayAutomatically.CheckedChanged += new EventHandler(chkDisplayAutomatically_CheckedChanged);
        }

        private void ShowReminder(bool reminderSet)
        {
            // Formats ReminderTime as short date and time ("g"), followed by the mail's
            // FlagRequest text.
            if (reminderSet)
                lblReminder.Text = "Reminder: " + currentemail.ReminderTime.ToString("g") + " " + currentemail.FlagRequest;
            else
                lblReminder.Text = "No reminder";
        }

        private void cmdReminder_Click(object sender, EventArgs e)
        {
            frmReminder f = new frmReminder(ref currentemail, this.Left, this.Bottom);
            // frmReminder returns OK when it set the reminder and Cancel when it cleared it.
            ShowReminder(f.ShowDialog(this) == DialogResult.OK);
        }

        private void chkDisplayAutomatically_CheckedChanged(object sender, EventArgs e)
        {
            AutoNote.Properties.Settings AutoNoteSettings = new AutoNote.Properties.Settings();
            AutoNoteSettings.optDisplayNoteAutomatically = chkDisplayAutomatically.Checked;
            AutoNoteSettings.Save();
        }

        private void frmNote_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Compared with the text read at open, so closing with an unchanged note leaves the
            // mail's Saved state as it was.
            if (txtNote.Text != note)
            {
                currentemail.BillingInformation = Marker + txtNote.Text;
                currentemail.Save();
            }
        }
    }
}
