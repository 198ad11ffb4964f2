/*
 * Base for entries in the expression-builder list: holds the caption shown there, leaves Activate
 * and Deactivate empty, and reports IsImmutableValue as false.
 */
using FOG.Interfaces;
using FOG.Project.DorneTia.Properties;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class LabellingEntryGenerator : ILabellingEntryGenerator
    {
        #region public

        #region ILabellingEntryGenerator Members

        /// <summary>
        /// The name of the entry shown in the generation list box
        /// </summary>
        public string Caption
        {
            get;
            set;
        }

        public virtual void Activate() { }
        public virtual void Deactivate() { }

        #endregion

        public abstract ILabelExpression MakeExpression();

        /// <summary>
        /// Entries insert on double-click only when a subclass overrides this to true.
        /// </summary>
        public virtual bool IsImmutableValue
        {
            get { return false; }
        }
        #endregion

        #region protected

        protected LabellingEntryGenerator(string caption)
        {
            Caption = caption;
        }

        #endregion

    }
}
