/*
 * Holds named groups of validation definitions and runs them in two ways. Live checks run while an
 * object is edited and return the first warning any matching validator produces. A batch error
 * check rebuilds result layers inside a temporary group layer on the map. Subclasses fill
 * m_validations and then call Load, which overlays the current user's saved flags; Store writes
 * the same flags back along the same settings path. Only configurable definitions take part in
 * loading and storing.
 */
namespace FOG.Project.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;

    using FOG.Common;
    using FOG.Interfaces;

    public abstract class FogValidators : IFogValidators
    {
        /// <summary>
        /// Settings path shared by Load and Store: the task with this ID, then a complex property
        /// named after the project type, then one property per group, then one per definition name
        /// holding the four flag properties below.
        /// </summary>
        private const string VALIDATORS_TASK_ID = "Validators";
        private const string SHOW_WARNINGS_OPTIONAL_PROPERTY_NAME = "ShowWarningsOptional";
        private const string ERROR_CHECKING_OPTIONAL_PROPERTY_NAME = "ErrorCheckingOptional";
        private const string SHOW_WARNINGS_PROPERTY_NAME = "ShowWarnings";
        private const string ERROR_CHECKING_PROPERTY_NAME = "ErrorChecking";

        protected ApplicationContext m_appContext;
        protected readonly ICalveNia m_project;
        /// <summary>
        /// Maps each group name to its definitions. The enumeration order of groups and lists
        /// decides which warning ValidateForLiveWarning returns first.
        /// </summary>
        protected readonly Dictionary<string, List<IFogValidationDefinition>> m_validations = new Dictionary<string, List<IFogValidationDefinition>>();

        protected FogValidators(ICalveNia project)
        {
            this.m_project = project;
            // Built once from the project's application and used by error checking for map
            // lookups, progress dialogs and messages.
            this.m_appContext = new ApplicationContext(project.Structure.Application);
        }

        private static IFogTask GetOrCreateSettingsTask(IFOGTasks taskContainer, string taskName)
        {
            // Reuses an existing task with this ID, so repeated stores do not add duplicates.
            IFogTask currentTask = taskContainer.GetTaskByID(taskName);
            if (currentTask == null)
            {
                currentTask = new FogTask { ID = taskName };
                taskContainer.AddTask(currentTask);
            }

            return currentTask;
        }

        private static IFOGComplexProperty GetOrCreateComplexPropertyInSettings(IFOGComplexProperties complexPropertyContainer, string propertyName)
        {
            // Same get-or-create pattern, applied to complex properties keyed by name.
            IFOGComplexProperty validatorsProperty = complexPropertyContainer.GetPropertyByName(propertyName);
            if (validatorsProperty == null)
            {
                validatorsProperty = new FOGComplexProperty { Name = propertyName };
                complexPropertyContainer.AddProperty(validatorsProperty);
            }

            return validatorsProperty;
        }

        private static void SetSimplePropertyValue(IFOGSimpleProperties simplePropertyContainer, string propertyName, bool value)
        {
            // Creates the flag property on the first store; after that, only its value is
            // overwritten.
            var simpleProperty = simplePropertyContainer.GetPropertyByName(propertyName);
            if (simpleProperty == null)
            {
                simpleProperty = new FogSimpleProperty { Name = propertyName };
                simplePropertyContainer.AddProperty(simpleProperty);
            }

            simpleProperty.ValueBool = value;
        }

        protected void Load()
        {
            // Each absent level of the settings path ends loading or skips that entry, leaving the
            // flags set by the subclass untouched.
            var tasks = this.m_project.ConfigurationManager.CurrentUser.Settings.Tasks;
            if (tasks == null)
            {
                return;
            }

            var validatorsTask = tasks.GetTaskByID(VALIDATORS_TASK_ID);
            if (validatorsTask == null)
            {
                return;
            }

            // Saved settings are kept per project type, so each type loads its own flags.
            var projectTypeName = this.m_project.ConfigurationManager.GetProjectTypeConfiguration(this.m_project.ProjectType).Name;
            var projectValidationsProperty = validatorsTask.ComplexProperties.GetPropertyByName(projectTypeName);
            if (projectValidationsProperty == null)
            {
                return;
            }

            var count = projectValidationsProperty.ComplexProperties.Count;
            for (var i = 0; i < count; i++)
            {
                var groupProperty = projectValidationsProperty.ComplexProperties.GetProperty(i);
                // Unnamed group entries cannot be matched to a registered group and are skipped.
                if (groupProperty.Name == null)
                {
                    continue;
                }

                List<IFogValidationDefinition> validationDefinitions;
                // Saved groups that this instance did not register are ignored.
                if (!this.m_validations.TryGetValue(groupProperty.Name, out validationDefinitions))
                {
                    continue;
                }

                var groupValidatorsSettings = groupProperty.ComplexProperties;
                // A group with no stored definitions keeps its definitions as constructed.
                if (groupValidatorsSettings.Count <= 0)
                {
                    continue;
                }

                // Non-configurable definitions keep their constructed flags, whatever is stored.
                var configurableValidationDefinitions = validationDefinitions.Where(info => ((IFogAnyValidationDefinition)info).IsConfigurable);
                foreach (var validationInfo in configurableValidationDefinitions)
                {
                    var validationProperty = groupValidatorsSettings.GetPropertyByName(((IFogAnyValidationDefinition)validationInfo).Name);
                    if (validationProperty == null)
                    {
                        continue;
                    }

                    // Each of the four flags is applied only if it was stored; an absent flag
                    // keeps its current value.
                    var showWarningsOptionalProperty = validationProperty.SimpleProperties.GetPropertyByName(SHOW_WARNINGS_OPTIONAL_PROPERTY_NAME);
                    if (showWarningsOptionalProperty != null)
                    {
                        ((IFogObjectValidationDefinition)validationInfo).IsObjectEditingWarningConfigurable = showWarningsOptionalProperty.ValueBool;
                    }

                    var errorCheckingOptionalProperty = validationProperty.SimpleProperties.GetPropertyByName(ERROR_CHECKING_OPTIONAL_PROPERTY_NAME);
                    if (errorCheckingOptionalProperty != null)
                    {
                        ((IFogLayerValidationDefinition)validationInfo).IsErrorLayerConstructionConfigurable = errorCheckingOptionalProperty.ValueBool;
                    }

                    var showWarningsProperty = validationProperty.SimpleProperties.GetPropertyByName(SHOW_WARNINGS_PROPERTY_NAME);
                    if (showWarningsProperty != null)
                    {
                        ((IFogObjectValidationDefinition)validationInfo).IsObjectEditingWarningsOn = showWarningsProperty.ValueBool;
                    }

                    var errorCheckingProperty = validationProperty.SimpleProperties.GetPropertyByName(ERROR_CHECKING_PROPERTY_NAME);
                    if (errorCheckingProperty != null)
                    {
                        ((IFogLayerValidationDefinition)validationInfo).IsErrorLayerConstructionOn = errorCheckingProperty.ValueBool;
                    }
                }
            }
        }

        #region IValidators members

        /// <summary>
        /// Asks every definition whose editing warnings are both configurable and switched on.
        /// Within it, each validator that declared the sender's group name and property runs, and
        /// the first non-null result is returned. Null means that no validator applied or none
        /// objected.
        /// </summary>
        public IFogValidationResult ValidateForLiveWarning(IFogObject sender, string propertyName, object value)
        {
            foreach (var validations in this.m_validations.Values)
            {
                foreach (var validationInfo in validations)
                {
                    var validationInfoItem = (IFogObjectValidationDefinition)validationInfo;

                    if (validationInfoItem.IsObjectEditingWarningConfigurable)
                    {
                        if (validationInfoItem.IsObjectEditingWarningsOn)
                        {
                            foreach (var validator in validationInfo.Validators)
                            {
                                var objectValidator = (IFogObjectValidator)validator;

                                // The sender's group name is matched against the element names
                                // registered through DeclareCanValidate.
                                if (objectValidator.CanValidateElementField(sender.Group.GroupName, propertyName))
                                {
                                    var res = objectValidator.ValidateObject(sender, propertyName, value);
                                    if (res != null)
                                    {
                                        return res;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as the overload above, but hands predefinedValues to each validator through
        /// ValidateWithPredefinedValues.
        /// </summary>
        public IFogValidationResult ValidateForLiveWarning(IFogObject sender, string propertyName, object value, IFOGValuesDictionary predefinedValues)
        {
            foreach (var validations in this.m_validations.Values)
            {
                foreach (var validationInfo in validations)
                {
                    var validationInfoItem = (IFogObjectValidationDefinition)validationInfo;

                    if (validationInfoItem.IsObjectEditingWarningConfigurable)
                    {
                        if (validationInfoItem.IsObjectEditingWarningsOn)
                        {
                            foreach (var validator in validationInfo.Validators)
                            {
                                var objectValidator = (IFogObjectValidator)validator;

                                if (objectValidator.CanValidateElementField(sender.Group.GroupName, propertyName))
                                {
                                    var res = objectValidator.ValidateWithPredefinedValues(sender, propertyName, value, predefinedValues);
                                    if (res != null)
                                    {
                                        return res;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        public void ValidateForErrorChecking()
        {
            // Selects the definitions whose error-layer construction is both configurable and on;
            // ToList evaluates the query once, before the map changes.
            IEnumerable<IFogValidationDefinition> validationInfoCollection =
                (from List<IFogValidationDefinition> validations in this.m_validations.Values
                 from IFogValidationDefinition validationInfo in validations
                 where ((IFogLayerValidationDefinition)validationInfo).IsErrorLayerConstructionConfigurable && ((IFogLayerValidationDefinition)validationInfo).IsErrorLayerConstructionOn
                 select validationInfo).ToList();

            this.ValidateForErrorChecking(validationInfoCollection);
        }

        private void ValidateForErrorChecking(IEnumerable<IFogValidationDefinition> validationInfoCollection)
        {
            if (validationInfoCollection == null)
            {
                return;
            }

            // Looks for the temporary group layer left by an earlier run. existingErrors records
            // whether that group was already on the map, which decides at the end whether it is
            // removed or added.
            var temporaryGroupLayerName = this.m_project.Structure.Network.TemporaryGroupLayer;
            var temporaryGroupLayer = this.m_appContext.DefaultMapContext.FindGroupLayer(temporaryGroupLayerName);
            var existingErrors = false;
            if (temporaryGroupLayer != null)
            {
                existingErrors = true;
                if (((ICompositeLayer)temporaryGroupLayer).Count > 0)
                {
                    // Clears old result layers by name for every registered definition, not only
                    // the selected ones, and stops as soon as the group is empty.
                    foreach (var validations in this.m_validations.Values)
                    {
                        foreach (var validationInfo in validations)
                        {
                            // Checked before each lookup so that deletion stops once the group has
                            // been emptied.
                            if (((ICompositeLayer)temporaryGroupLayer).Count == 0)
                            {
                                break;
                            }

                            var currentLayer = this.m_appContext.DefaultMapContext.FindFeatureLayer(((IFogLayerValidationDefinition)validationInfo).LayerName, temporaryGroupLayer, temporaryGroupLayerName, false);
                            if (currentLayer != null)
                            {
                                // A layer is taken out of the group only when the network reports
                                // that its temporary data was deleted.
                                if (this.m_project.Structure.Network.DeleteInfoTemporaryLayer(((IFogLayerValidationDefinition)validationInfo).LayerName, (IGeoFeatureLayer)currentLayer))
                                {
                                    temporaryGroupLayer.Delete(currentLayer);
                                }
                            }
                        }

                        if (((ICompositeLayer)temporaryGroupLayer).Count == 0)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // A new group layer is not yet on the map; it is added below only if some result
                // layer ends up in it.
                temporaryGroupLayer = CartoUtils.CreateGroupLayer(temporaryGroupLayerName, true, true);
            }

            var errorExists = false;
            foreach (var validationInfo in validationInfoCollection)
            {
                // Each selected definition starts from a new layer named after it. The layer joins
                // the group only if a validator reports invalid items and the layer has a feature
                // class by then.
                var newLayer = new FeatureLayerClass
                               {
                                   Name = ((IFogLayerValidationDefinition)validationInfo).LayerName
                               };

                // Lets pending window messages run before the progress dialog opens for this
                // definition.
                System.Windows.Forms.Application.DoEvents();

                // The progress dialog is titled with the layer name and is disposed after this
                // definition's validators finish or fail.
                using (IFogProgressBar progressBar = new Common.ProgressBars.ArcMapProgressDialogProgressBar(m_appContext.Application.hWnd) { DialogTitle = ((IFogLayerValidationDefinition)validationInfo).LayerName })
                {
                    try
                    {
                        foreach (var validator in validationInfo.Validators)
                        {
                            var validationResult = validator.ValidateLayer(newLayer, progressBar);
                            // A validator that cannot validate, such as one keeping the base
                            // ValidateLayer, is ignored. errorExists is set even when the layer is
                            // not added for lack of a feature class.
                            if (validationResult.AbleToValidate)
                            {
                                if (validationResult.InvalidItemsCount > 0)
                                {
                                    errorExists = true;
                                    if (newLayer.FeatureClass != null)
                                    {
                                        temporaryGroupLayer.Add(newLayer);
                                    }
                                }
                            }
                        }
                    }
                    catch (OperationAbortedException)
                    {
                        // Cancelling through the progress bar stops only this definition; the loop
                        // moves on to the next one.
                        this.m_appContext.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);
                    }
                    catch (Exception ex)
                    {
                        // Any other failure is shown to the user and, like a cancel, does not stop
                        // the remaining definitions.
                        m_appContext.ShowErrorMessage(ex.ToString());
                    }
                }
            }

            // An old group left with no layers is removed from the map, and a new group is added
            // only when it received at least one layer, so a run without results leaves no empty
            // group behind.
            if (existingErrors)
            {
                if (((ICompositeLayer)temporaryGroupLayer).Count == 0)
                {
                    this.m_appContext.FocusMap.DeleteLayer(temporaryGroupLayer);
                }
            }
            else
            {
                if (((ICompositeLayer)temporaryGroupLayer).Count > 0)
                {
                    this.m_appContext.FocusMap.AddLayer(temporaryGroupLayer);
                }
            }

            // Refreshes the table of contents and the map so that layer changes appear before the
            // summary message.
            this.m_appContext.MxDocument.UpdateContents();
            this.m_appContext.DefaultMapContext.Refresh();

            // The summary reports whether any validator found invalid items, not whether a layer
            // was added.
            this.m_appContext.ShowInfoMessage(errorExists ? FOG.Common.Properties.Resources.ERROR_CHECKING_READY : FOG.Common.Properties.Resources.ERROR_CHECKING_READY_WITHOUT_ERRORS);
        }

        public ICollection<string> GetAllGroups()
        {
            // Returns the dictionary's live key collection, so groups registered later show
            // through it.
            return this.m_validations.Keys;
        }

        public IList<IFogValidationDefinition> GetGroupValidations(string groupName)
        {
            List<IFogValidationDefinition> res;
            // An unknown group leaves res at its default, so the caller receives null.
            this.m_validations.TryGetValue(groupName, out res);
            return res;
        }

        public void Store()
        {
            // Writes along the same path that Load reads, creating any absent level;
            // non-configurable definitions are not written.
            var user = this.m_project.ConfigurationManager.CurrentUser;
            var tasks = user.Settings.Tasks;
            if (tasks != null)
            {
                // Created on the first store, so later Load calls find the path.
                var validatorsTask = GetOrCreateSettingsTask(tasks, VALIDATORS_TASK_ID);

                var projectTypeName = this.m_project.ConfigurationManager.GetProjectTypeConfiguration(this.m_project.ProjectType).Name;
                var projectValidationsProperty = GetOrCreateComplexPropertyInSettings(validatorsTask.ComplexProperties, projectTypeName);

                foreach (var validationsGroup in this.m_validations)
                {
                    var validatorGroupName = validationsGroup.Key;
                    var validatorsInfo = GetOrCreateComplexPropertyInSettings(projectValidationsProperty.ComplexProperties, validatorGroupName);

                    var validatorsInfoList = validationsGroup.Value;

                    var groupValidatorsSettings = validatorsInfo.ComplexProperties;

                    var configurableValidatorsInfo = validatorsInfoList.Where(info => ((IFogAnyValidationDefinition)info).IsConfigurable);
                    foreach (var validationInfo in configurableValidatorsInfo)
                    {
                        var validationProperty = GetOrCreateComplexPropertyInSettings(groupValidatorsSettings, ((IFogAnyValidationDefinition)validationInfo).Name);
                        var simpleValidationProperties = validationProperty.SimpleProperties;

                        // All four flags are written for each configurable definition, so the next
                        // Load restores every one of them.
                        SetSimplePropertyValue(
                            simpleValidationProperties,
                            ERROR_CHECKING_OPTIONAL_PROPERTY_NAME,
                            ((IFogLayerValidationDefinition)validationInfo).IsErrorLayerConstructionConfigurable);

                        SetSimplePropertyValue(
                            simpleValidationProperties,
                            SHOW_WARNINGS_OPTIONAL_PROPERTY_NAME,
                            ((IFogObjectValidationDefinition)validationInfo).IsObjectEditingWarningConfigurable);

                        SetSimplePropertyValue(
                            simpleValidationProperties,
                            SHOW_WARNINGS_PROPERTY_NAME,
                            ((IFogObjectValidationDefinition)validationInfo).IsObjectEditingWarningsOn);

                        SetSimplePropertyValue(
                            simpleValidationProperties,
                            ERROR_CHECKING_PROPERTY_NAME,
                            ((IFogLayerValidationDefinition)validationInfo).IsErrorLayerConstructionOn);
                    }
                }
            }

            // Settings are saved even when there is no task container and nothing was written.
            user.SaveSettings();
        }

        #endregion
    }
}
