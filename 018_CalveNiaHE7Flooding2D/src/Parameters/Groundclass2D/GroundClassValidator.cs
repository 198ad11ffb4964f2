/*
 * Validates 2D ground class entries. New names and renames must parse as integers from 0 to 99,
 * and failures throw FogValidationException. Manning-Strickler coefficients are checked separately
 * and give an error result when they fall outside 1 to 200.
 */
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.Parameters.Groundclass2D
{
    class GroundClassValidator : FOG.Project.GUI.RowProviderStrategies.DatasetItemListNameValidator<IHe7Groundclass2D>
    {
        #region IDatasetItemListNameValidator Members

        /// <summary>
        /// Parse failures and int overflow, such as "abc" or "99999999999", are turned into a
        /// validation exception; a null string converts to 0 and passes.
        /// </summary>
        public override void ValidateNewName(string newItemName)
        {
            int id;
            try
            {
                id = System.Convert.ToInt32(newItemName);
            }
            catch
            {
                throw new FOG.Common.Controls.FogValidationException(FOG.Common.Properties.Resources.CANNOT_CONVERT_TO_INT);
            }

            // Inclusive bounds: "0" and "99" pass, while "-1" and "100" throw.
            if (id < 0 || id > 99)
                throw new FOG.Common.Controls.FogValidationException(Resources.VALUE_NOT_IN_RANGE_0_99);
        }

        public override void ValidateRenaming(IHe7Groundclass2D item, string newItemName)
        {
            // Renames follow the same rule as new names; the item itself is not checked.
            ValidateNewName(newItemName);
        }
        #endregion

        private static double manningStricklerCoef_MinValue = 1;
        private static double manningStricklerCoef_MaxValue = 200;
        
        /// <summary>
        /// Returns null for valid values and an error result otherwise. The outer test lets through
        /// only values at or below 1 and values above 200; the inner one then rejects those below 1
        /// or above 200. So 0.5 and 201 give errors, while exactly 1, 80 and 200 return null.
        /// </summary>
        internal static IFogValidationResult ValidateManningStrickler(double value)
        {
            FOGValidationResult validationResult = null;

            if (value <= 1 || value > manningStricklerCoef_MaxValue)
            {
                if (value < manningStricklerCoef_MinValue || value > manningStricklerCoef_MaxValue)
                {
                    validationResult = new FOGValidationResult(
                        string.Format(Resources.VALUE_MUST_BE_IN_THE_RANGE, manningStricklerCoef_MinValue.ToString("N00"), manningStricklerCoef_MaxValue.ToString("N00")),
                        false,
                        FogValidationResultTypes.Error,
                        Flooding2DStructureConstants.Groundclasses.MANNING_STRICKLER_COEFFICIENT,
                        value,
                            Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME);

                }
            }
            return validationResult;
        }
    }
}
