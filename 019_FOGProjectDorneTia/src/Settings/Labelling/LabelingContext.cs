/*
 * Holds one element's label expression and format as a unit. It reports whether either of them
 * changed, clears both flags together, and deep-copies both on Clone.
 */
using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// This class is intended to be a classic structure or a record.
    /// It is designed to have an ability to hold all data concerning
    /// labeling context.
    /// </summary>
    public class LabelingContext : ILabelingContext
    {
        protected LabelingContext() { }

        public LabelingContext(string elementName)
        {
            ElementName = elementName;
        }

        #region ILabelingContext Members

        public string ElementName { get; private set; }

        public ILabelExpression Expression { get; set; }

        public ILabelingFormat Format { get; set; }

        #endregion

        #region IModifiableSetting Members

        /// <summary>
        /// Null parts count as unmodified. Returns true as soon as either part reports a change.
        /// </summary>
        public bool IsModified
        {
            get 
            {
                if (Expression != null && Expression.IsModified)
                {
                    return true;
                }

                if (Format != null && Format.IsModified)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Clears both flags, skipping any part that is null.
        /// </summary>
        public void SetUnmodified()
        {
            if (Expression != null)
            {
                Expression.SetUnmodified();
            }

            if (Format != null)
            {
                Format.SetUnmodified();
            }
        }

        #endregion

        #region IFogClone Members

        /// <summary>
        /// Expects a LabelingContext whose Expression and Format are non-null IFogClone objects,
        /// because each one is cast and cloned. The copy shares neither object with the source.
        /// </summary>
        public void Assign(IFogClone originalObject)
        {
            LabelingContext context = (LabelingContext)originalObject;
            this.ElementName = context.ElementName;
            this.Expression = (ILabelExpression)((IFogClone)context.Expression).Clone();
            this.Format = (ILabelingFormat)((IFogClone)context.Format).Clone();
        }

        /// <summary>
        /// Uses the protected parameterless constructor; Assign then sets ElementName through its
        /// private setter.
        /// </summary>
        public IFogClone Clone()
        {
            LabelingContext newInstance = new LabelingContext();
            newInstance.Assign(this);
            return newInstance;
        }
        #endregion
    }
}
