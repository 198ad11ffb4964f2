/*
 * Base validator that reports an error when an ID being set on an object already appears in the ID
 * field of the element's table. The value is checked only when it is non-empty and differs from
 * the sender's current ID, so keeping an object's own ID is never flagged. It returns null when no
 * conflict is found.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;
using FOG.Project.Validation;
using FOG.Common;

namespace FOG.Project.DorneTia
{
	public abstract class HEValidatorBaseNotUniqueId : FogCrossObjectGroupValidator
	{
		protected IFogElement m_element;
		protected string m_message;

		public HEValidatorBaseNotUniqueId(ICalveNia project, IFogElement element, string message) :
			base(project)
		{
			m_element = element;
			m_message = message;
		}

		public override IFogValidationResult ValidateObject(IFogObject sender, string propertyName, object value)
		{
			var manholeid = value as string;
			if (!string.IsNullOrEmpty(manholeid) && !manholeid.Equals(sender.ID))
			{
				// Single quotes are doubled so that a value such as M'1 stays inside the SQL
				// string literal.
				var filter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", m_element.Fields.IDField.ESRIName, manholeid.Replace("'", "''")));
				try
				{
					using (var cursor = FOGCursor.MakeSearchCursor(m_element.ESRITable, filter, recycling: true))
					{
						if (cursor.GetNext())
						{
							return new FOGValidationResult(m_message, false, FogValidationResultTypes.Error,
								propertyName, value, sender);
						}
					}
				}
				finally
				{
					CommonUtils.ReleaseComObject(filter);
				}
			}
			return null;
		}


	}
}
