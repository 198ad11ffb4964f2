/*
 * Represents a vertex with a position, up to three edge references and up to three site
 * references, plus visited, deleted and temporary marks. Edge references are kept packed from slot
 * 0 and counted by TotalNumber, so removal shifts later edges down and next/previous navigation
 * wraps within that count; site slots can contain holes, which navigation skips. The temporary
 * edge methods copy the current edges into a snapshot before their first change, unless the node
 * itself is marked temporary; RallbackToSavedEdges restores that snapshot and LockTemporary
 * discards it. EndTemporary then either dismantles a node registered through SetTemporary or rolls
 * back and re-lists any other node. Every constructor draws a new Id from a static counter shared
 * by all nodes.
 */
using System;
using System.Collections.Generic;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    internal class Node
    {
        /// <summary>
        /// Each constructor increments this before assigning Id, so the first node built in a
        /// process gets Id 1 and every later one the next integer. Nothing here resets it.
        /// </summary>
        public static int ID_COUNTER;

        public int Id { get; set; }

        /// <summary>
        /// The parameterless constructor sets (0,0), constructors taking a point store that
        /// reference as given, and Node(Site, Site, Site) leaves it null, which makes Distance
        /// return -1.0. Clear and EndTemporary also set it to null.
        /// </summary>
        public Point2D Position { get; set; }

        /// <summary>
        /// Set only by the two constructors that take a double d; every other constructor leaves it
        /// at 0. GetSqrtDistanceToSites returns it unchanged.
        /// </summary>
        private double DistanceSqrt { get; set; }
        /// <summary>
        /// Number of occupied edge slots; edges sit in Edges[0..TotalNumber-1] with no gaps, and
        /// GetNextEdge, GetPreviousEdge and the removal methods rely on that packing.
        /// </summary>
        private int TotalNumber { get; set; }
        /// <summary>
        /// Copied from TotalNumber when a snapshot is taken and reset to 0 by rollback and
        /// LockTemporary. RallbackToSavedEdges recounts the non-null saved entries instead of
        /// reading it.
        /// </summary>
        private int SaveTotalNumber { get; set; }
        private Edge[] Edges { get; set; }
        public Site[] Sites { get; set; }
        /// <summary>
        /// Null means no snapshot is pending; this is what lets the next temporary edge change take
        /// a fresh one.
        /// </summary>
        private Edge[] SaveEdges { get; set; }

        /// <summary>
        /// IsLocked is the deleted mark: SetDeleted sets it and GetIsLocked reads it. IsTemp is set
        /// only through SetTemporary and cleared by LockTemporary; while it is true, the temporary
        /// edge methods take no snapshot.
        /// </summary>
        private bool IsVisited { get; set; }
        private bool IsLocked { get; set; }
        private bool IsTemp { get; set; }

        /// <summary>
        /// Every constructor repeats the same setup: empty three-slot edge and site arrays,
        /// TotalNumber 0, no snapshot, all marks false, then a new Id from ID_COUNTER.
        /// </summary>
        public Node()
        {
            TotalNumber = 0;
            SaveTotalNumber = 0;
            Edges = new Edge[3];
            Sites = new Site[3];
            SaveEdges = null;
            Position = new Point2D(0, 0);
            TotalNumber = 0;
            IsVisited = false;
            IsLocked = false;
            IsTemp = false;
            for (int i = 0; i < 3; i++)
            {
                this.Sites[i] = null;
                this.Edges[i] = null;
            }

            ID_COUNTER++;
            this.Id = ID_COUNTER;
        }

        public Node(Point2D point2D)
        {
            TotalNumber = 0;
            SaveTotalNumber = 0;
            Edges = new Edge[3];
            Sites = new Site[3];
            SaveEdges = null;
            this.Position = point2D;
            TotalNumber = 0;
            IsVisited = false;
            IsLocked = false;
            IsTemp = false;
            for (int i = 0; i < 3; i++)
            {
                this.Sites[i] = null;
                this.Edges[i] = null;
            }
            ID_COUNTER++;
            this.Id = ID_COUNTER;
        }

        /// <summary>
        /// The sites are stored as passed, with no null or duplicate check, unlike
        /// SetSiteReferences.
        /// </summary>
        public Node(Site csite, Site csite1, Point2D point2D)
        {
            TotalNumber = 0;
            SaveTotalNumber = 0;
            Edges = new Edge[3];
            Sites = new Site[3];
            SaveEdges = null;
            this.Position = point2D;
            TotalNumber = 0;
            IsVisited = false;
            IsLocked = false;
            IsTemp = false;
            this.Sites[0] = csite;
            this.Sites[1] = csite1;
            this.Sites[2] = null;
            for (int i = 0; i < 3; i++)
            {
                this.Edges[i] = null;
            }
            ID_COUNTER++;
            this.Id = ID_COUNTER;
        }

        /// <summary>
        /// The only constructor that assigns no Position, so it stays null until set.
        /// </summary>
        public Node(Site csite, Site csite1, Site csite2)
        {
            TotalNumber = 0;
            SaveTotalNumber = 0;
            Edges = new Edge[3];
            Sites = new Site[3];
            SaveEdges = null;
            TotalNumber = 0;
            IsVisited = false;
            IsLocked = false;
            IsTemp = false;
            this.Sites[0] = csite;
            this.Sites[1] = csite1;
            this.Sites[2] = csite2;
            for (int i = 0; i < 3; i++)
            {
                this.Edges[i] = null;
            }
            ID_COUNTER++;
            this.Id = ID_COUNTER;
        }

        public Node(Site csite, Site csite1, Site csite2, Point2D point2D)
        {
            TotalNumber = 0;
            SaveTotalNumber = 0;
            Edges = new Edge[3];
            Sites = new Site[3];
            SaveEdges = null;
            this.Position = point2D; ;
            TotalNumber = 0;
            IsVisited = false;
            IsLocked = false;
            IsTemp = false;
            this.Sites[0] = csite;
            this.Sites[1] = csite1;
            this.Sites[2] = csite2;
            for (int i = 0; i < 3; i++)
            {
                this.Edges[i] = null;
            }
            ID_COUNTER++;
            this.Id = ID_COUNTER;
        }

        public Node(Site csite, Site csite1, Site csite2, Point2D point2D, double d)
        {
            TotalNumber = 0;
            SaveTotalNumber = 0;
            Edges = new Edge[3];
            Sites = new Site[3];
            SaveEdges = null;
            this.Position = point2D;
            TotalNumber = 0;
            DistanceSqrt = d;
            IsVisited = false;
            IsLocked = false;
            IsTemp = false;
            this.Sites[0] = csite;
            this.Sites[1] = csite1;
            this.Sites[2] = csite2;
            for (int i = 0; i < 3; i++)
            {
                this.Edges[i] = null;
            }
            ID_COUNTER++;
            this.Id = ID_COUNTER;
        }

        public Node(Site csite, Site csite1, Point2D point2D, double d)
        {
            TotalNumber = 0;
            SaveTotalNumber = 0;
            Edges = new Edge[3];
            Sites = new Site[3];
            SaveEdges = null;
            this.Position = point2D;
            TotalNumber = 0;
            DistanceSqrt = d;
            IsVisited = false;
            IsLocked = false;
            IsTemp = false;
            this.Sites[0] = csite;
            this.Sites[1] = csite1;
            this.Sites[2] = null;
            for (int i = 0; i < 3; i++)
            {
                this.Edges[i] = null;
            }
            ID_COUNTER++;
            this.Id = ID_COUNTER;
        }

        /// <summary>
        /// Empties the edge and site slots, the position and the snapshot, but leaves TotalNumber,
        /// SaveTotalNumber, the marks and Id as they were.
        /// </summary>
        public void Clear()
        {
            this.Edges[0] = null;
            this.Edges[1] = null;
            this.Edges[2] = null;
            this.Sites[0] = null;
            this.Sites[1] = null;
            this.Sites[2] = null;
            this.Position = null;
            this.SaveEdges = null;

        }

        /// <summary>
        /// With setTemporary true the call goes through SetEdgeReferencesTemporary, so the current
        /// edges are snapshotted before being replaced.
        /// </summary>
        public void SetEdgeReferences(Edge edge1, Edge edge2, Edge edge3, bool setTemporary)
        {
            if (setTemporary)
            {
                SetEdgeReferencesTemporary(edge1, edge2, edge3);
            }
            else
            {
                SetEdgeReferences(edge1, edge2, edge3);
            }
        }

        /// <summary>
        /// Nulls and repeated references are skipped and the rest are packed from slot 0. Passing
        /// (a, null, a) stores only a, and TotalNumber becomes 1. Slots at or beyond the new
        /// TotalNumber are cleared.
        /// </summary>
        public void SetEdgeReferences(Edge edge1, Edge edge2, Edge edge3)
        {
            this.TotalNumber = 0;
            if (edge1 != null)
            {
                this.Edges[0] = edge1;
                this.TotalNumber++;
            }
            if ((edge2 != null) && (edge2 != edge1))
            {
                this.Edges[this.TotalNumber] = edge2;
                this.TotalNumber++;
            }
            if ((edge3 != null) && (edge3 != edge1) && (edge3 != edge2))
            {
                this.Edges[this.TotalNumber] = edge3;
                this.TotalNumber++;
            }
            // Clearing the tail matters when the new set is smaller than the old one; GetEdgeIndex
            // searches all three slots, so stale edges above TotalNumber would otherwise still be
            // found by ContainsEdgeReference.
            for (int i = this.TotalNumber; i < 3; i++)
            {
                this.Edges[i] = null;
            }
        }

        public void SetEdgeReferencesTemporary(Edge ckante, Edge ckante1, Edge ckante2)
        {
            // The snapshot is taken only once: if one is already pending it is kept, so a rollback
            // returns to the state before the first temporary change, not the most recent one.
            if (!this.IsTemp && this.SaveEdges == null)
            {
                this.SaveEdges = new Edge[3];
                this.SaveEdges[0] = this.Edges[0];
                this.SaveEdges[1] = this.Edges[1];
                this.SaveEdges[2] = this.Edges[2];
                this.SaveTotalNumber = this.TotalNumber;
            }
            this.SetEdgeReferences(ckante, ckante1, ckante2);
        }

        public void ReplaceEdgeReferences(Edge edge1, Edge edge2, bool replaceTemporary)
        {
            if (replaceTemporary)
            {
                this.ReplaceEdgeReferenceTemporary(edge1, edge2);
            }
            else
            {
                this.ReplaceEdgeReferences(edge1, edge2);
            }
        }

        /// <summary>
        /// Swaps the first slot holding edge1 for edge2; TotalNumber stays the same because the
        /// slot remains occupied. Nothing changes if either argument is null or edge1 is not
        /// referenced, and edge2 is not compared with the other slots.
        /// </summary>
        public void ReplaceEdgeReferences(Edge edge1, Edge edge2)
        {
            if (edge1 == null)
            {
                return;
            }
            if (edge2 == null)
            {
                return;
            }
            if (this.Edges[0] == edge1)
            {
                this.Edges[0] = edge2;
            }
            else if (this.Edges[1] == edge1)
            {
                this.Edges[1] = edge2;
            }
            else if (this.Edges[2] == edge1)
            {
                this.Edges[2] = edge2;
            }
        }

        public void ReplaceEdgeReferenceTemporary(Edge ckante, Edge ckante1)
        {
            // The snapshot is taken before the null checks, so even a call that changes nothing
            // records the current edges.
            if (!this.IsTemp && this.SaveEdges == null)
            {
                this.SaveEdges = new Edge[3];
                this.SaveEdges[0] = this.Edges[0];
                this.SaveEdges[1] = this.Edges[1];
                this.SaveEdges[2] = this.Edges[2];
                this.SaveTotalNumber = this.TotalNumber;
            }
            if (ckante == null)
            {
                return;
            }
            if (ckante1 == null)
            {
                return;
            }
            if (this.Edges[0] == ckante)
            {
                this.Edges[0] = ckante1;
            }
            else if (this.Edges[1] == ckante)
            {
                this.Edges[1] = ckante1;
            }
            else if (this.Edges[2] == ckante)
            {
                this.Edges[2] = ckante1;
            }
        }

        /// <summary>
        /// Routes to the temporary or permanent removal, matching the other bool-taking
        /// dispatchers.
        /// </summary>
        private void LockEdgeReferences(Edge ckante, bool temporary)
        {
            if (temporary)
            {
                LockEdgeReferencesTemporary(ckante);
            }
            else
            {
                LockEdgeReferences(ckante);
            }
        }

        /// <summary>
        /// Removes ckante and shifts later edges down to keep the packing. Example: Edges [a, b, c]
        /// with TotalNumber 3; removing a moves b to slot 0 and c to slot 1, nulls slot 2 and
        /// leaves TotalNumber 2.
        /// </summary>
        public void LockEdgeReferences(Edge ckante)
        {
            if (this.TotalNumber == 0)
            {
                return;
            }
            if (ckante == null)
            {
                return;
            }
            int i = this.GetEdgeIndex(ckante);
            if (i < 0)
            {
                return;
            }
            for (; i < this.TotalNumber - 1; i++)
            {
                this.Edges[i] = this.Edges[i + 1];
            }
            this.Edges[this.TotalNumber - 1] = null;
            this.TotalNumber--;
        }

        public void LockEdgeReferencesTemporary(Edge ckante)
        {
            // The early returns come before the snapshot, so a call on a node without edges or
            // with a null edge records nothing, while a call with an edge that is not present
            // still takes the snapshot.
            if (this.TotalNumber == 0)
            {
                return;
            }
            if (ckante == null)
            {
                return;
            }
            if (!this.IsTemp && this.SaveEdges == null)
            {
                this.SaveEdges = new Edge[3];
                this.SaveEdges[0] = this.Edges[0];
                this.SaveEdges[1] = this.Edges[1];
                this.SaveEdges[2] = this.Edges[2];
                this.SaveTotalNumber = this.TotalNumber;
            }
            int i = this.GetEdgeIndex(ckante);
            if (i < 0)
            {
                return;
            }
            for (; i < this.TotalNumber - 1; i++)
            {
                this.Edges[i] = this.Edges[i + 1];
            }
            this.Edges[this.TotalNumber - 1] = null;
            this.TotalNumber--;
        }

        /// <summary>
        /// Packs the distinct non-null sites from slot 0 like SetEdgeReferences, but slots from the
        /// packed count upward keep their previous contents. Example: with sites [a, b, c], calling
        /// it with (d, null, d) gives [d, b, c].
        /// </summary>
        public void SetSiteReferences(Site csite, Site csite1, Site csite2)
        {
            int i = 0;
            if (csite != null)
            {
                this.Sites[0] = csite;
                i++;
            }
            if ((csite1 != null) && (csite1 != csite))
            {
                this.Sites[i] = csite1;
                i++;
            }
            if ((csite2 != null) && (csite2 != csite) && (csite2 != csite1))
            {
                this.Sites[i] = csite2;
                i++;
            }
        }

        /// <summary>
        /// Fills the first empty slot; with all three filled the call does nothing. The argument is
        /// not compared with the sites already stored.
        /// </summary>
        public void SetSiteReference(Site csite)
        {
            if (this.Sites[0] == null)
            {
                this.Sites[0] = csite;
            }
            else if (this.Sites[1] == null)
            {
                this.Sites[1] = csite;
            }
            else if (this.Sites[2] == null)
            {
                this.Sites[2] = csite;
            }
        }

        /// <summary>
        /// Replaces csite with csite1 in the first slot holding csite, but only when csite1 is not
        /// in either other slot, keeping csite1 from appearing twice. Example: [a, b, c] with (a,
        /// b) stays unchanged.
        /// </summary>
        public void ReplaceSiteReference(Site csite, Site csite1)
        {
            if ((this.Sites[0] == csite) && (this.Sites[1] != csite1) && (this.Sites[2] != csite1))
            {
                this.Sites[0] = csite1;
            }
            else if ((this.Sites[1] == csite) && (this.Sites[0] != csite1) && (this.Sites[2] != csite1))
            {
                this.Sites[1] = csite1;
            }
            else if ((this.Sites[2] == csite) && (this.Sites[1] != csite1) && (this.Sites[0] != csite1))
            {
                this.Sites[2] = csite1;
            }
        }

        /// <summary>
        /// Nulls the first matching slot without shifting the others, so site slots can have holes,
        /// which GetNextSite skips and IsInternal treats as internal.
        /// </summary>
        public void LockSiteReference(Site csite)
        {
            if (this.Sites[0] == csite)
            {
                this.Sites[0] = null;
            }
            else if (this.Sites[1] == csite)
            {
                this.Sites[1] = null;
            }
            else if (this.Sites[2] == csite)
            {
                this.Sites[2] = null;
            }
        }

        /// <summary>
        /// Restores the snapshot and recounts TotalNumber from the non-null saved entries, then
        /// drops the snapshot so a later temporary change can take a new one. Without a snapshot
        /// the node is left as it is.
        /// </summary>
        public void RallbackToSavedEdges()
        {
            if (this.SaveEdges != null)
            {
                this.TotalNumber = 0;
                for (int i = 0; i < 3; i++)
                {
                    this.Edges[i] = this.SaveEdges[i];
                    if (this.Edges[i] != null)
                    {
                        this.TotalNumber++;
                    }
                }
                this.SaveEdges = null;
                this.SaveTotalNumber = 0;
            }
        }

        /// <summary>
        /// Only sets the mark; the node keeps its references and list memberships until
        /// UnsetVisitedAndDeleted or LockTemporary clears it.
        /// </summary>
        public void SetDeleted()
        {
            this.IsLocked = true;

        }

        public void SetVisited()
        {
            this.IsVisited = true;
        }

        public void UnsetVisitedAndDeleted()
        {
            this.IsVisited = false;
            this.IsLocked = false;
        }

        private void ChangePosition(Point2D point2d)
        {
            this.Position = point2d;
        }

        private Node Copy()
        {
            Node node = new Node(this.Position);
            node.TotalNumber = this.TotalNumber;
            node.IsVisited = this.IsVisited;
            node.IsLocked = this.IsLocked;
            node.DistanceSqrt = this.DistanceSqrt;
            for (int i = 0; i < 3; i++)
            {
                this.Sites[i] = null;
                this.Edges[i] = null;
            }
            return node;
        }

        /// <summary>
        /// Adds the node to tempNodes at most once, guarded by IsTemp; from then on the temporary
        /// edge methods on this node take no snapshot.
        /// </summary>
        public void SetTemporary(List<Node> tempNodes)
        {
            if (!this.IsTemp)
            {
                tempNodes.Add(this);
                this.IsTemp = true;
            }
        }

        /// <summary>
        /// Locks the Node as temporary and removes all options available to change the node to temporary state
        /// </summary>
        public void LockTemporary()
        {
            // Discarding the snapshot makes the current edges final, so a later
            // RallbackToSavedEdges has nothing to restore; the marks are reset as well.
            if (this.SaveEdges != null)
            {
                this.SaveEdges[0] = null;
                this.SaveEdges[1] = null;
                this.SaveEdges[2] = null;
                this.SaveEdges = null;
                this.SaveTotalNumber = 0;
            }
            this.IsTemp = false;
            this.IsVisited = false;
            this.IsLocked = false;
        }

        /// <summary>
        /// This methods removes or adds Nodes to a node list depending on the temporary state
        /// of the node
        /// </summary>
        /// <param name="cknoten">the node to be adjusted</param>
        /// <param name="nodeList">the temporary node list</param>
        public static void EndTemporary(Node cknoten, List<Node> nodeList)
        {
            // A node marked temporary is dismantled: arrays and position become null and it leaves
            // nodeList, so any later call that indexes Edges or Sites on it throws
            // NullReferenceException. Any other node gets its snapshot restored and its visited
            // and deleted marks cleared and is appended to nodeList; List.Add does not check
            // whether it is already there.
            if (cknoten.IsTemp)
            {
                cknoten.Edges = null;
                cknoten.Sites = null;
                cknoten.SaveEdges = null;
                cknoten.Position = null;
                nodeList.Remove(cknoten);
                return;
            }
            else
            {
                cknoten.RallbackToSavedEdges();
                cknoten.UnsetVisitedAndDeleted();
                nodeList.Add(cknoten);
                return;
            }
        }

        public bool GetIsLocked()
        {
            return this.IsLocked;
        }

        public bool GetIsVisited()
        {
            return this.IsVisited;
        }

        public bool GetIsTemporary()
        {
            return this.IsTemp;
        }

        public int TotalEdges()
        {
            return this.TotalNumber;
        }

        public double GetSqrtDistanceToSites()
        {
            return this.DistanceSqrt;
        }

        /// <summary>
        /// Null when TotalNumber is 0; otherwise the packing guarantees this slot holds an edge.
        /// </summary>
        public Edge FirstEdge()
        {
            return this.Edges[0];
        }

        /// <summary>
        /// Can be null even when other slots hold sites, since LockSiteReference leaves holes.
        /// </summary>
        public Site FirstSite()
        {
            return this.Sites[0];
        }

        /// <summary>
        /// 0 whenever no snapshot is pending, since rollback and LockTemporary reset it.
        /// </summary>
        public int TotalSaveEdges()
        {
            return this.SaveTotalNumber;
        }

        /// <summary>
        /// Determines if the node is inside a polygon. This is the case if the node has fewer than
        /// three edges or sites, or if at least two of its sites belong to the same group
        /// </summary>
        /// <returns>true if the node is inside a polygon</returns>
        public bool IsInternal()
        {
            // The checks run in this order so every null slot returns before GetGroupIndex is
            // called on it. Example: sites in groups 1, 2, 1 return true at the last comparison;
            // groups 1, 2, 3 with three edges return false.
            if (TotalEdges() < 3)
            {
                return true;
            }

            if (this.Sites[0] == null)
            {
                return true;
            }

            if (this.Sites[1] == null)
            {
                return true;
            }

            if (this.Sites[2] == null)
            {
                return true;
            }

            if (this.Sites[0].GetGroupIndex() == this.Sites[1].GetGroupIndex())
            {
                return true;
            }

            if (this.Sites[2].GetGroupIndex() == this.Sites[1].GetGroupIndex())
            {
                return true;
            }

            if (this.Sites[2].GetGroupIndex() == this.Sites[0].GetGroupIndex())
            {
                return true;
            }
            return false;
        }

        public Point2D GetPosition()
        {
            return this.Position;
        }

        /// <summary>
        /// Cycles forward within the packed edges. Example: with TotalNumber 3 the edge in slot 2
        /// yields slot 0; with a single edge it yields that same edge.
        /// </summary>
        public Edge GetNextEdge(Edge edge)
        {
            int i = this.GetEdgeIndex(edge);
            if (i < 0 || this.TotalNumber <= 0)
            {
                return null;
            }
            if (i < this.TotalNumber - 1)
            {
                i++;
            }
            else
            {
                i = 0;
            }
            return this.Edges[i];
        }

        /// <summary>
        /// Mirror of GetNextEdge: slot 0 wraps to slot TotalNumber-1, so with edges [a, b] the
        /// previous of a is b.
        /// </summary>
        public Edge GetPreviousEdge(Edge edge)
        {
            int i = this.GetEdgeIndex(edge);
            if (i < 0)
            {
                return null;
            }
            if (this.TotalNumber <= 0)
            {
                return null;
            }
            if (i > 0)
            {
                i--;
            }
            else
            {
                i = this.TotalNumber - 1;
            }
            return this.Edges[i];
        }

        /// <summary>
        /// Steps 0, 1, 2, 0 and skips null slots, returning the next non-null site after csite.
        /// With [a, null, c] the next of c is a and the next of a is c; if csite is the only site,
        /// csite itself is returned.
        /// </summary>
        public Site GetNextSite(Site csite)
        {
            int i = this.GetSiteIndex(csite);
            if (i < 0)
            {
                return null;
            }
            do
            {
                if (i == 2)
                {
                    i = 0;
                }
                else
                {
                    i++;
                }
            } while (this.Sites[i] == null);
            return this.Sites[i];
        }

        public bool ContainsEdgeReference(Edge ckante)
        {
            return (this.GetEdgeIndex(ckante) >= 0);
        }

        public bool ContainsSiteReference(Site csite)
        {
            return (this.GetSiteIndex(csite) >= 0);
        }

        /// <summary>
        /// The negative results are markers, not distances: -2.0 for a null argument and -1.0 when
        /// the node has no position.
        /// </summary>
        public double Distance(Point2D point2d)
        {
            if (point2d == null)
            {
                return -2.0;
            }
            if (this.Position == null)
            {
                return -1.0;
            }
            return ThiessenUtils.Distance(point2d, this.Position);
        }

        /// <summary>
        /// Compares references across all three slots, not only the first TotalNumber; searching
        /// for null therefore finds the first empty slot.
        /// </summary>
        private int GetEdgeIndex(Edge ckante)
        {
            if (this.Edges[0] == ckante)
            {
                return 0;
            }
            if (this.Edges[1] == ckante)
            {
                return 1;
            }
            if (this.Edges[2] == ckante)
            {
                return 2;
            }
            return -1;
        }

        private int GetSiteIndex(Site csite)
        {
            if (this.Sites[0] == csite)
            {
                return 0;
            }
            if (this.Sites[1] == csite)
            {
                return 1;
            }
            if (this.Sites[2] == csite)
            {
                return 2;
            }
            return -1;
        }

        /// <summary>
        /// Builds a multi-line dump of id, position, edge count, the three marks, edge and site ids
        /// with "--" for empty slots, the stored distance and, while a snapshot is pending, the
        /// saved edge ids. A null node gives a fixed marker line.
        /// </summary>
        public static string ToString(Node node)
        {
            if (node == null)
            {
                return " ~~~~~~~ NullPointer ~~~~~~~ \n";
            }
            string s = "Nr. " + node.Id + "  ( ";
            if (node.Position != null)
            {
                s += node.Position.GetX() + " , " + node.Position.GetY() + " ) ";
            }
            else
            {
                s += " ~~~~~~ ) ";
            }
            s += " Anzahl an Kanten  " + node.TotalNumber;
            s += " Flags ..";
            if (node.IsVisited)
            {
                s += "BESUCHT ,";
            }
            else
            {
                s += " -- ,";
            }
            if (node.IsLocked)
            {
                s += "LOESCHEN ,";
            }
            else
            {
                s += " --- ,";
            }
            if (node.IsTemp)
            {
                s += "TEMP";
            }
            else
            {
                s += " ---- ";
            }
            s += "\n";
            s += "           Kanten : ";
            if (node.Edges != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (node.Edges[i] != null)
                    {
                        s += node.Edges[i].Id + ",";
                    }
                    if (node.Edges[i] == null)
                    {
                        s += "--,";
                    }
                }
            }
            else
            {
                s += " --null--,";
            }
            s += " Sites : ";
            if (node.Edges != null)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (node.Sites[j] != null)
                    {
                        s += node.Sites[j].Id + ",";
                    }
                    if (node.Sites[j] == null)
                    {
                        s += "--,";
                    }
                }
            }
            else
            {
                s += " --null--,";
            }
            s += "   AbstandSqrtZuSite " + node.DistanceSqrt;
            s += "\n";
            if (node.SaveEdges != null)
            {
                s += "       SaveKanten : ";
                for (int k = 0; k < 3; k++)
                {
                    if (node.SaveEdges[k] != null)
                    {
                        s = s + (node.SaveEdges[k].Id) + ",";
                    }
                    else
                    {
                        s = s + "--,";
                    }
                }
                s += "\n";
            }
            return s;
        }
    }
}
