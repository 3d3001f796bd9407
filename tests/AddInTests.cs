/*
 * Drives the AutoNote add-in from xUnit tests through the stub Outlook explorer and its command
 * bar. The static constructor starts one background STA thread that runs queued actions, and loads
 * the add-in there once. Each test sends its body through OnUi, which waits for it and rethrows
 * any failure on the test thread. Helpers build saved mail items, change the explorer selection,
 * click the add-in's single button and list the visible note forms. WithOption sets the display
 * setting for one test, then restores it and clears the selection. Parallel runs are off because
 * every test shares the add-in, the explorer and the saved settings.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using AutoNote;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class AddInTests
    {
        // Globals lets the add-in be loaded once a process, so all tests share it, on one UI thread.
        private static readonly Outlook.Application outlook = new Outlook.Application();
        /// <summary>
        /// Through the host, the add-in reaches this same explorer, because the stub application
        /// holds only one.
        /// </summary>
        private static readonly Outlook.Explorer explorer = outlook.ActiveExplorer();
        /// <summary>
        /// Never completed, so the UI thread waits on it for the whole process; as a background
        /// thread it does not keep the process alive.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static AddInTests()
        {
            // The UI thread sees only locals here: a static of this class would wait for this constructor.
            BlockingCollection<Action> queue = work;
            Outlook.Application host = outlook;
            Thread ui = new Thread(() => { foreach (Action action in queue.GetConsumingEnumerable()) action(); });
            ui.IsBackground = true;
            // STA is set because Windows Forms needs it for dialogs and for some controls.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Loading on the UI thread makes any form the add-in creates later belong to that
            // thread and its message loop.
            OnUi(() => Example.Host.Load(host));
        }

        private static void OnUi(Action action)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    // Set after the catch, so the waiting caller is released even when the action
                    // throws.
                    done.Set();
                });
                // Blocks the calling thread; a call to OnUi from the UI thread itself would wait
                // forever, so only test threads call it.
                done.Wait();
            }
            // Rethrowing through ExceptionDispatchInfo keeps the original stack trace for the test
            // report.
            if (error != null) error.Throw();
        }

        // Acts on the first open form that matches, from the loop of the dialog that is running.
        private static void WhenOpen(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, so it still fires while
            // a modal dialog's own loop is running.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (form == null) return;
                // Disposed before act, because act may block in a nested dialog loop, where
                // further ticks would act on the same form again.
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searches every nested control; Single throws when the name is missing or appears
            // twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static Outlook.MailItem Mail(string billingInformation)
        {
            // Mail(null) leaves BillingInformation null and makes the subject "Mail "; the Save
            // resets Saved, so a later true value shows the add-in saved the mail.
            Outlook.MailItem mail = new Outlook.MailItem { Subject = "Mail " + billingInformation, BillingInformation = billingInformation };
            mail.Save();
            return mail;
        }

        private static void Select(params object[] items)
        {
            // Each clear and each add raises SelectionChange, so Select(a, b) raises three events,
            // and Select() only clears.
            explorer.ClearSelection();
            foreach (object item in items) explorer.AddToSelection(item);
        }

        private static void ClickButton()
        {
            // Single makes the click fail unless exactly one bar with exactly one button exists.
            explorer.CommandBars.Cast<Office.CommandBar>().Single().Controls.Cast<Office.CommandBarButton>().Single().Execute();
        }

        private static frmNote[] ShownNotes()
        {
            // Forms that are still open but hidden are not counted.
            return System.Windows.Forms.Application.OpenForms.OfType<frmNote>().Where(f => f.Visible).ToArray();
        }

        private static void WithOption(bool display, Action action)
        {
            AutoNote.Properties.Settings settings = new AutoNote.Properties.Settings();
            bool before = settings.optDisplayNoteAutomatically;
            settings.optDisplayNoteAutomatically = display;
            settings.Save();
            try { action(); }
            finally
            {
                // Restores the previous setting even when the action fails, so later tests start
                // with the stored option unchanged.
                settings.optDisplayNoteAutomatically = before;
                settings.Save();
                explorer.ClearSelection();
            }
        }

        [Fact]
        public void LoadPutsTheButtonOnTheExplorer()
        {
            // Load must have added exactly one visible bar whose single button is captioned
            // AutoNote.
            Office.CommandBar bar = explorer.CommandBars.Cast<Office.CommandBar>().Single();
            Assert.True(bar.Visible);
            Assert.Equal("AutoNote", bar.Controls.Cast<Office.CommandBarButton>().Single().Caption);
        }

        [Fact]
        public void ButtonOnAFreshMailMarksFlagsSavesAndOpensItsNote()
        {
            OnUi(() => WithOption(true, () =>
            {
                // A mail with a null note and one with an empty note both count as fresh: the
                // button writes the bare marker, sets a yellow flag and saves.
                Outlook.MailItem mail = Mail(null);
                Select(mail);
                ClickButton();
                Assert.Equal("AutoNote:", mail.BillingInformation);
                Assert.Equal(Outlook.OlFlagIcon.olYellowFlagIcon, mail.FlagIcon);
                Assert.True(mail.Saved);
                // The note form's title is the mail's subject.
                Assert.Equal(mail.Subject, ShownNotes().Single().Text);

                mail = Mail("");
                Select(mail);
                ClickButton();
                Assert.Equal("AutoNote:", mail.BillingInformation);
                Assert.Equal(Outlook.OlFlagIcon.olYellowFlagIcon, mail.FlagIcon);
            }));
        }

        [Fact]
        public void ButtonShowsTheNewNoteWithAutomaticDisplayOff()
        {
            OnUi(() => WithOption(false, () =>
            {
                Select(Mail(null));
                ClickButton();
                // The button opens the note even when automatic display is off.
                Assert.Single(ShownNotes());
            }));
        }

        [Fact]
        public void ButtonOpensAnExistingNoteWithoutSavingAndIgnoresOtherSelections()
        {
            OnUi(() => WithOption(false, () =>
            {
                Outlook.MailItem mail = Mail("AutoNote:old");
                mail.FlagIcon = Outlook.OlFlagIcon.olRedFlagIcon;
                mail.Save();
                Select(mail);
                ClickButton();
                Assert.Single(ShownNotes());
                // An unchanged flag and an unchanged Saved state show that the button wrote
                // nothing to a mail that already has a note.
                Assert.Equal(Outlook.OlFlagIcon.olRedFlagIcon, mail.FlagIcon);
                Assert.True(mail.Saved);

                Outlook.MailItem first = Mail(null), second = Mail(null);
                Select(first, second);
                ClickButton();
                // Two mails, or an item that is not a mail, make the button do nothing, so neither
                // mail's null note is touched.
                Select(new object());
                ClickButton();
                Assert.Empty(ShownNotes());
                Assert.Null(first.BillingInformation);
                Assert.Null(second.BillingInformation);
            }));
        }

        [Fact]
        public void SelectionClosesTheOpenNoteAndFollowsTheOption()
        {
            OnUi(() =>
            {
                WithOption(true, () =>
                {
                    // With the option on, each mail with a note replaces the open form, and a mail
                    // without the marker closes it and opens nothing.
                    Select(Mail("AutoNote:a"));
                    frmNote first = ShownNotes().Single();
                    Select(Mail("AutoNote:b"));
                    Assert.NotSame(first, ShownNotes().Single());
                    Select(Mail(null));
                    Assert.Empty(ShownNotes());
                    Select(Mail(""));
                    Assert.Empty(ShownNotes());
                });
                WithOption(false, () =>
                {
                    Select(Mail("AutoNote:a"));
                    Assert.Empty(ShownNotes());
                });
            });
        }

        [Fact]
        public void EditedNoteIsStoredAfterTheMarkerWhenTheFormCloses()
        {
            OnUi(() => WithOption(true, () =>
            {
                Outlook.MailItem mail = Mail("AutoNote:old text");
                Select(mail);
                TextBox text = Find<TextBox>(ShownNotes().Single(), "txtNote");
                Assert.Equal("old text", text.Text);
                // Clearing the selection below closes the form, and its FormClosed handler stores
                // the marker plus the new text and saves.
                text.Text = "new text";
                Select();
                Assert.Equal("AutoNote:new text", mail.BillingInformation);
                Assert.True(mail.Saved);
            }));
        }

        [Fact]
        public void CheckBoxSavesTheOptionAndTheNextSelectionFollowsIt()
        {
            OnUi(() => WithOption(true, () =>
            {
                Select(Mail("AutoNote:a"));
                CheckBox option = Find<CheckBox>(ShownNotes().Single(), "chkDisplayAutomatically");
                Assert.True(option.Checked);
                // The handler hooked in Load saves the setting at once, so a fresh Settings object
                // already reads false.
                option.Checked = false;
                Assert.False(new AutoNote.Properties.Settings().optDisplayNoteAutomatically);
                Select(Mail("AutoNote:b"));
                Assert.Empty(ShownNotes());
            }));
        }

        [Fact]
        public void ReminderSetFromTheNoteFlagsTheMailAndShowsOnTheForm()
        {
            OnUi(() => WithOption(true, () =>
            {
                Outlook.MailItem mail = Mail("AutoNote:");
                Select(mail);
                frmNote note = ShownNotes().Single();
                // Registered before the click, because PerformClick blocks in the reminder dialog
                // and the timer acts from inside that dialog's loop.
                WhenOpen(f => f is frmReminder, reminder =>
                {
                    Find<TextBox>(reminder, "txtReminderNote").Text = "Follow up";
                    Find<Button>(reminder, "cmdSetReminder").PerformClick();
                });
                Find<Button>(note, "cmdReminder").PerformClick();
                Assert.True(mail.ReminderSet);
                // Setting the reminder must put a future time in both ReminderTime and FlagDueBy,
                // mark the flag red with the typed request, and save.
                Assert.True(mail.ReminderTime > DateTime.Now);
                Assert.Equal(mail.ReminderTime, mail.FlagDueBy);
                Assert.Equal(Outlook.OlFlagStatus.olFlagMarked, mail.FlagStatus);
                Assert.Equal("Follow up", mail.FlagRequest);
                Assert.Equal(Outlook.OlFlagIcon.olRedFlagIcon, mail.FlagIcon);
                Assert.True(mail.Saved);
                Assert.Contains("Follow up", Find<Label>(note, "lblReminder").Text);
            }));
        }

        [Fact]
        public void ReminderClearedFromTheNoteResetsTheMail()
        {
            OnUi(() => WithOption(true, () =>
            {
                Outlook.MailItem mail = Mail("AutoNote:");
                mail.ReminderSet = true;
                mail.ReminderTime = DateTime.Now.AddDays(1);
                mail.FlagRequest = "Call back";
                mail.FlagIcon = Outlook.OlFlagIcon.olRedFlagIcon;
                mail.Save();
                Select(mail);
                Label label = Find<Label>(ShownNotes().Single(), "lblReminder");
                Assert.Contains("Call back", label.Text);
                // Clearing must reset both dates to year 4501, empty the request, turn the flag
                // back to yellow and save.
                WhenOpen(f => f is frmReminder, reminder => Find<Button>(reminder, "cmdClearReminder").PerformClick());
                Find<Button>(ShownNotes().Single(), "cmdReminder").PerformClick();
                Assert.False(mail.ReminderSet);
                Assert.Equal(4501, mail.ReminderTime.Year);
                Assert.Equal(4501, mail.FlagDueBy.Year);
                Assert.Equal("", mail.FlagRequest);
                Assert.Equal(Outlook.OlFlagIcon.olYellowFlagIcon, mail.FlagIcon);
                Assert.True(mail.Saved);
                Assert.DoesNotContain("Call back", label.Text);
            }));
        }

        [Fact]
        public void ReminderRefusesAnEmptyPastOrUnreadableTime()
        {
            OnUi(() => WithOption(true, () =>
            {
                Outlook.MailItem mail = Mail("AutoNote:");
                Select(mail);
                int refusals = 0;
                WhenOpen(f => f is frmReminder, reminder =>
                {
                    ComboBox time = Find<ComboBox>(reminder, "cmbTime");
                    Button set = Find<Button>(reminder, "cmdSetReminder");
                    // Three refusals: an empty time, unreadable text, and midnight on a day
                    // already past.
                    foreach (string text in new[] { "", "not a time", "00:00" })
                    {
                        // The calendar goes to yesterday before the time is typed, so "00:00"
                        // falls in the past.
                        if (text == "00:00") Find<MonthCalendar>(reminder, "monthCalendar1").SetDate(DateTime.Today.AddDays(-1));
                        time.Text = text;
                        // Armed anew for each attempt, because the set click blocks until its
                        // message box, matched here by type name, is closed.
                        WhenOpen(f => f.GetType().Name == "MessageBoxForm", box => { refusals++; box.Close(); });
                        set.PerformClick();
                    }
                    // Closing without a valid set must leave the mail's reminder and request as
                    // they were, and the mail still saved.
                    reminder.Close();
                });
                Find<Button>(ShownNotes().Single(), "cmdReminder").PerformClick();
                Assert.Equal(3, refusals);
                Assert.False(mail.ReminderSet);
                Assert.Equal("", mail.FlagRequest);
                Assert.True(mail.Saved);
            }));
        }
    }
}
