/*
 * Stand-in for the CAD program's entities (Autodesk.AutoCAD.DatabaseServices), with the members
 * the plug-in calls. Line is the one curve whose geometry is computed: its parameter is the
 * distance from its start, and it is read only while open. An Xline meets a Line where it crosses
 * the segment. TransformBy moves a Line's ends, and the position of a point, block reference or
 * attribute, turning its rotation by the angle the matrix gives the X axis.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Intersect
    {
        OnBothOperands,
    }

    public enum HatchLoopTypes
    {
        External = 1,
    }

    public enum HatchPatternType
    {
        PreDefined,
    }

    public enum AttachmentPoint
    {
        TopLeft = 1,
        TopCenter = 2,
        MiddleLeft = 4,
        MiddleRight = 6,
        BottomCenter = 8,
    }

    public class Entity : DBObject
    {
        /// <summary>256 is the layer's colour.</summary>
        public int ColorIndex { get; set; } = 256;
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Copies only the colour index, unlike AutoCAD, where SetPropertiesFrom also copies the
        /// layer, linetype and the other common entity properties.
        /// </summary>
        public void SetPropertiesFrom(Entity entity) { ColorIndex = entity.ColorIndex; }

        public virtual void TransformBy(Matrix3d transform)
        {
            // Any entity type without its own override throws here, unlike AutoCAD, where a
            // Circle, Hatch or MText can be transformed as well.
            throw new NotSupportedException("Der Stand-in transformiert kein " + GetType().Name + ".");
        }

        /// <summary>Where a pick by number lands: the entity's position or start.</summary>
        internal virtual Point3d PickPoint { get { return new Point3d(); } }

        /// <summary>The angle the matrix gives the X axis in the XY plane.</summary>
        internal static double Turn(double rotation, Matrix3d transform)
        {
            Vector3d x = transform.Apply(new Vector3d(1, 0, 0));
            double angle = rotation + Math.Atan2(x.Y, x.X);
            return angle - 2 * Math.PI * Math.Floor(angle / (2 * Math.PI));
        }
    }

    internal sealed class Viewport : Entity
    {
    }

    /// <summary>The curve members the plug-in calls; the stand-in computes them for a Line only.</summary>
    public class Curve : Entity
    {
        static NotSupportedException NotLine() { return new NotSupportedException("Der Stand-in berechnet nur die Geometrie einer Line."); }

        /// <summary>
        /// These members throw for every curve but Line, unlike AutoCAD, which computes them for
        /// circles, construction lines and other curves too.
        /// </summary>
        public virtual double EndParam { get { throw NotLine(); } }
        public virtual Point3d GetClosestPointTo(Point3d point, bool extend) { throw NotLine(); }
        public virtual double GetDistAtPoint(Point3d point) { throw NotLine(); }
        public virtual Point3d GetPointAtDist(double distance) { throw NotLine(); }
        public virtual double GetDistanceAtParameter(double param) { throw NotLine(); }
        public virtual Vector3d GetFirstDerivative(Point3d point) { throw NotLine(); }
        public virtual Vector3d GetSecondDerivative(Point3d point) { throw NotLine(); }
    }

    public class Line : Curve
    {
        public Line(Point3d startPoint, Point3d endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        internal Point3d StartPoint { get; set; }
        internal Point3d EndPoint { get; set; }

        /// <summary>Each geometry member reads it, so a closed Line refuses them.</summary>
        double Length
        {
            get
            {
                AssertReadEnabled();
                return StartPoint.DistanceTo(EndPoint);
            }
        }
        Vector3d Direction { get { return StartPoint.GetVectorTo(EndPoint).MultiplyBy(1.0 / Length); } }

        public override double EndParam { get { return Length; } }

        public override Point3d GetClosestPointTo(Point3d point, bool extend)
        {
            double distance = StartPoint.GetVectorTo(point).DotProduct(Direction);
            if (!extend)
                distance = Math.Max(0, Math.Min(Length, distance));
            return StartPoint + Direction.MultiplyBy(distance);
        }

        public override double GetDistAtPoint(Point3d point)
        {
            double distance = StartPoint.GetVectorTo(point).DotProduct(Direction);
            if (GetClosestPointTo(point, false).DistanceTo(point) > Tolerance.Global.EqualPoint)
                throw new Runtime.Exception("Der Punkt " + point + " liegt nicht auf der Linie.");
            return distance;
        }

        public override Point3d GetPointAtDist(double distance)
        {
            if (distance < -Tolerance.Global.EqualPoint || distance > Length + Tolerance.Global.EqualPoint)
                throw new Runtime.Exception("Der Abstand " + Text.Of(distance) + " liegt nicht auf der Linie.");
            return StartPoint + Direction.MultiplyBy(distance);
        }

        public override double GetDistanceAtParameter(double param) { return GetDistAtPoint(GetPointAtDist(param)); }
        public override Vector3d GetFirstDerivative(Point3d point) { return Direction; }
        public override Vector3d GetSecondDerivative(Point3d point) { return new Vector3d(); }

        public override void TransformBy(Matrix3d transform)
        {
            StartPoint = transform * StartPoint;
            EndPoint = transform * EndPoint;
        }

        internal override Point3d PickPoint { get { return StartPoint; } }
        internal override string Describe() { return StartPoint + " - " + EndPoint; }
    }

    /// <summary>An infinite construction line through BasePoint along UnitDir.</summary>
    public class Xline : Curve
    {
        public Point3d BasePoint { get; set; }
        public Vector3d UnitDir { get; set; }

        /// <summary>Adds the point where this line crosses a Line's segment, if it does.</summary>
        public void IntersectWith(Entity entity, Intersect intersectType, Point3dCollection points, long thisGsMarker, long otherGsMarker)
        {
            Line line = entity as Line;
            // Any entity other than a Line throws, unlike AutoCAD, which intersects an Xline with
            // other curves as well.
            if (line == null)
                throw new NotSupportedException("Der Stand-in schneidet eine Xline nur mit einer Line.");
            Vector3d u = UnitDir, v = line.StartPoint.GetVectorTo(line.EndPoint), w = line.StartPoint.GetVectorTo(BasePoint);
            double a = u.DotProduct(u), b = u.DotProduct(v), c = v.DotProduct(v), d = u.DotProduct(w), e = v.DotProduct(w);
            double denominator = a * c - b * b;
            if (denominator <= 1e-12 * a * c)
                return;
            double s = (b * e - c * d) / denominator, t = (a * e - b * d) / denominator;
            Point3d onLine = line.StartPoint + v.MultiplyBy(t);
            double tolerance = Tolerance.Global.EqualPoint / Math.Sqrt(c);
            if ((BasePoint + u.MultiplyBy(s)).DistanceTo(onLine) <= Tolerance.Global.EqualPoint && t >= -tolerance && t <= 1 + tolerance)
                points.Add(onLine);
        }

        internal override string Describe() { return BasePoint + " Richtung " + UnitDir; }
    }

    public class Circle : Curve
    {
        public Circle(Point3d center, Vector3d normal, double radius)
        {
            Center = center;
            Normal = normal;
            Radius = radius;
        }

        internal Point3d Center { get; }
        internal Vector3d Normal { get; }
        internal double Radius { get; }

        internal override Point3d PickPoint { get { return Center; } }
        internal override string Describe() { return "Mitte " + Center + " Radius " + Text.Of(Radius); }
    }

    public class DBPoint : Entity
    {
        public DBPoint(Point3d position) { Position = position; }

        internal Point3d Position { get; set; }

        public override void TransformBy(Matrix3d transform) { Position = transform * Position; }

        internal override Point3d PickPoint { get { return Position; } }
        internal override string Describe() { return Position.ToString(); }
    }

    public class Hatch : Entity
    {
        readonly ObjectIdCollection boundary = new ObjectIdCollection();
        string pattern = "";

        public bool Associative { get; set; }

        /// <summary>
        /// loopType is ignored and only the ids are kept, unlike AutoCAD, which builds the loop's
        /// geometry from those curves.
        /// </summary>
        public void AppendLoop(int loopType, ObjectIdCollection ids) { boundary.AddRange(ids); }

        /// <summary>
        /// patternType is ignored; only the name is kept.
        /// </summary>
        public void SetHatchPattern(HatchPatternType patternType, string patternName) { pattern = patternName; }

        internal override string Describe() { return "Muster " + pattern + " Rand " + string.Join(" ", boundary); }
    }

    public class MText : Entity
    {
        internal string Contents { get; private set; } = "";
        public Point3d Location { get; set; }
        public double TextHeight { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;

        public void SetContents(string text) { Contents = text; }

        internal override Point3d PickPoint { get { return Location; } }
        internal override string Describe()
        {
            return Location + " Höhe " + Text.Of(TextHeight) + " " + Attachment + " \"" + Contents + "\"";
        }
    }

    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public double Height { get; set; }
        public string TextString { get; set; } = "";

        /// <summary>
        /// Height is left as it is under a scaling matrix, unlike AutoCAD, which scales a text's
        /// height along with its position.
        /// </summary>
        public override void TransformBy(Matrix3d transform)
        {
            Position = transform * Position;
            Rotation = Turn(Rotation, transform);
        }

        internal override Point3d PickPoint { get { return Position; } }
    }

    public class AttributeDefinition : DBText
    {
        public string Tag { get; set; } = "";
        public string Prompt { get; set; } = "";

        internal override string Describe() { return Tag + " \"" + Prompt + "\" " + Position + " Höhe " + Text.Of(Height); }
    }

    public class AttributeReference : DBText
    {
        public string Tag { get; set; } = "";

        internal override string Describe()
        {
            return Tag + " = \"" + TextString + "\" " + Position + " Drehung " + Text.Of(Rotation) + " Höhe " + Text.Of(Height);
        }
    }

    /// <summary>An insertion of a block; enumerating it gives its attributes.</summary>
    public class BlockReference : Entity, IEnumerable<ObjectId>
    {
        List<ObjectId> attributes = new List<ObjectId>();

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
        }

        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public ObjectId BlockTableRecord { get; }

        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            ObjectId id = database.Add(attribute, ObjectId);
            attributes.Add(id);
            return id;
        }

        /// <summary>
        /// Only the reference's own position and rotation change, and its attributes stay where
        /// they are, unlike AutoCAD, which transforms the attributes with the block reference.
        /// </summary>
        public override void TransformBy(Matrix3d transform)
        {
            Position = transform * Position;
            Rotation = Turn(Rotation, transform);
        }

        public IEnumerator<ObjectId> GetEnumerator() { return attributes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        internal override DBObject Clone()
        {
            BlockReference copy = (BlockReference)base.Clone();
            copy.attributes = new List<ObjectId>();
            return copy;
        }

        internal override Point3d PickPoint { get { return Position; } }
        internal override string Describe()
        {
            SymbolTableRecord block = database.Find(BlockTableRecord.OldId) as SymbolTableRecord;
            return (block == null ? BlockTableRecord.ToString() : block.Name) + " " + Position + " Drehung " + Text.Of(Rotation);
        }
    }
}
