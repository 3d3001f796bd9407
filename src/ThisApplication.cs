/*
 * Runs as an Outlook add-in that puts an AutoNote button on a toolbar and opens a note form for a
 * selected mail message. The host calls Initialize, FinishInitialization and
 * InitializeDataBindings in turn. FinishInitialization wires the Startup and Shutdown handlers,
 * and Startup builds the toolbar and listens for selection changes. A message counts as having a
 * note when its BillingInformation is non-empty. The button writes that marker, flags and saves
 * the message, while a selection change only shows notes that already exist. One note form at a
 * time is held in formholder, and each new display closes the previous one first.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AutoNote
{
    [ComVisible(false)]
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisApplication : Microsoft.Office.Tools.Outlook.Application, Microsoft.VisualStudio.Tools.Applications.Runtime.IStartup
    {
        /// <summary>
        /// Service provider from the host, stored by the constructor and queried in Initialize for
        /// the other two services.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private Microsoft.VisualStudio.Tools.Applications.Runtime.IRuntimeServiceProvider RuntimeCallback;

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider HostItemHost;

        /// <summary>
        /// Cache service, which may be null; InitializeCachedData checks for that, but the caching
        /// helpers below call it without a check.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private Microsoft.VisualStudio.Tools.Applications.Runtime.ICachedDataProvider DataHost;

        /// <summary>
        /// Passed wherever a COM method takes an optional argument that is left at its default.
        /// </summary>
        private object missing = Type.Missing;
        /// <summary>
        /// Kept in a field so that shutdown unsubscribes from the same explorer that startup
        /// subscribed to.
        /// </summary>
        private Outlook.Explorer currentExplorer;

        private Office.CommandBar _shortcutBar;
        private Office.CommandBarButton cmdAutoNote;

        /// <summary>
        /// The note form last created, or null before any note has been shown; Close on null throws
        /// and is swallowed by the callers' empty catch blocks.
        /// </summary>
        Form formholder;



        ///<summary>
        ///Required by designer.
        ///</summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        public ThisApplication(Microsoft.VisualStudio.Tools.Applications.Runtime.IRuntimeServiceProvider RuntimeCallback) :
                base(((IHostItemProvider)(RuntimeCallback.GetService(typeof(IHostItemProvider)))), RuntimeCallback, "Application", null, "ThisApplication")
        {
            this.RuntimeCallback = RuntimeCallback;
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void Initialize()
        {
            // Retrieves the services here rather than in the constructor, which keeps only the
            // callback.
            this.HostItemHost = ((IHostItemProvider)(this.RuntimeCallback.GetService(typeof(IHostItemProvider))));
            this.DataHost = ((ICachedDataProvider)(this.RuntimeCallback.GetService(typeof(ICachedDataProvider))));
            // Globals accepts this assignment only once, so a second Initialize on any instance
            // throws NotSupportedException.
            AutoNote.Globals.ThisApplication = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
            this.BeginInitialization();
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void FinishInitialization()
        {
            // The Startup and Shutdown handlers must be attached before OnStartup is called.
            this.InternalStartup();
            this.OnStartup();
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public void InitializeDataBindings()
        {
            this.BindToData();
            this.EndInitialization();
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public override void OnShutdown()
        {
            base.OnShutdown();
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            // Without a cache service there is nothing to fill, so initialization carries on
            // without cached data.
            if ((this.DataHost == null))
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        private void BindToData()
        {
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName)
        {
            this.DataHost.StartCaching(this, MemberName);
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        [DebuggerNonUserCodeAttribute()]
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        private void BeginInitialization()
        {
            // Paired with EndInit in EndInitialization, which runs from InitializeDataBindings
            // after BindToData.
            this.BeginInit();
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        private void EndInitialization()
        {
            this.EndInit();
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        private void InitializeControls()
        {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        private void InitializeComponents()
        {
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        private bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }




        private void ThisApplication_Startup(object sender, System.EventArgs e)
        {
            currentExplorer = this.ActiveExplorer();
            currentExplorer.SelectionChange += new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(CurrentExplorer_Event);
            // The final true creates the bar as temporary; Shutdown also deletes it explicitly.
            _shortcutBar = currentExplorer.CommandBars.Add("AutoNote", Office.MsoBarPosition.msoBarTop, missing, true);
            // Controls.Add returns a generic control, cast to a button so that Caption and Click
            // are available.
            cmdAutoNote = (Office.CommandBarButton)_shortcutBar.Controls.Add(Office.MsoControlType.msoControlButton, missing, missing, missing, true);
            cmdAutoNote.Caption = "AutoNote";
            cmdAutoNote.Click += new Office._CommandBarButtonEvents_ClickEventHandler(cmdAutoNote_Click);
            _shortcutBar.Visible = true;
        }

        private void ThisApplication_Shutdown(object sender, System.EventArgs e)
        {
            // A new delegate over the same method matches the one added at startup, so removal
            // succeeds.
            currentExplorer.SelectionChange -= new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(CurrentExplorer_Event);
            _shortcutBar.Delete();
        }

        private void CurrentExplorer_Event()
        {
            // Fires on every selection change in the explorer, including selections that are empty
            // or hold several items.
            DisplayNote();
        }




        private void cmdAutoNote_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // Closes any note already open so that only one form is shown at a time.
                formholder.Close();
            }
            catch { }
            try
            {
                // Acts only when exactly one item is selected; Outlook collections are 1-based, so
                // Selection[1] is that item.
                if (this.ActiveExplorer().Selection.Count == 1)
                {
                    Object selObject = this.ActiveExplorer().Selection[1];
                    if (selObject is Outlook.MailItem)
                    {
                        Outlook.MailItem mailItem = selObject as Outlook.MailItem;
                        // A non-empty BillingInformation marks a message that already has a note.
                        // The note is then shown without re-flagging or saving the message.
                        if (!string.IsNullOrEmpty(mailItem.BillingInformation))
                        {
                            try
                            {
                                // If constructing or showing the form throws, control falls
                                // through and the message is marked, flagged and saved as if it
                                // had no note.
                                frmNote f = new frmNote(ref mailItem);
                                formholder = f;
                                f.Show();
                                return;
                            }
                            catch { }
                        }
                        try
                        {
                            // Writes the marker that the checks here and in DisplayNote look
                            // for. A failure is ignored and the flag and save still run.
                            mailItem.BillingInformation = "AutoNote:";
                        }
                        catch { }
                        AutoNote.Properties.Settings Settings = new AutoNote.Properties.Settings();
                        // The stored setting is an integer cast to an Outlook flag icon value, so
                        // the setting has to hold a valid icon number.
                        mailItem.FlagIcon = (Outlook.OlFlagIcon)Settings.FlagWithNote;
                        mailItem.Save();
                        // DisplayNote leaves the form hidden when automatic display is off, so the
                        // newly added note is shown here.
                        DisplayNote();
                        // When automatic display is on, DisplayNote has already shown this form
                        // and calling Show again keeps it visible.
                        formholder.Show();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the note for a single selected mail message that carries the marker, subject to
        /// the automatic display setting. Every failure is swallowed, so a bad selection or COM
        /// error just leaves no form open.
        /// </summary>
        void DisplayNote()
        {
            try
            {
                formholder.Close();
            }
            catch { }
            try
            {
                if (this.ActiveExplorer().Selection.Count == 1)
                {
                    Object selObject = this.ActiveExplorer().Selection[1];
                    if (selObject is Outlook.MailItem)
                    {

                        AutoNote.Properties.Settings Settings = new AutoNote.Properties.Settings();
                        Outlook.MailItem mailItem = selObject as Outlook.MailItem;
                        try
                        {
                            // Unmarked messages return here, leaving formholder on the form closed
                            // above.
                            if (string.IsNullOrEmpty(mailItem.BillingInformation))
                                return;
                            // The form is created and stored even when it will not be shown, so
                            // the button handler can show it right after this call.
                            frmNote f = new frmNote(ref mailItem);
                            formholder = f;
                            // With the option off, a selection change opens nothing and the note
                            // appears only through the button.
                            if (!Settings.optDisplayNoteAutomatically) return;
                            f.Show();
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        #region VSTO generated code

        private void InternalStartup()
        {
            // The handlers are attached here and not in the constructor, so they run only after
            // FinishInitialization.
            this.Startup += new System.EventHandler(ThisApplication_Startup);
            this.Shutdown += new System.EventHandler(ThisApplication_Shutdown);
        }

        #endregion
    }

    /// <summary>
    /// Static holder that gives other code access to the running add-in instance.
    /// </summary>
    [DebuggerNonUserCodeAttribute()]
    internal sealed class Globals
    {
        #region Global Variables
        #region ThisApplication

        private static ThisApplication _ThisApplication;
        internal static ThisApplication ThisApplication
        {
            get
            {
                // Returns null until Initialize has stored the instance.
                return _ThisApplication;
            }
            set
            {
                // Set-once rule: the first assignment wins, and any later one throws
                // NotSupportedException, even if the value is null or the same instance.
                if (_ThisApplication == null)
                {
                    _ThisApplication = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        #endregion ThisApplication

        #region VariableProviders

        #endregion VariableProviders
        #endregion Global Variables
    }
}
