using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using System;

namespace FOG.Common.Utilities.Mapping {
	public class FogFieldMappingFactory {

		public ConstructionContext<IFogFieldMapping> CreateSimpleMapper(ITable source, ITable target) {
			return new ConstructionContext<IFogFieldMapping>(new SimpleFieldMapping {Source = source, Target = target});
		}

		public ConstructionContext<IFieldMappingWithConverters> CreateMapperSupportingConverters(ITable source, ITable target) {
			return new ConstructionContext<IFieldMappingWithConverters>(new FieldMappingWithConverters {Source = source, Target = target});
		} 

		/// <summary>
		/// Fluent builder; each Using call adds to the mappings already on Value and returns the
		/// same context.
		/// </summary>
		public class ConstructionContext<T> where T : class, IFogFieldMapping {

			public ConstructionContext(T value) {
				Value = value;
			}

			public T Value {
				get;
				private set;
			}

			/// <summary>
			/// Geometry fields are included here when their names match; UsingSelfMapping leaves
			/// them out.
			/// </summary>
			public ConstructionContext<T> UsingSimpleFieldNameMapping() {
				//target fields are used to create a mapping, only non-object id editable fields with same names are mapped. Validator is not used
				var targetFields = Value.Target.Fields;
				for(int i = 0; i < targetFields.FieldCount; ++i) {
					var field = targetFields.get_Field(i);
					if(field.Type != esriFieldType.esriFieldTypeOID && field.Editable) {
						Value.TryMap(field.Name, field.Name);
					}
				}
				return this;
			}

			public ConstructionContext<T> UsingSelfMapping() {
				//target fields are mapped onto themselves by index, only non-object id, non-geometry editable fields are mapped. Validator is not used
				var targetFields = Value.Target.Fields;
				for(int i = 0; i < targetFields.FieldCount; ++i) {
					var field = targetFields.get_Field(i);
					if(field.Type != esriFieldType.esriFieldTypeGeometry && field.Type != esriFieldType.esriFieldTypeOID && field.Editable) {
						Value.MapIndices(i, i);
					}
				}
				return this;
			}
		}
	}
}
