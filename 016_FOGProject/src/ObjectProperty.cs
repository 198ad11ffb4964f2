/*
 * Base class for object properties. Name and data type are fixed at construction, Value and
 * DefaultValue start at that type's default, and subclasses choose where values come from by
 * setting ValueSource.
 */
using FOG.Interfaces;
using System;

namespace FOG.Project
{
    public abstract class ObjectProperty : IObjectProperty
    {
        protected ObjectProperty(string name, FogObjectPropertyType dataType)
        {
            Name = name;
            DataType = dataType;
            InitializeValuesWithTypeDefaults();
        }

        #region Implementation of IObjectProperty

        public string Name { get; private set; }
        public FogObjectPropertyType DataType { get; private set; }
        public object DefaultValue { get; set; }
        public object Value { get; set; }
        public ILookupTableReference LookupTable { get; set; }
        /// <summary>
        /// Subclass constructors assign this; the base constructor leaves it null.
        /// </summary>
        public IPropertyValueSource ValueSource { get; set; }

        #endregion

        /// <summary>
        /// Maps the data type to a default: numeric types to zero, Boolean to false, Date to
        /// DateTime.MinValue, Text to an empty string and any other type to null. Value and
        /// DefaultValue both receive it.
        /// </summary>
        protected void InitializeValuesWithTypeDefaults()
        {
            object v;
            switch (DataType)
            {
                case FogObjectPropertyType.Boolean:
                    v = false;
                    break;
                case FogObjectPropertyType.Short:
                    v = default(short);
                    break;
                case FogObjectPropertyType.Integer:
                    v = default(int);
                    break;
                case FogObjectPropertyType.Float:
                    v = default(float);
                    break;
                case FogObjectPropertyType.Double:
                    v = default(double);
                    break;
                case FogObjectPropertyType.Date:
                    v = DateTime.MinValue;
                    break;
                case FogObjectPropertyType.Text:
                    v = string.Empty;
                    break;
                default:
                    v = null;
                    break;
            }

            Value = v;
            DefaultValue = v;
        }
    }
}
