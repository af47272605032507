/*
 * Reports whether an AutoCAD database object is a curve by opening it read-only in a transaction
 * started from the object's own database.
 */
using System.Windows.Forms;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using ACAD = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;

namespace DaldaLia.Utils
{
  public class Objects
  {
    private Database db;
    private TransactionManager tm;
    private Transaction tr;

    public Objects ()
    {
    }
    
    public bool IsCurve (ObjectId CurveId)
    {
      bool isCurve = false;
      // These fields are overwritten on every call, so they hold only the latest call's state.
      db = CurveId.Database;
      tm = db.TransactionManager;
      using( tr = tm.StartTransaction() )
      {
        try
        {
          Entity entity = (Entity)tm.GetObject(CurveId, OpenMode.ForRead);
          // Non-curve entities such as text give null here, leaving the result false.
          Curve curveEnt = entity as Curve;
          if (curveEnt != null)
          {
            isCurve = true;
          }
          entity.Close();
          return isCurve;       
        }
        catch 
        {
          // Any failure, such as an object that is not an Entity failing the cast, yields false
          // instead of throwing.
          return false; 
        }
        finally
        {
          tr.Dispose();
        }
      }
    }
  }
}
