/*
 * Represents one input element of the diagram, either a point or a segment, and links it to the
 * diagram through an Edge/Node pair. Position holds a Point2D for a point site or a Line2D for a
 * segment site. A segment site keeps its two end point sites in EndSite, and each end site counts
 * in SegmentCount how many segments use it. While the diagram is being changed, a site can be made
 * temporary: SetTemporary stores a copy, the *Temporary methods save the old Edge/Node, and
 * EndTemporary then either discards the site or restores it and registers it again.
 */
using System;
using System.Collections.Generic;

namespace Thiessen.Core.Linear.AddAlgorithm {
    internal class Site {
        /// <summary>
        /// Each constructor increments this static counter and takes the new value as Id. Ids
        /// therefore start at 1 and are shared by every site, copies included.
        /// </summary>
        public static int SITE_ID_COUNTER;
        
        public int Id { get; set; }
        public Element Archetype { get; set; }
        public int GroupIndex { get; set; }
        /// <summary>
        /// Holds either a Point2D or a Line2D. IsPointSite, IsLineSite and Distance test its
        /// runtime type, and after Clear it is null, so neither type test passes.
        /// </summary>
        public Object Position { get; set; }
        /// <summary>
        /// For segment sites this holds the start and end point sites. For point sites both entries
        /// stay null.
        /// </summary>
        public Site[] EndSite { get; set; }
        /// <summary>
        /// Counts the segment sites that use this site as an endpoint. The segment constructors
        /// raise it on both ends; Clear and ReplaceEndSites lower it.
        /// </summary>
        private int SegmentCount { get; set; }
        
        public Edge Edge { get; set; }
        private Node Node { get; set; }
        /// <summary>
        /// The Edge/Node in force before a temporary change. SetzeZeigerZurueck restores them, and
        /// a null SaveEdge means nothing is saved.
        /// </summary>
        private Node SaveNode { get; set; }
        private Edge SaveEdge { get; set; }
        private bool IsEmpty { get; set; }
        private bool IsLocked { get; set; }
        private bool IsTemporary { get; set; }

        public Site() {
            Archetype = null;
            GroupIndex = 0;
            EndSite = new Site[2];
            Archetype = null;
            GroupIndex = 0;
            Position = new Point2D(0.0D, 0.0D);
            EndSite[0] = null;
            EndSite[1] = null;
            SegmentCount = 0;
            IsEmpty = true;
            IsLocked = false;
            IsTemporary = false;
            Edge = null;
            Node = null;
            SaveEdge = null;
            SaveNode = null;
            SITE_ID_COUNTER++;
            Id = SITE_ID_COUNTER;
        }

        /// <summary>
        /// When the element is not null, the site takes its group index from the element and
        /// registers itself through AddSite.
        /// </summary>
        public Site(Element celement, Point2D point2D) {
            Archetype = null;
            GroupIndex = 0;
            EndSite = new Site[2];
            Archetype = celement;
            if (celement != null) GroupIndex = celement.Gruppenindex();
            Position = point2D;
            EndSite[0] = null;
            EndSite[1] = null;
            SegmentCount = 0;
            IsEmpty = true;
            IsLocked = false;
            IsTemporary = false;
            Edge = null;
            Node = null;
            SaveEdge = null;
            SaveNode = null;
            if (celement != null) celement.AddSite(this);
            SITE_ID_COUNTER++;
            Id = SITE_ID_COUNTER;
        }

        public Site(Element celement, Point2D point2D, bool temporary) {
            Archetype = null;
            GroupIndex = 0;
            EndSite = new Site[2];
            if (celement != null) {
                Archetype = celement;
                GroupIndex = celement.Gruppenindex();
            }
            Position = point2D;
            EndSite[0] = null;
            EndSite[1] = null;
            SegmentCount = 0;
            IsEmpty = true;
            IsLocked = false;
            IsTemporary = temporary;
            Edge = null;
            Node = null;
            SaveEdge = null;
            SaveNode = null;
            if (celement != null) celement.AddSite(this);
            SITE_ID_COUNTER++;
            Id = SITE_ID_COUNTER;
        }

