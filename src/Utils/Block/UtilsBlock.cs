using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace DaldaLia.Utils.Block
{
    public class UtilsBlock
    {
        Autodesk.AutoCAD.DatabaseServices.Database db = HostApplicationServices.WorkingDatabase;

        public UtilsBlock()
        {
        }

        /// <summary>  Determines block inclusion in this drawing </summary>
        /// <param name="BlockName"> Block Name for inclusion in block table check </param>
        /// <return> bool true if found; false otherwise </return>
        public bool IsBlockInDrawing(string BlockName)
        {
            bool retBlock = false;

            // Start a transaction
            using (Transaction Txn = db.TransactionManager.StartTransaction())
            {
                // Open the block table for read
                using (BlockTable BlkTbl = (BlockTable)Txn.GetObject(db.BlockTableId, OpenMode.ForRead, false))
                {
                    // Traverse the block table records

                    foreach (ObjectId BlTblRcdId in BlkTbl)
                    {
                        // Open BlockTableRecord for read
                        using (BlockTableRecord BlkTblRec =
                            (BlockTableRecord)Txn.GetObject(BlTblRcdId, OpenMode.ForRead, false))
                        {
                            if (string.Compare(BlkTblRec.Name, BlockName, true) == 0)
                            {
                                retBlock = true;
                                BlkTblRec.Close();
                                break;
                            }
                            else
                                BlkTblRec.Close();
                        }
                    }

                    BlkTbl.Close();
                    Txn.Commit();

                    return retBlock;
                }
            }
        }

        /// <summary>  Determines block inclusion in this drawing </summary>
        /// <param name="BlockName"> Block Name for inclusion in block table check </param>
        /// <param name="BlockId"> Block BlockId if found </param>
        /// <return> bool true if found; false otherwise </return>
        public bool IsBlockInDrawing(string BlockName, out ObjectId BlockId)
        {
            bool retBlock = false;
            BlockId = ObjectId.Null;

            // Start a transaction
            using (Transaction Txn = db.TransactionManager.StartTransaction())
            {
                // Open the block table for read
                using (BlockTable BlkTbl = (BlockTable)Txn.GetObject(db.BlockTableId, OpenMode.ForRead, false))
                {
                    // Traverse the block table records

                    foreach (ObjectId BlTblRcdId in BlkTbl)
                    {
                        // Open BlockTableRecord for read
                        using (BlockTableRecord BlkTblRec =
                            (BlockTableRecord)Txn.GetObject(BlTblRcdId, OpenMode.ForRead, false))
                        {
                            if (string.Compare(BlkTblRec.Name, BlockName, true) == 0)
                            {
                                retBlock = true;
                                BlockId = BlTblRcdId;
                                BlkTblRec.Close();
                                break;
                            }
                            else
                                BlkTblRec.Close();
                        }
                    }

                    BlkTbl.Close();
                    Txn.Commit();

                    return retBlock;
                }
            }
        }

        /// <summary>  Determines block inclusion in this drawing </summary>
        /// <param name="BlockId"> Block BlockId for inclusion in block table check </param>
        /// <return> bool true if found; false otherwise </return>
        public bool IsBlockInDrawing(ObjectId BlockId)
        {
            bool retBlock = false;

            // Start a transaction
            using (Transaction Txn = db.TransactionManager.StartTransaction())
            {
                // Open the block table for read
                using (BlockTable BlkTbl = (BlockTable)Txn.GetObject(db.BlockTableId, OpenMode.ForRead, false))
                {
                    foreach (ObjectId BlTblRcdId in BlkTbl)
                    {
                        if (BlTblRcdId == BlockId)
                        {
                            retBlock = true;
                            break;
                        }
                    }

                    BlkTbl.Close();
                    Txn.Commit();
                }

                return retBlock;
            }
        }
    }
}
