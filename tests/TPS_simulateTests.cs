/*
 * Tests the TPS_simulate component by running single solves through the stub host and checking the
 * bounding boxes of the Breps on its first output. They cover which G-code line a position picks,
 * number parsing under a comma culture, the message written for a tilted tool, lines lacking an
 * axis, the icon size and a missing input. Tests that swap the thread culture or Console.Out
 * restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

using Rhino.Geometry;
using Xunit;

namespace TPSR7GH.Tests
{
    public class TPS_simulateTests
    {
        // Four lines, so a position of 0.3 picks line 1, 0.6 line 2 and 0.8 line 3.
        private const string Program = "G0 X0 Y0 Z50\nG1 X100 Y200 Z-10\nG1 X100 Y200 Z-10 A30\nG1 X100 Y200 Z-10 A30 B20";

        /// <summary>
        /// Returns only output 0, which is null when the solve leaves that output unset.
        /// </summary>
        private static List<object> Solve(params object[] values)
        {
            return new TPS_simulate().Solve(values)[0];
        }

        private static void AssertBox(object brep, double x0, double y0, double z0, double x1, double y1, double z1)
        {
            BoundingBox box = ((Brep)brep).GetBoundingBox(true);
            double[] actual = { box.Min.X, box.Min.Y, box.Min.Z, box.Max.X, box.Max.Y, box.Max.Z };
            // Rounding to six places absorbs floating-point error before the element-wise
            // comparison.
            Assert.Equal(new[] { x0, y0, z0, x1, y1, z1 }, actual.Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void PickedLineGivesTableToolHeadAndGantry()
        {
            List<object> solids = Solve(Program, 0.3);

            Assert.Equal(13, solids.Count);
            AssertBox(solids[0], 0, 0, -50, 1500, 2500, 0);
            // The tool box spans ±10 around X and Y and runs 150 up from Z: 100±10, 200±10, and
            // -10 to 140.
            AssertBox(solids[1], 90, 190, -10, 110, 210, 140);
        }

        [Fact]
        public void DecimalPointsParseUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so a culture-dependent parse would
            // misread 100.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // 139.5 is -10.5 + 150.
                AssertBox(Solve("G1 X100.5 Y200.5 Z-10.5", 0.0)[1], 90.5, 190.5, -10.5, 110.5, 210.5, 139.5);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OnlyAAndBTogetherTiltTheTool()
        {
            TextWriter commandLine = Console.Out;
            StringWriter written = new StringWriter();
            Console.SetOut(written);
            try
            {
                AssertBox(Solve(Program, 0.6)[1], 90, 190, -10, 110, 210, 140);
                Assert.Equal("", written.ToString());

                BoundingBox tilted = ((Brep)Solve(Program, 0.8)[1]).GetBoundingBox(true);
                // The tilt moves the tool's centre away from X=100, checked to three decimal
                // places.
                Assert.NotEqual(100.0, tilted.Center.X, 3);
                Assert.Equal("Line 3 A=30, B=20" + Environment.NewLine, written.ToString());
            }
            finally
            {
                Console.SetOut(commandLine);
            }
        }

        [Theory]
        [InlineData("G1 Y200 Z-10")]
        [InlineData("G1 X100 Z-10")]
        [InlineData("G1 X100 Y200")]
        public void LineLackingAnAxisGivesNoSolids(string line)
        {
            // An empty list, not null.
            Assert.Empty(Solve(line, 0.0));
        }

        [Fact]
        public void PositionOneIsPastTheLastLineAndANegativeOneStaysOnTheFirst()
        {
            Assert.Empty(Solve(Program, 1.0));
            AssertBox(Solve(Program, -0.5)[1], -10, -10, 50, 10, 10, 200);
        }

        [Fact]
        public void IconIsA24x24Bitmap()
        {
            Assert.Equal(new Size(24, 24), new TPS_simulate().Icon_24x24.Size);
        }

        [Fact]
        public void MissingInputLeavesTheOutputUnset()
        {
            // The null third input makes GetData return false, and the output stays null.
            Assert.Null(new TPS_simulate().Solve(Program, 0.3, null)[0]);
        }
    }
}