        /// <summary>
        /// Builds a segment site whose Line2D runs between the positions of the two end sites. Both
        /// end sites must be point sites, or the casts throw. Each end site gains one segment
        /// count.
        /// </summary>
        public Site(Element celement, Site startSite, Site endSite) {
            Archetype = null;
            GroupIndex = 0;
            EndSite = new Site[2];
            if (celement != null) {
                Archetype = celement;
                GroupIndex = celement.Gruppenindex();
            }
            Position = new Line2D((Point2D)startSite.Position, (Point2D)endSite.Position);
            EndSite[0] = startSite;
            EndSite[1] = endSite;
            SegmentCount = 0;
            startSite.SegmentCount++;
            endSite.SegmentCount++;
            IsLocked = false;
            IsTemporary = false;
            IsEmpty = true;
            Edge = null;
            Node = null;
            SaveEdge = null;
            SaveNode = null;
            if (celement != null) celement.AddSite(this);
            SITE_ID_COUNTER++;
            Id = SITE_ID_COUNTER;
        }

        public Site(Element celement, Site startSite, Site endSite, bool temporary) {
            Archetype = null;
            GroupIndex = 0;
            EndSite = new Site[2];
            if (celement != null) {
                Archetype = celement;
                GroupIndex = celement.Gruppenindex();
            }
            Position = new Line2D(
                (Point2D) startSite.Position, 
                (Point2D) endSite.Position);
            EndSite[0] = startSite;
            EndSite[1] = endSite;
            SegmentCount = 0;
            startSite.SegmentCount++;
            endSite.SegmentCount++;
            IsLocked = false;
            IsTemporary = temporary;
            IsEmpty = true;
            Edge = null;
            Node = null;
            SaveEdge = null;
            SaveNode = null;
            if (celement != null) celement.AddSite(this);
            SITE_ID_COUNTER++;
            Id = SITE_ID_COUNTER;
        }

        /// <summary>
        /// Detaches the site from the diagram and from its elements. It lowers the segment count on
        /// each referenced endpoint and removes itself from the archetype and from each of the
        /// archetype's component elements. IsTemporary is left as it was.
        /// </summary>
        public void Clear() {
            Edge = null;
            Node = null;
            SaveEdge = null;
            SaveNode = null;
            Position = null;
            IsEmpty = true;
            IsLocked = false;
            SegmentCount = 0;
            if (EndSite[0] != null) {
                EndSite[0].SegmentCount--;
                EndSite[0] = null;
            }
            if (EndSite[1] != null) {
                EndSite[1].SegmentCount--;
                EndSite[1] = null;
            }
            GroupIndex = 0;
            if (Archetype != null) {
                foreach (Element element in Archetype.ComponentElement)
                    element.RemoveSite(this);
                Archetype.RemoveSite(this);
                Archetype = null;
            }
        }

        /// <summary>
        /// Makes the snapshot stored by SetTemporary. It uses the parameterless constructor, so the
        /// copy takes a fresh Id and is not registered with the element. A segment gets a new
        /// Line2D with the same Start and End, while a point position object is shared. The copy
        /// reuses the endpoint references without raising their segment counts.
        /// </summary>
        private Site Copy() {
            var csite = new Site{
                                    GroupIndex = GroupIndex,
                                    Archetype = Archetype
            };
        
            if (IsPointSite())
                csite.Position = Position;
            else
                csite.Position = new Line2D(((Line2D)Position).Start, ((Line2D)Position).End);
            csite.EndSite[0] = EndSite[0];
            csite.EndSite[1] = EndSite[1];
            csite.SegmentCount = SegmentCount;
            csite.Node = Node;
            csite.Edge = Edge;
            csite.SaveNode = SaveNode;
            csite.SaveEdge = SaveEdge;
            csite.IsEmpty = IsEmpty;
            csite.IsLocked = false;
            csite.IsTemporary = false;
            return csite;
        }

