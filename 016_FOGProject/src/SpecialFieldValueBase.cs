/*
 * Describes field values that get special handling. The base fixes a type and optional options at
 * construction and leaves conversion, validation and the default value to subclasses. OptionsField
 * and HiddenField reject every value, convert nothing and have a null default.
 */
namespace FOG.Project {
    using System.Xml.Serialization;

	public abstract class SpecialFieldValueBase {
		protected SpecialFieldValueBase(SpecialFieldValueType type) {
            FieldType = type;
		}
		protected SpecialFieldValueBase(SpecialFieldValueType type, SpecialFieldOptions options) : this(type) {
			FieldOptions = options;
		}

		/// <summary>
		/// XmlIgnore keeps these out of XML serialization; they are set only through the
		/// constructor.
		/// </summary>
		[XmlIgnore]
		public SpecialFieldValueType FieldType {
			get;
			private set;
		}

		[XmlIgnore]
		public SpecialFieldOptions FieldOptions {
			get;
			private set;
		}

		public abstract bool TryConvert(object value, out object resultValue);

		public abstract bool ValidateValue(object value);

		[XmlIgnore]
		public abstract object DefaultValue {
			get;
			protected set;
        }
    }

	public sealed class OptionsField : SpecialFieldValueBase {
		public OptionsField(SpecialFieldOptions options) : base(SpecialFieldValueType.Options, options) { }

		[XmlIgnore]
		public override object DefaultValue {
			get {
				return null;
			}
			// Assignments are discarded, so DefaultValue stays null.
			protected set {}
		}

		public override bool TryConvert(object value, out object resultValue) {
			resultValue = null;
			return false;
		}

		/// <summary>
		/// Always false, so every value fails validation.
		/// </summary>
		public override bool ValidateValue(object value) {
			return false;
		}
	}

	public sealed class HiddenField : SpecialFieldValueBase {
		public HiddenField() : base(SpecialFieldValueType.Hidden) { }

		[XmlIgnore]
		public override object DefaultValue {
			get {
				return null;
			}
			protected set {
			}
		}

		public override bool TryConvert(object value, out object resultValue) {
			resultValue = null;
			return false;
		}

		public override bool ValidateValue(object value) {
			return false;
		}
	}
}
