/*
 * Holds one longitudinal profile: its ground level, manholes, pipes, crossing pipes, table rows
 * and simulation result elements, plus the settings that decide what is drawn.
 * UpdateAllProfileElements lays the manhole–pipe chain out end to end along x from StartPosition
 * and places crossing pipes relative to the pipe or manhole they are bound to. It then refreshes
 * MaxEnvelope, the table rows and the manhole outline curves; setting StartPosition,
 * ReferenceHeight or ShowReferenceHeight runs it. While the private NeedRecalculateParameters flag
 * marks the layout as stale, extent queries and selection calls rerun that update first. Extents
 * are gathered per unit, and every unit's x range is then unified so that all of them share one
 * horizontal span.
 */
namespace FOG.GraphControls.ConstructPrimitive
{
    using System.Collections.Generic;
    using System.Linq;
    using ESRI.ArcGIS.Geometry;
    using FOG.Common;
    using FOG.Common.Properties;
    using FOG.GraphControls.CoordinatePrimitive;
    using FOG.Interfaces;
    using FOG.Interfaces.Settings;

    /// <summary>
    /// Class for storing profile data
    /// </summary>
    public class LongitudinalProfileDataset : ILongitudinalProfileDataset
    {
        /// <summary>
        /// Lower-cased metre unit text, used as the dictionary key of the main profile extent in
        /// the per-unit extent collection.
        /// </summary>
        private static string MAIN_PROFILE_UNIT
        {
            get { return Resources.UNIT_M.ToLower(); }
        }

        /// <summary>
        /// Key of a second copy of the main extent, stored before any curve extents are merged in.
        /// GetNetworkElementsOnlyExtent reads it, so the envelope reflects network elements only,
        /// even when a curve shares the main unit.
        /// </summary>
        private const string NO_RESULT_CURVES_EXTENT_UNIT = "<M>";

        private double m_startPosition;

        /// <summary>
        /// The collections must exist before Clear runs, because Clear assigns MaxEnvelope and that
        /// setter passes the envelope on to Manholes, Pipes and CrossingPipes.
        /// </summary>
        public LongitudinalProfileDataset()
        {
            NeedRecalculateParameters = true;
            GroundLevel = new GroundLevelObject();
            Manholes = new ManholeArray();
            Pipes = new PipeArray();
            CrossingPipes = new CrossingPipeArray();
            TableRows = new TableRowArray();
            ResultElementSet = new SimulationResultElementSet();
            m_maxEnvelope = new Domain2D();
            Clear();

        } //LongitudinalProfileDataset

        /// <summary>
        /// Gets or sets the start position in the profile.
        /// </summary>
        /// <value>The start position.</value>
        public double StartPosition
        {
            get { return m_startPosition; }
            // Every change re-lays out the whole profile, because each manhole and pipe x position
            // is accumulated from this start value.
            set
            {
                m_startPosition = value;
                UpdateAllProfileElements();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show reference height].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show reference height]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowReferenceHeight
        {
            get { return m_showReferenceHeight; }
            // Triggers a full profile update, just like StartPosition.
            set
            {
                m_showReferenceHeight = value;
                UpdateAllProfileElements();
            }
        }

