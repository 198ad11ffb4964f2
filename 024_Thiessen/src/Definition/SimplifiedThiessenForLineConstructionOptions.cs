/*
 * Basic options for line-based Thiessen construction: a tolerance and a progress message template.
 * Derived options extend both virtual methods.
 */
using System.Diagnostics.CodeAnalysis;

namespace Thiessen.Definition
{
    public class SimplifiedThiessenForLineConstructionOptions : ISimplifiedThiessenForLineConstructionOptions
    {
        #region ISimplifiedThiessenForLineConstructionOptions Members

        public double Tolerance { get; set; }
        public string ProgressTemplateMessage { get; set; }

        /// <summary>
        /// Copies only the two members declared here; derived options copy their own members after
        /// calling this.
        /// </summary>
        public virtual void AssignFrom(ISimplifiedThiessenForLineConstructionOptions otherOptions)
        {
            Tolerance = otherOptions.Tolerance;
            ProgressTemplateMessage = otherOptions.ProgressTemplateMessage;
        }

        /// <summary>
        /// There is nothing to default at this level; derived options fill their own missing
        /// members.
        /// </summary>
        public virtual void InitializeMissingItemsWithDefaults()
        {
        }

        #endregion
    }
}
