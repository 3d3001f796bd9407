// Plays Outlook's part: loads the add-in as Outlook's runtime does and shows one explorer window
// over a few mail items of its own.
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using AutoNote;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;

namespace Example
{
    /// <summary>
    /// Gives the add-in its host: a Host is passed to ThisApplication, and GetService hands the
    /// same object back as its host item provider.
    /// </summary>
    public class Host : IRuntimeServiceProvider, IHostItemProvider
    {
        private readonly Outlook.Application outlook;

        public Host(Outlook.Application outlook)
        {
            this.outlook = outlook;
        }

        // Serves the host item provider only: the add-in runs without a cached data provider.
        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        /// <summary>
        /// Ignores both arguments and always returns the application given to the constructor.
        /// </summary>
        public object GetHostObject(Type primaryType, string primaryCookie)
        {
            return outlook;
        }

        public static IStartup Load(Outlook.Application outlook)
        {
            // Runs the IStartup steps in their listed order right after construction; the caller
            // keeps the returned add-in so it can call OnShutdown later.
            IStartup addIn = new ThisApplication(new Host(outlook));
            addIn.Initialize();
            addIn.FinishInitialization();
            addIn.InitializeDataBindings();
            return addIn;
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Outlook.Application outlook = new Outlook.Application();
            IStartup addIn = Host.Load(outlook);
            // The add-in reaches this same explorer, since GetHostObject hands it this
            // application, so the selections made below are the ones it sees.
            Outlook.Explorer explorer = outlook.ActiveExplorer();

            Form window = new Form { Text = "Inbox - Explorer", Width = 520, Height = 300 };
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Subject", 360);
            list.Columns.Add("Flag", 130);
            foreach (string subject in new[] { "Quarterly report", "Lunch on Friday?", "Server maintenance" })
            {
                Outlook.MailItem mail = new Outlook.MailItem { Subject = subject };
                // Saved so each mail starts unchanged; the row keeps the mail in Tag for the
                // selection and refresh handlers below.
                mail.Save();
                list.Items.Add(new ListViewItem(new[] { subject, mail.FlagIcon.ToString() }) { Tag = mail });
            }
            list.SelectedIndexChanged += delegate
            {
                // Rebuilds the explorer selection from the selected rows; in the stub, each clear
                // and each add raises SelectionChange once.
                explorer.ClearSelection();
                foreach (ListViewItem row in list.SelectedItems)
                    explorer.AddToSelection(row.Tag);
            };

            ToolStrip strip = new ToolStrip();
            // Makes a toolbar entry for every button on every explorer command bar, which holds
            // whatever the add-in added during Load.
            foreach (Office.CommandBar bar in explorer.CommandBars)
                foreach (Office.CommandBarButton control in bar.Controls)
                    strip.Items.Add(control.Caption, null, delegate
                    {
                        control.Execute();
                        // Refreshes the Flag column afterwards, because the button's Click
                        // handlers can change a mail's FlagIcon.
                        foreach (ListViewItem row in list.Items)
                            row.SubItems[1].Text = ((Outlook.MailItem)row.Tag).FlagIcon.ToString();
                    });

            window.Controls.Add(list);
            window.Controls.Add(strip);
            // Closing the window raises the add-in's Shutdown event through OnShutdown.
            window.FormClosed += delegate { addIn.OnShutdown(); };
            System.Windows.Forms.Application.Run(window);
        }
    }
}
