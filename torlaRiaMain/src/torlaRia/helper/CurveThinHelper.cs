/*
 * Thins a curve of points with integer x values using the Douglas-Peucker method, so it can be
 * drawn with a bounded number of points. Start tunes the distance tolerance through repeated calls
 * to Dilute. Each Dilute call clears the static outPoint list and fills it through the recursive
 * Douglas, then returns that same shared list, so the next call overwrites it. Start then keeps
 * one point per x and sorts the points by x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace torlaRia.helper
{
    public class CurveThinHelper
    {
        /// <summary>
        /// Shared output buffer that Douglas fills. Dilute empties it at the start of each run.
        /// </summary>
        private static List<MyPoint> outPoint = new List<MyPoint>();
        public static int maxPoint = 60000;//最大保留的显示点
        private static double distance(MyPoint dot, line cs)
        {
            // Perpendicular distance from the point to the line y = kx + b, computed as |k·x − y +
            // b| / √(k²+1). For k = 1, b = 0 and the point (0, 2), this gives 2/√2 ≈ 1.414.
            return Math.Abs(cs.k * dot.x - dot.y + cs.b) / Math.Sqrt(cs.k * cs.k + 1);
        }
        public class MyPoint
        {
            public int x;
            public double y;
        }
        public struct line
        {
            public double k;
            public double b;
        }
        public static List<MyPoint> Start(List<MyPoint> inPoint, int maxPoint, double peakValue)
        {
            // An input smaller than maxPoint is returned as the same list, not a copy, and skips
            // the de-duplication and sort.
            if (inPoint.Count() < maxPoint)
                return inPoint;
            // The starting tolerance is the peak value, with a lower limit of 0.1.
            double value = peakValue < 0.1 ? 0.1 : peakValue;
            List<MyPoint> outPois = new List<MyPoint>();
            List<MyPoint> result = Dilute(inPoint,value ,maxPoint);
            int count = result.Count;

           // Doubles the tolerance while the result has more than maxPoint points, then shrinks it
           // by 1% of the peak while the result has 100 points or fewer, stepping back if that
           // would exceed maxPoint.
           while (count > maxPoint && count > 2)
            {
               value *= 2;
                result = Dilute(inPoint, value, maxPoint);
                count = result.Count;
            }
           while(count <= 100 && value > peakValue / 100)
            {
               value -= peakValue / 100;
                result = Dilute(inPoint, value, maxPoint);
                count = result.Count;
                if (count > maxPoint)
                {
                    value += peakValue / 100;
                    result = Dilute(inPoint, value, maxPoint);
                    break;
                }
            }
            // Keeps the last point added for each x. This removes duplicates, because neighbouring
            // ranges share the point where they were split.
            result.GroupBy(t => t.x).ToList().ForEach(t => outPois.Add(t.Last()));
            // Sorts the points in ascending x order; this is needed because Douglas adds points
            // out of order.
            outPois.Sort(delegate(MyPoint t1, MyPoint t2) { return t1.x > t2.x ? 1 : -1; });
            return outPois;
        }
        public static List<MyPoint> Dilute(List<MyPoint> inPoint,//输入点集
             double D, int maxPoint)
        {
            int n1 = 0;
            // n2 is an exclusive end index, so Douglas treats [n1, n2) as its range and the last
            // point is InPoints[n2 - 1].
            int n2 = inPoint.Count();
            outPoint.Clear();
            Douglas(inPoint, n1, n2, D, maxPoint);
            return outPoint;
        }
        private static line parameter(MyPoint p1, MyPoint p2)
        {
            double k, b;
            line n;
            n = new line();
            // Two points with the same x divide by zero here, which gives an infinite or NaN slope
            // rather than an exception.
            k = (p2.y - p1.y) / (p2.x - p1.x);
            b = p1.y - k * p1.x;
            n.k = k;
            n.b = b;
            return n;
        }
        private static void Douglas(List<MyPoint> InPoints,	//点集
            int n1, int n2, double d, int maxPoint)//精度
        {
            // Stops recursing once the buffer holds more than maxPoint points. The result is then
            // cut short, and Start responds by raising the tolerance.
            if (outPoint.Count() > maxPoint) return;
            int farthest = 0;
            // The chord runs from the first point of the range to its last point.
            line n = parameter(InPoints[n1], InPoints[n2 - 1]);
            double max = 0;
            // A zero tolerance replaces the shared buffer with a copy of the input list.
            if (d == 0) { outPoint = new List<MyPoint>(InPoints); return; }
            for (int i = n1 + 1; i < n2 - 1; i++)
            {
                double result = distance(InPoints[i], n);
                // Using >= lets a later point at an equal distance win, so a tie picks the
                // rightmost point.
                if (result > d && result >= max)
                {
                    farthest = i;
                    max = result;
                }
            }
            // farthest is 0 when no point exceeds d. Index 0 can never be chosen, because the scan
            // starts at n1+1.
            if (farthest == 0)
            {
                // Leaf case: only the two endpoints of the range are kept.
                outPoint.Add(InPoints[n1]);
                outPoint.Add(InPoints[n2 - 1]);
            }
            else
            {
                // When the farthest point sits right after the start, only [farthest, n2) is split
                // further, and the start is appended after the recursion. This leaves the buffer
                // out of x order until Start sorts it.
                if (n1 + 1 == farthest && !(n2 - 2 == farthest))
                {
                    Douglas(InPoints, farthest, n2, d, maxPoint);
                    outPoint.Add(InPoints[n1]);
                    return;
                }
                if (n2 - 2 == farthest && !(n1 + 1 == farthest))
                {
                    // Recurses from n1 up to farthest.
                    Douglas(InPoints, n1, farthest + 1, d, maxPoint);
                    outPoint.Add(InPoints[n2 - 1]);
                    return;
                }
                // A range of exactly three points whose middle point is the farthest keeps all
                // three points.
                if (n1 + 1 == farthest && n2 - 2 == farthest)
                {
                    outPoint.Add(InPoints[farthest - 1]);
                    outPoint.Add(InPoints[farthest]);
                    outPoint.Add(InPoints[farthest + 1]);
                    return;
                }
                // General case: farthest ends the left range and starts the right one, so it is
                // added twice and then removed again by the GroupBy in Start.
                Douglas(InPoints, n1, farthest + 1, d, maxPoint);
                Douglas(InPoints, farthest, n2, d, maxPoint);
            }
        }
    }
}
