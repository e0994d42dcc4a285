using System;
using ScoutLib;
using Xunit;

namespace CyriRel.Tests
{
    /// <summary>
    /// ScoutLib's sampling simulations (NansaTools): background points and lookups of sampled
    /// locations, through their public entry points.
    /// </summary>
    public class ScoutLibSamplingTests
    {
        static NansaTools.Node[] Nodes(params double[] xyd)
        {
            var nodes = new NansaTools.Node[xyd.Length / 3];
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i].x = xyd[3 * i]; nodes[i].y = xyd[3 * i + 1]; nodes[i].dat = xyd[3 * i + 2];
            }
            return nodes;
        }

        [Fact]
        public void Nansa_Background_Points_Keep_Away_From_Targets_And_Excluded_Quadrant()
        {
            // Three targets, in quadrants 1, 3 and 4: the only free 20-unit cell is quadrant 2.
            double[] x, y;
            NansaTools.Potential_Background_Points(false, 2, new[] { 1, 0, 1, 1 },
                Nodes(30, 30, 1, 10, 10, 1, 30, 10, 1), out x, out y);
            NansaTools.Point p;
            p.x = x[0]; p.y = y[0];
            Assert.True(NansaTools.is_In_Quadrant_2(p));
            // With quadrant 2 excluded no multivariate node lands there.
            Assert.DoesNotContain(NansaTools.get_Multivariate_Nodes(200, true), nd => nd.x < 20 && nd.y >= 20);
        }

        [Fact]
        public void Nansa_Lookups_Skip_NaN_Points()
        {
            // A grid point past the unit edge has NaN coordinates: it gets no data, not node 0's.
            NansaTools.Point[] pts = new NansaTools.Point[1];
            pts[0].x = 5; pts[0].y = double.NaN;
            Assert.Equal(-999, NansaTools.get_Data_Index(false, pts, new double[] { 1, 2 }, new double[] { 1, 2 })[0]);
            Assert.True(double.IsNaN(NansaTools.get_Data_From_Nodes(false, pts, Nodes(1, 1, 7, 2, 2, 8))[0]));
        }

        [Fact]
        public void Nansa_Close_Node_Search_Finds_The_Last_Node()
        {
            // Only the last node lies within 0.25 of (2.1, 2).
            Assert.Equal(8.0, NansaTools.get_Data_From_Very_Close_Node(2.1, 2, Nodes(1, 1, 7, 2, 2, 8)));
            NansaTools.Point[] pts = new NansaTools.Point[2];
            pts[0].x = 1; pts[0].y = 1; pts[1].x = 2; pts[1].y = 2;
            Assert.Equal(1, NansaTools.get_Data_From_Very_Close_Node(2.1, 2, pts));
        }

        [Fact]
        public void Nansa_Shovel_Within_Grids_Index_Version_Returns_Null_With_Counts()
        {
            double[] nVec;
            double[] xy = { 10, 30 };
            Assert.Null(NansaTools._Full_Shovel_Random_Within_Grids(false, 4, 1, 1.0, xy, xy, new double[2, 1], out nVec));
            Assert.Equal(new double[10], nVec);
        }
    }
}
