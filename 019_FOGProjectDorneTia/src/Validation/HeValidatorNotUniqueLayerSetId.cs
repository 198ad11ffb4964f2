/*
 * Reports an error when an ID is already used in any element of the layer set in m_elements. Each
 * element is queried in turn with the escaped value against its ID field. The first hit returns
 * the error, and an element whose query throws is skipped. Empty values and the sender's own ID
 * are never checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Validation;
using FOG.Common;

namespace FOG.Project.DorneTia.Validation
{
	public abstract class HeValidatorNotUniqueLayerSetId : FogCrossObjectGroupValidator
	{
		protected IEnumerable<IFogElement> m_elements;

		protected string m_message;

		protected HeValidatorNotUniqueLayerSetId(ICalveNia project) : base(project) { }

		/// <summary>
		/// Registers the ID field of every element, so subclasses must fill m_elements before Init
		/// runs or the loop throws on null.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			foreach (var element in m_elements)
			{
				DeclareCanValidate(element.InternalName, element.Fields.IDFieldName);
			}
		}

		public override IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value)
		{
			var stringValue = value as string;
			if (string.IsNullOrEmpty(stringValue) || stringValue.Equals(sender.ID))
			{
				return null;
			}
			// One filter is reused for every element, with only its where clause changing, and it
			// is released once at the end.
			var filter = GdbUtils.CreateQueryFilter(string.Empty, string.Empty);
			try
			{
				foreach (var element in m_elements)
				{
					try
					{
						filter.WhereClause = string.Format("{0}='{1}'", element.Fields.IDField.ESRIName, stringValue.Replace("'", "''"));
						using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, filter, recycling: true))
						{
							if (cursor.Rows.Any())
							{
								return new FOGValidationResult(m_message, false, FogValidationResultTypes.Error,
									propertyName, value, sender);
							}
						}
					}
					catch
					{
					}
				}
			}
			finally
			{
				CommonUtils.ReleaseComObject(filter);
			}
			return null;
		}
	}
}
