/*
 * A validation message as an entity stored in the table named by ResultOutput on the class; the
 * properties marked with ResultOutputAttribute carry the column type or length used for storage.
 * Two messages are equal when ObjektId and HashCodePart match, so hashed collections keep one
 * message per object and rule part, whatever its text or severity.
 */
using System;
using Evdania.Extran.Database;
using Evdania.Business.Framework.Properties;

namespace Evdania.Business.Framework
{
    [ResultOutput("Meldungen")]
    public sealed class ValidateResult : DatabaseEntity
    {
		[ResultOutputAttribute("int")]
		public ValidationType Typ { get; set; }

        /// <summary>
        /// Maps the severity to localized text from Resources; any other value falls back to the
        /// enum name.
        /// </summary>
        public static string ValidationTypToString(ValidationType typ)
        {
            string erg = typ.ToString();
            switch (typ)
            {
                case ValidationType.Information:
                    erg = Resources.ValidationType_Info;
                    break;
                case ValidationType.Warning:
                    erg = Resources.ValidationType_Warning;
                    break;
                case ValidationType.Error:
                    erg = Resources.ValidationType_Error;
                    break;
                case ValidationType.Fatal:
                    erg = Resources.ValidationType_Fatal;
                    break;
                default:
                    erg = typ.ToString();
                    break;
            }
            return erg;
        }

		[ResultOutputAttribute(40)]
		public string Objekttyp { get; set; }

		[ResultOutputAttribute(255)]
		public string Objektname { get; set; }

        public int ObjektId { get; set; }

		[ResultOutputAttribute(40)]
		public string Property { get; set; }

		public string PropertyName { get; set; }

		[ResultOutputAttribute(20)]
		public string Category { get; set; }

		[ResultOutputAttribute(15)]
		public string ErrorNumber { get; set; }

		[ResultOutputAttribute(400)]
		public string Message { get; set; }

        public BusinessEntity Source { get; set; }

        /// <summary>
        /// Set to local time when the message is created, unless Erzeugt is assigned later.
        /// </summary>
        private DateTime erzeugt = DateTime.Now;

		[ResultOutputAttribute("DateTime")]
		public DateTime Erzeugt
        {
            get { return erzeugt; }
            set { erzeugt = value; }
		}

		public int HashCodePart { get; set; }

        public int CommentID { get; set; }

        public CheckElement Check { get; set; }

		[ResultOutputAttribute("long")]
		public Nullable<Int64> Zeile { get; set; }

        /// <summary>
        /// Combines the same two fields that Equals compares, e.g. ObjektId 5 and HashCodePart 3
        /// give 5 ^ 3 = 6; Equals separates messages whose hashes collide.
        /// </summary>
        public override int GetHashCode()
        {
            return ObjektId ^ HashCodePart;
        }

        public override bool Equals(object obj)
        {
            ValidateResult val = obj as ValidateResult;
            return val != null && val.ObjektId == this.ObjektId && val.HashCodePart == this.HashCodePart;
        }
    }
}
