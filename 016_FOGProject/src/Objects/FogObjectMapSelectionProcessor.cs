/*
 * Base for processors that turn a map selection into a value on a target object control.
 * ProcessMapSelection validates the definition, then the processor's own Structure, TargetControl
 * and TargetGroup, records the target field name and hands off to the subclass's
 * DoProcessMapSelection. Subclasses write their results back through SetTargetValue or SetValue,
 * both of which forward to TargetControl.SetValueExternally.
 */
namespace FOG.Project.Objects
{
    using System;
    using FOG.Interfaces;

    /// <summary>
    /// Base class for map selection processing. All the subclasses are assuming mass usage,
    /// so they are stateless processors without any data
    /// </summary>
    public abstract class FogObjectMapSelectionProcessor : IFogObjectMapSelectionProcessor
    {
        public IFogStructure Structure { get; set; }
        protected string TargetFieldName { get; private set; }
        public IFogObject Target { get; set; }
        public IFogObjectGroup TargetGroup { get; set; }
        public IFogObjectControl TargetControl { get; set; }

        public IFogObjectMapSelectionProcessorResult ProcessMapSelection(IFogObjectMapSelectionDefinition selectionDefinition)
        {
            if (selectionDefinition == null)
            {
                throw new ArgumentNullException("selectionDefinition");
            }
            selectionDefinition.Validate();
            // Target is not checked here; only Structure, TargetControl and TargetGroup have to be
            // set.
            Validate();
            // Stored before the subclass call because SetTargetValue reads it; the value stays set
            // after the call returns and is replaced on the next run.
            TargetFieldName = selectionDefinition.TargetFieldName;
            return DoProcessMapSelection(selectionDefinition);
        }

        protected abstract IFogObjectMapSelectionProcessorResult DoProcessMapSelection(IFogObjectMapSelectionDefinition selectionDefinition);

        protected void SetTargetValue(string locatedId)
        {
            SetValue(TargetFieldName, locatedId);
        }

        protected void SetValue(string fieldName, object value)
        {
            TargetControl.SetValueExternally(fieldName, value);
        }

        /// <summary>
        /// Virtual so subclasses can add checks; an override that does not call the base skips
        /// these three.
        /// </summary>
        protected virtual void Validate()
        {
            if (Structure == null)
            {
                throw new InvalidOperationException("Structure is not initialized");
            }

            if (TargetControl == null)
            {
                throw new InvalidOperationException("TargetControl is not initialized");
            }

            if (TargetGroup == null)
            {
                throw new InvalidOperationException("TargetGroup is not initialized");
            }
        }
    }
}
