/*
 * Maintains an incremental Voronoi diagram of point and line-segment sites inside a bounding box,
 * kept as four parallel structures: elements, sites, nodes and edges. The constructor seeds four
 * corner sites far outside the box together with their graph. The Add methods grow the box when
 * needed, which rebuilds everything, and then paste endpoints through AddPointToSite.
 * AddPointToSite finds a conflict node or conflict edge in the nearest site's region and rewires
 * the graph around the new site. Segments go through InsertSegmentToSite, which marks conflict
 * nodes, protects regions that would vanish (sichereRegionen) and calls ChangeGraph piece by
 * piece. The temporary variants route every replaced object into the Save lists and every new
 * object into the Temp lists, so that TemporalEnd can keep or roll back the whole phase. Failures
 * fall back to NewConstruction, which replays all non-temporary elements into a fresh instance and
 * adopts its lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    /// <summary>
    /// </summary>
    internal class InternalVoronoiDiagram
    {
        /// <summary>
        /// Read once, when the type is initialised, from ThiessenUtils.Epsilon. Later assignments
        /// to ThiessenUtils.Epsilon, such as the brief reset to 0.0 in ShareRegion, do not change
        /// it. siteSchnittBearbeitung uses it to decide whether an existing point site lies on a
        /// new segment.
        /// </summary>
        private static readonly double MIN_SITE_DISTANCE = ThiessenUtils.Epsilon;
        public const double EPSILON = 1E-08;
        /// <summary>
        /// Bounding box of accepted input. Add compares incoming coordinates against it,
        /// neueGrenzen widens it, and Copy passes it to the fresh instance, so a rebuild keeps the
        /// current box. A point exactly on a border counts as inside.
        /// </summary>
        private double XMin { get; set; }
        private double XMax { get; set; }
        private double YMin { get; set; }
        private double YMax { get; set; }
        /// <summary>
        /// Set by markiereRekursivSEGMENT when a marking pass found that the segment was shortened
        /// in a way that invalidates the marks. InsertSegmentToSite then clears the marks and
        /// repeats the pass for as long as the pass fails with this flag set.
        /// </summary>
        private bool m_newMarkup;

        /// <summary>
        /// the element list references all voronoi elements (disjoint regions around a collection of points or line segments)
        /// </summary>
        public ElementList ElementList { get; set; }

        /// <summary>
        /// contains all the sites (their position is point or line segment
        /// </summary>
        private SiteList SiteList { get; set; }

        /// <summary>
        /// knodes are the points which defines the edges of the regions
        /// </summary>
        public List<Node> NodeList { get; set; }

        /// <summary>
        /// edges define the regions
        /// </summary>
        public List<Edge> EdgeList { get; set; }

        ///////////////projekt relevant //////////////////

        /// <summary>
        /// business attribute for the projekt module
        /// </summary>
        private bool TempAktiv { get; set; }
        /// <summary>
        /// Save lists hold permanent sites, nodes and edges that a temporary change has replaced or
        /// removed, so that TemporalEnd(false) can put them back. They stay null until
        /// ActivateTemporary runs.
        /// </summary>
        private List<Site> SaveSites { get; set; }
        public List<Node> SaveNodes { get; set; }
        public List<Edge> SaveEdges { get; set; }
        /// <summary>
        /// Temp lists hold every object created during the active temporary phase.
        /// TemporalEnd(true) locks them in, TemporalEnd(false) removes them. They stay null until
        /// ActivateTemporary, which is why the temporary paths call it first.
        /// </summary>
        private List<Site> TempSites { get; set; }
        public List<Node> TempNodes { get; set; }
        public List<Edge> TempEdges { get; set; }
        /// <summary>
        /// Elements added during the temporary phase. Rollback removes them from ElementList, and
        /// Copy skips them, so a rebuild discards them as well.
        /// </summary>
        public List<Element> TempElements { get; set; }
        /// <summary>
        /// Existing elements whose sites were touched by a temporary insert. PasteTemporaryPoint
        /// and siteSchnittBearbeitung add each such element once, and TemporalEnd empties the list.
        /// It is public so callers can read which elements a temporary insert touched.
        /// </summary>
        public List<Element> SchnittElemente { get; set; }
        /// <summary>
        /// Incremented before each successful segment insert while IsGrupping is set. Because it
        /// starts at 1, the first grouped segment receives 2.
        /// </summary>
        public int GroupIndex { get; set; }
        public bool IsGrupping { get; set; }
        /// <summary>
        /// Recursion budget for the marking and graph-change walks. It is set to NodeList.Count
        /// before a pass and decremented once per conflict node entered. Once it drops below zero
        /// the walk returns false, so a corrupted cyclic structure cannot recurse without bound.
        /// </summary>
        private int NodeStackDepth { get; set; }
        /// <summary>
        /// Progress stage of the current insert: 2 on entry to AddPointToSite or
        /// InsertSegmentToSite, 3 once conflict nodes are being marked, 5 once the graph is being
        /// changed, and 1 after success or when nothing needed changing.
        /// </summary>
        private int ExpirationIndex { get; set; }
        /// <summary>
        /// True only on the instance that Copy is filling, while it replays elements. Failure paths
        /// check it so they do not start a nested NewConstruction during a replay. NewConstruction
        /// resets it to false after adopting the copy.
        /// </summary>
        private bool HasCrashed { get; set; }

        /* ------ Konstruktoren -------- */
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalVoronoiDiagram"/> class.
        /// This constructor assumes the plotting area is composed of X from 0 -> 2400 and Y from 0 -> 2000
        /// </summary>
        public InternalVoronoiDiagram() : this(0, 0, 2400, 2000) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalVoronoiDiagram"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public InternalVoronoiDiagram(double width, double height) : this(0, 0, width, height) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalVoronoiDiagram"/> class.
        /// </summary>
        /// <param name="xMin">The X min.</param>
        /// <param name="yMin">The Y min.</param>
        /// <param name="xMax">The X max.</param>
        /// <param name="yMax">The Y max.</param>
        public InternalVoronoiDiagram(double xMin, double yMin, double xMax, double yMax)
        {
            /* initialise anything which is relevant to Voronoi diagrams first */
            /* counters (which are used to determine which object was created first */
            Site.SITE_ID_COUNTER = 0;
            // These counters are static, so every construction, including the throwaway copy built
            // by NewConstruction, restarts numbering for the whole process. IDs therefore only
            // order objects created since the most recent construction of any instance.
            Edge.EdgeIdCounter = 0;
            Node.ID_COUNTER = 0;
            Element.ELEMENT_ID_COUNTER = 0;


            ///////////////////////////////////////////// intialisation from c++//////////////////////
            ElementList = new ElementList();
            // Fresh, empty containers. The corner sites below are the first entries of SiteList
            // and ElementList.
            SiteList = new SiteList();
            // The 200 and 300 are only initial capacities; both lists grow as needed.
            NodeList = new List<Node>(200);
            EdgeList = new List<Edge>(300);
            TempAktiv = false;
            SaveSites = null;
            SaveNodes = null;
            SaveEdges = null;
            TempSites = null;
            TempNodes = null;
            TempEdges = null;
            TempElements = null;
            SchnittElemente = null;
            // Grouping is on by default, and GroupIndex starts at 1 so the first segment group
            // gets 2.
            GroupIndex = 1;
            IsGrupping = true;
            ExpirationIndex = 0;
            m_newMarkup = false;
            HasCrashed = false;
            // Store the box before computing the frame, because the frame below is derived from
            // these fields.
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
            // The four corner sites sit two box widths and heights beyond the box on every side.
            // For the default box 0..2400 by 0..2000: dX = 2400 and dY = 2000, so XX = -4800, xx =
            // 7200, YY = -4000 and yy = 6000.
            double dX = XMax - XMin;
            double dY = YMax - YMin;
            double XX = XMin - 2 * dX;
            double YY = YMin - 2 * dY;
            double xx = XMax + 2 * dX;
            double yy = YMax + 2 * dY;
            // X and Y are the midpoint of the enlarged frame, which equals the midpoint of the
            // box. With the default box they are 1200 and 1000.
            double X = 0.5 * (XX + xx);
            double Y = 0.5 * (YY + yy);
            /** Erzeuge Initialien Site Liste **/
            Site eins = AddSiteForPoint(XX, YY);
            Site zwei = AddSiteForPoint(xx, YY);
            Site drei = AddSiteForPoint(xx, yy);
            Site vier = AddSiteForPoint(XX, yy);

            /** Erzeuge Initialien Graphinformation **/
            Point2D position = new Point2D(X, YY);
            Node nodeT1 = new Node(eins, zwei, position, 0);
            NodeList.Add(nodeT1);
            position = new Point2D(xx, Y);
            Node nodeT2 = new Node(zwei, drei, position, 0);
            NodeList.Add(nodeT2);
            position = new Point2D(X, yy);
            Node nodeT3 = new Node(drei, vier, position, 0);
            NodeList.Add(nodeT3);
            position = new Point2D(XX, Y);
            Node nodeT4 = new Node(vier, eins, position, 0);
            NodeList.Add(nodeT4);
            // The four corners are equidistant from the centre, so the centre vertex is stored as
            // two three-site nodes at the same position: nodeTMitte1 for eins, zwei, drei and
            // nodeTMitte2 for drei, vier, eins. kanteD joins them as a zero-length edge. This
            // keeps every node at three edges or fewer, which ChangeGraph and the marking walks
            // require.
            position = new Point2D(X, Y);
            Node nodeTMitte1 = new Node(eins, zwei, drei, position,
                                         ThiessenUtils.SqrtOfDistance((Point2D)eins.Position, position));
            NodeList.Add(nodeTMitte1);
            Node nodeTMitte2 = new Node(drei, vier, eins, position,
                                         ThiessenUtils.SqrtOfDistance((Point2D)drei.Position, position));
            NodeList.Add(nodeTMitte2);

            /** Erzeuge Initialien Kanteninformation **/
            Edge kanteH = new Edge(eins, zwei, nodeT1, nodeTMitte1);
            EdgeList.Add(kanteH);
            Edge kanteV1 = new Edge(zwei, drei, nodeT2, nodeTMitte1);
            EdgeList.Add(kanteV1);
            Edge kanteH2 = new Edge(drei, vier, nodeT3, nodeTMitte2);
            EdgeList.Add(kanteH2);
            Edge kanteV = new Edge(vier, eins, nodeT4, nodeTMitte2);
            EdgeList.Add(kanteV);
            Edge kanteD = new Edge(eins, drei, nodeTMitte1, nodeTMitte2);
            EdgeList.Add(kanteD);
            // The Rand edges name the same site on both sides and link the boundary nodes around
            // the frame. They close the outer face, so each boundary node has exactly three edges.
            Edge kanteRandT1 = new Edge(eins, eins, nodeT4, nodeT1);
            EdgeList.Add(kanteRandT1);
            Edge kanteRandT2 = new Edge(zwei, zwei, nodeT1, nodeT2);
            EdgeList.Add(kanteRandT2);
            Edge kanteRandT3 = new Edge(drei, drei, nodeT2, nodeT3);
            EdgeList.Add(kanteRandT3);
            Edge kanteRandT4 = new Edge(vier, vier, nodeT3, nodeT4);
            EdgeList.Add(kanteRandT4);

            /** Initialisiere die Richtungsangaben **/
            eins.SetBranch(kanteH, nodeT1, false);
            zwei.SetBranch(kanteV1, nodeT2, false);
            drei.SetBranch(kanteH2, nodeT3, false);
            vier.SetBranch(kanteV, nodeT4, false);
            // Edge references are set in a fixed cyclic order per node. The walks step with
            // GetNextEdge and GetPreviousEdge on this order, so swapping arguments here would
            // change which face a walk follows.
            nodeT1.SetEdgeReferences(kanteH, kanteRandT1, kanteRandT2);
            nodeT2.SetEdgeReferences(kanteV1, kanteRandT2, kanteRandT3);
            nodeT3.SetEdgeReferences(kanteH2, kanteRandT3, kanteRandT4);
            nodeT4.SetEdgeReferences(kanteV, kanteRandT4, kanteRandT1);
            nodeTMitte1.SetEdgeReferences(kanteH, kanteV1, kanteD);
            nodeTMitte2.SetEdgeReferences(kanteH2, kanteV, kanteD);
            ExpirationIndex = 1;
        }

        /* -------- Methoden ------ */
        /// <summary>
        /// Adds the site for point. only site reference is made. no element is created. used for convex hull
        /// </summary>
        /// <param name="x">The x-coordinate.</param>
        /// <param name="y">The y-coordinate.</param>
        /// <returns></returns>
        private Site AddSiteForPoint(double x, double y)
        {
            // Creates an element and a site at the same position, links them both ways and
            // registers both. Corner elements therefore appear in ElementList, and
            // GetElementPositions returns them too.
            Point2D position = new Point2D(x, y);
            Element element = new Element(position);
            Site site = new Site(element, position);
            element.AddSite(site);
            SiteList.Add(site);
            ElementList.Add(element);
            return site;
        }

        /// <summary>
        /// Adds a point to the Voronoi Diagram
        /// </summary>
        /// <param name="point2d">Point to add</param>
        /// <returns></returns>
        public bool Add(Point2D point2d)
        {
            // A null point is rejected before anything changes.
            if (point2d == null)
                return false;

            Double x = point2d.GetX();
            Double y = point2d.GetY();

            // A point outside the box first widens it. neueGrenzen ends in NewConstruction, so the
            // whole diagram is rebuilt before the point is pasted.
            if (this.XMin > x || this.XMax < x || this.YMin > y || this.YMax < y)
            {
                this.neueGrenzen(x, y);
            }

            // PastePoint rolls back any active temporary phase before inserting, so pending
            // temporary changes are discarded by a permanent add.
            Element cElement = this.PastePoint(point2d);

            // Null means the insert failed. On that path AddPointToSite may already have rebuilt
            // the diagram.
            return cElement != null;
        }

        /// <summary>
        /// Temporarily Add a point to the Voronoi Diagram
        /// </summary>
        /// <param name="point2d">The temp point</param>
        /// <returns>cElement != null</returns>
        public bool AddTemporary(Point2D point2d)
        {
            // A null point is rejected before a temporary phase is started.
            if (point2d == null)
                return false;

            Double x = point2d.GetX();
            Double y = point2d.GetY();

            // Out-of-box points are refused instead of growing the box. Growing would rebuild
            // through Copy, and Copy skips every temporary element.
            if (this.XMin > x || this.XMax < x || this.YMin > y || this.YMax < y)
            {
                return false;
            }

            // Activates the temporary phase if it is not already active, so the point can be
            // rolled back by TemporalEnd(false).
            Element cElement = this.PasteTemporaryPoint(point2d);

            return cElement != null;
        }

        /// <summary>
        /// Adds to line segment to the Voronoi Diagram
        /// </summary>
        /// <param name="startPoint">start Point</param>
        /// <param name="endPoint">end Point</param>
        /// <returns>true if successful, false if not</returns>
        public bool Add(Point2D startPoint, Point2D endPoint)
        {
            // The two elements stay null when their points are null. In that case only the
            // non-null endpoint is pasted as a point and no segment is built, yet the method still
            // returns true.
            Element startElement = null;
            Element endElement = null;
            if (startPoint != null)
            {
                Double x = startPoint.GetX();
                Double y = startPoint.GetY();
                // Each endpoint may grow the box and trigger a rebuild. Both endpoints grow the
                // box before the start point is pasted, so the start element found here is taken
                // after every rebuild the segment causes.
                if (this.XMin > x || this.XMax < x || this.YMin > y || this.YMax < y)
                {
                    this.neueGrenzen(x, y);
                }
                if (endPoint != null && (this.XMin > endPoint.GetX() || this.XMax < endPoint.GetX() || this.YMin > endPoint.GetY() || this.YMax < endPoint.GetY()))
                {
                    this.neueGrenzen(endPoint.GetX(), endPoint.GetY());
                }
                // The start is pasted only after the box covers both endpoints, so a rebuild
                // caused by the end point cannot discard it.
                startElement = this.PastePoint(startPoint);
                // A failed start aborts before the end point is touched.
                if (startElement == null)
                    return false;
            }

            if (endPoint != null)
            {
                Double x = endPoint.GetX();
                Double y = endPoint.GetY();
                // After the growth above this is normally false. It only triggers when startPoint
                // was null and the end point lies outside the box.
                if (this.XMin > x || this.XMax < x || this.YMin > y || this.YMax < y)
                {
                    this.neueGrenzen(x, y);
                }
                // Pasting the end may change the graph around the start site, but the start
                // element is kept by reference and found again below.
                endElement = this.PastePoint(endPoint);
                if (endElement == null)
                    return false;
            }

            // With both endpoint elements known, AddSegmentElement searches only within those
            // elements' sites for the nearest site to each endpoint.
            if (startElement != null && endElement != null)
            {
                Element segmentElement = this.AddSegmentElement(startPoint, startElement, endPoint, endElement);
                if (segmentElement == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Adds a temporary to line segment to the Voronoi Diagram
        /// </summary>
        /// <param name="startPoint">start Point</param>
        /// <param name="endPoint">end Point</param>
        /// <returns></returns>
        public bool AddTemporary(Point2D startPoint, Point2D endPoint)
        {
            Element startElement = null;
            Element endElement = null;
            if (startPoint != null)
            {
                Double x = startPoint.GetX();
                Double y = startPoint.GetY();
                // An endpoint outside the box is skipped without error. If either endpoint is
                // skipped no segment is made, and the method still returns true.
                if (x >= this.XMin && x <= this.XMax && y >= this.YMin && y <= this.YMax)
                {
                    // The endpoints are pasted temporarily, so they belong to the active
                    // temporary phase.
                    startElement = this.PasteTemporaryPoint(startPoint);
                    if (startElement == null)
                        return false;
                }
            }
            if (endPoint != null)
            {
                Double x = endPoint.GetX();
                Double y = endPoint.GetY();
                if (x >= this.XMin && x <= this.XMax && y >= this.YMin && y <= this.YMax)
                {
                    endElement = this.PasteTemporaryPoint(endPoint);
                    if (endElement == null)
                        return false;
                }
            }
            if (startElement != null && endElement != null)
            {
                // Passes no sites, so nearest-site lookup runs over SiteList. The endpoints just
                // pasted normally coincide with a site within epsilon, and AddPointToSite returns
                // that site instead of inserting again.
                Element segmentElement = this.InsertTemporarySegment(startPoint, endPoint);
                if (segmentElement == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Useful for drawing this diagram back to the screen
        /// </summary>
        /// <returns></returns>
        public List<object> GetElementPositions()
        {
            // Includes the four corner elements added by the constructor.
            List<object> begList = new List<object>();
            foreach (Element element in ElementList)
            {
                begList.Add(element.Position());
            }
            return begList;
        }

        /// <summary>
        /// Useful for drawing this diagram back to the screen
        /// </summary>
        /// <returns></returns>
        public List<object> GetNodePositions()
        {
            List<object> begList = new List<object>();
            foreach (Node node in NodeList)
            {
                // Only nodes with three edges are reported, which drops two-edge nodes such as
                // parabola apexes and split points.
                if (node.TotalEdges() <= 2)
                    continue;
                begList.Add(node.GetPosition());
            }
            return begList;
        }

        /// <summary>
        /// Useful for drawing this diagram back to the screen
        /// </summary>
        /// <returns></returns>
        public List<object> GetEdgePositions()
        {
            List<Object> posList = new List<Object>();
            foreach (Edge edge in EdgeList)
            {
                // Zero-length null edges, such as kanteD between the coincident centre nodes, are
                // left out.
                if (edge.IsNullEdge())
                    continue;
                posList.Add(edge.GetPosition());
            }
            return posList;
        }

        /// Fuegt einen neuen Punkt ein, wobei keine Segmente entstehen

        private Element PastePoint(Point2D point2d)
        {
            // A permanent insert cannot mix with pending temporary changes, so the temporary phase
            // is rolled back (keep false) first.
            if (TempAktiv)
                TemporalEnd(false);
            // Two-stage search: first the nearest element, then its nearest site, which becomes
            // the start site for the conflict search.
            Element celement = this.ElementList.GetNearestElementToPoint(point2d);
            Site csite = celement.Sites.FindNearestSite(point2d);
            celement = this.PastePoint(point2d, csite);
            return celement;
        }

        /// <summary>
        /// Unlike PastePoint, this does not end the temporary phase. Repeated calls accumulate into
        /// the same phase.
        /// </summary>
        public Element PasteTemporaryPoint(Point2D point2d)
        {
            Element celement = this.ElementList.GetNearestElementToPoint(point2d);
            Site csite = celement.Sites.FindNearestSite(point2d);
            celement = this.PasteTemporaryPoint(point2d, csite);
            return celement;
        }

        /// <summary>
        /// The caller supplies the element, which skips the ElementList search. The element's sites
        /// are searched for the one nearest the point.
        /// </summary>
        public Element PastePoint(Point2D point2d, Element celement)
        {
            Site csite = celement.Sites.FindNearestSite(point2d);
            return this.PastePoint(point2d, csite);
        }

        public Element PasteTemporaryPoint(Point2D point2d, Element celement)
        {
            Site csite = celement.Sites.FindNearestSite(point2d);
            return this.PasteTemporaryPoint(point2d, csite);
        }

        private Element PastePoint(Point2D point2d, Site csite)
        {
            if (TempAktiv)
                TemporalEnd(false);
            // The result is null on failure. It is the same site as csite when the point coincides
            // with it or csite is empty; any other site is treated as new.
            Site csite1 = this.AddPointToSite(point2d, csite, false);
            if (csite1 == null)
            {
                return null;
            }
            else
            {
                if (csite1 != csite)
                {
                    // A new site gets its own element. Archetype links the site back to it, so
                    // later code can find the element from the site.
                    Element celement = new Element(point2d);
                    csite1.Archetype = celement;
                    celement.AddSite(csite1);
                    this.ElementList.Add(celement);
                    return celement;
                }
                else
                {
                    // A duplicate point creates nothing and returns the element that already owns
                    // the site.
                    return csite.Archetype;
                }
            }
        }

        private Element PasteTemporaryPoint(Point2D point2d, Site csite)
        {
            // Lazily starts the temporary phase, which creates the Temp and Save lists that
            // AddPointToSite(temporary) writes to.
            if (!TempAktiv)
                this.ActivateTemporary();
            Site csite1 = this.AddPointToSite(point2d, csite, true);
            if (csite1 == null)
            {
                // On a failed temporary insert the whole diagram is rebuilt. The rebuild keeps
                // only non-temporary elements.
                Trace.WriteLine("Fehler w\\344hrend des Einf\\374gens des Punktes ==> NeuAufbau ");
                this.NewConstruction();
                return null;
            }
            if (csite1 != csite)
            {
                Element celement = new Element(point2d);
                csite1.Archetype = celement;
                celement.AddSite(csite1);
                this.ElementList.Add(celement);
                // The element is recorded so that rollback can remove it again.
                TempElements.Add(celement);
                // AddPointToSite already puts a genuinely new site into TempSites. The Contains
                // check avoids adding it twice.
                if (!TempSites.Contains(csite1))
                    TempSites.Add(csite1);
                // The element whose region received the point is recorded once in SchnittElemente,
                // so callers can tell which existing element the temporary point affected.
                if (csite.Archetype != null)
                    if (!SchnittElemente.Contains(csite.Archetype))
                        SchnittElemente.Add(csite.Archetype);
                return celement;
            }
            else
            {
                return csite.Archetype;
            }
        }

        /// <summary>
        /// Insert Segment will insert a segment (where site archetypes are a point) to the PastePoint
        /// lists this code exactly matches the C++ source
        /// </summary>
        /// <param name="startPoint">segment start point</param>
        /// <param name="endPoint">segment end point</param>
        /// <returns></returns>
        private Element InsertSegment(Point2D startPoint, Point2D endPoint)
        {
            // Passing null sites makes the four-argument overload look up the nearest sites over
            // all of SiteList. Copy uses this path when it replays segment elements.
            return InsertSegment(startPoint, (Site)null, endPoint, (Site)null);
        }

        public Element InsertTemporarySegment(Point2D startPoint, Point2D endPoint)
        {
            return InsertTemporarySegment(startPoint, (Site)null, endPoint, (Site)null);
        }

        /// <summary>
        /// A segment element that was built successfully is registered in ElementList, which
        /// AddSegmentElement and the four-argument overloads do for themselves.
        /// </summary>
        private Element InsertSegment(Site site1, Site site2)
        {
            Element cElement = null;
            cElement = this.InsertSegment(site1, site2, false);
            if (cElement != null)
                this.ElementList.Add(cElement);
            return cElement;
        }

        /// <summary>
        /// Same as InsertSegment(Site, Site), and the element is also listed in TempElements so
        /// rollback can remove it.
        /// </summary>
        private Element InsertTemporarySegment(Site startSite, Site endSite)
        {
            Element cElement = null;
            cElement = this.InsertSegment(startSite, endSite, true);
            if (cElement != null)
            {
                this.ElementList.Add(cElement);
                this.TempElements.Add(cElement);
            }
            return cElement;
        }

        /// <summary>
        /// Fuegt Segment ein, lauter neue Punkte, es koennen Elemente und
        /// und neue Elemente erzeugt werden
        /// </summary>
        private Element InsertSegment(Point2D startPoint, Site startSite, Point2D endPoint, Site endSite)
        {
            Element cElement = null;
            Site Punkt1, Punkt2;
            Element element1, element2;
            bool startPointCreated = false;
            if (startSite == null)
            {
                // Without a caller-supplied site, the nearest site over all of SiteList is the
                // start of the conflict search.
                startSite = this.SiteList.FindNearestSite(startPoint);
            }
            Punkt1 = this.AddPointToSite(startPoint, startSite, false);
            // A returned site different from startSite is new, so it receives a fresh element.
            // Otherwise the endpoint already existed and its element is reused.
            if (startSite != Punkt1)
            {
                element1 = new Element(Punkt1);
                this.ElementList.Add(element1);
                startPointCreated = true;
            }
            else
            {
                element1 = startSite.Archetype;
            }
            if (endSite == null)
            {
                // This lookup runs after the start endpoint was inserted, so the new start site is
                // already a candidate.
                endSite = this.SiteList.FindNearestSite(endPoint);
            }
            // A caller-supplied endSite was chosen before the start site existed, so the new start
            // site may now be nearer. Example: end at (10,0), new start at (9,0) and a passed
            // endSite at (0,0) give distances 1 and 10, so the search starts from the start site.
            if (startPointCreated && Punkt1.Distance(endPoint) < endSite.Distance(endPoint))
                endSite = Punkt1;

            Punkt2 = this.AddPointToSite(endPoint, endSite, false);

            if (endSite != Punkt2)
            {
                element2 = new Element(Punkt2);
                this.ElementList.Add(element2);
            }
            else
            {
                element2 = endSite.Archetype;
            }
            // Both endpoints must have inserted for a segment to be built.
            if (Punkt1 != null && Punkt2 != null)
            {
                // When ElementList reports an element covering both endpoint elements, the graph
                // is not changed. Only a new element built from the two endpoint elements is
                // added.
                if (this.ElementList.HasElementCoveringBoth(element1, element2))
                {
                    cElement = new Element(element1, element2);
                    this.ElementList.Add(cElement);
                }
                else
                {

                    // The cast below relies on both endpoints being point sites.
                    // InsertSegmentToSite rejects line sites and returns null, which is not added
                    // to ElementList.
                    cElement = this.InsertSegment(Punkt1, Punkt2, false);

                    if (cElement != null)
                        this.ElementList.Add(cElement);

                }
            }
            return cElement;
        }

        private Element InsertTemporarySegment(Point2D startPoint, Site startSite, Point2D endPoint, Site endSite)
        {
            // Starts the temporary phase on demand, so the Temp lists used below exist.
            if (!TempAktiv)
                this.ActivateTemporary();
            Element cElement = null;
            bool Flag = false;

            if (startSite == null)
            {
                startSite = this.SiteList.FindNearestSite(startPoint);
            }
            // No site to search from: nothing has been changed, so null is returned without a
            // rebuild.
            if (startSite == null)
                return null;

            Site Punkt1 = this.AddPointToSite(startPoint, startSite, true);

            // A failed first endpoint triggers a full rebuild, which also discards the phase's
            // earlier temporary elements.
            if (Punkt1 == null)
            {
                Trace.WriteLine("Fehler w\\344hrend des Einf\\374gens des ersten Endpunktes. ");
                this.NewConstruction();
                return null;
            }
            Element element1;
            if (startSite != Punkt1)
            {
                // Flag records that the start endpoint created a new site. It decides both the
                // nearest-site switch below and whether a failed second endpoint needs a rebuild.
                element1 = new Element(Punkt1);
                this.ElementList.Add(element1);
                this.TempElements.Add(element1);
                Flag = true;
            }
            else
            {
                element1 = startSite.Archetype;
            }
            if (endSite == null)
            {
                endSite = this.SiteList.FindNearestSite(endPoint);
            }
            if (endSite == null)
                return null;


            // Same nearest-site switch as in InsertSegment: the new start site may be nearer the
            // end point than the looked-up site.
            if (Flag && Punkt1.Distance(endPoint) < endSite.Distance(endPoint))
                endSite = Punkt1;
            Site Punkt2 = this.AddPointToSite(endPoint, endSite, true);
            // When the first endpoint created nothing new, the graph is left as it is and null is
            // returned.
            if (Punkt2 == null)
            {
                Trace.WriteLine("Fehler w\\344hrend des  Einf\\374gens des zweiten Endpunktes. ");
                if (Flag)
                    this.NewConstruction();
                return null;
            }
            Element element2;
            if (endSite != Punkt2)
            {
                element2 = new Element(Punkt2);
                this.ElementList.Add(element2);
                this.TempElements.Add(element2);
            }
            else
            {
                element2 = endSite.Archetype;
            }
            if (Punkt1 != null && Punkt2 != null)
            {
                // In the covering case no graph work is done. The element is registered together
                // with the other case at the end of the block.
                if (this.ElementList.HasElementCoveringBoth(element1, element2))
                {
                    cElement = new Element(element1, element2);
                }
                else
                {
                    // A failed segment insertion rebuilds the diagram.
                    cElement = this.InsertSegment(Punkt1, Punkt2, true);
                    if (cElement == null)
                    {
                        Trace.WriteLine("Fehler w\\344hrend des Einf\\374gens des Segments.");
                        this.NewConstruction();
                    }
                }
                // Both outcomes register the element in ElementList and in TempElements, so
                // rollback removes it.
                if (cElement != null)
                {
                    this.ElementList.Add(cElement);
                    this.TempElements.Add(cElement);
                }
            }
            return cElement;
        }

        /// <summary>
        /// Inserts the segment.
        /// at top like source code
        /// </summary>
        /// <param name="site1">The first site.</param>
        /// <param name="site2">The second site.</param>
        /// <param name="temporary">if set to <c>true</c>, the segment is inserted temporarily.</param>
        /// <returns></returns>
        private Element InsertSegment(Site site1, Site site2, Boolean temporary)
        {
            Element cElement;
            // The element is built from whatever each site has: its element when Archetype is set,
            // otherwise its position as a point. Four combinations lead to the three constructor
            // forms.
            if (site1.Archetype != null)
                if (site2.Archetype != null)
                    cElement = new Element(site1.Archetype, site2.Archetype);
                else
                    cElement = new Element(site1.Archetype, (Point2D)site2.Position);
            else if (site2.Archetype != null)
                cElement = new Element(site2.Archetype, (Point2D)site1.Position);
            else
                cElement = new Element((Point2D)site1.Position, (Point2D)site2.Position);

            // Both endpoint sites join the element before the graph is changed.
            // InsertSegmentToSite then adds the segment piece sites to the graph.
            cElement.AddSite(site1);
            cElement.AddSite(site2);

            // temporary is forwarded as it is. All graph changes below it go to the save and temp
            // lists instead of being final.
            Boolean success = InsertSegmentToSite(cElement, site1, site2, temporary);

            // Grouping runs only after a successful insert. GroupIndex is incremented before use,
            // so the first grouped segment gets 2, and the endpoint elements and the new element
            // are passed to Element.Gruppierung.
            if (success && IsGrupping)
            {
                this.GroupIndex++;
                cElement.SetGroupIndex(this.GroupIndex, temporary);
                Element.Gruppierung(site1.Archetype, site2.Archetype, cElement, temporary);
                ;
            }

            // On failure the element is dropped, and callers see null.
            if (!success)
                return null;
            else
                return cElement;
        }

        /// <summary>
        /// Adds the segment element.
        /// </summary>
        /// <param name="startPoint">The start point.</param>
        /// <param name="startElement">Start element.</param>
        /// <param name="endPoint">The end point.</param>
        /// <param name="endElement">The end element.</param>
        /// <returns></returns>
        public Element AddSegmentElement(Point2D startPoint, Element startElement, Point2D endPoint, Element endElement)
        {
            // With a given element, the search for the start site is limited to that element's
            // sites. Without one it covers all of SiteList.
            var startSite = startElement != null ? startElement.Sites.FindNearestSite(startPoint) : SiteList.FindNearestSite(startPoint);

            Element cElement = null;
            Site Punkt1, Punkt2;
            Element element1, element2;
            //prepare for inserting a segment, findout if the site and element are the same 
            //for both points
            bool startPointCreated = false;
            // The start endpoint is inserted at the site found; a result different from startSite
            // means a new site and element were made.
            Punkt1 = this.AddPointToSite(startPoint, startSite, false);
            if (startSite != Punkt1)
            {
                element1 = new Element(Punkt1);
                this.ElementList.Add(element1);
                startPointCreated = true;
            }
            else
            {
                element1 = startSite.Archetype;
            }

            // The end site is looked up after the start insert, because that insert may have
            // changed the sites of endElement's region.
            Site endSite = endElement != null ? endElement.Sites.FindNearestSite(endPoint) : SiteList.FindNearestSite(endPoint);

            // The same nearest-site switch as in InsertSegment, applied when the start endpoint
            // was newly created.
            if (startPointCreated && Punkt1.Distance(endPoint) < endSite.Distance(endPoint))
                endSite = Punkt1;

            Punkt2 = this.AddPointToSite(endPoint, endSite, false);

            if (endSite != Punkt2)
            {
                element2 = new Element(Punkt2);
                this.ElementList.Add(element2);
            }
            else
            {
                element2 = endSite.Archetype;
            }
            // Both endpoint sites must exist before a segment element is built.
            if (Punkt1 != null && Punkt2 != null)
            {
                // When an element already covers both endpoint elements, only a new element record
                // is made and the graph is not changed.
                if (this.ElementList.HasElementCoveringBoth(element1, element2))
                {
                    cElement = new Element(element1, element2);
                    this.ElementList.Add(cElement);
                }
                else
                {
                    // Otherwise the segment is inserted into the graph between the two endpoint
                    // sites; a null result is left out of ElementList.
                    cElement = this.InsertSegment(Punkt1, Punkt2, false);

                    if (cElement != null)
                        this.ElementList.Add(cElement);
                }
            }

            return cElement;
        }

        /// <summary>
        /// Loescht ein Element und prueft das Graphmodell
        /// </summary>
        public bool RemoveElement(Element celement)
        {
            // Removal with an immediate rebuild, the form to use for a single removal.
            return RemoveElement(celement, true);
        }

        /// <summary>
        /// Loescht ein Element und prueft das Voronoigraphmodell falls gewuenscht
        /// </summary>
        public bool RemoveElement(Element celement, bool rebuild)
        {
            bool success = true;
            // A removal is carried out by rebuilding the whole diagram from ElementList without
            // the element (rebuild true).
            if (celement == null)
                success = false;
            else
                this.ElementList.Remove(celement);
            if (success)
            {
                // With rebuild false, only ElementList changes and the graph keeps the element's
                // regions until the next NewConstruction. Removing several elements with false and
                // the last one with true rebuilds once.
                if (rebuild)
                {
                    success = this.NewConstruction();
                }
            }
            return success;
        }

        /// <summary>
        /// Erzeugt ein Modell mit dem temporaer eingefuegte Elemente wieder geloescht werden koennen
        /// </summary>
        private void ActivateTemporary()
        {
            // Every call replaces all Temp and Save lists, so the paths that call it only do so
            // while TempAktiv is false.
            TempAktiv = true;
            int i = 0;
            // Capacities follow the current list sizes, because a temporary insert can at most
            // save a share of the existing objects.
            i = this.SiteList.Count;
            TempSites = new List<Site>(i);
            SaveSites = new List<Site>(i);
            i = NodeList.Count;
            TempNodes = new List<Node>(i);
            SaveNodes = new List<Node>(i);
            i = EdgeList.Count;
            TempEdges = new List<Edge>(i);
            SaveEdges = new List<Edge>(i);
            // The element lists start small, since a temporary phase usually adds only a few
            // elements.
            TempElements = new List<Element>(10);
            SchnittElemente = new List<Element>(10);
        }

        /// <summary>
        /// keep true keeps all temporary changes; keep false rolls them back. In both cases every
        /// temp and save list is emptied, and TempAktiv is false afterwards. Any exception during
        /// the switch leads to a full rebuild. This method reads the temp lists, so it must only be
        /// called after ActivateTemporary.
        /// </summary>
        public void TemporalEnd(bool keep)
        {
            try
            {
                if (keep)
                {

                    // Keep: each object created during the phase is passed to LockTemporary, and
                    // each saved original is cleared because it will never be restored.
                    foreach (var site in TempSites)
                    {
                        site.LockTemporary();
                    }
                    foreach (var node in TempNodes)
                    {
                        node.LockTemporary();
                    }
                    foreach (var edge in TempEdges)
                    {
                        edge.LockTemporary();
                    }

                    foreach (var site in SaveSites)
                    {
                        site.Clear();
                    }
                    foreach (var node in SaveNodes)
                    {
                        node.Clear();
                    }
                    foreach (var edge in SaveEdges)
                    {
                        edge.Clear();
                    }
                    // Each element gets TempSichern so it can finish its own temporary state for
                    // the kept case.
                    foreach (var element in ElementList)
                    {
                        element.TempSichern();
                    }
                }
                else
                {
                    // Rollback, part one: each temporary site goes through Site.EndTemporary. Its
                    // references are then dropped from saved nodes, saved edges and all elements,
                    // so the originals about to be restored do not point at it.
                    foreach (var site in TempSites)
                    {
                        Site.EndTemporary(site, SiteList);
                        foreach (var node in SaveNodes)
                        {
                            node.LockSiteReference(site);
                        }
                        foreach (var edge in SaveEdges)
                        {
                            edge.RemoveSiteReference(site);
                        }
                        foreach (var element in ElementList)
                        {
                            element.RemoveSite(site);
                        }
                    }
                    // Temporary edges and nodes go through EndTemporary against the live lists
                    // before the saved nodes, edges and sites do.
                    foreach (var edge in TempEdges)
                    {
                        Edge.EndTemporary(edge, EdgeList);
                    }
                    foreach (var node in TempNodes)
                    {
                        Node.EndTemporary(node, NodeList);
                    }
                    foreach (var node in SaveNodes)
                    {
                        Node.EndTemporary(node, NodeList);
                    }
                    foreach (var edge in SaveEdges)
                    {
                        Edge.EndTemporary(edge, EdgeList);
                    }
                    foreach (var site in SaveSites)
                    {
                        Site.EndTemporary(site, SiteList);
                    }
                    // Elements created during the phase leave ElementList, and the remaining
                    // elements are told through TempBeenden that the phase ended without keeping.
                    foreach (var element in TempElements)
                    {
                        ElementList.RemoveElement(element);
                    }
                    foreach (var element in ElementList)
                    {
                        element.TempBeenden();
                    }
                }
                // Both branches finish by emptying every Temp and Save list, including
                // SchnittElemente, so the next phase starts clean.
                SaveSites.Clear();
                SaveEdges.Clear();
                SaveNodes.Clear();
                TempSites.Clear();
                TempEdges.Clear();
                TempNodes.Clear();
                TempElements.Clear();
                SchnittElemente.Clear();
            }
            catch (Exception)
            {
                // Any exception while switching falls back to a full rebuild from the
                // non-temporary elements.
                NewConstruction();
            }

            TempAktiv = false;
        }

        /// <summary>
        /// Fuegt einen Punkt in eine Site ein.
        /// Falls temporary = true, werden nur temporaere Liste angelegt. Es koennen
        /// mehr fuegt der Zeiger auf den Punkt 
        /// Es koennen 
        ///	4 Faelle unterschieden werden :
        ///	a) site ist leer
        ///	b) point liegt auf einer Site
        /// c) there is conflict node
        /// d) there is Conflict Node
        /// e) there is no Conflict Edge
        /// </summary>
        private Site AddPointToSite(Point2D point, Site site, bool temporary)
        {
            // Stays true on every path except the conflict-node path, where ChangeGraph's result
            // decides whether the new site is registered.
            var newSite = true;
            Site newPointSite = null;
            ExpirationIndex = 2;
            if (point == null)
            {
                return null;
            }

            // Without a start site, the nearest site over all of SiteList is used.
            if (site == null)
            {
                site = this.SiteList.FindNearestSite(point);
            }

            if (site == null)
            {
                return null;
            }
            ///If the cSite is empty then we don't have to preform conflict checks
            ///since is then obvious that there aren't others reference since we
            /// structure assumes that there are no other points in this one site
            if (site.IsEmptySite())
            {
                ExpirationIndex = 1;
                return site;
            }
            var dE = ThiessenUtils.Epsilon;
            try
            {
                ///Hier wird der Fall 2 abgefragt, falls ja ist nichts weiter zu tun
                if (ThiessenUtils.Distance(point, site.Position) <= dE)
                {
                    ExpirationIndex = 1;
                    if (site.IsPointSite())
                        return site;
                    if (ThiessenUtils.Distance(point, site.EndSite[0].Position) <= dE)
                    {
                        return site.EndSite[0];
                    }
                    if (ThiessenUtils.Distance(point, site.EndSite[1].Position) <= dE)
                    {

                        return site.EndSite[1];
                    }

                    // A point on a line site's interior splits that site with ShareRegion, which
                    // returns the new point site.
                    ExpirationIndex = 5;
                    newPointSite = ShareRegion(site, point, temporary);
                    //Fall 2c) untersuche Konflikte mit Knoten
                    //Fall 2d) untersuche Konflitke mit Kanten

                }
                else
                {
                    // Otherwise the point is inside the region, and the best conflict node around
                    // the region decides how the graph changes.
                    Node cKnoten = this.GetConflictNode(point, site);
                    if (cKnoten == null)
                    {
                        // No node is in conflict, so the point can only conflict with an edge,
                        // which CreateNewSite splits.
                        var cKante = this.GetConflictEdge(point, site);
                        if (cKante != null)
                        {
                            ExpirationIndex = 5;
                            newPointSite = CreateNewSite(cKante, point, temporary);
                        }
                        ////Fall 2e) projiziere den Punkt auf die Gerade
                        if (newPointSite == null)
                        {
                            point = ThiessenUtils.GetClosestPointOnLine((Line2D)site.Position, point);
                            newPointSite = ShareRegion(site, point, temporary);
                        }
                    }
                    ////Dieser Fall ist zu untersuchen ///
                    else
                    {
                        // A conflict node exists: MarkNodePoint marks the conflict area, and on
                        // failure the marks are cleared and null is returned.
                        ExpirationIndex = 3;
                        newSite = this.MarkNodePoint(cKnoten, point);
                        if (!newSite)
                        {
                            DeleteMarking();
                            return null;
                        }
                        // The site is created before ChangeGraph, with no element; the caller
                        // attaches an element when it needs one.
                        newPointSite = new Site((Element)null, point, temporary);
                        ExpirationIndex = 5;
                        newSite = this.ChangeGraph(cKnoten, newPointSite, temporary);
                    }
                }
            }
            catch (Exception)
            {
                // An exception in a permanent insert rebuilds the graph, unless a rebuild is
                // already running. Temporary callers rebuild themselves.
                Trace.WriteLine("unkontrollierter Abbruch ");
                if (!temporary && !HasCrashed)
                    NewConstruction();
                return null;
            }

            if (newPointSite == null)
                return null;

            // A successful insert registers the site, and for a temporary insert also in
            // TempSites, so rollback can find it.
            if (newSite)
            {
                SiteList.Add(newPointSite);
                if (temporary)
                {
                    TempSites.Add(newPointSite);
                }
                ExpirationIndex = 1;
            }
            else
            {
                // A failed ChangeGraph rebuilds the diagram and returns null. During a Copy replay
                // (HasCrashed) no rebuild happens and the site is returned anyway.
                if (!HasCrashed)
                {
                    NewConstruction();
                    return null;
                }
            }
            return newPointSite;
        }

        /// <summary>
        /// Sucht nach dem ersten Konfliktknoten ausgehend von der cSite
        /// </summary>
        private Node GetConflictNode(Point2D point2d, Site site)
        {
            if (point2d == null || site == null)
            {
                return null;
            }
            Node cKnoten = null;
            // Start values only; the first conflict node found overwrites both without using them.
            double dist = 1.0;
            double sqrtDist = 1.0;
            double SqrtdArl, dArl;
            try
            {
                // Walks the boundary of the site's region: step to the next edge around the
                // current node, then to that edge's other node, until the start edge comes round
                // again.
                Edge cKante = site.GetEdge();
                Edge cKanteAnfang = cKante;
                Node cAnfang = site.GetEdgeNode();
                Node cKnotenAnfang = cKante.GetOppositeNode(cAnfang);
                do
                {
                    dArl = ThiessenUtils.SqrtOfDistance(point2d, cAnfang.Position);
                    SqrtdArl = cAnfang.GetSqrtDistanceToSites();
                    // A node is in conflict when the point is nearer to it than the node's sites
                    // are, that is, the point lies inside the node's empty circle.
                    if (dArl < SqrtdArl)
                    {
                        // Among conflict nodes, the one with the smallest ratio of point distance
                        // to radius wins; the ratios are cross-multiplied to avoid dividing.
                        // Example: current 2 against radius 4, candidate 1 against radius 5, gives
                        // 2*5 - 4*1 = 6 > 0, so the candidate replaces it.
                        if (cKnoten == null || ((dist * SqrtdArl) - (sqrtDist * dArl)) > 0)
                        {
                            dist = dArl;
                            sqrtDist = SqrtdArl;
                            cKnoten = cAnfang;
                        }
                    }
                    cKante = cAnfang.GetNextEdge(cKante);
                    cAnfang = cKante.GetOppositeNode(cAnfang);
                }
                while (cKante != cKanteAnfang);

                ////falls nicht gefunden  ==> NEU andere
                if (cKnoten == null)
                {
                    // If the region's own nodes give no conflict, the walk is repeated from the
                    // other end node of the start edge, with the same selection rule.
                    Edge cAussenKante = cKanteAnfang;
                    Node cAussenKnoten = cKnotenAnfang;
                    do
                    {
                        double dAssAl = ThiessenUtils.SqrtOfDistance(point2d, cAussenKnoten.Position);
                        double dAssIl = cAussenKnoten.GetSqrtDistanceToSites();
                        if (dAssAl < dAssIl)
                        {
                            if (cKnoten == null)
                            {
                                dist = dAssAl;
                                sqrtDist = dAssIl;
                                cKnoten = cAussenKnoten;
                            }
                            else
                            {
                                if ((dist * dAssIl - sqrtDist * dAssAl) > 0)
                                {
                                    cKnoten = cAussenKnoten;
                                    dist = dAssAl;
                                    sqrtDist = dAssIl;
                                }
                            }

                        }
                        cAussenKante = cAussenKnoten.GetNextEdge(cAussenKante);
                        cAussenKnoten = cAussenKante.GetOppositeNode(cAussenKnoten);
                    }
                    while (cAussenKante != cKanteAnfang);
                }
            }
            catch (Exception)
            {
                // A broken walk yields null, so AddPointToSite tries a conflict edge instead.
                cKnoten = null;
            }
            return cKnoten;
        }

        /// <summary>
        /// Sucht in der site nach einem neuen Site der site erzeugt 
        /// diese ist die Site des neuen Punktes.
        /// Vorbedingung die Suche muss mit einem Konfliktknoten
        /// beginnen
        /// </summary>
        private Edge GetConflictEdge(Point2D point2d, Site csite)
        {
            bool noConflict = true;
            Object cobject;
            // The test line runs from the point to a point site, or along the normal through the
            // point for a line site.
            if (csite.IsPointSite())
            {
                cobject = new Line2D(point2d, (Point2D)csite.Position);
            }
            else
            {
                cobject = ThiessenUtils.GetNormalInPoint((Line2D)csite.Position, point2d);
            }

            Edge cKante = csite.GetEdge();
            Edge cKanteAnfang = cKante;
            Node cAnfang = csite.GetEdgeNode();
            Node cKnotenAnfang = cKante.GetOppositeNode(cAnfang);
            do
            {
                // A negative orientation product means the edge's two end nodes lie on opposite
                // sides of the test line, so the edge crosses it.
                int i = ThiessenUtils.GetPointToSegmentOrientation(cAnfang.Position, (Line2D)cobject) *
                            ThiessenUtils.GetPointToSegmentOrientation(cKnotenAnfang.Position, (Line2D)cobject);
                if (i < 0)
                {
                    Point2D cpoint2d2 = ThiessenUtils.GetIntersectionPoint(cKante.Position, (Line2D)cobject, csite.IsPointSite());
                    // A crossing counts as a conflict when the crossing point is nearer the new
                    // point than the site. The new region then reaches over that edge.
                    if (ThiessenUtils.Distance(cpoint2d2, point2d) < ThiessenUtils.Distance(cpoint2d2, csite.Position))
                    {
                        noConflict = false;
                    }

                }
                if (noConflict)
                {

                    // cKnotenAnfang trails cAnfang, so the pair always names both ends of cKante.
                    // Returning to the start edge means no conflict edge exists.
                    cKante = cAnfang.GetNextEdge(cKante);
                    if (cKante == cKanteAnfang)
                    {
                        return null;
                    }
                    cKnotenAnfang = cAnfang;
                    cAnfang = cKante.GetOppositeNode(cKnotenAnfang);
                }
            } while (noConflict);
            return cKante;
        }

        /// <summary>
        /// Markiert alle Knoten gehe ist nur fuer den ersten Konfliktknoten
        /// lediglich  fuer 2 Faelle. 
        ///	Es kann ein exr_Knoten entstehen, falls die Restkante    
        ///	auf der gleichen Seite wie der Knoten ist. 
        ///	Falls der Zusatzknoten jedoch auf der anderen  Seite  der
        ///	Kante ist.  2 Faelle koennen uberpruft werden
        /// Punkt in Knoten, Punkt ist auf einer Kante. ==> Konflikt Kante 
        /// </summary>
        private bool MarkNodePoint(Node cknoten, Point2D point2d)
        {
            var success = true;
            // Resets the recursion budget to the current number of nodes for this marking pass.
            NodeStackDepth = NodeList.Count;
            if (cknoten == null)
            {
                return false;
            }
            if (point2d == null)
            {
                return false;
            }
            Edge cKante = null;

            //Ersten Knoten  locken;
            cknoten.SetDeleted();
            cknoten.SetVisited();

            //init
            int edges = cknoten.TotalEdges();
            if (edges <= 0)
            {
                return false;
            }

            // Follows up to three edges in the node's cyclic order and stops at the first failing
            // branch.
            if (edges > 0)
            {
                cKante = cknoten.FirstEdge();
                success = this.MarkPointRecurcievely(cknoten, cKante, point2d);
            }

            if (success && edges > 1)
            {

                cKante = cknoten.GetNextEdge(cKante);
                success = MarkPointRecurcievely(cknoten, cKante, point2d);

            }
            if (success && edges > 2)
            {

                cKante = cknoten.GetNextEdge(cKante);
                success = MarkPointRecurcievely(cknoten, cKante, point2d);
            }
            return success;
        }

        /// <summary>
        /// Sucht iterativ nach einem Konfliktknoten und markiert alle
        /// die ein Konflikt sind 
        /// </summary>
        private bool MarkPointRecurcievely(Node cknoten, Edge ckante, Point2D point2d)
        {
            if (cknoten == null)
            {
                return false;
            }
            if (ckante == null)
            {
                return false;
            }
            if (point2d == null)
            {
                return false;
            }
            var success = true;
            Node zweiterKnoten = ckante.GetOppositeNode(cknoten);
            if (zweiterKnoten == null)
            {
                return false;
            }
            // An already visited node is skipped with success, so cycles in the graph end the
            // recursion.
            if (zweiterKnoten.GetIsVisited())
            {
                return true;
            }
            zweiterKnoten.SetVisited();
            // A node whose radius is not larger than its distance to the point is outside the
            // conflict area, and the walk stops there.
            if (zweiterKnoten.GetSqrtDistanceToSites() <= ThiessenUtils.SqrtOfDistance(zweiterKnoten.Position, point2d))
            {
                return true;
            }
            // An exhausted budget aborts the pass, and the caller then clears the marks.
            if (NodeStackDepth < 0)
            {
                return false;
            }
            NodeStackDepth--;
            // The node is in conflict and is marked for deletion. Two-edge nodes continue along
            // their other edge, three-edge nodes along both other edges, and any other degree
            // fails.
            zweiterKnoten.SetDeleted();
            switch (zweiterKnoten.TotalEdges())
            {
                case 2:
                    {
                        Edge ckantenachf = zweiterKnoten.GetNextEdge(ckante);
                        success = this.MarkPointRecurcievely(zweiterKnoten, ckantenachf, point2d);
                    }
                    break;
                case 3:
                    {
                        Edge ckantenachf1 = zweiterKnoten.GetNextEdge(ckante);
                        success = this.MarkPointRecurcievely(zweiterKnoten, ckantenachf1, point2d);
                        ckantenachf1 = zweiterKnoten.GetPreviousEdge(ckante);
                        success = this.MarkPointRecurcievely(zweiterKnoten, ckantenachf1, point2d);
                    }
                    break;
                default:
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// Fuegt das Segment in eine Site ein 
        /// es benoetigt letztendlich startSite.position() => Segment
        /// falls startSite kein Segment, darf es aber auch nicht sein. 
        ///	Site startSite unterscheidet in
        /// Handelt es sich um ein Element mit 3 oder 4 Punkten/Teilsegment
        /// Es koennen mehrere Konflikte auftreten.
        /// Falls dieser Site endSegmente ist die gleich dem origin Segment
        /// allerdings verkleinert wird . Sonst muss die ganze Site fuer diesen
        ///	site unbrauchbar gemacht werden
        /// </summary>
        private bool InsertSegmentToSite(Element celement, Site startSite, Site endSite, bool temporary)
        {
            // Both endpoints must be registered point sites; line sites and unknown sites are
            // refused before any change.
            if (startSite == null || endSite == null)
            {
                return false;
            }
            if (!this.SiteList.Contains(startSite)
                || !this.SiteList.Contains(endSite))
            {
                return false;
            }
            if (startSite.IsLineSite() || endSite.IsLineSite())
            {
                return false;
            }
            // site2dliste collects sites that marking locked; cknotenliste collects nodes created
            // by sichereRegion splits, shared across all rounds.
            List<Site> site2dliste = new List<Site>(100);
            List<Node> cknotenliste = new List<Node>(10);
            bool success = true;
            bool segmentRemains = true;
            ExpirationIndex = 2;
            try
            {
                // Each round inserts one piece of the segment. A piece can end early at an
                // existing site or crossing on the line, and the next round continues from there.
                while (success && segmentRemains != false)
                {
                    Site csite2 = new Site(celement, startSite, endSite, temporary);
                    // The piece site is built before its conflict node is searched for, because
                    // the search may swap its endpoints.
                    Node cKnote = GetConflictNodeForSegment(csite2);
                    if (cKnote == null)
                    {
                        csite2.Clear();
                        return false;
                    }

                    // GetConflictNodeForSegment may have swapped EndSite[0] and EndSite[1]. The
                    // local pair follows that swap so the remaining-piece logic keeps the right
                    // direction.
                    if (csite2.EndSite[0] != startSite)
                    {
                        endSite = startSite;
                        startSite = csite2.EndSite[0];
                    }
                    if (ExpirationIndex < 3)
                        ExpirationIndex = 3;
                    // markiereKnotenSEGMENT can shorten the piece through ReplaceEndSites. When it
                    // fails with m_newMarkup set, the marks are cleared and the pass is repeated.
                    m_newMarkup = false;
                    success = markiereKnotenSEGMENT(cKnote, csite2, site2dliste, temporary);
                    while (!success && m_newMarkup)
                    {
                        DeleteMarking();
                        m_newMarkup = false;
                        success = markiereKnotenSEGMENT(cKnote, csite2, site2dliste, temporary);
                    }
                    // If the piece's far end moved, the next round starts from the site where it
                    // stopped. Example: for A to B through an existing site C, the first round
                    // inserts A to C and the second C to B.
                    if (csite2.EndSite[1] != endSite)
                    {
                        startSite = csite2.EndSite[1];
                    }
                    else
                    {
                        segmentRemains = false;
                    }
                    if (!success)
                    {
                        DeleteMarking();
                        return false;
                    }
                    ExpirationIndex = 5;
                    if (success)
                    {
                        // Locked sites must keep a surviving vertex. sichereRegionen splits edges
                        // where needed, or fails.
                        success = sichereRegionen((Line2D)csite2.Position, site2dliste, cknotenliste, temporary);
                    }
                    if (!success)
                    {
                        DeleteMarking();
                        return false;
                    }
                    if (success)
                    {
                        // ChangeGraph performs the actual rewiring from the conflict node. A
                        // failure rebuilds the diagram unless a Copy replay is running, and
                        // returns false even if the rebuild succeeds.
                        success = ChangeGraph(cKnote, csite2, temporary);
                    }
                    if (!success)
                    {
                        if (!HasCrashed)
                        {
                            success = NewConstruction();
                        }

                        return false;
                    }
                    if (success)
                    {
                        // Each piece becomes its own site in SiteList; all pieces share celement.
                        SiteList.Add(csite2);
                        if (temporary)
                        {
                            TempSites.Add(csite2);
                        }
                        ExpirationIndex = 1;
                    }

                }
            }
            catch (Exception)
            {
                // An exception aborts with false, and the caller decides whether to rebuild.
                Trace.WriteLine("unkontrollierter Abbruch! ");
                return false;
            }

            return success;
        }

        /// <summary>
        /// Sucht nach dem ersten Konfliktknoten ausgehend von der cSite.
        /// Das Segment teilt den
        /// Einflussbereich in Links und Rechts 
        /// Falls csite auf der einen Seite aus einer Kreuzung bestehen,
        /// ein moeglicher Konfliktknoten kann nur ein Endpunkt sein (specialTest).
        /// Sonst  muss immer noch  der Knoten mit dem groessten Radius gesucht werden.
        /// </summary>
        private Node GetConflictNodeForSegment(Site csite)
        {
            // Guards: the site must be a segment whose EndSite[0] is a point site with an entry
            // edge, because the walk below starts from that edge.
            if (csite == null)
            {
                return null;
            }
            if (csite.Position == null)
            {
                return null;
            }
            if (!(csite.Position is Line2D))
            {
                return null;
            }

            Site Punkt1 = csite.EndSite[0];
            Site Punkt2 = csite.EndSite[1];
            if (Punkt1 == null)
            {
                return null;
            }
            if (Punkt2 == null)
            {
                return null;
            }
            if (Punkt1.Edge == null)
            {
                return null;
            }
            if (!(Punkt1.Position is Point2D))
            {
                return null;
            }
            double dDistance = Double.MaxValue;
            bool test1 = false;
            Node konfliktKnoten = null;
            Line2D geradencsite = (Line2D)csite.Position;
            try
            {
                //for Fall speciell 2 Kreuzungen
                if (Punkt1.IsCrossing())
                {
                    if (Punkt2.IsCrossing())
                    {
                        return konfliktKnotenKreuzungen(csite);

                    }
                    else
                    {
                        Site dummy = Punkt2;
                        Punkt2 = Punkt1;
                        Punkt1 = dummy;
                        csite.EndSite[0] = Punkt1;
                        csite.EndSite[1] = Punkt2;
                    }
                }

                Edge cAktuel = Punkt1.GetEdge();
                Node Anfang = Punkt1.GetEdgeNode();
                Edge cAnfangsKante = cAktuel;
                double dAktuel;
                do
                {
                    // Nodes with one edge are skipped in this first walk.
                    if (Anfang.TotalEdges() > 1)
                    {
                        // A node conflicts when relativKleiner reports its distance to the segment
                        // below its radius.
                        dAktuel = ThiessenUtils.SqrtOfDistance(Anfang.Position, geradencsite);
                        if (ThiessenUtils.relativKleiner(dAktuel, Anfang.GetSqrtDistanceToSites()) == true)
                        {

                            // Nodes that also touch the far endpoint are preferred. Once one is
                            // found, only a nearer such node replaces it, while other nodes count
                            // only until then.
                            if (Anfang.ContainsSiteReference(Punkt2))
                            {
                                if (test1 == false || dAktuel < dDistance)
                                {
                                    dDistance = dAktuel;
                                    konfliktKnoten = Anfang;
                                    test1 = true;
                                }
                            }
                            else
                            {
                                if (test1 == false && dAktuel < dDistance)
                                {
                                    dDistance = dAktuel;
                                    konfliktKnoten = Anfang;
                                }
                            }
                        }
                    }

                    cAktuel = Anfang.GetNextEdge(cAktuel);
                    Anfang = cAktuel.GetOppositeNode(Anfang);
                }
                while (cAktuel != cAnfangsKante);

                // dDistance is still MaxValue here, because any update in the first walk also set
                // konfliktKnoten. The fallback walk then takes the nearest node with a plain
                // comparison and at any degree.
                if (konfliktKnoten == null)
                {
                    cAktuel = Punkt1.GetEdge();

                    Anfang = Punkt1.GetEdgeNode();
                    cAnfangsKante = cAktuel;
                    do
                    {
                        dAktuel = ThiessenUtils.SqrtOfDistance(Anfang.Position, geradencsite);

                        if (dAktuel < Anfang.GetSqrtDistanceToSites() && dAktuel < dDistance)
                        {
                            konfliktKnoten = Anfang;
                            dDistance = dAktuel;
                        }
                        cAktuel = Anfang.GetNextEdge(cAktuel);
                        Anfang = cAktuel.GetOppositeNode(Anfang);
                    }
                    while (cAktuel != cAnfangsKante);
                }
            }
            catch (Exception)
            {
                // A failed walk yields null, and InsertSegmentToSite aborts the insert.
                konfliktKnoten = null;
            }
            return konfliktKnoten;
        }

        /// <summary>
        /// Fuer den Fall dass der Endpunkte der neuen Site sich auf den Regionengrenzen
        /// befinden. 
        /// Prinzip ist untersuche alle Punkte, welcher Punkt hat
        /// falls zu einen Endpunkt aus der neuen Site ein kleinere relative Abstand
        /// wird diese als Konfliktknoten erkl\344rt. sonst als eine  Zwischenloesung
        /// wird dieser Punkt behandelt. Dabei werden keine Endpunkte als Zwischenloesung erkl\344rt
        /// es wird vorausgesetzt, dass es keine 4 Regionenpunkte gibt
        /// </summary>
        private Node konfliktKnotenKreuzungen(Site csite)
        {
            Node konfliktKnoten = null;
            bool statusgefunden = false;
            bool first = false;
            Site Punkt1 = csite.EndSite[0];
            Site Punkt2 = csite.EndSite[1];
            double dminabstand = Double.MaxValue;
            double dpr = 0.0;
            double dur = 0.0;
            //Zuerst nach einem "Schnittknoten" bildender Abstand,
            //welcher beide Punkte enthaelt
            Edge cAktuel = Punkt1.GetEdge();
            Node Anfang = Punkt1.GetEdgeNode();
            Edge cAnfangsKante = cAktuel;

            double dist;
            double dKnoten = -1;
            double dSites = -1;

            Node sKnoten = null;
            do
            {
                // Distance from the node to the segment between the two crossing endpoints,
                // compared with the node's radius.
                dist = Math.Sqrt(ThiessenUtils.Distance(Anfang.Position, (Point2D)Punkt1.Position, (Point2D)Punkt2.Position));
                dKnoten = Anfang.GetSqrtDistanceToSites();
                if (ThiessenUtils.relativKleiner(dist, dKnoten))
                {
                    // Same preference as in GetConflictNodeForSegment: nodes that also reference
                    // the far endpoint beat all others, and among those the nearest wins.
                    if (Anfang.ContainsSiteReference(Punkt2))
                    {
                        if (first == false || dist < dminabstand)
                        {
                            dminabstand = dist;
                            konfliktKnoten = Anfang;
                            first = true;
                        }
                    }
                    else
                    {
                        if (first == false)
                        {
                            if (statusgefunden == false || dist < dminabstand)
                            {
                                dminabstand = dist;
                                konfliktKnoten = Anfang;
                            }
                        }
                    }
                    // Once any node on this walk is in conflict, the neighbour probing below is
                    // switched off.
                    statusgefunden = true;

                }
                // Until then, each three-edge node's neighbour across its previous edge is probed.
                // The best probe is kept by the cross-multiplied ratio. Example: kept 2/4, probe
                // 1/5 gives 2*5 - 4*1 = 6 > 0, so the probe replaces it.
                if (statusgefunden == false)
                {
                    if (Anfang.TotalEdges() > 2)
                    {
                        Edge evorigeKante = Anfang.GetPreviousEdge(cAktuel);
                        sKnoten = evorigeKante.GetOppositeNode(Anfang);
                        dSites = Math.Sqrt(ThiessenUtils.Distance(sKnoten.Position, (Point2D)Punkt1.Position, (Point2D)Punkt2.Position));
                        dKnoten = sKnoten.GetSqrtDistanceToSites();
                        if (ThiessenUtils.relativKleiner(dSites, dKnoten))
                        {
                            if (konfliktKnoten == null)
                            {
                                dpr = dSites;
                                dur = dKnoten;
                                konfliktKnoten = sKnoten;
                            }
                            else
                            {
                                if ((dpr * dKnoten - dur * dSites) > 0.0d)
                                {
                                    konfliktKnoten = sKnoten;
                                    dpr = dSites;
                                    dur = dKnoten;
                                }
                            }

                        }
                    }
                }
                cAktuel = Anfang.GetNextEdge(cAktuel);
                Anfang = cAktuel.GetOppositeNode(Anfang);
            }
            while (cAktuel != cAnfangsKante);
            // A hit around EndSite[0] is returned without changing the endpoint order.
            if (konfliktKnoten != null)
            {
                return konfliktKnoten;
            }
            //Falls nicht gefunden untersuche den anderen Endpunkt
            cAktuel = Punkt2.GetEdge();
            Anfang = Punkt2.GetEdgeNode();
            cAnfangsKante = cAktuel;
            sKnoten = null;
            do
            {
                dist = Math.Sqrt(ThiessenUtils.Distance(Anfang.Position, (Point2D)Punkt1.Position, (Point2D)Punkt2.Position));
                dKnoten = Anfang.GetSqrtDistanceToSites();
                if (ThiessenUtils.relativKleiner(dist, dKnoten))
                {
                    if (Anfang.ContainsSiteReference(Punkt1))
                    {
                        if (first == false || dist < dminabstand)
                        {
                            dminabstand = dist;
                            konfliktKnoten = Anfang;
                            first = true;
                        }
                    }
                    else
                    {
                        if (first == false)
                        {
                            if (statusgefunden == false || dist < dminabstand)
                            {
                                dminabstand = dist;
                                konfliktKnoten = Anfang;
                            }
                        }
                    }
                    statusgefunden = true;
                }
                if (statusgefunden == false)
                {
                    if (Anfang.TotalEdges() > 2)
                    {
                        Edge evorigeKante = Anfang.GetPreviousEdge(cAktuel);
                        sKnoten = evorigeKante.GetOppositeNode(Anfang);
                        dSites = Math.Sqrt(ThiessenUtils.Distance(sKnoten.Position, (Point2D)Punkt1.Position, (Point2D)Punkt2.Position));
                        dKnoten = sKnoten.GetSqrtDistanceToSites();
                        if (ThiessenUtils.relativKleiner(dSites, dKnoten))
                        {
                            if (konfliktKnoten == null)
                            {
                                dpr = dSites;
                                dur = dKnoten;
                                konfliktKnoten = sKnoten;
                            }
                            else
                            {
                                if ((dpr * dKnoten - dur * dSites) > 0.0d)
                                {
                                    konfliktKnoten = sKnoten;
                                    dpr = dSites;
                                    dur = dKnoten;
                                }
                            }

                        }
                    }
                }
                cAktuel = Anfang.GetNextEdge(cAktuel);
                Anfang = cAktuel.GetOppositeNode(Anfang);
            }
            while (cAktuel != cAnfangsKante);
            // A hit around EndSite[1] swaps the endpoints in csite, so EndSite[0] is the end whose
            // region holds the node.
            if (konfliktKnoten != null)
            {
                Punkt1 = Punkt2;
                Punkt2 = csite.EndSite[0];
                csite.EndSite[0] = Punkt1;
                csite.EndSite[1] = Punkt2;
                return konfliktKnoten;
            }
            // Falls nicht gefunden untersuche ob es solche Punkt besteht,
            // welche kleiner als die beiden Punkte funfm eigener Radius ist
            bool searching = true;
            Point2D geradencsite;
            foreach (Node current in NodeList)
            {
                if (!searching)
                    break;

                Anfang = current;
                geradencsite = current.Position;
                dKnoten = Math.Sqrt(ThiessenUtils.Distance(geradencsite, (Point2D)Punkt1.Position, (Point2D)Punkt2.Position));
                if (ThiessenUtils.relativKleiner(dKnoten, Anfang.GetSqrtDistanceToSites()))
                {
                    searching = false;
                }
            }
            if (!searching)
            {
                return Anfang;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Die Knotenmarkierung geschieht ausgehend von einem ersten 
        /// Konfliktknoten : cknoten,  csite enth\344lt die Site neuen Punktes.
        /// Die markierte Knten k\366nnen  nur
        /// Les\366scht werden falls, der erste Suchpunkt einer alter ist.
        /// Bedingung fuer  die Loeschung oder Locken : knoten muss Konfliktknoten
        /// sein.
        /// Falls allerdings der Endpunkte der neuen site auf einer alter site liegen
        /// kann dieser auch unbrauchbar werden. kann dieser Faelle nicht , dann
        /// liefert dieser Met die FaulseWerte
        /// Ob Star Punkt ein solches Konflikt alter site.
        /// Falls mit dieser site das Einfuegen vollzogen
        /// werden darf, muss dieser site als unbrauchbar gingetragen werden.
        ///	zur Kompatibilitaet mit Macintosh und UNIX gecoded. auch Vector benutzt
        /// </summary>
        private bool markiereKnotenSEGMENT(Node cknoten, Site csite, List<Site> lockedSites, Boolean temporary)
        {
            var success = true;
            Edge cKante = null;
            // The start node is marked deleted and visited before its edges are followed.
            cknoten.SetDeleted();
            cknoten.SetVisited();
            //Zunaechst ueberpruefe die site des Knotens
            int i;
            // Each of the node's sites is checked against the segment first, which may shorten it.
            // The result of these checks does not affect success.
            for (i = 0; i < 3; i++)
            {
                if (success)
                {
                    Site csite2 = cknoten.Sites[i];
                    if (csite2 != null)
                    {
                        siteSchnittBearbeitung(csite2, csite, temporary);
                    }
                }
            }
            // Then up to three edges are followed in cyclic order, stopping at the first failure.
            int j = cknoten.TotalEdges();
            if (j <= 0)
            {
                return false;
            }
            if (j > 0)
            {
                cKante = cknoten.FirstEdge();
                success = markiereRekursivSEGMENT(cknoten, cknoten, cKante, csite, lockedSites, temporary);
            }
            if (success && j > 1)
            {
                cKante = cknoten.GetNextEdge(cKante);
                success = markiereRekursivSEGMENT(cknoten, cknoten, cKante, csite, lockedSites, temporary);
            }
            if (success && j > 2)
            {
                cKante = cknoten.GetNextEdge(cKante);
                success = markiereRekursivSEGMENT(cknoten, cknoten, cKante, csite, lockedSites, temporary);
            }
            return success;
        }

        /// <summary>
        /// Markiert die Kanten-Knoten Struktur, dabei  muss die site Struktur
        /// mitberuecksichtigt werden.
        /// </summary>
        private bool markiereRekursivSEGMENT(Node cknoten, Node cknoten1, Edge ckante,
                                                 Site csite, List<Site> lockedSites, Boolean temporary)
        {
            var success = true;
            Line2D geradencsite = (Line2D)csite.Position;
            // cknoten stays the first conflict node throughout, while cknoten1 is the node the
            // current step comes from.
            Node cEnde = ckante.GetOppositeNode(cknoten1);
            if (cEnde == null)
            {
                return false;
            }
            // When the node was already visited and reports itself locked, the unlocked point
            // sites on both sides of this edge are locked and collected, so sichereRegionen later
            // checks that their regions survive.
            if (cEnde.GetIsVisited() == true)
            {
                if (cEnde.GetIsLocked())
                {
                    Site csite1 = ckante.GetFirstSite();
                    if (csite1 != null)
                    {
                        if (!csite1.GetIsLocked())
                        {
                            if (csite1.IsPointSite())
                            {
                                csite1.SetLocked();
                                lockedSites.Add(csite1);
                            }
                        }
                    }
                    csite1 = ckante.GetOppositeSite(csite1);
                    if (csite1 != null)
                    {
                        if (!csite1.GetIsLocked())
                        {
                            if (csite1.IsPointSite())
                            {
                                csite1.SetLocked();
                                lockedSites.Add(csite1);
                            }
                        }
                    }
                }
                return true;
            }
            cEnde.SetVisited();
            // w is the node's distance to the segment; it decides between the on-segment case and
            // the conflict test.
            double w = ThiessenUtils.SqrtOfDistance(cEnde.Position, geradencsite);
            // A node on the segment at one of its endpoints ends the walk. A two-edge node is left
            // alone; otherwise it is deleted and its two other neighbours are marked visited so
            // the walk does not pass beyond them.
            if (w <= ThiessenUtils.Epsilon)
            {
                if (ThiessenUtils.Epsilon >= ThiessenUtils.Distance(cEnde.Position, geradencsite.Start) ||
                    ThiessenUtils.Epsilon >= ThiessenUtils.Distance(cEnde.Position, geradencsite.End))
                {
                    if (cEnde.TotalEdges() == 2)
                    {
                        return true;
                    }
                    else
                    {
                        cEnde.SetDeleted();
                        Edge ckanteachf = cEnde.GetNextEdge(ckante);
                        Node csiteoppedge = ckanteachf.GetOppositeNode(cEnde);
                        csiteoppedge.SetVisited();
                        ckanteachf = cEnde.GetPreviousEdge(ckante);
                        csiteoppedge = ckanteachf.GetOppositeNode(cEnde);
                        csiteoppedge.SetVisited();
                        return true;
                    }

                }//end if Punkt ist ein Site ==> Keine Knotensuche    
            }
            else
            {
                // A node farther from the segment than its radius, by at least Epsilon, is not in
                // conflict, and the walk stops there.
                if (w - ThiessenUtils.Epsilon >= cEnde.GetSqrtDistanceToSites())
                {
                    return true;
                }
            }
            // Nodes for which IsPointInLineStripe is false are left alone.
            if (!ThiessenUtils.IsPointInLineStripe(cEnde.Position, geradencsite))
            {
                return true;
            }
            // The node is in conflict and marked for deletion.
            cEnde.SetDeleted();
            if (cEnde.TotalEdges() > 2)
            {
                // For a three-edge node, the site not on the incoming edge is checked for a
                // crossing with the segment.
                Site escite = siteDifferenz(cEnde, ckante);
                bool csite1 = siteSchnittBearbeitung(escite, csite, temporary);
                if (csite1)
                {
                    // If the segment was shortened and the first conflict node does not hold
                    // EndSite[0], or the node is now farther from the shortened segment than w
                    // plus Epsilon (example: w = 2, new distance 3), the marks are invalid and a
                    // rerun is requested.
                    if (!cknoten.ContainsSiteReference(csite.EndSite[0]))
                    {
                        success = false;
                        m_newMarkup = true;
                    }

                    double abstandpunktSite = ThiessenUtils.SqrtOfDistance(cEnde.Position, (Line2D)csite.Position);
                    if (abstandpunktSite - w > ThiessenUtils.Epsilon)
                    {
                        success = false;
                        m_newMarkup = true;
                    }
                }
            }
            if (success)
            {
                // Continues like MarkPointRecurcievely. A three-edge node stops after a failing
                // first branch.
                switch (cEnde.TotalEdges())
                {
                    case 2:
                        {
                            Edge ckantenachf = cEnde.GetNextEdge(ckante);
                            success = this.markiereRekursivSEGMENT(cknoten, cEnde, ckantenachf, csite, lockedSites, temporary);
                        }
                        break;
                    case 3:
                        {
                            if (success)
                            {
                                Edge ckantenachf1 = cEnde.GetNextEdge(ckante);
                                success = this.markiereRekursivSEGMENT(cknoten, cEnde, ckantenachf1, csite, lockedSites, temporary);
                            }
                            if (!success)
                                break;
                            Edge ckantenachf2 = cEnde.GetPreviousEdge(ckante);
                            success = this.markiereRekursivSEGMENT(cknoten, cEnde, ckantenachf2, csite, lockedSites, temporary);
                            break;
                        }
                    default:
                        success = false;
                        break;
                }
            }
            return success;
        }

        /// <summary>
        /// Hier erfolgt die Weiterbearbeitung des Schnittsite
        /// falls dieser leer wird kannn man diene ihn Loeschen.
        /// falls er auf ein einzelner Punkt liegt, wird dieser in den
        /// neuen Punkt umgewandelt (einfuegen von Punkteninformation)
        /// falls es sich um einen Schnittpunkt mit einer Gerade handelt
        ///	wird ein neuer Punkt eingefuegt
        ///	der Rueckgabewert meldet die Zustaende: true falls gefunden false falls nicht findbar
        /// </summary>
        private bool siteSchnittBearbeitung(Site existingSite, Site segmentSite, bool temporary)
        {

            // In temporary mode the touched site's element is recorded once in SchnittElemente.
            if (temporary && existingSite.Archetype != null)
            {
                if (!SchnittElemente.Contains(existingSite.Archetype))
                    SchnittElemente.Add(existingSite.Archetype);
            }
            var found = false;
            if (existingSite.IsPointSite())
            {
                // A point site that is not an endpoint of the segment but lies within
                // MIN_SITE_DISTANCE of it becomes the segment's new far end, so the segment stops
                // at that site.
                if ((segmentSite.EndSite[0] != existingSite) && (segmentSite.EndSite[1] != existingSite))
                {
                    double abstand = ThiessenUtils.Distance((Point2D)existingSite.Position, (Line2D)segmentSite.Position);
                    if (abstand < InternalVoronoiDiagram.MIN_SITE_DISTANCE)
                    {
                        found = true;
                        segmentSite.ReplaceEndSites(segmentSite.EndSite[1], existingSite);
                    }
                }
            }//end if existingSite is point Site
            else
            {
                // A line site that shares no endpoint site with the segment: if the two lines
                // intersect, the segment is cut there.
                if ((segmentSite.EndSite[0] != existingSite.EndSite[0]) && (segmentSite.EndSite[1] != existingSite.EndSite[0])
                    && (segmentSite.EndSite[0] != existingSite.EndSite[1]) && (segmentSite.EndSite[1] != existingSite.EndSite[1]))
                {
                    //Es geht hier um eine Line2d line
                    Line2D geradencsite = (Line2D)existingSite.Position;
                    Line2D geradencsite1 = (Line2D)segmentSite.Position;
                    if (geradencsite.IntersectsLine(geradencsite1))
                    {
                        // If an endpoint of the existing line lies on the segment, the cut is at
                        // that endpoint's site and no new site is needed.
                        if (ThiessenUtils.Distance((Point2D)existingSite.EndSite[0].Position, geradencsite1) <= ThiessenUtils.Epsilon)
                        {
                            found = true;
                            segmentSite.ReplaceEndSites(segmentSite.EndSite[1], existingSite.EndSite[0]);
                        }
                        else if (ThiessenUtils.Distance((Point2D)existingSite.EndSite[1].Position, geradencsite1) <= ThiessenUtils.Epsilon)
                        {
                            found = true;
                            segmentSite.ReplaceEndSites(segmentSite.EndSite[1], existingSite.EndSite[1]);
                        }
                        else
                        {
                            // Otherwise the existing line site is split at the intersection. The
                            // new point site is registered, added to the segment's element, and
                            // becomes the segment's far end.
                            Point2D cpoint2d = ThiessenUtils.GetIntersectionPoint(geradencsite, geradencsite1);
                            if (cpoint2d != null)
                            {
                                Site csite2 = ShareRegion(existingSite, cpoint2d, temporary);
                                if (csite2 != null)
                                {
                                    this.SiteList.Add(csite2);
                                    if (temporary)
                                    {
                                        TempSites.Add(csite2);
                                    }
                                    found = true;
                                    segmentSite.Archetype.AddSite(csite2);
                                    segmentSite.ReplaceEndSites(segmentSite.EndSite[1], csite2);
                                }
                            }//end if  InterSection point
                        }
                    }//end if schneiden sich
                }//end if geradencsite != geradencsite1
            } //end else(existingSite ist not point site)
            return found;
        }

        /// <summary>
        /// Prueft ob mit der Einfuegung des Segmentes
        /// keine andere Site unbrauchbar wird. falls dieser site
        /// allerdings genug Punkte besitzen ==> Konflikt entfernen
        /// </summary>
        private bool sichereRegionen(Line2D line2d, List<Site> lockedSites, List<Node> splitNodes, bool temporary)
        {
            if (line2d == null)
            {
                return false;
            }
            if (lockedSites == null)
            {
                return false;
            }
            bool success = true;
            // Each locked site is checked in turn; the first failure stops the loop.
            foreach (Site cSite in lockedSites)
            {
                success = sichereRegion(line2d, cSite, splitNodes, temporary);
                if (!success)
                {
                    break;
                }
            }
            return success;
        }

        /// <summary>
        /// Prueft ob mit der Einfuegung des Segmentes
        /// keine andere Site unbrauchbar wird. falls dieser site
        /// allerdings genug Punkte besitzen ==> Konflikt
        /// aufhalten dass einen Punkt unrechtmaessige Knoten enthalten
        /// </summary>
        private bool sichereRegion(Line2D line2d, Site csite, List<Node> splitNodes, bool temporary)
        {
            bool success = true;
            if (csite == null)
            {
                return false;
            }
            success = true;
            // Walks the site's region looking for a node that survives: one that is not locked and
            // has three edges or was not created by an earlier split. If found, the site is
            // unlocked and nothing changes.
            Edge cKante = csite.GetEdge();
            Node cKnoten = csite.GetEdgeNode();
            Edge AnfangsKante = cKante;
            Node AnfangssKnoten = cKnoten;
            bool found = false;
            do
            {
                if (!cKnoten.GetIsLocked())
                {
                    if (cKnoten.TotalEdges() > 2)
                    {
                        found = true;
                    }
                    else
                    {
                        if (!splitNodes.Contains(cKnoten))
                        {
                            found = true;
                        }//end if Vector
                    } //end if Edges
                }// end if isLocked
                if (!found)
                {
                    cKante = cKnoten.GetNextEdge(cKante);
                    cKnoten = cKante.GetOppositeNode(cKnoten);
                    // Every edge on the walk must border the site; otherwise the region is
                    // inconsistent and the check fails.
                    if (!cKante.ContainsSite(csite))
                    {
                        success = false;
                    }
                }// end if found
            }
            while (!found && success && (cKante != AnfangsKante));
            if (success == false)
            {
                return false;
            }
            if (found == true)
            {
                csite.SetUnlocked();
                return success;
            } //end if isLocked
            // No surviving node: the region would vanish, so an edge crossing the normal through
            // the site is split to give it a vertex.
            Point2D geradencsite = null;

            //Falls ein freie Kante mit dem zusaetzlichesn Segment auf der
            // von Zusatzsite abgewandten Seite liegt , muss ein Teilsegment
            // fuer diese Kante eingefuegt werden
            double ax = ((Point2D)csite.Position).GetX();
            double ay = ((Point2D)csite.Position).GetY();
            //Geradengleichung in Normalform
            //Lot von beliebigem Punkte xat yat: ax - s*ay -d = 0
            // Normale -Ay + ax 
            //Test ob schnitt mit Normale, falls dies aufgetreten==>eingfuegen
            double dx = line2d.GetX2() - line2d.GetX1();
            double dy = line2d.GetY2() - line2d.GetY1();
            Line2D cNormale = new Line2D(ax, ay, ax + dy, ay - dx);
            cKante = AnfangsKante;
            cKnoten = AnfangssKnoten;
            Node cAnfangsKnoten = cKante.GetOppositeNode(cKnoten);
            do
            {
                int ProduktAB = ThiessenUtils.GetPointToSegmentOrientation(cKnoten.Position, cNormale) *
                    ThiessenUtils.GetPointToSegmentOrientation(cAnfangsKnoten.Position, cNormale);
                // A node exactly on the normal makes the split point ambiguous, and the check
                // fails.
                if (ProduktAB == 0)
                {
                    return false;
                }
                if (ProduktAB < 0)
                {
                    // A straight crossing edge is split at the site itself when the neighbouring
                    // site has it as an endpoint. Otherwise the split is at the normal's
                    // intersection, if that point is at least as near to the site as to the
                    // segment.
                    if (cKante.IsSegment())
                    {
                        Site csite1 = cKante.GetOppositeSite(csite);
                        if (csite1.ContainsAsEndSite(csite))
                        {
                            geradencsite = (Point2D)csite.Position;
                            found = true;
                        }
                        else
                        {
                            Point2D cpoint2d1 = ThiessenUtils.GetIntersectionPoint(cNormale,
                                (Line2D)cKante.Position);
                            if (ThiessenUtils.Distance(cpoint2d1, csite.Position) <= ThiessenUtils.Distance(cpoint2d1, line2d))
                            {
                                found = true;
                                geradencsite = cpoint2d1;
                            }
                        }
                    }
                    else if (cKante.IsParabola())
                    {
                        // A parabolic edge is intersected through its chord, and the point is then
                        // mapped onto the parabola by GetParabolaSegmentPoint.
                        Point2D cpoint2d = ThiessenUtils.GetIntersectionPoint(cKnoten.Position, cAnfangsKnoten.Position, cNormale);
                        if (ThiessenUtils.Distance(cpoint2d, csite.Position) <= ThiessenUtils.Distance(cpoint2d, line2d))
                        {
                            geradencsite = ((Parabola2D)cKante.Position).GetParabolaSegmentPoint(cpoint2d);
                            if (geradencsite != null)
                            {
                                found = true;
                            }
                        }
                    }
                    else
                    {
                        // Edges that are neither segments nor parabolas cannot be split here.
                        return false;
                    }
                }
                if (!found)
                {
                    cKante = cKnoten.GetNextEdge(cKante);
                    cAnfangsKnoten = cKnoten;
                    cKnoten = cKante.GetOppositeNode(cKnoten);
                    found = false;
                }
            } while (!found && (cKante != AnfangsKante));
            if (found)
            {
                // The split node is remembered in splitNodes, so later sites' checks in this round
                // do not count it as a surviving vertex.
                Node cknoten = SplitEdge(cKante, geradencsite, temporary);
                if (cknoten != null)
                {
                    splitNodes.Add(cknoten);
                }
                else
                {
                    found = false;
                }
                csite.SetUnlocked();
                success = found;
            }
            return success;
        }

        /// <summary>
        /// Es wird der Neue Graph des Konfliktknotens aufgebaut. 
        ///	Mit Erzeugung eines neuen Punktes. Das neue Segmente kann zwischen vier
        ///	Sites verlaufen. Falls 1 oder zwei Sites einzelne Punkte sind, muss
        ///	eine rekursive Einbindung der Kanten-Knoten Struktur stattfinden
        /// </summary>
        private bool ChangeGraph(Node node, Site site, bool temporary)
        {
            if (node == null || site == null)
            {
                return false;
            }
            //Vergueten der Tiefe des Knotenstacks
            NodeStackDepth = NodeList.Count;
            Edge cedge = null;
            Site csite, csite1;
            Site csite2 = null;
            Branch castbranch = new Branch();
            Branch castbranch1 = new Branch();
            Branch castbranch2 = new Branch();
            Branch castbranch3 = new Branch();
            Branch castbranch4 = null;
            Branch castbranch5 = null;
            //Anzahl der Ausgehenden Kanten eines Konfliktknotens
            //Wichtig es kann nur ein Konfliktknoten mit bis zu 3 
            //ausendenen Kanten.
            int edges = node.TotalEdges();
            // Only nodes with two or three distinct edges can be rewired; other shapes fail before
            // any change.
            if (edges < 2 || edges > 3)
            {
                return false;
            }
            Edge firstEdge = node.FirstEdge();
            if (firstEdge == null)
            {
                return false;
            }
            Edge secondEdge = node.GetNextEdge(firstEdge);
            if (secondEdge == null)
            {
                return false;
            }
            if (firstEdge == secondEdge)
            {
                return false;
            }
            if (edges > 2)
            {
                cedge = node.GetNextEdge(secondEdge);
                if (cedge == null || (cedge == firstEdge) || (cedge == secondEdge))
                {
                    return false;
                }
            }
            Edge edge;
            Node knoten;
            Node knoten1;
            //Falls der knoten einen Punkt darstellt und ein 2er Knoten ist
            //ist er zu teilen die gegenueberliegende Kknoten und Kante des alte Site darf nicht teilbar belegt werden
            //statt neuer Site, die ckante und der cknoten1, stampeln sie sich aus den Site 
            if (node.GetSqrtDistanceToSites() < ThiessenUtils.Epsilon &&
                edges == 2)
            {
                edge = firstEdge;
                knoten = edge.GetOppositeNode(node);
                if (knoten.GetIsLocked())
                {
                    edge = secondEdge;
                }
                knoten = edge.GetOppositeNode(node);
                if (!knoten.GetIsLocked())
                {
                    knoten1 = knotenTeilen(node, edge, temporary);
                    knoten1.SetVisited();
                    knoten1 = edge.GetOppositeNode(knoten1);
                    knoten1.UnsetVisitedAndDeleted();
                    firstEdge = node.FirstEdge();
                    secondEdge = node.GetNextEdge(firstEdge);
                }
            }
            //Zunaeschst sind die Sites Referenzen zu sichern und umzusetzen
            if (edges > 2)
            {
                csite = firstEdge.GetFirstSite();
                if (secondEdge.ContainsSite(csite))
                {
                    csite1 = secondEdge.GetOppositeSite(csite);
                    csite2 = firstEdge.GetOppositeSite(csite);
                }
                else
                {
                    csite2 = csite;
                    csite = firstEdge.GetOppositeSite(csite2);
                    csite1 = secondEdge.GetOppositeSite(csite);
                }
            }
            else
            {
                csite = firstEdge.GetFirstSite();
                csite1 = secondEdge.GetOppositeSite(csite);
            }
            //Markiere rekursiv beide Richtungen
            bool success = ChangeRecursively(node, firstEdge, site, castbranch, castbranch1, temporary);
            if (success)
                success = ChangeRecursively(node, secondEdge, site, castbranch2, castbranch3, temporary);
            if (success && edges > 2)
            {
                castbranch4 = new Branch();
                castbranch5 = new Branch();
                success = ChangeRecursively(node, cedge, site, castbranch4, castbranch5, temporary);
            }
            //Hier erzeuge den Neuen Graph dazu muss eine rekursive Strategie 
            // und den Neuen Knoten (Button) anlegen .Falls dies nicht gelingt
            // muss NeuAufbau des Diagramms erfolgen.!!!!!!!!!!!!!!!!
            if (success)
            {
                // Deletes the conflict node, which has no edges left. Any branch node that already
                // has three edges cannot take a new edge, so the change aborts.
                success = knotenLoeschen(node, temporary);
                // Abbruch wegen soliden Konflikten
                if (castbranch.Node.TotalEdges() > 2 ||
                    castbranch1.Node.TotalEdges() > 2 || castbranch2.Node.TotalEdges() > 2 ||
                    castbranch3.Node.TotalEdges() > 2)
                {
                    return false;
                }
                if (edges > 2)
                {
                    // Abbruch wegen soliden Konflikten
                    if (castbranch4.Node.TotalEdges() > 2)
                    {
                        return false;
                    }
                    if (castbranch5.Node.TotalEdges() > 2)
                    {
                        return false;
                    }
                }
                switch (edges)
                {
                    case 2:
                        //Erzeuge eine Kante zwischenFakt auf Deadlock falls hwekkannt==hwedge
                        //der andere Fakt tritt auf falls hobektekkant != hwedge auf
                        if (castbranch.Edge == castbranch1.Edge && castbranch3.Edge == castbranch2.Edge)
                        {
                            Edge fkribbknt = castbranch1.Edge;
                            Node borrk = fkribbknt.GetOppositeNode(castbranch1.Node);
                            while (borrk.TotalEdges() < 3)
                            {
                                fkribbknt = borrk.GetNextEdge(fkribbknt);
                                borrk = fkribbknt.GetOppositeNode(borrk);//wichtig: esinkorrekt und es muss binns 4 mal gesucht werden
                            }
                            fkribbknt = borrk.GetNextEdge(fkribbknt);

                            if (fkribbknt.ContainsSite(csite))
                            {
                                kanteEinfuegen(castbranch1, castbranch2, csite1, site, temporary);
                                kanteEinfuegen(castbranch3, castbranch, csite, site, temporary);
                            }
                            else
                            {
                                kanteEinfuegen(castbranch1, castbranch2, csite, site, temporary);
                                kanteEinfuegen(castbranch3, castbranch, csite1, site, temporary);
                                ;
                            }
                        }

                        else if (castbranch1.Edge.ContainsSite(csite) &&
                            castbranch2.Edge.ContainsSite(csite))
                        {
                            kanteEinfuegen(castbranch1, castbranch2, csite, site, temporary);
                            kanteEinfuegen(castbranch3, castbranch, csite1, site, temporary);
                        }
                        else
                        {
                            kanteEinfuegen(castbranch1, castbranch2, csite1, site, temporary);
                            kanteEinfuegen(castbranch3, castbranch, csite, site, temporary);
                        }
                        break;
                    // A three-edge node closes the new region with three new edges, one against
                    // each old site.
                    case 3:
                        kanteEinfuegen(castbranch1, castbranch2, csite, site, temporary);
                        kanteEinfuegen(castbranch3, castbranch4, csite1, site, temporary);
                        kanteEinfuegen(castbranch5, castbranch, csite2, site, temporary);
                        break;
                    default:
                        //equivalent zu break
                        break;
                }
            }
            // Called whatever the outcome.
            Site.CheckIfSiteIsEmpty(site);
            return success;
        }

        /// <summary>
        /// Loescht alle Knoten die nicht fueaer das neue Diagramm benoetigt 
        /// exe-Kanten , fuer die rekursive verwendung muss ein rekursiver Algorithus
        /// verwendet werden , wobei Knoten geloescht werden mueasen und   
        /// die Kname > tankten ihn Referenzieren muss ersetzt werden
        /// falls die Teile und Zusatzknoten auf den gleichen site liegt muss dieser
        /// site unbrauchbar gemacht werden.
        /// falls kein Site mehr existiert, kann der site geloescht werden.
        /// </summary>
        private bool ChangeRecursively(Node node, Edge edge,
                                      Site cSite, Branch branch1, Branch branch2, bool temporary)
        {
            if (node == null || edge == null || cSite == null || branch1 == null ||
                branch2 == null)
            {
                return false;
            }
            var success = true;
            Node cEnde = edge.GetOppositeNode(node);
            if (cEnde == null)
            {
                return false;
            }
            int edges;
            Edge cAktuel, fixedEdge;
            Branch cFirstbranch, cSecondbranch;
            // A locked end node lies inside the conflict area and is removed. The recursion goes
            // deeper first, and edge and node are deleted on the way back, so nodes are removed
            // only after their outgoing edges are gone.
            if (cEnde.GetIsLocked())
            {
                if (NodeStackDepth < 0)
                {
                    return false;
                }
                NodeStackDepth--;
                edges = cEnde.TotalEdges();
                if (edges < 2 || edges > 3)
                {
                    return false;
                }
                switch (edges)
                {
                    case 2:
                        //Verursacht verdammt boeser Fehler, da die eine Verzweigung
                        //nicht unendbar bleibt, und versucht wird ein Knoten doppelt zulpschen
                        cAktuel = cEnde.GetNextEdge(edge);
                        if (cAktuel == null || cAktuel == edge)
                        {
                            return false;
                        }
                        cFirstbranch = new Branch();
                        cSecondbranch = new Branch();
                        success = this.ChangeRecursively(cEnde, cAktuel, cSite, cFirstbranch, cSecondbranch, temporary);

                        this.kanteLoeschen(edge, temporary);
                        this.knotenLoeschen(cEnde, temporary);
                        branch1.Copy(cFirstbranch);
                        branch2.Copy(cSecondbranch);
                        return success;
                    case 3:
                        //ueberpruefe welcher Vater Knoten soll statt zu l\366schen wird der pfad zwischen cknooten geloescht
                        cAktuel = cEnde.GetNextEdge(edge);
                        fixedEdge = cEnde.GetPreviousEdge(edge);
                        Site csite = cAktuel.GetFirstSite();
                        if (!fixedEdge.ContainsSite(csite))
                        {
                            csite = cAktuel.GetOppositeSite(csite);
                        }
                        if (cAktuel == edge || cAktuel == fixedEdge || fixedEdge == edge)
                        {
                            return false;
                        }
                        cFirstbranch = new Branch();
                        cSecondbranch = new Branch();
                        var castbranch1 = new Branch();
                        var castbranch2 = new Branch();
                        success = this.ChangeRecursively(cEnde, cAktuel, cSite, cFirstbranch, cSecondbranch, temporary);
                        if (success)
                            success = this.ChangeRecursively(cEnde, fixedEdge, cSite, castbranch1, castbranch2, temporary);
                        if (success)
                            this.kanteEinfuegen(cSecondbranch, castbranch1, csite, cSite, temporary);
                        this.kanteLoeschen(edge, temporary);
                        this.knotenLoeschen(cEnde, temporary);

                        branch1.Copy(cFirstbranch);
                        branch2.Copy(castbranch2);
                        // An exception here is caught by the try blocks in AddPointToSite and
                        // InsertSegmentToSite.
                        if (branch2.Node == null)
                            throw new Exception("Null node for other branch");
                        return success;
                    default:
                        return false;
                }
            }
            // The first node outside the conflict area is kept: its marks are cleared and the edge
            // towards it is cut at a new node equidistant from the edge's two sites and cSite.
            cEnde.UnsetVisitedAndDeleted();
            Site site1 = edge.GetFirstSite();
            Site cSite2 = edge.GetOppositeSite(site1);
            if (site1 == null || cSite2 == null || site1 == cSite2)
            {
                return false;
            }

            // CreateNewNode places the new node, and IsEdgeModified moves the edge's end from the
            // deleted node to it.
            Node cNeuerKnoten = CreateNewNode(site1, cSite2, cEnde, edge, cSite, temporary);
            success = IsEdgeModified(edge, node, cNeuerKnoten, temporary);
            // With temporary true, IsEdgeModified replaced the edge by a temporary copy. The copy is
            // taken from the new node.
            if (temporary)
            {

                edge = cNeuerKnoten.FirstEdge();
            }
            branch1.Edge = edge;
            branch1.Node = cNeuerKnoten;
            branch2.Edge = edge;
            branch2.Node = cNeuerKnoten;

            return success;
        }

        /// <summary>
        /// Erzeugt in einer Kante einen neuen Schnittpunkt und damit zwei 
        /// Teillinien. Erzeugt Punkt fuer die Site cSite, die Site ckante und cksite
        /// castmuss contingente informationen anpassen
        /// Gibt den Status wifehlschlatzieder 
        /// Falls die Kante ein Elterelement besitzt
        /// </summary>
        private Site CreateNewSite(Edge cedge, Point2D cpoint2d, bool temporary)
        {
            Site cNeuesSite = null;
            bool PunktGefunden = true;

            // The edge's two sites and the new point fix two centres; anything other than exactly
            // two means the split cannot be placed.
            Site csite = cedge.GetFirstSite();
            Site csite1 = cedge.GetOppositeSite(csite);
            Point2D[] zentren = ThiessenUtils.zentren(cpoint2d, csite.Position, csite1.Position, cedge.Position);
            //Punktsuche bei Rundungsfehlern ACHTUNG SENSIIIIBEL
            if ((zentren == null))
            {
                return null;
            }
            if (zentren.Length != 2)
            {
                return null;
            }
            Edge cAlteKante, cNeueKante;

            // In temporary mode both halves are copies and the original is saved, or dropped if it
            // was itself temporary. In permanent mode the original becomes one half.
            if (temporary)
            {
                cAlteKante = cedge.Copy();
                cNeueKante = cedge.Copy();
                //Alte Kante muss fuer undo aufbewhrt werden falls sie teir eines soliden alte Graphen ist
                if (!cedge.IsTemporary())
                {
                    SaveEdges.Add(cedge);
                }
                else
                {
                    TempEdges.Remove(cedge);
                }
            }
            else
            {
                cAlteKante = cedge;
                cNeueKante = cedge.Copy();
            }

            // Each new node holds both old sites and the new point site, with its distance from
            // the point as radius.
            cNeuesSite = new Site((Element)null, cpoint2d, temporary);
            Node cNeuerK1 = new Node(csite, csite1, cNeuesSite, zentren[0],
                                                        ThiessenUtils.SqrtOfDistance(cpoint2d, zentren[0]));
            Node cNeuerK2 = new Node(csite, csite1, cNeuesSite, zentren[1],
                                                         ThiessenUtils.SqrtOfDistance(cpoint2d, zentren[1]));
            if (temporary)
            {
                cNeuerK1.SetTemporary(TempNodes);
                cNeuerK2.SetTemporary(TempNodes);
                cAlteKante.SetTemporary(TempEdges);
                cNeueKante.SetTemporary(TempEdges);
                // In temporary mode the original edge is replaced in EdgeList by its copy.
                EdgeList.Remove(cedge);
                EdgeList.Add(cAlteKante);
            }
            NodeList.Add(cNeuerK1);
            NodeList.Add(cNeuerK2);
            EdgeList.Add(cNeueKante);
            // If the end node is farther from zentren[0] than from zentren[1], it becomes Anfang.
            // Example: end node (0,0), centres (1,0) and (3,0): 1 is not greater than 3, so it
            // stays Ende and cAlteKante runs from (0,0) to the node at (1,0).
            Node Ende = cedge.GetEndNode();
            Node Anfang = null;
            if (ThiessenUtils.Distance(Ende.Position, zentren[0]) >
                ThiessenUtils.Distance(Ende.Position, zentren[1]))
            {
                Anfang = Ende;
                Ende = cedge.GetOppositeNode(Anfang);
            }
            else
            {
                Anfang = cedge.GetOppositeNode(Ende);
            }

            // Temporarily both end nodes switch to the copies. Permanently only Anfang is
            // retargeted, since cAlteKante is the original edge.
            if (temporary)
            {
                //Endknoteninformation muss fuer den untergang abgespeichert werden
                Ende.ReplaceEdgeReferenceTemporary(cedge, cAlteKante);
                Anfang.ReplaceEdgeReferenceTemporary(cedge, cNeueKante);
            }
            else
            {
                Anfang.ReplaceEdgeReferences(cedge, cNeueKante);
            }

            //falls gleiche site: ueberschreiben  cknoten im Endpunkt: c1.EndSite[0],c1.EndSite[1]
            //dabei sind die kanten noch zu erhalten suche alle kante die endpunkte 
            IsEdgeModified(cAlteKante, Anfang, cNeuerK1, temporary);
            IsEdgeModified(cNeueKante, Ende, cNeuerK2, temporary);

            // The new region is closed by two edges between the new nodes: one against csite, one
            // against csite1. The next edge at Ende or Anfang decides which orientation the second
            // one takes.
            kanteEinfuegen(cAlteKante, cNeuerK1, cNeuerK2, cNeueKante, csite, cNeuesSite, temporary);
            if (Ende.TotalEdges() == 3)
            {
                Edge knkante = Ende.GetNextEdge(cAlteKante);
                if (knkante.ContainsSite(csite))
                {
                    kanteEinfuegen(cAlteKante, cNeuerK1, cNeuerK2, cNeueKante, csite1, cNeuesSite, temporary);
                }
                else
                {
                    kanteEinfuegen(cNeueKante, cNeuerK2, cNeuerK1, cAlteKante, csite1, cNeuesSite, temporary);
                }
            }
            else
            {
                Edge knkant = Anfang.GetNextEdge(cNeueKante);
                if (!knkant.ContainsSite(csite))
                {
                    kanteEinfuegen(cAlteKante, cNeuerK1, cNeuerK2, cNeueKante, csite1, cNeuesSite, temporary);
                }
                else
                {
                    kanteEinfuegen(cNeueKante, cNeuerK2, cNeuerK1, cAlteKante, csite1, cNeuesSite, temporary);
                }
            }
            if (PunktGefunden == false)
            {
                cNeuesSite = null;
            }
            else
            {
                return cNeuesSite;
            }
            return null;
        }

        /// <summary>
        /// Teilt eine Site in mehre Teile auf
        /// benoetigt point in der Site, Koordinaten des Punktes. falls kein Punkt
        /// dann  null. falss der Endpunkte, nimm site
        /// falls site Teil einer Schnittkante kann die Site nicht erweitert werden
        /// falls site bei zweien Kanten auf der Schnittkante liegt ==> Kreuzung gehe von ihm alle
        /// benoetigte informationen um den site bei Endpunkte verwachsen lassen
        /// </summary>
        private Site ShareRegion(Site sourceSite, Point2D point2d, bool temporary)
        {
            if (sourceSite == null || point2d == null)
            {
                return null;
            }
            // Only line sites can be split; a point site yields null.
            if (sourceSite.IsPointSite())
            {
                return null;
            }

            // A point within Epsilon of an endpoint returns that endpoint's site and changes
            // nothing.
            Site firstEndSite = sourceSite.EndSite[0];

            if (firstEndSite.Distance(point2d) <= ThiessenUtils.Epsilon)
            {
                return firstEndSite;
            }
            Site secondEndSite = sourceSite.EndSite[1];
            if (secondEndSite.Distance(point2d) <= ThiessenUtils.Epsilon)
            {
                return secondEndSite;
            }

            var crossed = true;
            Site newSite;
            Edge cStart = null;
            Edge cEnde = null;
            Node Durchgang1 = null;
            Node Durchgang2 = null;
            Point2D cpoint2d = null;
            Point2D cpoint2d1 = null;

            bool searching = true;
            // The split line is the normal to the segment through the point.
            Line2D geradencsite = ThiessenUtils.GetNormalInPoint((Line2D)sourceSite.Position, point2d);
            HashSet<int> kanteID = new HashSet<int>();
            //hart wird vorausgesetzt, dass es site genug Knoten hat , um einen
            //Schnittverzweigung zu enthalten.
            Edge cEdge = sourceSite.GetEdge();
            Node cNode = sourceSite.GetEdgeNode();
            while ((object)cNode.Position != sourceSite.EndSite[1].Position || cNode.TotalEdges() == 3)
            {
                cEdge = cNode.GetNextEdge(cEdge);
                if (!kanteID.Contains(cEdge.Id))
                    kanteID.Add(cEdge.Id);
                else
                {
                    throw new Exception("Endless cycle is detected splitting the region");
                }
                cNode = cEdge.GetOppositeNode(cNode);
            }

            kanteID.Clear();
            // Scans forward from that end node for the first edge crossing the normal. A node on
            // the normal becomes Durchgang2; otherwise the crossing point is computed.
            Node cEnd = cNode;
            Edge auxEdge = cEnd.GetNextEdge(cEdge);
            Node cStartNode = auxEdge.GetOppositeNode(cEnd);
            searching = true;
            int i = 1;
            while (searching)
            {
                if (ThiessenUtils.Distance(cStartNode.Position, geradencsite) < ThiessenUtils.Epsilon)
                {
                    Durchgang2 = cStartNode;
                    cStart = auxEdge;
                    cpoint2d = Durchgang2.Position;
                    searching = false;
                }
                if (searching)
                {
                    i = ThiessenUtils.GetPointToSegmentOrientation(cStartNode.Position, geradencsite) *
                        ThiessenUtils.GetPointToSegmentOrientation(cEnd.Position, geradencsite);
                }
                if (searching && i <= 0)
                {
                    cStart = auxEdge;
                    cpoint2d = ThiessenUtils.GetIntersectionPoint(cStart.Position, geradencsite, point2d);
                    // If no intersection is found, it is retried with the shared
                    // ThiessenUtils.Epsilon set to 0.0, then through the edge's chord. The old
                    // tolerance is restored afterwards.
                    if (cpoint2d == null)
                    {
                        double eps = ThiessenUtils.Epsilon;
                        ThiessenUtils.Epsilon = 0.0;
                        cpoint2d = ThiessenUtils.GetIntersectionPoint(cStart.Position, geradencsite, point2d);
                        if (cpoint2d == null)
                        {
                            cpoint2d = ThiessenUtils.GetIntersectionPoint(cStart.Nodes[0].Position, cStart.Nodes[1].Position, geradencsite);
                        }
                        ThiessenUtils.Epsilon = eps;
                    }
                    searching = false;
                }

                if (searching)
                {
                    cEnd = cStartNode;
                    auxEdge = cEnd.GetNextEdge(auxEdge);
                    cStartNode = auxEdge.GetOppositeNode(cEnd);
                }

                // Returning to the entry edge means the normal does not cross the boundary here,
                // and the region is not split.
                if (auxEdge == cEdge)
                {
                    crossed = false;
                    searching = false;
                }
            } // Ende while 


            if (crossed == false)
            {
                return null;
            }
            // Scans backwards with GetPreviousEdge for the second crossing. Reaching cStart means
            // there is none.
            cEnd = cNode;
            auxEdge = cEdge;
            cStartNode = auxEdge.GetOppositeNode(cEnd);
            searching = true;
            i = 1;
            while (searching)
            {
                if (ThiessenUtils.abstandPunktGerade(cStartNode.Position, geradencsite) < ThiessenUtils.Epsilon)
                {
                    Durchgang1 = cStartNode;
                    cEnde = auxEdge;
                    cpoint2d1 = Durchgang1.Position;
                    searching = false;
                }
                if (searching)
                {
                    i = ThiessenUtils.GetPointToSegmentOrientation(cStartNode.Position, geradencsite) *
                        ThiessenUtils.GetPointToSegmentOrientation(cEnd.Position, geradencsite);
                }
                if (searching && i <= 0)
                {
                    cEnde = auxEdge;
                    cpoint2d1 = ThiessenUtils.GetIntersectionPoint(cEnde.Position, geradencsite, point2d);
                    if (cpoint2d1 == null)
                    {
                        var eps = ThiessenUtils.Epsilon;
                        ThiessenUtils.Epsilon = 0.0;
                        cpoint2d1 = ThiessenUtils.GetIntersectionPoint(cEnde.Position, geradencsite, point2d);
                        if (cpoint2d1 == null)
                        {
                            cpoint2d1 = ThiessenUtils.GetIntersectionPoint(cEnde.Nodes[0].Position, cEnde.Nodes[1].Position, geradencsite);
                        }
                        ThiessenUtils.Epsilon = eps;
                    }
                    searching = false;// Statt break;
                }

                if (searching)
                {
                    cEnd = cStartNode;
                    auxEdge = cStartNode.GetPreviousEdge(auxEdge);
                    cStartNode = auxEdge.GetOppositeNode(cEnd);
                }

                if (auxEdge == cStart)
                {
                    crossed = false;
                    searching = false;
                }
            } // Ende while 


            if (crossed == false)
            {
                return null;
            }
            // The line is cut at the point: sourceSite keeps EndSite[0] to newSite, and
            // cNeuesSite2 covers newSite to the old EndSite[1].
            newSite = new Site(sourceSite.Archetype, point2d, temporary);
            //Site1 muss in Kaskade teilsegmente der anderen enthalten
            //daher muss vor der ShareRegion gespeichert sein
            //Achtung invarianz beachten
            Site cNeuesSite2 = new Site(sourceSite.Archetype, newSite, sourceSite.EndSite[1], temporary);
            if (temporary)
            {
                TempSites.Add(cNeuesSite2);
            }
            if (temporary)
            {//01.01.2009 Fehler Insert dann remove wichtig besonders bei temporaeren Fall
                sourceSite.SetTemporary(SaveSites, TempSites);
            }
            sourceSite.ReplaceEndSites(sourceSite.EndSite[1], newSite);

            //Erzeuge die zwei neuen Punkte, hat der Punkt keine Kanten muessen sie erzeugte werden)
            Node cNeuerK3 = new Node(sourceSite, newSite, point2d, 0);
            Node cNeuerK4 = new Node(cNeuesSite2, newSite, point2d, 0);
            Node cNeuerK5 = new Node(sourceSite, cNeuesSite2, newSite, point2d, 0);
            Node cNeuerK6 = new Node(sourceSite, cNeuesSite2, newSite, point2d, 0);
            Edge cNeueKante1 = new Edge(sourceSite, newSite, cNeuerK5, cNeuerK3);
            Edge cNeueKante2 = new Edge(sourceSite, newSite, cNeuerK6, cNeuerK3);
            Edge cNeueKante3 = new Edge(cNeuesSite2, newSite, cNeuerK5, cNeuerK4);
            Edge cNeueKante4 = new Edge(cNeuesSite2, newSite, cNeuerK6, cNeuerK4);
            NodeList.Add(cNeuerK3);
            NodeList.Add(cNeuerK4);
            NodeList.Add(cNeuerK5);
            NodeList.Add(cNeuerK6);
            EdgeList.Add(cNeueKante1);
            EdgeList.Add(cNeueKante2);
            EdgeList.Add(cNeueKante3);
            EdgeList.Add(cNeueKante4);
            if (temporary)
            {
                cNeuerK3.SetTemporary(TempNodes);
                cNeuerK4.SetTemporary(TempNodes);
                cNeuerK5.SetTemporary(TempNodes);
                cNeuerK6.SetTemporary(TempNodes);
                cNeueKante1.SetTemporary(TempEdges);
                cNeueKante2.SetTemporary(TempEdges);
                cNeueKante3.SetTemporary(TempEdges);
                cNeueKante4.SetTemporary(TempEdges);
            }

            // A crossing inside an edge is split there. A crossing at an existing node gets a
            // second node at the same place, joined by a zero-length edge, so each node keeps at
            // most three edges.
            if (Durchgang2 == null)
            {
                Durchgang2 = SplitEdge(cStart, cpoint2d, temporary);
                Durchgang2.SetSiteReferences(sourceSite, cNeuesSite2,
                                    cStart.GetOppositeSite(sourceSite));
            }

            else
            {
                Site cSiteRest = cStart.GetOppositeSite(sourceSite);
                Node cAlterK1 = Durchgang2;
                Durchgang2 = new Node(sourceSite, cNeuesSite2, cSiteRest,
                    cAlterK1.Position, cAlterK1.GetSqrtDistanceToSites());
                Edge cAlteKante1 = new Edge(sourceSite, cSiteRest, cAlterK1, Durchgang2);
                NodeList.Add(Durchgang2);
                EdgeList.Add(cAlteKante1);
                // In temporary mode the crossed edge is replaced by a temporary copy, and the
                // original is saved, or dropped if it was temporary.
                if (temporary)
                {
                    Edge cAlteKante2 = cStart.Copy();

                    cAlteKante1.SetTemporary(TempEdges);
                    Durchgang2.SetTemporary(TempNodes);
                    cAlteKante2.SetTemporary(TempEdges);
                    cAlterK1.ReplaceEdgeReferenceTemporary(cStart, cAlteKante1);
                    Durchgang2.SetEdgeReferencesTemporary(cAlteKante2, cAlteKante1, null);
                    cAlteKante2.ReplaceNodeReferences(cAlterK1, Durchgang2);
                    cAlterK1 = cStart.GetOppositeNode(cAlterK1);
                    //unterscheidung bei den zwei Faellen
                    cAlterK1.ReplaceEdgeReferenceTemporary(cStart, cAlteKante2);
                    sourceSite.ReplaceEdgesTemporary(cStart, cAlteKante2);
                    cSiteRest.ReplaceEdgesTemporary(cStart, cAlteKante2);
                    if (cEdge == cStart)
                        cEdge = cAlteKante2;
                    EdgeList.Remove(cStart);
                    if (cStart.IsTemporary())
                    {
                        TempEdges.Remove(cStart);
                    }
                    else
                    {
                        SaveEdges.Add(cStart);
                    }
                    cStart = null;
                    EdgeList.Add(cAlteKante2);
                }
                else
                {
                    cAlterK1.ReplaceEdgeReferences(cStart, cAlteKante1);
                    cStart.ReplaceNodeReferences(cAlterK1, Durchgang2);
                    Durchgang2.SetEdgeReferences(cStart, cAlteKante1, (Edge)null);
                }
            }
            if (Durchgang1 == null)
            {
                Durchgang1 = SplitEdge(cEnde, cpoint2d1, temporary);
                Durchgang1.SetSiteReferences(sourceSite, cNeuesSite2,
                                    cEnde.GetOppositeSite(sourceSite));
            }

            else
            {
                Site cSiteRest1 = cEnde.GetOppositeSite(sourceSite);
                Node cAlterK2 = Durchgang1;
                Durchgang1 = new Node(sourceSite, cNeuesSite2, cSiteRest1,
                    cAlterK2.Position, cAlterK2.GetSqrtDistanceToSites());
                Edge cAlteKante3 = new Edge(sourceSite, cSiteRest1, cAlterK2, Durchgang1);
                NodeList.Add(Durchgang1);
                EdgeList.Add(cAlteKante3);
                if (temporary)
                {
                    Edge cAlteKante4 = cEnde.Copy();

                    cAlteKante3.SetTemporary(TempEdges);
                    Durchgang1.SetTemporary(TempNodes);
                    cAlteKante4.SetTemporary(TempEdges);
                    cAlterK2.ReplaceEdgeReferenceTemporary(cEnde, cAlteKante3);
                    Durchgang1.SetEdgeReferencesTemporary(cAlteKante4, cAlteKante3, null);
                    cAlteKante4.ReplaceNodeReferences(cAlterK2, Durchgang1);
                    cAlterK2 = cEnde.GetOppositeNode(cAlterK2);
                    //unterscheidung bei den zwei Faellen
                    cAlterK2.ReplaceEdgeReferenceTemporary(cEnde, cAlteKante4);
                    sourceSite.ReplaceEdgesTemporary(cEnde, cAlteKante4);
                    cSiteRest1.ReplaceEdgesTemporary(cEnde, cAlteKante4);
                    if (cEdge == cEnde)
                        cEdge = cAlteKante4;
                    EdgeList.Remove(cEnde);
                    if (cEnde.IsTemporary())
                    {
                        TempEdges.Remove(cEnde);
                    }
                    else
                    {
                        SaveEdges.Add(cEnde);
                    }
                    cEnde = null;
                    EdgeList.Add(cAlteKante4);
                }
                else
                {
                    cAlterK2.ReplaceEdgeReferences(cEnde, cAlteKante3);
                    cEnde.ReplaceNodeReferences(cAlterK2, Durchgang1);
                    Durchgang1.SetEdgeReferences(cEnde, cAlteKante3, (Edge)null);
                }
            }

            // These edges run from the two crossings to K5 and K6 and separate sourceSite from
            // cNeuesSite2 along the normal.
            var cNeueKante5 = new Edge(sourceSite, cNeuesSite2, Durchgang2, cNeuerK5);
            var cNeueKante6 = new Edge(sourceSite, cNeuesSite2, Durchgang1, cNeuerK6);
            EdgeList.Add(cNeueKante5);
            EdgeList.Add(cNeueKante6);
            if (temporary)
            {
                cNeueKante5.SetTemporary(TempEdges);
                cNeueKante6.SetTemporary(TempEdges);
            }
            SiteList.Add(cNeuesSite2);
            cNeuerK5.SetEdgeReferences(cNeueKante5, cNeueKante3, cNeueKante1);
            cNeuerK6.SetEdgeReferences(cNeueKante6, cNeueKante2, cNeueKante4);
            cNeuerK3.SetEdgeReferences(cNeueKante1, cNeueKante2, (Edge)null);
            cNeuerK4.SetEdgeReferences(cNeueKante3, cNeueKante4, (Edge)null);

            // Boundary from the walk's end node forward to Durchgang2 now belongs to cNeuesSite2,
            // so its edge and node site references are rewritten.
            auxEdge = cEdge;
            cEnd = cNode;
            do
            {
                auxEdge.ReplaceSiteReferences(sourceSite, cNeuesSite2);
                if (cEnd != Durchgang2)
                {
                    cEnd.ReplaceSiteReference(sourceSite, cNeuesSite2);
                }
                auxEdge = cEnd.GetNextEdge(auxEdge);
                cEnd = auxEdge.GetOppositeNode(cEnd);
            }
            while (cEnd != Durchgang2);
            auxEdge.ReplaceSiteReferences(sourceSite, cNeuesSite2);
            Durchgang2.SetEdgeReferences(auxEdge, cNeueKante5,
                Durchgang2.GetNextEdge(auxEdge));
            // The same rewrite goes backwards from the entry edge's other node to Durchgang1.
            auxEdge = cEdge;
            cEnd = cEdge.GetOppositeNode(cNode);
            do
            {
                auxEdge.ReplaceSiteReferences(sourceSite, cNeuesSite2);
                if (cEnd != Durchgang1)
                {
                    cEnd.ReplaceSiteReference(sourceSite, cNeuesSite2);
                    auxEdge = cEnd.GetPreviousEdge(auxEdge);
                    cEnd = auxEdge.GetOppositeNode(cEnd);
                }

            }
            while (cEnd != Durchgang1);
            auxEdge.ReplaceSiteReferences(sourceSite, cNeuesSite2);
            Durchgang1.SetEdgeReferences(cNeueKante6, auxEdge, Durchgang1.GetNextEdge(auxEdge));
            // Fresh entry branches for the three sites, so later region walks start on valid
            // edges.
            sourceSite.SetBranch(cNeueKante2, cNeuerK3, false);
            cNeuesSite2.SetBranch(cNeueKante3, cNeuerK4, false);
            newSite.SetBranch(cNeueKante1, cNeuerK3, true);
            return newSite;
        }

        /// <summary>
        /// Fuegt neuen Punkt in dieSite ein. alle Informationen sind beieschafft
        /// </summary>
        private Node CreateNewNode(Site site3, Site site2, Node node,
                                      Edge edge, Site site1, bool temporary)
        {
            Node cNeuerKnoten = null;
            Point2D point2d1 = null;
            double dvor = Double.MaxValue;
            double dvorn = Double.MaxValue;
            //Falls die Kante eine Nullkante ist gleich statt einer Gleichung einsetzen.
            if (edge.IsNullEdge())
            {
                cNeuerKnoten = new Node(site3, site2, site1, node.Position, 0.0);
            }
            else if (edge.DistanceBetweenEndPoints() <= ThiessenUtils.Epsilon)
            {
                cNeuerKnoten = new Node(site3, site2, site1, ThiessenUtils.GetCenter(edge.Nodes[0].Position,
                    edge.Nodes[1].Position), node.GetSqrtDistanceToSites());
                ;
            }
            else
            {
                // For a line site the formula depends on which of site3 and site2 shares an
                // endpoint site with it.
                if (site1.IsLineSite())
                {
                    Site site = site1.GetSharedSite(site3);
                    Site site4 = site1.GetSharedSite(site2);
                    // site3 is the shared endpoint itself: if site2 also ends there, the node sits
                    // on site3; otherwise a segment-end centre is computed.
                    if (site3 == site) //dann Schnitt mit site
                    {
                        if (site2.ContainsAsEndSite(site3))
                        {
                            cNeuerKnoten = new Node(site3, site2, site1, (Point2D)site3.Position, 0.0);
                        }
                        else
                        {
                            point2d1 = ThiessenUtils.zentrumSegmentEnde((Point2D)site3.Position,
                                (Point2D)site1.GetOppositeEndSite(site3).Position, node.Position, edge.Position);
                        }
                    }
                    else if (site2 == site4)
                    {
                        if (site3.ContainsAsEndSite(site2))
                        {
                            cNeuerKnoten = new Node(site3, site2, site1, (Point2D)site2.Position, 0.0);
                        }
                        else
                        {
                            point2d1 = ThiessenUtils.zentrumSegmentEnde((Point2D)
                                site2.Position, (Point2D)site1.GetOppositeEndSite(site2).Position,
                                                                        node.Position, edge.Position);
                        }
                    }
                    else if (site != null)
                    {
                        Site site5 = site3.GetOppositeEndSite(site);
                        Site site6 = site1.GetOppositeEndSite(site);
                        point2d1 = ThiessenUtils.GetIntersectionOfBisectorAndCurve((Point2D)site5.Position,
                            (Point2D)site.Position, (Point2D)site6.Position, node.Position,
                                                                        edge.Position);

                        if (point2d1 != null)
                        {
                            dvor = ThiessenUtils.GetDeviation(point2d1, site3.Position,
                                site2.Position, site1.Position);
                        }
                        // If that deviates by more than Epsilon, GetSegmentCenter is tried and the
                        // smaller deviation wins. Example: 0.3 against 0.1 picks the second point.
                        // A null first point leaves dvor at MaxValue, so the second is always
                        // tried.
                        if (dvor > ThiessenUtils.Epsilon)
                        {
                            //Test auf Segmentschnitt
                            Point2D point2d2 = ThiessenUtils.GetSegmentCenter((Line2D)site1.Position, site3.Position,
                                                 site2.Position, node.Position, edge.Position);

                            if (point2d2 != null)
                            {
                                dvorn = ThiessenUtils.GetDeviation(point2d2, site3.Position, site2.Position, site1.Position);
                            }
                            if (dvorn < dvor)
                                point2d1 = point2d2;
                        } // end if dvor < Epsilon                
                    }
                    else         // Schnitt mit site4
                    {
                        if (site4 != null)
                        {
                            Site site7 = site2.GetOppositeEndSite(site4);
                            Site site8 = site1.GetOppositeEndSite(site4);
                            point2d1 = ThiessenUtils.GetIntersectionOfBisectorAndCurve((Point2D)site7.Position,
                                (Point2D)site4.Position, (Point2D)site8.Position,
                                node.Position, edge.Position);
                            if (point2d1 != null)
                            {
                                dvor = ThiessenUtils.GetDeviation(point2d1, site3.Position, site2.Position,
                                                                    site1.Position);
                            }
                            if (dvor > ThiessenUtils.Epsilon)
                            {
                                // Test auf Segmentschnitt
                                Point2D point2d3 = ThiessenUtils.GetSegmentCenter((Line2D)site1.Position, site3.Position,
                                                site2.Position, node.Position, edge.Position);
                                if (point2d3 != null)
                                {
                                    dvorn = ThiessenUtils.GetDeviation(point2d3, site3.Position, site2.Position, site1.Position);
                                }
                                if (dvorn < dvor)

                                    point2d1 = point2d3;
                            }
                        }
                        else  // site4 == null
                        {
                            if (site3.ContainsAsEndSite(site2))
                            {
                                Node cNeuerKnoten1 = edge.GetOppositeNode(node);
                                point2d1 = ThiessenUtils.zentrumSegmentSegment((Line2D)
                                                site1.Position, (Line2D)
                                                site3.Position,
                                                (Point2D)site2.Position, cNeuerKnoten1.Position);
                            }
                            else if (site2.ContainsAsEndSite(site3))
                            {
                                Node cNeuerKnoten2 = edge.GetOppositeNode(node);
                                point2d1 = ThiessenUtils.zentrumSegmentSegment((Line2D)
                                                site1.Position, (Line2D)
                                                site2.Position,
                                                (Point2D)site3.Position, cNeuerKnoten2.Position);
                            }
                            else
                            {
                                // Test auf Segmentschnitt
                                point2d1 = ThiessenUtils.GetSegmentCenter((Line2D)site1.Position, site3.Position,
                                                                   site2.Position, node.Position, edge.Position);
                            }
                        }
                    }            // else 
                } // end if site1.IsLineSite()
                else
                { //site geht zwischen zwei punkten site3 und site2
                    //DREIECKSZENTRUM
                    point2d1 = ThiessenUtils.GetCentroid((Point2D)site1.Position, site3.Position, site2.Position,
                        node.Position, edge.Position);
                }
            }

            // When no formula produced a point, the node goes to whichever end of the edge has the
            // smaller deviation, with its radius measured to site1.
            if (cNeuerKnoten == null) //falls nicht erzeugt wegen Nullkante etc.
            {
                if (point2d1 != null)
                {
                    cNeuerKnoten = new Node(site3, site2, site1, point2d1,
                        ThiessenUtils.SqrtOfDistance(point2d1, site3.Position));
                }
                else
                {
                    Point2D cpoint2d2 = edge.Nodes[0].Position;
                    Point2D cpoint2d3 = edge.Nodes[1].Position;

                    double d1 = ThiessenUtils.GetDeviation(cpoint2d2, site3.Position, site2.Position, site1.Position);
                    double d2 = ThiessenUtils.GetDeviation(cpoint2d3, site3.Position, site2.Position, site1.Position);
                    if (d2 < d1)
                    {
                        cpoint2d2 = cpoint2d3;
                    }
                    cNeuerKnoten = new Node(site3, site2, site1, cpoint2d2,
                        ThiessenUtils.SqrtOfDistance(cpoint2d2, site1.Position));
                }
            }
            NodeList.Add(cNeuerKnoten);
            if (temporary)
            {
                cNeuerKnoten.SetTemporary(TempNodes);
            }
            return cNeuerKnoten;
        }

        //******************************************************************************
        //Loescht Knoten die nicht mehr referenziert werden, solche Knoten muessen nicht 
        //mehr gesichert werden
        //******************************************************************************
        private bool knotenLoeschen(Node cknoten, bool temporary)
        {
            // A node that still has edges is refused, so callers remove its edges first.
            if (cknoten.TotalEdges() > 0)
            {
                return false;
            }
            NodeList.Remove(cknoten);
            // In temporary mode a permanent node is saved for rollback, and a temporary one is
            // dropped and cleared.
            if (temporary)
            {
                if (!cknoten.GetIsTemporary())
                {
                    SaveNodes.Add(cknoten);
                }
                else
                {
                    TempNodes.Remove(cknoten);
                    cknoten.Clear();
                }
            }
            else
            {
                cknoten.Clear();
            }
            return true;
        }

        //******************************************************************************
        //Fuegt die Kante zwischen den eingebenden Knoten ein!
        //Es koennen 6 moegliche Einfuegungen auftreten
        //Nachbedingung: Kanten sind beide Erzeugt, Wenn nicht werden die Knoten geloescht
        //und neues site...nichts eintrat...
        //Ist jedoch eine Operation fehlgeschlagen Abbruch Destructor zu ende geloest...
        //Zweier Kanten von den neuen Referenen muessen die sites auch neu sein!! da obere etc
        //******************************************************************************
        private bool kanteEinfuegen(Edge ckante, Node cknoten, Node cknoten1, Edge ckante1,
            Site csite, Site csite1, bool temporary)
        {
            // Both nodes need a free slot, meaning at most two edges, since nodes hold up to
            // three.
            if (cknoten == null)
            {
                return false;
            }
            if (cknoten.TotalEdges() > 2)
            {
                return false;
            }
            if (cknoten1 == null)
            {
                return false;
            }
            if (cknoten1.TotalEdges() > 2)
            {
                return false;
            }
            bool success = true;
            // Nodes sharing the same Position object are coincident and get a null-edge variant.
            if ((object)cknoten.Position == (object)cknoten1.Position)
            {
                success = this.kanteEinfuegenNullkante(ckante, cknoten, cknoten1, ckante1,
                    csite, csite1, temporary);
            }
            else
            {
                // Nearly coincident nodes, point-point pairs and line-line pairs get a straight
                // edge. A point with a line gets a boundary edge when the point is the line's
                // endpoint, otherwise a parabola.
                if (ThiessenUtils.Distance(cknoten.Position, cknoten1.Position) <= ThiessenUtils.Epsilon)
                {
                    success = this.kanteEinfuegenLinie(ckante, cknoten, cknoten1, ckante1,
                        csite, csite1, temporary);
                }
                else
                {
                    if (csite.IsPointSite() && csite1.IsPointSite())
                    {
                        success = this.kanteEinfuegenLinie(ckante, cknoten, cknoten1, ckante1,
                            csite, csite1, temporary);
                    }
                    else if (csite.IsLineSite() && csite1.IsLineSite())
                    {
                        success = this.kanteEinfuegenLinie(ckante, cknoten, cknoten1, ckante1,
                            csite, csite1, temporary);
                    }
                    else if (csite.IsPointSite() && csite1.IsLineSite())
                    {
                        if (csite1.ContainsAsEndSite(csite))
                        {
                            success = this.kanteEinfuegenSegmentrand(ckante, cknoten, cknoten1, ckante1,
                                csite, csite1, temporary);
                        }
                        else
                        {
                            success = this.InsertParabolicEdge(ckante, cknoten, cknoten1, ckante1, csite, csite1, temporary);
                        }
                    }
                    else if (csite.IsLineSite() && csite1.IsPointSite())
                    {
                        if (csite.ContainsAsEndSite(csite1))
                        {
                            success = this.kanteEinfuegenSegmentrand(ckante, cknoten, cknoten1, ckante1,
                                csite1, csite, temporary);
                        }
                        else
                        {
                            success = this.InsertParabolicEdge(ckante, cknoten, cknoten1, ckante1, csite1, csite, temporary);
                        }
                    }
                    else
                    {
                        success = false;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Unpacks two branches and checks their nodes before delegating.
        /// </summary>
        private bool kanteEinfuegen(Branch cast, Branch cast1, Site csite, Site csite1, bool temporary)
        {
            if (cast == null)
            {
                return false;
            }
            if (cast.Node == null)
            {
                return false;
            }
            if (cast.Node.TotalEdges() > 2)
            {
                return false;
            }
            if (cast1 == null)
            {
                return false;
            }
            if (cast1.Node == null)
            {
                return false;
            }
            if (cast1.Node.TotalEdges() > 2)
            {
                return false;
            }
            return this.kanteEinfuegen(cast.Edge, cast.Node, cast1.Node, cast1.Edge, csite, csite1, temporary);
        }

        private bool kanteEinfuegenLinie(Edge ckante, Node cknoten,
            Node cknoten1, Edge ckante1, Site csite, Site csite1, bool temporary)
        {
            bool success = true;
            // The edge is registered only after SetPosition succeeds.
            Edge cNeueKante = new Edge(csite, csite1, cknoten, cknoten1);//new frist creation always outside the if!!
            success = cNeueKante.SetPosition(new Line2D(cknoten.Position, cknoten1.Position));
            if (!success)
            {
                return false;
            }
            EdgeList.Add(cNeueKante);
            if (temporary)
            {
                cNeueKante.SetTemporary(TempEdges);
            }
            // A null neighbour edge means the node has no edges yet. Otherwise the new edge goes
            // right after the neighbour edge in the node's cyclic order.
            if (temporary)
            {
                if (ckante == null)
                {
                    cknoten.SetEdgeReferencesTemporary(cNeueKante, null, null);
                }
                else
                {
                    cknoten.SetEdgeReferencesTemporary(ckante, cNeueKante, cknoten.GetNextEdge(ckante));
                }
                if (ckante1 == null)
                {
                    cknoten1.SetEdgeReferencesTemporary(cNeueKante, null, null);
                }
                else
                {
                    cknoten1.SetEdgeReferencesTemporary(cNeueKante, ckante1, cknoten1.GetNextEdge(ckante1));
                }
            }
            else//(temporary)
            {
                if (ckante == null)
                {
                    cknoten.SetEdgeReferences(cNeueKante, (Edge)null, (Edge)null);
                }
                else
                {
                    cknoten.SetEdgeReferences(ckante, cNeueKante, cknoten.GetNextEdge(ckante));
                }
                if (ckante1 == null)
                {
                    cknoten1.SetEdgeReferences(cNeueKante, (Edge)null, (Edge)null);
                }
                else
                {
                    cknoten1.SetEdgeReferences(cNeueKante, ckante1, cknoten1.GetNextEdge(ckante1));
                }
            }

            // For a free point site, the entry stays on ckante when both neighbour edges already
            // border it; otherwise the entry moves to the new edge.
            if (csite.IsFreePoint())
            {
                if (ckante.ContainsSite(csite) && ckante1.ContainsSite(csite))
                {
                    if (temporary)
                    {
                        csite.SetBranchTemporary(ckante, cknoten);
                    }
                    else
                    {
                        csite.SetBranch(ckante, cknoten);
                    }
                }
                else
                {
                    if (temporary)
                    {
                        csite.SetBranchTemporary(cNeueKante, cknoten);
                    }
                    else
                    {
                        csite.SetBranch(cNeueKante, cknoten);
                    }
                }
            }

            if (csite1.IsFreePoint())
            {

                if (ckante.ContainsSite(csite1) && ckante1.ContainsSite(csite1))
                {
                    if (temporary)
                    {
                        csite1.SetBranchTemporary(ckante, cknoten);
                    }
                    else
                    {
                        csite1.SetBranch(ckante, cknoten);
                    }
                }
                else
                {
                    if (temporary)
                    {
                        csite1.SetBranchTemporary(cNeueKante, cknoten);
                    }
                    else
                    {
                        csite1.SetBranch(cNeueKante, cknoten);
                    }
                }
            }
            return success;
        }

        private bool InsertParabolicEdge(Edge edge1, Node node1, Node node2, Edge edge2, Site site1, Site site2, bool temporary)
        {
            var success = true;
            // One arc means a single parabolic edge. Two arcs mean the apex lies between the nodes
            // and needs its own node.
            Parabola2D[] cparabola2d = Parabola2D.CreateSemiParabolas(
                ((Line2D)site2.Position).Start, ((Line2D)site2.Position).End,
                (Point2D)site1.Position, node1.Position, node2.Position);
            Edge cNeueKante = null;
            switch (cparabola2d.Length)
            {
                case 1:
                    cNeueKante = new Edge(site1, site2, node1, node2);
                    success = cNeueKante.SetPosition(cparabola2d[0]);
                    if (!success)
                    {
                        return false;
                    }
                    EdgeList.Add(cNeueKante);
                    if (temporary)
                    {
                        cNeueKante.SetTemporary(TempEdges);
                    }

                    if (temporary)
                    {
                        if (edge1 == null)
                        {
                            node1.SetEdgeReferencesTemporary(cNeueKante, null, null);
                        }
                        else
                        {
                            node1.SetEdgeReferencesTemporary(edge1, cNeueKante,
                                node1.GetNextEdge(edge1));
                        }
                        if (edge2 == null)
                        {
                            node2.SetEdgeReferencesTemporary(cNeueKante, null, null);
                        }
                        else
                        {
                            node2.SetEdgeReferencesTemporary(cNeueKante, edge2, node2.GetNextEdge(edge2));
                        }
                    }
                    else
                    {
                        if (edge1 == null)
                        {
                            node1.SetEdgeReferences(cNeueKante, (Edge)null, (Edge)null);
                        }
                        else
                        {
                            node1.SetEdgeReferences(edge1, cNeueKante,
                                node1.GetNextEdge(edge1));
                        }
                        if (edge2 == null)
                        {
                            node2.SetEdgeReferences(cNeueKante, (Edge)null, (Edge)null);
                        }
                        else
                        {
                            node2.SetEdgeReferences(cNeueKante, edge2, node2.GetNextEdge(edge2));
                        }
                    }
                    break;
                //End switch
                case 2:
                    // The apex node's radius is the square root of the arc's Radius.
                    Point2D cpoint2d = cparabola2d[0].GetParabolaTopPoint();
                    double dParabelradius = cparabola2d[0].Radius;
                    Node cZusatzKnoten = new Node(site1, site2, cpoint2d, Math.Sqrt(dParabelradius));
                    cNeueKante = new Edge(site1, site2, node1, cZusatzKnoten);
                    var cNeueKante1 = new Edge(site1, site2, node2, cZusatzKnoten);

                    // The arc whose End is nearer node1 goes to node1's edge.
                    if (ThiessenUtils.Distance(node1.Position, cparabola2d[0].End) <
                        ThiessenUtils.Distance(node2.Position, cparabola2d[0].End))
                    {
                        cNeueKante.SetPosition(cparabola2d[0]);
                        cNeueKante1.SetPosition(cparabola2d[1]);
                    }
                    else
                    {
                        cNeueKante.SetPosition(cparabola2d[1]);
                        cNeueKante1.SetPosition(cparabola2d[0]);
                    }
                    EdgeList.Add(cNeueKante);
                    EdgeList.Add(cNeueKante1);
                    NodeList.Add(cZusatzKnoten);
                    if (temporary)
                    {
                        cNeueKante.SetTemporary(TempEdges);
                        cNeueKante1.SetTemporary(TempEdges);
                        cZusatzKnoten.SetTemporary(TempNodes);
                        if (edge1 == null)
                        {
                            node1.SetEdgeReferencesTemporary(cNeueKante, null, null);
                        }
                        else
                        {
                            node1.SetEdgeReferencesTemporary(edge1, cNeueKante,
                                node1.GetNextEdge(edge1));
                        }
                        if (edge2 == null)
                        {
                            node2.SetEdgeReferencesTemporary(cNeueKante1, null, null);
                        }
                        else
                        {
                            node2.SetEdgeReferencesTemporary(cNeueKante1, edge2, node2.GetNextEdge(edge2));
                        }
                        cZusatzKnoten.SetEdgeReferencesTemporary(cNeueKante, cNeueKante1, null);
                    }
                    else
                    {
                        if (edge1 == null)
                        {
                            node1.SetEdgeReferences(cNeueKante, (Edge)null, (Edge)null);
                        }
                        else
                        {
                            node1.SetEdgeReferences(edge1, cNeueKante,
                                node1.GetNextEdge(edge1));
                        }
                        if (edge2 == null)
                        {
                            node2.SetEdgeReferences(cNeueKante1, (Edge)null, (Edge)null);
                        }
                        else
                        {
                            node2.SetEdgeReferences(cNeueKante1, edge2, node2.GetNextEdge(edge2));
                        }
                        cZusatzKnoten.SetEdgeReferences(cNeueKante, cNeueKante1, (Edge)null);
                    }
                    break;
                //cparabola2d.Length == 2##
                default:
                    success = false;
                    break;
            }
            // Entry update for the point site, as in kanteEinfuegenLinie.
            if (site1.IsFreePoint())
            {
                if (edge1.ContainsSite(site1) && edge2.ContainsSite(site1))
                {
                    if (temporary)
                    {
                        site1.SetBranchTemporary(edge1, node1);
                    }
                    else
                    {
                        site1.SetBranch(edge1, node1);
                    }
                }
                else if (temporary)
                {
                    site1.SetBranchTemporary(cNeueKante, node1);
                }
                else
                {
                    site1.SetBranch(cNeueKante, node1);
                }
            }
            return success;
        }

        private bool kanteEinfuegenSegmentrand(Edge ckante, Node cknoten, Node cknoten1, Edge ckante1,
            Site csite, Site csite1, bool temporary)
        {
            bool success = true;
            // The new node sits on the point site, the endpoint of the line, with radius 0. Two
            // edges run from it to the given nodes.
            Node cNeuerKnoten = new Node(csite, csite1, (Point2D)csite.Position, 0.0);
            Edge cNeueKante = new Edge(csite, csite1, cNeuerKnoten, cknoten);
            Edge cNeueKante1 = new Edge(csite, csite1, cNeuerKnoten, cknoten1);

            // Edges shorter than Epsilon get no geometry (null position).
            if (ThiessenUtils.Epsilon < ThiessenUtils.Distance(cNeuerKnoten.Position, cknoten.Position))
            {
                success = cNeueKante.SetPosition(new Line2D(cNeuerKnoten.Position, cknoten.Position));
            }
            else
            {
                success = cNeueKante.SetPosition(null);
            }
            if (success)
            {
                if (ThiessenUtils.Epsilon < ThiessenUtils.Distance(cNeuerKnoten.Position, cknoten1.Position))
                {
                    success = cNeueKante1.SetPosition(new Line2D(cNeuerKnoten.Position, cknoten1.Position));
                }
                else
                {
                    success = cNeueKante1.SetPosition(null);
                }
            }
            if (!success)
            {
                return false;
            }
            NodeList.Add(cNeuerKnoten);
            EdgeList.Add(cNeueKante);
            EdgeList.Add(cNeueKante1);
            if (temporary)
            {
                //Ich habe null verwendet, fuer den abstand zwischen Site und Knoten, da die Elterelemente
                //
                cNeuerKnoten.SetTemporary(TempNodes);
                cNeueKante.SetTemporary(TempEdges);
                cNeueKante1.SetTemporary(TempEdges);
                cNeuerKnoten.SetEdgeReferencesTemporary(cNeueKante, cNeueKante1, null);
                //die alten Kante einktuppig auf alten Referneze	
                if (ckante == null)
                {
                    cknoten.SetEdgeReferencesTemporary(cNeueKante, null, null);
                }
                else
                {
                    cknoten.SetEdgeReferencesTemporary(ckante, cNeueKante,
                        cknoten.GetNextEdge(ckante));
                }
                if (ckante1 == null)
                {
                    cknoten1.SetEdgeReferencesTemporary(cNeueKante1, null, null);
                }
                else
                {
                    cknoten1.SetEdgeReferencesTemporary(cNeueKante1, ckante1,
                        cknoten1.GetNextEdge(ckante1));
                }
            }
            else
            {
                //Ich habe null verwendet, fuer den abstand zwischen Site und Knoten, da die Elterelemente
                //
                cNeuerKnoten.SetEdgeReferences(cNeueKante, cNeueKante1, (Edge)null);
                //die alten Kante einktuppig auf alten Referneze	
                if (ckante == null)
                {
                    cknoten.SetEdgeReferences(cNeueKante, (Edge)null, (Edge)null);
                }
                else
                {
                    cknoten.SetEdgeReferences(ckante, cNeueKante,
                        cknoten.GetNextEdge(ckante));
                }
                if (ckante1 == null)
                {
                    cknoten1.SetEdgeReferences(cNeueKante1, (Edge)null, (Edge)null);
                }
                else
                {
                    cknoten1.SetEdgeReferences(cNeueKante1, ckante1,
                        cknoten1.GetNextEdge(ckante1));
                }
            }


            // Entries move to the new node for the site that both neighbour edges border.
            if (ckante.ContainsSite(csite) && ckante1.ContainsSite(csite))
            {
                if (temporary)
                {
                    csite.SetBranchTemporary(cNeueKante, cNeuerKnoten);
                    csite1.SetBranchTemporary(cNeueKante1, cNeuerKnoten);
                }
                else
                {
                    csite.SetBranch(cNeueKante, cNeuerKnoten);
                    csite1.SetBranch(cNeueKante1, cNeuerKnoten);
                }
            }
            else if (ckante.ContainsSite(csite1) && ckante1.ContainsSite(csite1))
            {
                if (temporary)
                {
                    csite.SetBranchTemporary(cNeueKante1, cNeuerKnoten);
                    csite1.SetBranchTemporary(cNeueKante, cNeuerKnoten);
                }
                else
                {
                    csite.SetBranch(cNeueKante1, cNeuerKnoten);
                    csite1.SetBranch(cNeueKante, cNeuerKnoten);
                }
            }
            return success;
        }


        /// <summary>
        /// Fuegt in ein Punkte Site eine Kante ein, falls es zwei unterschiedlichen Sites von
        /// der Site zwischen den beiden Punkten liegen, wird eine Nullkante erzeugt.!
        /// ==> 4 Faelle:
        /// </summary>
        private bool kanteEinfuegenNullkante(Edge ckante, Node cknoten, Node cknoten1,
            Edge ckante1, Site csite, Site csite1, bool temporary)
        {
            // For coincident nodes, a point site that is an endpoint of the other site yields a
            // crossing with the point site first. Otherwise a straight edge is used.
            if (csite.ContainsAsEndSite(csite1))
            {
                return this.kanteEinfuegenKreuzung(ckante, cknoten, cknoten1, ckante1,
                    csite1, csite, temporary);
            }
            else
            {
                if (csite1.ContainsAsEndSite(csite))
                {
                    return this.kanteEinfuegenKreuzung(ckante, cknoten, cknoten1, ckante1,
                        csite, csite1, temporary);
                }
                else
                {
                    bool success = this.kanteEinfuegenLinie(ckante, cknoten, cknoten1, ckante1, csite,
                        csite1, temporary);
                    return success;
                }
            }
        }

        private bool kanteEinfuegenKreuzung(Edge ckante, Node cknoten, Node cknoten1, Edge ckante1,
            Site csite, Site csite1, bool temporary)
        {
            bool success = true;
            // Same layout as kanteEinfuegenSegmentrand, but both edges are zero-length from the
            // start.
            Node cNeuerKnoten = new Node(csite, csite1, (Point2D)csite.Position, 0.0);
            Edge cNeueKante = new Edge(csite, csite1, cNeuerKnoten, cknoten);
            Edge cNeueKante1 = new Edge(csite, csite1, cNeuerKnoten, cknoten1);
            success = cNeueKante.SetPosition(null);
            if (success)
            {
                success = cNeueKante1.SetPosition(null);
            }
            if (!success)
            {
                return false;
            }
            NodeList.Add(cNeuerKnoten);
            EdgeList.Add(cNeueKante);
            EdgeList.Add(cNeueKante1);
            if (temporary)
            {
                cNeuerKnoten.SetTemporary(TempNodes);
                cNeueKante.SetTemporary(TempEdges);
                cNeueKante1.SetTemporary(TempEdges);
                cNeuerKnoten.SetEdgeReferencesTemporary(cNeueKante, cNeueKante1, null);
                cknoten.SetEdgeReferencesTemporary(ckante, cNeueKante,
                    cknoten.GetNextEdge(ckante));
                cknoten1.SetEdgeReferencesTemporary(cNeueKante1, ckante1,
                    cknoten1.GetNextEdge(ckante1));
            }
            else
            {
                cNeuerKnoten.SetEdgeReferences(cNeueKante, cNeueKante1, (Edge)null);
                cknoten.SetEdgeReferences(ckante, cNeueKante,
                    cknoten.GetNextEdge(ckante));
                cknoten1.SetEdgeReferences(cNeueKante1, ckante1,
                    cknoten1.GetNextEdge(ckante1));
            }
            // Entry updates pick the site both neighbour edges border. When neither qualifies,
            // entries stay unchanged.
            if (temporary)
            {
                if (ckante.ContainsSite(csite) && ckante1.ContainsSite(csite))
                {
                    csite.SetBranchTemporary(cNeueKante, cNeuerKnoten);
                    csite1.SetBranchTemporary(cNeueKante1, cNeuerKnoten);
                }
                else if (ckante.ContainsSite(csite1) && ckante1.ContainsSite(csite1))
                {
                    csite.SetBranchTemporary(cNeueKante1, cNeuerKnoten);
                    csite1.SetBranchTemporary(cNeueKante, cNeuerKnoten);
                }
            }
            else
            {
                if (ckante.ContainsSite(csite) && ckante1.ContainsSite(csite))
                {
                    csite.SetBranch(cNeueKante, cNeuerKnoten);
                    csite1.SetBranch(cNeueKante1, cNeuerKnoten);
                }
                else
                {
                    if (ckante.ContainsSite(csite1) && ckante1.ContainsSite(csite1))
                    {
                        csite.SetBranch(cNeueKante1, cNeuerKnoten);
                        csite1.SetBranch(cNeueKante, cNeuerKnoten);
                    }

                }
            }
            return success;
        }

        private bool kanteLoeschen(Edge ckante, bool temporary)
        {
            bool success = true;
            // The edge must have two distinct end nodes. Each one drops its reference before the
            // edge leaves EdgeList.
            Node cEndPunkt = ckante.GetEndNode();
            Node cEndPunkt1 = ckante.GetOppositeNode(cEndPunkt);
            if (cEndPunkt == null)
            {
                return false;
            }
            if (cEndPunkt1 == null)
            {
                return false;
            }
            if (cEndPunkt == cEndPunkt1)
            {
                return false;
            }
            if (temporary)
            {
                cEndPunkt.LockEdgeReferencesTemporary(ckante);
                cEndPunkt1.LockEdgeReferencesTemporary(ckante);
            }
            else
            {
                cEndPunkt.LockEdgeReferences(ckante);
                cEndPunkt1.LockEdgeReferences(ckante);
            }
            if (success)
            {
                EdgeList.Remove(ckante);
                // In temporary mode a permanent edge is saved for rollback, and a temporary one is
                // dropped and cleared.
                if (temporary)
                {
                    if (!ckante.IsTemporary())
                    {
                        SaveEdges.Add(ckante);
                    }
                    else
                    {
                        TempEdges.Remove(ckante);
                        ckante.Clear();
                    }
                }
                else
                {
                    ckante.Clear();
                }
            }
            return success;
        }



        /// Splittet eine Kante
        /// ################# ACHTUNG falls  wird die Kante geloescht !!!!
        /// #################
        /// Es wird ein zusaetzlicher Rand eingefuegt, die Referenzkopieren...Minuend
        /// 
        private Node SplitEdge(Edge edge, Point2D point, bool temporary)
        {
            if (edge == null || point == null)
            {
                return null;
            }
            // The new node lies between the edge's two sites, with its radius measured to the
            // first site.
            Site site = edge.GetFirstSite();
            Site cSecondsite = edge.GetOppositeSite(site);
            Node node = edge.GetEndNode();
            Node cSecondbknoten = edge.GetOppositeNode(node);
            double dvonSites = ThiessenUtils.SqrtOfDistance(point, site.Position);
            Node cKnoteneinfuegen = new Node(site, cSecondsite, point, dvonSites);
            Edge cEdge, castkante;
            // Temporarily the edge is copied and the original saved. A parabola is copied in depth
            // so endpoint changes do not alter the saved original.
            if (temporary)
            {///wichtig bei temporary muss saves temp kopiert werden!!!!
                cEdge = edge.Copy();

                //Die alte Kante ist an allem schuld muss einfach removet werden
                //und sei es REFERENZEN
                if (!edge.IsTemporary())
                {
                    SaveEdges.Add(edge);
                }
                if (edge.Position is Parabola2D)
                {
                    cEdge.Position = ((Parabola2D)edge.Position).Copy();
                }
            }
            else
            {
                cEdge = edge;
            }
            // After the split cEdge runs from node to the new node and castkante from the new node
            // to cSecondbknoten. Example: (0,0) to (10,0) split at (4,0) gives (4,0)-(0,0) and
            // (4,0)-(10,0).
            castkante = cEdge.Copy();
            if (temporary)
            {
                cEdge.ReplaceNodeReferences(cSecondbknoten, cKnoteneinfuegen);
                castkante.ReplaceNodeReferences(node, cKnoteneinfuegen);
                cEdge.SetTemporary(TempEdges);
                castkante.SetTemporary(TempEdges);
                node.ReplaceEdgeReferenceTemporary(edge, cEdge);
                cSecondbknoten.ReplaceEdgeReferenceTemporary(edge, castkante);

                site.ReplaceEdgesTemporary(edge, cEdge);
                cSecondsite.ReplaceEdgesTemporary(edge, cEdge);
                cKnoteneinfuegen.SetTemporary(TempNodes);
                cKnoteneinfuegen.SetEdgeReferencesTemporary(cEdge, castkante, null);
            }
            else
            {
                cSecondbknoten.ReplaceEdgeReferences(edge, castkante);

                cEdge.ReplaceNodeReferences(cSecondbknoten, cKnoteneinfuegen);
                castkante.ReplaceNodeReferences(node, cKnoteneinfuegen);
                cKnoteneinfuegen.SetEdgeReferences(cEdge, castkante, (Edge)null);

            }
            if (cEdge.IsSegment())
            {
                if (temporary)
                {
                    cEdge.Position = new Line2D(point, node.Position);
                }
                else
                {
                    ((Line2D)cEdge.Position).SetLine(point, node.Position);
                }
                castkante.Position = new Line2D(point, cSecondbknoten.Position);
            }
            else if (cEdge.IsParabola())
            {
                castkante.Position = ((Parabola2D)edge.Position).Copy();
                ((Parabola2D)cEdge.Position).ReplaceEndPoint(cSecondbknoten.Position, point);
                ((Parabola2D)castkante.Position).ReplaceEndPoint(node.Position, point);
            }
            // An entry that started at cSecondbknoten along cEdge moves to the new node, since
            // cEdge no longer reaches cSecondbknoten.
            if (temporary)
            {
                if (site.GetEdge() == cEdge && site.GetEdgeNode() == cSecondbknoten)
                {
                    site.SetBranchTemporary(cEdge, cKnoteneinfuegen);
                }
                if (cSecondsite.GetEdge() == cEdge && cSecondsite.GetEdgeNode() == cSecondbknoten)
                {
                    cSecondsite.SetBranchTemporary(cEdge, cKnoteneinfuegen);
                }
            }
            else
            {
                if (site.GetEdge() == cEdge && site.GetEdgeNode() == cSecondbknoten)
                {
                    site.SetBranch(cEdge, cKnoteneinfuegen);
                }
                if (cSecondsite.GetEdge() == cEdge && cSecondsite.GetEdgeNode() == cSecondbknoten)
                {
                    cSecondsite.SetBranch(cEdge, cKnoteneinfuegen);
                }
            }
            NodeList.Add(cKnoteneinfuegen);
            EdgeList.Add(castkante);
            // In temporary mode the original is replaced in EdgeList by its copy.
            if (temporary)
            {
                EdgeList.Remove(edge);
                if (edge.IsTemporary())
                {
                    TempEdges.Remove(edge);
                }

                EdgeList.Add(cEdge);
            }
            return cKnoteneinfuegen;
        }

        /// <summary>
        /// indert oder ersetzt eine Kante....
        /// und den roten Knoten ersetzen...
        /// </summary>
        private bool IsEdgeModified(Edge ckante, Node cknoten, Node cknoten1, bool temporary)
        {
            bool success = true;
            // Temporarily a permanent edge is saved and swapped for a temporary copy, and the
            // changes below apply to the copy.
            if (temporary)
            {
                //check for is
                if (!ckante.IsTemporary())
                {
                    SaveEdges.Add(ckante);
                    Edge cEdge = ckante.ReplaceTemporary();
                    cEdge.SetTemporary(TempEdges);
                    EdgeList.Remove(ckante);
                    EdgeList.Add(cEdge);
                    ckante = cEdge;
                }
            }
            // The end at cknoten moves to cknoten1, and the geometry follows: a null edge
            // collapses onto cknoten1, a parabola's endpoint is replaced, and a segment is redrawn
            // from its other end.
            ckante.ReplaceNodeReferences(cknoten, cknoten1);
            if (ckante.IsNullEdge())
            {
                ckante.Position = new Line2D(cknoten1.Position, cknoten1.Position);
            }
            else if (ckante.IsParabola())
            {
                success = ((Parabola2D)ckante.Position).ReplaceEndPoint(cknoten.Position, cknoten1.Position);
            }
            else if (ckante.IsSegment())
            {
                Point2D cpoint2d = ckante.GetOppositeNode(cknoten1).Position;
                if (temporary)
                {
                    ckante.Position = new Line2D(cpoint2d, cknoten1.Position);
                }
                else
                {
                    ((Line2D)ckante.Position).SetLine(cpoint2d, cknoten1.Position);
                }
            }
            // The old node drops the edge, and the new node gets it as its only edge.
            // kanteEinfuegen adds its other edges later.
            if (success)
            {
                if (temporary)
                {
                    cknoten.LockEdgeReferencesTemporary(ckante);
                }
                else
                {
                    cknoten.LockEdgeReferences(ckante);
                }
            }
            if (success)
            {
                cknoten1.SetEdgeReferences(ckante, (Edge)null, (Edge)null);
            }
            return success;
        }

        private Node knotenTeilen(Node cknoten, Edge ckante, bool temporary)
        {
            // The new node copies cknoten's position and the edge's two sites. A new edge joins
            // cknoten to it, and ckante is moved to end at the new node.
            Node cNeuerK = new Node(ckante.Sites[0], ckante.Sites[1], cknoten.Position);
            Edge cNeueKante = new Edge(ckante.Sites[0], ckante.Sites[1], cknoten, cNeuerK);
            cNeuerK.SetEdgeReferences(ckante, cNeueKante, (Edge)null);
            // Links the new node between cknoten and ckante, as a temporary change if temporary is set.
            cknoten.ReplaceEdgeReferences(ckante, cNeueKante, temporary);//temporaer auf erstkante und Außenverknüpfung doppelt moeglich
            ckante.ReplaceNodeReferences(cknoten, cNeuerK);

            EdgeList.Add(cNeueKante);
            NodeList.Add(cNeuerK);
            if (temporary)
            {
                TempEdges.Add(cNeueKante);
                TempNodes.Add(cNeuerK);
            }


            // For each site whose entry node was cknoten, the entry moves to the new node: along
            // ckante if that was the entry edge, otherwise along the new edge.
            Site csite = ckante.Sites[0];
            if (csite.GetEdgeNode() == cknoten)
            {
                if (csite.GetEdge() == ckante)
                {
                    if (temporary)
                    {
                        csite.SetBranchTemporary(ckante, cNeuerK);
                    }
                    else
                    {
                        csite.SetBranch(ckante, cNeuerK);
                    }
                }
                else
                {
                    if (temporary)
                    {
                        csite.SetBranchTemporary(cNeueKante, cNeuerK);
                    }
                    else
                    {
                        csite.SetBranch(cNeueKante, cNeuerK);
                    }
                }
            }
            csite = ckante.Sites[1];
            if (csite.GetEdgeNode() == cknoten)
            {
                if (csite.GetEdge() == ckante)
                {
                    if (temporary)
                    {
                        csite.SetBranchTemporary(ckante, cNeuerK);
                    }
                    else
                    {
                        csite.SetBranch(ckante, cNeuerK);
                    }
                }
                else
                {
                    if (temporary)
                    {
                        csite.SetBranchTemporary(cNeueKante, cNeuerK);
                    }
                    else
                    {
                        csite.SetBranch(cNeueKante, cNeuerK);
                    }
                }
            }
            return cNeuerK;
        }

        /// Markierungen aufheben alle lokalen Kanten loeschen
        private void DeleteMarking()
        {
            // Clears every lock and visit mark in the whole diagram, so a failed pass leaves no
            // marks behind.
            if (SiteList != null)
            {
                foreach (var site in SiteList)
                {
                    site.SetUnlocked();
                }
            }
            if (NodeList != null)
            {
                foreach (var node in NodeList)
                {
                    node.UnsetVisitedAndDeleted();
                }
            }
        }

        /// <summary>
        /// Baut ein neues Voronoi-Diagremm auf. geschieht bei Fatalfehler einer Teiloperation
        /// Kontrollabbruch durch exception, keine Nachste operation bei einem schon crash
        /// </summary>
        public bool NewConstruction()
        {
            // Builds a full copy by replay. On success its lists replace the current ones, and
            // save and temp data is emptied. On failure the current lists are kept.
            InternalVoronoiDiagram cNeuesDiagramm = InternalVoronoiDiagram.Copy(this);
            if (cNeuesDiagramm != null)
            {
                this.SiteList = cNeuesDiagramm.SiteList;
                NodeList = cNeuesDiagramm.NodeList;
                EdgeList = cNeuesDiagramm.EdgeList;
                this.ElementList = cNeuesDiagramm.ElementList;
                if (SaveSites != null)
                    SaveSites.Clear();
                if (SaveEdges != null)
                    SaveEdges.Clear();
                if (SaveNodes != null)
                    SaveNodes.Clear();
                if (TempSites != null)
                    TempSites.Clear();
                if (TempEdges != null)
                    TempEdges.Clear();
                if (TempNodes != null)
                    TempNodes.Clear();
                if (TempElements != null)
                    TempElements.Clear();
                HasCrashed = false;
            }
            return cNeuesDiagramm != null;
        }

        /// Es wird versucht eine exakte Kopie des Voronoi-Diagram - Objectes
        /// ein neuer Objekt wird angelegt
        private static InternalVoronoiDiagram Copy(InternalVoronoiDiagram cvoronoidiagrammls)
        {
            // Copy starts from an empty diagram with the same box. HasCrashed suppresses nested
            // rebuilds during the replay.
            var cvoronoidiagrammls1 = new InternalVoronoiDiagram(cvoronoidiagrammls.XMin, cvoronoidiagrammls.YMin,
                cvoronoidiagrammls.XMax, cvoronoidiagrammls.YMax);
            cvoronoidiagrammls1.HasCrashed = true;

            cvoronoidiagrammls1.IsGrupping = cvoronoidiagrammls.IsGrupping;

            // Elements are replayed in ElementList order, skipping temporary ones. Points use
            // PastePoint and segments use InsertSegment; any failure returns null.
            foreach (var element in cvoronoidiagrammls.ElementList)
            {
                if (cvoronoidiagrammls.TempElements == null || !cvoronoidiagrammls.TempElements.Contains(element))
                {
                    Element cElement;
                    if (element.Points[1] == null)
                    {
                        cElement = cvoronoidiagrammls1.PastePoint(element.Points[0]);
                    }
                    else
                    {
                        cElement = cvoronoidiagrammls1.InsertSegment(element.Points[0], element.Points[1]);
                    }
                    if (cElement == null)
                    {
                        return null;
                    }
                }
            }

            return cvoronoidiagrammls1;
        }

        /// <summary>
        /// Aktualisiert die Grenzen Xmin, Xmax, Ymin, Ymax des Voronoidiagraams
        /// </summary>
        private void neueGrenzen(double d, double d1)
        {
            // The box grows on all sides by 100 times the largest overshoot, truncated to an
            // integer. Example: XMin 0 and x = -0.5 gives 50, so the box grows by 50 on every
            // side. An overshoot of 0.004 gives 0.4, truncated to 0, and the box stays unchanged.
            int i = 0;
            if (d < XMin)
                i = (int)(100 * (XMin - d));
            if (d > XMax)
                i = Math.Max(i, (int)(100 * (d - XMax)));
            if (d1 < YMin)
                i = Math.Max(i, (int)(100 * (YMin - d1)));
            if (d1 > YMax)
                i = Math.Max(i, (int)(100 * (d1 - YMax)));
            if (i == 0) return;
            XMin = XMin - i;
            YMin = YMin - i;
            XMax = XMax + i;
            YMax = YMax + i;
            this.NewConstruction();
        }

        /// <summary>
        /// Prüft ob die Edge im linken oder rechten Bereich des Segmentes liegt,
        /// dabei ist das Populaer segemnt der Point2D2d
        /// dabei wird Edge in endnodes unterschieden
        /// </summary>
        private Node linkerEndknoten(Edge ckante, Point2D point2d)
        {
            // Negative orientation of the point against node 0 to node 1 picks node 0, positive
            // picks node 1, and collinear gives null.
            int i = ThiessenUtils.GetPointToSegmentOrientation(ckante.Nodes[0].Position, ckante.Nodes[1].Position, point2d);
            Node cknoten;
            if (i < 0)
            {
                cknoten = ckante.Nodes[0];
            }
            else
                if (i > 0)
                {
                    cknoten = ckante.Nodes[1];
                }
                else
                {
                    cknoten = null;
                }
            return cknoten;
        }

        /// <summary>
        /// Bestimmt die neue Site und testet dabei auch ob der alte leer gemacht wird
        /// dazu muss der Knoten bestimmnt sein und die Kanteninformation
        /// </summary>
        private Site siteDifferenz(Node cknoten, Edge ckante)
        {
            // Returns the first of the node's sites that the edge does not border, which for a
            // three-site node is the one opposite the edge.
            for (int i = 0; i < 3; i++)
            {
                if (cknoten.Sites[i] != null && !ckante.ContainsSite(cknoten.Sites[i]))
                {
                    return cknoten.Sites[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Gibt den Zustand des Diagramms aus
        /// </summary>
        private void STATUS()
        {
            // Writes the full state dump to Trace.
            Trace.WriteLine("****************************");
            Trace.WriteLine("STATUS");
            Trace.WriteLine("****************************");
            Trace.WriteLine(this.StatusString());
        }

        private String StatusString()
        {
            // Counts first, then each list. Temp and save lists print only when they exist.
            String status = "";
            status += "....\n";
            status += " Status des Voronoi-Diagramms: \n";
            status += "...\n";
            status += "Anzahl Elemente: " + this.ElementList.Count + "\n";
            status += "Anzahl  Sites  : " + this.SiteList.Count + "\n";
            status += "Anzahl Knoten  : " + NodeList.Count + "\n";
            status += "Anzahl Kanten  : " + EdgeList.Count + "\n";
            status += "\n";
            status += " Die Elemente : \n";
            for (int i = 0; i < this.ElementList.Count; i++)
            {
                Element celement = this.ElementList[i];
                status += Element.toString(celement);
            }
            status += " --------------\n";
            status += " Die Sites : \n";
            for (int j = 0; j < this.SiteList.Count; j++)
            {
                Site site = this.SiteList[j];
                status += Site.ToString(site);
            }
            status += " --------------\n";
            status += " Die Knoten : \n";
            for (int k = 0; k < NodeList.Count; k++)
            {
                Node node = NodeList[k];
                status += Node.ToString(node);
            }
            status += " --------------\n";
            status += " Die Kanten : \n";
            for (int l = 0; l < EdgeList.Count; l++)
            {
                Edge cedge = EdgeList[l];
                status += Edge.ToString(cedge);
            }
            status += " =====================\n";
            status += " Die tempor\\344ren Listen ";
            status += " ======================\n";
            status += " -----------------\n";
            status += " Die tempElemente : ";
            if (TempElements != null)
            {
                status += TempElements.Count + "\n";
                status += " -----------------\n";

                for (int j = 0; j < TempElements.Count; j++)
                {
                    Element element1 = TempElements[j];
                    status += Element.toString(element1);
                }

            }
            else
                status += " -------------- \n";
            status += " --------------\n";
            status += " Die tempSites : ";
            if (TempSites != null)
            {
                status += TempSites.Count + "\n";
                status += " --------------\n";

                for (int j = 0; j < TempSites.Count; j++)
                {
                    Site site1 = TempSites[j];
                    status += Site.ToString(site1);
                }

            }
            else
                status += " -------------- \n";
            status += " --------------\n";
            status += " Die tempKnoten : ";
            if (TempNodes != null)
            {
                status += TempNodes.Count + "\n";
                status += " --------------\n";

                for (int j = 0; j < TempNodes.Count; j++)
                {
                    Node node1 = TempNodes[j];
                    status += Node.ToString(node1);
                }

            }
            else
                status += " -------------- \n";
            status += " --------------\n";
            status += " Die tempKanten : ";
            if (TempEdges != null)
            {
                status += TempEdges.Count + "\n";
                status += " --------------\n";

                for (int j = 0; j < TempEdges.Count; j++)
                {
                    Edge edge = TempEdges[j];
                    status += Edge.ToString(edge);
                }
            }
            else
                status += " -------------- \n";
            /////#################
            status += " =====================\n";
            status += " Die Sicherungslisten ";
            status += " ======================\n";
            status += " Die SaveSites : ";
            if (SaveSites != null)
            {
                status += SaveSites.Count + "\n";

                for (int j = 0; j < SaveSites.Count; j++)
                {
                    Site site1 = SaveSites[j];
                    status += Site.ToString(site1);
                }

            }
            else
                status += " -------------- \n";
            status += " --------------\n";
            status += " Die SaveKnoten : ";
            if (SaveNodes != null)
            {
                status += SaveNodes.Count + "\n";

                for (int j = 0; j < SaveNodes.Count; j++)
                {
                    Node node1 = SaveNodes[j];
                    status += Node.ToString(node1);
                }

            }
            else
                status += " -------------- \n";
            status += " --------------\n";

            status += " Die SaveKanten : ";
            if (SaveEdges != null)
            {
                status += SaveEdges.Count + "\n";
                for (int j = 0; j < SaveEdges.Count; j++)
                {
                    Edge edge = SaveEdges[j];
                    status += Edge.ToString(edge);
                }
            }
            else
                status += " -------------- \n";

            return status;
        }

        private void SiteSTATUS()
        {
            // A shorter dump limited to the site lists, written straight to Trace.
            String status = "";
            status += "....\n";
            status += " \\334berblick \\374ber die Sites: \\n";
            status += "...\n";
            status += "Anzahl Elemente: " + this.ElementList.Count + "\n";
            status += "Anzahl  Sites  : " + this.SiteList.Count + "\n";
            status += "Anzahl Knoten  : " + NodeList.Count + "\n";
            status += "Anzahl Kanten  : " + EdgeList.Count + "\n";
            status += "\n";
            status += " --------------\n";
            status += " Die Sites : \n";
            for (int j = 0; j < this.SiteList.Count; j++)
            {
                Site site = this.SiteList[j];
                status += Site.ToString(site);
            }
            status += " --------------\n";
            status += " Die tempSites : ";
            if (TempSites != null)
            {
                status += TempSites.Count + "\n";
                status += " --------------\n";

                for (int j = 0; j < TempSites.Count; j++)
                {
                    Site site1 = TempSites[j];
                    status += Site.ToString(site1);
                }

            }
            else
                status += " -------------- \n";
            status += " -------------- \n";
            status += " Die Sicherungslisten ";
            status += " ======================\n";
            status += " Die SaveSites : ";
            if (SaveSites != null)
            {
                status += SaveSites.Count + "\n";

                for (int j = 0; j < SaveSites.Count; j++)
                {
                    Site site1 = SaveSites[j];
                    status += Site.ToString(site1);
                }

            }
            else
                status += " -------------- \n";
            status += " -------------- \n";
            Trace.WriteLine(status);
        }
    }
}
