// Plain stand-in for the ArcMap host: a command on a command bar (ICommandItem). It holds the plug-in's
// ICommand (created once, OnCreate called with the application) and runs it: a tool becomes the current tool.
using System;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    /// <summary>A command item: the plug-in's command, where it sits, and its Execute.</summary>
    public class CommandItem : IHostCommandItem
    {
        private readonly MxApplication m_application;
        private string m_caption, m_message, m_tooltip;

        public CommandItem(MxApplication application, string id, int subType, ICommand command)
        {
            m_application = application;
            ID = new UIDClass { Value = id, SubType = subType };
            Command = command;
        }

        /// <summary>The plug-in's command; null when its class is not found or failed to start.</summary>
        public ICommand Command { get; }

        /// <summary>True when the command is a tool (it then takes the map pane's mouse and key events).</summary>
        public bool IsTool => Command is ITool;

        public UID ID { get; }

        public CommandBar Bar { get; set; }

        public ICommandBar Parent => Bar;

        public bool Group { get; set; }

        public string Tag { get; set; }

        public esriCommandTypes Type => Command is IToolControl ? esriCommandTypes.esriCmdTypeToolControl
            : IsTool ? esriCommandTypes.esriCmdTypeTool : esriCommandTypes.esriCmdTypeCommand;

        public string Name => Read(() => Command?.Name) ?? Convert.ToString(ID.Value);

        public string Caption
        {
            get { return m_caption ?? Read(() => Command?.Caption) ?? Convert.ToString(ID.Value); }
            set { m_caption = value; }
        }

        public string Category => Read(() => Command?.Category) ?? "";

        public string Message
        {
            get { return m_message ?? Read(() => Command?.Message) ?? ""; }
            set { m_message = value; }
        }

        public string Tooltip
        {
            get { return m_tooltip ?? Read(() => Command?.Tooltip) ?? ""; }
            set { m_tooltip = value; }
        }

        /// <summary>The command's Enabled; false when there is no command or it throws.</summary>
        public bool Enabled => Command != null && Read(() => Command.Enabled);

        /// <summary>The command's Checked, or for a tool whether it is the current tool.</summary>
        public bool Checked => Command != null && (ReferenceEquals(m_application.CurrentTool?.Command, Command) || Read(() => Command.Checked));

        /// <summary>Runs the command: a tool becomes the current tool; then OnClick, as ArcMap does.</summary>
        public void Execute()
        {
            if (Command == null || !Enabled)
            {
                return;
            }
            if (IsTool)
            {
                m_application.CurrentTool = this;
            }
            Command.OnClick();
        }

        public void Refresh()
        {
        }

        private static T Read<T>(Func<T> read)
        {
            try
            {
                return read();
            }
            catch (Exception e)
            {
                Registrar.Log("command: " + e.Message);
                return default(T);
            }
        }
    }
}
