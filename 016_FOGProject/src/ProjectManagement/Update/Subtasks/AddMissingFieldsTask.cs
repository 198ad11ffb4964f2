/*
 * Brings a target workspace's tables up to the schema of a template workspace by adding the fields
 * they lack and binding domains to existing fields that have none. DoPerform opens the template
 * workspace named by the target's template name and walks its datasets. For each table that has a
 * matching target dataset, it passes every editable template field through CopyMissingField. A
 * missing field is cloned and given a domain, which is also added to the target workspace when no
 * domain of that name exists there, and any real default is queued in DefaultsForNewFields. Most
 * failures are logged rather than thrown, and an error on one field ends copying for the rest of
 * that table.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Project.ProjectManagement.Update.Abstract;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
	public class AddMissingFieldsTask : ProjectUpdateSubTask
	{
		public AddMissingFieldsTask()
		{
			DefaultsForNewFields = new List<InsertedFieldDefault>();
		}

		/// <summary>
		/// Must be assigned before the task runs; DoPerform dereferences it without a null check.
		/// </summary>
		public ICalveNiaTemplateDataset TemplateDataset
		{
			get;
			set;
		}

	    /// <summary>
	    /// The private setter keeps the same list instance, but DoPerform clears its contents, so
	    /// after a run it holds only the fields added by that run.
	    /// </summary>
	    public IList<InsertedFieldDefault> DefaultsForNewFields { get; private set; }

	    protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
		{
            // Cleared first so entries from an earlier run are not mixed with this one's.
            DefaultsForNewFields.Clear();
            var templateWorkspace = TemplateDataset.OpenTemplateWorkspace(workspaceName.GetTemplateName());
		    using (var templateDatasets = new SafeDatasetIterator())
		    {
                // Every dataset type is enumerated; CanPerformFieldCopyingFor then keeps only
                // tables.
                templateDatasets.Initalize(templateWorkspace, esriDatasetType.esriDTAny);
                foreach (IDataset templateDataset in templateDatasets)
                {
                    try
                    {
                        if (CanPerformFieldCopyingFor(templateDataset))
                        {
                            IDataset targetDataset = FindTargetDataset(templateDataset, workspaceName.Workspace);
                            if (targetDataset != null)
                                CopyMissingFields(templateDataset, targetDataset);
                        }
                    }
                    catch (CantAccessDatasetException ex)
                    {
                        // An inaccessible dataset only produces a warning, and the loop moves on
                        // to the next template dataset.
                        Log.AddEntry(TaskName, string.Format(Resources.CAN_T_ACCESS_DATASET_TEMPLATE, ex.DatasetName), EventType.Warning);
                    }
                }
		        // Runs after the loop but still inside the using block, before the iterator is
		        // disposed.
		        LogUnopenedDatasets(templateDatasets);
                
		    }
		}

        private bool CanPerformFieldCopyingFor(IDataset dataset)
		{
			// In ArcObjects, feature classes also implement ITable, so they pass this check as
			// well.
			return dataset is ITable;
		}

		private void CopyMissingFields(IDataset templateDataset, IDataset targetDataset)
		{
			try
			{
				var templateTable = (ITable)templateDataset;
				var targetTable = (ITable)targetDataset;
                for (int i = 0; i < templateTable.Fields.FieldCount; ++i)
                {
                    IField field = templateTable.Fields.Field[i];
                    CopyMissingField(field, targetTable);
                }
			}
			catch (Exception ex)
			{
				// Any exception here ends the field loop, so the remaining template fields of this
				// table are skipped and only the message is logged as critical.
				Log.AddEntry(TaskName, ex.Message, EventType.Critical);
			}
		}

		private void CopyMissingField(IField templateField, ITable targetTable)
		{
		    var targetDataset = (IDataset) targetTable;
		    // Fields that the geodatabase maintains itself report Editable as false and are
		    // neither copied nor rebound.
		    if (!templateField.Editable)
                return;

		    // FindField returns a negative index when no field has this name, which selects the
		    // add-field branch.
		    if (targetTable.FindField(templateField.Name) < 0)
		    {

                // Stays null when the template field has no domain, when the workspace cannot hold
                // domains, or when a domain of that name already exists there.
                var newTargetDomain = default(IDomain);
                if (NeedToCheckDomainAvailability(templateField, targetDataset))
		        {
		            newTargetDomain = CreateNewDomainIfRequired(targetDataset, templateField);
		        }

		        // When this is still null but the template field has a domain, CopyFieldToTable
		        // binds a fresh clone of the template domain instead.
		        CopyFieldToTable(templateField, targetTable, newTargetDomain);
		        // The default is recorded only after AddField has succeeded, so a failed add never
		        // queues a default.
		        RequestDefaultValueSettingIfNecessary(targetDataset, templateField);

		    }
		    else
		    {
		        // For an existing field only the domain binding is considered; its type and other
		        // properties are left as they are.
		        IField targetField = targetTable.Fields.Field[targetTable.FindField(templateField.Name)];
		        // Applies only when the target field has no domain, so a different domain already
		        // bound to it is kept.
		        if (NeedToUpdateDomainBindingToField(templateField, targetField))
		        {
                    UpdateDomain(templateField, targetTable, targetField);
		        }

            }
        }

	    private void RequestDefaultValueSettingIfNecessary(IDataset targetDataset, IField templateField)
	    {
	        var defaultInfo = new InsertedFieldDefault
	        {
	            Dataset = new DatasetConnection(targetDataset),
	            FieldName = templateField.Name,
	            DefaultValue = templateField.DefaultValue
	        };

	        // Both null and DBNull mean the template field has no default, and no entry is queued.
	        if (defaultInfo.DefaultValue != null && !Convert.IsDBNull(defaultInfo.DefaultValue))
	        {
	            DefaultsForNewFields.Add(defaultInfo);
	        }
        }

	    /// <summary>
	    /// Example: if the template domain is "A" and the target workspace has no "A", a clone is
	    /// added and returned; if "A" already exists, nothing is added and null is returned.
	    /// </summary>
	    private static IDomain CreateNewDomainIfRequired(IDataset targetDataset, IField templateField)
        {
            var targetWorkspaceDomains = (IWorkspaceDomains)targetDataset.Workspace;
            if (targetWorkspaceDomains.DomainByName[templateField.Domain.Name] == null)
            {
                var newDomain = (IDomain)((IClone)templateField.Domain).Clone();
                targetWorkspaceDomains.AddDomain(newDomain);
                return newDomain;
            }

            return null;
        }

		private bool NeedToCheckDomainAvailability(IField templateField, IDataset targetDataset)
		{
            // Workspaces that do not implement IWorkspaceDomains skip the domain lookup entirely,
            // which keeps the cast in CreateNewDomainIfRequired from failing.
            return templateField.Domain != null && targetDataset.Workspace is IWorkspaceDomains;
		}

		private bool NeedToUpdateDomainBindingToField(IField templateField, IField targetField)
		{
            return templateField.Domain != null && targetField.Domain == null;
		}

		private void UpdateDomain(IField templateField, ITable targetTable, IField targetField)
		{
            var targetDataset = (IDataset)(targetTable);
            var targetWorkspaceDomains = (IWorkspaceDomains) targetDataset.Workspace;
            // The domain is looked up by name only, so it must already exist in the target
            // workspace; this method never creates it.
            var targetDomain = targetWorkspaceDomains.DomainByName[templateField.Domain.Name];

            if (targetDomain == null)
            {
                Log.AddEntry(TaskName, string.Format(Resources.DOMAIN_IS_NOT_ACCESSIBLE_TEMPLATE, templateField.Domain.Name), EventType.Critical);
                return;
            }

            try
            {

                // A domain whose field type differs from the target field's type is reported as a
                // warning and left unbound.
                if (targetDomain.FieldType != targetField.Type)
                {
                    Log.AddEntry(TaskName, string.Format(Resources.CAN_T_ASSIGN_DOMAIN_TO_FIELD_TEMPLATE, templateField.Domain.Name, targetDataset.Name, targetField.Name) + Environment.NewLine +
                                           Resources.FIELD_DOMAIN_IS_NOT_COMPATIBLE_WITH_FIELD, EventType.Warning);
                    return;
                }

                var targetSchemaEditor = (IClassSchemaEdit) targetTable;
                try
                {
                    targetSchemaEditor.AlterDomain(targetField.Name, targetDomain);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // If AlterDomain raises a COM error, the table is registered as an object
                    // class using its OID field and the "defaults" configuration keyword, and the
                    // call is retried; a second failure falls through to the outer catch.
                    targetSchemaEditor.RegisterAsObjectClass(targetTable.OIDFieldName, "defaults");

                    //and retry
                    targetSchemaEditor.AlterDomain(targetField.Name, targetDomain);
                }
            }
            catch (Exception ex)
            {
                Log.AddEntry(TaskName, string.Format(Resources.CAN_T_ASSIGN_DOMAIN_TO_FIELD_TEMPLATE, templateField.Domain.Name, targetDataset.Name, targetField.Name) + Environment.NewLine + ex.Message, EventType.Critical);
            }
		}

		private void CopyFieldToTable(IField templateField, ITable targetTable, IDomain newTargetDomain)
		{
			// The clone keeps the template field's name, type and other properties; only its
			// domain is replaced below.
			var newField = (IField)((IClone)templateField).Clone();
            if (templateField.Domain != null && newTargetDomain == null)
		    {
		        newTargetDomain = (IDomain) ((IClone) templateField.Domain).Clone();
		    }

			((IFieldEdit)newField).Domain_2 = newTargetDomain;
			targetTable.AddField(newField);
		}

		public override string TaskName
		{
			get { return Resources.ADD_MISSING_FIELDS_TASK_NAME; }
		}
	}
}
