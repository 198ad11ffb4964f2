/*
 * Rejects a value whose text form is longer than Laenge; the message names the property, the
 * actual length and the limit.
 */
namespace Evdania.Business.Framework
{
    using System;

    public class CheckLength : CheckElement
    {
        public int Laenge
        {
            get;
            set;
        }

        public override ValidateResult Validate<T>(IValidateObject entity, T wert)
        {
            // Convert.ToString turns null into an empty string, so null passes.
            string text = Convert.ToString(wert);

            if (text.Length>Laenge)
            {
                var result = CreateResult();
                result.Message = String.Format(Validation.LaengenFehler,PropertyName,text.Length, Laenge);
                return result;
            }
            return null;
        }

    }
}
