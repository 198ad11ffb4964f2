namespace Thiessen.Core.Classic.Fortune
{
    /// <summary>
    /// Node of the beach line tree: leaves are arcs (data nodes), inner nodes are the break
    /// points between neighbouring arcs (edge nodes). Setting a child also sets its parent.
    /// </summary>
    internal abstract class FortuneFrontNode
    {
        private FortuneFrontNode m_left;
        private FortuneFrontNode m_right;

        public FortuneFrontNode Parent { get; set; }

        public FortuneFrontNode Left
        {
            get { return m_left; }
            set
            {
                m_left = value;
                if (value != null)
                {
                    value.Parent = this;
                }
            }
        }

        public FortuneFrontNode Right
        {
            get { return m_right; }
            set
            {
                m_right = value;
                if (value != null)
                {
                    value.Parent = this;
                }
            }
        }

        /// <summary>
        /// The pending event in which this arc vanishes; only arcs have one.
        /// </summary>
        public FortuneCircleEvent CircleEvent { get; set; }

        /// <summary>
        /// Puts the given node at the place of this node in the tree; returns the new root when
        /// this node was the root, else null.
        /// </summary>
        public FortuneFrontNode ReplaceBy(FortuneFrontNode node)
        {
            FortuneFrontNode parent = Parent;
            Parent = null;
            if (parent == null)
            {
                node.Parent = null;
                return node;
            }

            if (parent.Left == this)
            {
                parent.Left = node;
            }
            else
            {
                parent.Right = node;
            }

            return null;
        }
    }
}
