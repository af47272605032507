/*
 * Small command examples built on the AutoCAD database API. One adds an MText entity to model
 * space through a transaction, using a helper that looks up the model-space block table record ID.
 * Another walks the layer table and opens each record.
 */
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;



using DaldaLia.ApplicationServices;
using DaldaLia.Utils;

namespace DaldaLia
{
    public class ManagedExamples
    {
        //Class constructor
        public ManagedExamples()
        {
        }

        //Define value of text string
        string mtextString = "This is an example of adding MTEXT to modelspace of the active drawing in the editor";

        //Define a new command "MtextTest"
        [CommandMethod("MtextTest")]
        public void AddMtextExample()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // GetModelSpaceId starts its own transaction inside this one; only the returned ID
                // is used, so that inner transaction does not need to be committed.
                BlockTableRecord modelSpace = (BlockTableRecord)trans.GetObject(GetModelSpaceId(db), OpenMode.ForWrite);
                MText mtext = new MText();
                mtext.SetContents(mtextString);
                // Places the text at the origin that UtilsGe.kOrigin supplies.
                mtext.Location = UtilsGe.kOrigin;
                modelSpace.AppendEntity(mtext);
                // Registers the new MText with the transaction so that Commit keeps it.
                db.TransactionManager.AddNewlyCreatedDBObject(mtext, true);
                trans.Commit();
            }

        }

        //Define ModelSpace
        public ObjectId GetModelSpaceId(Database sourceDatabase)
        {
            using (Transaction tr = sourceDatabase.TransactionManager.StartTransaction())
            {
                BlockTable bt;
                bt = (BlockTable)tr.GetObject(sourceDatabase.BlockTableId, OpenMode.ForRead);
                // The ModelSpace constant is the name key of the model-space record; the read-only
                // transaction is disposed without a commit when the method returns.
                return bt[BlockTableRecord.ModelSpace];
            }
        }

        //Iterator for layers example
        public void IterateLayersExample()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable layerTable = (LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForRead);
                // Iterating a LayerTable yields ObjectIds, so each record has to be opened to
                // reach its properties.
                foreach (ObjectId layerId in layerTable)
                {
                    // Opened for read only, and nothing is changed.
                    LayerTableRecord layerTableRecord = (LayerTableRecord)trans.GetObject(layerId, OpenMode.ForRead);                    
                }
            }
        }

    }
}
