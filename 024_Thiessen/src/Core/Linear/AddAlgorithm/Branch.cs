/*
 * Pairs one Node with one Edge as two settable properties; the parameterless constructor leaves
 * both null, and Copy assigns both properties from another Branch.
 */
namespace Thiessen.Core.Linear.AddAlgorithm {
    internal class Branch {
        public Branch() {
            Node = null;
            Edge = null;
        }

        public Branch(Node node, Edge edge) {
            Node = node;
            Edge = edge;
        }

        public void Copy(Branch cast) {
            Node = cast.Node;
            Edge = cast.Edge;
        }

        public Node Node { get; set; }

        public Edge Edge { get; set; }
    }
}
