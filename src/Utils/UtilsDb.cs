/*
 * Static helpers around the drawing database. They decide whether paper space is active and build
 * matrices between the user, world and entity coordinate systems. Further helpers transform
 * points, vectors and entities with those matrices, and read or write system variables through the
 * ActiveX application object. Most of them start from GetUcsMatrix, which asks IsPaperSpace which
 * set of UCS variables applies. The point and vector converters always use the active drawing
 * rather than a passed database.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

namespace DaldaLia.Utils
{
	/// <summary>
	/// Summary description for UtilsDb.
	/// </summary>
	public class UtilsDb
	{
		public UtilsDb()
		{
		}
        public static Database GetCurDwg()
        {
            return Application.DocumentManager.MdiActiveDocument.Database;
        }
        /// <summary>
        /// With TileMode on, model space is active and the result is false. Otherwise paper space
        /// counts as active only when the current viewport is the paper space viewport itself, not
        /// a floating viewport.
        /// </summary>
        public static bool IsPaperSpace(Database db)
        {
            if (db.TileMode == true)
            {
                return false;
            }
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            if (db.PaperSpaceVportId == ed.CurrentViewportObjectId)
            {
                return true;
            }
            return false;
        }	
        /// <summary>
        /// Aligns the world axes with the current UCS origin and axes, so the matrix maps UCS
        /// coordinates to world coordinates; Z is the cross product of the stored X and Y
        /// directions.
        /// </summary>
        public static Matrix3d GetUcsMatrix(Database db)
        {
            Point3d origin;
            Vector3d xAxis;
            Vector3d yAxis;
            if (IsPaperSpace(db))
            {
                origin = db.Pucsorg;
                xAxis = db.Pucsxdir;
                yAxis = db.Pucsydir;
            }
            else
            {
                origin = db.Ucsorg;
                xAxis = db.Ucsxdir;
                yAxis = db.Ucsydir;
            }
            Vector3d zAxis = xAxis.CrossProduct(yAxis);
            Matrix3d ucsMatrix = new Matrix3d();
            ucsMatrix.SetToAlignCoordinateSystem(
                UtilsGe.kOrigin, UtilsGe.kXAxis, UtilsGe.kYAxis,
                UtilsGe.kZAxis, origin, xAxis, yAxis, zAxis);
            return ucsMatrix;
        }
        /// <summary>
        /// Uses originPt as the origin on both sides, so the matrix only rotates onto the UCS axes
        /// about originPt and leaves that point in place.
        /// </summary>
        public static Matrix3d GetTransformUcsMatrix(Point3d originPt, Database db)
        {
            Vector3d xAxis;
            Vector3d yAxis;
            if (IsPaperSpace(db))
            {
                xAxis = db.Pucsxdir;
                yAxis = db.Pucsydir;
            }
            else
            {
                xAxis = db.Ucsxdir;
                yAxis = db.Ucsydir;
            }
            Vector3d zAxis = xAxis.CrossProduct(yAxis);
            Matrix3d ucsMatrix = new Matrix3d();
            ucsMatrix.SetToAlignCoordinateSystem(
                originPt, UtilsGe.kXAxis, UtilsGe.kYAxis,
                UtilsGe.kZAxis, originPt, xAxis, yAxis, zAxis);
            return ucsMatrix;
        }	
        public static Vector3d GetUcsZAxis(Database db)
        {
            return GetUcsMatrix(db).CoordinateSystem3d.Zaxis;
        }

        public static Vector3d GetUcsXAxis(Database db)
        {
            if (IsPaperSpace(db))
            {
                return db.Pucsxdir;
            }
            return db.Ucsxdir;
        }			
			
        /// <summary>
        /// Aligns a frame that has the UCS axes and sits at the UCS origin shifted by wcsBasePt
        /// onto the world frame, so that shifted origin maps to the world origin. When the UCS axes
        /// match the world, UCS origin (10,0,0) with base (1,2,0) sends (11,2,0) to (0,0,0).
        /// </summary>
        public static Matrix3d GetUcsToWcsOriginMatrix(Point3d wcsBasePt, Database db)
        {
            Matrix3d matWcs2Ucs = GetUcsMatrix(db);
            Point3d origin = matWcs2Ucs.CoordinateSystem3d.Origin;
            origin += wcsBasePt.GetAsVector();
            matWcs2Ucs.SetToAlignCoordinateSystem(
                origin,
                matWcs2Ucs.CoordinateSystem3d.Xaxis,
                matWcs2Ucs.CoordinateSystem3d.Yaxis,
                matWcs2Ucs.CoordinateSystem3d.Zaxis,
                UtilsGe.kOrigin, UtilsGe.kXAxis,
                UtilsGe.kYAxis, UtilsGe.kZAxis);
            return matWcs2Ucs;
        }

        public static Vector3d GetEcsXAxis(Vector3d ecsZAxis)
        {
            return GetEcsToWcsMatrix(UtilsGe.kOrigin,
                ecsZAxis).CoordinateSystem3d.Xaxis;
        }
        /// <summary>
        /// Builds an entity frame from its normal alone. When both the X and Y parts of the normal
        /// are below 1/64, X is world Y cross the normal; otherwise X is world Z cross the normal,
        /// and Y is the normal cross X. Normal (0,0,-1) gives X (-1,0,0) and Y (0,1,0), and origin
        /// becomes the translation.
        /// </summary>
        public static Matrix3d GetEcsToWcsMatrix(
            Point3d origin, Vector3d zAxis)
        {
            Matrix3d mat = new Matrix3d();
            if (zAxis == UtilsGe.kZAxis)
            {
                mat.SetToTranslation(origin.GetAsVector());
                return mat;
            }
            Vector3d xAxis;
            Vector3d yAxis;
            if ((Math.Abs(zAxis.X) < (1.0 / 64.0))
                && (Math.Abs(zAxis.Y) < (1.0 / 64.0)))
            {
                xAxis = UtilsGe.kYAxis.CrossProduct(zAxis);
            }
            else
            {
                xAxis = UtilsGe.kZAxis.CrossProduct(zAxis);
            }
            xAxis.Normalize(Tolerance.Global);
            yAxis = zAxis.CrossProduct(xAxis);
            yAxis.Normalize(Tolerance.Global);
            mat.SetToAlignCoordinateSystem(
                    UtilsGe.kOrigin, UtilsGe.kXAxis,
                    UtilsGe.kYAxis, UtilsGe.kZAxis,
                    origin, xAxis,
                    yAxis, zAxis);
            return mat;
        }	

        /// <summary>
        /// Applies the active drawing's UCS matrix; the ref overload changes pt in place, and a
        /// vector is only rotated, not moved.
        /// </summary>
        public static Point3d UcsToWcs(Point3d pt)
        {
            Matrix3d matWcs2Ucs = GetUcsMatrix(GetCurDwg());
            return matWcs2Ucs * pt;
        }
        public static void UcsToWcs(ref Point3d pt)
        {
            Matrix3d matWcs2Ucs = GetUcsMatrix(GetCurDwg());
            pt.TransformBy(matWcs2Ucs);
        }
        public static Vector3d UcsToWcs(Vector3d vec)
        {
            Matrix3d matWcs2Ucs = GetUcsMatrix(GetCurDwg());
            vec.TransformBy(matWcs2Ucs);
            return vec;
        }
        /// <summary>
        /// Inverts the UCS matrix to go from world coordinates to UCS coordinates.
        /// </summary>
        public static Point3d WcsToUcs(Point3d pt)
        {
            Matrix3d matUcs2Wcs = GetUcsMatrix(GetCurDwg());
            matUcs2Wcs.Invert();
            return matUcs2Wcs * pt;
        }
        public static void WcsToUcs(ref Point3d pt)
        {
            Matrix3d matUcs2Wcs = GetUcsMatrix(GetCurDwg());
            matUcs2Wcs.Invert();
            pt.TransformBy(matUcs2Wcs);
        }	
        /// <summary>
        /// Applies the UCS-to-world matrix to the entity, so an entity built from UCS coordinates
        /// ends up placed in world coordinates.
        /// </summary>
        public static void TransformToWcs(Entity ent, Database db)
        {
            Matrix3d mat = GetUcsMatrix(db);
            ent.TransformBy(mat);
        }

        public static void TransformToWcs(DBObjectCollection ents, Database db)
        {
            Matrix3d mat = GetUcsMatrix(db);
            foreach (Entity ent in ents)
            {
                ent.TransformBy(mat);
            }
        }
        /// <summary>
        /// Deep-clones the objects in entsToClone into the block ownerBlockId and transforms each
        /// clone by xformMat.
        /// </summary>
        public static void CloneAndXformObjects(
            Database db,
            ObjectIdCollection entsToClone,
            ObjectId ownerBlockId,
            Matrix3d xformMat)
        {
            IdMapping idMap = new IdMapping();
            db.DeepCloneObjects(entsToClone, ownerBlockId, idMap, false);
            foreach (IdPair pair in idMap)
            {
                if (pair.IsPrimary)
                {
                    Entity ent = (Entity)pair.Value.Open(OpenMode.ForWrite);
                    ent.TransformBy(xformMat);
                    ent.Close();
                }
            }
        }	
				
        /// <summary>
        /// Reads the variable through the ActiveX active document and casts the result to short.
        /// </summary>
        public static void GetSysVar(string varName, ref short val)
        {
            AcadApplication acApp = (AcadApplication)Application.AcadApplication;
            val = (short)acApp.ActiveDocument.GetVariable(varName);
        }
        /// <summary>
        /// Point variables come back as an array of three doubles, copied into X, Y and Z.
        /// </summary>
        public static void GetSysVar(string varName, ref Point3d pt)
        {
            AcadApplication acApp = (AcadApplication)Application.AcadApplication;
            double[] dub = (double[])acApp.ActiveDocument.GetVariable(varName);
            pt.Set(dub[0], dub[1], dub[2]);
        }
        public static void SetSysVar(string varName, short val)
        {
            AcadApplication acApp = (AcadApplication)Application.AcadApplication;
            acApp.ActiveDocument.SetVariable(varName, val);
        }
        /// <summary>
        /// Writes a point as an array of three doubles, the form ActiveX SetVariable takes for
        /// points.
        /// </summary>
        public static void SetSysVar(string varName, Point3d val)
        {
            double[] dub = new double[3];
            dub[0] = val.X; dub[1] = val.Y; dub[2] = val.Z;
            AcadApplication acApp = (AcadApplication)Application.AcadApplication;
            acApp.ActiveDocument.SetVariable(varName, dub);
        }
    }
}