        /// <summary>
        /// Ignores the call when either argument is null. Otherwise it repoints the site and
        /// recomputes IsEmpty by walking the edges around the node.
        /// </summary>
        public void SetBranch(Edge edge, Node node) {
            if (edge == null || node == null) return;
            Edge = edge;
            Node = node;
            CheckIfSiteIsEmpty(this);
        }

        /// <summary>
        /// Saves the current pointers only when nothing is saved yet, so repeated temporary changes
        /// keep the first state. The save happens even if the new edge or node is null and nothing
        /// else changes.
        /// </summary>
        public void SetBranchTemporary(Edge edge, Node node) {
            if (SaveEdge == null) {
                SaveEdge = Edge;
                SaveNode = Node;
            }
            if (edge == null || node == null) return;
            Edge = edge;
            Node = node;
            CheckIfSiteIsEmpty(this);
        }

        /// <summary>
        /// Takes IsEmpty from the caller instead of recomputing it with CheckIfSiteIsEmpty.
        /// </summary>
        public void SetBranch(Edge edge, Node node, bool isEmpty) {
            if (edge == null) return;
            if (node == null) return;
            Edge = edge;
            Node = node;
            IsEmpty = isEmpty;
        }

        /// <summary>
        /// Acts only when ckante is the current edge. Temporary sites skip the save because
        /// EndTemporary discards them rather than restoring them.
        /// </summary>
        public void ReplaceEdgesTemporary(Edge ckante, Edge ckante1) {
            if (ckante == Edge) {
                if (!IsTemporary && SaveEdge == null) {
                    SaveEdge = Edge;
                    SaveNode = Node;
                }
                Edge = ckante1;
            }
        }

        public void SetUnlocked() { IsLocked = false; }

        public void SetLocked() { IsLocked = true; }

        /// <summary>
        /// Replaces endpoint csite with point site csite1 and rebuilds the existing Line2D from the
        /// new end positions. One segment count moves from the old end site to the new one. Nothing
        /// happens if csite is null, csite1 is not a point site, or csite is neither endpoint. If
        /// csite is both endpoints, only EndSite[0] is replaced.
        /// </summary>
        public void ReplaceEndSites(Site csite, Site csite1) {
            if (csite == null) return;
            if (!csite1.IsPointSite()) return;
            if (EndSite[0] == csite) {
                EndSite[0] = csite1;
                ((Line2D)Position).SetLine((Point2D)csite1.Position,(Point2D)EndSite[1].Position);
                csite.SegmentCount--;
                csite1.SegmentCount++;
            }
            else if (EndSite[1] == csite) {
                EndSite[1] = csite1;
                ((Line2D)Position).SetLine((Point2D)EndSite[0].Position, (Point2D)csite1.Position);
                csite.SegmentCount--;
                csite1.SegmentCount++;
            }
        }

        /// <summary>
        /// Acts only on the first call. It stores a copy of the current state in saveSites, adds
        /// this site to tempSites and marks it temporary. Later calls do nothing until
        /// LockTemporary clears the flag.
        /// </summary>
        public void SetTemporary(List<Site> saveSites, List<Site> tempSites) {
            if (!IsTemporary) {
                Site csite = Copy();
                saveSites.Add(csite);
                tempSites.Add(this);
                IsTemporary = true;
            }
        }

        /// <summary>
        /// Restores the Edge/Node saved by SetBranchTemporary or ReplaceEdgesTemporary and empties
        /// the save slots. It does nothing when no edge was saved.
        /// </summary>
        public void SetzeZeigerZurueck() {
            if (SaveEdge != null) {
                Edge = SaveEdge;
                Node = SaveNode;
                SaveEdge = null;
                SaveNode = null;
            }
        }

        /// <summary>
        /// Keeps the current state: the saved pointers are dropped instead of restored, and the
        /// temporary and lock flags are cleared.
        /// </summary>
        public void LockTemporary() {
            SaveEdge = null;
            SaveNode = null;
            IsTemporary = false;
            IsLocked = false;
        }

