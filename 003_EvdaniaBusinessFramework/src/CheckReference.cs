/*
 * Reports an unresolved reference: when the value is null and the entity isn't deleted, the
 * message shows the text of the property named by Reference.
 */
namespace Evdania.Business.Framework
{
    using System;

    public class CheckReference : CheckElement
    {

        public string Reference { get; set; }


        public bool Optional { get; set; }



        public override ValidateResult Validate<T>(IValidateObject entity, T wert1)
        {
            if (entity.IsDeleted())
                return null;

            if (wert1 == null)
            {
                var result = CreateResult();
                var val = entity.GetPropertyValue(Reference);
                var sVal = String.Empty;
                if (val != null)
                    sVal = val.ToString();
                // With Optional set, an empty reference text counts as no reference wanted, so it
                // passes.
                if (Optional && sVal.Length == 0)
                    return null;
                result.Message = String.Format(Validation.Referenzfehler, sVal);
                return result;
            }
            return null;

        }
    }
}