        /// <summary>
        /// Gets or sets the reference height.
        /// </summary>
        /// <value>
        /// The reference height.
        /// </value>
        public double ReferenceHeight
        {
            get { return m_referenceHeight; }
            // Triggers a full profile update, so dependent elements and the envelope are
            // refreshed.
            set
            {
                m_referenceHeight = value;
                UpdateAllProfileElements();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [need recalculate parameters].
        /// </summary>
        /// <value>
        /// <c>true</c> if [need recalculate parameters]; otherwise, <c>false</c>.
        /// </value>
        private bool NeedRecalculateParameters { get; set; }

        /// <summary>
        /// Gets or sets the longitudinal section.
        /// </summary>
        /// <value>The longitudinal section.</value>
        public IFOGLongitudinalSection LongitudinalSection { get; set; }
        /// <summary>
        /// Gets or sets the longitudinal path.
        /// </summary>
        /// <value>The longitudinal path.</value>
        public IPath LongitudinalPath { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            get
            {
                // Ground level and table rows are not considered; a dataset holding only a ground
                // level still counts as empty.
                return Pipes.IsEmpty && Manholes.IsEmpty && CrossingPipes.IsEmpty;
            }
        }

        #region properties

        /// <summary>
        /// Gets GroundLevel Class
        /// </summary>
        /// <value>Ground Level Class</value>
        public IGroundLevelObject GroundLevel { get; private set; }

        /// <summary>
        /// Gets Pipes Class
        /// </summary>
        /// <value>Pipe Array Class</value>
        public IPipeArray Pipes { get; private set; }

        /// <summary>
        /// Gets Manholes Class
        /// </summary>
        /// <value>Manhole Array Class</value>
        public IManholeArray Manholes  { get; private set; }

        /// <summary>
        /// Gets CrossingPipes Class
        /// </summary>
        /// <value>CrossingPipe Array Class</value>
        public ICrossingPipeArray CrossingPipes { get; set; }

        /// <summary>
        /// Gets TableRows Class
        /// </summary>
        /// <value>TableRow Array Class</value>
        public ITableRowArray TableRows { get; private set; }

        /// <summary>
        /// Gets ResultElements Class
        /// </summary>
        /// <value>ResultElement Array Class</value>
        public ISimulationResultElementSet ResultElementSet { get; private set; }

        /// <summary>
        /// Gets or sets the table content descriptions, shared by all targets.
        /// </summary>
        /// <value>The table content description.</value>
        public ILongitudinalProfileTableAttributes CommonTableAttributes { get; protected set; }

        /// <summary>
        /// Gets or sets the values provider.
        /// </summary>
        /// <value>The values provider.</value>
        public ILongitudinalProfileValuesProvider ValuesProvider { get; set; }

        /// <summary>
        /// Read by the extent calculation: when null, every element type counts as drawn and no
        /// curve extents are computed.
        /// </summary>
        public IFogContentPresentationSettings DatasetSettings { get; set; }

        private IDomain2D m_maxEnvelope;
        private bool m_showReferenceHeight;
        private double m_referenceHeight;

        /// <summary>
        /// max Envelope of the LPD
        /// </summary>
        public IDomain2D MaxEnvelope
        {
            get { return m_maxEnvelope; }
            set
            {
                // A null value is ignored and the previous envelope is kept.
                if (value == null)
                {
                    return;
                }
                m_maxEnvelope = value;
                // A zero width or height becomes 100, so the envelope never collapses. For
                // example, an empty Domain2D with both sizes at 0 becomes 100 by 100, provided its
                // sizes are 0.
                if (m_maxEnvelope.SizeX == 0)
                {
                    m_maxEnvelope.SizeX = 100d;
                }
                if (m_maxEnvelope.SizeY == 0)
                {
                    m_maxEnvelope.SizeY = 100d;
                }
                // The envelope, after the size adjustment, is handed to the three element arrays
                // so they share the profile's bounds.
                Manholes.MaxEnvelope = value;
                Pipes.MaxEnvelope = value;
                CrossingPipes.MaxEnvelope = value;
                OnMaxEnvelopeChanged();
            } //set
        }

        /// <summary>
        /// Hook for derived classes that runs after each accepted MaxEnvelope assignment; it does
        /// nothing here.
        /// </summary>
        protected virtual void OnMaxEnvelopeChanged()
        {
        }

        #endregion

        /// <summary>
        /// Recalculates the max envelope and moves it.
        /// </summary>
        public void RecalculateMaxEnvelope()
        {
            // Uses the network-only extent, so simulation result curves in other units do not
            // affect the envelope.
            IDomain2D elementDomain = GetNetworkElementsOnlyExtent();
            // With no extent available, for example when nothing is drawn and there are no
            // manholes, the viewport's default physical port is used instead.
            elementDomain = elementDomain ?? ViewPort2D.DefaultPhysicalPort;
            // ZoomY is applied with factor 1.1 before the result becomes MaxEnvelope.
            elementDomain.ZoomY(1.1);
            MaxEnvelope = elementDomain;
        } //RecalculateMaxEnvelope

        #region methods

        /// <summary>
        /// Clear method
        /// </summary>
        public void Clear()
        {
            // Result elements are not cleared here; only the network elements, ground level and
            // table rows are.
            GroundLevel.Clear();
            Pipes.Clear();
            CrossingPipes.Clear();
            Manholes.Clear();
            TableRows.Clear();
            // Resets the envelope through the setter, so the arrays receive the new one as well.
            MaxEnvelope = new Domain2D();             //Set Max Envelope
            NeedRecalculateParameters = true;

        } //Clear

        /// <summary>
        /// Updates all elements in the Profile.
        /// </summary>
        /// <returns></returns>
        public bool UpdateAllProfileElements()
        {
            bool success = true;
            try
            {
                // The layout needs a chain of the form manhole, pipe, manhole, …, so there must be
                // exactly one more manhole than pipes. For example, 3 manholes with 2 pipes pass,
                // while 3 manholes with 3 pipes fail and leave the flag set.
                if (Pipes.Count > 0 && Manholes.Count > 0 && Pipes.Count == Manholes.Count - 1)
                {
                    // Manhole and pipe positions must be set first, because crossing pipes take
                    // their x from those positions.
                    UpdateManholePositionsInProfile();
                    UpdateCrossingPipesPositionsInProfile();
                    // The flag is cleared before RecalculateMaxEnvelope runs. That call reaches
                    // GetElementExtents, which would otherwise call this method again.
                    NeedRecalculateParameters = false;
                }
                else
                {
                    // On an incomplete chain the method returns early, so the envelope, table rows
                    // and outline curves are not refreshed.
                    NeedRecalculateParameters = true;
                    return false;
                }
                // After the layout, the envelope is rebuilt from the new positions, then the table
                // rows are rebuilt, then the outline curves are ensured.
                RecalculateMaxEnvelope();
                LoadTableInfo();
                LoadResultsIndependentCurves();
            }
            catch (System.Exception)
            {
                // Any exception marks the layout as stale again, so the next extent or selection
                // call retries it.
                NeedRecalculateParameters = true;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Updates the crossing pipes fix up x.
        /// </summary>
        private void UpdateCrossingPipesPositionsInProfile()
        {
            // Each crossing pipe is bound either to a pipe, where it sits at an offset along that
            // pipe, or to a manhole, where it takes the manhole's x.
            foreach (ICrossingPipeObject crossingPipeObject in CrossingPipes)
            {
                if (!crossingPipeObject.IsBoundToManhole)
                {
                    IPipeObject pipeObject = null;
                    // A non-negative BoundIndex takes priority; BoundId is consulted only when the
                    // index is negative. If neither finds an element, FixUpX stays unchanged.
                    if (crossingPipeObject.BoundIndex >= 0)
                    {
                        pipeObject = Pipes[crossingPipeObject.BoundIndex];
                    }
                    else if (!string.IsNullOrEmpty(crossingPipeObject.BoundId))
                    {
                        pipeObject = Pipes.FindFirstById(crossingPipeObject.BoundId);
                    }
                    if (pipeObject != null)
                    {
                        // The XOR is true when exactly one of the two direction flags is set. In
                        // that case the offset is measured back from the pipe's far end instead of
                        // forward from its start.
                        bool isReverse = pipeObject.IsReverseOrientation ^ pipeObject.IsPipeDigitizedAgainstLogicalDirection;
                        // Example: with FixUpX 10, FixUpNextX 50 and an intersecting point of 5,
                        // the crossing pipe lands at 15 when not reversed and at 45 when reversed.
                        crossingPipeObject.FixUpX = isReverse ?
                            pipeObject.FixUpNextX - crossingPipeObject.PipeIntersectingPoint :
                            pipeObject.FixUpX + crossingPipeObject.PipeIntersectingPoint;
                    }
                }
                else
                {
                    // A crossing pipe bound to a manhole is resolved the same way, index first and
                    // then ID, and copies that manhole's x.
                    IManholeObject manholeObject = null;
                    if (crossingPipeObject.BoundIndex >= 0)
                    {
                        manholeObject = Manholes[crossingPipeObject.BoundIndex];
                    }
                    else if (!string.IsNullOrEmpty(crossingPipeObject.BoundId))
                    {
                        manholeObject = Manholes.FindFirstById(crossingPipeObject.BoundId);
                    }
                    if (manholeObject != null)
                    {
                        crossingPipeObject.FixUpX = manholeObject.FixUpX;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the positions of the pipes and manholes in the profile.
        /// </summary>
        private void UpdateManholePositionsInProfile()
        {
            // Relies on the caller's check that there is one more manhole than pipes; otherwise
            // Manholes[i + 1] would fall outside the chain.
            double startXPr = m_startPosition;
            Manholes[0].FixUpX = startXPr;

            // Example: start 0 with pipe lengths 30 and 20 gives pipes at 0 and 30 and manholes at
            // 0, 30 and 50.
            for (int i = 0; i < Pipes.Count; i++)
            {
                IPipeObject pipe = Pipes[i];
                pipe.FixUpX = startXPr;          //Pipe.FixUpX = start of the Pipe
                startXPr += pipe.Length;          //add pipe length for next pipe position
                Manholes[i + 1].FixUpX = startXPr;    //set the position of the next manhole at the end of the pipe
            }
        }

        /// <summary>
        /// Constructs and returns a new ProfileTableRow.
        /// </summary>
        /// <param name="settingName">Name of the setting.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="rowLinkTarget">The row link target.</param>
        /// <returns>A new <see cref="IProfileTableRow"/>.</returns>
        public IProfileTableRow ConstructTableRow(string settingName, string caption, string unit, RowLinkTarget rowLinkTarget)
        {
            // Factory for a table row built from a setting name, caption, unit and link target.
            return new ProfileTableRow(settingName, caption, unit, rowLinkTarget);
        }

        /// <summary>
        /// Reloads the table rows.
        /// </summary>
        private void LoadTableInfo()
        {
            // The rows are cleared first, so a rebuild replaces them rather than adding
            // duplicates.
            TableRows.Clear();
            ConstructAllTableRows();
        } //LoadTableInfo

        private bool HasSimulationResults
        {
            // True as soon as the result set holds any element.
            get { return ResultElementSet.Count > 0; }
        }

        /// <summary>
        /// Constructs and stores all table rows.
        /// </summary>
        private void ConstructAllTableRows()
        {
            // Without table attributes no rows are built, and the table stays empty after
            // LoadTableInfo cleared it.
            if (CommonTableAttributes == null)
            {
                return;
            }
            foreach (IProfileTableRowInfo rowInfo in CommonTableAttributes)
            {
                // Simulation-result row descriptions get their metadata from the matching result
                // element before the row is built, but only when results exist.
                if (rowInfo is IProfileSimulationResultsRowInfo && HasSimulationResults)
                {
                    InitializeSimulationResultRow(rowInfo);
                }

                // The row description builds its row from this dataset; a null row is skipped, so
                // a description may produce no row.
                IProfileTableRow row = rowInfo.ConstructTableRow(this);
                if (row != null)
                {
                    TableRows.Add(row);
                }
            }
        } //ConstructAllTableRows

        /// <summary>
        /// Adds the simulation values to the row informations.
        /// Only the meta information and not the actual values.
        /// </summary>
        /// <param name="rowInfo">The row information.</param>
        private void InitializeSimulationResultRow(IProfileTableRowInfo rowInfo)
        {
            // The result element is looked up by the row description's name; if none matches, the
            // description is left unchanged.
            IFOGBaseResultElement resultElement = ResultElementSet[rowInfo.Name];
            if (resultElement != null)
            {
                ((IProfileSimulationResultsRowInfo) rowInfo).UpdateRowInfo(resultElement);
            }
        } //InitializeSimulationResultRow

        /// <summary>
        /// Ensures the manhole top and bottom outline curves exist in the result set after each
        /// successful layout update.
        /// </summary>
        private void LoadResultsIndependentCurves()
        {
            //we should always add these curves even if ResultElementSet is empty,
            //because we want to draw the curves only the result is there
            //so please notice the case of that ResultElementSet is empty.
            if (ResultElementSet != null)
            {
                AddTopManholeCurve();
                AddBottomManholeCurve();
            }
        }

        private void AddBottomManholeCurve()
        {
            CreateOrUpdateOutlineCurve(LongitudinalProfileConstants.ManholeBottom,
                                        Resources.MANHOLE_BOTTOM_CURVE_NAME,
                                        Resources.UNIT_M,
                                        false);
        }

        private void AddTopManholeCurve()
        {
            CreateOrUpdateOutlineCurve(LongitudinalProfileConstants.ManholeTop,
                                        Resources.MANHOLE_TOP_CURVE_NAME,
                                        Resources.UNIT_M,
                                        true);
        }

        private void CreateOrUpdateOutlineCurve(string name, string title, string units, bool topOutline)
        {
            IProfileOutlineCurve outlineResult;
            IFOGBaseResultElement curveResult = ResultElementSet[name];
            // A new outline curve is added when the name is missing or is held by an element that
            // is not an outline curve; an existing outline curve is reused.
            if (curveResult == null || !(curveResult is IProfileOutlineCurve))
            {
                outlineResult = ResultElementSet.AddNewOutlineCurve(name, title, units);
            }
            else
            {
                outlineResult = (IProfileOutlineCurve) curveResult;
            }
            // Marks whether this outline is the top or the bottom edge, so repeated calls only
            // update the flag on a reused curve.
            outlineResult.TopCurve = topOutline;
        }

        #endregion

        public string MainProfileUnit { get { return MAIN_PROFILE_UNIT; }}

        public IDomain2D GetNetworkElementsOnlyExtent()
        {
            // Asks for the curve-free copy of the main extent; GetElementExtent falls back to the
            // main unit and then to null.
            return GetElementExtent(NO_RESULT_CURVES_EXTENT_UNIT);
        }

        /// <summary>
        /// Returns the extent for the given unit, otherwise the main metre extent, otherwise null.
        /// The whole collection is rebuilt on each call.
        /// </summary>
        public IDomain2D GetElementExtent(string unit)
        {
            IDomain2D meterUnitExtent;
            IDomain2dCollection extentsByUnit = GetElementExtents();
            if (!extentsByUnit.TryGetValue(unit, out meterUnitExtent))
            {
                // The fallback applies, for example, to a curve unit with no visible curve.
                if (!extentsByUnit.TryGetValue(MainProfileUnit, out meterUnitExtent))
                {
                    return null;
                }
            }
            return meterUnitExtent;
        }

        public IDomain2dCollection GetElementExtents()
        {
            IDomain2dCollection extentsByUnit = new Domain2dCollection();
            // Refreshes stale positions first, because every extent below is derived from FixUpX
            // values.
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }

            // Starts from the union of the extents of the element types that are drawn.
            IDomain2D meterUnitExtent = CalculateStandardProfileElementsExtent();
            // Stores the main extent and its curve-free copy before curves are merged, so the copy
            // stays untouched by curves in the metre unit.
            AddMainProfileExtentToExtentCollection(meterUnitExtent, extentsByUnit);

            // Curve extents are merged per unit. A curve whose unit equals the main unit key is
            // unioned into the main extent itself.
            CalculateCurveAssociatedExtents(extentsByUnit);

            // An existing main extent is stretched in x to cover the manhole span; without one, a
            // default main extent is built from the manhole span.
            if (meterUnitExtent != null)
            {
                AddManholePathToMainExtent(meterUnitExtent);
            }
            else
            {
                CalculateAndAddDefaultMainExtent(meterUnitExtent, extentsByUnit);
            }

            // This step must run last, so every unit, including the curve-free copy, ends with the
            // same x range.
            StandardizeHorizontalStrechOfAllExtents(extentsByUnit);

            return extentsByUnit;
        }

        private void AddMainProfileExtentToExtentCollection(IDomain2D meterUnitExtent,
                                                            IDictionary<string, IDomain2D> extentsByUnit)
        {
            if (meterUnitExtent != null)
            {
                extentsByUnit.Add(MainProfileUnit, meterUnitExtent);
                // The copy is made from the extent before curves or the manhole span are merged
                // into the original.
                extentsByUnit.Add(NO_RESULT_CURVES_EXTENT_UNIT, new Domain2D(meterUnitExtent));
            }
        }

        private void CalculateCurveAssociatedExtents(IDictionary<string, IDomain2D> extentsByUnit)
        {
            // Curves count only when settings exist, at least one curve is visible, results exist
            // and there are at least two manholes, which give a start and an end x.
            if (DatasetSettings != null &&
                DatasetSettings.CurveLegend.CurveSet.CountVisibleCurve > 0 &&
                ResultElementSet.Count > 0 &&
                Manholes.Count > 1)
            {
                //only the curves determine extent if one exists in the longitudinal profile
                double startPosX = Manholes[0].FixUpX;
                // Every curve extent spans the full x range from the first to the last manhole;
                // only its y range comes from the curve values.
                double endPosX = Manholes[Manholes.Count - 1].FixUpX;

                // Result elements are visited in z order; each one that qualifies is merged into
                // the extent of its own unit.
                foreach (IFOGBaseResultElement resultElement in ResultElementSet.GetResultElementsInZOrder())
                {
                    //for each curve calculate extent regarding its unit.!
                    CalculateSimulationResultCurveExtent(resultElement, extentsByUnit, startPosX, endPosX);
                }
            }
        }

        private IDomain2D CalculateStandardProfileElementsExtent()
        {
            IDomain2D meterUnitExtent = null;
            // When settings are null, each element type is included; otherwise only types whose
            // IsDraw value is true.
            if ((DatasetSettings == null || DatasetSettings.Pipe.IsDraw.Value))
            {
                AddToDomain(ref meterUnitExtent, Pipes.GetElementExtent());
            }
            if (DatasetSettings == null || DatasetSettings.CrossingPipe.IsDraw.Value)
            {
                AddToDomain(ref meterUnitExtent, CrossingPipes.GetElementExtent());
            }
            if (DatasetSettings == null || DatasetSettings.Manhole.IsDraw.Value)
            {
                AddToDomain(ref meterUnitExtent, Manholes.GetElementExtent());
            }
            if (DatasetSettings == null || DatasetSettings.GroundLevel.IsDraw.Value)
            {
                AddToDomain(ref meterUnitExtent, GroundLevel.GetElementExtent());
            }
            return meterUnitExtent;
        }

        /// <summary>
        /// Unions an optional extent into an accumulator that may still be null; a null
        /// currentDomain leaves the accumulator as it is.
        /// </summary>
        private static void AddToDomain(ref IDomain2D mainDomain, IDomain2D currentDomain)
        {
            if (currentDomain != null)
            {
                if (mainDomain == null)
                {
                    // The first extent seeds a new Domain2D built from it. Later unions therefore
                    // act on that new object instead of the element array's returned extent.
                    mainDomain = new Domain2D(currentDomain);
                }
                else
                {
                    mainDomain.UnionWith(currentDomain);
                }
            }
        }

        private static void StandardizeHorizontalStrechOfAllExtents(IDictionary<string, IDomain2D> extentsByUnit)
        {
            // First pass: unions the x ranges of all non-null extents and gives flat extents a
            // height.
            IDomain1D unifiedXDomain = null;
            foreach (IDomain2D extent in extentsByUnit.Values)
            {
                if (extent != null)
                {
                    // The first extent's x range seeds a new Domain1D, and each later range is
                    // unioned into it.
                    unifiedXDomain = unifiedXDomain == null
                                         ? new Domain1D(extent.DomainX)
                                               : unifiedXDomain.UnionWith(extent.DomainX);

                    // A zero height becomes a band of 2 around the original y. For example, MinY 5
                    // becomes 4 to 6, so the axis for that unit is not degenerate.
                    if (extent.SizeY == 0)
                    {
                        extent.MinY -= 1d;
                        extent.MaxY = extent.MinY + 2d;
                    }
                }
            }
            // Second pass: gives every extent the unified x range, so all units share one
            // horizontal span.
            foreach (IDomain2D extent in extentsByUnit.Values)
            {
                if (extent != null)
                {
                    extent.DomainX = unifiedXDomain;
                }
            }
        }

        private void CalculateAndAddDefaultMainExtent(IDomain2D meterUnitExtent,
                                                      IDictionary<string, IDomain2D> extentsByUnit)
        {
            // The incoming extent is null here. With manholes it becomes a default box from the
            // first to the last manhole x, at y 0 with height 100; with no manholes nothing is
            // added.
            if (Manholes.Count > 0)
            {
                double startPosX = Manholes[0].FixUpX;
                double endPosX = Manholes[Manholes.Count - 1].FixUpX;
                // Example: manholes at 0 and 50 give a box at x 0, y 0, width 50 and height 100.
                meterUnitExtent = new Domain2D(startPosX, 0.0, endPosX - startPosX, 100d);
            }
            if (meterUnitExtent != null)
            {
                extentsByUnit.Add(MainProfileUnit, meterUnitExtent);
            }
        }

        private void AddManholePathToMainExtent(IDomain2D meterUnitExtent)
        {
            // The current y bounds are reused, so the two unions below can only widen the x range.
            // Examples: a first manhole at x −5 extends MinX to −5, and a last one at 80 extends
            // MaxX to 80.
            double minMainY = meterUnitExtent.MinY;
            double maxMainY = meterUnitExtent.MaxY;
            if (Manholes.Count > 0)
            {
                double startPosX = Manholes[0].FixUpX;
                double endPosX = Manholes[Manholes.Count - 1].FixUpX;
                meterUnitExtent.UnionWith(startPosX, minMainY);
                meterUnitExtent.UnionWith(endPosX, maxMainY);
            }
        }

        private void CalculateSimulationResultCurveExtent(IFOGBaseResultElement resultElement,
                                                          IDictionary<string, IDomain2D> extentsByUnit,
                                                          double startProfileX, double endProfileX)
        {
            // Only profile curve result elements produce an extent; anything else, including null,
            // is skipped.
            if (resultElement == null || !(resultElement is IFogProfileCurveResultElement))
            {
                return;
            }
            string resultElementName = resultElement.Name;
            // A curve missing from the legend's curve set, or not visible in it, contributes
            // nothing.
            if (!DatasetSettings.CurveLegend.CurveSet.IsExistCurve(resultElementName))
            {
                return;
            }
            IFOGCurveInfoSetting curveInfo = DatasetSettings.CurveLegend.CurveSet.GetCurve(resultElementName);
            if (curveInfo.IsVisible.Value)
            {
                IDomain2D resultElementExtent = null;
                KeyValuePair<double, double> minMax = ((IFogProfileCurveResultElement)resultElement).GetMinAndMax();
                // A minimum at double.MinValue or double.MaxValue, or a minimum above the maximum,
                // yields no extent, so such a curve adds nothing.
                if (minMax.Key != double.MinValue && minMax.Key != double.MaxValue && minMax.Key <= minMax.Value)
                {
                    // Example: min 2, max 7 and manholes from 0 to 50 give an extent at x 0, y 2,
                    // width 50 and height 5.
                    resultElementExtent =
                        new Domain2D(startProfileX, minMax.Key, endProfileX - startProfileX, minMax.Value - minMax.Key);
                }
                if (resultElementExtent != null)
                {
                    IDomain2D curveDomainByUnit;
                    // The first curve of a unit is stored as that unit's extent; later curves with
                    // the same unit are unioned into it.
                    if (!extentsByUnit.TryGetValue(resultElement.Unit, out curveDomainByUnit))
                    {
                        curveDomainByUnit = resultElementExtent;
                        extentsByUnit[resultElement.Unit] = curveDomainByUnit;
                    }
                    else
                    {
                        curveDomainByUnit.UnionWith(resultElementExtent);
                    }
                }
            }
        }

        public bool ContainsChangedElements
        {
            // Only pipes and manholes are tracked; crossing pipes and the ground level are not
            // considered.
            get { return Pipes.ContainsChangedElements || Manholes.ContainsChangedElements; }
        }

        public bool AcceptChanges()
        {
            // The non-short-circuit & makes both arrays accept their changes even if the first
            // returns false; the result is true only if both succeed.
            bool manholesAccepted =
                   Pipes.AcceptChanges()
                 & Manholes.AcceptChanges();

            // Accepted geometry may have moved elements, so the envelope is rebuilt after either
            // outcome.
            RecalculateMaxEnvelope();
            return manholesAccepted;
        }

        public bool DeclineChanges()
        {
            // As in AcceptChanges, both arrays always run and the envelope is recalculated
            // afterwards.
            bool liveChangesDeclined =
                  Pipes.DeclineChanges()
                & Manholes.DeclineChanges();

            RecalculateMaxEnvelope();
            return liveChangesDeclined;
        }

        public IFOGLongitudinalSectionContent GetSelectedObjects()
        {
            // Collects the IDs of selected manholes and pipes; crossing pipes are not included.
            FOGLongitudinalSectionObject selectedObjects = new FOGLongitudinalSectionObject();
            foreach (IManholeObject  manholeObject in Manholes)
            {
                if (manholeObject.IsSelected)
                {
                    selectedObjects.Manholes.Add(manholeObject.ID);
                }
            }
            foreach (IPipeObject pipeObject in Pipes)
            {
                if (pipeObject.IsSelected)
                {
                    selectedObjects.Pipes.Add(pipeObject.ID);
                }
            }
            return selectedObjects;
        }

        public bool DeselectAll()
        {
            // Stale layout is refreshed first, as in the other selection methods.
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }
            // Both arrays are always processed because of the non-short-circuit &; the result is
            // true only when both return true.
            return Pipes.DeselectAll() & Manholes.DeselectAll();
        }

        public bool SelectAll()
        {
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }
            return Pipes.SelectAll() & Manholes.SelectAll();
        }

        #region select method
        internal bool Select(IPoint2D point2D)
        {
            // Hit testing uses FixUpX positions, so a stale layout is recalculated before
            // selecting.
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }
            // Both arrays are tested with the same point; the result is true only if both report
            // true.
            return Pipes.Select(point2D) & Manholes.Select(point2D);
        }

        /// <summary>
        /// Selects a Profile at Point
        /// </summary>
        /// <param name="domain2D"></param>
        /// <returns>true if an element is selected</returns>
        public bool Select(IDomain2D domain2D)
        {
            // The domain test runs on both arrays; the result is true only if both report true.
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }
            return Pipes.Select(domain2D) & Manholes.Select(domain2D);
        } // BOOL select(Point2 p)
        #endregion - select method -

        #region Pipe methods

        /// <summary>
        /// Unlike the selection methods, this does not refresh a stale layout before searching.
        /// </summary>
        internal int FindNearestPipe(IPoint2D point2D)
        {
            return Pipes.FindNearest(point2D);
        }

        /// <summary>
        /// Selects pipes only, after making sure positions are current.
        /// </summary>
        internal bool SelectPipe(IPoint2D point2D)
        {
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }
            return Pipes.Select(point2D);
        }

        internal bool SelectPipe(IDomain2D domain2D)
        {
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }
            return Pipes.Select(domain2D);
        }

        /// <summary>
        /// Gets the ids of all changed pipes.
        /// </summary>
        /// <returns>A string array with all changed pipe ids. Empty if no pipe changed.</returns>
        public IList<string> GetIdsForChangedPipes()
        {
            return Pipes.GetChangedObjectIds();
        }

        public string GetPipeIdsAsString()
        {
            return Pipes.GetObjectString();
        }

        public string[] GetPipeIds()
        {
            return Pipes.GetIdsAsArray();
        }

        #endregion

        #region Manhole methods

        /// <summary>
        /// Like FindNearestPipe, this searches without refreshing a stale layout.
        /// </summary>
        internal int FindNearestManhole(IPoint2D point2D)
        {
            return Manholes.FindNearest(point2D);
        }

        /// <summary>
        /// Selects manholes only, after making sure positions are current.
        /// </summary>
        public bool SelectManhole(IPoint2D point2D)
        {
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }
            return Manholes.Select(point2D);
        }

