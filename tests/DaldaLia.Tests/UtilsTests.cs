/*
 * Tests the UtilsDb coordinate helpers on drawings whose system variables are set directly. They
 * cover the ECS frame from a normal, UCS and world conversion of points and vectors, transform
 * matrices, paper space detection and cloning with a transform. They also cover Objects.IsCurve
 * and UtilsBlock.IsBlockInDrawing. TurnedUcs opens a drawing first, then sets the origin and both
 * axes, so later conversions read a consistent frame.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DaldaLia.Utils;
using DaldaLia.Utils.Block;
using Xunit;

namespace DaldaLia.Tests
{
    /// <summary>The helpers in src/Utils, as their comments describe them.</summary>
    public class UtilsTests
    {
        /// <summary>A UCS at (10,0,0) turned a quarter turn: its X axis is world Y.</summary>
        static void TurnedUcs()
        {
            // Opening first makes the variables below apply to a fresh drawing. Y = (-1,0,0)
            // completes the frame: X × Y = (0,1,0) × (-1,0,0) = (0,0,1), so Z stays world Z.
            Cad.Open(Cad.TwoLines);
            UtilsDb.SetSysVar("UCSORG", new Point3d(10, 0, 0));
            UtilsDb.SetSysVar("UCSXDIR", new Point3d(0, 1, 0));
            UtilsDb.SetSysVar("UCSYDIR", new Point3d(-1, 0, 0));
        }

        [Fact]
        public void EcsFrameFollowsTheArbitraryAxisRule()
        {
            // For normal (0,0,-1), X = world Y × N = (0,1,0) × (0,0,-1) = (-1,0,0). Then Y = N × X
            // = (0,1,0), and the origin is passed through.
            CoordinateSystem3d flipped = UtilsDb.GetEcsToWcsMatrix(new Point3d(1, 2, 3), new Vector3d(0, 0, -1)).CoordinateSystem3d;
            Assert.Equal("(-1,0,0) (0,1,0) (1,2,3)", flipped.Xaxis + " " + flipped.Yaxis + " " + flipped.Origin);
            // Normal (1,0,0) is far from the Z axis, so X = world Z × N = (0,0,1) × (1,0,0) =
            // (0,1,0).
            Assert.Equal("(0,1,0)", UtilsDb.GetEcsXAxis(new Vector3d(1, 0, 0)).ToString());
            CoordinateSystem3d world = UtilsDb.GetEcsToWcsMatrix(new Point3d(1, 2, 3), UtilsGe.kZAxis).CoordinateSystem3d;
            Assert.Equal("(1,0,0) (1,2,3)", world.Xaxis + " " + world.Origin);
        }

        [Fact]
        public void UcsToWcsOriginMatrixSendsTheShiftedOriginToTheWorldOrigin()
        {
            Cad.Open(null);
            UtilsDb.SetSysVar("UCSORG", new Point3d(10, 0, 0));
            Point3d origin = new Point3d();
            UtilsDb.GetSysVar("UCSORG", ref origin);
            Assert.Equal("(10,0,0)", origin.ToString());
            // With UCSORG (10,0,0) and point (1,2,0), world (11,2,0) maps to the origin: 11-10-1 =
            // 0 and 2-0-2 = 0.
            Assert.Equal("(0,0,0)", (UtilsDb.GetUcsToWcsOriginMatrix(new Point3d(1, 2, 0), Cad.Db) * new Point3d(11, 2, 0)).ToString());
        }

        [Fact]
        public void UcsAndWorldCoordinatesConvertBothWays()
        {
            TurnedUcs();
            Point3d point = new Point3d(1, 0, 0);
            // UCS (1,0,0) becomes origin (10,0,0) plus 1 × X axis (0,1,0), which is (10,1,0).
            UtilsDb.UcsToWcs(ref point);
            Assert.Equal("(10,1,0)", point.ToString());
            Assert.Equal("(1,0,0)", UtilsDb.WcsToUcs(point).ToString());
            // The ref overload converts in place, back to (1,0,0). Vectors ignore the origin, so
            // (1,0,0) turns into the X axis (0,1,0).
            UtilsDb.WcsToUcs(ref point);
            Assert.Equal("(10,1,0) (0,1,0)", UtilsDb.UcsToWcs(point) + " " + UtilsDb.UcsToWcs(new Vector3d(1, 0, 0)));
            Assert.Equal("(0,1,0) (0,0,1)", UtilsDb.GetUcsXAxis(Cad.Db) + " " + UtilsDb.GetUcsZAxis(Cad.Db));
            // The expected value equals (2,1,0) turned a quarter turn about (1,1,0).
            Assert.Equal("(1,2,0)", (UtilsDb.GetTransformUcsMatrix(new Point3d(1, 1, 0), Cad.Db) * new Point3d(2, 1, 0)).ToString());
        }

        [Fact]
        public void TransformToWcsPlacesEntitiesBuiltInUcsCoordinates()
        {
            TurnedUcs();
            Line line = new Line(new Point3d(0, 0, 0), new Point3d(1, 0, 0));
            UtilsDb.TransformToWcs(line, Cad.Db);
            DBPoint point = new DBPoint(new Point3d(0, 2, 0));
            UtilsDb.TransformToWcs(new DBObjectCollection { point }, Cad.Db);
            // Point (0,2,0) in UCS becomes (10,0,0) + 2 × (-1,0,0) = (8,0,0); the line ends map in
            // the same way.
            Assert.Equal("(10,0,0) (10,1,0) (8,0,0)", line.StartPoint + " " + line.EndPoint + " " + point.Position);
        }

        [Fact]
        public void PaperSpaceCountsWhenTileModeIsOff()
        {
            Cad.Open(null);
            Assert.False(UtilsDb.IsPaperSpace(Cad.Db));
            // Passed as a short, the same type read back below.
            UtilsDb.SetSysVar("TILEMODE", (short)0);
            short tileMode = 1;
            UtilsDb.GetSysVar("TILEMODE", ref tileMode);
            Assert.Equal(0, tileMode);
            Assert.True(UtilsDb.IsPaperSpace(Cad.Db));
            // In paper space PUCSORG sets the origin, so (1,0,0) becomes (6,0,0).
            UtilsDb.SetSysVar("PUCSORG", new Point3d(5, 0, 0));
            Assert.Equal("(6,0,0)", UtilsDb.UcsToWcs(new Point3d(1, 0, 0)).ToString());
        }

        [Fact]
        public void BetonpruefungDrawsIntoPaperSpaceWhenItIsActive()
        {
            Cad.Run(null, db => UtilsDb.SetSysVar("TILEMODE", (short)0), "Betonprüfung", "0,0", "5,1", "30", "", "");
            Assert.Empty(Cad.Model<Entity>());
            // With TILEMODE 0 all four entities land in paper space and none in model space.
            Assert.Equal(4, System.Linq.Enumerable.Count(Cad.Block(BlockTableRecord.PaperSpace)));
        }

        [Fact]
        public void CloneAndXformObjectsCopiesIntoTheOwnerBlockAndTransforms()
        {
            Cad.Open(Cad.TwoLines);
            ObjectId paperSpace = Cad.Block(BlockTableRecord.PaperSpace).ObjectId;
            Matrix3d shift = new Matrix3d();
            shift.SetToTranslation(new Vector3d(0, 1, 0));
            // The copy ends up at y = -3 after a +1 shift in Y, so the source line runs at y = -4.
            UtilsDb.CloneAndXformObjects(Cad.Db, new ObjectIdCollection { Cad.Model<Line>()[1].ObjectId }, paperSpace, shift);
            // The clone is the last entry in paper space, and its OwnerId shows that it was placed
            // in the given owner block.
            Line copy = (Line)System.Linq.Enumerable.Last(Cad.Block(BlockTableRecord.PaperSpace)).Open(OpenMode.ForRead);
            Assert.Equal("(0,-3,0) (10,-3,0) " + paperSpace, copy.StartPoint + " " + copy.EndPoint + " " + copy.OwnerId);
        }

        [Fact]
        public void IsCurveTellsCurvesFromOtherObjects()
        {
            Cad.Run(Cad.TwoLines, "GARLENIAMtext");
            Assert.True(new Objects().IsCurve(Cad.Model<Line>()[0].ObjectId));
            Assert.False(new Objects().IsCurve(Cad.Model<MText>()[0].ObjectId));
            // An id that names no object gives false rather than an exception.
            Assert.False(new Objects().IsCurve(new ObjectId { OldId = 99 }));
        }

        [Fact]
        public void IsBlockInDrawingFindsBlocksByNameIgnoringCaseOrById()
        {
            Cad.Open(Cad.Blocks);
            ObjectId id;
            // Lowercase "schild" still matches, and the out id is that block's id. A missing name
            // returns false and sets the id to ObjectId.Null.
            Assert.True(new UtilsBlock().IsBlockInDrawing("schild", out id));
            Assert.Equal(Cad.Block("Schild").ObjectId, id);
            Assert.True(new UtilsBlock().IsBlockInDrawing("PFEIL"));
            Assert.True(new UtilsBlock().IsBlockInDrawing(id));
            Assert.False(new UtilsBlock().IsBlockInDrawing("Tor", out id));
            Assert.Equal(ObjectId.Null, id);
            Assert.False(new UtilsBlock().IsBlockInDrawing(new ObjectId { OldId = 99 }));
        }
    }
}
