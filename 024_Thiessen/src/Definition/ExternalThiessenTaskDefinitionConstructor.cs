/*
 * Creates a task definition from external input lines. Each line is given as an oid and a
 * polyline. The base constructor makes the definition, then a line collection is built with the
 * options' tolerance and bounded by the definition's catchment polygon. Every polyline is offered
 * to an adapter under its oid as a string, and any oid whose line the adapter rejects is recorded
 * as excluded. The adapter fills the collection once all lines have been offered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Thiessen.Construction;
using Thiessen.Construction.Components;
using Thiessen.CoreGeometry;

namespace Thiessen.Definition
{
    public class ExternalThiessenTaskDefinitionConstructor : EsriThiessenTaskDefinitionConstructor
    {
        #region Nested Classes

        /// <summary>
        /// One input line: its oid and shape. Id is not read by this constructor.
        /// </summary>
        public class InputLine
        {
            #region Constructor

            public InputLine(int oid, IEnginePolyline shape)
            {
                Oid = oid;
                Shape = shape;
            }

            #endregion

            #region Public Properties

            public IEnginePolyline Shape { get; set; }
            public int Oid { get; set; }
            public string Id { get; set; }

            #endregion
        }

        #endregion

        #region Protected Methods

        protected void TryAddInputLines(SimplifiedThiessenTaskDefinition definition, IEnumerable<InputLine> inputLines, ThiessenPolylineAdapter thiessenLineAdapter)
        {
            // The excluded set is replaced on each call, so exclusions from an earlier run are not
            // kept.
            definition.ExcludedOids = new HashSet<int>();
            foreach (InputLine inputLine in inputLines)
            {
                // The oid is formatted with the invariant culture, so line ids read the same under
                // any thread culture.
                bool successfulAdd = thiessenLineAdapter.AddPolyline(inputLine.Shape, inputLine.Oid.ToString(CultureInfo.InvariantCulture));

                // Only rejected lines are excluded. An oid that appears several times is stored
                // once.
                if (!successfulAdd && !definition.ExcludedOids.Contains(inputLine.Oid))
                {
                    definition.ExcludedOids.Add(inputLine.Oid);
                }
            }
            // Called once after every line has been offered, so the collection is filled from the
            // adapter in a single step.
            thiessenLineAdapter.FillCollection();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Base construction runs first, because the line collection needs the definition's
        /// catchment polygon.
        /// </summary>
        public ExternalThiessenTaskDefinition Construct(IEnumerable<InputLine> inputLines)
        {
            var definition = Construct();
            InitializeLineCollection(definition, inputLines);
            return definition;
        }

        #endregion

        #region Private Methods

        private void InitializeLineCollection(ExternalThiessenTaskDefinition definition, IEnumerable<InputLine> inputLines)
        {
            definition.ThiessenLineCollection = MakeThiessenLinesCollection(definition, inputLines);
        }

        private IThiessenLineCollection MakeThiessenLinesCollection(ExternalThiessenTaskDefinition definition, IEnumerable<InputLine> inputLines)
        {
            var collection = new ThiessenLineCollection(Options.Tolerance);
            // The same boundary object bounds both the collection and the adapter, so lines are
            // clipped and stored against the same outline.
            var boundary = ThiessenBoundary.FromPolygon(definition.CatchmentPolygonForCalculations);
            collection.SetBoundary(boundary);
            var thiessenLineAdapter = new ThiessenPolylineAdapter(Options.Tolerance)
            {
                LineCollection = collection,
                Boundary = boundary
            };
            TryAddInputLines(definition, inputLines, thiessenLineAdapter);
            return collection;
        }

        #endregion
    }
}
