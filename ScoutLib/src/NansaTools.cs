using System;
using System.Drawing;

namespace ScoutLib
{
    /// <summary>
    /// Sampling design tools for simulated contaminant data.
    /// </summary>
    public class NansaTools
    {
        /// <summary>
        /// Node is one sample: a location on the 0 to 40 square decision unit and its contaminant
        /// value in dat.
        /// </summary>
        public struct Node
        {
            public double x, y, dat;
        }

        /// <summary>
        /// Point is a bare location. Routines that reject a location store NaN in x or y, and
        /// Update_Points_Vector later removes it.
        /// </summary>
        public struct Point
        {
            public double x, y;
        }

        /// <summary>
        /// Shovel wraps a single Point.
        /// </summary>
        public struct Shovel
        {
            public Point pts;
        }

        /// <summary>
        /// Iterate through the data file and calculate the mean if two nodes
        /// are within a certain distance.
        /// 
        /// <param name="NodeArray">Input array of nodes.</param>
        /// <param name="updated_Node_Count">The ouput value for number of duplicates in data set.</param>
        /// <returns>Revised array of nodes... merged into single node at same location.</returns>
        /// </summary>
        public static NansaTools.Node[] get_Updated_Nodes(NansaTools.Node[] NodeArray, out int updated_Node_Count)
        {
            int i, j, Num = 1;
            int num_Nodes = NodeArray.Length;
            double x0, y0, x, y;
            double sum = 0, count = 0;
            bool flag = false;
            bool[] dup = new bool[num_Nodes];

            // Flag everything as not a duplicate for the loop later
            for (i = 0; i < num_Nodes; i++)
            {
                dup[i] = false;
            }

            // Flag duplicates if any...
            i = 0;
            do
            {
                x0 = NodeArray[i].x;
                y0 = NodeArray[i].y;           // Node locations to find...

                for (j = i + 1; j < num_Nodes; j++)
                {
                    x = NodeArray[j].x;
                    y = NodeArray[j].y;        // Test Node locations if match...
                    if (x == x0 && y == y0)
                    {
                        flag = true;            // Found some duplicates to merge...
                        dup[i] = true;          // Duplicate at i location
                        dup[j] = true;          // Duplicate at j location
                    }
                }
            } while (flag == false && ++i < num_Nodes);

            // Calc number of duplicate values...
            for (i = 0; i < num_Nodes; i++)
            {
                if (dup[i] == true)
                {
                    count++;
                    sum += NodeArray[i].dat;
                    x0 = NodeArray[i].x;
                    y0 = NodeArray[i].y;
                }
                else
                {
                    Num++;                      // Increase index of final array...
                }
            }
            updated_Node_Count = Num;           // Return this value...

            NansaTools.Node[] Nodes = new Node[Num];

            j = 0;                              // Reset star index...
            for (i = 0; i < num_Nodes; i++)
            {
                if (dup[i] == false)            // Skip node if dup!
                {
                    Nodes[j] = NodeArray[i];    // Add node...
                    j++;
                }
            }

            Nodes[j].x = x0;                    // Calc and set last node
            Nodes[j].y = y0;
            Nodes[j].dat = sum / count;

            return Nodes;
        }


        /// <summary>
        /// Calculate mean value for given target vector.
        /// 
        /// <param name="NodeArray">Input array of Node structures.</param>
        /// <returns>Mean value of given Node array.</returns>
        /// </summary>
        public static double calculate_Actual_Mu(NansaTools.Node[] NodeArray)
        {
            // An empty array gives 0/0, so the result is NaN and no exception is thrown.
            int Num = NodeArray.Length;
            double sum = 0;

            for (int i = 0; i < Num; i++)
            {
                sum += NodeArray[i].dat;
            }

            return (sum / Num);
        }


        /// <summary>
        /// Iterate through the data file and calculate the mean if two nodes
        /// are within a certain distance.
        /// 
        /// <param name="NodeArray">Input array of Node structures.</param>
        /// <returns>The number of duplicate nodes found in given Node array.</returns>
        /// </summary>
        public static int Count_Dupes(NansaTools.Node[] NodeArray)
        {
            // Counts every node that shares its exact x and y with at least one other node. Both
            // members of a pair are counted, so two nodes at one spot give 2, and three give 3.
            int i, j, count = 0, num_dupes = 0;
            int num_Nodes = NodeArray.Length;
            double x0, y0, x, y;
            bool[] dup = new bool[num_Nodes];

            // Flag everything as not a duplicate for the loop later
            for (i = 0; i < num_Nodes; i++)
            {
                dup[i] = false;
            }

            // Flag duplicates if any...
            for (i = 0; i < num_Nodes; i++)
            {
                // A node already flagged as a duplicate of an earlier node is not used as a new
                // search origin. Each group of matches is found once, from its first member.
                if (dup[i] == true)
                    count++;
                else
                {
                    x0 = NodeArray[i].x;
                    y0 = NodeArray[i].y;        // Node locations to find...

                    for (j = i + 1; j < num_Nodes; j++)
                    {
                        // Flagged nodes are skipped as candidates. A node that already belongs to
                        // one group cannot be pulled into another.
                        if (dup[j] == false)
                        {
                            x = NodeArray[j].x;
                            y = NodeArray[j].y;     // Test Node locations if match...
                            // Matching uses exact floating-point equality, not a distance
                            // tolerance. Points that differ by rounding are not treated as
                            // duplicates.
                            if (x == x0 && y == y0)
                            {
                                dup[i] = true;      // Duplicate at i location
                                dup[j] = true;      // Duplicate at j location
                            }
                        }
                    }
                }
            }

            // Calc number of duplicate values...
            for (i = 0; i < num_Nodes; i++)
            {
                if (dup[i] == true)
                {
                    num_dupes++;
                }
            }

            return num_dupes;
        }


        /// <summary>
        /// Picks a random spot in Quadrant II for a potential contaminant
        /// target from a known point to start.
        /// 
        /// <param name="x">x location connected to y.</param>
        /// <param name="y">y location connected to x.</param>
        /// </summary>
        public static void Get_Potential_Background_Point(out double x, out double y)
        {
            // Plain rejection sampling over the whole 40 by 40 square. NewRandomPoint draws in [0,
            // 40), so the first draw normally passes.
            Point p;

            do
            {
                p = NewRandomPoint(0, 0, 40, 40);
            } while (is_Valid_Point(p) == false);
            x = p.x;
            y = p.y;
        }


        /// <summary>
        /// x supersedes and means Quadrant 2 exclusively!
        /// 
        /// Picks a random spot in Quadrant II for a potential contaminant
        /// target from a known point to start.
        /// 
        /// <param name="Exclude_Flag">Exclude Quadrant 2 for background points.</param>
        /// <param name="x">x location connected to y.</param>
        /// <param name="y">y location connected to x.</param>
        /// </summary>
        public static void Get_Potential_Background_Point(bool Exclude_Flag, out double x, out double y)
        {
            Point p;

            do
            {
                p = NewRandomPoint(0, 0, 40, 40);
            } while (is_Valid_Point(Exclude_Flag, p.x, p.y) == false);
            x = p.x;
            y = p.y;
        }


        /// <summary>
        /// Picks a random spot in any of the four Quadrants for a potential contaminant
        /// target from a known point to start.
        /// 
        /// <param name="Code">Can be Full, Square, Circle, or Mixed...</param>
        /// <param name="X">Known x location...</param>
        /// <param name="Y">Known y location...</param>
        /// <param name="RangeX">The closeness to other Full_Focus_Points...</param>
        /// <param name="RangeY">The closeness to other Full_Focus_Points...</param>
        /// <param name="x">x location connected to y.</param>
        /// <param name="y">y location connected to x.</param>
        /// </summary>
        public static void Get_Potential_Contaminant_Point(int Code, double X, double Y, double RangeX, double RangeY, out double x, out double y)
        {
            // Each shape is redrawn until the point falls inside the square. A centre near an edge
            // can take several tries, and a centre far outside the square can make the loop run
            // for a long time.
            Point p;

            switch (Code)
            {
                // The out parameters are assigned in every branch, including default, as the
                // compiler requires.
                case (int)TARGETCODES.FULL:
                    do
                    {
                        p = Full_Focus_Point(X, Y, RangeX, RangeY);
                    } while (is_Valid_Point(p) == false);
                    x = p.x;
                    y = p.y;
                    break;

                case (int)TARGETCODES.SQUARE:
                    do
                    {
                        p = Square_Focus_Point(X, Y, RangeX, RangeY);
                    } while (is_Valid_Point(p) == false);
                    x = p.x;
                    y = p.y;
                    break;

                case (int)TARGETCODES.CIRCLE:
                    do
                    {
                        p = Circle_Focus_Point(X, Y, RangeX, RangeY);
                    } while (is_Valid_Point(p) == false);
                    x = p.x;
                    y = p.y;
                    break;

                case (int)TARGETCODES.MIXED:
                    do
                    {
                        p = Mixed_Focus_Point(X, Y, RangeX, RangeY);
                    } while (is_Valid_Point(p) == false);
                    x = p.x;
                    y = p.y;
                    break;

                // Any code that is not a known target shape falls back to a uniform point over the
                // whole unit, ignoring X, Y and the ranges.
                default:
                    do
                    {
                        p = NewRandomPoint(0, 0, 40, 40);
                    } while (is_Valid_Point(p) == false);
                    x = p.x;
                    y = p.y;
                    break;
            }

        }


        /// <summary>
        /// Mostly random focus based point.
        /// 
        /// <param name="X">Known x location...</param>
        /// <param name="Y">Known y location...</param>
        /// <param name="RangeX">The closeness to other Full_Focus_Points...</param>
        /// <param name="RangeY">The closeness to other Full_Focus_Points...</param>
        /// <returns>New generated Point.</returns>
        /// </summary>
        public static Point Mixed_Focus_Point(double X, double Y, double RangeX, double RangeY)
        {
            // Picks one of the six focus shapes with equal chance, so a mixed target contains
            // tight cores and looser scatter around the same centre.
            Point p;
            int Code;

            // Next(6) returns 0 to 5, so every value has a case and the default branch is never
            // reached.
            Code = Utility.Rand().Next(6);
            switch (Code)
            {
                case 0:
                    p = Ultra_Focus_Point(X, Y, RangeX, RangeY);
                    break;
                case 1:
                    p = Super_Focus_Point(X, Y, RangeX, RangeY);
                    break;
                case 2:
                    p = Circle_Focus_Point(X, Y, RangeX, RangeY);
                    break;
                case 3:
                    p = Square_Focus_Point(X, Y, RangeX, RangeY);
                    break;
                case 4:
                    p = Rough_Focus_Point(X, Y, RangeX, RangeY);
                    break;
                case 5:
                    p = Full_Focus_Point(X, Y, RangeX, RangeY);
                    break;
                default:
                    p = Mixed_Focus_Point(X, Y, RangeX, RangeY);
                    break;
            }

            return p;
        }


        /// <summary>
        /// Picks a random spot in any Quadrant for a potential contaminant
        /// target from a known point to start.
        /// 
        /// <param name="LeftX">Area to project from... mid x-axis...</param>
        /// <param name="LowY">Area to project from... mid y-axis...</param>
        /// <param name="RangeX">The range used for random generation...</param>
        /// <param name="RangeY">The range used for random generation...</param>
        /// <returns>New generated Point.</returns>
        /// </summary>
        public static Point NewRandomPoint(double LeftX, double LowY, double RangeX, double RangeY)
        {
            Point p;

            // NextDouble is in [0, 1), so each coordinate lies in [LeftX, LeftX + RangeX) and
            // [LowY, LowY + RangeY). The far edge is never produced.
            p.x = LeftX + RangeX * Utility.Rand().NextDouble();
            p.y = LowY + RangeY * Utility.Rand().NextDouble();
            return p;
        }


        /// <summary>
        /// Picks a random spot in any Quadrant for a potential contaminant
        /// target. Centered right in the middle of the scene.
        /// 
        /// <param name="X">Area to project from... mid x-axis...</param>
        /// <param name="Y">Area to project from... mid y-axis...</param>
        /// <param name="RangeX">The range used for random generation...</param>
        /// <param name="RangeY">The range used for random generation...</param>
        /// <returns>New generated Point.</returns>
        /// </summary>
        public static Point Full_Focus_Point(double X, double Y, double RangeX, double RangeY)
        {
            // Uniform box centred on (X, Y). For example, X = 10 and RangeX = 4 gives x in [8,
            // 12).
            Point p;
            double LeftX, LowY;

            // Center point...
            LeftX = X - RangeX / 2;
            LowY = Y - RangeY / 2;

            p.x = LeftX + RangeX * Utility.Rand().NextDouble();
            p.y = LowY + RangeY * Utility.Rand().NextDouble();
            return p;
        }


        /// <summary>
        /// Picks a random spot in any Quadrant for a potential contaminant
        /// target from a known projected point.  Mostly random...
        /// 
        /// <param name="X">Area that it's centered around x-axis...</param>
        /// <param name="Y">Area that it's centered around y-axis...</param>
        /// <param name="RangeX">The range used for random generation...</param>
        /// <param name="RangeY">The range used for random generation...</param>
        /// <returns>New generated Point.</returns>
        /// </summary>
        public static Point Rough_Focus_Point(double X, double Y, double RangeX, double RangeY)
        {
            Point p;

            // The difference of two uniform draws gives a triangular spread on (X - RangeX, X +
            // RangeX), densest at the centre. With RangeX = 4, x lies between X - 4 and X + 4.
            p.x = X + RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.y = Y + RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();

            return p;
        }


        /// <summary>
        /// Picks a random spot in any Quadrant for a potential contaminant
        /// that's nice and square in shape.
        /// 
        /// <param name="X">Area that it's centered around x-axis...</param>
        /// <param name="Y">Area that it's centered around y-axis...</param>
        /// <param name="RangeX">The range used for random generation...</param>
        /// <param name="RangeY">The range used for random generation...</param>
        /// <returns>New generated Point.</returns>
        /// </summary>
        public static Point Square_Focus_Point(double X, double Y, double RangeX, double RangeY)
        {
            // Two triangular terms at half range are added together. The reach stays at plus or
            // minus RangeX, but the spread narrows toward the centre.
            Point p;
            RangeX /= 2;
            RangeY /= 2;

            // After the halving, RangeX = 4 gives two pairs of width 2 each, so x still stays
            // within X - 4 and X + 4.
            p.x = X + RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();

            p.y = Y + RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();

            return p;
        }


        /// <summary>
        /// Picks a random spot in any Quadrant for a potential contaminant
        /// that's nice and round in shape.
        /// 
        /// <param name="X">Area that it's centered around x-axis...</param>
        /// <param name="Y">Area that it's centered around y-axis...</param>
        /// <param name="RangeX">The range used for random generation...</param>
        /// <param name="RangeY">The range used for random generation...</param>
        /// <returns>New generated Point.</returns>
        /// </summary>
        public static Point Circle_Focus_Point(double X, double Y, double RangeX, double RangeY)
        {
            // Four differences at a quarter of the range. The reach stays at plus or minus RangeX
            // and the spread tightens further, because the sum of many uniform terms approaches a
            // bell shape.
            Point p;
            // Dividing by the number of pairs keeps the total reach equal to RangeX. If a pair is
            // added without changing the divisor, the cloud grows wider.
            RangeX /= 4;
            RangeY /= 4;

            p.x = X + RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();

            p.y = Y + RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();

            return p;
        }


        /// <summary>
        /// References X, Y RangeX RangeY: Relativity is the key!
        /// Picks a random spot in any Quadrant for a potential contaminant
        /// that's nice and round in shape but small compared to the
        /// Circle focus points.
        /// 
        /// <param name="X">Area that it's centered around x-axis...</param>
        /// <param name="Y">Area that it's centered around y-axis...</param>
        /// <param name="RangeX">The range used for random generation...</param>
        /// <param name="RangeY">The range used for random generation...</param>
        /// <returns>New generated Point.</returns>
        /// </summary>
        public static Point Super_Focus_Point(double X, double Y, double RangeX, double RangeY)
        {
            // Eight differences at an eighth of the range. The reach is still plus or minus
            // RangeX, but the points gather more tightly around (X, Y) than with Circle.
            Point p;
            // The divisor matches the eight pairs per axis below.
            RangeX /= 8;
            RangeY /= 8;

            p.x = X + RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();

            p.y = Y + RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();

            return p;
        }


        /// <summary>
        /// References X, Y RangeX RangeY: Relativity is the key!
        /// Picks a random spot in any Quadrant for a potential contaminant
        /// that's nice and round in shape but small compared to the
        /// Super focus points.
        /// 
        /// <param name="X">Area that it's centered around x-axis...</param>
        /// <param name="Y">Area that it's centered around y-axis...</param>
        /// <param name="RangeX">The range used for random generation...</param>
        /// <param name="RangeY">The range used for random generation...</param>
        /// <returns>New generated Point.</returns>
        /// </summary>
        public static Point Ultra_Focus_Point(double X, double Y, double RangeX, double RangeY)
        {
            // Sixteen differences at a sixteenth of the range give the tightest core of the focus
            // shapes while keeping the same outer reach.
            Point p;
            // The divisor matches the sixteen pairs per axis below.
            RangeX /= 16;
            RangeY /= 16;

            p.x = X + RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();
            p.x += RangeX * Utility.Rand().NextDouble() - RangeX * Utility.Rand().NextDouble();

            p.y = Y + RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();
            p.y += RangeY * Utility.Rand().NextDouble() - RangeY * Utility.Rand().NextDouble();

            return p;
        }


        /// <summary>
        /// Raise every sample below the detection limit up to the detection limit.
        /// 
        /// <param name="DetectionLimit">The sample detection limit.</param>
        /// <param name="Nodes">The Nodes vector to be corrected...</param>
        /// <returns>The number of Nodes that were modified...</returns>
        /// </summary>
        public static int Fix_Detection_Limit(double DetectionLimit, NansaTools.Node[] Nodes)
        {
            // The array is changed in place, so the caller's nodes are raised. The count lets the
            // caller report how many values were clipped.
            int count = 0;
            for (int ii = 0; ii < Nodes.Length; ii++)
            {
                // Values equal to the limit are counted too, so an array already at the limit
                // still reports changes.
                if (Nodes[ii].dat <= DetectionLimit)
                {
                    count++;
                    Nodes[ii].dat = DetectionLimit;
                }
            }

            return count;
        }


        /// <summary>
        /// Determine if a Point is in a quadrant.
        /// 
        /// <param name="p">The Point structure to examine.</param>
        /// <returns>True if it is in that quadrant.  False otherwise.</returns>
        /// </summary>
        public static bool is_In_Quadrant_1(Point p)
        {
            // Quadrant 1 is the upper right, x and y in [20, 40). The lower bound is inclusive and
            // the upper bound exclusive, so 20 belongs here and 40 belongs nowhere.
            if (p.x < 20) return false;
            else if (p.y < 20) return false;
            else if (p.x >= 40) return false;
            else if (p.y >= 40) return false;

            return true;
        }


        /// <summary>
        /// Determine if a Point is in a quadrant.
        /// 
        /// <param name="p">The Point structure to examine.</param>
        /// <returns>True if it is in that quadrant.  False otherwise.</returns>
        /// </summary>
        public static bool is_In_Quadrant_2(Point p)
        {
            // Quadrant 2 is the upper left, x in [0, 20) and y in [20, 40).
            if (p.x < 0) return false;
            if (p.y < 20) return false;
            if (p.x >= 20) return false;
            if (p.y >= 40) return false;

            return true;
        }


        /// <summary>
        /// Determine if a Point is in a quadrant.
        /// 
        /// <param name="p">The Point structure to examine.</param>
        /// <returns>True if it is in that quadrant.  False otherwise.</returns>
        /// </summary>
        public static bool is_In_Quadrant_3(Point p)
        {
            // Quadrant 3 is the lower left, x and y in [0, 20).
            if (p.x < 0) return false;
            if (p.y < 0) return false;
            if (p.x >= 20) return false;
            if (p.y >= 20) return false;

            return true;
        }


        /// <summary>
        /// Determine if a Point is in a quadrant.
        /// 
        /// <param name="p">The Point structure to examine.</param>
        /// <returns>True if it is in that quadrant.  False otherwise.</returns>
        /// </summary>
        public static bool is_In_Quadrant_4(Point p)
        {
            // Quadrant 4 is the lower right, x in [20, 40) and y in [0, 20). Together the four
            // half-open quadrants cover [0, 40) squared with no overlap.
            if (p.x < 20) return false;
            if (p.y < 0) return false;
            if (p.x >= 40) return false;
            if (p.y >= 20) return false;

            return true;
        }


        /// <summary>
        /// Determine if a Point is valid for calculation.
        /// 
        /// <param name="p">The Point structure to examine.</param>
        /// <returns>True if it is valid.  False otherwise.</returns>
        /// </summary>
        public static bool is_Valid_Point(Point p)
        {
            // The unit is the half-open square [0, 40) by [0, 40). A point at exactly 40 is
            // rejected, which matches the upper bound NewRandomPoint can produce.
            if (p.x < 0) return false;
            if (p.y < 0) return false;
            if (p.x >= 40) return false;
            if (p.y >= 40) return false;

            return true;
        }


