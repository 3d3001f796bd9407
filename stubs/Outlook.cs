// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook): a plain in-memory
// application, explorer, selection and mail item with only the members the add-in and its host call.
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlFlagIcon
    {
        olNoFlagIcon = 0, olPurpleFlagIcon = 1, olOrangeFlagIcon = 2, olGreenFlagIcon = 3,
        olYellowFlagIcon = 4, olBlueFlagIcon = 5, olRedFlagIcon = 6
    }

    public enum OlFlagStatus { olNoFlag = 0, olFlagComplete = 1, olFlagMarked = 2 }

    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();

    public class Application
    {
        private readonly Explorer explorer = new Explorer();

        /// <summary>
        /// Always returns the same explorer, while Outlook returns null when no explorer window is
        /// open.
        /// </summary>
        public Explorer ActiveExplorer()
        {
            return explorer;
        }
    }

    public class Explorer
    {
        private readonly Selection selection = new Selection();
        private readonly CommandBars commandBars = new CommandBars();

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

        public Selection Selection { get { return selection; } }
        public CommandBars CommandBars { get { return commandBars; } }

        public void ClearSelection()
        {
            selection.Items.Clear();
            SelectionChange?.Invoke();
        }

        public void AddToSelection(object Item)
        {
            selection.Items.Add(Item);
            SelectionChange?.Invoke();
        }
    }

    public class Selection
    {
        internal readonly List<object> Items = new List<object>();

        public int Count { get { return Items.Count; } }

        // 1-based, as in Outlook.
        public object this[int Index] { get { return Items[Index - 1]; } }
    }

    public class MailItem
    {
        // Outlook gives an empty string, not null, for a text property that was never set.
        private string subject = "", billingInformation = "", flagRequest = "";
        private OlFlagIcon flagIcon;
        private OlFlagStatus flagStatus;
        /// <summary>
        /// Unset dates stay at DateTime.MinValue here, while Outlook reports a year-4501 date when
        /// none is set.
        /// </summary>
        private DateTime flagDueBy, reminderTime;
        private bool reminderSet;

        // False once a property has been set, true after Save.
        public bool Saved { get; private set; } = true;

        public string Subject { get { return subject; } set { subject = Change(value); } }
        public string BillingInformation { get { return billingInformation; } set { billingInformation = Change(value); } }
        public string FlagRequest { get { return flagRequest; } set { flagRequest = Change(value); } }
        public OlFlagIcon FlagIcon { get { return flagIcon; } set { flagIcon = Change(value); } }
        public OlFlagStatus FlagStatus { get { return flagStatus; } set { flagStatus = Change(value); } }
        public DateTime FlagDueBy { get { return flagDueBy; } set { flagDueBy = Change(value); } }
        public DateTime ReminderTime { get { return reminderTime; } set { reminderTime = Change(value); } }
        public bool ReminderSet { get { return reminderSet; } set { reminderSet = Change(value); } }

        public void Save()
        {
            Saved = true;
        }

        private T Change<T>(T value)
        {
            Saved = false;
            return value;
        }
    }
}
