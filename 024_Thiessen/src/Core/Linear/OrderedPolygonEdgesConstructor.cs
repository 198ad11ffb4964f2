/*
 * Turns each polygon's unordered boundary edges into one ordered vertex list by chaining edges
 * that share an endpoint. For each key it copies the edge list, seeds a chain with the first edge,
 * and grows it forward from the last vertex, then backward from the first vertex. When neither end
 * can grow, it starts a separate chain from the next unused edge. The separate chains are then
 * spliced onto the main chain one at a time, each at whichever pair of ends lies closest. Vertex
 * matching relies on SimpleVector's Equals and hashing.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Thiessen.Core.Linear.AddAlgorithm;

namespace Thiessen.Core.Linear
{
    class OrderedPolygonEdgesConstructor
    {
        public IDictionary<IThiessenSegment, IList<SimpleVector>> OrderVertices(
            IDictionary<IThiessenSegment, IList<SimpleLineEdge>> roundedEdges)
        {

            var result = new Dictionary<IThiessenSegment, IList<SimpleVector>>();

            // Order edges and feel coordinates of polygon vertices
            // Order edges of polygon polygon clockwise or counterclockwise

            foreach (var roundedEdgesLine in roundedEdges)
            {
                // Get current polygon for current line ID
                var currentPolygon = roundedEdgesLine.Key;
                // Works on a copy because edges are removed as they are consumed, leaving the
                // caller's lists untouched.
                var currentRoundedEdges = new List<SimpleLineEdge>(roundedEdgesLine.Value);
                var edgesCount = currentRoundedEdges.Count;

                // Constract polygon
                IList<SimpleVector> currentPolygonOrderedVertices = new List<SimpleVector>();
                // Stored before filling, so a key with no edges still maps to an empty vertex
                // list. Later reassignments of the local variable do not change this entry.
                result[currentPolygon] = currentPolygonOrderedVertices;

                // Find all polygon vertices
                var currentVertices = new Dictionary<SimpleVector, SimpleVector>();
                if (currentRoundedEdges.Count > 0)
                {
                    // Adding first edge
                    if (!currentVertices.ContainsKey(currentRoundedEdges[0].VVertexA))
                    {
                        currentPolygonOrderedVertices.Add(currentRoundedEdges[0].VVertexA);
                        currentVertices.Add(currentRoundedEdges[0].VVertexA, currentRoundedEdges[0].VVertexA);
                    }

                    if (!currentVertices.ContainsKey(currentRoundedEdges[0].VVertexB))
                    {
                        currentPolygonOrderedVertices.Add(currentRoundedEdges[0].VVertexB);
                        currentVertices.Add(currentRoundedEdges[0].VVertexB, currentRoundedEdges[0].VVertexB);
                    }

                    var lastVector = currentRoundedEdges[0].VVertexB;
                    currentRoundedEdges.RemoveAt(0);
                    // loop is 0 while a chain grows at its end and 1 while it grows at its front
                    // after the end got stuck.
                    var loop = 0;
                    var polygonsOperatedForSeparateParts = new List<IList<SimpleVector>>();

                    // Loop while all the edges included inside polygon shape object creation for current input polygon
                    while (currentRoundedEdges.Count > 0)
                    {
                        var isCurrentVertecesHaveShape = false;
                        for (var j21 = 0; j21 < currentRoundedEdges.Count; j21++)
                        {
                            SimpleVector vertix = null;
                            // An edge continues the chain when either endpoint equals lastVector;
                            // its other endpoint is the candidate next vertex.
                            if (currentRoundedEdges[j21].VVertexA.Equals(lastVector))
                            {
                                // Coords
                                vertix = currentRoundedEdges[j21].VVertexB;
                            }
                            else if (currentRoundedEdges[j21].VVertexB.Equals(lastVector))
                            {
                                // Coords
                                vertix = currentRoundedEdges[j21].VVertexA;
                            }

                            if (vertix != null)
                            {
                                // A new vertex is appended when walking forward (loop 0) or
                                // inserted at index 0 when walking back from the front (loop 1).
                                // Its edge is consumed and the scan restarts from the first
                                // remaining edge.
                                if (!currentVertices.ContainsKey(vertix))
                                {
                                    lastVector = vertix;
                                    if (loop == 0)
                                    {
                                        currentPolygonOrderedVertices.Add(lastVector);
                                    }
                                    else
                                    {
                                        currentPolygonOrderedVertices.Insert(0, lastVector);
                                    }

                                    currentVertices.Add(lastVector, lastVector);
                                    currentRoundedEdges.RemoveAt(j21);
                                    isCurrentVertecesHaveShape = true;
                                    break;
                                }

                                // An edge whose far endpoint is already placed closes the ring; it
                                // is removed only when it is the last edge, so the outer loop can
                                // finish.
                                if (currentRoundedEdges.Count == 1)
                                {
                                    isCurrentVertecesHaveShape = true;
                                    currentRoundedEdges.RemoveAt(j21);
                                }
                            }
                        }

                        if (!isCurrentVertecesHaveShape)
                        {
                            loop++;
                            // After the first failure the walk restarts from the front vertex. A
                            // second failure means both ends are stuck, so either a single
                            // leftover edge ends the loop or a new separate chain begins.
                            if (loop > 1 || currentPolygonOrderedVertices.Count == 0)
                            {
                                // Completing iteration if left only one edge
                                if (currentRoundedEdges.Count == 1)
                                {
                                    break;
                                }

                                // Adding vertecis to separate polygon object
                                currentPolygonOrderedVertices = new List<SimpleVector>();
                                polygonsOperatedForSeparateParts.Add(currentPolygonOrderedVertices);
                                currentPolygonOrderedVertices.Add(currentRoundedEdges[0].VVertexA);
                                currentPolygonOrderedVertices.Add(currentRoundedEdges[0].VVertexB);
                                lastVector = currentRoundedEdges[0].VVertexB;
                                currentRoundedEdges.RemoveAt(0);
                                loop = 0;
                            }
                            else
                            {
                                lastVector = currentPolygonOrderedVertices[0];
                            }
                        }
                    }

                    if (polygonsOperatedForSeparateParts.Count > 0)
                    {
                        // The local variable may now point at the last separate chain, so the main
                        // chain is fetched again from result.
                        currentPolygonOrderedVertices = result[currentPolygon];
                        while (polygonsOperatedForSeparateParts.Count > 0)
                        {
                            var minDistance = double.MaxValue;
                            var indexToConnect = -1;
                            var checkStart = true;
                            var indexToConnectForEnd = true;
                            for (var i = 0; i < polygonsOperatedForSeparateParts.Count; i++)
                            {
                                // distance1 to distance4 measure main start to part start, main
                                // start to part end, main end to part start and main end to part
                                // end.
                                var distance1 = Math.Sqrt(Math.Pow(currentPolygonOrderedVertices[0].X - polygonsOperatedForSeparateParts[i][0].X, 2) + Math.Pow(currentPolygonOrderedVertices[0].Y - polygonsOperatedForSeparateParts[i][0].Y, 2));
                                var distance2 = Math.Sqrt(Math.Pow(currentPolygonOrderedVertices[0].X - polygonsOperatedForSeparateParts[i][polygonsOperatedForSeparateParts[i].Count - 1].X, 2) + Math.Pow(currentPolygonOrderedVertices[0].Y - polygonsOperatedForSeparateParts[i][polygonsOperatedForSeparateParts[i].Count - 1].Y, 2));
                                var distance3 = Math.Sqrt(Math.Pow(currentPolygonOrderedVertices[currentPolygonOrderedVertices.Count - 1].X - polygonsOperatedForSeparateParts[i][0].X, 2) + Math.Pow(currentPolygonOrderedVertices[currentPolygonOrderedVertices.Count - 1].Y - polygonsOperatedForSeparateParts[i][0].Y, 2));
                                var distance4 = Math.Sqrt(Math.Pow(currentPolygonOrderedVertices[currentPolygonOrderedVertices.Count - 1].X - polygonsOperatedForSeparateParts[i][polygonsOperatedForSeparateParts[i].Count - 1].X, 2) + Math.Pow(currentPolygonOrderedVertices[currentPolygonOrderedVertices.Count - 1].Y - polygonsOperatedForSeparateParts[i][polygonsOperatedForSeparateParts[i].Count - 1].Y, 2));
                                var minDistanceLocal = Math.Min(Math.Min(distance1, distance2), Math.Min(distance4, distance3));
                                if (minDistanceLocal < minDistance)
                                {
                                    minDistance = minDistanceLocal;
                                    indexToConnect = i;
                                    // The flags record which endpoint pair won. The branches below
                                    // take the part in stored or reversed order so that the
                                    // nearest endpoints end up adjacent.
                                    checkStart = (minDistanceLocal == distance1) || (minDistanceLocal == distance4);
                                    indexToConnectForEnd = (minDistanceLocal == distance2) || (minDistanceLocal == distance1);
                                }
                            }

                            var currnetPolygonForConnect = polygonsOperatedForSeparateParts[indexToConnect];
                            polygonsOperatedForSeparateParts.RemoveAt(indexToConnect);
                            // Example: main [P, Q] and part [R, S] with S nearest P (distance2)
                            // give indexToConnectForEnd true and checkStart false. Inserting S and
                            // then R at index 0 yields [R, S, P, Q].
                            for (var i = 0; i < currnetPolygonForConnect.Count; i++)
                            {
                                if (indexToConnectForEnd)
                                {
                                    if (checkStart)
                                    {
                                        currentPolygonOrderedVertices.Insert(0, currnetPolygonForConnect[i]);
                                    }
                                    else
                                    {
                                        currentPolygonOrderedVertices.Insert(0, currnetPolygonForConnect[currnetPolygonForConnect.Count - 1 - i]);
                                    }
                                }
                                else if (checkStart)
                                {
                                    currentPolygonOrderedVertices.Add(currnetPolygonForConnect[currnetPolygonForConnect.Count - 1 - i]);
                                }
                                else
                                {
                                    currentPolygonOrderedVertices.Add(currnetPolygonForConnect[i]);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
