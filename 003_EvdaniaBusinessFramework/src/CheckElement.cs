/*
 * Base for single checks from which combined checks are built; subclasses implement Validate, and
 * CreateResult copies the check's own settings into a new result so a failing check only adds its
 * message.
 */
namespace Evdania.Business.Framework {
    /// <summary>
    /// Diese Klasse beschreibt einen einfachen Check Eintrag. Diese werden zur Erstellung von
    /// kombinierten Checks verwendet.
    /// </summary>
    public abstract class CheckElement {
        
        public ValidationType Typ { get => typ; set => typ = value; }
        public int HashCodePart { get; set; }
        public string PropertyName { get; set; }
        public string Category { get; set; }
        public string ErrorNumber { get; set; }
        public int CommentID { get; set; }
        /// <summary>
        /// Checks report as errors unless Typ is set otherwise.
        /// </summary>
        protected ValidationType typ = ValidationType.Error;

        public ValidateResult CreateResult() {
            ValidateResult res = new ValidateResult();
            res.Check = this;
            res.Typ = Typ;
            res.ErrorNumber = ErrorNumber;
            res.CommentID = CommentID;
            res.Category = Category;
            return res;
        }

        public abstract ValidateResult Validate<T>(IValidateObject entity, T wert);
    }
}
