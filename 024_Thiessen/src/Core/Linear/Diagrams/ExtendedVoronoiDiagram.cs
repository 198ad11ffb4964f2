/*
 * Builds a Voronoi diagram of input line segments and, for each input line, the set of diagram
 * edges that belong to it. AddLine inserts each line into an InternalVoronoiDiagram with grouping
 * off and records the ids of the sites created for it. FinalizeDiagram then matches diagram edges
 * to lines through those site ids. Calls must come in that order: GetEdgesForLine reads
 * EdgesByElement, which stays null until FinalizeDiagram runs, and lines added afterwards are not
 * mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thiessen.Core.Linear.AddAlgorithm;
namespace Thiessen.Core.Linear.Diagrams
{
    class ExtendedVoronoiDiagram
    {
        public ExtendedVoronoiDiagram(Rectangle2D extentRectangle)
        {
            SitesByElements = new Dictionary<int, HashSet<int>>();
            ElementIdsForInputLines = new List<int>();
            Diagram = new InternalVoronoiDiagram(extentRectangle.X, extentRectangle.Y, extentRectangle.XMax, extentRectangle.YMax)
            {
                IsGrupping = false
            };
            SourceLines = new List<Line2D>();
        }

        private InternalVoronoiDiagram Diagram { get; set; }
        private Dictionary<int, HashSet<int>> SitesByElements { get; set; }
        private List<int> ElementIdsForInputLines { get; set; }
        private List<Line2D> SourceLines { get; set; }
        /// <summary>
        /// Filled by FinalizeDiagram; maps an element id to the edges of any of its sites.
        /// </summary>
        private Dictionary<int, HashSet<Edge>> EdgesByElement { get; set; }

        public void AddLine(Line2D line)
        {
            SourceLines.Add(line);

            var start = line.Start;
            var end = line.End;

            // A threshold of -1 is below any distance, so NextElement returns the plain nearest
            // element, or at once a point element closer than MINIMAL_POINT_PROXIMITY_DISTANCE. It
            // returns null while the diagram has no elements.
            var startElement = Diagram.ElementList.NextElement(start, -1);
            var endElement = Diagram.ElementList.NextElement(end, -1);

            var element = Diagram.AddSegmentElement(start, startElement, end, endElement);
            ElementIdsForInputLines.Add(element.Id);

            var siteIds = new HashSet<int>();
            foreach (var site in element.Sites)
            {
                AddAllSiteIds(site, siteIds);
            }
            // Dictionary.Add throws if this element id was already recorded.
            SitesByElements.Add(element.Id, siteIds);
        }

        public int SourceLinesCount { get { return ElementIdsForInputLines.Count; } }

        /// <summary>
        /// Collects the id of the site and, recursively, the ids of all its end sites.
        /// </summary>
        private void AddAllSiteIds(Site site, HashSet<int> ids)
        {
            if (site == null)
            {
                return;
            }
            if (!ids.Contains(site.Id))
            {
                ids.Add(site.Id);
            }
            foreach (var endSite in site.EndSite)
            {
                AddAllSiteIds(endSite, ids);
            }
        }

        public void FinalizeDiagram()
        {
            var edgesBySite = new Dictionary<int, HashSet<Edge>>();

            foreach (var edge in Diagram.EdgeList)
            {
                // Null and stripe edges are excluded here, as they are in GetAllEdges.
                if (edge.IsNullEdge() || edge.IsLineStripeEdge())
                {
                    continue;
                }

                var ids = new HashSet<int>();
                for (var index = 0; index < 2; index++)
                {
                    AddAllSiteIds(edge.Sites[index], ids);
                }

                // An edge is filed under every site id on either side, so it can belong to several
                // lines.
                foreach (var id in ids)
                {
                    HashSet<Edge> set;
                    if (!edgesBySite.TryGetValue(id, out set))
                    {
                        edgesBySite[id] = set = new HashSet<Edge>();
                    }
                    set.Add(edge);
                }
            }

            EdgesByElement = new Dictionary<int, HashSet<Edge>>();

            foreach (var elementId in SitesByElements.Keys)
            {
                var elementSiteIds = SitesByElements[elementId];
                var elementEdges = new HashSet<Edge>();

                foreach (var elementSiteId in elementSiteIds)
                {
                    foreach (var edge in edgesBySite[elementSiteId])
                    {
                        elementEdges.Add(edge);
                    }
                }

                EdgesByElement.Add(elementId, elementEdges);
            }
        }
        /// <summary>
        /// originalOrderIndex is the position of the line among the AddLine calls, for example 2
        /// for the third line.
        /// </summary>
        public HashSet<Edge> GetEdgesForLine(int originalOrderIndex)
        {
            return EdgesByElement[ElementIdsForInputLines[originalOrderIndex]];
        }

        public IEnumerable<Edge> GetAllEdges()
        {
            foreach (var edge in Diagram.EdgeList)
            {
                if (edge.IsNullEdge() || edge.IsLineStripeEdge())
                {
                    continue;
                }

                yield return edge;
            }
        }

        public IList<SimpleLineEdge> ConvertToSimpleEdges()
        {
            var converter = new SimpleEdgesConverter();
            return converter.ConvertToVoronoiEdges(this, SourceLines);
        }
    }
}
