/*
 * Validates segment class names, which also serve as integer IDs, and overflow heights. A new name
 * or a rename must parse as an Int32 between 0 and 99; otherwise a FogValidationException carries
 * the message. ValidateOverflowHeight returns a warning result for a negative height and null for
 * any other value.
 */
using System;
using FOG.Project.GUI.RowProviderStrategies;
using CalveNia.HE7Flooding2D.Structure;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common.Controls;
using FOG.Project;
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D.Parameters.Segmentclass2D
{
    /// <summary>
    /// Segment class validator
    /// </summary>
    class SegmentClassValidator : DatasetItemListNameValidator<IHe7Segmentclass2D>
    {
        public override void ValidateNewName(string newItemName)
        {
            int id;
            // Every conversion failure, including text like "abc" or a number outside Int32 range,
            // becomes the cannot-convert message.
            try
            {
                id = Convert.ToInt32(newItemName);
            }
            catch
            {
                throw new FogValidationException(FOG.Common.Properties.Resources.CANNOT_CONVERT_TO_INT);
            }
            // Example: "42" passes, while "100" and "-1" fail this range check.
            if (id < 0 || id > 99)
                throw new FogValidationException(Resources.VALUE_NOT_IN_RANGE_0_99);
        }

        public override void ValidateRenaming(IHe7Segmentclass2D item, string newItemName)
        {
            ValidateNewName(newItemName);
        }

        static double overflowHeight_MinValue = 0.0;

        /// <summary>
        /// Example: -0.5 yields a warning tagged with OVERFLOW_HEIGHT and the segment class element
        /// name; 0.0 and 2.0 return null.
        /// </summary>
        internal static IFogValidationResult ValidateOverflowHeight(double value)
        {
            FOGValidationResult result = null;
            if (value <= 1.0)
            {
                if (value < overflowHeight_MinValue)
                {
                    result = new FOGValidationResult(string.Format(Resources.MESSAGE_VALUE_MUST_BE_GE_VALUE, overflowHeight_MinValue.ToString("N02")), false,
                                                     FogValidationResultTypes.Warning, Flooding2DStructureConstants.SegmentClass.OVERFLOW_HEIGHT, value,
                                                     Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME);
                }
            }
              return result;
        }
    }
}
