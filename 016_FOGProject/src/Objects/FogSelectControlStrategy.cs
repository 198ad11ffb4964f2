/*
 * Binds a named checkbox to a map selection tool for one group. InitilizeSelectionHandling wraps
 * the checkbox in a MapSelectionToolStrategy and subscribes to its activation request. Each
 * request then activates the selection tool with this group name and this strategy's name.
 */
namespace FOG.Project.Objects
{
    using System.Windows.Forms;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.GUI.EsriStrategies;

    public class FogSelectControlStrategy : FogNamedControlStrategy
    {
        public FogSelectControlStrategy(string name, string groupName, CheckBox control)
            : base(name)
        {
            GroupName = groupName;
            Control = control;
        }

        public string GroupName
        {
            get;
            set;
        }

        public CheckBox Control
        {
            get;
            set;
        }

        public MapSelectionToolStrategy SelectionToolStrategy
        {
            get;
            set;
        }

        /// <summary>
        /// Until this runs, SelectionToolStrategy is null and no activation request is handled.
        /// </summary>
        public void InitilizeSelectionHandling(FOG.Common.ApplicationContext context)
        {
            SelectionToolStrategy = new MapSelectionToolStrategy
                                        {
                                            Context = context,
                                            ToolButton = new EsriToolAssociatedCheckbox(Control)
                                        };
            // Attached before Initialize, so a request raised during initialization is already
            // handled.
            SelectionToolStrategy.ToolActivationRequested += OnToolActivationRequested;
            SelectionToolStrategy.Initialize();
        }

        private void OnToolActivationRequested(object sender, System.EventArgs eventArgs)
        {
            // Passes the group name first and the control name second.
            SelectionToolStrategy.ActivateSelectionTool(new[] { GroupName, Name });
        }
    }
}