        internal bool SelectManhole(IDomain2D domain2D)
        {
            if (NeedRecalculateParameters)
            {
                UpdateAllProfileElements();
            }
            return Manholes.Select(domain2D);
        }

        /// <summary>
        /// Gets the ids of all changed manholes.
        /// </summary>
        /// <returns>A string array with all changed manhole ids. Empty if no manhole changed.</returns>
        public IList<string> GetIdsForChangedManholes()
        {
            return Manholes.GetChangedObjectIds();
        }

        public string GetManholeIdsAsString()
        {
            return Manholes.GetObjectString();
        }

        public string[] GetManholeIds()
        {
            return Manholes.GetIdsAsArray();
        }

        #endregion

        #region clone methods

        public void ConvertToLayoutDataset()
        {
            // Swaps in the layout row descriptions and rebuilds only the table rows; positions and
            // the envelope are not recalculated.
            CommonTableAttributes = ConstructLayoutTableRowDescriptions();
            LoadTableInfo();
        }
        /// <summary>
        /// Derived classes return their layout-specific descriptions; here the current ones are
        /// returned unchanged.
        /// </summary>
        protected virtual ILongitudinalProfileTableAttributes ConstructLayoutTableRowDescriptions()
        {
            return CommonTableAttributes;
        }

        #region IDeepCloneable Members

