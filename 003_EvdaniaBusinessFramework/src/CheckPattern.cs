/*
 * Rejects a value whose text form doesn't match Pattern anywhere in it, and reports the property,
 * the text and the pattern.
 */
namespace Evdania.Business.Framework
{
    using System;

    public class CheckPattern : CheckElement
    {
        public string Pattern {
            get
            { return pattern; }
            set 
            { 
                pattern = value;
                // Building the Regex here throws ArgumentException when an invalid pattern is
                // assigned.
                r=new System.Text.RegularExpressions.Regex(pattern);
            }
        }

        public override ValidateResult Validate<T>(IValidateObject entity, T wert)
        {
            string text= Convert.ToString(wert);

            // The match is unanchored, so the pattern [0-9] accepts "a1"; a null value is checked
            // as empty text.
            if(!System.Text.RegularExpressions.Regex.IsMatch(text,pattern))
            {
                var result = CreateResult();
                result.Message = String.Format(Validation.PatternFehler, PropertyName, text, pattern);
                return result;
            }
            return null;
        }
        private System.Text.RegularExpressions.Regex r;

        private string pattern;

    }
}
