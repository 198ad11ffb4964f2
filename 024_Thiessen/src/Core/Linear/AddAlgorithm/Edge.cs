/*
 * Models one diagram edge as two end nodes and the two sites it separates. Position holds the edge
 * geometry, and Type says whether the edge is a null edge, a straight line, a stripe line or a
 * parabola. The constructors and SetPosition derive Type from the sites and the geometry, and
 * ReplaceNodeReferences can later collapse an edge to a null edge. A temporary protocol lets an
 * insertion step try changes first: SetTemporary registers the edge, then LockTemporary commits it
 * with its nodes and sites, or EndTemporary discards it and rolls the nodes and sites back. Left
 * and right line data can be attached and reoriented against the edge.
 */
using System;
using System.Collections.Generic;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    internal class Edge
    {
        /// <summary>
        /// Shared by all Edge instances; every constructor increments it before reading it, so the
        /// first edge gets Id 1. It has a public setter, so callers can reset it between runs.
        /// </summary>
        public static int EdgeIdCounter { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Holds a Line2D, a Parabola2D or null; it is typed as object, so callers check the
        /// runtime type or Type before casting.
        /// </summary>
        public object Position { get; set; }
        public EdgeType Type { get; set; }
        /// <summary>
        /// True from SetTemporary until LockTemporary or EndTemporary.
        /// </summary>
        public bool Temp { get; set; }
        /// <summary>
        /// Slots 0 and 1 are the two end nodes; both slots always exist but may hold null.
        /// </summary>
        public Node[] Nodes { get; set; }
        /// <summary>
        /// The two sites this edge separates; a slot becomes null after RemoveSiteReference, Clear
        /// or EndTemporary.
        /// </summary>
        public Site[] Sites { get; set; }

        /// <summary>
        /// Creates an unattached null edge with a fresh Id; Copy starts from this and then fills
        /// every field.
        /// </summary>
        public Edge()
        {
            this.Temp = false;
            this.Nodes = new Node[2];
            this.Sites = new Site[2];
            Edge.EdgeIdCounter++;
            this.Id = Edge.EdgeIdCounter;
            this.Position = null;
            this.Type = EdgeType.NullEdge;
            this.Nodes[0] = null;
            this.Nodes[1] = null;
            this.Sites[0] = null;
            this.Sites[1] = null;
        }
        /// <summary>
        /// Derives Type from the end nodes and sites but sets Position only for straight lines;
        /// stripe and parabola edges keep Position null until SetPosition is called. startNode and
        /// endNode must not be null, since their Position is read.
        /// </summary>
        public Edge(Site startSite, Site endSite, Node startNode, Node endNode)
        {
            this.Temp = false;
            this.Nodes = new Node[2];
            this.Sites = new Site[2];
            Edge.EdgeIdCounter++;
            this.Id = Edge.EdgeIdCounter;
            this.Temp = false;
            this.Sites[0] = startSite;
            this.Sites[1] = endSite;
            this.Nodes[0] = startNode;
            this.Nodes[1] = endNode;

            // This is an identity check only: two distinct point objects with equal coordinates do
            // not make a null edge here, whereas ReplaceNodeReferences also compares their
            // distance with Epsilon.
            if (ReferenceEquals(startNode.Position, endNode.Position))
            {
                this.Type = EdgeType.NullEdge;
            }
            else
            {
                // Two point sites or two line sites give a straight bisector, so Position is the
                // segment between the two node positions.
                if (startSite.IsPointSite() && endSite.IsPointSite())
                {
                    this.Type = EdgeType.Line;
                    this.Position = new Line2D(startNode.Position, endNode.Position);
                }
                else if (startSite.IsLineSite() && endSite.IsLineSite())
                {
                    this.Type = EdgeType.Line;
                    this.Position = new Line2D(startNode.Position, endNode.Position);
                }
                else if (startSite.ContainsAsEndSite(endSite))
                {
                    this.Type = EdgeType.StripeLine;
                }
                else if (endSite.ContainsAsEndSite(startSite))
                {
                    this.Type = EdgeType.StripeLine;
                }
                else
                {
                    this.Type = EdgeType.Parabol;
                }
            }
        }
        /// <summary>
        /// Takes the geometry from the caller instead of building it; a null obj makes a null edge
        /// whatever the sites are.
        /// </summary>
        public Edge(Site startSite, Site endSite, Node startNode, Node endNode, object obj)
        {
            Temp = false;
            Nodes = new Node[2];
            Sites = new Site[2];
            Edge.EdgeIdCounter++;
            Id = Edge.EdgeIdCounter;
            Temp = false;
            Sites[0] = startSite;
            Sites[1] = endSite;
            Nodes[0] = startNode;
            Nodes[1] = endNode;
            if (obj == null)
            {
                this.Position = null;
                this.Type = EdgeType.NullEdge;
            }
            else
            {
                this.Position = obj;
                // Order matters: a parabola wins first, and the end-site check runs before the
                // Line2D check. So a Line2D between a line site and its own end site becomes
                // StripeLine, not Line.
                if (obj is Parabola2D)
                {
                    this.Type = EdgeType.Parabol;
                }
                else if (startSite.ContainsAsEndSite(endSite))
                {
                    this.Type = EdgeType.StripeLine;
                }
                else if (endSite.ContainsAsEndSite(startSite))
                {
                    this.Type = EdgeType.StripeLine;
                }
                else if (obj is Line2D)
                {
                    this.Type = EdgeType.Line;
                }
            }
        }
        /// <summary>
        /// Drops all node, site and geometry references but leaves Type, Temp and Id as they are.
        /// </summary>
        public void Clear()
        {
            this.Nodes[0] = null;
            this.Nodes[1] = null;
            this.Sites[0] = null;
            this.Sites[1] = null;
            this.Position = null;
        }
        /// <summary>
        /// Builds a new edge with a new Id that shares the same node and site objects but owns its
        /// own geometry. Line segments are rebuilt from their end points and parabolas are copied
        /// through Parabola2D.Copy. A null edge receives a Line2D between its node positions while
        /// keeping Type NullEdge. LeftLine, RightLine and their ids are not copied.
        /// </summary>
        public Edge Copy()
        {
            Edge edge = new Edge();
            if (IsNullEdge())
            {
                edge.Position = new Line2D(this.Nodes[0].Position, this.Nodes[1].Position);
            }
            else
            {
                if (IsSegment())
                {
                    edge.Position = new Line2D(((Line2D)this.Position).Start, ((Line2D)this.Position).End);
                }
                else
                {
                    if (IsParabola())
                    {
                        edge.Position = ((Parabola2D)this.Position).Copy();
                    }
                }
            }
            edge.Type = this.Type;
            edge.Temp = this.Temp;
            edge.Nodes[0] = this.Nodes[0];
            edge.Nodes[1] = this.Nodes[1];
            edge.Sites[0] = this.Sites[0];
            edge.Sites[1] = this.Sites[1];
            return edge;
        }
        /// <summary>
        /// Uses the same classification as the five-argument constructor, taken from the stored
        /// sites, so both Sites slots must be set when obj is not a Parabola2D. The result is
        /// always true.
        /// </summary>
        public bool SetPosition(object obj)
        {
            if (obj == null)
            {
                this.Position = null;
                this.Type = EdgeType.NullEdge;
            }
            else
            {
                this.Position = obj;
                if (obj is Parabola2D)
                {
                    this.Type = EdgeType.Parabol;
                }
                else if (this.Sites[0].ContainsAsEndSite(this.Sites[1]))
                {
                    this.Type = EdgeType.StripeLine;
                }
                else if (this.Sites[1].ContainsAsEndSite(this.Sites[0]))
                {
                    this.Type = EdgeType.StripeLine;
                }
                else if (obj is Line2D)
                {
                    this.Type = EdgeType.Line;
                }
            }
            return true;
        }
        /// <summary>
        /// Swaps node1 for node2 in whichever end slot holds node1; nothing happens if either node
        /// is null or node1 is not an end. If the swap leaves both ends on the same point object or
        /// closer than ThiessenUtils.Epsilon, Type becomes NullEdge while Position stays unchanged.
        /// </summary>
        public void ReplaceNodeReferences(Node node1, Node node2)
        {
            if ((node1 != null) && (node2 != null))
            {
                int nodeIndex = GetNodeIndex(node1);
                if (nodeIndex >= 0)
                {
                    this.Nodes[nodeIndex] = node2;
                    if ((ReferenceEquals(this.Nodes[0].Position, this.Nodes[1].Position)) || (ThiessenUtils.Distance(this.Nodes[0].Position, this.Nodes[1].Position) < ThiessenUtils.Epsilon))
                    {
                        this.Type = EdgeType.NullEdge;
                    }
                }
            }
        }
        /// <summary>
        /// Replaces csite with csite1 in the slot that holds it, unless the other slot already
        /// holds csite1, which keeps both sides of the edge from naming the same site. Slot 0 is
        /// checked first, and if neither slot holds csite nothing changes.
        /// </summary>
        public void ReplaceSiteReferences(Site csite, Site csite1)
        {
            if ((ReferenceEquals(this.Sites[0], csite)) && (!ReferenceEquals(this.Sites[1], csite1)))
            {
                this.Sites[0] = csite1;
            }
            else
            {
                if ((ReferenceEquals(this.Sites[1], csite)) && (!ReferenceEquals(this.Sites[0], csite1)))
                    this.Sites[1] = csite1;
            }
        }
        /// <summary>
        /// The first call flags the edge and adds it to tempEdges; later calls while the flag is
        /// set add it only if the list no longer contains it.
        /// </summary>
        public void SetTemporary(List<Edge> tempEdges)
        {
            if (Temp)
            {
                if (!tempEdges.Contains(this))
                {
                    tempEdges.Add(this);
                    return;
                }
            }
            else
            {
                tempEdges.Add(this);
                this.Temp = true;
            }
        }
        /// <summary>
        /// Clears only the first slot that holds csite; AddSiteReference refills the first empty
        /// slot, so a freed slot is reused.
        /// </summary>
        public void RemoveSiteReference(Site csite)
        {
            if (ReferenceEquals(Sites[0], csite))
            {
                this.Sites[0] = null;
                return;
            }
            if (ReferenceEquals(Sites[1], csite))
            {
                this.Sites[1] = null;
                return;
            }
        }
        /// <summary>
        /// If both slots are already filled, the call does nothing.
        /// </summary>
        public void AddSiteReference(Site csite)
        {
            if (this.Sites[0] == null)
            {
                this.Sites[0] = csite;
                return;
            }
            if (this.Sites[1] == null)
            {
                this.Sites[1] = csite;
                return;
            }
        }
        /// <summary>
        /// Commits the temporary state of this edge and then of its nodes and sites; all four
        /// references must be non-null here.
        /// </summary>
        public void LockTemporary()
        {
            this.Temp = false;
            this.Nodes[0].LockTemporary();
            this.Nodes[1].LockTemporary();
            this.Sites[0].LockTemporary();
            this.Sites[1].LockTemporary();
        }
        /// <summary>
        /// Leaves this edge untouched and makes its nodes and sites refer to a copy through their
        /// temporary replacement methods, so the change can still be rolled back. The copy is
        /// returned for further edits.
        /// </summary>
        public Edge ReplaceTemporary()
        {
            Edge edge = Copy();
            Nodes[0].ReplaceEdgeReferenceTemporary(this, edge);
            Nodes[1].ReplaceEdgeReferenceTemporary(this, edge);
            Sites[0].ReplaceEdgesTemporary(this, edge);
            Sites[1].ReplaceEdgesTemporary(this, edge);
            return edge;
        }
        /// <summary>
        /// Ends the temporary phase for one edge. A temporary edge is discarded: its nodes run
        /// RallbackToSavedEdges and its sites run SetzeZeigerZurueck before the references are
        /// cleared, and it is removed from edgeList. An edge that was not flagged temporary is
        /// appended to edgeList instead.
        /// </summary>
        public static void EndTemporary(Edge edge, List<Edge> edgeList)
        {
            if (edge.Temp)
            {
                edge.Position = null;
                if (edge.Nodes[0] != null)
                {
                    edge.Nodes[0].RallbackToSavedEdges();
                }
                if (edge.Nodes[1] != null)
                {
                    edge.Nodes[1].RallbackToSavedEdges();
                }
                edge.Nodes[0] = null;
                edge.Nodes[1] = null;
                if (edge.Sites[0] != null)
                {
                    edge.Sites[0].SetzeZeigerZurueck();
                }
                if (edge.Sites[1] != null)
                {
                    edge.Sites[1].SetzeZeigerZurueck();
                }
                edge.Sites[0] = null;
                edge.Sites[1] = null;
                edgeList.Remove(edge);
                return;
            }
            edgeList.Add(edge);
        }
        /// <summary>
        /// StripeLine edges count as segments too, so callers cast Position to Line2D for both
        /// types.
        /// </summary>
        public bool IsSegment()
        {
            return (this.Type == EdgeType.Line) || (this.Type == EdgeType.StripeLine);
        }
        public bool IsParabola()
        {
            return this.Type == EdgeType.Parabol;
        }
        public object GetPosition()
        {
            return Position;
        }
        public bool IsNullEdge()
        {
            return Type == EdgeType.NullEdge;
        }
        public bool IsTemporary()
        {
            return Temp;
        }
        public Node GetEndNode()
        {
            return this.Nodes[0];
        }
        public Site GetFirstSite()
        {
            return this.Sites[0];
        }
        /// <summary>
        /// Stripe edges are always internal. Any other edge is internal when both sites exist and
        /// their Archetype elements share the same nonzero group index; 0 marks an ungrouped
        /// element. Example: group indexes 3 and 3 give true, while 3 and 4, or 0 and 0, give
        /// false.
        /// </summary>
        public bool IsInternal()
        {
            if (IsLineStripeEdge())
            {
                return true;
            }
            else
            {
                if (((Sites[0] != null) && (Sites[1] != null)) && ((Sites[0].Archetype.Gruppenindex() != 0) && (Sites[0].Archetype.Gruppenindex() == Sites[1].Archetype.Gruppenindex())))
                {
                    return true;
                }
            }
            return false;
        }
        public bool IsLineStripeEdge()
        {
            return Type == EdgeType.StripeLine;
        }
        /// <summary>
        /// Both nodes must be set.
        /// </summary>
        public double DistanceBetweenEndPoints()
        {
            return this.Nodes[0].Position.GetDistance(this.Nodes[1].Position);
        }
        /// <summary>
        /// Returns the other end of the edge, or null when cknoten is not one of its nodes; the
        /// comparison is by reference.
        /// </summary>
        public Node GetOppositeNode(Node cknoten)
        {
            if (ReferenceEquals(cknoten, this.Nodes[0]))
            {
                return Nodes[1];
            }
            if (ReferenceEquals(cknoten, this.Nodes[1]))
            {
                return this.Nodes[0];
            }
            return null;
        }
        /// <summary>
        /// Same rule as GetOppositeNode, applied to the two sites.
        /// </summary>
        public Site GetOppositeSite(Site csite)
        {
            if (ReferenceEquals(csite, this.Sites[0]))
            {
                return this.Sites[1];
            }
            if (ReferenceEquals(csite, this.Sites[1]))
            {
                return this.Sites[0];
            }
            return null;
        }
        public bool ContainsSite(Site csite)
        {
            if (csite == null)
            {
                return false;
            }
            return ((ReferenceEquals(csite, this.Sites[0])) || (ReferenceEquals(csite, this.Sites[1])));
        }
        /// <summary>
        /// Null edges never intersect. Other edges delegate to their geometry, and an edge whose
        /// Position is neither Line2D nor Parabola2D, such as a stripe or parabola edge before
        /// SetPosition, yields false.
        /// </summary>
        public bool IsInRectangle(int x, int y, int w, int h)
        {
            if (IsNullEdge())
            {
                return false;
            }
            else
            {
                if (this.Position is Line2D)
                {
                    return ((Line2D)this.Position).IntersectsRectangle(x, y, w, h);
                }
                return (this.Position is Parabola2D) && ((Parabola2D)this.Position).IntersectsRectangle(x, y, w, h);
            }
        }
        /// <summary>
        /// Returns -2 for a null argument and -1 when the node is not an end, so callers test for a
        /// non-negative index.
        /// </summary>
        private int GetNodeIndex(Node node)
        {
            if (node == null)
            {
                return -2;
            }
            if (ReferenceEquals(this.Nodes[0], node))
            {
                return 0;
            }
            if (ReferenceEquals(this.Nodes[1], node))
            {
                return 1;
            }
            return -1;
        }
        /// <summary>
        /// Delegates the side test to the edge geometry; null edges, and edges whose type has no
        /// matching geometry, report false.
        /// </summary>
        public bool IsLineToLeftFromEdge(Line2D line)
        {
            if (IsNullEdge())
            {
                return false;
            }
            if (IsSegment())
            {
                return ((Line2D)this.Position).IsLineToLeft(line);
            }
            return (IsParabola()) && ((Parabola2D)this.Position).IsLineToLeft(line);
        }
        /// <summary>
        /// Builds debug text listing the Id, end node ids, site ids, Type, geometry kind and flags;
        /// a missing node or site prints as --.
        /// </summary>
        public static string ToString(Edge edge)
        {
            string s = "Nr. " + edge.Id + "   Endknoten  ";
            if (edge.Nodes[0] != null)
            {
                s = s + edge.Nodes[0].Id + ",";
            }
            if (edge.Nodes[0] == null)
            {
                s = s + "--,";
            }
            if (edge.Nodes[1] != null)
            {
                s = s + edge.Nodes[1].Id;
            }
            if (edge.Nodes[1] == null)
            {
                s = s + "--";
            }
            s = s + "  Sites : ";
            if (edge.Sites[0] != null)
            {
                s = s + edge.Sites[0].Id + ",";
            }
            if (edge.Sites[0] == null)
            {
                s = s + "--,";
            }
            if (edge.Sites[1] != null)
            {
                s = s + edge.Sites[1].Id;
            }
            if (edge.Sites[1] == null)
            {
                s = s + "--";
            }
            s = s + "  | Typ : " + edge.Type + " .. ";
            if (edge.Position is Line2D)
            {
                s = s + "Linie";
            }
            else
            {
                if (edge.Position is Parabola2D)
                    s = s + "Parabel";
                else
                    s = s + "? Nullkante ?";
            }
            if (edge.Temp)
            {
                s = s + "  TEMP ";
            }
            if (edge.IsInternal())
            {
                s = s + "    INERNE";
            }
            s = s + " \n";
            return s;
        }

        /// <summary>
        /// Records up to two attached lines: the first call fills the left slot and the second the
        /// right. Further calls are ignored while both slots are set.
        /// </summary>
        public void AddLineId(int id, Line2D line)
        {
            if (LeftLine == null)
            {
                LeftLineId = id;
                LeftLine = line;
            }
            else
            {
                if (RightLine == null)
                {
                    RightLineId = id;
                    RightLine = line;
                }
            }
        }

        public int LeftLineId { get; set; }
        public int RightLineId { get; set; }
        public Line2D LeftLine { get; set; }
        public Line2D RightLine { get; set; }

        /// <summary>
        /// Swaps the left and right line together with their ids.
        /// </summary>
        public void FlipData()
        {
            Line2D tempLine = LeftLine;
            int tempLineId = LeftLineId;
            LeftLine = RightLine;
            LeftLineId = RightLineId;
            RightLine = tempLine;
            RightLineId = tempLineId;
        }
        /// <summary>
        /// Puts the attached lines on the sides their names say, testing each with
        /// IsLineToLeftFromEdge. Example: if LeftLine is not to the left and RightLine is, the
        /// first test swaps them. After that LeftLine is to the left and RightLine is not, so the
        /// second test leaves them.
        /// </summary>
        public void SetCorrectOrientationToRightLeftData()
        {
            if ((LeftLine != null) && (!IsLineToLeftFromEdge(LeftLine)))
            {
                FlipData();
            }
            if ((RightLine != null) && (IsLineToLeftFromEdge(RightLine)))
            {
                FlipData();
            }
        }

    }
}