        /// <summary>
        /// Determine if a Point is valid for calculation.
        /// 
        /// <param name="x">The x axis to examine.</param>
        /// <param name="y">The x axis to examine.</param>
        /// <returns>True if it is valid.  False otherwise.</returns>
        /// </summary>
        public static bool is_Valid_Point(double x, double y)
        {
            // Same bounds as the Point overload, for callers that hold bare coordinates.
            if (x < 0) return false;
            if (y < 0) return false;
            if (x >= 40) return false;
            if (y >= 40) return false;

            return true;
        }


        /// <summary>
        /// Detiermine if a Point is valid for calculation.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="x">The x axis to examine.</param>
        /// <param name="y">The x axis to examine.</param>
        /// <returns>True if it is valid.  False otherwise.</returns>
        /// </summary>
        public static bool is_Valid_Point(bool Exclude, double x, double y)
        {
            // With Exclude set, Quadrant 2 counts as outside. Without it, this gives the same
            // answer as the plain bounds check, except for a NaN coordinate (Get_Fixed_Points
            // gives one past the unit edge): every quadrant test would pass it, so it is refused.
            if (Double.IsNaN(x) || Double.IsNaN(y)) return false;
            Point p;
            p.x = x;
            p.y = y;

            if (is_In_Quadrant_1(p))
                return true;

            if (is_In_Quadrant_3(p))
                return true;

            if (is_In_Quadrant_4(p))
                return true;

            // Quadrant 2 is tested last, so the flag only decides points that lie in no other
            // quadrant.
            if (Exclude) return false;

            if (is_In_Quadrant_2(p))
                return true;

            return false;
        }


        /// <summary>
        /// Determine if a sample is valid for calculation.
        /// 
        /// <param name="Nodes">An array of Nodes, not a Point array.</param>
        /// <returns>True if the sample should be excluded.  False otherwise.</returns>
        /// </summary>
        public static bool is_Excluded_Data(Node[] Nodes)
        {
            {
                // Returns true only when no node lies in Quadrant 2. A null array throws, and an
                // empty array returns true.
                Point p;

                for (int i = 0; i < Nodes.Length; i++)
                {
                    p.x = Nodes[i].x;
                    p.y = Nodes[i].y;
                    if (is_In_Quadrant_2(p) == true)
                        return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Determine if a Point is within cell range values.
        /// 
        /// <param name="xVal">The x axis to examine.</param>
        /// <param name="yVal">The x axis to examine.</param>
        /// <param name="MinX">Leftmost x-axis point.</param>
        /// <param name="MinY">Lowest y-axis point.</param>
        /// <param name="MaxX">Rightmost x-axis point.</param>
        /// <param name="MaxY">Highest y-axis point.</param>
        /// <returns>True if it is valid.  False otherwise.</returns>
        /// </summary>
        private static bool is_Valid_Point(double xVal, double yVal, double MinX, double MinY, double MaxX, double MaxY)
        {
            // The bounds here are inclusive on both ends, unlike the quadrant checks, so a point
            // exactly on MaxX or MaxY passes.
            if (xVal < MinX) return false;
            if (yVal < MinY) return false;
            if (xVal > MaxX) return false;
            if (yVal > MaxY) return false;

            return true;
        }


        /// <summary>
        /// Calculate contaminant based on distance decay.
        /// 
        /// <param name="source_X">Starting x location.</param>
        /// <param name="source_Y">Starting y location.</param>
        /// <param name="X">Target x location.</param>
        /// <param name="Y">Target y location.</param>
        /// <param name="Factor">Decay factor...</param>
        /// <param name="Source_Contaminant">Base contaminant amount.</param>
        /// <returns>The value of a new contaminant based on distance.</returns>
        /// </summary>
        public static double Calc_Decreasing_Contaminant(double source_X, double source_Y, double X, double Y,
                                                            double Factor, double Source_Contaminant)
        {
            // Linear decay. The value is full at the source and falls to zero at distance Factor.
            // For example, Source 100, Factor 10 and r = 4 give 100 * 6 / 10 = 60.
            double r = Math.Sqrt((Math.Pow((source_X - X), 2)) + (Math.Pow((source_Y - Y), 2)));
            double d = Source_Contaminant * ((Factor - r) / Factor);

            // Beyond Factor the formula turns negative, so the result is clamped to 0.
            if (d > 0) return d;

            return 0;
        }


        /// <summary>
        /// Size it! DU Cell sizing to create square grid cells based on bins of data to add...
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="MinX">Leftmost x-axis point.</param>
        /// <param name="MinY">Lowest y-axis point.</param>
        /// <param name="MaxX">Rightmost x-axis point.</param>
        /// <param name="MaxY">Highest y-axis point.</param>
        /// <param name="Cell_Width">The cell width.</param>
        /// <param name="Cell_Height">The cell width.</param>
        /// </summary>
        public static void Size_It(int MaxNum, double MinX, double MinY, double MaxX, double MaxY,
                                            out double Cell_Width, out double Cell_Height)
        {
            // Splits the unit into a square-ish grid of MaxNum cells.
            double DU_Width, DU_Height;

            DU_Width = MaxX - MinX;
            DU_Height = MaxY - MinY;

            // A perfect square such as 16 gives an exact 4 by 4 grid with 40 / 4 = 10 per cell.
            // Otherwise the cell size is unit / sqrt(MaxNum); for 10 that is 40 / 3.162, about
            // 12.65. That grid does not tile evenly, and later walks either run past the unit or
            // give NaN points.
            int num = (int)Math.Sqrt(MaxNum);
            if ((num * num) == MaxNum)
            {
                Cell_Width = DU_Width / num;
                Cell_Height = DU_Height / num;
            }
            else
            {
                // Real-valued division keeps the cell area near unit area / MaxNum even when
                // MaxNum is not a square.
                Cell_Width = DU_Width / Math.Sqrt(MaxNum);
                Cell_Height = DU_Height / Math.Sqrt(MaxNum);
            }
        }


        /// <summary>
        /// Build an array of Nodes from coordinate and data vectors.
        /// 
        /// <param name="n">Index for the vectors.</param>
        /// <param name="X">The X-axis.</param>
        /// <param name="Y">The Y-axis.</param>
        /// <param name="Data">The Data contamination values.</param>
        /// <returns>Array of Nodes.</returns>
        /// </summary>
        public static NansaTools.Node[] get_Nodes_From_Vectors(int n, double[] X, double[] Y, double[] Data)
        {
            // n must not exceed the length of any of the three arrays, or indexing throws. Extra
            // entries beyond n are ignored.
            Node[] Node_Vector = new Node[n];

            for (int i = 0; i < n; i++)
            {
                Node_Vector[i].x = X[i];
                Node_Vector[i].y = Y[i];
                Node_Vector[i].dat = Data[i];
            }

            return Node_Vector;
        }


        /// <summary>
        /// Give the quadrant for each data sample.
        /// 
        /// <param name="Proportions_Count_Vector">Calculate proportions from vector.</param>
        /// <param name="Nodes">The node array.</param>
        /// <returns>Smaller Nodes out of it...</returns>
        /// </summary>
        private static NansaTools.Node[] get_Target_Nodes(int[] Proportions_Count_Vector, Node[] Nodes)
        {
            int i, Num = 0;

            for (i = 0; i < 4; i++)
                Num += Proportions_Count_Vector[i];

            NansaTools.Node[] Node_Vector = new Node[Num];

            for (i = 0; i < Num; i++)
            {
                Node_Vector[i] = Nodes[i];
            }

            return Node_Vector;
        }


        /// <summary>
        /// Ensure a potential new contaminant target does not lie
        /// within 'Range' units away of another target.
        /// 
        /// <param name="p">The point to check...</param>
        /// <param name="Range">The range from the point...</param>
        /// <param name="Nodes">The nodes where contamination is...</param>
        /// <returns>True if it lies within 'Range' of another target.  False otherwise.</returns>
        /// </summary>
        public static bool is_Target_Within_Cell(Point p, double Range, Node[] Nodes)
        {
            // The test window is the square from p to p + Range in both axes, not a circle around
            // p. It is closed at the low edge and open at the high edge, matching the quadrant
            // convention.
            Point p0;
            double minX = p.x;
            double minY = p.y;
            double maxX = p.x + Range;
            double maxY = p.y + Range;

            for (int i = 0; i < Nodes.Length; i++)
            {
                p0.x = Nodes[i].x;
                p0.y = Nodes[i].y;

                if (p0.x >= minX && p0.x < maxX && p0.y >= minY && p0.y < maxY)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Calc PP's.
        /// 
        /// <param name="jj">PP Index.</param>
        /// <param name="indexVector">Vector of index's.</param>
        /// <param name="Data_Matrix">Data matrix from SGeMS output.</param>
        /// <returns>The nodes given an index vector.</returns>
        /// </summary>
        public static double[] get_Data_Vector(int jj, int[] indexVector, double[,] Data_Matrix)
        {
            // Negative entries in indexVector mark samples with no match, such as the -999
            // sentinel, and are skipped. The result can therefore be shorter than indexVector.
            int i, count = 0;
            int count2 = 0;

            // A first pass sizes the result exactly, so no trimming is needed afterwards.
            for (i = 0; i < indexVector.Length; i++)
            {
                if (indexVector[i] >= 0) count2++;
            }

            double[] Node_Vector = new double[count2];

            for (i = 0; i < indexVector.Length; i++)
            {
                if (indexVector[i] >= 0)
                {
                    // Data_Matrix rows are sample locations and columns are the jj series. jj must
                    // be a valid column.
                    Node_Vector[count] = Data_Matrix[indexVector[i], jj];
                    count++;
                }
            }

            return Node_Vector;
        }


        /// <summary>
        /// Get rid of NaN's and update conditioned data vector.
        /// 
        /// <param name="Data">Data vector of double.</param>
        /// <returns>The new Data vector free of NaN's.</returns>
        /// </summary>
        public static double[] Update_Data_Vector(double[] Data)
        {
            // Two passes: count the non-NaN values, then copy them in order. The result keeps the
            // original order and may be empty, never null.
            int n = Data.Length, i;
            int num = 0;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(Data[i]) == false)
                    num++;
            }

            double[] Node_Vector = new double[num];

            num = 0;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(Data[i]) == false)
                {
                    Node_Vector[num] = Data[i];
                    num++;
                }
            }

            return Node_Vector;
        }


        /// <summary>
        /// Calc PP's.
        /// 
        /// <param name="NumSamp">Number of samples in composite.</param>
        /// <param name="Data">Copy of Node data vector.</param>
        /// <returns>The Node vector.</returns>
        /// </summary>
        private static double[] Update_Composite_Data_Vector(int NumSamp, double[] Data)
        {
            // A null input, or one with only NaN values, gives null rather than an empty array.
            // Callers test for null and record a NaN mean with zero samples.
            if (Data == null) return null;

            int n = Data.Length, i;
            int num = 0;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(Data[i]) == false)
                    num++;
            }

            if (num == 0) return null;

            double[] Node_Vector = new double[num];

