/*
 * Checks the measuring and slope commands by the numbers they print and the objects they leave in
 * model space. Each test types the object number of a line from the drawing file, then points and
 * options; Points and Cad.Model read the results back in drawing order.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DaldaLia.Utils;
using Xunit;

namespace DaldaLia.Tests
{
    /// <summary>AbstandEx, MessenEx and Böschung2 on the lines (7) from 0,0 to 10,0 and (8) from 0,-4 to 10,-4.</summary>
    public class CurveTests
    {
        /// <summary>
        /// One line (7) running up the Y axis and an empty block Pfeil, so a block aligned with the
        /// line turns by π/2.
        /// </summary>
        const string Vertical = "LINE 0,0,0 0,10,0\nBLOCK Pfeil\n";

        /// <summary>
        /// Joins the positions of every T in model space as Point3d prints them, for example
        /// (4,0,0).
        /// </summary>
        static string Points<T>(Func<T, Point3d> position)
        {
            return string.Join(" ", Cad.Model<T>().Select(position));
        }

        [Fact]
        public void AbstandExMeasuresAlongTheLine()
        {
            // The points 2,1 and 9,5 are expected to count by their X along line (7): 9 − 2 = 7,
            // printed with four decimals.
            string output = Cad.Run(Cad.TwoLines, "AbstandEx", "7", "2,1", "9,5");
            Assert.Contains("Erster Punkt bei 2.0000\nZweiten Punkt angeben", output);
            Assert.Contains("Abstand = 7.0000", output);
        }

        [Fact]
        public void AbstandExGoesBackToTheFirstPointOnEnter()
        {
            string output = Cad.Run(Cad.TwoLines, "AbstandEx", "7", "2,1", "", "3,0", "9,5");
            Assert.Contains("Erster Punkt bei 3.0000", output);
            Assert.Contains("Abstand = 6.0000", output);
        }

        [Fact]
        public void AbstandExIsIndependentOfOrderAndPrintsTheDrawingsPrecision()
        {
            // LUPREC is set to 2 before the commands run, so values print with two decimals, and
            // the reversed points still give 7.
            string output = Cad.Run(Cad.TwoLines, db => UtilsDb.SetSysVar("LUPREC", (short)2), "AbstandEx", "7", "9,5", "2,-1");
            Assert.Contains("Erster Punkt bei 9.00\n", output);
            Assert.Contains("Abstand = 7.00", output);
        }

        [Fact]
        public void MessenExMarksEverySegmentToTheEnd()
        {
            // From 1,0 to 10,0 in steps of 3 gives 4, 7 and 10; 9 / 3 = 3 is the maximum count,
            // which the empty answer takes.
            string output = Cad.Run(Cad.TwoLines, "MessenEx", "7", "1,0", "10,0", "3", "");
            Assert.Contains("CountMax = 3", output);
            Assert.Equal("(4,0,0) (7,0,0) (10,0,0)", Points<DBPoint>(p => p.Position));
        }

        [Theory]
        [InlineData("2", "(4,0,0) (7,0,0)")]
        [InlineData("5", "(4,0,0) (7,0,0) (10,0,0)")]
        public void MessenExPlacesTheCountUpToWhatFits(string count, string points)
        {
            // A count above the three that fit, such as 5, still yields three points.
            Cad.Run(Cad.TwoLines, "MessenEx", "7", "1,0", "10,0", "3", count);
            Assert.Equal(points, Points<DBPoint>(p => p.Position));
        }

        [Fact]
        public void MessenExMeasuresBackwardsTowardsTheStart()
        {
            Cad.Run(Cad.TwoLines, "MessenEx", "7", "9,0", "0,0", "3", "");
            Assert.Equal("(6,0,0) (3,0,0) (0,0,0)", Points<DBPoint>(p => p.Position));
        }

        [Fact]
        public void MessenExBlockRefusesBadNamesThenPlacesTheBlockAlignedWithTheLine()
        {
            // An empty block name and an unknown one are refused, lowercase pfeil is accepted, and
            // steps of 5 on 10 units give two references.
            string output = Cad.Run(Vertical, "MessenEx", "7", "0,0", "0,10", "b", "", "GibtsNicht", "pfeil", "", "5", "");
            Assert.Contains("Ungültiger Blockname.", output);
            Assert.Contains("Kann Block \"GibtsNicht\"  nicht finden.", output);
            Assert.Equal("(0,5,0) (0,10,0)", Points<BlockReference>(b => b.Position));
            Assert.All(Cad.Model<BlockReference>(), b => Assert.Equal(Math.PI / 2, b.Rotation, 9));
        }

        [Fact]
        public void MessenExBlockNeinKeepsTheBlockUnturned()
        {
            Cad.Run(Vertical, "MessenEx", "7", "0,0", "0,10", "Block", "Pfeil", "Nein", "5", "1");
            BlockReference reference = Cad.Model<BlockReference>().Single();
            Assert.Equal("(0,5,0) 0", reference.Position + " " + reference.Rotation);
        }

        [Fact]
        public void MessenExZeigenTakesTheBlockOfAPickedReference()
        {
            // The build step adds a Pfeil reference at 20,0 first, so the newly placed one is the
            // last in model space.
            Cad.Run(Vertical, db => Cad.Block(BlockTableRecord.ModelSpace).AppendEntity(new BlockReference(new Point3d(20, 0, 0), Cad.Block("Pfeil").ObjectId)),
                "MessenEx", "7", "0,0", "0,10", "z", "9", "n", "5", "1");
            BlockReference placed = Cad.Model<BlockReference>().Last();
            Assert.Equal("(0,5,0)", placed.Position.ToString());
            Assert.Equal(Cad.Block("Pfeil").ObjectId, placed.BlockTableRecord);
        }

        [Fact]
        public void Boeschung2DrawsLongAndShortLinesByTurnsAfterRefusingSpacingZero()
        {
            // Spacing 0 is refused and 3 accepted; two Enters keep 50% and 100%, so on the gap of
            // 4 the lines reach -4, -2 and -4.
            string output = Cad.Run(Cad.TwoLines, "Böschung2", "7", "8", "0", "3", "", "");
            Assert.Contains("Falsche Eingabe \"0\", Abstand muß größer als 0 sein!", output);
            Assert.Contains("Kurze Linien = 50%\nLange Linien = 100%", output);
            Assert.Equal("(3,0,0)-(3,-4,0) (6,0,0)-(6,-2,0) (9,0,0)-(9,-4,0)",
                string.Join(" ", Cad.Model<Line>().Skip(2).Select(l => l.StartPoint + "-" + l.EndPoint)));
        }

        [Fact]
        public void Boeschung2DrawsNothingWhereTheBottomEdgeIsNotMetAndKeepsTheTurn()
        {
            // The bottom line starts at X 4, so nothing is drawn at X 3, where a long line would
            // go; X 6 gets a short one of 80% of 4 = 3.2, and X 9 a long one of 25% of 4 = 1.
            Cad.Run("LINE 0,0,0 10,0,0\nLINE 4,-4,0 10,-4,0\n", "Böschung2", "7", "8", "3", "80", "25");
            Assert.Equal("(6,0,0)-(6,-3.2,0) (9,0,0)-(9,-1,0)",
                string.Join(" ", Cad.Model<Line>().Skip(2).Select(l => l.StartPoint + "-" + l.EndPoint)));
        }
    }
}