        /// <summary>
        /// Updates only sites whose Archetype is this exact element instance, and only when the
        /// group index has changed.
        /// </summary>
        public void SetGroupIndex(Element celement) {
            if (Archetype != celement) return;
            if (GroupIndex == celement.Gruppenindex()) return;
            GroupIndex = celement.Gruppenindex();
        }

        /// <summary>
        /// Ends the temporary phase for one site. Both branches walk the ring of edges around the
        /// site: from its Edge and Node, they step with GetNextEdge and GetOppositeNode until the
        /// start edge comes back. A temporary site has its edge references removed and node
        /// references locked, then leaves siteList and is cleared. A kept site gets its saved
        /// pointers restored, its endpoint counts raised, its references re-added, and IsEmpty
        /// recomputed, and it is appended to siteList. Clear nulls Archetype, so the final AddSite
        /// only runs for kept sites.
        /// </summary>
        public static void EndTemporary(Site csite, List<Site> siteList) {
            if (csite == null) return;
            var ckante = csite.Edge;
            var ckante1 = csite.Edge;
            var cknoten = csite.Node;
            if (csite.IsTemporary) {
                if (ckante != null) {
                    do {
                        ckante1.RemoveSiteReference(csite);
                        cknoten.LockSiteReference(csite);
                        ckante1 = cknoten.GetNextEdge(ckante1);
                        cknoten = ckante1.GetOppositeNode(cknoten);
                    }
                    while (ckante1 != ckante);
                }
                siteList.Remove(csite);
                csite.Clear();
            }
            else {
                csite.SetzeZeigerZurueck();
                
                if (csite.EndSite[0] != null) csite.EndSite[0].SegmentCount++;
                if (csite.EndSite[1] != null) csite.EndSite[1].SegmentCount++;
                
                ckante = csite.Edge;
                ckante1 = csite.Edge;
                cknoten = csite.Node;
                do {
                    ckante1.AddSiteReference(csite);
                    cknoten.SetSiteReference(csite);
                    ckante1 = cknoten.GetNextEdge(ckante1);
                    cknoten = ckante1.GetOppositeNode(cknoten);
                }
                while (ckante1 != ckante);
                CheckIfSiteIsEmpty(csite);
                siteList.Add(csite);
            }
            if (csite.Archetype != null) csite.Archetype.AddSite(csite);
        }

        public bool IsPointSite() {
            if (Position == null || !(Position is Point2D)) return false;
            return true;
        }

        /// <summary>
        /// True only for a point site that no segment uses as an endpoint.
        /// </summary>
        public bool IsFreePoint() {
            if (SegmentCount != 0 || Position == null || !(Position is Point2D)) return false;
            return true;
        }

        public bool IsLineSite() {
            if (Position == null || !(Position is Line2D)) return false;
            return true;
        }

        public bool GetIsLocked() { return IsLocked; }

        public bool IsEmptySite() { return IsEmpty; }

        /// <summary>
        /// One or more segments end at this site.
        /// </summary>
        public bool IsEndpoint() { return SegmentCount > 0; }

        /// <summary>
        /// Two or more segments share this point.
        /// </summary>
        public bool IsCrossing() { return SegmentCount > 1; }

        public bool GetIsTemporary() { return IsTemporary; }

        private int GetSegmentCount() { return SegmentCount; }

        public int GetGroupIndex() { return GroupIndex; }

        public Edge GetEdge() { return Edge; }

        public Node GetEdgeNode() { return Node; }

        /// <summary>
        /// Negative results are markers: -2 for a null query point and -1 for a site without a
        /// position. FindNearestSite skips these. Both position types go to ThiessenUtils.Distance,
        /// and any other type gives 0.
        /// </summary>
        public double Distance(Point2D point2D) {
            if (point2D == null) return -2D;
            if (Position == null) return -1D;
            if (Position is Point2D)
                return ThiessenUtils.Distance(point2D, Position);
            if (Position is Line2D)
                return ThiessenUtils.Distance(point2D, Position);
            return 0.0D;
        }

        public bool ContainsAsEndSite(Site csite) {
            if (IsPointSite()) return false;
            if (csite == null) return false;
            if (EndSite[0] == csite || EndSite[1] == csite) return true;
            return false;
        }