            num = 0;
            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(Data[i]) == false)
                {
                    Node_Vector[num] = Data[i];
                    num++;
                }
            }

            // When the cell holds no more values than requested, all of them are used. The
            // composite then has fewer than NumSamp members.
            if (Node_Vector.Length <= NumSamp) return Node_Vector;

            // Get random indices for NumSamp collection of samples
            int[] indices = MatVec.get_Random_Exclusive_Index_Vector(NumSamp, Node_Vector.Length);
            double[] Composite_Vector = new double[NumSamp];

            // Return the proper collection of data...
            for (i = 0; i < NumSamp; i++)
            {
                Composite_Vector[i] = Node_Vector[indices[i]];
            }

            return Composite_Vector;
        }


        /// <summary>
        /// Get rid of NaN's and update conditioned data vector.
        /// 
        /// <param name="points">Point vector of Point data structures.</param>
        /// <returns>The new Point vector free of NaN's.</returns>
        /// </summary>
        private static Point[] Update_Points_Vector(Point[] points)
        {
            // Drops any point whose x or y is NaN, keeping order. Callers use this both to remove
            // invalid grid points and to remove points already taken.
            int n = points.Length, i;
            int num = 0;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(points[i].x) == false && Double.IsNaN(points[i].y) == false)
                    num++;
            }

            Point[] pt_Vector = new Point[num];

            num = 0;

            for (i = 0; i < n; i++)
            {
                if (Double.IsNaN(points[i].x) == false && Double.IsNaN(points[i].y) == false)
                {
                    pt_Vector[num] = points[i];
                    num++;
                }
            }

            return pt_Vector;
        }


        /// <summary>
        /// Empty cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Range">Distance from other Nodes that one should maintain.</param>
        /// <param name="Nodes">The node array.</param>
        /// <returns>Empty cells points...</returns>
        /// </summary>
        private static Point[] get_Empty_Cell_Points(bool Exclude, double Range, Node[] Nodes)
        {
            // Scans a lattice with spacing Range, keeping lattice corners whose Range-sized cell
            // holds no target node. Each kept cell then gets one random point inside it.
            int i, num = 0;
            Point p;                            // Working point...
            // The buffer is fixed. Range at 0.1 gives 400 by 400 = 160,000 lattice points, within
            // this size; much smaller ranges would overflow it.
            Point[] b_pts = new Point[400000];  // 400,000 is a large number!  400 x 400...
            double x = 0, y = 0;

            // Filter out Nodes for target area...
            do
            {
                p.x = x;
                p.y = y;

                if (is_Target_Within_Cell(p, Range, Nodes) == false && is_Valid_Point(Exclude, x, y))
                {
                    // If no target within cell, add it to background points...
                    b_pts[num] = p;
                    num++;
                }

                // The inner walk goes up y and the outer walk goes across x. The loop ends only
                // after x reaches 40, so the whole square is covered.
                y += Range;
                if (y >= 40)
                {
                    y = 0;
                    x += Range;
                    if (x >= 40)
                        break;
                }
            } while (1 > 0);

            if (num > 0)
            {
                Point[] pts = new Point[num];

                // Be sure to include some moe randomness for better results...
                for (i = 0; i < num; i++)
                {
                    // The jittered point is redrawn until it passes the quadrant filter, so no
                    // background point lands in an excluded quadrant.
                    do
                    {
                        p = NewRandomPoint(b_pts[i].x, b_pts[i].y, Range, Range);
                    } while (is_Valid_Point(Exclude, p.x, p.y) == false);
                    pts[i] = p;
                }

                return pts;
            }

            // Null rather than an empty array when every cell holds a target. The caller then
            // halves the range and tries again.
            return null;
        }


        /// <summary>
        /// Select potential background points. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quad 2.</param>
        /// <param name="n">Number of random background points.</param>
        /// <param name="Proportions_Count_Vector">Description.</param>
        /// <param name="Nodes">The node array.</param>
        /// <param name="x">Returned x-axis values for X-Y Plane.</param>
        /// <param name="y">Returned y-axis values for X-Y Plane.</param>
        /// </summary>
        public static void Potential_Background_Points(bool Exclude, int n, int[] Proportions_Count_Vector, Node[] Nodes, out double[] x, out double[] y)
        {
            int i, j, num = 0;
            bool flag = false;
            NansaTools.Node[] Nodez = get_Target_Nodes(Proportions_Count_Vector, Nodes);
            Point[] p;
            // Starts with 20-unit cells, one per quadrant, and halves the size each pass. Finer
            // passes find the smaller gaps between targets.
            double Range = 20;

            x = new double[n];
            y = new double[n];

            do
            {
                p = get_Empty_Cell_Points(Exclude, Range, Nodez);
                if (p != null)
                {
                    j = p.Length;
                    // A pass is kept whole only while it still leaves room. The first pass that
                    // would reach or exceed n is not copied, and its points become the pool for
                    // the random fill below.
                    if (num + j < n)            // Have we "maxed" out? No...
                    {
                        for (i = 0; i < j; i++)
                        {
                            x[num] = p[i].x;
                            y[num] = p[i].y;
                            num++;
                        }
                    }
                    else
                    {
                        flag = true;
                    }
                }
                // Halving runs after every pass, including the final one, but p keeps the points
                // from the last pass made.
                Range /= 2;
            } while (flag == false);

            // Remaining slots are filled by drawing from the last pass without replacement. Each
            // drawn point is set to NaN and compacted away, so no point is used twice.
            while (num < n)
            {
                j = p.Length;
                int index = Utility.Rand().Next(j);

                x[num] = p[index].x;
                y[num] = p[index].y;
                num++;

                p[index].x = double.NaN;        // Mark as "used"...
                p[index].y = double.NaN;

                p = Update_Points_Vector(p);
            }
        }


        /// <summary>
        /// Give the quadrant for each data sample.
        /// 
        /// <param name="Nodes">The node array.</param>
        /// <returns>A string array of quadrants.</returns>
        /// </summary>
        public static string[] get_Quadrant_Vector(Node[] Nodes)
        {
            // One label per node, in node order. Points outside [0, 40) squared are labelled
            // "Invalid".
            Point p;
            string[] qf = new string[Nodes.Length];

            for (int i = 0; i < Nodes.Length; i++)
            {
                p.x = Nodes[i].x;
                p.y = Nodes[i].y;

                if (is_In_Quadrant_1(p))
                    qf[i] = "Quadrant_1";
                else if (is_In_Quadrant_2(p))
                    qf[i] = "Quadrant_2";
                else if (is_In_Quadrant_3(p))
                    qf[i] = "Quadrant_3";
                else if (is_In_Quadrant_4(p))
                    qf[i] = "Quadrant_4";
                else
                    qf[i] = "Invalid";
            }

            return qf;
        }


        /// <summary>
        /// Give the quadrant for each data sample.
        /// 
        /// <param name="Nodes">The node array.</param>
        /// <returns>A string array of quadrants.</returns>
        /// </summary>
        public static object[] get_Quadrant_Object_Vector(Node[] Nodes)
        {
            Point p;
            // The array is created as string[] and returned as object[]. Storing a value that is
            // not a string in it would throw ArrayTypeMismatchException.
            object[] qf = new string[Nodes.Length];

            for (int i = 0; i < Nodes.Length; i++)
            {
                p.x = Nodes[i].x;
                p.y = Nodes[i].y;

                if (is_In_Quadrant_1(p))
                    qf[i] = "Quadrant_1";
                else if (is_In_Quadrant_2(p))
                    qf[i] = "Quadrant_2";
                else if (is_In_Quadrant_3(p))
                    qf[i] = "Quadrant_3";
                else if (is_In_Quadrant_4(p))
                    qf[i] = "Quadrant_4";
                else
                    qf[i] = "Invalid";
            }

            return qf;
        }


        /// <summary>
        /// Extract a quadrant from Nodes.
        /// 
        /// <param name="quad">Index to be extracted.</param>
        /// <param name="Nodes">The node array.</param>
        /// <returns>A data vector of extracted nodes.</returns>
        /// </summary>
        public static double[] get_Quadrant_Vector(int quad, NansaTools.Node[] Nodes)
        {
            // Two passes, count then copy, so the result fits exactly. A quad value outside 1 to 4
            // gives an empty array.
            Point p;
            int i, count = 0, count2 = 0;

            for (i = 0; i < Nodes.Length; i++)
            {
                p.x = Nodes[i].x;
                p.y = Nodes[i].y;
                switch (quad)
                {
                    case 1:
                        if (is_In_Quadrant_1(p))
                            count2++;
                        break;
                    case 2:
                        if (is_In_Quadrant_2(p))
                            count2++;
                        break;
                    case 3:
                        if (is_In_Quadrant_3(p))
                            count2++;
                        break;
                    case 4:
                        if (is_In_Quadrant_4(p))
                            count2++;
                        break;
                    default:
                        break;
                }
            }

            double[] data = new double[count2];

            for (i = 0; i < Nodes.Length; i++)
            {
                p.x = Nodes[i].x;
                p.y = Nodes[i].y;
                switch (quad)
                {
                    case 1:
                        if (is_In_Quadrant_1(p))
                        {
                            data[count] = Nodes[i].dat;
                            count++;
                        }
                        break;
                    case 2:
                        if (is_In_Quadrant_2(p))
                        {
                            data[count] = Nodes[i].dat;
                            count++;
                        }
                        break;
                    case 3:
                        if (is_In_Quadrant_3(p))
                        {
                            data[count] = Nodes[i].dat;
                            count++;
                        }
                        break;
                    case 4:
                        if (is_In_Quadrant_4(p))
                        {
                            data[count] = Nodes[i].dat;
                            count++;
                        }
                        break;
                    default:
                        break;
                }
            }

            return data;
        }


        /// <summary>
        /// Give the mirrored value for each data sample.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="Points">Points from PP structure.</param>
        /// <param name="X_Data">Vector of X-Axis Pathways.</param>
        /// <param name="Y_Data">Vector of Y-Axis Pathways.</param>
        /// <returns>An index vector of the Points mirrored onto Nodes.</returns>
        /// </summary>
        public static int[] get_Data_Index(bool Exclude, Point[] Points, double[] X_Data, double[] Y_Data)
        {
            // Maps each grid point to the row of the exact matching coordinate in X_Data and
            // Y_Data, or to the nearest one.
            int i, j, pos;
            bool found;
            double x, y;
            int[] Data_Vector = new int[Points.Length];

            for (i = 0; i < Points.Length; i++)
            {
                x = Points[i].x;
                y = Points[i].y;
                // -999 marks a point with no data. get_Data_Vector later skips any negative index.
                pos = -999;
                found = false;

                // Points outside the allowed area, including NaN coordinates from
                // Get_Fixed_Points, keep -999. Setting found to true stops the nearest-node search
                // from reaching into them.
                if (is_Valid_Point(Exclude, x, y))
                {
                    for (j = 0; j < X_Data.Length; j++)
                    {
                        if (x == X_Data[j] && y == Y_Data[j])
                        {
                            pos = j;
                            found = true;
                            break;
                        }
                    }
                }
                else
                {
                    found = true;
                }

                // Find alternate node if one can't be found in normal operation...
                if (found == false)
                {
                    pos = get_Index_From_Nearest_Node(x, y, X_Data, Y_Data);
                }

                Data_Vector[i] = pos;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Find nearest pathway from node.
        /// 
        /// <param name="rx">Random X value...</param>
        /// <param name="ry">Random Y value...</param>
        /// <param name="X_Data">Vector of X-Axis Pathways.</param>
        /// <param name="Y_Data">Vector of Y-Axis Pathways.</param>
        /// <returns>Nearest index and data value.</returns>
        /// </summary>
        public static int get_Index_From_Nearest_Node(double rx, double ry, double[] X_Data, double[] Y_Data)
        {
            int i;
            int pos = 0;
            double r;
            // Brute-force nearest neighbour using Euclidean distance. On a tie the lowest index
            // wins, because the test is strictly greater. X_Data must not be empty.
            double minimum = Math.Sqrt(Math.Pow((rx - X_Data[0]), 2) + Math.Pow((ry - Y_Data[0]), 2));

            for (i = 1; i < X_Data.Length; i++)
            {
                r = Math.Sqrt(Math.Pow((rx - X_Data[i]), 2) + Math.Pow((ry - Y_Data[i]), 2));
                if (minimum > r)
                {
                    minimum = r;
                    pos = i;
                }
            }

            return pos;
        }


        /// <summary>
        /// Calc PP structure!
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="Points">Structure of X, Y pathways.</param>
        /// <param name="Nodes">Vector of nodes containing at least Quad's 1, 3, 4.</param>
        /// <returns>Vector of parallel pathway samples from data.</returns>
        /// </summary>
        public static double[] get_Data_From_Nodes(bool Exclude, Point[] Points, Node[] Nodes)
        {
            // Same mapping as get_Data_Index, but it returns values. Skipped points get NaN
            // instead of -999, so Update_Data_Vector drops them.
            int i, j; bool found; double x, y, data;
            double[] Data_Vector = new double[Points.Length];

            for (i = 0; i < Points.Length; i++)
            {
                x = Points[i].x;
                y = Points[i].y;
                data = double.NaN;      // For now...
                found = false;

                if (is_Valid_Point(Exclude, x, y))
                {
                    for (j = 0; j < Nodes.Length; j++)
                    {
                        if (x == Nodes[j].x && y == Nodes[j].y)
                        {
                            data = Nodes[j].dat;
                            // found is set apart from data so a skipped point stays NaN without
                            // triggering the nearest-node fallback.
                            found = true;       // Needed two steps because in range...
                            break;
                        }
                    }
                }
                else
                {
                    found = true;
                }

                // Find alternate node if one can't be found in normal operation...
                if (found == false)
                {
                    data = get_Data_From_Nearest_Node(x, y, Nodes);
                }

                Data_Vector[i] = data;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Find nearest pathway from node.
        /// 
        /// <param name="rx">Random X value...</param>
        /// <param name="ry">Random Y value...</param>
        /// <param name="Nodes">Nodes...</param>
        /// <returns>Nearest data value.</returns>
        /// </summary>
        public static double get_Data_From_Nearest_Node(double rx, double ry, Node[] Nodes)
        {
            int i;
            int pos = 0;
            double r;

            // A null or empty node set returns -999, not NaN. That value passes through
            // Update_Data_Vector and enters the mean as a real number.
            if (Nodes == null) return -999;
            if (Nodes.Length == 0) return -999;

            int num_Nodes = Nodes.Length;

            double minimum = Math.Sqrt(Math.Pow((rx - Nodes[0].x), 2) + Math.Pow((ry - Nodes[0].y), 2));

            for (i = 1; i < num_Nodes; i++)
            {
                r = Math.Sqrt(Math.Pow((rx - Nodes[i].x), 2) + Math.Pow((ry - Nodes[i].y), 2));
                if (minimum > r)
                {
                    minimum = r;
                    pos = i;
                }
            }

            return Nodes[pos].dat;
        }


        /// <summary>
        /// Random data! Partial search over grid.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="MinX">Leftmost x-axis point.</param>
        /// <param name="MinY">Lowest y-axis point.</param>
        /// <param name="MaxX">Rightmost x-axis point.</param>
        /// <param name="MaxY">Highest y-axis point.</param>
        /// <param name="Cell_Width">The cell width.</param>
        /// <param name="Cell_Height">The cell width.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or NaN's if out of range.</returns>
        /// </summary>
        public static double[] get_Truly_Random_Data(int MaxNum, double MinX, double MinY, double MaxX, double MaxY,
                                        double Cell_Width, double Cell_Height, Node[] Nodes)
        {
            // Stratified random sampling. Cells are visited left to right, then bottom to top. One
            // random location is drawn per cell and snapped to a node within 0.25 of it.
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];
            double cellx1 = MinX;
            double celly1 = MinY;
            double cellx2 = MinX + Cell_Width;
            double celly2 = MinY + Cell_Height;

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                // Only nodes inside the current cell are searched, so a draw cannot borrow a value
                // from a neighbouring cell.
                Node[] pts = get_Nodes_Within_Cell(cellx1, celly1, Cell_Width, Cell_Height, Nodes);
                do
                {
                    xVal = Utility.Rand().NextDouble() * Cell_Width;
                    xVal = cellx1 + xVal;
                    // With NextDouble below 1 this almost never fires. When it does, continue
                    // jumps to the loop test and draws again without counting a try.
                    if (xVal >= cellx2) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * Cell_Height;
                        yVal = celly1 + yVal;
                    } while (yVal >= celly2);

                    val = retrieve_Data_Value_From_Close_Node(xVal, yVal, pts);
                    if (Double.IsNaN(val) == false) break;

                    // After about 1000 failed draws the cell gives up, and NaN is stored for it.
                    // Update_Data_Vector later drops such cells, so the sample count can fall
                    // below MaxNum.
                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;

                cellx1 = cellx2;
                cellx2 = cellx2 + Cell_Width;

                // The small tolerance absorbs rounding in repeated addition. For example, 3 *
                // (40/3) can come out just below 40 and would otherwise start a stray extra
                // column.
                if (cellx1 >= MaxX - 0.0000000001)
                {
                    cellx1 = MinX;
                    cellx2 = cellx1 + Cell_Width;
                    celly1 = celly2;
                    celly2 = celly1 + Cell_Height;
                }
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random index! Partial search over grid.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="MinX">Leftmost x-axis point.</param>
        /// <param name="MinY">Lowest y-axis point.</param>
        /// <param name="MaxX">Rightmost x-axis point.</param>
        /// <param name="MaxY">Highest y-axis point.</param>
        /// <param name="Cell_Width">The cell width.</param>
        /// <param name="Cell_Height">The cell width.</param>
        /// <param name="X_Data">X-Axis pathway data.</param>
        /// <param name="Y_Data">Y-Axis pathway data.</param>
        /// <returns>Index vector for Node values or -999's if out of range.</returns>
        /// </summary>
        public static int[] get_Truly_Random_Index(int MaxNum, double MinX, double MinY, double MaxX, double MaxY,
                                        double Cell_Width, double Cell_Height, double[] X_Data, double[] Y_Data)
        {
            // Index version of get_Truly_Random_Data. It returns row numbers into X_Data and
            // Y_Data, with -999 for cells where no point within 0.25 was found.
            int i, ii, index;
            double xVal, yVal;
            double cellx1 = MinX;
            double celly1 = MinY;
            double cellx2 = MinX + Cell_Width;
            double celly2 = MinY + Cell_Height;
            int[] Data_Vector = new int[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                ii = 0;
                Point[] pts = get_Points_Within_Cell(cellx1, celly1, Cell_Width, Cell_Height, X_Data, Y_Data);
                do
                {
                    xVal = Utility.Rand().NextDouble() * Cell_Width;
                    xVal = cellx1 + xVal;
                    if (xVal >= cellx2) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * Cell_Height;
                        yVal = celly1 + yVal;
                    } while (yVal >= celly2);

                    index = retrieve_Index_Value_From_Close_Node(xVal, yVal, pts);
                    if (index >= 0) break;

                    if (ii++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = index;

                cellx1 = cellx2;
                cellx2 = cellx2 + Cell_Width;

                if (cellx1 >= MaxX - 0.0000000001)
                {
                    cellx1 = MinX;
                    cellx2 = cellx1 + Cell_Width;
                    celly1 = celly2;
                    celly2 = celly1 + Cell_Height;
                }
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within entire area.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or NaN's if out of range.</returns>
        /// </summary>
        public static double[] get_Truly_Random_Data_From_DU(int MaxNum, Node[] Nodes)
        {
            int i, count;
            double xVal, yVal;
            double val;
            // Unstratified: each sample is drawn anywhere in the unit, so several samples can land
            // near the same node and the same node can be chosen twice.
            double DU_Width = 40, DU_Height = 40;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    xVal = Utility.Rand().NextDouble() * DU_Width;
                    if (xVal >= 40) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * DU_Height;
                    } while (yVal >= 40);

                    val = retrieve_Data_Value_From_Close_Node(xVal, yVal, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Pick distinct nodes at random from the entire area.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values.</returns>
        /// </summary>
        public static double[] get_Truly_Random_Data_From_DU_By_Cell(int MaxNum, Node[] Nodes)
        {
            // Picks MaxNum distinct nodes uniformly. Used nodes are marked -999 and rejected on
            // later draws.
            int i, pick;
            int index = 0;
            int num = Nodes.Length;
            int[] indices = new int[num];
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < num; i++)
            {
                indices[i] = i;
            }

            for (i = 0; i < MaxNum; i++)
            {
                // Rejection gets slower as the pool empties. MaxNum must not exceed Nodes.Length,
                // or the loop can never find a free node.
                do
                {
                    pick = Utility.Rand().Next(num);
                    index = indices[pick];
                    indices[pick] = -999;       // Mark as "used"...
                } while (index < 0);

                Data_Vector[i] = Nodes[index].dat;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 1.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or NaN's if out of range.</returns>
        /// </summary>
        public static double[] get_Truly_Random_Data_From_Quad_1(int MaxNum, Node[] Nodes)
        {
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    // Draws are confined to Quadrant 1, [20, 40) squared, but Nodes is searched
                    // whole. Callers pass the quadrant subset to keep the search small.
                    xVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    if (xVal >= 40) continue;

                    do
                    {
                        yVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    } while (yVal >= 40);

                    val = retrieve_Data_Value_From_Close_Node(xVal, yVal, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 2.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or NaN's if out of range.</returns>
        /// </summary>
        public static double[] get_Truly_Random_Data_From_Quad_2(int MaxNum, Node[] Nodes)
        {
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    // Quadrant 2 draw box: x in [0, 20), y in [20, 40).
                    xVal = Utility.Rand().NextDouble() * 20.0;
                    if (xVal >= 20) continue;

                    do
                    {
                        yVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    } while (yVal >= 40);

                    val = retrieve_Data_Value_From_Close_Node(xVal, yVal, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 3.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or NaN's if out of range.</returns>
        /// </summary>
        public static double[] get_Truly_Random_Data_From_Quad_3(int MaxNum, Node[] Nodes)
        {
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    // Quadrant 3 draw box: x and y in [0, 20).
                    xVal = Utility.Rand().NextDouble() * 20.0;
                    if (xVal >= 20) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * 20.0;
                    } while (yVal >= 20);

                    val = retrieve_Data_Value_From_Close_Node(xVal, yVal, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 4.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or NaN's if out of range.</returns>
        /// </summary>
        public static double[] get_Truly_Random_Data_From_Quad_4(int MaxNum, Node[] Nodes)
        {
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    // Quadrant 4 draw box: x in [20, 40), y in [0, 20).
                    xVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    if (xVal >= 40) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * 20.0;
                    } while (yVal >= 20);

                    val = retrieve_Data_Value_From_Close_Node(xVal, yVal, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Retrieve data value based on location.
        /// 
        /// <param name="xVal">x value.</param>
        /// <param name="yVal">y value.</param>
        /// <param name="Nodes">Node array.</param>
        /// <returns>Data value of node or NaN if none found.</returns>
        /// </summary>
        private static double retrieve_Data_Value_From_Close_Node(double xVal, double yVal, Node[] Nodes)
        {
            int i;
            bool found = false;
            double val = double.NaN;

            // A null node set, which get_Nodes_Within_Cell returns for an empty cell, gives NaN at
            // once. The caller then keeps drawing until its try limit.
            if (Nodes == null) return double.NaN;

            for (i = 0; i < Nodes.Length; i++)
            {
                // An exact coordinate hit is returned first, without any distance work.
                if (xVal == Nodes[i].x && yVal == Nodes[i].y)
                {
                    found = true;
                    val = Nodes[i].dat;
                    return val;
                }
            }

            if (found == false)
            {
                val = NansaTools.get_Data_From_Very_Close_Node(xVal, yVal, Nodes);
            }

            // The -999 sentinel from the helper is turned into NaN here, so callers only need to
            // test for NaN.
            if (val == -999) return double.NaN;

            return val;
        }


        /// <summary>
        /// Iterative loop through vec.
        /// 
        /// <param name="rx">X starting value.</param>
        /// <param name="ry">Y starting value.</param>
        /// <param name="Nodes">Node array to search.</param>
        /// <returns>Data value of nearest Node.</returns>
        /// </summary>
        public static double get_Data_From_Very_Close_Node(double rx, double ry, Node[] Nodes)
        {
            // Finds a node within 0.25 of (rx, ry) and returns the value of the closest one, or
            // NaN when none is that close.
            int i = 0;
            int pos = -999;

            if (Nodes == null) return -999;
            if (Nodes.Length == 0) return -999;

            int num_Nodes = Nodes.Length;

            double r = Math.Sqrt(Math.Pow((rx - Nodes[0].x), 2) + Math.Pow((ry - Nodes[0].y), 2));

            // First scan: stops at the first node within 0.25. Afterwards i is one past that node
            // (num_Nodes when it is the last one), and r stays above 0.25 only if none was found.
            for (; r > 0.25 && i < num_Nodes; i++)
            {
                r = Math.Sqrt(Math.Pow((rx - Nodes[i].x), 2) + Math.Pow((ry - Nodes[i].y), 2));
            }

            if (r > 0.25) return double.NaN;

            // The first node found is the starting best guess. The full scan below replaces it
            // with any node at least as close.
            pos = i - 1;

            for (i = 0; i < num_Nodes; i++)
            {
                double r1 = Math.Sqrt(Math.Pow((rx - Nodes[i].x), 2) + Math.Pow((ry - Nodes[i].y), 2));
                // Uses >= so that on equal distance the later node wins, unlike the strict test in
                // get_Data_From_Nearest_Node.
                if (r >= r1)
                {
                    r = r1;
                    pos = i;
                }
            }

            if (pos < 0) return double.NaN;

            return Nodes[pos].dat;
        }


        /// <summary>
        /// Calc PP's.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="MinX">Leftmost x-axis point of plane.</param>
        /// <param name="MinY">Lowest y-axis point of plane.</param>
        /// <param name="MaxX">Rightmost x-axis point of plane.</param>
        /// <param name="MaxY">Highest y-axis point of plane.</param>
        /// <param name="Cell_Width">The cell width.</param>
        /// <param name="Cell_Height">The cell width.</param>
        /// <param name="Xcoord">Starting x point.</param>
        /// <param name="Ycoord">Starting y point.</param>
        /// <returns>The structure of x and y pathways.</returns>
        /// </summary>
        public static Point[] Get_Fixed_Points(int MaxNum, double Xcoord, double Ycoord,
                                      double MinX, double MinY, double MaxX, double MaxY,
                                      double Cell_Width, double Cell_Height)
        {
            // Systematic grid: one point per cell, each at the same random offset (Xcoord, Ycoord)
            // from its cell corner. Rows run along x, then step up in y.
            int count = 0;
            Point[] Points = new Point[MaxNum];
            double x, y;
            double cellx, celly;

            cellx = MinX;                       // Set start for x-axis...
            celly = MinY;                       // Set start for y-axis...

            // KRIGING COVERAGE DESIGN: Iterative across for 'x' with some 'y'
            do
            {
                // Scan for x-axis value and ensure it is valid...
                x = cellx + Xcoord;
                // A coordinate past the unit edge becomes NaN. This happens when the last column
                // or row of a non-square grid extends beyond 40.
                if (x < MaxX)
                {
                    Points[count].x = x;        // Good x-axis point!
                }
                else
                {
                    Points[count].x = double.NaN;
                }

                // Scan for y-axis value and ensure it is valid...
                y = celly + Ycoord;
                if (y < MaxY)
                {
                    Points[count].y = y;        // Good y-axis point!
                }
                else
                {
                    Points[count].y = double.NaN;
                }

                // Reset x and increment y... no traffic here...
                cellx = cellx + Cell_Width;
                // Wraps to a new row once the next cell would start at or past MaxX. For MaxNum =
                // 16 on 0 to 40 this gives 4 rows of 4.
                if (cellx >= MaxX)
                {
                    cellx = MinX;
                    celly = celly + Cell_Height;
                }

                // Exactly MaxNum points are returned. Rows beyond MaxY give NaN y values instead
                // of stopping early.
                count++;
            } while (count < MaxNum);

            return Points;
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">Vector of Node data for known contaminant.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Discrete_Full_Parallel_Paths(bool Exclude, int MaxNum, Node[] Nodes)
        {
            double Xcoord, Ycoord;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector = null;

            // Get dimensions first...
            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            // Get random start points...
            Xcoord = Utility.Rand().NextDouble() * Cell_Width;
            Ycoord = Utility.Rand().NextDouble() * Cell_Height;

            // Get the Grid indices...
            Point[] Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

            // NaN grid points and unmatched points are removed, so the result can hold fewer than
            // MaxNum values.
            Data_Vector = get_Data_From_Nodes(Exclude, Points, Nodes);

            return Update_Data_Vector(Data_Vector);
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="pp">Number of PP structures desired...</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <returns>Index vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static int[] Discrete_Full_Parallel_Paths(bool Exclude, int MaxNum, int pp, double[] X_Data, double[] Y_Data)
        {
            double Xcoord, Ycoord;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            int[] Data_Index = null;

            // Get dimensions first...
            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            // Get random start points...
            Xcoord = Utility.Rand().NextDouble() * Cell_Width;
            Ycoord = Utility.Rand().NextDouble() * Cell_Height;

            // Get the Grid indices...
            Point[] Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

            Data_Index = get_Data_Index(Exclude, Points, X_Data, Y_Data);

            return Data_Index;
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="pp">Number of PP structures desired...</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <returns>Index vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static int[] Discrete_Full_Random_Within_Grids(bool Exclude, int MaxNum, int pp, double[] X_Data, double[] Y_Data)
        {
            // .... Grid dimensions or cell size
            double MinX = 0;                    // MinX
            double MinY = 0;                    // MinY
            double MaxX = 40;                   // MaxX
            double MaxY = 40;                   // MaxY
            int[] Data_Index;                   // Index array

            // Randomly select points within cell and record data in database
            double Cell_Width, Cell_Height;
            // Exclude and pp are not used here. Every cell of the full unit is sampled.
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            Data_Index = get_Truly_Random_Index(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, X_Data, Y_Data);

            return Data_Index;
        }


        /// <summary>
        /// Random full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="pp">Number of PP structures desired...</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Data_Matrix">The matrix of samples.</param>
        /// <param name="nVec">Number of samples in each collection...</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[,] Full_Parallel_Paths(bool Exclude, int pp, int MaxNum, double[] X_Data, double[] Y_Data, double[,] Data_Matrix, out double[] nVec)
        {
            double Xcoord, Ycoord;
            int i, index, n;
            // Ten replicates. Each column of Mat_Vector is one grid draw, and each row is one of
            // the pp data series.
            int ntries = 10;
            int[] Data_Index;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector = null;
            double[,] Mat_Vector = new double[pp, ntries];
            nVec = new double[ntries];      // Set it equal to the number of tries...

            // Get dimensions first...
            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (index = 0; index < ntries; index++)
            {
                // Get random start points...
                Xcoord = Utility.Rand().NextDouble() * Cell_Width;
                Ycoord = Utility.Rand().NextDouble() * Cell_Height;

                // Get the Grid indices...
                Point[] Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

                // The grid and its index mapping are built once per replicate and shared by all pp
                // series, so every series is read at the same locations.
                Data_Index = get_Data_Index(Exclude, Points, X_Data, Y_Data);

                for (i = 0; i < pp; i++)
                {
                    Data_Vector = get_Data_Vector(i, Data_Index, Data_Matrix);
                    n = Data_Vector.Length;
                    // Written once per series, so it holds the count for the last series. Counts
                    // match across series only while the same indices are valid for every column.
                    nVec[index] = n;
                    Mat_Vector[i, index] = GStat.calc_Mean(n, Data_Vector);
                }
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Random full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="nVec">Number of samples in each collection...</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Full_Parallel_Paths(bool Exclude, int MaxNum, Node[] Nodes, out double[] nVec)
        {
            // Ten independent systematic grids, each with a fresh random offset. Returns one mean
            // per replicate and, in nVec, how many points each mean used.
            double Xcoord, Ycoord;
            int i, n;
            int ntries = 10;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[ntries];
            nVec = new double[ntries];      // Set it equal to the number of tries...

            // Get dimensions first...
            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (i = 0; i < ntries; i++)
            {
                // Get random start points...
                Xcoord = Utility.Rand().NextDouble() * Cell_Width;
                Ycoord = Utility.Rand().NextDouble() * Cell_Height;

                // Get the Grid indices...
                Point[] Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

                Data_Vector = get_Data_From_Nodes(Exclude, Points, Nodes);
                Data_Vector = Update_Data_Vector(Data_Vector);
                n = Data_Vector.Length;
                nVec[i] = n;
                Mat_Vector[i] = GStat.calc_Mean(n, Data_Vector);
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Get full composite data vectors.
        /// 
        /// <param name="Exclude">Description.</param>
        /// <param name="MaxNum">Description.</param>
        /// <param name="NumComp">Description.</param>
        /// <param name="NumSamp">Description.</param>
        /// <param name="Nodes">The nodes from which to calc average from.</param>
        /// <param name="Grid">The grids chosed to sample from...</param>
        /// <param name="nVec">Number of samples in each collection...</param>
        /// <returns>Output array of composite data vectors from Nodes.</returns>
        /// </summary>
        public static double[] Full_Composite_Paths(bool Exclude, int MaxNum, int NumComp, int NumSamp, Node[] Nodes, out int[] Grid, out double[] nVec)
        {
            int i, j;
            int[] index = null;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Debug_Vector = null;
            double[] Mat_Vector = new double[NumComp];
            nVec = new double[NumComp];

            // Picks NumComp distinct cells out of the MaxNum grid cells, so no cell enters two
            // composites. NumComp must not exceed MaxNum.
            index = MatVec.get_Random_Exclusive_Index_Vector(NumComp, MaxNum);
            Grid = new int[NumComp];

            // Get dimensions first...
            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (i = 0; i < NumComp; i++)
            {
                // Grid reports which cell fed each composite, so results can be tied back to a
                // location.
                Grid[i] = index[i];
                Debug_Vector = Get_Data_Vector_from_Grid(index[i], MaxNum, Cell_Width, Cell_Height, Nodes);
                Debug_Vector = Update_Composite_Data_Vector(NumSamp, Debug_Vector);
                // A cell with no nodes gives a NaN mean with a count of 0, not an exception.
                if (Debug_Vector == null)
                {
                    Mat_Vector[i] = double.NaN;
                    nVec[i] = 0;
                }
                else
                {
                    j = Debug_Vector.Length;
                    nVec[i] = j;
                    Mat_Vector[i] = GStat.calc_Mean(j, Debug_Vector);
                }
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Get full composite data vectors.
        /// 
        /// <param name="Exclude">Description.</param>
        /// <param name="MaxNum">Description.</param>
        /// <param name="NumComp">Description.</param>
        /// <param name="NumSamp">Description.</param>
        /// <param name="Nodes">The nodes from which to calc average from.</param>
        /// <param name="Grid">The grids chosed to sample from...</param>
        /// <param name="nVec">Number of samples in each collection...</param>
        /// <returns>Output array of composite data vectors from Nodes.</returns>
        /// </summary>
        public static double[] Full_Composite_Shovel_Paths(bool Exclude, int MaxNum, int NumComp, int NumSamp, double Radius, Node[] Nodes, out int[] Grid, out double[] nVec)
        {
            int i, j;
            int[] index = null;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Debug_Vector = null;
            double[] Mat_Vector = new double[NumComp];
            nVec = new double[NumComp];

            index = MatVec.get_Random_Exclusive_Index_Vector(NumComp, MaxNum);
            Grid = new int[NumComp];

            // Get dimensions first...
            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (i = 0; i < NumComp; i++)
            {
                Grid[i] = index[i];
                // Same as Full_Composite_Paths, except each member value is first averaged over
                // neighbours within Radius inside the same cell.
                Debug_Vector = Get_Shovel_Data_Vector_from_Grid(index[i], MaxNum, Radius, Cell_Width, Cell_Height, Nodes);
                Debug_Vector = Update_Composite_Data_Vector(NumSamp, Debug_Vector);
                if (Debug_Vector == null)
                {
                    Mat_Vector[i] = double.NaN;
                    nVec[i] = 0;
                }
                else
                {
                    j = Debug_Vector.Length;
                    nVec[i] = j;
                    Mat_Vector[i] = GStat.calc_Mean(j, Debug_Vector);
                }
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Discrete full search within entire area.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">Vector of Node data for known contaminant.</param>
        /// <returns>Index vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Discrete_Full_Random_Within_DU_By_Cell(int MaxNum, Node[] Nodes)
        {
            // Distinct nodes, so MaxNum must not exceed the number of nodes.
            double[] Data_Vector = get_Truly_Random_Data_From_DU_By_Cell(MaxNum, Nodes);

            return Update_Data_Vector(Data_Vector);
        }


        /// <summary>
        /// Discrete full search within entire area.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">Vector of Node data for known contaminant.</param>
        /// <returns>Index vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Discrete_Full_Random_Within_DU(int MaxNum, Node[] Nodes)
        {
            double[] Data_Vector;

            Data_Vector = get_Truly_Random_Data_From_DU(MaxNum, Nodes);

            return Update_Data_Vector(Data_Vector);
        }


        /// <summary>
        /// Discrete full search within entire area.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <returns>Index vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static int[] Discrete_Full_Random_Within_DU(int MaxNum, double[] X_Data, double[] Y_Data)
        {
            int[] Data_Vector;
            // The candidate set is every coordinate in the unit, [0, 40) squared.
            Point[] Points = get_Points_Within_Cell(
                        0, 0, 40, 40, X_Data, Y_Data);

            Data_Vector = get_Truly_Random_Index_From_DU(MaxNum, Points);

            return Data_Vector;
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">Vector of Node data for known contaminant.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Discrete_Full_Random_Within_Grids(bool Exclude, int MaxNum, Node[] Nodes)
        {
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector;

            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            Data_Vector = get_Truly_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, Nodes);

            return Update_Data_Vector(Data_Vector);
        }


        /// <summary>
        /// Random full search within entire area.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="nVec">Number of samples in each collection.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Full_Random_Within_DU(int MaxNum, Node[] Nodes, out double[] nVec)
        {
            // Ten replicate random designs over the whole unit. Each entry is the mean of one
            // design, and nVec holds its surviving sample count.
            int ntries = 10;
            int ii, num;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[ntries];
            nVec = new double[ntries];

            for (ii = 0; ii < ntries; ii++)
            {
                Data_Vector = get_Truly_Random_Data_From_DU(MaxNum, Nodes);

                Data_Vector = Update_Data_Vector(Data_Vector);
                num = Data_Vector.Length;
                nVec[ii] = num;
                Mat_Vector[ii] = GStat.calc_Mean(num, Data_Vector);
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Random full search within entire area.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="pp">Number of pathways parallel to each other.</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Data_Matrix">The matrix of samples.</param>
        /// <param name="nVec">Number of samples in each collection.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[,] Full_Random_Within_DU(int MaxNum, int pp, double[] X_Data, double[] Y_Data,
                                                            double[,] Data_Matrix, out double[] nVec)
        {
            int i;
            int count = 10;
            int num;
            int[] Data_Index;
            double[] Data_Vector = null;
            double[,] result_Matrix = new double[pp, count];
            // Candidate points are gathered once and reused by all ten replicates.
            Point[] Points = get_Points_Within_Cell(0, 0, 40, 40, X_Data, Y_Data);
            nVec = new double[count];

            for (int ii = 0; ii < count; ii++)
            {
                Data_Index = get_Truly_Random_Index_From_DU(MaxNum, Points);

                for (i = 0; i < pp; i++)
                {
                    Data_Vector = get_Data_Vector(i, Data_Index, Data_Matrix);
                    num = Data_Vector.Length;
                    nVec[ii] = num;
                    result_Matrix[i, ii] = GStat.calc_Mean(num, Data_Vector);
                }
            }

            return result_Matrix;
        }


        /// <summary>
        /// Random full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude quadrant 2.</param>
        /// <param name="pp">Number of PP structures desired...</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Data_Matrix">The matrix of samples.</param>
        /// <param name="nVec">Number of samples in each collection.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[,] Full_Random_Within_Grids(bool Exclude, int pp, int MaxNum, double[] X_Data, double[] Y_Data,
                                                            double[,] Data_Matrix, out double[] nVec)
        {
            int i;
            // Ten replicates, matching the other full-unit designs, so results can be compared
            // column for column.
            int count = 10;             // DOE specific set at 10 replicates
            int num;
            int[] Data_Index;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector = null;
            double[,] result_Matrix = new double[pp, count];
            nVec = new double[count];

            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (int ii = 0; ii < count; ii++)
            {
                Data_Index = get_Truly_Random_Index(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, X_Data, Y_Data);

                for (i = 0; i < pp; i++)
                {
                    Data_Vector = get_Data_Vector(i, Data_Index, Data_Matrix);
                    num = Data_Vector.Length;
                    nVec[ii] = num;
                    result_Matrix[i, ii] = GStat.calc_Mean(num, Data_Vector);
                }
            }

            return result_Matrix;
        }


        /// <summary>
        /// Random full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="nVec">Number of samples in each collection.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Full_Random_Within_Grids(bool Exclude, int MaxNum, Node[] Nodes, out double[] nVec)
        {
            int ntries = 10;            // DOE specific set at 10 replicates
            int num;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[ntries];
            nVec = new double[ntries];

            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (int i = 0; i < ntries; i++)
            {
                Data_Vector = get_Truly_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, Nodes);

                Data_Vector = Update_Data_Vector(Data_Vector);
                num = Data_Vector.Length;
                nVec[i] = num;
                Mat_Vector[i] = GStat.calc_Mean(num, Data_Vector);
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Random full search within entire area.
        /// 
        /// <param name="Exclude">Exclude quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="nVec">Number of samples in each collection.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Full_Shovel_Random_Within_DU(bool Exclude, int MaxNum, double Radius,
                                                                Node[] Nodes, out double[] nVec)
        {
            int ntries = 10;
            int ii, num;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[ntries];
            nVec = new double[ntries];

            for (ii = 0; ii < ntries; ii++)
            {
                Data_Vector = get_Shovel_Random_Data_From_DU(MaxNum, Radius, Nodes);

                Data_Vector = Update_Data_Vector(Data_Vector);
                num = Data_Vector.Length;
                nVec[ii] = num;
                Mat_Vector[ii] = GStat.calc_Mean(num, Data_Vector);
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Random full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude quadrant 2.</param>
        /// <param name="pp">Number of PP structures desired...</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Data_Matrix">The matrix of samples.</param>
        /// <param name="nVec">Number of samples in each collection.</param>
        /// <returns>Always null.</returns>
        /// </summary>
        public static double[,] _Full_Shovel_Random_Within_Grids(bool Exclude, int MaxNum, int pp, double Radius, double[] X_Data, double[] Y_Data,
                                                            double[,] Data_Matrix, out double[] nVec)
        {
            // Always returns null. No sample is drawn, so nVec holds ten zero counts.
            int count = 10;
            int num;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[count];
            nVec = new double[count];

            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (int ii = 0; ii < count; ii++)
            {
                Data_Vector = new double[0];
                Data_Vector = Update_Data_Vector(Data_Vector);
                num = Data_Vector.Length;
                nVec[ii] = num;
                Mat_Vector[ii] = GStat.calc_Mean(num, Data_Vector);
            }

            return null;
        }


        /// <summary>
        /// Random full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="nVec">Number of samples in each collection.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Full_Shovel_Random_Within_Grids(bool Exclude, int MaxNum, double Radius, Node[] Nodes, out double[] nVec)
        {
            // Ten replicate stratified shovel designs. Each sample is the mean of all nodes within
            // Radius of its drawn point, inside the cell.
            int count = 10;
            int num;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[count];
            nVec = new double[count];

            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (int ii = 0; ii < count; ii++)
            {
                Data_Vector = get_Shovel_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Radius, Cell_Width, Cell_Height, Nodes);
                Data_Vector = Update_Data_Vector(Data_Vector);
                num = Data_Vector.Length;
                nVec[ii] = num;
                Mat_Vector[ii] = GStat.calc_Mean(num, Data_Vector);
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Discrete full shovel search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Discrete_Full_Shovel_Random_Within_Grids(bool Exclude, int MaxNum, double Radius, Node[] Nodes)
        {
            // A single stratified shovel design over the full unit, with NaN cells removed.
            double MinX = 0;
            double MinY = 0;
            double MaxX = 40;
            double MaxY = 40;
            double[] Data_Vector;

            double Cell_Width, Cell_Height;
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            Data_Vector = get_Shovel_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Radius, Cell_Width, Cell_Height, Nodes);

            return Update_Data_Vector(Data_Vector);
        }


        /// <summary>
        /// Discrete full shovel search within entire area.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] Discrete_Full_Shovel_Random_Within_DU(int MaxNum, double Radius, Node[] Nodes)
        {
            // A single unstratified shovel design over the whole unit.
            double[] Data_Vector = get_Shovel_Random_Data_From_DU(MaxNum, Radius, Nodes);

            return Update_Data_Vector(Data_Vector);
        }


        /// <summary>
        /// Random data! Partial search within quadrant 1.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="radius">Downhole influence.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] get_Shovel_Random_Data_From_Quad_1(int MaxNum, double radius, Node[] Nodes)
        {
            // Shovel draws in Quadrant 1. A draw fails only when no node lies within radius of it,
            // so a larger radius needs fewer retries.
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    xVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    if (xVal >= 40) continue;

                    do
                    {
                        yVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    } while (yVal >= 40);

                    val = retrieve_Shovel_Data_Value_From_Cell_Nodes(xVal, yVal, radius, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 2.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="radius">Downhole influence.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] get_Shovel_Random_Data_From_Quad_2(int MaxNum, double radius, Node[] Nodes)
        {
            // Quadrant 2 draw box: x in [0, 20), y in [20, 40).
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    xVal = Utility.Rand().NextDouble() * 20.0;
                    if (xVal >= 20) continue;

                    do
                    {
                        yVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    } while (yVal >= 40);

                    val = retrieve_Shovel_Data_Value_From_Cell_Nodes(xVal, yVal, radius, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 3.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="radius">Downhole influence.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] get_Shovel_Random_Data_From_Quad_3(int MaxNum, double radius, Node[] Nodes)
        {
            // Quadrant 3 draw box: x and y in [0, 20).
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    xVal = Utility.Rand().NextDouble() * 20.0;
                    if (xVal >= 20) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * 20.0;
                    } while (yVal >= 20);

                    val = retrieve_Shovel_Data_Value_From_Cell_Nodes(xVal, yVal, radius, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 4.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="radius">Downhole influence.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] get_Shovel_Random_Data_From_Quad_4(int MaxNum, double radius, Node[] Nodes)
        {
            // Quadrant 4 draw box: x in [20, 40), y in [0, 20).
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    xVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    if (xVal >= 40) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * 20.0;
                    } while (yVal >= 20);

                    val = retrieve_Shovel_Data_Value_From_Cell_Nodes(xVal, yVal, radius, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial shovel search within entire area.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="radius">Downhole influence.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] get_Shovel_Random_Data_From_DU(int MaxNum, double radius, Node[] Nodes)
        {
            // Draws anywhere in [0, 40) squared, so nodes outside the unit can still contribute
            // when they lie within radius.
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                do
                {
                    xVal = Utility.Rand().NextDouble() * 40.0;
                    if (xVal >= 40) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * 40.0;
                    } while (yVal >= 40);

                    val = retrieve_Shovel_Data_Value_From_Cell_Nodes(xVal, yVal, radius, Nodes);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Shovel data! Random search over grid.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="MinX">Leftmost x-axis point.</param>
        /// <param name="MinY">Lowest y-axis point.</param>
        /// <param name="MaxX">Rightmost x-axis point.</param>
        /// <param name="MaxY">Highest y-axis point.</param>
        /// <param name="Radius">The effect downhole (depth).</param>
        /// <param name="Cell_Width">The cell width.</param>
        /// <param name="Cell_Height">The cell width.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] get_Shovel_Random_Data(int MaxNum, double MinX, double MinY, double MaxX, double MaxY, double radius,
                                        double Cell_Width, double Cell_Height, Node[] Nodes)
        {
            // Same cell walk as get_Truly_Random_Data, with the exact node lookup replaced by a
            // radius average over that cell's nodes.
            int i, count;
            double xVal, yVal;
            double val;
            double[] Data_Vector = new double[MaxNum];
            double cellx1 = MinX;
            double celly1 = MinY;
            double cellx2 = MinX + Cell_Width;
            double celly2 = MinY + Cell_Height;

            for (i = 0; i < MaxNum; i++)
            {
                count = 0;
                Node[] pts = get_Nodes_Within_Cell(cellx1, celly1, Cell_Width, Cell_Height, Nodes);
                do
                {
                    xVal = Utility.Rand().NextDouble() * Cell_Width;
                    xVal = cellx1 + xVal;
                    if (xVal >= cellx2) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * Cell_Height;
                        yVal = celly1 + yVal;
                    } while (yVal >= celly2);

                    val = retrieve_Shovel_Data_Value_From_Cell_Nodes(xVal, yVal, radius, pts);
                    if (Double.IsNaN(val) == false) break;

                    if (count++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = val;

                cellx1 = cellx2;
                cellx2 = cellx2 + Cell_Width;

                if (cellx1 >= MaxX - 0.0000000001)
                {
                    cellx1 = MinX;
                    cellx2 = cellx1 + Cell_Width;
                    celly1 = celly2;
                    celly2 = celly1 + Cell_Height;
                }
            }

            return Data_Vector;
        }


        /// <summary>
        /// Get nearby nodes for use in prediction.
        /// 
        /// <param name="xVal">X-axis value to look around for nodes.</param>
        /// <param name="yVal">Y-axis value to look around for nodes.</param>
        /// <param name="radius">Circular effect on Nodes.</param>
        /// <param name="Nodes">Complete set of nodes to look in.</param>
        /// <returns>The value of contamination.</returns>
        /// </summary>
        private static double retrieve_Shovel_Data_Value_From_Cell_Nodes(double xVal, double yVal, double radius, Node[] Nodes)
        {
            // Unweighted mean of every node with distance <= radius. A node exactly on the circle
            // counts. NaN means nothing was in range.
            int i, count = 0, num_Nodes = 0;
            double sum = 0, r = 0;
            if (Nodes == null) return double.NaN;
            num_Nodes = Nodes.Length;

            for (i = 0; i < num_Nodes; i++)
            {
                // For example, nodes valued 10 and 30 at distances 1 and 2, with radius 2, give
                // (10 + 30) / 2 = 20.
                r = Math.Sqrt((Math.Pow((xVal - Nodes[i].x), 2)) + (Math.Pow((yVal - Nodes[i].y), 2)));
                if (r <= radius)
                {
                    sum += Nodes[i].dat;
                    count++;
                }
            }

            if (count == 0) return double.NaN;

            return (sum / count);
        }


        /// <summary>
        /// Do it easy data! Retrieve Nodes from a given area.
        /// 
        /// <param name="MinX">Leftmost x-axis point.</param>
        /// <param name="MinY">Lowest y-axis point.</param>
        /// <param name="Cell_Width">The cell width.</param>
        /// <param name="Cell_Height">The cell width.</param>
        /// <param name="Nodes">Vector of all contaminant Node values.</param>
        /// <returns>Array of Nodes within the specified range.</returns>
        /// </summary>
        private static NansaTools.Node[] get_Nodes_Within_Cell(double MinX, double MinY, double Cell_Width, double Cell_Height,
                                                    NansaTools.Node[] Nodes)
        {
            // Skip kriging grid look and simply return relative Nodes from DU...
            int i, num = Nodes.Length, count = 0, count2 = 0;
            // A half-open window [Min, Min + size), the same convention as the quadrant tests, so
            // adjacent cells never share a node.
            double DU_Max_X, DU_Max_Y;

            DU_Max_X = MinX + Cell_Width;
            DU_Max_Y = MinY + Cell_Height;

            for (i = 0; i < num; i++)
            {
                if (Nodes[i].x >= MinX && Nodes[i].x < DU_Max_X && Nodes[i].y >= MinY && Nodes[i].y < DU_Max_Y)
                    count++;
            }

            // Returns null rather than an empty array. Downstream lookups test for null and treat
            // it as no data.
            if (count == 0) return null;

            NansaTools.Node[] Nodes1 = new Node[count];

            for (i = 0; i < num; i++)
            {
                if (Nodes[i].x >= MinX && Nodes[i].x < DU_Max_X && Nodes[i].y >= MinY && Nodes[i].y < DU_Max_Y)
                {
                    Nodes1[count2] = Nodes[i];
                    count2++;
                }
            }

            return Nodes1;
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">Vector of Node data for known contaminant.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Discrete_Quad_Parallel_Paths(bool Exclude, int MaxNum, Node[] Nodes, out double[] Q1Vec,
                                out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec)
        {
            // One systematic grid per quadrant, each with its own random offset. An output for a
            // skipped quadrant stays null.
            Point[] Points;
            double Xcoord, Ycoord;
            double[] Data_Vector;
            int i;
            Node[] pts = null;

            // Set return values to default null...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;

            for (i = 1; i < 5; i++)
            {
                // With Exclude, Quadrant 2 is skipped entirely and Q2Vec stays null.
                if (Exclude && i == 2) continue;

                // Init for next Point set...
                double MinX, MinY, MaxX, MaxY;

                switch (i)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                // Every quadrant case spans 20 units, so the maximum bounds follow from the
                // minimums.
                MaxX = MinX + 20;
                MaxY = MinY + 20;

                // Get dimensions first...
                double Cell_Width, Cell_Height;
                // MaxNum points go into each quadrant, not across the whole unit. The total sample
                // count is MaxNum times the number of quadrants used.
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                // Get random start points...
                Xcoord = Utility.Rand().NextDouble() * Cell_Width;
                Ycoord = Utility.Rand().NextDouble() * Cell_Height;

                // Get the Grid indices...
                Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

                // Only this quadrant's nodes are searched, so a grid point cannot pick up a value
                // from a neighbouring quadrant.
                Data_Vector = get_Data_From_Nodes(Exclude, Points, pts);

                switch (i)
                {
                    case 1:
                        Q1Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 2:
                        Q2Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 3:
                        Q3Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 4:
                        Q4Vec = Update_Data_Vector(Data_Vector);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="pp">Number of PP structures desired...</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Q1ndex">Quad 1 data vector.</param>
        /// <param name="Q2ndex">Quad 2 data vector.</param>
        /// <param name="Q3ndex">Quad 3 data vector.</param>
        /// <param name="Q4ndex">Quad 4 data vector.</param>
        /// </summary>
        public static void Discrete_Quad_Parallel_Paths(bool Exclude, int MaxNum, int pp, double[] X_Data, double[] Y_Data,
            out int[] Q1ndex, out int[] Q2ndex, out int[] Q3ndex, out int[] Q4ndex)
        {
            // Index version. Each output holds rows of X_Data and Y_Data, with -999 for grid
            // points that were skipped.
            int i;
            Point[] Points;
            double Xcoord, Ycoord;
            int[] Data_Vector;

            // Set return values to default null...
            Q1ndex = null;
            Q2ndex = null;
            Q3ndex = null;
            Q4ndex = null;

            for (i = 1; i < 5; i++)
            {
                if (Exclude && i == 2) continue;

                // Init for next Point set...
                double MinX, MinY, MaxX, MaxY;

                switch (i)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        // The returned subset is not kept. Only the bounds set in each case affect
                        // the design.
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        get_Points_Within_Cell(MinX, MinY, 40, 40, X_Data, Y_Data);
                        break;
                }

                MaxX = MinX + 20;
                MaxY = MinY + 20;

                // Get dimensions first...
                double Cell_Width, Cell_Height;
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                // Get random start points...
                Xcoord = Utility.Rand().NextDouble() * Cell_Width;
                Ycoord = Utility.Rand().NextDouble() * Cell_Height;

                // Get the Grid indices...
                Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

                Data_Vector = get_Data_Index(Exclude, Points, X_Data, Y_Data);

                switch (i)
                {
                    case 1:
                        Q1ndex = Data_Vector;
                        break;
                    case 2:
                        Q2ndex = Data_Vector;
                        break;
                    case 3:
                        Q3ndex = Data_Vector;
                        break;
                    case 4:
                        Q4ndex = Data_Vector;
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="pp">Number of PP structures desired...</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Q1ndex">Quad 1 data vector.</param>
        /// <param name="Q2ndex">Quad 2 data vector.</param>
        /// <param name="Q3ndex">Quad 3 data vector.</param>
        /// <param name="Q4ndex">Quad 4 data vector.</param>
        /// </summary>
        public static void Discrete_Quad_Random_Within_Grids(bool Exclude, int MaxNum, int pp, double[] X_Data, double[] Y_Data,
            out int[] Q1ndex, out int[] Q2ndex, out int[] Q3ndex, out int[] Q4ndex)
        {
            // Stratified random index sampling per quadrant, with MaxNum cells inside each 20 by
            // 20 quadrant.
            int i;
            int[] Data_Vector;  // Index array

            // Set return values to default null...
            Q1ndex = null;
            Q2ndex = null;
            Q3ndex = null;
            Q4ndex = null;

            for (i = 1; i < 5; i++)
            {
                if (Exclude && i == 2) continue;

                // Init for next Point set...
                double MinX, MinY, MaxX, MaxY;

                switch (i)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        get_Points_Within_Cell(MinX, MinY, 40, 40, X_Data, Y_Data);
                        break;
                }

                MaxX = MinX + 20;
                MaxY = MinY + 20;

                // Randomly select points within cell and record data in database
                double Cell_Width, Cell_Height;
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                // The search runs against the full X_Data and Y_Data, but each cell restricts it
                // to its own points.
                Data_Vector = get_Truly_Random_Index(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, X_Data, Y_Data);

                switch (i)
                {
                    case 1:
                        Q1ndex = Data_Vector;
                        break;
                    case 2:
                        Q2ndex = Data_Vector;
                        break;
                    case 3:
                        Q3ndex = Data_Vector;
                        break;
                    case 4:
                        Q4ndex = Data_Vector;
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="pp">Number of PP structures desired...</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Q1ndex">Quad 1 data vector.</param>
        /// <param name="Q2ndex">Quad 2 data vector.</param>
        /// <param name="Q3ndex">Quad 3 data vector.</param>
        /// <param name="Q4ndex">Quad 4 data vector.</param>
        /// </summary>
        public static void Discrete_Quad_Random_Within_Quads(bool Exclude, int MaxNum, int pp, double[] X_Data, double[] Y_Data,
            out int[] Q1ndex, out int[] Q2ndex, out int[] Q3ndex, out int[] Q4ndex)
        {
            // Unstratified random index sampling within each quadrant. Points holds the candidates
            // for the quadrant being processed.
            int i;
            int[] Data_Vector;  // Index array
            Point[] Points = null;

            // Set return values to default null...
            Q1ndex = null;
            Q2ndex = null;
            Q3ndex = null;
            Q4ndex = null;

            for (i = 1; i < 5; i++)
            {
                if (Exclude && i == 2) continue;

                // Init for next Point set...
                double MinX, MinY;

                switch (i)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        Points = get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        Points = get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        Points = get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        Points = get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        Points = get_Points_Within_Cell(MinX, MinY, 40, 40, X_Data, Y_Data);
                        break;
                }

                switch (i)
                {
                    case 1:
                        Data_Vector = get_Truly_Random_Index_From_Quad_1(MaxNum, Points);
                        Q1ndex = Data_Vector;
                        break;
                    case 2:
                        Data_Vector = get_Truly_Random_Index_From_Quad_2(MaxNum, Points);
                        Q2ndex = Data_Vector;
                        break;
                    case 3:
                        Data_Vector = get_Truly_Random_Index_From_Quad_3(MaxNum, Points);
                        Q3ndex = Data_Vector;
                        break;
                    case 4:
                        Data_Vector = get_Truly_Random_Index_From_Quad_4(MaxNum, Points);
                        Q4ndex = Data_Vector;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Quad parallel paths search.
        /// 
        /// <param name="Exclude">Exclude Quad2.</param>
        /// <param name="pp">Number of parallel paths.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Data_Matrix">The matrix of samples.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Quad_Parallel_Paths(bool Exclude, int pp, int MaxNum, double[] X_Data, double[] Y_Data, double[,] Data_Matrix,
                                    out double[,] Q1Vec, out double[,] Q2Vec, out double[,] Q3Vec, out double[,] Q4Vec,
                                    out double[] n1Vec, out double[] n2Vec, out double[] n3Vec, out double[] n4Vec)
        {
            // Ten replicates per quadrant. Each QnVec is pp by 10, and each nnVec holds the sample
            // count of the last series in each replicate.
            int i, n; int count = 10;
            double Xcoord, Ycoord;
            double MinX = 0, MinY = 0;
            double MaxX = 20, MaxY = 20;
            int[] Data_Index;
            Point[] Points;
            double[] Data_Vector;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;
            n1Vec = null;
            n2Vec = null;
            n3Vec = null;
            n4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                // With Exclude, the Quadrant 2 outputs stay null.
                if (Exclude && jj == 2) continue;

                switch (jj)
                {
                    case 1:
                        Q1Vec = new double[pp, count];
                        n1Vec = new double[count];
                        MinX = 20;
                        MinY = 20;
                        MaxX = 40;
                        MaxY = 40;
                        break;
                    case 2:
                        Q2Vec = new double[pp, count];
                        n2Vec = new double[count];
                        MinX = 0;
                        MinY = 20;
                        MaxX = 20;
                        MaxY = 40;
                        break;
                    case 3:
                        Q3Vec = new double[pp, count];
                        n3Vec = new double[count];
                        MinX = 0;
                        MinY = 0;
                        MaxX = 20;
                        MaxY = 20;
                        break;
                    case 4:
                        Q4Vec = new double[pp, count];
                        n4Vec = new double[count];
                        MinX = 20;
                        MinY = 0;
                        MaxX = 40;
                        MaxY = 20;
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        MaxX = 40;
                        MaxY = 40;
                        break;
                }

                // Get dimensions first...
                double Cell_Width, Cell_Height;
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                // A fresh offset for each replicate, so the ten grids differ in position but keep
                // the same spacing.
                for (int ii = 0; ii < count; ii++)
                {
                    // Get random start points...
                    Xcoord = Utility.Rand().NextDouble() * Cell_Width;
                    Ycoord = Utility.Rand().NextDouble() * Cell_Height;

                    // Get the Grid indices...
                    Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);
                    Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

                    // Exclude is passed on, so grid points in Quadrant 2 get -999.
                    Data_Index = get_Data_Index(Exclude, Points, X_Data, Y_Data);

                    for (i = 0; i < pp; i++)
                    {
                        Data_Vector = get_Data_Vector(i, Data_Index, Data_Matrix);
                        n = Data_Vector.Length;

                        switch (jj)
                        {
                            case 1:
                                n1Vec[ii] = n;
                                Q1Vec[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 2:
                                n2Vec[ii] = n;
                                Q2Vec[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 3:
                                n3Vec[ii] = n;
                                Q3Vec[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 4:
                                n4Vec[ii] = n;
                                Q4Vec[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Quad parallel paths search.
        /// 
        /// <param name="Exclude">Exclude Quad2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Quad_Parallel_Paths(bool Exclude, int MaxNum, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec,
                                    out double[] n1Vec, out double[] n2Vec, out double[] n3Vec, out double[] n4Vec)
        {
            // Node version: ten replicate systematic grids per quadrant, returning one mean and
            // one count per replicate.
            int n; int count = 10;
            double Xcoord, Ycoord;
            double MinX = 0, MinY = 0;
            double MaxX = 20, MaxY = 20;
            Node[] pts = null;
            Point[] Points;
            double[] Data_Vector;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;
            n1Vec = null;
            n2Vec = null;
            n3Vec = null;
            n4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                switch (jj)
                {
                    case 1:
                        Q1Vec = new double[count];
                        n1Vec = new double[count];
                        MinX = 20;
                        MinY = 20;
                        MaxX = 40;
                        MaxY = 40;
                        // The quadrant subset is cut once and reused by all ten replicates.
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        Q2Vec = new double[count];
                        n2Vec = new double[count];
                        MinX = 0;
                        MinY = 20;
                        MaxX = 20;
                        MaxY = 40;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        Q3Vec = new double[count];
                        n3Vec = new double[count];
                        MinX = 0;
                        MinY = 0;
                        MaxX = 20;
                        MaxY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        Q4Vec = new double[count];
                        n4Vec = new double[count];
                        MinX = 20;
                        MinY = 0;
                        MaxX = 40;
                        MaxY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        MaxX = 40;
                        MaxY = 40;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                // Get dimensions first...
                double Cell_Width, Cell_Height;
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                for (int ii = 0; ii < count; ii++)
                {
                    // Get random start points...
                    Xcoord = Utility.Rand().NextDouble() * Cell_Width;
                    Ycoord = Utility.Rand().NextDouble() * Cell_Height;

                    // Get the Grid indices...
                    Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

                    Data_Vector = get_Data_From_Nodes(Exclude, Points, pts);
                    Data_Vector = Update_Data_Vector(Data_Vector);
                    n = Data_Vector.Length;

                    switch (jj)
                    {
                        case 1:
                            n1Vec[ii] = n;
                            Q1Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 2:
                            n2Vec[ii] = n;
                            Q2Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 3:
                            n3Vec[ii] = n;
                            Q3Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 4:
                            n4Vec[ii] = n;
                            Q4Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Quad random search within grids.
        /// 
        /// <param name="Exclude">Exclude Quad2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Discrete_Quad_Random_Within_Grids(bool Exclude, int MaxNum, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec)
        {
            // A single stratified random design per quadrant, without replicates. Returns the raw
            // values with NaN removed.
            double[] Debug_Vector;
            Node[] pts = null;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                // Init for next Point set...
                double MinX, MinY, MaxX, MaxY;
                switch (jj)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                MaxX = MinX + 20;
                MaxY = MinY + 20;

                // Randomly select points within cell and record data in database
                double Cell_Width, Cell_Height;
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                Debug_Vector = get_Truly_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, pts);

                switch (jj)
                {
                    case 1:
                        Q1Vec = Update_Data_Vector(Debug_Vector);
                        break;
                    case 2:
                        Q2Vec = Update_Data_Vector(Debug_Vector);
                        break;
                    case 3:
                        Q3Vec = Update_Data_Vector(Debug_Vector);
                        break;
                    case 4:
                        Q4Vec = Update_Data_Vector(Debug_Vector);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Discrete_Quad_Random_Within_Quads(bool Exclude, int MaxNum, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec)
        {
            // A single unstratified random design per quadrant. The quadrant draw box and the node
            // subset agree.
            int i;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;
            double[] Data_Vector;
            double MinX, MinY;
            Node[] pts = null;

            for (i = 1; i < 5; i++)
            {
                if (Exclude && i == 2) continue;

                switch (i)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                switch (i)
                {
                    case 1:
                        Data_Vector = get_Truly_Random_Data_From_Quad_1(MaxNum, pts);
                        Q1Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 2:
                        Data_Vector = get_Truly_Random_Data_From_Quad_2(MaxNum, pts);
                        Q2Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 3:
                        Data_Vector = get_Truly_Random_Data_From_Quad_3(MaxNum, pts);
                        Q3Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 4:
                        Data_Vector = get_Truly_Random_Data_From_Quad_4(MaxNum, pts);
                        Q4Vec = Update_Data_Vector(Data_Vector);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Quad full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect (circular).</param>
        /// <param name="Nodes">The node array...</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Quad_Shovel_Random_Within_Quads(bool Exclude, int MaxNum, double Radius, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec,
                                    out double[] n1Vec, out double[] n2Vec, out double[] n3Vec, out double[] n4Vec)
        {
            // Ten replicate unstratified shovel designs per quadrant, one mean and count per
            // replicate.
            int n; int count = 10;
            double[] Data_Vector;
            double MinX = 0;
            double MinY = 0;
            Node[] pts = null;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;
            n1Vec = null;
            n2Vec = null;
            n3Vec = null;
            n4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                switch (jj)
                {
                    case 1:
                        Q1Vec = new double[count];
                        n1Vec = new double[count];
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        Q2Vec = new double[count];
                        n2Vec = new double[count];
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        Q3Vec = new double[count];
                        n3Vec = new double[count];
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        Q4Vec = new double[count];
                        n4Vec = new double[count];
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                for (int ii = 0; ii < count; ii++)
                {
                    switch (jj)
                    {
                        case 1:
                            Data_Vector = get_Shovel_Random_Data_From_Quad_1(MaxNum, Radius, pts);
                            Data_Vector = Update_Data_Vector(Data_Vector);
                            n = Data_Vector.Length;
                            n1Vec[ii] = n;
                            Q1Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 2:
                            Data_Vector = get_Shovel_Random_Data_From_Quad_2(MaxNum, Radius, pts);
                            Data_Vector = Update_Data_Vector(Data_Vector);
                            n = Data_Vector.Length;
                            n2Vec[ii] = n;
                            Q2Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 3:
                            Data_Vector = get_Shovel_Random_Data_From_Quad_3(MaxNum, Radius, pts);
                            Data_Vector = Update_Data_Vector(Data_Vector);
                            n = Data_Vector.Length;
                            n3Vec[ii] = n;
                            Q3Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 4:
                            Data_Vector = get_Shovel_Random_Data_From_Quad_4(MaxNum, Radius, pts);
                            Data_Vector = Update_Data_Vector(Data_Vector);
                            n = Data_Vector.Length;
                            n4Vec[ii] = n;
                            Q4Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Quad full random search within quadrant.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// <param name="n1Vec">Number of samples in each collection.</param>
        /// <param name="n2Vec">Number of samples in each collection.</param>
        /// <param name="n3Vec">Number of samples in each collection.</param>
        /// <param name="n4Vec">Number of samples in each collection.</param>
        /// </summary>
        public static void Quad_Random_Within_Quads(bool Exclude, int MaxNum, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec,
                                    out double[] n1Vec, out double[] n2Vec, out double[] n3Vec, out double[] n4Vec)
        {
            // Ten replicate random designs per quadrant. The node set is cut to the quadrant,
            // while the draw covers the whole unit.
            int n; int count = 10;
            double[] Data_Vector;
            double MinX = 0;
            double MinY = 0;
            Node[] pts = null;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;
            n1Vec = null;
            n2Vec = null;
            n3Vec = null;
            n4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                switch (jj)
                {
                    case 1:
                        Q1Vec = new double[count];
                        n1Vec = new double[count];
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        Q2Vec = new double[count];
                        n2Vec = new double[count];
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        Q3Vec = new double[count];
                        n3Vec = new double[count];
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        Q4Vec = new double[count];
                        n4Vec = new double[count];
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                for (int ii = 0; ii < count; ii++)
                {
                    // Draws that land outside the quadrant find no node within 0.25 and are
                    // retried, up to the try limit.
                    Data_Vector = get_Truly_Random_Data_From_DU(MaxNum, pts);
                    Data_Vector = Update_Data_Vector(Data_Vector);
                    n = Data_Vector.Length;

                    switch (jj)
                    {
                        case 1:
                            n1Vec[ii] = n;
                            Q1Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 2:
                            n2Vec[ii] = n;
                            Q2Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 3:
                            n3Vec[ii] = n;
                            Q3Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        case 4:
                            n4Vec[ii] = n;
                            Q4Vec[ii] = GStat.calc_Mean(n, Data_Vector);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Quad full random search within quadrants.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="pp">Number of parallel paths.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Data_Matrix">The matrix of samples.</param>
        /// <param name="Q1Mat">Quad 1 data vector.</param>
        /// <param name="Q2Mat">Quad 2 data vector.</param>
        /// <param name="Q3Mat">Quad 3 data vector.</param>
        /// <param name="Q4Mat">Quad 4 data vector.</param>
        /// <param name="n1Vec">Number of samples in each collection.</param>
        /// <param name="n2Vec">Number of samples in each collection.</param>
        /// <param name="n3Vec">Number of samples in each collection.</param>
        /// <param name="n4Vec">Number of samples in each collection.</param>
        /// </summary>
        public static void Quad_Random_Within_Grids(bool Exclude, int pp, int MaxNum, double[] X_Data, double[] Y_Data, double[,] Data_Matrix,
                            out double[,] Q1Mat, out double[,] Q2Mat, out double[,] Q3Mat, out double[,] Q4Mat,
                            out double[] n1Vec, out double[] n2Vec, out double[] n3Vec, out double[] n4Vec)
        {
            // Ten replicate stratified index designs per quadrant, with pp series each. The
            // outputs are sized pp by 10.
            int i, n; int count = 10;
            int[] Data_Index;
            double MinX = 0, MinY = 0;
            double MaxX = 40, MaxY = 40;
            double[] Data_Vector;

            // Default return values...
            Q1Mat = null;
            Q2Mat = null;
            Q3Mat = null;
            Q4Mat = null;
            n1Vec = null;
            n2Vec = null;
            n3Vec = null;
            n4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                switch (jj)
                {
                    case 1:
                        Q1Mat = new double[pp, count];
                        n1Vec = new double[count];

                        MinX = 20;
                        MaxX = 40;
                        MinY = 20;
                        MaxY = 40;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 2:
                        Q2Mat = new double[pp, count];
                        n2Vec = new double[count];

                        MinX = 0;
                        MaxX = 20;
                        MinY = 20;
                        MaxY = 40;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 3:
                        Q3Mat = new double[pp, count];
                        n3Vec = new double[count];

                        MinX = 0;
                        MaxX = 20;
                        MinY = 0;
                        MaxY = 20;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 4:
                        Q4Mat = new double[pp, count];
                        n4Vec = new double[count];

                        MinX = 20;
                        MaxX = 40;
                        MinY = 0;
                        MaxY = 20;
                        get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    default:
                        MinX = 0;
                        MaxX = 40;
                        MinY = 0;
                        MaxY = 40;
                        get_Points_Within_Cell(MinX, MinY, 40, 40, X_Data, Y_Data);
                        break;
                }

                // Randomly select points within cell and record data in database
                double Cell_Width, Cell_Height;
                // Cells are sized per quadrant, so each 20 by 20 quadrant holds MaxNum cells.
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                for (int ii = 0; ii < count; ii++)
                {
                    Data_Index = get_Truly_Random_Index(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, X_Data, Y_Data);

                    for (i = 0; i < pp; i++)
                    {
                        Data_Vector = get_Data_Vector(i, Data_Index, Data_Matrix);
                        n = Data_Vector.Length;

                        switch (jj)
                        {
                            case 1:
                                n1Vec[ii] = n;
                                Q1Mat[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 2:
                                n2Vec[ii] = n;
                                Q2Mat[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 3:
                                n3Vec[ii] = n;
                                Q3Mat[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 4:
                                n4Vec[ii] = n;
                                Q4Mat[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Quad full random search within quadrants.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="pp">Number of parallel paths.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="X_Data">Vector of data for the X-Axis.</param>
        /// <param name="Y_Data">Vector of data for the Y-Axis.</param>
        /// <param name="Data_Matrix">The matrix of samples.</param>
        /// <param name="Q1Mat">Quad 1 data vector.</param>
        /// <param name="Q2Mat">Quad 2 data vector.</param>
        /// <param name="Q3Mat">Quad 3 data vector.</param>
        /// <param name="Q4Mat">Quad 4 data vector.</param>
        /// <param name="n1Vec">Number of samples in each collection.</param>
        /// <param name="n2Vec">Number of samples in each collection.</param>
        /// <param name="n3Vec">Number of samples in each collection.</param>
        /// <param name="n4Vec">Number of samples in each collection.</param>
        /// </summary>
        public static void Quad_Random_Within_Quads(bool Exclude, int pp, int MaxNum, double[] X_Data, double[] Y_Data, double[,] Data_Matrix,
                            out double[,] Q1Mat, out double[,] Q2Mat, out double[,] Q3Mat, out double[,] Q4Mat,
                            out double[] n1Vec, out double[] n2Vec, out double[] n3Vec, out double[] n4Vec)
        {
            // Ten replicate unstratified index designs per quadrant. Candidates for each replicate
            // come from that quadrant's points only.
            int i, n; int count = 10;
            int[] Data_Index;
            double MinX = 0, MinY = 0;
            double MaxX = 40, MaxY = 40;
            double[] Data_Vector;
            Point[] pts = null;

            // Default return values...
            Q1Mat = null;
            Q2Mat = null;
            Q3Mat = null;
            Q4Mat = null;
            n1Vec = null;
            n2Vec = null;
            n3Vec = null;
            n4Vec = null;

            // Randomly select points within cell and record data in database
            double Cell_Width, Cell_Height;
            // Cell sizes here are computed once for the full unit and not used by the quadrant
            // draws below.
            Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                switch (jj)
                {
                    case 1:
                        Q1Mat = new double[pp, count];
                        n1Vec = new double[count];

                        MinX = 20;
                        MaxX = 40;
                        MinY = 20;
                        MaxY = 40;
                        pts = get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 2:
                        Q2Mat = new double[pp, count];
                        n2Vec = new double[count];

                        MinX = 0;
                        MaxX = 20;
                        MinY = 20;
                        MaxY = 40;
                        pts = get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 3:
                        Q3Mat = new double[pp, count];
                        n3Vec = new double[count];

                        MinX = 0;
                        MaxX = 20;
                        MinY = 0;
                        MaxY = 20;
                        pts = get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    case 4:
                        Q4Mat = new double[pp, count];
                        n4Vec = new double[count];

                        MinX = 20;
                        MaxX = 40;
                        MinY = 0;
                        MaxY = 20;
                        pts = get_Points_Within_Cell(MinX, MinY, 20, 20, X_Data, Y_Data);
                        break;
                    default:
                        MinX = 0;
                        MaxX = 40;
                        MinY = 0;
                        MaxY = 40;
                        pts = get_Points_Within_Cell(MinX, MinY, 40, 40, X_Data, Y_Data);
                        break;
                }

                for (int ii = 0; ii < count; ii++)
                {
                    switch (jj)
                    {
                        case 1:
                            Data_Index = get_Truly_Random_Index_From_Quad_1(MaxNum, pts);
                            break;
                        case 2:
                            Data_Index = get_Truly_Random_Index_From_Quad_2(MaxNum, pts);
                            break;
                        case 3:
                            Data_Index = get_Truly_Random_Index_From_Quad_3(MaxNum, pts);
                            break;
                        case 4:
                            Data_Index = get_Truly_Random_Index_From_Quad_4(MaxNum, pts);
                            break;
                        default:
                            Data_Index = null;
                            break;
                    }

                    for (i = 0; i < pp; i++)
                    {
                        Data_Vector = get_Data_Vector(i, Data_Index, Data_Matrix);
                        n = Data_Vector.Length;

                        switch (jj)
                        {
                            case 1:
                                n1Vec[ii] = n;
                                Q1Mat[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 2:
                                n2Vec[ii] = n;
                                Q2Mat[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 3:
                                n3Vec[ii] = n;
                                Q3Mat[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            case 4:
                                n4Vec[ii] = n;
                                Q4Mat[i, ii] = GStat.calc_Mean(n, Data_Vector);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Quad_Random_Within_Grids(bool Exclude, int MaxNum, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec,
                                    out double[] n1Vec, out double[] n2Vec, out double[] n3Vec, out double[] n4Vec)
        {
            // Node version: ten replicate stratified designs per quadrant, one mean and count per
            // replicate.
            int count = 10;
            double[] Debug_Vector;
            Node[] pts = null;
            int i;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;
            n1Vec = null;
            n2Vec = null;
            n3Vec = null;
            n4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                switch (jj)
                {
                    case 1:
                        Q1Vec = new double[count];
                        n1Vec = new double[count];
                        break;
                    case 2:
                        Q2Vec = new double[count];
                        n2Vec = new double[count];
                        break;
                    case 3:
                        Q3Vec = new double[count];
                        n3Vec = new double[count];
                        break;
                    case 4:
                        Q4Vec = new double[count];
                        n4Vec = new double[count];
                        break;
                    default:
                        break;
                }

                double MinX, MinY; int num;
                switch (jj)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }
                double MaxX = MinX + 20;
                double MaxY = MinY + 20;

                // Randomly select points within cell and record data in database
                double Cell_Width, Cell_Height;
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                // Each replicate draws a new location within every cell. The cells themselves stay
                // fixed.
                for (i = 0; i < count; i++)
                {
                    Debug_Vector = get_Truly_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, pts);
                    Debug_Vector = Update_Data_Vector(Debug_Vector);
                    num = Debug_Vector.Length;

                    switch (jj)
                    {
                        case 1:
                            n1Vec[i] = num;
                            Q1Vec[i] = GStat.calc_Mean(num, Debug_Vector);
                            break;
                        case 2:
                            n2Vec[i] = num;
                            Q2Vec[i] = GStat.calc_Mean(num, Debug_Vector);
                            break;
                        case 3:
                            n3Vec[i] = num;
                            Q3Vec[i] = GStat.calc_Mean(num, Debug_Vector);
                            break;
                        case 4:
                            n4Vec[i] = num;
                            Q4Vec[i] = GStat.calc_Mean(num, Debug_Vector);
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Discrete shovel search within quadrants.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Discrete_Quad_Shovel_Random_Within_Quads(bool Exclude, int MaxNum, double Radius, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec)
        {
            // A single unstratified shovel design per quadrant, with NaN draws removed.
            int i;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;
            double[] Data_Vector;
            double MinX, MinY;
            Node[] pts = null;

            for (i = 1; i < 5; i++)
            {
                if (Exclude && i == 2) continue;

                switch (i)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                switch (i)
                {
                    case 1:
                        Data_Vector = get_Shovel_Random_Data_From_Quad_1(MaxNum, Radius, pts);
                        Q1Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 2:
                        Data_Vector = get_Shovel_Random_Data_From_Quad_2(MaxNum, Radius, pts);
                        Q2Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 3:
                        Data_Vector = get_Shovel_Random_Data_From_Quad_3(MaxNum, Radius, pts);
                        Q3Vec = Update_Data_Vector(Data_Vector);
                        break;
                    case 4:
                        Data_Vector = get_Shovel_Random_Data_From_Quad_4(MaxNum, Radius, pts);
                        Q4Vec = Update_Data_Vector(Data_Vector);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Discrete shovel search within grid cells of each quadrant. Based on size computation of MaxNum.
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Discrete_Quad_Shovel_Random_Within_Grids(bool Exclude, int MaxNum, double Radius, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec)
        {
            // A single stratified shovel design per quadrant, with MaxNum cells in each 20 by 20
            // quadrant.
            double[] Debug_Vector;
            Node[] pts;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                // Init for next Point set...
                double MinX, MinY, MaxX, MaxY;
                switch (jj)
                {
                    case 1:
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                MaxX = MinX + 20;
                MaxY = MinY + 20;

                // Randomly select points within cell and record data in database
                double Cell_Width, Cell_Height;
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                Debug_Vector = get_Shovel_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Radius, Cell_Width, Cell_Height, pts);

                switch (jj)
                {
                    case 1:
                        Q1Vec = Update_Data_Vector(Debug_Vector);
                        break;
                    case 2:
                        Q2Vec = Update_Data_Vector(Debug_Vector);
                        break;
                    case 3:
                        Q3Vec = Update_Data_Vector(Debug_Vector);
                        break;
                    case 4:
                        Q4Vec = Update_Data_Vector(Debug_Vector);
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// Random data! Quad shovel search within grid cells of each quadrant.
        /// 
        /// <param name="Exclude">Exclude quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">The data values for X-Y coordinates.</param>
        /// <param name="Q1Vec">Quad 1 data vector.</param>
        /// <param name="Q2Vec">Quad 2 data vector.</param>
        /// <param name="Q3Vec">Quad 3 data vector.</param>
        /// <param name="Q4Vec">Quad 4 data vector.</param>
        /// </summary>
        public static void Quad_Shovel_Random_Within_Grids(bool Exclude, int MaxNum, double Radius, Node[] Nodes,
                                    out double[] Q1Vec, out double[] Q2Vec, out double[] Q3Vec, out double[] Q4Vec,
                                    out double[] n1Vec, out double[] n2Vec, out double[] n3Vec, out double[] n4Vec)
        {
            // Ten replicate stratified shovel designs per quadrant, one mean and count per
            // replicate.
            int count = 10;
            double[] Debug_Vector;
            double MinX = 0;
            double MinY = 0;
            double MaxX = 0;
            double MaxY = 0;
            Node[] pts = null;
            int i;

            // Default return values...
            Q1Vec = null;
            Q2Vec = null;
            Q3Vec = null;
            Q4Vec = null;
            n1Vec = null;
            n2Vec = null;
            n3Vec = null;
            n4Vec = null;

            for (int jj = 1; jj < 5; jj++)
            {
                if (Exclude && jj == 2) continue;

                switch (jj)
                {
                    case 1:
                        Q1Vec = new double[count];
                        n1Vec = new double[count];
                        MinX = 20;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 2:
                        Q2Vec = new double[count];
                        n2Vec = new double[count];
                        MinX = 0;
                        MinY = 20;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 3:
                        Q3Vec = new double[count];
                        n3Vec = new double[count];
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    case 4:
                        Q4Vec = new double[count];
                        n4Vec = new double[count];
                        MinX = 20;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                        break;
                    default:
                        MinX = 0;
                        MinY = 0;
                        pts = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                        break;
                }

                MaxX = MinX + 20;
                MaxY = MinY + 20;

                // Randomly select points within cell and record data in database
                double Cell_Width, Cell_Height;
                Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                for (i = 0; i < count; i++)
                {
                    Debug_Vector = get_Shovel_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Radius, Cell_Width, Cell_Height, pts);
                    Debug_Vector = Update_Data_Vector(Debug_Vector);
                    int n = Debug_Vector.Length;

                    switch (jj)
                    {
                        case 1:
                            n1Vec[i] = n;
                            Q1Vec[i] = GStat.calc_Mean(n, Debug_Vector);
                            break;
                        case 2:
                            n2Vec[i] = n;
                            Q2Vec[i] = GStat.calc_Mean(n, Debug_Vector);
                            break;
                        case 3:
                            n3Vec[i] = n;
                            Q3Vec[i] = GStat.calc_Mean(n, Debug_Vector);
                            break;
                        case 4:
                            n4Vec[i] = n;
                            Q4Vec[i] = GStat.calc_Mean(n, Debug_Vector);
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Do iterative calculation of means and End Members...
        /// 
        /// <param name="GroupVec">String vector of group name.</param>
        /// <param name="Nodes">The node vector from data matrix.</param>
        /// <param name="g">Returns the number of groups.</param>
        /// <param name="grpVec">Returns the group names.</param>
        /// <param name="pStr">Returns the percentage hit.</param>
        /// <param name="nVec">Returns the number of samples per grp.</param>
        /// <param name="muVec">Returns the Means per grp.</param>
        /// <param name="medVec">Returns the Medians per grp.</param>
        /// <param name="minVec">Returns the Minimums per grp.</param>
        /// <param name="maxVec">Returns the Maximums per grp.</param>
        /// <param name="sdVec">Returns the Standard Deviations per grp.</param>
        /// <param name="cvVec">Returns the Coefficients of Variance per grp.</param>
        /// </summary>
        public static void Group_Statistics(string[] GroupVec, Node[] Nodes, out int g, out string[] grpVec, out string[] pStr, out double[] nVec, out double[] muVec,
                                    out double[] medVec, out double[] minVec, out double[] maxVec, out double[] sdVec, out double[] cvVec)
        {
            // Summary statistics per group label. Groups whose names do not start with "back" come
            // first and background groups last, so the output order differs from the order of the
            // distinct names.
            int i;
            int N = Nodes.Length;
            int index = 0;
            int count = 0;
            int[] ngrp;

            string sample;
            string[] rawVecGrp = GraphLib.get_Group_Items(GroupVec);

            // Dummy up some null values...
            if (N != GroupVec.Length)
            {
                g = 0;
                grpVec = null;
                pStr = null;
                nVec = null;
                muVec = null;
                medVec = null;
                minVec = null;
                maxVec = null;
                sdVec = null;
                cvVec = null;
                return;
            }

            /// Now for the meat n potatoes of how this is going to work...
            /// Create a stat array with appropriate groups as index names and filled up
            /// with some summary statistic.
            g = rawVecGrp.Length;           // Number of groups
            ngrp = new int[g];              // Number of samples per group
            grpVec = new string[g];         // Group names
            pStr = new string[g];           // Percentages
            nVec = new double[g];           // Number of samples per group
            muVec = new double[g];          // Means
            medVec = new double[g];         // Medians
            minVec = new double[g];         // Minimums
            maxVec = new double[g];         // Maximums
            sdVec = new double[g];          // Standard Deviations
            cvVec = new double[g];          // Coefficients of Variance

            // Go through those groups that do not start with "Back" first...
            double[] vec;
            for (int j = 0; j < g; j++)
            {
                sample = rawVecGrp[j];
                // The test ignores case. Names shorter than four letters cannot start with "back"
                // and go in the first pass.
                if (sample.Length < 4 || sample.Substring(0, 4).ToUpper() != "BACK")
                {
                    count = 0;
                    for (i = 0; i < N; i++)     // Count nodes with sample grpVec's...
                    {
                        if (GroupVec[i] == sample)
                        {
                            count++;
                        }
                    }
                    vec = new double[count];                // Create new working array
                    ngrp[index] = count;
                    nVec[index] = count;                    // Number of samples per grp?

                    count = 0;
                    for (i = 0; i < N; i++)
                    {
                        if (GroupVec[i] == sample)          // Put the data in the corresponding grpVec'ed
                        {                                   // array...
                            vec[count] = Nodes[i].dat;
                            count++;
                        }
                    }

                    // Set up 'casing' for the grpVec matrix...
                    string caseStr = rawVecGrp[j].ToLower();

                    // Display casing. Names shorter than four letters become all capitals. Longer
                    // ones get capitals at the first and last letter, so "target_a" becomes
                    // "Target_A".
                    if (caseStr.Length < 4)
                    {
                        caseStr = caseStr.ToUpper();
                    }
                    else
                    {
                        // For "background" this gives "BackgrounD". The middle stays lower case.
                        caseStr = caseStr.Substring(0, 1).ToUpper() + caseStr.Substring(1, caseStr.Length - 2) +
                                  caseStr.Substring(caseStr.Length - 1, 1).ToUpper();
                    }

                    // Set up the grouped statistics...
                    grpVec[index] = caseStr;                                        // Group name
                    muVec[index] = GStat.calc_Mean(count, vec);
                    medVec[index] = GStat.calc_Median(count, vec);
                    minVec[index] = GStat.calc_Minimum(count, vec);
                    maxVec[index] = GStat.calc_Maximum(count, vec);
                    sdVec[index] = GStat.calc_Standard_Deviation(count, vec);
                    cvVec[index] = GStat.calc_Coefficient_of_Variation(muVec[index], sdVec[index]);
                    index++;
                }
            }

            // Go through those groups that have more than four letters and contain "Back"...
            for (int j = 0; j < g; j++)
            {
                sample = rawVecGrp[j];
                // The exact complement of the first pass, so each distinct name is handled exactly
                // once and index ends equal to g.
                if (sample.Length > 3 && sample.Substring(0, 4).ToUpper() == "BACK")
                {
                    count = 0;
                    for (i = 0; i < N; i++)     // Count nodes with sample grpVec's...
                    {
                        if (GroupVec[i] == sample)
                        {
                            count++;
                        }
                    }
                    vec = new double[count];                // Create new working array
                    ngrp[index] = count;
                    nVec[index] = count;                    // Number of samples per grp?

                    count = 0;
                    for (i = 0; i < N; i++)
                    {
                        if (GroupVec[i] == sample)          // Put the data in the corresponding grpVec'ed
                        {                                   // array...
                            vec[count] = Nodes[i].dat;
                            count++;
                        }
                    }

                    // Set up 'casing' for the grpVec matrix...
                    string caseStr = rawVecGrp[j].ToLower();

                    if (caseStr.Length < 4)
                    {
                        caseStr = caseStr.ToUpper();
                    }
                    else
                    {
                        caseStr = caseStr.Substring(0, 1).ToUpper() + caseStr.Substring(1, caseStr.Length - 2) +
                                  caseStr.Substring(caseStr.Length - 1, 1).ToUpper();
                    }

                    // Set up the grouped statistics...
                    grpVec[index] = caseStr;                                        // Group name
                    muVec[index] = GStat.calc_Mean(count, vec);
                    medVec[index] = GStat.calc_Median(count, vec);
                    minVec[index] = GStat.calc_Minimum(count, vec);
                    maxVec[index] = GStat.calc_Maximum(count, vec);
                    sdVec[index] = GStat.calc_Standard_Deviation(count, vec);
                    cvVec[index] = GStat.calc_Coefficient_of_Variation(muVec[index], sdVec[index]);
                    index++;
                }
            }


            for (int j = 0; j < g; j++)
            {
                // The share of all nodes, with two decimals. For example, 25 of 200 nodes gives
                // "12.50%". ngrp is in output order, so each share lines up with grpVec.
                pStr[j] = ((double)ngrp[j] / (double)N * 100.0).ToString("F2") + "%";
            }
        }

        /// <summary>
        /// Do quadrant statistics.
        /// 
        /// <param name="Nodes">The node vector from data matrix.</param>
        /// <param name="numbVec">Returns the number of samples per quad.</param>
        /// <param name="qStr">Returns the quadrant names.</param>
        /// <param name="pStr">Returns the percentage hit.</param>
        /// <param name="muVec">Returns the Means per grp.</param>
        /// <param name="medVec">Returns the Medians per grp.</param>
        /// <param name="minVec">Returns the Minimums per grp.</param>
        /// <param name="maxVec">Returns the Maximums per grp.</param>
        /// <param name="sdVec">Returns the Standard Deviations per grp.</param>
        /// <param name="cvVec">Returns the Coefficients of Variance per grp.</param>
        /// </summary>
        public static void Quadrant_Statistics(Node[] Nodes, out double[] numbVec, out string[] qStr, out string[] pStr, out double[] muVec, out double[] medVec, out double[] minVec,
                                    out double[] maxVec, out double[] sdVec, out double[] cvVec)
        {
            // Index 0 is the whole unit and indices 1 to 4 are the quadrants. Nodes outside the
            // unit count toward the total but toward no quadrant, so the quadrant shares can add
            // up to less than 100%.
            int i;
            int N = Nodes.Length;
            int[] nquad = new int[5];
            double[] data = new double[N];
            double[] q1 = get_Quadrant_Vector(1, Nodes);
            double[] q2 = get_Quadrant_Vector(2, Nodes);
            double[] q3 = get_Quadrant_Vector(3, Nodes);
            double[] q4 = get_Quadrant_Vector(4, Nodes);
            qStr = new string[5];
            pStr = new string[5];
            muVec = new double[5];
            medVec = new double[5];
            minVec = new double[5];
            maxVec = new double[5];
            sdVec = new double[5];
            cvVec = new double[5];
            numbVec = new double[5];

            /// Now for the meat n potatoes of how this is going to work...
            /// Create a stat array with appropriate groups as index names and filled up
            /// with some summary statistic.
            for (i = 0; i < N; i++)
            {
                data[i] = Nodes[i].dat;
            }

            qStr[0] = "DU";
            nquad[0] = N;
            muVec[0] = GStat.calc_Mean(N, data);
            medVec[0] = GStat.calc_Median(N, data);
            minVec[0] = GStat.calc_Minimum(N, data);
            maxVec[0] = GStat.calc_Maximum(N, data);
            sdVec[0] = GStat.calc_Standard_Deviation(N, data);
            cvVec[0] = GStat.calc_Coefficient_of_Variation(muVec[0], sdVec[0]);

            qStr[1] = "Quadrant 1";
            nquad[1] = q1.Length;
            muVec[1] = GStat.calc_Mean(q1.Length, q1);
            medVec[1] = GStat.calc_Median(q1.Length, q1);
            minVec[1] = GStat.calc_Minimum(q1.Length, q1);
            maxVec[1] = GStat.calc_Maximum(q1.Length, q1);
            sdVec[1] = GStat.calc_Standard_Deviation(q1.Length, q1);
            cvVec[1] = GStat.calc_Coefficient_of_Variation(muVec[1], sdVec[1]);

            qStr[2] = "Quadrant 2";
            nquad[2] = q2.Length;
            muVec[2] = GStat.calc_Mean(q2.Length, q2);
            medVec[2] = GStat.calc_Median(q2.Length, q2);
            minVec[2] = GStat.calc_Minimum(q2.Length, q2);
            maxVec[2] = GStat.calc_Maximum(q2.Length, q2);
            sdVec[2] = GStat.calc_Standard_Deviation(q2.Length, q2);
            cvVec[2] = GStat.calc_Coefficient_of_Variation(muVec[2], sdVec[2]);

            qStr[3] = "Quadrant 3";
            nquad[3] = q3.Length;
            muVec[3] = GStat.calc_Mean(q3.Length, q3);
            medVec[3] = GStat.calc_Median(q3.Length, q3);
            minVec[3] = GStat.calc_Minimum(q3.Length, q3);
            maxVec[3] = GStat.calc_Maximum(q3.Length, q3);
            sdVec[3] = GStat.calc_Standard_Deviation(q3.Length, q3);
            cvVec[3] = GStat.calc_Coefficient_of_Variation(muVec[3], sdVec[3]);

            qStr[4] = "Quadrant 4";
            nquad[4] = q4.Length;
            muVec[4] = GStat.calc_Mean(q4.Length, q4);
            medVec[4] = GStat.calc_Median(q4.Length, q4);
            minVec[4] = GStat.calc_Minimum(q4.Length, q4);
            maxVec[4] = GStat.calc_Maximum(q4.Length, q4);
            sdVec[4] = GStat.calc_Standard_Deviation(q4.Length, q4);
            cvVec[4] = GStat.calc_Coefficient_of_Variation(muVec[4], sdVec[4]);

            for (i = 0; i < 5; i++)
            {
                numbVec[i] = nquad[i];
                // For example, 50 of 200 nodes in Quadrant 1 gives "25.00%". An empty node array
                // gives 0/0, which is NaN.
                pStr[i] = ((double)nquad[i] / (double)N * 100.0).ToString("F2") + "%";
            }
        }

        /// <summary>
        /// Do target end members for each possibility...
        /// 
        /// <param name="GroupVec">String vector of group name.</param>
        /// <param name="Nodes">The node vector from data matrix.</param>
        /// <param name="Target_A">Returns true if Target A exists.</param>
        /// <param name="Target_B">Returns true if Target B exists.</param>
        /// <param name="Target_C">Returns true if Target C exists.</param>
        /// <param name="Target_D">Returns true if Target D exists.</param>
        /// <param name="Target_E">Returns true if Target E exists.</param>
        /// <param name="Target_F">Returns true if Target F exists.</param>
        /// <param name="X_Coord_A">Returns the X-axis value for Target A.</param>
        /// <param name="Y_Coord_A">Returns the Y-axis value for Target A.</param>
        /// <param name="X_Coord_B">Returns the X-axis value for Target B.</param>
        /// <param name="Y_Coord_B">Returns the Y-axis value for Target B.</param>
        /// <param name="X_Coord_C">Returns the X-axis value for Target C.</param>
        /// <param name="Y_Coord_C">Returns the Y-axis value for Target C.</param>
        /// <param name="X_Coord_D">Returns the X-axis value for Target D.</param>
        /// <param name="Y_Coord_D">Returns the Y-axis value for Target D.</param>
        /// <param name="X_Coord_E">Returns the X-axis value for Target E.</param>
        /// <param name="Y_Coord_E">Returns the Y-axis value for Target E.</param>
        /// <param name="X_Coord_F">Returns the X-axis value for Target F.</param>
        /// <param name="Y_Coord_F">Returns the Y-axis value for Target F.</param>
        /// </summary>
        public static void Estimate_Targets(string[] GroupVec, Node[] Nodes, out bool Target_A, out bool Target_B, out bool Target_C, out bool Target_D,
                                            out bool Target_E, out bool Target_F, out double X_Coord_A, out double Y_Coord_A, out double X_Coord_B,
                                            out double Y_Coord_B, out double X_Coord_C, out double Y_Coord_C, out double X_Coord_D, out double Y_Coord_D,
                                            out double X_Coord_E, out double Y_Coord_E, out double X_Coord_F, out double Y_Coord_F)
        {
            // Each target location is the centroid, the mean x and mean y, of the nodes labelled
            // "target_a" through "target_f". A target that is absent keeps false and NaN.
            int i;
            int N = Nodes.Length;

            Target_A = Target_B = Target_C = Target_D = Target_E = Target_F = false;
            X_Coord_A = X_Coord_B = X_Coord_C = X_Coord_D = double.NaN;
            Y_Coord_A = Y_Coord_B = Y_Coord_C = Y_Coord_D = double.NaN;
            X_Coord_E = X_Coord_F = Y_Coord_E = Y_Coord_F = double.NaN;

            // Dummy up some null values...
            if (N != GroupVec.Length)
            {
                return;
            }

            /// Calculate all kinds of end members...
            double[] dx = new double[N];
            double[] dy = new double[N];
            for (i = 0; i < N; i++)
            {
                dx[i] = Nodes[i].x;
                dy[i] = Nodes[i].y;
            }

            double[] targ_A_X = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_a", GroupVec, dx);
            double[] targ_A_Y = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_a", GroupVec, dy);
            if (targ_A_X != null)
            {
                Target_A = true;
                X_Coord_A = GStat.calc_Mean(targ_A_X.Length, targ_A_X);
                // The x length is used as the count for y. Both come from the same label filter,
                // so their lengths agree.
                Y_Coord_A = GStat.calc_Mean(targ_A_X.Length, targ_A_Y);
            }

            double[] targ_B_X = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_b", GroupVec, dx);
            double[] targ_B_Y = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_b", GroupVec, dy);
            if (targ_B_X != null)
            {
                Target_B = true;
                X_Coord_B = GStat.calc_Mean(targ_B_X.Length, targ_B_X);
                Y_Coord_B = GStat.calc_Mean(targ_B_X.Length, targ_B_Y);
            }


            double[] targ_C_X = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_c", GroupVec, dx);
            double[] targ_C_Y = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_c", GroupVec, dy);
            if (targ_C_X != null)
            {
                Target_C = true;
                X_Coord_C = GStat.calc_Mean(targ_C_X.Length, targ_C_X);
                Y_Coord_C = GStat.calc_Mean(targ_C_X.Length, targ_C_Y);
            }

            double[] targ_D_X = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_d", GroupVec, dx);
            double[] targ_D_Y = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_d", GroupVec, dy);
            if (targ_D_X != null)
            {
                Target_D = true;
                X_Coord_D = GStat.calc_Mean(targ_D_X.Length, targ_D_X);
                Y_Coord_D = GStat.calc_Mean(targ_D_X.Length, targ_D_Y);
            }


            double[] targ_E_X = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_e", GroupVec, dx);
            double[] targ_E_Y = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_e", GroupVec, dy);
            if (targ_E_X != null)
            {
                Target_E = true;
                X_Coord_E = GStat.calc_Mean(targ_E_X.Length, targ_E_X);
                Y_Coord_E = GStat.calc_Mean(targ_E_X.Length, targ_E_Y);
            }

            double[] targ_F_X = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_f", GroupVec, dx);
            double[] targ_F_Y = MatVec.get_Group_Data_Vector_From_Full_Data_Vector(N, "target_f", GroupVec, dy);
            if (targ_F_X != null)
            {
                Target_F = true;
                X_Coord_F = GStat.calc_Mean(targ_F_X.Length, targ_F_X);
                Y_Coord_F = GStat.calc_Mean(targ_F_X.Length, targ_F_Y);
            }
        }


        /// <summary>
        /// Handle the Multivariate Curve and surface tree calcs...
        /// 
        /// <param name="detection_limit">Value to insert if nearest value fails...</param>
        /// <param name="Multi_Nodes">Set of parallel nodes...</param>
        /// <param name="Variable_Nodes">Set of variable nodes this time...</param>
        /// <returns>The resultant vec of data samples...</returns>
        /// </summary>
        public static double[] get_Variable_Data_Vector(double detection_limit, Node[] Multi_Nodes, Node[] Variable_Nodes)
        {
            // For each location, takes the nearest value in Variable_Nodes and raises it to
            // detection_limit if lower. The result is aligned with Multi_Nodes.
            int i;
            int Num = Multi_Nodes.Length;
            double dat;
            double[] data_array = new double[Num];

            for (i = 0; i < Num; i++)
            {
                dat = fetch_nearest_value_to_node(Multi_Nodes[i], Variable_Nodes);
                // Only values strictly below the limit are replaced. This differs from
                // Fix_Detection_Limit, which also counts values equal to it.
                if (dat < detection_limit)
                {
                    data_array[i] = detection_limit;
                }
                else
                {
                    data_array[i] = dat;
                }
            }

            return data_array;
        }


        /// <summary>
        /// PP calc
        /// 
        /// <param name="node">Node where we should look...</param>
        /// <param name="nodes">Location in array where nearest value is...</param>
        /// <returns>Nearest sample value...</returns>
        /// </summary>
        private static double fetch_nearest_value_to_node(Node node, Node[] nodes)
        {
            int i, Num = nodes.Length;
            double distance, x, y;
            // An empty nodes array leaves the result at Double.MinValue. The caller's
            // detection-limit clamp then turns it into the limit.
            double nearest_distance = Double.MaxValue;
            double nearest_value = Double.MinValue;

            for (i = 0; i < Num; i++)
            {
                x = node.x - nodes[i].x;
                y = node.y - nodes[i].y;
                distance = Math.Sqrt(x * x + y * y);

                // The strict test keeps the first node on a tie in distance.
                if (distance < nearest_distance)
                {
                    nearest_distance = distance;
                    nearest_value = nodes[i].dat;
                }
            }

            return nearest_value;
        }


        /// <summary>
        /// Get background data vector of Nodes for MVC predict use.
        /// 
        /// <param name="NumberNodes">The number of samples needed.</param>
        /// <param name="Exclude_Flag">Exclude quadrant 2...</param>
        /// <returns>Array of Node values...</returns>
        /// </summary>
        public static Node[] get_Multivariate_Nodes(int NumberNodes, bool Exclude_Flag)
        {
            // Locations only. dat is NaN until a value is filled in from a nearest-node lookup.
            double x, y;
            int i;
            Node[] Multi_Nodes = new Node[NumberNodes];

            for (i = 0; i < NumberNodes; i++)
            {
                NansaTools.Get_Potential_Background_Point(Exclude_Flag, out x, out y);
                Multi_Nodes[i].x = x;
                Multi_Nodes[i].y = y;
                Multi_Nodes[i].dat = double.NaN;
            }

            return Multi_Nodes;
        }


        /// <summary>
        /// Retrieve point based on location.
        /// 
        /// <param name="xVal">x value.</param>
        /// <param name="yVal">y value.</param>
        /// <param name="Points">Point array.</param>
        /// <returns>Index of point or -999 if none found.</returns>
        /// </summary>
        private static int retrieve_Index_Value_From_Close_Node(double xVal, double yVal, Point[] Points)
        {
            int i;
            bool found = false;
            int val = -999;

            // Returns the index of an exact coordinate match, or of the closest point within 0.25,
            // or -999.
            if (Points == null) return -999;

            for (i = 0; i < Points.Length; i++)
            {
                if (xVal == Points[i].x && yVal == Points[i].y)
                {
                    found = true;
                    return i;
                }
            }

            if (found == false)
            {
                val = NansaTools.get_Data_From_Very_Close_Node(xVal, yVal, Points);
            }

            return val;
        }


        /// <summary>
        /// Iterative loop through vec.
        /// 
        /// <param name="rx">X starting value.</param>
        /// <param name="ry">Y starting value.</param>
        /// <param name="Points">Point array to search.</param>
        /// <returns>Index to nearest Point.</returns>
        /// </summary>
        public static int get_Data_From_Very_Close_Node(double rx, double ry, Point[] Points)
        {
            // Point version of the 0.25 search. It returns an index instead of a value, with -999
            // for a miss.
            int i = 0;
            int pos = -999;

            if (Points == null) return -999;
            if (Points.Length == 0) return -999;

            int num_Points = Points.Length;

            double r = Math.Sqrt(Math.Pow((rx - Points[0].x), 2) + Math.Pow((ry - Points[0].y), 2));

            for (; r > 0.25 && i < num_Points; i++)
            {
                r = Math.Sqrt(Math.Pow((rx - Points[i].x), 2) + Math.Pow((ry - Points[i].y), 2));
            }

            if (r > 0.25) return -999;

            // i is one past the first point within 0.25, so i - 1 is that point.
            pos = i - 1;

            for (i = 0; i < num_Points; i++)
            {
                double r1 = Math.Sqrt(Math.Pow((rx - Points[i].x), 2) + Math.Pow((ry - Points[i].y), 2));
                if (r >= r1)
                {
                    r = r1;
                    pos = i;
                }
            }

            if (pos < 0) return -999;

            return pos;
        }


        /// <summary>
        /// Do it easy data! Retrieve Points from a given area.
        /// 
        /// <param name="MinX">Leftmost x-axis point.</param>
        /// <param name="MinY">Lowest y-axis point.</param>
        /// <param name="Cell_Width">The cell width.</param>
        /// <param name="Cell_Height">The cell width.</param>
        /// <param name="X_Data">X-Axis pathway data.</param>
        /// <param name="Y_Data">Y-Axis pathway data.</param>
        /// <returns>Array of Points within the specified range.</returns>
        /// </summary>
        private static Point[] get_Points_Within_Cell(double MinX, double MinY, double Cell_Width, double Cell_Height, double[] X_Data,
                                                        double[] Y_Data)
        {
            // Skip kriging grid look and simply return relative Points from DU...
            int i, num = X_Data.Length, count = 0, count2 = 0;
            double DU_Max_X, DU_Max_Y;

            DU_Max_X = MinX + Cell_Width;
            DU_Max_Y = MinY + Cell_Height;

            for (i = 0; i < num; i++)
            {
                if (X_Data[i] >= MinX && X_Data[i] < DU_Max_X && Y_Data[i] >= MinY && Y_Data[i] < DU_Max_Y)
                    count++;
            }

            // Null for an empty window, which the index lookups treat as no candidates.
            if (count == 0) return null;

            Point[] Points = new Point[count];

            for (i = 0; i < num; i++)
            {
                if (X_Data[i] >= MinX && X_Data[i] < DU_Max_X && Y_Data[i] >= MinY && Y_Data[i] < DU_Max_Y)
                {
                    Points[count2].x = X_Data[i];
                    Points[count2].y = Y_Data[i];
                    count2++;
                }
            }

            return Points;
        }


        /// <summary>
        /// Discrete full search within grid cells. Based on size computation of MaxNum.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Points">Vector of data points for DU.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static int[] get_Truly_Random_Index_From_DU(int MaxNum, Point[] Points)
        {
            // Unstratified random indices over the whole unit. The indices refer to Points, not to
            // X_Data.
            int i, ii, index;
            double cellX, cellY;
            double DU_Width = 40, DU_Height = 40;
            int[] Data_Vector = new int[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                ii = 0;
                do
                {
                    cellX = Utility.Rand().NextDouble() * DU_Width;
                    if (cellX >= 40) continue;

                    do
                    {
                        cellY = Utility.Rand().NextDouble() * DU_Height;
                    } while (cellY >= 40);

                    index = retrieve_Index_Value_From_Close_Node(cellX, cellY, Points);
                    if (index >= 0) break;
                    // After about 1000 misses the entry stays -999 and get_Data_Vector drops it.
                    if (ii++ >= 1000) break;          // Use whatever number works for you...
                } while (1 > 0);

                Data_Vector[i] = index;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 1.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Points">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static int[] get_Truly_Random_Index_From_Quad_1(int MaxNum, Point[] Points)
        {
            // The draw box is Quadrant 1. The indices refer to the Points passed in, so callers
            // pass the quadrant's own points.
            int i, ii, index;
            double xVal, yVal;
            int[] Data_Vector = new int[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                ii = 0;
                do
                {
                    xVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    if (xVal >= 40) continue;

                    do
                    {
                        yVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    } while (yVal >= 40);

                    index = retrieve_Index_Value_From_Close_Node(xVal, yVal, Points);
                    if (index >= 0) break;

                    if (ii++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = index;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 2.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Points">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static int[] get_Truly_Random_Index_From_Quad_2(int MaxNum, Point[] Points)
        {
            // Quadrant 2 draw box: x in [0, 20), y in [20, 40).
            int i, ii, index;
            double xVal, yVal;
            int[] Data_Vector = new int[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                ii = 0;
                do
                {
                    xVal = Utility.Rand().NextDouble() * 20.0;
                    if (xVal >= 20) continue;

                    do
                    {
                        yVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    } while (yVal >= 40);

                    index = retrieve_Index_Value_From_Close_Node(xVal, yVal, Points);
                    if (index >= 0) break;

                    if (ii++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = index;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 3.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Points">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static int[] get_Truly_Random_Index_From_Quad_3(int MaxNum, Point[] Points)
        {
            // Quadrant 3 draw box: x and y in [0, 20).
            int i, ii, index;
            double xVal, yVal;
            int[] Data_Vector = new int[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                ii = 0;
                do
                {
                    xVal = Utility.Rand().NextDouble() * 20.0;
                    if (xVal >= 20) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * 20.0;
                    } while (yVal >= 20);

                    index = retrieve_Index_Value_From_Close_Node(xVal, yVal, Points);
                    if (index >= 0) break;

                    if (ii++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = index;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search within quadrant 4.
        /// 
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Points">The data values for X-Y coordinates.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static int[] get_Truly_Random_Index_From_Quad_4(int MaxNum, Point[] Points)
        {
            // Quadrant 4 draw box: x in [20, 40), y in [0, 20).
            int i, ii, index;
            double xVal, yVal;
            int[] Data_Vector = new int[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                ii = 0;
                do
                {
                    xVal = 20 + (Utility.Rand().NextDouble() * 20.0);
                    if (xVal >= 40) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * 20.0;
                    } while (yVal >= 20);

                    index = retrieve_Index_Value_From_Close_Node(xVal, yVal, Points);
                    if (index >= 0) break;

                    if (ii++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = index;
            }

            return Data_Vector;
        }


        /// <summary>
        /// Random data! Partial search over grid.
        /// 
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="MinX">Leftmost x-axis point.</param>
        /// <param name="MinY">Lowest y-axis point.</param>
        /// <param name="MaxX">Rightmost x-axis point.</param>
        /// <param name="MaxY">Highest y-axis point.</param>
        /// <param name="Points">The data values for X-Y coordinates.</param>
        /// <param name="radius">Downhole influence.</param>
        /// <param name="Cell_Width">The cell width.</param>
        /// <param name="Cell_Height">The cell width.</param>
        /// <returns>Index vector of -999's.</returns>
        /// </summary>
        public static int[] get_Shovel_Random_Index(int MaxNum, double MinX, double MinY, double MaxX, double MaxY, double radius,
                                            double Cell_Width, double Cell_Height, Point[] Points)
        {
            // Every entry is -999. The cell walk runs but no lookup is made.
            int i, ii;
            double xVal, yVal;
            int index;
            double cellx1 = MinX;
            double celly1 = MinY;
            double cellx2 = MinX + Cell_Width;
            double celly2 = MinY + Cell_Height;

            int[] Data_Vector = new int[MaxNum];

            for (i = 0; i < MaxNum; i++)
            {
                ii = 0;
                do
                {
                    xVal = Utility.Rand().NextDouble() * Cell_Width;
                    xVal = cellx1 + xVal;
                    if (xVal >= cellx2) continue;

                    do
                    {
                        yVal = Utility.Rand().NextDouble() * Cell_Height;
                        yVal = celly1 + yVal;
                    } while (yVal >= celly2);

                    index = -999;
                    if (index >= 0) break;

                    if (ii++ >= 1000) break;     // Use best number...
                } while (1 > 0);

                Data_Vector[i] = index;

                cellx1 = cellx2;
                cellx2 = cellx2 + Cell_Width;

                if (cellx1 >= MaxX - 0.0000000001)
                {
                    cellx1 = MinX;
                    cellx2 = cellx1 + Cell_Width;
                    celly1 = celly2;
                    celly2 = celly1 + Cell_Height;
                }
            }

            return Data_Vector;
        }


        /// <summary>
        /// Get references for correct grid.
        /// 
        /// <param name="Grid">Grid uno.</param>
        /// <param name="MaxNum">Total number in array.</param>
        /// <param name="Cell_Width">Width to calc "window" size.</param>
        /// <param name="Cell_Height">Height to calc "window" size.</param>
        /// <param name="Nodes">Node array from which to extract group.</param>
        /// <returns>Data vector for Node values or null if none found.</returns>
        /// </summary>
        public static double[] Get_Data_Vector_from_Grid(int Grid, int MaxNum, double Cell_Width, double Cell_Height, Node[] Nodes)
        {
            // Finds cell number Grid by walking the same left-to-right, bottom-to-top order as the
            // samplers. For example, with a cell width of 10, cell 5 starts at (10, 10).
            int i;
            int count = 0;
            int count2 = 0;

            // Calc bottom left point...
            double MinX = 0;            // MinX
            double MinY = 0;            // MinY
            double MaxX = 40;           // MaxX
            double cellx1 = MinX;       // Bottom-left starting point of x-axis
            double celly1 = MinY;       // Bottom-left starting point of y-axis

            for (i = 0; i < Grid; i++)
            {
                cellx1 = cellx1 + Cell_Width;
                if (cellx1 >= MaxX)
                {
                    cellx1 = MinX;
                    celly1 = celly1 + Cell_Height;
                }
            }

            for (i = 0; i < Nodes.Length; i++)  // Get count of Grid i...
            {
                if (Nodes[i].x >= cellx1 && Nodes[i].x < cellx1 + Cell_Width && Nodes[i].y >= celly1 && Nodes[i].y < celly1 + Cell_Height)
                {
                    count2++;
                }
            }

            // An empty cell gives null. Update_Composite_Data_Vector passes null through, and the
            // composite records NaN.
            if (count2 == 0) return null;

            double[] Data_Vector = new double[count2];

            for (i = 0; i < Nodes.Length; i++)
            {
                if (Nodes[i].x >= cellx1 && Nodes[i].x < cellx1 + Cell_Width && Nodes[i].y >= celly1 && Nodes[i].y < celly1 + Cell_Height)
                {
                    Data_Vector[count] = Nodes[i].dat;
                    count++;
                }
            }

            return Data_Vector;
        }


        /// <summary>
        /// Get shovel value for correct grid.
        /// 
        /// <param name="Grid">Grid uno.</param>
        /// <param name="MaxNum">Total number in array.</param>
        /// <param name="Radius">Radius of effect for shovel...</param>
        /// <param name="Cell_Width">Width to calc "window" size.</param>
        /// <param name="Cell_Height">Height to calc "window" size.</param>
        /// <param name="Nodes">Node array from which to extract group.</param>
        /// <returns>Data vector for Node values or null if none found.</returns>
        /// </summary>
        public static double[] Get_Shovel_Data_Vector_from_Grid(int Grid, int MaxNum, double Radius, double Cell_Width, double Cell_Height, Node[] Nodes)
        {
            // Each node in the cell is replaced by the average of the cell's nodes within Radius
            // of it, which smooths the composite members.
            int i;
            int count = 0;
            int count2 = 0;

            // Calc bottom left point...
            double MinX = 0;            // MinX
            double MinY = 0;            // MinY
            double MaxX = 40;           // MaxX
            double cellx1 = MinX;       // Bottom-left starting point of x-axis
            double celly1 = MinY;       // Bottom-left starting point of y-axis

            for (i = 0; i < Grid; i++)
            {
                cellx1 = cellx1 + Cell_Width;
                if (cellx1 >= MaxX)
                {
                    cellx1 = MinX;
                    celly1 = celly1 + Cell_Height;
                }
            }

            for (i = 0; i < Nodes.Length; i++)  // Get count of Grid i...
            {
                if (Nodes[i].x >= cellx1 && Nodes[i].x < cellx1 + Cell_Width && Nodes[i].y >= celly1 && Nodes[i].y < celly1 + Cell_Height)
                {
                    count2++;
                }
            }

            if (count2 == 0) return null;

            Node[] data1 = new Node[count2];
            double[] Data_Vector = new double[count2];

            for (i = 0; i < Nodes.Length; i++)
            {
                if (Nodes[i].x >= cellx1 && Nodes[i].x < cellx1 + Cell_Width && Nodes[i].y >= celly1 && Nodes[i].y < celly1 + Cell_Height)
                {
                    data1[count] = Nodes[i];
                    count++;
                }
            }

            for (i = 0; i < count2; i++)
            {
                // A node is always within Radius of itself when Radius >= 0, so no entry is NaN
                // unless the values are.
                Data_Vector[i] = retrieve_Shovel_Data_Value_From_Cell_Nodes(data1[i].x, data1[i].y, Radius, data1);
            }

            return Data_Vector;
        }


        /// <summary>
        /// Calc PP's. Since not RANDOM at all take average of tries. Example was 40 samples composed of:
        /// 10 samples at (0,40), (20,40), (40,20), (0,0), (20,20), (40,0), (20,0), (40,20), (20,20), (0,20)
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Num_Per_Quad">The quadrant size to use.</param>
        /// <param name="Nodes">Node array to extract samples from.</param>
        /// <param name="nVec">The size of set pulled in each sample.</param>
        /// <returns>Vector of parallel pathway samples from data.</returns>
        /// </summary>
        public static double[] MIS_Quad_Parallel_Paths(bool Exclude, int MaxNum, int Num_Per_Quad, NansaTools.Node[] Nodes, out double[] nVec)
        {
            // Runs Num_Per_Quad rounds. Each round covers every quadrant in use, so results are
            // interleaved by quadrant: Q1, Q2, Q3, Q4, Q1, and so on.
            double Xcoord, Ycoord; int Num; int index = 0;

            // (4 * Num_Per_Quad) = 4 * 10 = 40.  See example above for reference.
            if (Exclude)
            {
                // Three quadrants without Quadrant 2. For example, 10 per quadrant gives 30
                // entries instead of 40.
                Num = 3 * Num_Per_Quad;
                nVec = new double[Num];
            }
            else
            {
                Num = 4 * Num_Per_Quad;
                nVec = new double[Num];
            }

            int n;
            double MinX = 0;      // Set initial bottom left point of grid
            double MinY = 0;      // Set initial bottom left point of grid
            double MaxX = 40;     // Set upper right point of grid
            double MaxY = 40;     // Set upper right point of grid
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[Num];
            Node[] nodes = null;

            for (int k = 0; k < Num_Per_Quad; k++)
            {
                for (int jj = 1; jj < 5; jj++)  // Calc for each quadrant exclusively...
                {
                    if (Exclude && jj == 2) continue;

                    Point[] Points;             // Points from NansaTools...
                    double Cell_Width, Cell_Height;
                    switch (jj)                     // Set up selection of nodes...
                    {
                        case 1:
                            MinX = 20;
                            MinY = 20;
                            MaxX = 40;
                            MaxY = 40;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 2:
                            MinX = 0;
                            MinY = 20;
                            MaxX = 20;
                            MaxY = 40;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 3:
                            MinX = 0;
                            MinY = 0;
                            MaxX = 20;
                            MaxY = 20;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 4:
                            MinX = 20;
                            MinY = 0;
                            MaxX = 40;
                            MaxY = 20;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        default:
                            MinX = 0;
                            MinY = 0;
                            MaxX = 40;
                            MaxY = 40;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                            break;
                    }

                    // Get dimensions first...
                    Cell_Width = MaxX - MinX;
                    Cell_Height = MaxY - MinY;
                    Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                    // Get random start points...
                    Xcoord = Utility.Rand().NextDouble() * Cell_Width;
                    Ycoord = Utility.Rand().NextDouble() * Cell_Height;

                    // Get the Grid indices...
                    Points = Get_Fixed_Points(MaxNum, Xcoord, Ycoord, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height);

                    Data_Vector = get_Data_From_Nodes(Exclude, Points, nodes);
                    Data_Vector = Update_Data_Vector(Data_Vector);
                    n = Data_Vector.Length;
                    // index runs across both loops, reaching exactly Num at the end.
                    nVec[index] = n;
                    Mat_Vector[index] = GStat.calc_Mean(n, Data_Vector);
                    index++;
                }
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Calc Full Random within quadrants. Do each quad ONCEtimes. MaxNum = DOE number of Samples per point * Num_Per_Quad * 4 or 3...
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Num_Per_Quad">The quadrant size to use.</param>
        /// <param name="Nodes">Node array to extract samples from.</param>
        /// <param name="nVec">The size of set pulled in each sample.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] MIS_Quad_Random_Within_Cells(bool Exclude, int MaxNum, int Num_Per_Quad, NansaTools.Node[] Nodes,
                                                             out double[] nVec)
        {
            // Same interleaved layout as MIS_Quad_Parallel_Paths, using one stratified random
            // design per quadrant per round.
            int Num;

            // (4 * Num_Per_Quad) = 4 * 10 = 40.  See example above for reference.
            if (Exclude)
            {
                Num = 3 * Num_Per_Quad;
                nVec = new double[Num];
            }
            else
            {
                Num = 4 * Num_Per_Quad;
                nVec = new double[Num];
            }

            int n;
            int index = 0;
            double MinX = 0, MinY = 0;
            double MaxX = 40, MaxY = 40;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[Num];

            for (int k = 0; k < Num_Per_Quad; k++)
            {
                for (int jj = 1; jj < 5; jj++)  // Calc for each quadrant exclusively...
                {
                    if (Exclude && jj == 2) continue;

                    double Cell_Width, Cell_Height;
                    switch (jj)
                    {
                        case 1:
                            MinX = 20;
                            MinY = 20;
                            MaxX = 40;
                            MaxY = 40;
                            get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 2:
                            MinX = 0;
                            MinY = 20;
                            MaxX = 20;
                            MaxY = 40;
                            get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 3:
                            MinX = 0;
                            MinY = 0;
                            MaxX = 20;
                            MaxY = 20;
                            get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 4:
                            MinX = 20;
                            MinY = 0;
                            MaxX = 40;
                            MaxY = 20;
                            get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        default:
                            MinX = 0;
                            MinY = 0;
                            MaxX = 40;
                            MaxY = 40;
                            get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                            break;
                    }

                    // Get dimensions first...
                    Cell_Width = MaxX - MinX;
                    Cell_Height = MaxY - MinY;
                    Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                    // The full node set is passed, but each cell cuts its own subset, so only
                    // nodes inside the quadrant's cells are used.
                    Data_Vector = get_Truly_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Cell_Width, Cell_Height, Nodes);
                    Data_Vector = Update_Data_Vector(Data_Vector);
                    n = Data_Vector.Length;
                    nVec[index] = n;
                    Mat_Vector[index] = GStat.calc_Mean(n, Data_Vector);
                    index++;
                }
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Calc Random within quadrants. Since not RANDOM at all take average of tries. Example was 40 samples composed of:
        /// 10 samples at (0,40), (20,40), (40,20), (0,0), (20,20), (40,0), (20,0), (40,20), (20,20), (0,20)
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Num_Per_Quad">The quadrant size to use.</param>
        /// <param name="Nodes">Node array to extract samples from.</param>
        /// <param name="nVec">The size of set pulled in each sample.</param>
        /// <returns>Vector of random  data from grid path.</returns>
        /// </summary>
        public static double[] MIS_Quad_Random_Within_Quads(bool Exclude, int MaxNum, int Num_Per_Quad, NansaTools.Node[] Nodes,
                                                                out double[] nVec)
        {
            // Unstratified random designs per quadrant, interleaved by quadrant as in the other
            // MIS routines.
            int Num;

            // (4 * Num_Per_Quad) = 4 * 10 = 40.  See example above for reference.
            if (Exclude)
            {
                Num = 3 * Num_Per_Quad;
                nVec = new double[Num];
            }
            else
            {
                Num = 4 * Num_Per_Quad;
                nVec = new double[Num];
            }

            int n;
            int index = 0;
            double MinX = 0;
            double MinY = 0;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[Num];
            Node[] nodes = null;

            for (int k = 0; k < Num_Per_Quad; k++)
            {
                for (int jj = 1; jj < 5; jj++)  // Calc for each quadrant exclusively...
                {
                    if (Exclude && jj == 2) continue;

                    switch (jj)
                    {
                        case 1:
                            MinX = 20;
                            MinY = 20;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            Data_Vector = get_Truly_Random_Data_From_Quad_1(MaxNum, nodes);
                            break;
                        case 2:
                            MinX = 0;
                            MinY = 20;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            Data_Vector = get_Truly_Random_Data_From_Quad_2(MaxNum, nodes);
                            break;
                        case 3:
                            MinX = 0;
                            MinY = 0;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            Data_Vector = get_Truly_Random_Data_From_Quad_3(MaxNum, nodes);
                            break;
                        case 4:
                            MinX = 20;
                            MinY = 0;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            Data_Vector = get_Truly_Random_Data_From_Quad_4(MaxNum, nodes);
                            break;
                        default:
                            MinX = 0;
                            MinY = 0;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                            Data_Vector = get_Truly_Random_Data_From_DU(MaxNum, nodes);
                            break;
                    }

                    Data_Vector = Update_Data_Vector(Data_Vector);
                    n = Data_Vector.Length;
                    nVec[index] = n;
                    Mat_Vector[index] = GStat.calc_Mean(n, Data_Vector);
                    index++;
                }
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Calc Shovel Random within quadrants. Since Shovel there was filter error. Be sure number per quad is 
        /// large since shovel search will fail at DOE of close to 10 samples per point!
        /// MaxNum = DOE N-Samples * Num_Per_Quad * 4 or 3...
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of pathways for X & Y axis.</param>
        /// <param name="Num_Per_Quad">The quadrant size to use.</param>
        /// <param name="Radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">Node array to extract samples from.</param>
        /// <param name="nVec">The size of set pulled in each sample.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] MIS_Quad_Shovel_Random_Within_Cells(bool Exclude, int MaxNum, int Num_Per_Quad, double Radius,
                                                                        NansaTools.Node[] Nodes, out double[] nVec)
        {
            // Stratified shovel designs per quadrant, interleaved by quadrant. A radius too small
            // for the node spacing leaves cells empty, and the counts in nVec fall.
            int Num;

            // (4 * Num_Per_Quad) = 4 * 10 = 40.  See example above for reference.
            if (Exclude)
            {
                Num = 3 * Num_Per_Quad;
                nVec = new double[Num];
            }
            else
            {
                Num = 4 * Num_Per_Quad;
                nVec = new double[Num];
            }

            int n;
            int index = 0;
            double MinX = 0, MinY = 0;
            double MaxX = 40, MaxY = 40;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[Num];

            for (int k = 0; k < Num_Per_Quad; k++)
            {
                for (int jj = 1; jj < 5; jj++)  // Calc for each quadrant exclusively...
                {
                    if (Exclude && jj == 2) continue;

                    switch (jj)
                    {
                        case 1:
                            MinX = 20;
                            MinY = 20;
                            MaxX = 40;
                            MaxY = 40;
                            get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 2:
                            MinX = 0;
                            MinY = 20;
                            MaxX = 20;
                            MaxY = 40;
                            get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 3:
                            MinX = 0;
                            MinY = 0;
                            MaxX = 20;
                            MaxY = 20;
                            get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        case 4:
                            MinX = 20;
                            MinY = 0;
                            MaxX = 40;
                            MaxY = 20;
                            get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            break;
                        default:
                            MinX = 0;
                            MinY = 0;
                            MaxX = 40;
                            MaxY = 40;
                            get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                            break;
                    }

                    // Get dimensions first...
                    double Cell_Width, Cell_Height;
                    Cell_Width = MaxX - MinX;
                    Cell_Height = MaxY - MinY;
                    Size_It(MaxNum, MinX, MinY, MaxX, MaxY, out Cell_Width, out Cell_Height);

                    // Cells are cut from the full node set, so each shovel average uses only nodes
                    // inside the same cell.
                    Data_Vector = get_Shovel_Random_Data(MaxNum, MinX, MinY, MaxX, MaxY, Radius, Cell_Width, Cell_Height, Nodes);
                    Data_Vector = Update_Data_Vector(Data_Vector);
                    n = Data_Vector.Length;
                    nVec[index] = n;
                    Mat_Vector[index] = GStat.calc_Mean(n, Data_Vector);
                    index++;
                }
            }

            return Mat_Vector;
        }


        /// <summary>
        /// Calc Shovel Random within quadrants. Do calcs 'Num_Per_Quad' for each quadrant. MaxNum = DOE number of Samples per point * Num_Per_Quad * 4 or 3...
        /// 
        /// <param name="Exclude">Exclude Quadrant 2.</param>
        /// <param name="MaxNum">Total number of data points to add.</param>
        /// <param name="Num_Per_Quad">The quadrant size to use.</param>
        /// <param name="radius">Radius of effect from center of shovel.</param>
        /// <param name="Nodes">Node array to extract samples from.</param>
        /// <param name="nVec">The size of set pulled in each sample.</param>
        /// <returns>Data vector for Node values or 0's if out of range.</returns>
        /// </summary>
        public static double[] MIS_Quad_Shovel_Random_Within_Quads(bool Exclude, int MaxNum, int Num_Per_Quad, double radius,
                                                                        NansaTools.Node[] Nodes, out double[] nVec)
        {
            // Unstratified shovel designs per quadrant, interleaved by quadrant. Each draw
            // averages the quadrant's nodes within radius.
            int Num;

            // (4 * Num_Per_Quad) = 4 * 10 = 40.  See example above for reference.
            if (Exclude)
            {
                Num = 3 * Num_Per_Quad;
                nVec = new double[Num];
            }
            else
            {
                Num = 4 * Num_Per_Quad;
                nVec = new double[Num];
            }

            int n;
            int index = 0;
            double MinX = 0;
            double MinY = 0;
            double[] Data_Vector = null;
            double[] Mat_Vector = new double[Num];
            Node[] nodes = null;

            for (int k = 0; k < Num_Per_Quad; k++)
            {
                for (int jj = 1; jj < 5; jj++)  // Calc for each quadrant exclusively...
                {
                    if (Exclude && jj == 2) continue;

                    switch (jj)
                    {
                        case 1:
                            MinX = 20;
                            MinY = 20;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            Data_Vector = get_Shovel_Random_Data_From_Quad_1(MaxNum, radius, nodes);
                            break;
                        case 2:
                            MinX = 0;
                            MinY = 20;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            Data_Vector = get_Shovel_Random_Data_From_Quad_2(MaxNum, radius, nodes);
                            break;
                        case 3:
                            MinX = 0;
                            MinY = 0;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            Data_Vector = get_Shovel_Random_Data_From_Quad_3(MaxNum, radius, nodes);
                            break;
                        case 4:
                            MinX = 20;
                            MinY = 0;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 20, 20, Nodes);
                            Data_Vector = get_Shovel_Random_Data_From_Quad_4(MaxNum, radius, nodes);
                            break;
                        default:
                            MinX = 0;
                            MinY = 0;
                            nodes = get_Nodes_Within_Cell(MinX, MinY, 40, 40, Nodes);
                            Data_Vector = get_Shovel_Random_Data_From_DU(MaxNum, radius, nodes);
                            break;
                    }

                    Data_Vector = Update_Data_Vector(Data_Vector);
                    n = Data_Vector.Length;
                    nVec[index] = n;
                    Mat_Vector[index] = GStat.calc_Mean(n, Data_Vector);
                    index++;
                }
            }

            return Mat_Vector;
        }
    }
}
