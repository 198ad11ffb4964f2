/*
 * Rewrites area-type strings in the Layer_Flaeche field of the Zuordnung feature class. DoPerform
 * builds an ordered rule list, then a single edit session walks every row with an update cursor
 * and writes back only the values the rules change. If an exception occurs inside the session, it
 * is logged as failed, the edit operation is aborted and the session is closed without saving; the
 * exception is not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Project.ProjectManagement.Update;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ProjectUpdater.Properties;

namespace ProjectUpdater.Tasks.HystemExtran
{
	/// <summary>
	/// Updates area types in the connections table according to a transition table.
	/// </summary>
	public class UpdateAreaTypeInConnectionsTask : ProjectUpdateSubTask
	{
		private const string CONNECTION_TABLE_NAME = "Zuordnung";
		private const string AREA_TYPE_FIELD_NAME = "Layer_Flaeche";

		protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
		{
			AreaTypeRenamingRules rules = CreateRenamingRules();
			UpdateValuesInConnectionTable(rules, workspaceName.Workspace);
		}

		private AreaTypeRenamingRules CreateRenamingRules()
		{
			var rules = new AreaTypeRenamingRules();
			// Only this first rule lists an old name, so "Einzugsflachen" in any letter case
			// becomes "Einzugsgebiet". The remaining rules pass no old names, so their sets are
			// empty and IsApplicable returns false for them.
			rules.Add(new AreaTypeRenamingRule("Einzugsflachen", "Einzugsgebiet"));
			rules.Add(new AreaTypeRenamingRule("Gebaeudeflaeche"));
			rules.Add(new AreaTypeRenamingRule("Strassenflaeche"));
			rules.Add(new AreaTypeRenamingRule("Gruenflaeche"));
			rules.Add(new AreaTypeRenamingRule("Gewaesserflaeche"));
			rules.Add(new AreaTypeRenamingRule("Einzeleinleiter"));
			rules.Add(new AreaTypeRenamingRule("Aussengebiet"));
			return rules;
		}

		private void UpdateValuesInConnectionTable(AreaTypeRenamingRules rules, IWorkspace workspace)
		{
			// StartEditing(false) opens a session without undo/redo. StopEditOperation and then
			// StopEditing(true) must both run, in that order, for the changes to be saved.
			workspace.ToWorkspaceEdit().StartEditing(false);
			workspace.ToWorkspaceEdit().StartEditOperation();
			try
			{
				UpdateValuesInConnectionTableWithinEditing(rules, workspace);
				workspace.ToWorkspaceEdit().StopEditOperation();
				workspace.ToWorkspaceEdit().StopEditing(true);
			}
			catch (Exception exception)
			{
				Log.AddEntry(TaskName, exception.Message, EventType.Failed);
				workspace.ToWorkspaceEdit().AbortEditOperation();
				workspace.ToWorkspaceEdit().StopEditing(false);
			}
		}

		private void UpdateValuesInConnectionTableWithinEditing(AreaTypeRenamingRules rules, IWorkspace workspace)
		{
			IFeatureClass  connectionsFeatureClass = workspace.ToFeatureWorkspace().OpenFeatureClass(CONNECTION_TABLE_NAME);
			if (connectionsFeatureClass == null)
			{
				throw new Exception("Can't find feature class for connections");
			}
			int typeFieldIndex = connectionsFeatureClass.FindField(AREA_TYPE_FIELD_NAME);
			if (typeFieldIndex < 0)
			{
				throw new Exception("Can't find area type field in connections table");
			}
			// The filter fetches only the object id and area-type columns and has an empty where
			// clause, so every row of the feature class is visited.
			IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
				FOGCursor.CreateCommaSeparatedList(new[] { connectionsFeatureClass.OIDFieldName, AREA_TYPE_FIELD_NAME }, false),
				string.Empty); 
			using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(connectionsFeatureClass, queryFilter))
			{
				foreach (IRow row in cursor.Rows)
				{
					// The cast expects a string. A DBNull value throws InvalidCastException, which
					// the caller catches and turns into a discarded edit session.
					var oldType = (string) row.Value[typeFieldIndex];
					string newType = rules.GetNewAreaTypeName(oldType);
					// String comparison is ordinal, so UpdateCurrent is called only for rows whose
					// value actually changes.
					if (newType != oldType)
					{
						row.Value[typeFieldIndex] = newType;
						cursor.UpdateCurrent();
					}
				}
			}
		}

		public override string TaskName
		{
			get
			{
				return Resources.UPDATE_CONNECTION_TABLE_AREA_TYPES_TASK_NAME;
			}
		}

		#region Helper Classes

		private class AreaTypeRenamingRule
		{
			private readonly HashSet<string> m_oldAreaTypes;

			public AreaTypeRenamingRule(string areaTypeToReplaceWith, params string[] oldAreaTypeNames)
			{
				AreaTypeToReplaceWith = areaTypeToReplaceWith;
				// Old names are stored lower-cased and IsApplicable lower-cases its argument, so
				// matching ignores case; for example, "EINZUGSFLACHEN" matches the first rule.
				m_oldAreaTypes = new HashSet<string>(oldAreaTypeNames.Select(n => n.ToLower()));
			}

			public string AreaTypeToReplaceWith { get; set; }

			public bool IsApplicable(string currentType)
			{
				return m_oldAreaTypes.Contains(currentType.ToLower());
			}
		}

		private class AreaTypeRenamingRules
		{
			private readonly List<AreaTypeRenamingRule> m_renamingRules = new List<AreaTypeRenamingRule>();

			public void Add(AreaTypeRenamingRule rule)
			{
				m_renamingRules.Add(rule);
			}

			public string GetNewAreaTypeName(string oldAreaTYpeName)
			{
				// Rules are tried in the order they were added and the first match wins. When
				// nothing matches, the input is returned unchanged.
				AreaTypeRenamingRule rule = m_renamingRules.FirstOrDefault(r => r.IsApplicable(oldAreaTYpeName));
				if (rule == null)
				{
					return oldAreaTYpeName;
				}
				else
				{
					return rule.AreaTypeToReplaceWith;
				}
			}
		}

		#endregion
	}
}
