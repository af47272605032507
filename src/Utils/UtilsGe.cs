using Autodesk.AutoCAD.Geometry;

namespace DaldaLia.Utils
{
	/// <summary>
	/// The world origin and axes, the frame that UtilsDb and Measure align coordinate systems
	/// with.
	/// </summary>
	public class UtilsGe
	{
		public static readonly Point3d kOrigin = new Point3d(0, 0, 0);
		public static readonly Vector3d kXAxis = new Vector3d(1, 0, 0);
		public static readonly Vector3d kYAxis = new Vector3d(0, 1, 0);
		public static readonly Vector3d kZAxis = new Vector3d(0, 0, 1);
	}
}
