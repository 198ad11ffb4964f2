/*
 * Lets the user choose which layer validations to show inside the network's temporary group layer,
 * then brings the map in line with that choice. PerformErrorChecking first derives a check state
 * for each validation definition from the layers already in the map and passes those states to the
 * settings dialog. After OK it reads the states back: an unchecked definition has its layer
 * deleted, and a checked one gets its layer built or rebuilt by running its validator. The group
 * layer is created when first needed and removed if it ends up empty, and the per-layer results
 * are shown in one message box. Context and Structure must be set before the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Validation
{
    /// <summary>
    /// Implementation of the old-style layer validator.
    /// </summary>
    public class FogOldStyleLayerValidator
    {
        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        public ApplicationContext Context { get; set; }

        /// <summary>
        /// Gets or sets the structure.
        /// </summary>
        /// <value>The structure.</value>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Gets the temporary group layer.
        /// </summary>
        /// <value>The temporary group layer.</value>
        private string TemporaryGroupLayer
        {
            // Read through Structure.Network on every access, so Structure must not be null.
            get { return Structure.Network.TemporaryGroupLayer; }
        }

        /// <summary>
        /// Does the validation check performing.
        /// </summary>
        /// <param name="validations">Layer validations.</param>
        public virtual void PerformErrorChecking(IFogOldStyleValidations validations)
        {
            // With no validations there is nothing to offer, so the method returns before any
            // dialog is shown or the map is touched.
            if (validations == null || validations.DefinitionsCount == 0)
            {
                return;
            }

            // Initial state per definition: Unchecked when the group or the layer is missing,
            // Indeterminate when the layer exists but needs recreating, Checked when it exists and
            // is current. This dictionary goes to the dialog and is read again after OK, so its
            // contents at that point decide what happens to each layer.
            var definitionsValidationStates = new Dictionary<IFogLayerValidationDefinition, CheckState>(validations.DefinitionsCount);
            string networkTemporaryGroupLayer = TemporaryGroupLayer;
            IGroupLayer existingInspectionGroup = Context.DefaultMapContext.FindGroupLayer(networkTemporaryGroupLayer);
            foreach (var validationDefinition in validations.Definitions)
            {
                CheckState validationState = CheckState.Unchecked;
                if (existingInspectionGroup != null)
                {
                    var featureLayer = Context.DefaultMapContext.FindFeatureLayer(validationDefinition.LayerName, existingInspectionGroup, networkTemporaryGroupLayer, false);
                    if (featureLayer != null)
                    {
                        // Every definition must implement IFogLayerValidationDefinition2, or this
                        // cast throws.
                        validationState = ((IFogLayerValidationDefinition2)validationDefinition).IsLayerRequiringRecreate ? CheckState.Indeterminate : CheckState.Checked;
                    }
                }
                definitionsValidationStates[validationDefinition] = validationState;
            }

            bool layersChanged = false;

            using (var settingsForm = new FogOldStyleValidationSettingsDialog(definitionsValidationStates))
            {
                settingsForm.Text = Resources.NETWORK_ERROR_CHECKING;

                // Any result other than OK leaves the map unchanged.
                if (settingsForm.ShowDialog(Context.ApplicationWnd) != DialogResult.OK)
                    return;

                var message = new StringBuilder();

                foreach (var definitionWithValidationState in definitionsValidationStates)
                {
                    var definition = (IFogLayerValidationDefinition2)definitionWithValidationState.Key;
                    // Indeterminate has no case, so such layers are left exactly as they are.
                    switch (definitionWithValidationState.Value)
                    {
                        case CheckState.Unchecked:
                            if (existingInspectionGroup != null)
                            {
                                var featureLayer = Context.DefaultMapContext.FindFeatureLayer(definition.LayerName, existingInspectionGroup, networkTemporaryGroupLayer, false);
                                if (featureLayer != null)
                                {
                                    layersChanged = true;
                                    // The layer leaves the group only when the network agrees to
                                    // delete it, but layersChanged is set either way, so the
                                    // empty-group check and the refresh still run.
                                    if (Structure.Network.DeleteInfoTemporaryLayer(definition.Name, (IGeoFeatureLayer)featureLayer))
                                    {
                                        existingInspectionGroup.Delete(featureLayer);
                                    }
                                }
                            }
                            break;
                        case CheckState.Checked:
                            // The group is created only here, so a run with nothing checked never
                            // adds an empty group to the map.
                            if (existingInspectionGroup == null)
                            {
                                existingInspectionGroup = CartoUtils.CreateGroupLayer(networkTemporaryGroupLayer, true, true);
                                Context.FocusMap.AddLayer(existingInspectionGroup);
                            }
                            var layerToValidate = Context.DefaultMapContext.FindFeatureLayer(definition.LayerName, existingInspectionGroup, networkTemporaryGroupLayer, false);
                            bool layerToValidateExists = layerToValidate != null;
                            if (!layerToValidateExists)
                            {
                                // A missing layer starts as a bare FeatureLayerClass holding only
                                // the name; it is added to the map only if validation leaves it
                                // with a FeatureClass.
                                layerToValidate = new FeatureLayerClass { Name = definition.LayerName };
                            }
                            // A layer that already exists and does not need recreating is not
                            // validated again.
                            if (!layerToValidateExists || definition.IsLayerRequiringRecreate)
                            {
                                
                                using (IFogProgressBar progress = new ArcMapProgressDialogProgressBar(Context.Application.hWnd) { DialogTitle = definition.LayerName })
                                {
                                    try
                                    {
                                        // Only the first validator is run; an empty list throws
                                        // InvalidOperationException, which the general catch below
                                        // reports.
                                        ILayerValidationResult validationResults = definition.Validators.First().ValidateLayer((IGeoFeatureLayer)layerToValidate, progress);

                                        if (validationResults.AbleToValidate)
                                        {
                                            // Index 0 places the new layer at the top of the
                                            // group.
                                            if (!layerToValidateExists && layerToValidate.FeatureClass != null)
                                            {
                                                ((IMapLayers)Context.FocusMap).InsertLayerInGroup(existingInspectionGroup, layerToValidate, true, 0);
                                            }
                                            layersChanged = true;
                                            message.AppendLine(definition.Title);
                                            // Each successful validation adds its title, an
                                            // indented count of invalid items, and a blank line.
                                            message.AppendFormat("   " + Resources.FOUND_ITEMS_TEMPLATE + "\t",
                                                                 validationResults.InvalidItemsCount).AppendLine().AppendLine();
                                        }
                                    }
                                    catch (OperationAbortedException)
                                    {
                                        Context.ShowInfoMessage(Resources.USER_CANCELED);
                                        // This break leaves only the switch, so a cancel skips
                                        // this definition and the loop moves on to the next one.
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Other failures are reported, and processing of the
                                        // remaining definitions continues.
                                        Context.ShowErrorMessage(ex.ToString());
                                    }
                                }
                            }
                            break;
                    }
                }

                if (layersChanged)
                {
                    // The group cannot be null here, because layersChanged is set only where the
                    // group exists or was just created.
                    if (((ICompositeLayer)existingInspectionGroup).Count == 0)
                    {
                        Context.DefaultMapContext.DeleteGroupLayer(existingInspectionGroup.Name);
                    }
                    Context.MxDocument.UpdateContents();
                    Context.DefaultMapContext.Refresh();
                }

                // The message is empty when no validation succeeded, and then no box is shown.
                if (message.Length > 0)
                {
                    Context.ShowMessage(message.ToString(), Resources.CAPTION_CHECKING_RESULTS, MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                }
            }
        }
    }
}