        /// <summary>
        /// Deep clones this instance.
        /// <para>IMPORTANT Because of Cloning, this method MUST be overrides in each Descendant of this class.</para>
        /// </summary>
        /// <returns>A new deep instance of <see cref="LongitudinalProfileDataset"/>.</returns>
        public virtual ILongitudinalProfileDataset Clone()
        {
            // In this class the deep clone delegates to ShallowClone and thus yields this same
            // instance.
            return ShallowClone();
        }

        #endregion

        #region IShallowCloneable Members

        /// <summary>
        /// Returns this instance.
        /// <para>IMPORTANT Because of Cloning, this method MUST be overrides in each Descendant of this class.</para>
        /// </summary>
        /// <returns>This instance of <see cref="LongitudinalProfileDataset"/>.</returns>
        public virtual ILongitudinalProfileDataset ShallowClone()
        {
            return this;
        }

        /// <summary>
        /// Returns a new, empty dataset of this base class; derived types override it to return
        /// their own type.
        /// </summary>
        protected virtual ILongitudinalProfileDataset CreateCompatibleInstance()
        {
            return new LongitudinalProfileDataset();
        }

        #endregion

        #region IAssignable Members

        /// <summary>
        /// Assignment here is the same as the shallow assignment.
        /// </summary>
        public void AssignFrom(ILongitudinalProfileDataset sourceDataset)
        {
            ShallowAssignFrom(sourceDataset);
        }

