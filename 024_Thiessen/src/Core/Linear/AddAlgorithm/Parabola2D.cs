/*
 * Models a parabolic arc by its focus and a directrix segment, and draws it as a quadratic Bezier
 * curve whose ends lie above the directrix endpoints. The constructors derive the focal distance
 * and the unit axis direction through CalculateParameters. SetCurve then turns these into Start,
 * End and ControlPoint, which the getters, Copy, ReplaceEndPoint, IsLineToLeft and
 * ApproximateWithLines read. Intersection queries work in a frame built from the focus's foot on
 * the directrix, the axis direction and its perpendicular. Point lookups use either a polar angle
 * around the focus or a projection along the axis, and stripe tests keep only results whose foot
 * lies between the directrix endpoints.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Thiessen.Core.Linear.AddAlgorithm
{
    /// <summary>
    /// Parabola with focus (FocusX, FocusY) and a directrix through (LineStartX,
    /// LineStartY)-(LineEndX, LineEndY); Start, End and ControlPoint stay null until a SetCurve
    /// overload runs.
    /// </summary>
    [DebuggerDisplay("parabola {" + nameof(Start) + "} - {" + nameof(End) + "}")]
    internal class Parabola2D
    {
        /// <summary>
        /// Shared tolerance, applied both to lengths and to squared lengths; GetIntersections also
        /// uses its square root, 1e-4, as a distance tolerance.
        /// </summary>
        public const double EPSILON = 1E-8;
        
        /// <summary>
        /// Leaves all geometry at zero and the curve points null, so Copy and CreateSemiParabolas
        /// can fill the private values through object initializers without running the parameter
        /// calculation.
        /// </summary>
        public Parabola2D()
        {
            LineStartX = 0.0;
            LineStartY = 0.0;
            LineEndX = 0.0;
            LineEndY = 0.0;
            FocusX = 0.0;
            FocusY = 0.0;
            Radius = 0.0;
            RadiusX = 0.0;
            RadiusY = 0.0;
        }

        public Parabola2D(Point2D startPoint, Point2D endPoint, Point2D focusPoint)
            : this(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, focusPoint.X, focusPoint.Y)
        {
        }

        /// <summary>
        /// Example: directrix (0,0)-(4,0) and focus (2,2) give RadiusX 0, RadiusY 1 and Radius 1,
        /// so the vertex is (2,1); SetCurve then puts Start at (0,2), End at (4,2) and ControlPoint
        /// at (2,0).
        /// </summary>
        public Parabola2D(double lineStartX, double lineStartY, double lineEndX, double lineEndY, double focusX, double focusY)
        {
            this.LineStartX = lineStartX;
            this.LineStartY = lineStartY;
            this.LineEndX = lineEndX;
            this.LineEndY = lineEndY;
            this.FocusX = focusX;
            this.FocusY = focusY;
            var param = Parabola2D.CalculateParameters(lineStartX, lineStartY, lineEndX, lineEndY, focusX, focusY);
            this.RadiusX = param[0];
            this.RadiusY = param[1];
            this.Radius = param[2];
            // When the focus lies on the directrix line or the directrix has squared length at
            // most EPSILON, CalculateParameters yields zeros, the curve is not built and Start,
            // End and ControlPoint stay null, so the curve getters would throw.
            if (Radius > EPSILON)
            {
                this.SetCurve();
            }
        }

        /// <summary>
        /// Same construction as the coordinate overload, reading the directrix from the line's
        /// Start and End points.
        /// </summary>
        public Parabola2D(Line2D line, Point2D focusPoint)
        {
            this.LineStartX = line.Start.X;
            this.LineStartY = line.Start.Y;
            this.LineEndX = line.End.X;
            this.LineEndY = line.End.Y;
            this.FocusX = focusPoint.X;
            this.FocusY = focusPoint.Y;
            var param = Parabola2D.CalculateParameters(this.LineStartX, this.LineStartY, this.LineEndX, this.LineEndY, this.FocusX, this.FocusY);
            this.RadiusX = param[0];
            this.RadiusY = param[1];
            this.Radius = param[2];
            if (Radius > EPSILON)
            {
                this.SetCurve();
            }
        }

        /// <summary>
        /// Directrix endpoints; ReplaceEndPoint moves one of them, and every stripe test measures
        /// against this segment.
        /// </summary>
        private double LineStartX { get; set; } 

        private double LineStartY { get; set; }

        private double LineEndX { get; set; }

        private double LineEndY { get; set; }

        /// <summary>
        /// Focus of the parabola; no member shown here changes it after construction.
        /// </summary>
        private double FocusX { get; set; }

        private double FocusY { get; set; }

        /// <summary>
        /// Half the focus-to-directrix distance, which is also the focus-to-vertex distance; zero
        /// marks a degenerate parabola, for which GetFunctionValue returns 0.
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// RadiusX and RadiusY form the unit vector from the directrix toward the focus, the
        /// direction in which the parabola opens; both are zero when Radius could not be computed.
        /// </summary>
        private double RadiusX { get; set; }

        private double RadiusY { get; set; }

        /// <summary>
        /// Startcontrolpoint
        /// </summary>
        public Point2D Start { get; set; }

        /// <summary>
        /// Endcontrolpoint
        /// </summary>
        public Point2D End { get; set; }

        /// <summary>
        /// Curvecontrolpoint
        /// </summary>
        public Point2D ControlPoint { get; set; }

        public double GetX1()
        {
            return Start.X;
        }

        public double GetY1()
        {
            return Start.Y;
        }

        public double GetX2()
        {
            return End.X;
        }

        public double GetY2()
        {
            return End.Y;
        }

        public double GetCtrlX()
        {
            return ControlPoint.X;
        }

        public double GetCtrlY()
        {
            return ControlPoint.Y;
        }

        /// <summary>
        /// Replaces only the three Bezier points and leaves the directrix and focus as they are, so
        /// callers must pass points that agree with them.
        /// </summary>
        public void SetCurve(double x1, double y1, double ctrlx, double ctrly, double x2, double y2)
        {
            this.Start = new Point2D(x1, y1);
            this.End = new Point2D(x2, y2);
            this.ControlPoint = new Point2D(ctrlx, ctrly);
        }

        /// <summary>
        /// Moves whichever curve end lies closer to point1 onto point2, which is expected to lie on
        /// this parabola. A parabola point is as far from the directrix as from the focus, so
        /// point2 minus the axis vector scaled by its focus distance is its directrix foot. That
        /// foot replaces the matching directrix endpoint, and the control point is recomputed from
        /// the new directrix. Returns false and changes nothing if either point is null.
        /// </summary>
        public bool ReplaceEndPoint(Point2D point1, Point2D point2)
        {
            if (point1 == null)
            {
                return false;
            }

            if (point2 == null)
            {
                return false;
            }

            var xp2 = point2.GetX();
            var yp2 = point2.GetY();
            var rp2 = Parabola2D.Distance(xp2, yp2, this.FocusX, this.FocusY);
            // Example: focus (2,2), axis (0,1) and point2 (0,2), which is 2 from the focus, give
            // the foot (0,0).
            var a = xp2 - this.RadiusX * rp2;
            var b = yp2 - this.RadiusY * rp2;
            var x1 = Start.X;
            var y1 = Start.Y;
            var x2 = End.X;
            var y2 = End.Y;
            var tp1 = point1.GetX();
            var u = point1.GetY();
            // Ties go to the else branch, so a point1 equally far from both ends replaces End.
            if (Parabola2D.GetDistanceSquare(x1, y1, tp1, u) < Parabola2D.GetDistanceSquare(x2, y2, tp1, u))
            {
                this.LineStartX = a;
                this.LineStartY = b;
                var ctrl = Parabola2D.GetControlPoint(this.LineStartX, this.LineStartY, this.LineEndX, this.LineEndY, this.FocusX, this.FocusY);
                this.SetCurve(xp2, yp2, ctrl[0], ctrl[1], x2, y2);
            }
            else
            {
                this.LineEndX = a;
                this.LineEndY = b;
                var ctrl = Parabola2D.GetControlPoint(this.LineStartX, this.LineStartY, this.LineEndX, this.LineEndY, this.FocusX, this.FocusY);
                this.SetCurve(x1, y1, ctrl[0], ctrl[1], xp2, yp2);
            }

            return true;
        }

        /// <summary>
        /// Creates a copy of this parabola
        /// </summary>
        /// <returns>a copy of the parabola</returns>
        public Parabola2D Copy()
        {
            // The object initializer copies the derived values instead of recomputing them; the
            // source parabola's Start, End and ControlPoint must be set, or the getters below
            // throw.
            var newParabola = new Parabola2D
            {
                LineStartX = this.LineStartX,
                LineStartY = this.LineStartY,
                LineEndX = this.LineEndX,
                LineEndY = this.LineEndY,
                FocusX = this.FocusX,
                FocusY = this.FocusY,
                RadiusX = this.RadiusX,
                RadiusY = this.RadiusY,
                Radius = this.Radius
            };
            newParabola.SetCurve(
                this.GetX1(), this.GetY1(),
                this.GetCtrlX(), this.GetCtrlY(),
                this.GetX2(), this.GetY2()
            );
            return newParabola;
        }

        /// <summary>
        /// Builds the arc of the parabola with focus point2D2 over the directrix point2D-point2D1.
        /// It returns one parabola, or two halves joined at the vertex when the focus's foot falls
        /// within the directrix segment. When point2D3 and point2D4 are given, they become the
        /// exact arc start and end, and the directrix ends move to their feet. When they are null,
        /// the ends are the parabola points above point2D and point2D1. Returns null if any of the
        /// first three points is null.
        /// </summary>
        public static Parabola2D[] CreateSemiParabolas(Point2D point2D, Point2D point2D1, Point2D point2D2, Point2D point2D3, Point2D point2D4)
        {
            if (point2D == null || point2D1 == null || point2D2 == null)
            {
                return null;
            }

            var ax = point2D.X;
            var ay = point2D.Y;
            var bx = point2D1.X;
            var by = point2D1.Y;
            var ftx = point2D2.X;
            var fty = point2D2.Y;
            var start = new double[2];
            var end = new double[2];
            double[] param = CalculateParameters(ax, ay, bx, by, ftx, fty);
            double r = param[2];
            double rx = param[0];
            double ry = param[1];
            // Squared directrix length; it both gates the trimming below and divides the
            // projection parameter.
            double lineLen = Parabola2D.GetDistanceSquare(ax, ay, bx, by);
            var newax = ax;
            var neway = ay;
            var newbx = bx;
            var newby = by;
            if (lineLen > EPSILON)
            {
                if (point2D3 != null)
                {
                    start[0] = point2D3.GetX();
                    start[1] = point2D3.GetY();
                    // u is the projection parameter of the given start on the directrix, measured
                    // from a; for example, a (0,0), b (4,0) and start (1,3) give u 0.25 and the
                    // new a (1,0).
                    var u = ((start[0] - ax) * (bx - ax) + (start[1] - ay) * (by - ay)) / (lineLen);
                    newax = ax + (bx - ax) * u;
                    neway = ay + (by - ay) * u;
                }
                else
                {
                    start = Parabola2D.GetParabolEndPoint(ax, ay, ftx, fty, rx, ry, r);
                }

                if (point2D4 != null)
                {
                    end[0] = point2D4.GetX();
                    end[1] = point2D4.GetY();
                    // Same projection, measured from b toward a, so u 0 keeps b and u 1 lands on
                    // a.
                    var u = ((end[0] - bx) * (ax - bx) + (end[1] - by) * (ay - by)) / (lineLen);
                    newbx = bx + (ax - bx) * u;
                    newby = by + (ay - by) * u;
                }
                else
                {
                    end = Parabola2D.GetParabolEndPoint(bx, by, ftx, fty, rx, ry, r);
                }

                ax = newax;
                ay = neway;
                bx = newbx;
                by = newby;
            }

            // Foot of the focus on the directrix: the focus moved back by twice the focal distance
            // along the axis.
            var cpx = ftx - 2.0 * r * rx;
            var cpy = fty - 2.0 * r * ry;
            // The vertex lies above the directrix segment, so the arc turns around the vertex and
            // is split there into two halves.
            if (IsInLineStripe(ax, ay, bx, by, cpx, cpy))
            {
                var ps = new Parabola2D[2];
                ps[0] = new Parabola2D
                {
                    LineStartX = cpx,
                    LineStartY = cpy,
                    LineEndX = ax,
                    LineEndY = ay,
                    FocusX = ftx,
                    FocusY = fty,
                    Radius = r,
                    RadiusX = rx,
                    RadiusY = ry
                };
                ps[1] = new Parabola2D
                {
                    LineStartX = cpx,
                    LineStartY = cpy,
                    LineEndX = bx,
                    LineEndY = by,
                    FocusX = ftx,
                    FocusY = fty,
                    Radius = r,
                    RadiusX = rx,
                    RadiusY = ry
                };
                // focusx and focusy hold the vertex coordinates, the shared start of both halves.
                var focusx = ftx - r * rx;
                var focusy = fty - r * ry;
                // Since focus = foot + 2r·axis, 0.5·(end + foot) + r·axis is the midpoint between
                // the focus and that half's directrix end. That point lies on both the vertex
                // tangent and the end tangent. Example: foot (2,0), r 1, axis (0,1) and a (0,0)
                // give the control point (1,1).
                var ctrlx = 0.5 * (ax + cpx) + rx * r;
                var ctrly = 0.5 * (ay + cpy) + ry * r;
                var ctrl2x = 0.5 * (bx + cpx) + rx * r;
                var ctrl2y = 0.5 * (by + cpy) + ry * r;
                ps[0].SetCurve(focusx, focusy, ctrlx, ctrly, start[0], start[1]);
                ps[1].SetCurve(focusx, focusy, ctrl2x, ctrl2y, end[0], end[1]);
                return ps;
            }
            else
            {
                var ps = new Parabola2D[1];
                ps[0] = new Parabola2D
                {
                    LineStartX = ax,
                    LineStartY = ay,
                    LineEndX = bx,
                    LineEndY = by,
                    FocusX = ftx,
                    FocusY = fty,
                    Radius = r,
                    RadiusX = rx,
                    RadiusY = ry
                };
                // The vertex lies outside the segment, so the arc is monotone and one Bezier with
                // the tangent-crossing control point covers it.
                var ctrl = Parabola2D.GetControlPoint(ax, ay, bx, by, ftx, fty);
                ps[0].SetCurve(start[0], start[1], ctrl[0], ctrl[1], end[0], end[1]);
                return ps;
            }
        }

        /// <summary>
        /// Gets this parabola's top point.
        /// </summary>
        /// <returns></returns>
        public Point2D GetParabolaTopPoint()
        {
            // Vertex: one focal distance from the focus toward the directrix.
            return new Point2D(this.FocusX - this.Radius * this.RadiusX, this.FocusY - this.Radius * this.RadiusY);
        }

        /// <summary>
        /// Returns the point on the parabola at a given angle (in radians).
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public Point2D GetParabolaPoint(double angle)
        {
            // At ±π the polar formula divides by zero (1 + cos = 0), so that direction reports
            // null.
            if (Math.PI - Math.Abs(angle) <= EPSILON)
            {
                return null;
            }

            var a = Math.Sin(angle);
            var b = Math.Cos(angle);
            // Polar form around the focus, with distance 2r/(1 + cos angle); angle 0 points toward
            // the directrix and gives distance r, the vertex. Example: r 1, focus (2,2), axis
            // (0,1) and angle π/2 give distance 2 and the point (0,2); -π/2 gives (4,2).
            var d = 2 * Radius / (1 + b);
            var x = FocusX - d * (b * RadiusX + a * RadiusY);
            var y = FocusY - d * (-a * RadiusX + b * RadiusY);
            return new Point2D(x, y);
        }

        /// <summary>
        /// Returns the point on the infinite parabola that is perpendicular from the given point.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public Point2D GetParabolaPoint(Point2D point)
        {
            if (point == null)
            {
                return null;
            }

            Point2D res = null;
            var x = point.X;
            var y = point.Y;
            // Finds where the ray from the focus through point meets the parabola. With v = point
            // - focus, d works out to 2r(|v| - v·axis), so the scale 4r²/d places the result at
            // the polar distance. If d is not above EPSILON, null is returned: this happens when
            // the ray runs along the axis away from the directrix or when the point is the focus.
            // Example: focus (2,2), r 1, axis (0,1) and point (3,2) give d 2, scale 2 and the
            // result (4,2).
            var dist = Parabola2D.Distance(x, y, this.FocusX, this.FocusY);
            var distSqr = Parabola2D.GetDistanceSquare(x, y, FocusX + Radius * RadiusX, FocusY + Radius * RadiusY);
            var d = distSqr - (dist - this.Radius) * (dist - Radius);
            if (d > EPSILON)
            {
                var r = 4 * Radius * Radius / d;
                res = new Point2D(FocusX + (x - FocusX) * r, FocusY + (y - FocusY) * r);
            }

            return res;
        }

        public Point2D GetParabolaSegmentPoint(double angle)
        {
            if (Math.PI - Math.Abs(angle) <= EPSILON)
            {
                return null;
            }

            var p = this.GetParabolaPoint(angle);
            if (p == null)
            {
                return null;
            }

            // Keeps the point only when its foot lies between the directrix endpoints.
            return this.IsInParabolaLineStripe(p) ? p : null;
        }

        public Point2D GetParabolaSegmentPoint(Point2D point)
        {
            if (point == null)
            {
                return null;
            }

            var p = this.GetParabolaPoint(point);
            if (p == null)
            {
                return null;
            }

            return this.IsInParabolaLineStripe(p) ? p : null;
        }

        public Point2D GetParabolaSegmentPoint(Line2D line)
        {
            var x = line.GetX1();
            var y = line.GetY1();
            var d = Parabola2D.Distance(x, y, FocusX, FocusY);
            x = line.GetX2();
            y = line.GetY2();
            var d2 = Parabola2D.Distance(x, y, FocusX, FocusY);

            // Uses whichever line endpoint is farther from the focus; on equal distances End is
            // used.
            if (d > d2)
            {
                return this.GetParabolaSegmentPoint(line.Start);
            }
            else
            {
                return this.GetParabolaSegmentPoint(line.End);
            }
        }

        /// <summary>
        /// GetA, GetB and GetFocus return new points, so changing them leaves this parabola
        /// untouched.
        /// </summary>
        public Point2D GetA()
        {
            return new Point2D(this.LineStartX, this.LineStartY);
        }

        public Point2D GetB()
        {
            return new Point2D(this.LineEndX, this.LineEndY);
        }

        public Point2D GetFocus()
        {
            return new Point2D(this.FocusX, this.FocusY);
        }

        /// <summary>
        /// Gets the intersection points between a parabola and a segment.
        /// </summary>
        /// <param name="parabola"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static Point2D[] GetIntersections(Parabola2D parabola, Line2D line)
        {
            if (line == null || parabola == null)
            {
                return null;
            }

            // Works in the frame of the directrix foot cp, the lateral axis (ry, -rx) and the
            // height axis (rx, ry); the height above the directrix at lateral offset s is s²/(4r)
            // + r. The input line is treated as infinite.
            var r = parabola.Radius;
            var rx = parabola.RadiusX;
            var ry = parabola.RadiusY;
            var cpX = parabola.FocusX - 2.0 * r * rx;
            var cpY = parabola.FocusY - 2.0 * r * ry;

            var posX1 = line.Start.X;
            var posY1 = line.Start.Y;
            var posX2 = line.End.X;
            var posY2 = line.End.Y;

            // ip is where the line meets the directrix line and fp where it meets the axis line;
            // GetSegmentIntersection ignores segment bounds and returns null for lines it judges
            // parallel.
            var ip = Parabola2D.GetSegmentIntersection(parabola.LineStartX, parabola.LineStartY, parabola.LineEndX, parabola.LineEndY, posX1, posY1, posX2, posY2);
            var fp = Parabola2D.GetSegmentIntersection(parabola.FocusX, parabola.FocusY, cpX, cpY, posX1, posY1, posX2, posY2);

            // With no axis crossing, the line runs parallel to the axis and meets the parabola
            // once, straight above its directrix crossing ip.
            if (fp == null)
            {
                if (ip == null)
                {
                    return null;
                }

                var dist = Parabola2D.Distance(cpX, cpY, ip[0], ip[1]);
                var val = parabola.GetFunctionValue(dist);
                var x = ip[0] + rx * val;
                var y = ip[1] + ry * val;

                var dist2 = Parabola2D.GetPointToLineDistance(x, y, posX1, posY1, posX2, posY2);
                // The point is accepted when it lies within 1e-4 of the line; otherwise the line
                // is stretched by a hundred times its length at each end and the axis crossing is
                // retried, and if there is still none the single point is returned anyway.
                if (dist2 <= Math.Sqrt(EPSILON))
                {
                    var res = new Point2D[1];
                    res[0] = new Point2D(x, y);
                    return res;
                }

                var vx = posX2 - posX1;
                var vy = posY2 - posY1;
                posX1 -= 100 * vx;
                posY1 -= 100 * vy;
                posX2 += 100 * vx;
                posY2 += 100 * vy;

                fp = Parabola2D.GetSegmentIntersection(parabola.FocusX, parabola.FocusY, cpX, cpY, posX1, posY1, posX2, posY2);
                if (fp == null)
                {
                    var res = new Point2D[1];
                    res[0] = new Point2D(x, y);
                    return res;
                }
            }

            // The line is parallel to the directrix at height h = |cp - fp|. distToDirX, h minus
            // the focus distance, is 2h - 2r up to the focus and 2r above it, so a line at or
            // below the vertex yields null.
            if (ip == null)
            {
                var distToFPointSqr = Parabola2D.Distance(cpX, cpY, fp[0], fp[1]);
                var distToDirX = distToFPointSqr - Parabola2D.Distance(parabola.FocusX, parabola.FocusY, fp[0], fp[1]);

                if (distToDirX < EPSILON)
                {
                    return null;
                }

                if (distToDirX == EPSILON)
                {
                    var res = new Point2D[1];
                    res[0] = new Point2D(fp[0], fp[1]);
                    return res;
                }

                // Solves s²/(4r) + r = h for the lateral offset, s = 2r·sqrt(h/r - 1), and returns
                // the two points mirrored across the axis; for example, r 1 and h 5 give s 4.
                var disp = 2 * r * Math.Sqrt((distToFPointSqr / r) - 1);
                var resFinal = new Point2D[2];
                resFinal[0] = new Point2D(fp[0] + ry * disp, fp[1] - rx * disp);
                resFinal[1] = new Point2D(fp[0] - ry * disp, fp[1] + rx * disp);
                return resFinal;
            }

            // Both crossings exist: ipit is the lateral offset of ip and fpit the height of fp,
            // both unsigned until the sign steps below.
            var ipit = Parabola2D.Distance(cpX, cpY, ip[0], ip[1]);
            var fpit = Parabola2D.Distance(cpX, cpY, fp[0], fp[1]);

            // The line passes through cp itself, so the ratio form below would divide by zero, and
            // the line is parametrised by its unit direction instead. t is the lateral component
            // of that direction, and u is the ratio of the height component to |t|. The
            // intersection condition becomes k² - 4ru·k + 4r² = 0 in the lateral offset k, whose
            // discriminant is proportional to u² - 1.
            if (ipit < EPSILON || fpit < EPSILON)
            {
                var vx = line.GetX1() - line.GetX2();
                var vy = line.GetY1() - line.GetY2();
                var v = Math.Sqrt(vx * vx + vy * vy);
                vx /= v;
                vy /= v;
                var t = vx * ry - rx * vy;
                var u = (vx * rx + vy * ry) / (Math.Abs(t));
                v = u * u - 1;
                // Double root: the line is tangent at lateral offset 2ru and height 2ru², with the
                // lateral sign following t. Example: r 1, axis (0,1), cp (0,0) and a line through
                // (0,0) and (1,1) give u² = 1 and the point (2,2) in either direction.
                if (Math.Abs(v) <= EPSILON)
                {
                    double k1, k2;
                    k1 = 2 * r * u;
                    k2 = k1 * u;
                    if (t < 0)
                    {
                        k1 = -k1;
                    }

                    var res = new Point2D[1];
                    res[0] = new Point2D(cpX + k2 * rx + k1 * ry, cpY + k2 * ry - k1 * rx);
                    return res;
                }

                // A negative discriminant means the line through cp misses the parabola.
                if (v < 0)
                {
                    return null;
                }

                var q = Math.Sqrt(v);
                var kk1 = 2 * r * (u + q);
                var kk2 = 2 * r * (u - q);
                var fin = new Point2D[2];
                // Two roots k = 2r(u ± sqrt(u² - 1)), each at height k·u; the sign of t decides
                // which side of the axis the lateral offset goes to.
                if (t > 0)
                {
                    var k3 = kk1 * u;
                    fin[0] = new Point2D(cpX + k3 * rx + kk1 * ry, cpY + k3 * ry - kk1 * rx);
                    k3 = kk2 * u;
                    fin[1] = new Point2D(cpX + k3 * rx + kk2 * ry, cpY + k3 * ry - kk2 * rx);
                }
                else
                {
                    var k3 = kk1 * u;
                    fin[0] = new Point2D(cpX + k3 * rx - kk1 * ry, cpY + k3 * ry + kk1 * rx);
                    k3 = kk2 * u;
                    fin[1] = new Point2D(cpX + k3 * rx - kk2 * ry, cpY + k3 * ry + kk2 * rx);
                }

                return fin;
            }

            // These sign steps make ipit a signed lateral coordinate along (ry, -rx) and fpit a
            // signed height along the axis, so the line reads h = fpit - (fpit/ipit)·s.
            if ((ip[0] - cpX) * ry < (ip[1] - cpY) * rx)
            {
                ipit = -ipit;
            }

            if ((fp[0] - cpX) * rx + (fp[1] - cpY) * ry < 0)
            {
                fpit = -fpit;
            }

            // Substituting s = 2r·x into s²/(4r) + r = fpit - (fpit/ipit)·s gives x² + 2mx + (r -
            // fpit)/r = 0 with m = fpit/ipit; aux is its reduced discriminant.
            var aux = fpit * fpit / (ipit * ipit) - (r - fpit) / r;

            // Tangent: the double root x = -m gives lateral offset -2rm and height r(1 + m²).
            if (Math.Abs(aux) <= EPSILON)
            {
                var xlin = 2 * r * -(fpit / ipit);
                var ylin = r * (1 + (fpit * fpit) / (ipit * ipit));
                var res = new Point2D[1];
                res[0] = new Point2D(cpX + ylin * rx + xlin * ry, cpY + ylin * ry - xlin * rx);
                return res;
            }

            if (aux < 0)
            {
                return null;
            }

            var finRes = new Point2D[2];
            var sqroutlin = Math.Sqrt(aux);
            var param = 2 * r * (-fpit / ipit - sqroutlin);
            // Two roots, x = -m ∓ sqrt(aux), are scaled by 2r into lateral offsets and lifted to
            // their heights. Example: r 1, axis (0,1), cp (0,0) and a line through (4,0) and (0,4)
            // give m 1, aux 4 and the points (-6,10) and (2,2).
            var outlin = -fpit / ipit;
            var outlin2 = outlin - sqroutlin;
            param = 2 * r * outlin2;
            var func = parabola.GetFunctionValue(param);
            finRes[0] = new Point2D(cpX + func * rx + param * ry, cpY + func * ry - param * rx);

            param = 2 * r * (-fpit / ipit + sqroutlin);
            func = parabola.GetFunctionValue(param);
            finRes[1] = new Point2D(cpX + func * rx + param * ry, cpY + func * ry - param * rx);

            return finRes;
        }

        /// <summary>
        /// Keeps only intersections whose foot lies within this parabola's directrix segment, while
        /// the line stays unbounded; one or both points can survive, in their order.
        /// </summary>
        public static Point2D[] GetIntersectionsWithSegment(Parabola2D parabol, Line2D line)
        {
            var points = Parabola2D.GetIntersections(parabol, line);
            if (points == null)
            {
                return null;
            }

            if (points.Length == 1)
            {
                if (Parabola2D.IsInLineStripe(parabol.LineStartX, parabol.LineStartY, parabol.LineEndX, parabol.LineEndY, points[0].X, points[0].Y))
                {
                    return points;
                }

                return null;
            }

            if (points.Length == 2)
            {
                if (Parabola2D.IsInLineStripe(parabol.LineStartX, parabol.LineStartY, parabol.LineEndX, parabol.LineEndY, points[0].X, points[0].Y))
                {
                    if (Parabola2D.IsInLineStripe(parabol.LineStartX, parabol.LineStartY, parabol.LineEndX, parabol.LineEndY, points[1].X, points[1].Y))
                    {
                        return points;
                    }
                    else
                    {
                        return new[] { points[0] };
                    }
                }
                else if (Parabola2D.IsInLineStripe(parabol.LineStartX, parabol.LineStartY, parabol.LineEndX, parabol.LineEndY, points[1].X, points[1].Y))
                {
                    return new[] { points[1] };
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the intersection points of this parabola with a segment.
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public Point2D[] GetIntersectionsOfSegmentWithSegment(Line2D line)
        {
            // Like GetIntersectionsWithSegment, except that a point must also pass the line's own
            // stripe test, so both pieces are bounded.
            var points = Parabola2D.GetIntersections(this, line);
            if (points == null)
            {
                return null;
            }

            if (points.Length == 1)
            {
                if (this.IsInParabolaLineStripe(points[0]) && line.IsInLineStripe(points[0]))
                {
                    return points;
                }

                return null;
            }

            if (points.Length == 2)
            {
                if (this.IsInParabolaLineStripe(points[0]) && line.IsInLineStripe(points[0]))
                {
                    if (this.IsInParabolaLineStripe(points[1]) && line.IsInLineStripe(points[1]))
                    {
                        return points;
                    }
                    else
                    {
                        return new[] { points[0] };
                    }
                }
                else if (this.IsInParabolaLineStripe(points[1]) && line.IsInLineStripe(points[1]))
                {
                    return new[] { points[1] };
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        public Point2D GetIntersectionParallelToAxis(Line2D line2D)
        {
            // Only the line's Start point is used.
            return this.GetIntersectionParallelToAxis(line2D.Start);
        }

        public Point2D GetIntersectionParallelToAxis(Point2D point2D)
        {
            // Returns the parabola point straight above the given point's foot on the directrix,
            // where a line through that point parallel to the axis meets the curve; a directrix
            // with squared length at most EPSILON returns its start instead.
            double lineNorm = Parabola2D.GetDistanceSquare(LineStartX, LineStartY, LineEndX, LineEndY);
            if (lineNorm <= EPSILON)
            {
                return new Point2D(LineStartX, LineStartY);
            }

            var u = ((point2D.GetX() - LineStartX) * (LineEndX - LineStartX) + (point2D.GetY() - LineStartY) * (LineEndY - LineStartY)) / (lineNorm);
            double p1x = LineStartX + (LineEndX - LineStartX) * u;
            double p1y = LineStartY + (LineEndY - LineStartY) * u;
            double dpcp, d;

            double px = FocusX - 2.0 * Radius * RadiusX;
            double py = FocusY - 2.0 * Radius * RadiusY;
            double rx = RadiusX;
            double ry = RadiusY;

            dpcp = Parabola2D.Distance(px, py, p1x, p1y);
            // Height above the directrix at lateral offset dpcp from cp: the GetFunctionValue
            // formula without its zero-radius guard.
            d = 0.25 * dpcp * dpcp / Radius + Radius;
            return new Point2D(p1x + d * rx, p1y + d * ry);
        }

        public double GetFunctionValue(double d)
        {
            if (Radius <= EPSILON)
            {
                return 0.0;
            }

            // Example: Radius 1 and d 4 give 4 + 1 = 5, the curve's height 4 units sideways from
            // the vertex.
            return 0.25 * d * d / Radius + Radius;
        }

        /// <summary>
        /// Picks the candidate whose directrix foot lies nearest the reference point's foot; each
        /// foot is the point minus the axis vector scaled by its focus distance. For points on the
        /// parabola, this compares positions along the curve. An empty array throws
        /// IndexOutOfRangeException, ties keep the earlier element, and the element instance itself
        /// is returned.
        /// </summary>
        public static Point2D GetClosestPointFromArray(Parabola2D parabola, Point2D parabolaPoint, Point2D[] parabolaPointsToApproximate)
        {
            if (parabola == null || parabolaPoint == null || parabolaPointsToApproximate == null)
            {
                return null;
            }

            var d = Parabola2D.Distance(parabolaPoint.X, parabolaPoint.Y, parabola.FocusX, parabola.FocusY);
            var sourceX = parabolaPoint.X - parabola.RadiusX * d;
            var sourceY = parabolaPoint.Y - parabola.RadiusY * d;
            d = Parabola2D.Distance(parabolaPointsToApproximate[0].X, parabolaPointsToApproximate[0].Y, parabola.FocusX, parabola.FocusY);
            var targetX = parabolaPointsToApproximate[0].X - parabola.RadiusX * d;
            var targetY = parabolaPointsToApproximate[0].Y - parabola.RadiusY * d;
            var minDist = Parabola2D.Distance(targetX, targetY, sourceX, sourceY);
            var minIndex = 0;
            for (var i = 1; i < parabolaPointsToApproximate.Length; i++)
            {
                d = Parabola2D.Distance(parabolaPointsToApproximate[i].X, parabolaPointsToApproximate[i].Y, parabola.FocusX, parabola.FocusY);
                targetX = parabolaPointsToApproximate[i].X - parabola.RadiusX * d;
                targetY = parabolaPointsToApproximate[i].Y - parabola.RadiusY * d;
                d = Parabola2D.Distance(targetX, targetY, sourceX, sourceY);
                if (d < minDist)
                {
                    minDist = d;
                    minIndex = i;
                }
            }

            return parabolaPointsToApproximate[minIndex];
        }

        /// <summary>
        /// Projects the focus onto the directrix line, with a as the parameter from the end toward
        /// the start. Half the focus-minus-foot vector gives Radius (its length) and the unit axis.
        /// Example: directrix (0,0)-(4,0) and focus (1,3) give foot (1,0), Radius 1.5 and axis
        /// (0,1). All three values stay zero for a directrix with squared length at most EPSILON,
        /// or for a focus within about 2e-8 of the line.
        /// </summary>
        private static double[] CalculateParameters(double lineStartX, double lineStartY, double lineEndX, double lineEndY, double focusX, double focusY)
        {
            double[] param;
            var param1 = new double[3];
            param = param1;
            
            var lineSegLenSq = Parabola2D.GetDistanceSquare(lineStartX, lineStartY, lineEndX, lineEndY);
            if (lineSegLenSq <= EPSILON)
            {
                return param;
            }

            var vx = lineStartX - lineEndX;
            var vy = lineStartY - lineEndY;
            var a = (((focusX - lineEndX) * vx) + ((focusY - lineEndY) * vy)) / lineSegLenSq;
            var projX = lineEndX + vx * a;
            var projY = lineEndY + vy * a;

            var cx = (focusX - projX) * 0.5;
            var cy = (focusY - projY) * 0.5;
            var sqrLenC = Math.Sqrt(cx * cx + cy * cy);
            if (sqrLenC > EPSILON)
            {
                param[0] = cx / sqrLenC;
                param[1] = cy / sqrLenC;
                param[2] = sqrLenC;
            }

            return param;
        }

        /// <summary>
        /// Places Start and End on the parabola above the two directrix endpoints and the control
        /// point where their tangents cross.
        /// </summary>
        private void SetCurve()
        {
            var arr = Parabola2D.GetParabolEndPoint(this.LineStartX, this.LineStartY, this.FocusX, this.FocusY, this.RadiusX, this.RadiusY, this.Radius);
            var startX = arr[0];
            var startY = arr[1];
            arr = Parabola2D.GetParabolEndPoint(this.LineEndX, this.LineEndY, this.FocusX, this.FocusY, this.RadiusX, this.RadiusY, this.Radius);
            var endX = arr[0];
            var endY = arr[1];
            arr = Parabola2D.GetControlPoint(this.LineStartX, this.LineStartY, this.LineEndX, this.LineEndY, this.FocusX, this.FocusY);
            var ctrlX = arr[0];
            var ctrlY = arr[1];
            this.SetCurve(startX, startY, ctrlX, ctrlY, endX, endY);
        }

        /// <summary>
        /// For a directrix point P, the curve point P + t·axis must be equally far from the focus
        /// and from P, which solves to t = |P - focus|²/(4r). Example: P (0,0), focus (2,2) and r 1
        /// give t 2 and (0,2).
        /// </summary>
        private static double[] GetParabolEndPoint(double lineX, double lineY, double focusX, double focusY, double radiusX, double radiusY, double radius)
        {
            var d = Parabola2D.GetDistanceSquare(lineX, lineY, focusX, focusY);
            var dist = d / (4 * radius);
            return new double[2] { lineX + dist * radiusX, lineY + dist * radiusY };
        }

        /// <summary>
        /// The tangent at a curve point is the perpendicular bisector of the focus and that point's
        /// directrix foot. Each tangent is therefore written as the line through the focus–endpoint
        /// midpoint with normal (focus - endpoint), and Cramer's rule on the 2×2 system gives their
        /// crossing, the quadratic Bezier control point.
        /// </summary>
        private static double[] GetControlPoint(double lineStartX, double lineStartY, double lineEndX, double lineEndY, double focusX, double focusY)
        {
            var ctrl = new double[2];
            var startMidX = 0.5 * (focusX + lineStartX);
            var startMidY = 0.5 * (focusY + lineStartY);
            var endMidX = 0.5 * (focusX + lineEndX);
            var endMidY = 0.5 * (focusY + lineEndY);
            
            var a = focusY - lineStartY;
            var b = lineStartX - focusX;
            var c = focusY - lineEndY;
            var d = lineEndX - focusX;
            var det = a * d - b * c;
            var e = startMidY * a - startMidX * b;
            var f = endMidY * c - endMidX * d;
            var precision = Math.Abs(a * b + c * d);

            // Parallel tangents, with det tiny in both absolute and relative terms, fall back to
            // the midpoint of the directrix endpoints.
            if (Math.Abs(det) <= EPSILON && Math.Abs(det) <= precision * EPSILON)
            {
                ctrl[0] = 0.5 * (lineStartX + lineEndX);
                ctrl[1] = 0.5 * (lineStartY + lineEndY);
            }
            else
            {
                ctrl[0] = (c * e - a * f) / det;
                ctrl[1] = (d * e - b * f) / det;
            }

            return ctrl;
        }

        /// <summary>
        /// Euclidean distance from (d, d1) to (d2, d3).
        /// </summary>
        private static double Distance(double d, double d1, double d2, double d3)
        {
            return Math.Sqrt(Parabola2D.GetDistanceSquare(d, d1, d2, d3));
        }

        private static double GetDistanceSquare(double d, double d1, double d2, double d3)
        {
            var vx = Math.Abs(d2 - d);
            var vy = Math.Abs(d3 - d1);
            return vx * vx + vy * vy;
        }

        /// <summary>
        /// True when the point's perpendicular foot lies between the segment endpoints. In squared
        /// distances, dist2 - dist1 equals (1 - 2u)·d for projection parameter u, so the test is |1
        /// - 2u| &lt; 1 + EPSILON/d. Example: for segment (0,0)-(2,0), point (1,5) gives |26 - 26|
        /// - 4 &lt; 0, which is true; point (3,0) gives |1 - 9| - 4 = 4, which is false.
        /// </summary>
        private static bool IsInLineStripe(double lineStartX, double lineStartY, double lineEndX, double lineEndY, double pointX, double pointY)
        {
            var d = Parabola2D.GetDistanceSquare(lineStartX, lineStartY, lineEndX, lineEndY);
            var dist1 = Parabola2D.GetDistanceSquare(lineStartX, lineStartY, pointX, pointY);
            var dist2 = Parabola2D.GetDistanceSquare(pointX, pointY, lineEndX, lineEndY);
            return Math.Abs(dist2 - dist1) - d < EPSILON;
        }

        private bool IsInParabolaLineStripe(Point2D point)
        {
            return IsInLineStripe(
                this.LineStartX,
                this.LineStartY,
                this.LineEndX,
                this.LineEndY,
                point.X, point.Y);
        }

        private static double[] GetSegmentIntersection(double line1StartX, double line1StartY, double line1EndX, double line1EndY, double line2StartX, double line2StartY, double line2EndX, double line2EndY)
        {
            var vx = line1EndX - line1StartX;
            var vy = line1EndY - line1StartY;
            var wx = line2EndX - line2StartX;
            var wy = line2EndY - line2StartY;
            var ux = line2StartX - line1StartX;
            var uy = line2StartY - line1StartY;
            var a = vx * wy - vy * wx;
            var precision = (Math.Abs(line1StartX) + Math.Abs(line1EndX)) * (Math.Abs(line2StartY) + Math.Abs(line2EndY))
                + (Math.Abs(line1StartY) + Math.Abs(line1EndY)) * (Math.Abs(line2StartX) + Math.Abs(line2EndX));

            if (Math.Abs(a) <= precision * EPSILON)
            {
                return null;
            }

            var t = (ux * wy - uy * wx) / a;
            var arr = new double[2];
            arr[0] = line1StartX + t * vx;
            arr[1] = line1StartY + t * vy;
            return arr;
        }

        /// <summary>
        /// Distance from (d, d1) to the infinite line through the two endpoints: Heron's formula
        /// gives the triangle's area, and the height is twice the area over the base. A base
        /// shorter than EPSILON returns the distance to the start point.
        /// </summary>
        private static double GetPointToLineDistance(double d, double d1, double lineStartX, double lineStartY, double lineEndX, double lineEndY)
        {

            var vx = lineStartX - lineEndX;
            var vy = lineStartY - lineEndY;
            var ux = d - lineStartX;
            var uy = d1 - lineStartY;
            var wx = d - lineEndX;
            var wy = d1 - lineEndY;
            var sqrv = Math.Sqrt(vx * vx + vy * vy);
            var sqru = Math.Sqrt(ux * ux + uy * uy);
            var sqrw = Math.Sqrt(wx * wx + wy * wy);

            if (sqrv < EPSILON)
            {
                if (double.IsNaN(sqru))
                {
                    return 0;
                }

                return sqru;
            }

            // Heron's formula
            var p = 0.5 * (sqrw + sqru + sqrv);
            var s = Math.Sqrt(p * (p - sqrw) * (p - sqru) * (p - sqrv));
            var h = 2 * s / sqrv;
            // A nearly collinear point can make the product under the root slightly negative
            // through rounding; the resulting NaN is reported as distance 0.
            if (double.IsNaN(h))
            {
                return 0;
            }

            return h;
        }


        public Point2D[] ApproximateWithLines()
        {
            // Both angles are polar angles around the focus, as GetParabolaPoint(double) uses
            // them; a Start or End on the focus yields NaN and the exception.
            var startAngle = GetPointAngle(Start);
            var endAngle = GetPointAngle(End);
            if (double.IsNaN(startAngle) || double.IsNaN(endAngle))
            {
                throw new Exception("Can't locate angle");
            }

            var contigousPoints = new List<Point2D>();
            var angle = startAngle;
            // Steps from the start angle toward the end angle by π/180 (one degree), so the points
            // follow the arc from Start to End.
            if (startAngle > endAngle)
            {
                while (angle >= endAngle)
                {
                    var contigousPoint = GetParabolaPoint(angle);
                    contigousPoints.Add(contigousPoint);
                    if (angle == endAngle)
                    {
                        break;
                    }

                    // The last step is clamped onto endAngle, or snapped there when within
                    // EPSILON, so the exact end angle is emitted before the equality check stops
                    // the loop. Example: 0 to 0.03 yields the angles 0, about 0.01745 and 0.03.
                    angle -= 0.017453292519943295;
                    if (angle < endAngle || Math.Abs(angle - endAngle) < EPSILON)
                    {
                        angle = endAngle;
                    }
                }
            }
            else
            {
                while (angle <= endAngle)
                {
                    var contigousPoint = GetParabolaPoint(angle);
                    contigousPoints.Add(contigousPoint);
                    if (angle == endAngle)
                    {
                        break;
                    }

                    angle += 0.017453292519943295;
                    if (angle > endAngle || Math.Abs(angle - endAngle) < EPSILON)
                    {
                        angle = endAngle;
                    }
                }
            }

            // Copies of Start and End replace the first and last points, removing rounding drift
            // from the polar evaluation; with equal angles, the single point becomes a copy of
            // End.
            contigousPoints[0] = new Point2D(Start.X, Start.Y);
            contigousPoints[contigousPoints.Count - 1] = new Point2D(End.X, End.Y);

            return contigousPoints.ToArray();
        }

        /// <summary>
        /// Inverts GetParabolaPoint(double). The cosine comes from the axis component of the vector
        /// toward the focus. Math.Acos loses the sign, so the points for +θ and -θ are both built,
        /// and the one whose directrix foot is nearest the given point decides.
        /// </summary>
        private double GetPointAngle(Point2D point)
        {
            var dist = point.GetDistance(FocusX, FocusY);
            if (Math.Abs(dist) < EPSILON)
            {
                return double.NaN;
            }

            double costheta = ((FocusX - point.X) * RadiusX + (FocusY - point.Y) * RadiusY) / dist;

            // Clamping keeps Math.Acos from returning NaN when rounding pushes the ratio slightly
            // past ±1.
            if (costheta > 1)
            { // to fix for further precision problems
                costheta = 1;
            }
            else if (costheta < -1)
            {
                costheta = -1;
            }

            var theta = Math.Acos(costheta);
            var p1 = GetParabolaPoint(theta);
            var p2 = GetParabolaPoint(-theta);
            var closestPoint = GetClosestPointFromArray(this, point, new Point2D[] { p1, p2 });

            // ReferenceEquals works because GetClosestPointFromArray returns the array element
            // itself.
            if (ReferenceEquals(closestPoint, p1))
            {
                return theta;
            }
            else
            {
                return -theta;
            }
        }

        public bool IsLineToLeft(Line2D line)
        {
            // Cross product of (ControlPoint - Start) with (line.Start - Start); true when the
            // line's start is on the non-positive side, collinear included. The line's end is not
            // examined.
            var u = ControlPoint.X - Start.X;
            var v = ControlPoint.Y - Start.Y;
            var m = line.Start.X - Start.X;
            var n = line.Start.Y - Start.Y;

            return u * n - m * v <= 0;
        }

        /// <summary>
        /// Tests the arc through the pieces of its line approximation.
        /// </summary>
        public bool IntersectsRectangle(double x, double y, double w, double h)
        {
            // Any approximation segment hitting the rectangle counts, so the answer is only as
            // precise as the one-degree polyline; exceptions from ApproximateWithLines pass
            // through.
            Point2D[] points = ApproximateWithLines();
            for (int i = 1; i < points.Length; i++)
            {
                if (new Line2D(points[i - 1], points[i]).IntersectsRectangle(x, y, w, h))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
