/*
 * Extends the base manual source-area assignment GUI with rules for connection points. After each
 * custom refresh, the connection points layer is redrawn. The nested selection interpreter turns a
 * map selection into locked assignment targets on the last assignment source. For each target
 * class of the current strategy, it fetches the selected feature names, skips duplicates and
 * forbidden features, and registers each new assignment in the shared assignments domain. A
 * forbidden connection point stops that class and shows a message.
 */
using System;
using System.Linq;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Assignment.Manual;
using FOG.Project.Catchment.Assignment.Manual.Model;
using FOG.Project.Catchment.Assignment.Manual.Ui;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual
{
    /// <summary>
    /// High level GUI class for visualizing and editing the <see cref="IFogManualAssignmentStrategy"/>.
    /// </summary>
    public abstract class HeManualAssignmentGui : FogManualSourceAreaAssignmentGui
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeManualAssignmentGui"/> class.
        /// </summary>
        /// <param name="extension">The extension.</param>
        protected HeManualAssignmentGui(IFogExtension extension)
            : base(extension)
        {
            // The nested interpreter casts AssignmentSourceConstructor back to
            // HeManualAssignmentComponentConstructor when it creates target assignments, so
            // replacing this instance with another type makes that cast throw.
            AssignmentSourceConstructor = new HeManualAssignmentComponentConstructor();
        }

        /// <summary>
        /// Null while no structure is loaded; otherwise the structure's catchment is cast, so it
        /// must be an HeCoreCatchmentEngine or the getter throws.
        /// </summary>
        protected HeCoreCatchmentEngine CatchmentEngine
        {
            get
            {
                if (Structure == null)
                    return null;
                return (HeCoreCatchmentEngine)Structure.Catchment;
            }
        }

        protected override void DoCustomRefresh()
        {
            // Redraws the geography phase of the connection points layer first, then lets the base
            // class do its own refresh.
            Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME].Refresh(esriViewDrawPhase.esriViewGeography);
            base.DoCustomRefresh();
        }

        protected abstract class HeTargetComponentSelectionInterpreter : TargetComponentSelectionInterpreter
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="HeTargetComponentSelectionInterpreter"/> class.
            /// </summary>
            /// <param name="dialogStrategy">The dialog strategy.</param>
            protected HeTargetComponentSelectionInterpreter(ResilientManualAssignmentDialogStrategy dialogStrategy)
                : base(dialogStrategy)
            {
            }

            public override void AddSelectionAsNewAssignmentTarget(ESRI.ArcGIS.Geometry.IGeometry selection)
            {
                IFogManualAssignmentStrategy strategy = CurrentAssignmentStrategy;
                // New targets always go to the most recently added source; Last() throws when
                // AssignmentSources is empty, so at least one source must exist.
                IManualAssignmentSource assignmentSource = AssignmentSources.Last();
                // Each target class of the current strategy is queried for the features under the
                // selection geometry, and the matches of each class are added independently.
                foreach (IFogAssignTargetClass target in strategy.Targets)
                {
                    IFogManualAssignmentNames selectedTargetNames = target.GetFeatureData(selection, CursorOptions.Default);
                    TryAddSelectedTargetNamesToAssignment(assignmentSource, target, selectedTargetNames);
                }
            }

            /// <summary>
            /// Gets a message shown when user tries to assign area
            /// to the connection/connection point.
            /// </summary>
            protected abstract string AreaCannotBeAssignedMessage { get; }

            protected virtual void TryAddSelectedTargetNamesToAssignment(IManualAssignmentSource assignmentSource,
                IFogAssignTargetClass assignmentTargetClass, IFogManualAssignmentNames selectedTargetNames)
            {
                foreach (ISimplifiedRowName name in selectedTargetNames)
                {
                    IFogManualAssignmentNewTarget newAssignmentTarget =
                        new FogManualAssignmentNewTarget
                        {
                            TargetClass = assignmentTargetClass,
                            TargetName = name
                        };

                    // Names the source already holds for this element are skipped before the rule
                    // check, so reselecting an assigned feature never shows the message.
                    if (assignmentSource.AssignmentTargets.Contains(
                            assignmentTargetClass.Element, name.Id))
                        continue;

                    if (((IHeManualAssignmentStrategy)CurrentAssignmentStrategy)
                            .IsFeatureAssignmentForbidden(assignmentSource, newAssignmentTarget,
                                                          AssignmentsDomain))
                    {
                        // Forbidden features of other classes are skipped silently. For the
                        // connection points class, the message is shown once and the loop stops,
                        // leaving that class's remaining names unassigned while later target
                        // classes are still processed.
                        if (assignmentTargetClass.Element.InternalName !=
                            StructureConstants.ConnectionPoints.ELEMENT_NAME)
                            continue;

                        CommonUtils.ShowInfoMessage(Hwnd, AreaCannotBeAssignedMessage);
                        break;
                    }

                    IManualAssignmentTarget newTargetAssignment = ((HeManualAssignmentComponentConstructor)AssignmentSourceConstructor)
                        .CreateNewTargetAssignment(assignmentSource, newAssignmentTarget);

                    // Each new manual target is locked, then recorded both in the source's target
                    // list, which the duplicate check above reads, and in AssignmentsDomain.
                    newTargetAssignment.Assignment.IsLocked = true;
                    assignmentSource.AssignmentTargets.Add(newTargetAssignment);
                    AssignmentsDomain.AddNewAssignment(newTargetAssignment.Assignment);
                }
            }
        }
    }
}