        public void ShallowAssignFrom(ILongitudinalProfileDataset sourceDataset)
        {
            // References to the source's provider, settings, table descriptions, path and section
            // are taken over directly.
            ValuesProvider = sourceDataset.ValuesProvider;
            DatasetSettings = (IFogContentPresentationSettings)sourceDataset.DatasetSettings;
            CommonTableAttributes = sourceDataset.CommonTableAttributes;

            // The source's elements are added to the existing collections, which are not cleared
            // first.
            Manholes.AddRange(sourceDataset.Manholes);
            Pipes.AddRange(sourceDataset.Pipes);
            CrossingPipes.AddRange(sourceDataset.CrossingPipes);
            LongitudinalPath = sourceDataset.LongitudinalPath;
            LongitudinalSection = sourceDataset.LongitudinalSection;
            GroundLevel.AddRange(sourceDataset.GroundLevel);
            ResultElementSet.AddResultElements(sourceDataset.ResultElementSet);
            TableRows.AddRows(sourceDataset.TableRows);
            // The envelope is assigned after the arrays are filled, so the setter passes it to the
            // populated arrays. If the layout then succeeds, the updates below replace it with a
            // recalculated envelope.
            MaxEnvelope = sourceDataset.MaxEnvelope;
            // Each of these three setters runs UpdateAllProfileElements. StartPosition comes last,
            // so the final layout uses all copied values.
            ReferenceHeight = sourceDataset.ReferenceHeight;
            ShowReferenceHeight = sourceDataset.ShowReferenceHeight;
            StartPosition = sourceDataset.StartPosition;
        }

        #endregion

        #endregion
    }
}
