// Stand-in for Office's command bars (Microsoft.Office.Core): in-memory bars and buttons whose
// Execute raises Click, as a click on the toolbar does in Office.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoBarPosition { msoBarTop = 1 }

    public enum MsoControlType { msoControlButton = 1 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars : IEnumerable
    {
        internal readonly List<CommandBar> Bars = new List<CommandBar>();

        /// <summary>
        /// Ignores all arguments, so the bar gets no name or position, unlike Office, which applies
        /// them.
        /// </summary>
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            CommandBar bar = new CommandBar(this);
            Bars.Add(bar);
            return bar;
        }

        public IEnumerator GetEnumerator()
        {
            return Bars.GetEnumerator();
        }
    }

    public class CommandBar
    {
        private readonly CommandBars owner;
        private readonly CommandBarControls controls = new CommandBarControls();

        internal CommandBar(CommandBars owner)
        {
            this.owner = owner;
        }

        public CommandBarControls Controls { get { return controls; } }
        public bool Visible { get; set; }

        public void Delete()
        {
            owner.Bars.Remove(this);
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarButton> buttons = new List<CommandBarButton>();

        /// <summary>
        /// Ignores every argument and always makes a button, unlike Office, which makes a control
        /// of the given Type.
        /// </summary>
        public CommandBarButton Add(MsoControlType Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarButton button = new CommandBarButton();
            buttons.Add(button);
            return button;
        }

        public IEnumerator GetEnumerator()
        {
            return buttons.GetEnumerator();
        }
    }

    public class CommandBarButton
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public string Caption { get; set; }

        public void Execute()
        {
            bool cancelDefault = false;
            Click?.Invoke(this, ref cancelDefault);
        }
    }
}