        public Site GetOppositeEndSite(Site csite) {
            if (csite == EndSite[0]) return EndSite[1];
            if (csite == EndSite[1]) return EndSite[0];
            return null;
        }

        /// <summary>
        /// Returns the point site that two sites share, or null. For a segment and a point, it
        /// returns the point if it is an endpoint of the segment. For two segments, it returns the
        /// first endpoint of the other site that this segment also has. For two point sites, it
        /// returns the site only if both are the same site.
        /// </summary>
        public Site GetSharedSite(Site site) {
            if (site == null) return null;
            if (IsLineSite())
            {
                if (site.IsPointSite()) {
                    if (ContainsAsEndSite(site)) return site;
                }else {
                    if (ContainsAsEndSite(site.EndSite[0])) return site.EndSite[0];
                    if (ContainsAsEndSite(site.EndSite[1])) return site.EndSite[1];
                }

            }else if (site.IsLineSite()) {
                if (site.ContainsAsEndSite(this)) return this;
            }else if (site == this) return site;
            return null;
        }

        /// <summary>
        /// The site starts out empty; without a Node it stays empty. The walk first checks
        /// site.Node and then steps around the edges as EndTemporary does. The site becomes
        /// non-empty once a visited node reports a positive GetSqrtDistanceToSites. The walk also
        /// ends when the start edge returns, or when a step reaches an edge not containing the
        /// site, which resets ckante1 to the start edge.
        /// </summary>
        public static void CheckIfSiteIsEmpty(Site site) {
            var ckante = site.Edge;
            var ckante1 = ckante;
            var cknoten = site.Node;
            site.IsEmpty = true;
            if (site.Node == null) return;
            do {
                if (cknoten.GetSqrtDistanceToSites() > 0.0D) site.IsEmpty = false;
                else {
                    ckante1 = cknoten.GetNextEdge(ckante1);
                    cknoten = ckante1.GetOppositeNode(cknoten);
                    if (!ckante1.ContainsSite(site)) ckante1 = ckante;
                }
            }
            while (site.IsEmpty && ckante1 != ckante);
        }

        /// <summary>
        /// Builds debug text: id, archetype id, coordinates with segment count or endpoint ids,
        /// edge and node ids, and group index. A second line shows the temporary flag and saved
        /// pointers when any is set. The node id is printed whenever Edge is set.
        /// </summary>
        public static string ToString(Site site) {
            var s = "Nr. " + site.Id;
            if (site.Archetype != null)
                s = s + " <" + site.Archetype.Id + ">   ( ";
            else
                s += " <--->   ( ";
            if (site.IsPointSite()) {
                s = s + ((Point2D)site.Position).GetX() + " , " + ((Point2D)site.Position).GetY() + " )   ,Anzahl Segmente : " +
                    site.GetSegmentCount();
            }
            if (site.IsLineSite()) {
                s = s + "Endsites : " + site.EndSite[0].Id + "," + site.EndSite[1].Id;
            }
            if (site.Edge == null) s += "KANTE ----";
            if (site.Edge != null) s = s + " KANTE  " + site.Edge.Id;
            if (site.Edge == null) s += "KNOTEN ----";
            if (site.Edge != null) s = s + " KNOTEN  " + site.Node.Id;
            s = s + "   Gruppe  " + site.GroupIndex;
            s += "\n";
            if (site.IsTemporary || site.SaveEdge != null || site.SaveNode != null) {
                s += "~~~~~~ ";
                if (site.IsTemporary)
                    s += " TEMP ";
                else
                    s += " .... ";
                if (site.SaveEdge != null)
                    s = s + " SaveKante : " + site.SaveEdge.Id + " ,";
                else
                    s += "\tSaveKante : ---, ";
                if (site.SaveNode != null)
                    s = s + " SaveKnoten : " + site.SaveNode.Id + " ,";
                else
                    s += "\tSaveKnoten : ---, ";
                s += "\n";
            }
            return s;
        }
    }
}
