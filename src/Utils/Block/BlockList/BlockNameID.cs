/*
 * Holds a block's name and its ObjectId together as an immutable pair. Both values are set once in
 * the constructor and exposed through get-only properties.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DaldaLia.Utils.Block.BlockList
{
    public class BlockNameID
    {
        
        private string myBlockName;
        private ObjectId myBlockID;

        public BlockNameID(string strBlockName, ObjectId strBlockID)
        {
            myBlockName = strBlockName;
            myBlockID = strBlockID;
        }

        public string BlockName
        {
            get
            {
                return myBlockName;
            }
        }

        public ObjectId BlockID
        {
            get
            {
                return myBlockID;
            }
        }

        public override string ToString()
        {
            // Joins the name and the ObjectId's string form with " - ".
            return BlockName + " - " + BlockID;
        }

    }
}
