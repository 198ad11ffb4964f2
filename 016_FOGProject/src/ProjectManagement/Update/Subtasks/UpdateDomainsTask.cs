/*
 * Brings the workspace's attribute domains in line with those of the template workspace. Each
 * template domain is looked up by name in the target. If it is missing there, or it is a coded
 * value domain whose codes differ, a clone of the template domain is added or used to alter the
 * target. When the field types differ, a coded value domain is converted to the target's field
 * type and that version is applied instead. Errors are logged as critical rather than thrown, per
 * domain or for the whole run.
 */
using System;
using System.Globalization;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Common.Properties;

namespace FOG.Project.ProjectManagement.Update.Subtasks {
    public class UpdateDomainsTask : ProjectUpdateSubTask {
        public ICalveNiaTemplateDataset TemplateDataset { get; set; }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName) {
            // field type changes to domains will cause a crash in file geodatabases. Need to be cautious
            // about workspace type
            try {
                IWorkspace templateWorkspace = TemplateDataset.OpenTemplateWorkspace(workspaceName.GetTemplateName());
                var templateDomains = (IWorkspaceDomains2) templateWorkspace;
                var targetDomains = (IWorkspaceDomains2) workspaceName.Workspace;
                IEnumDomain domains = templateDomains.Domains;
                IDomain domain;
                // The enumeration ends when Next returns null.
                while ((domain = domains.Next()) != null) {
                    UpdateDomainIfRequired(targetDomains, domain);
                }
            } catch (Exception ex) {
                Log.AddEntry(TaskName, ex.Message, EventType.Critical);
            }
        }

        /// <summary>
        /// Updates domain in the target workspace if and only if that domain in the template dataset can be defined.
        /// For instance, if the domain has a NON-coded-value domain, it cannot be defined and will be skipped.
        /// </summary>
        private void UpdateDomainIfRequired(IWorkspaceDomains2 targetDomains, IDomain templateDomain) {
            // Catching per domain keeps one failing domain from stopping the rest, and the domain
            // name prefixes the logged message.
            try {
                IDomain targetDomain = targetDomains.get_DomainByName(templateDomain.Name);
                if (NeedToUpdateDomain(templateDomain, targetDomain)) {
                    AlterOrCreateDomain(targetDomains, templateDomain);
                }
            } catch (Exception ex) {
                Log.AddEntry(TaskName, templateDomain.Name + ":" + ex.Message, EventType.Critical);
            }
        }

        /// <summary>
        /// Returns true when exactly one side is null, or when both are coded value domains with
        /// different code counts or any differing name or value at the same position. Any other
        /// pairing, such as two range domains, returns false even if they differ. For example,
        /// template codes A=1, B=2 against target A=1, B=3 fail the value check at position 1 and
        /// return true.
        /// </summary>
        private bool NeedToUpdateDomain(IDomain templateDomain, IDomain targetDomain) {
            if (templateDomain == null && targetDomain == null)
                return false;
            if (templateDomain == null || targetDomain == null)
                return true;

            // Check the contents of the domains...only handling coded value domains here
            if (templateDomain is ICodedValueDomain && targetDomain is ICodedValueDomain) {
                var templateCodedDomain = (ICodedValueDomain) templateDomain;
                var targetCodedDomain = (ICodedValueDomain) targetDomain;
                if (templateCodedDomain.CodeCount != targetCodedDomain.CodeCount)
                    return true;
                for (int i = 0; i < templateCodedDomain.CodeCount; ++i) {
                    if (templateCodedDomain.Name[i] != targetCodedDomain.Name[i] ||
                        ! CommonUtils.AreObjectsEqual(templateCodedDomain.Value[i], targetCodedDomain.Value[i]))
                        return true;
                }
            }
            return false;
        }

        private void AlterOrCreateDomain(IWorkspaceDomains2 domains, IDomain templateDomain) {
            if (templateDomain == null)
                return;
            // The clone, not the template's own domain object, is what gets added to or altered in
            // the target.
            var validDomain = (IDomain) ((IClone) templateDomain).Clone();
            IDomain targetDomain = domains.get_DomainByName(templateDomain.Name);

            // Not currently in workspace; just add it.
            if (targetDomain == null) {
                domains.AddDomain(validDomain);
                return;
            }

            // With the same field type, the clone replaces the target's definition of that name.
            if (validDomain.FieldType == targetDomain.FieldType) {
                domains.AlterDomain(validDomain);
                return;
            }

            // Try to convert it...guessing that this will be mostly useful when
            // converting coded value domains from strings to numerics (which is done
            // with QA/QC data as a compatability measure)
            if (validDomain is ICodedValueDomain) {
                IDomain replacementDomain = (IDomain) TryConvertDomainToType((ICodedValueDomain) validDomain, targetDomain.FieldType);
                if (replacementDomain != null) {
                    domains.AlterDomain(replacementDomain);
                    Log.AddEntry(TaskName, string.Format(Resources.DOMAIN_WAS_CONVERTED_TEMPLATE, replacementDomain.Name), EventType.Info);
                }
            }
        }

        /// <summary>
        /// Builds a new coded value domain with the same name and merge policy but the new field
        /// type. Each code value is converted with Convert.ChangeType under the current culture,
        /// and each code name is kept. For example, a string code "3" moved to an Integer field
        /// becomes 3. A value that can't be converted throws, and UpdateDomainIfRequired logs it.
        /// Returns null when either field type has no mapping.
        /// </summary>
        private static ICodedValueDomain TryConvertDomainToType(ICodedValueDomain domain, esriFieldType newFieldType) {
            Type domainType = GetTypeFromFieldType(((IDomain) domain).FieldType);
            Type newType = GetTypeFromFieldType(newFieldType);
            if (domainType == null || newType == null)
                return null;
            var retVal = new CodedValueDomainClass();
            ((IDomain) retVal).Name = ((IDomain) domain).Name;
            ((IDomain) retVal).FieldType = newFieldType;
            ((IDomain) retVal).MergePolicy = ((IDomain) domain).MergePolicy;
            for (int i = 0; i < domain.CodeCount; ++i) {
                object val = Convert.ChangeType(domain.Value[i], newType, CultureInfo.CurrentCulture);
                retVal.AddCode(val, domain.Name[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Any field type not listed here, such as GUID or blob, maps to null, which stops the
        /// conversion.
        /// </summary>
        private static Type GetTypeFromFieldType(esriFieldType fieldType) {
            switch (fieldType) {
                case esriFieldType.esriFieldTypeDate:
                    return typeof (DateTime);
                case esriFieldType.esriFieldTypeDouble:
                    return typeof (double);
                case esriFieldType.esriFieldTypeInteger:
                    return typeof (int);
                case esriFieldType.esriFieldTypeSingle:
                    return typeof (float);
                case esriFieldType.esriFieldTypeSmallInteger:
                    return typeof (short);
                case esriFieldType.esriFieldTypeString:
                    return typeof (string);
                default:
                    return null;
            }
        }

        public override string TaskName {
            get { return FOG.Common.Properties.Resources.UDPATE_FIELD_DOMAINS_TASK_NAME; }
        }
    }
}
