/*
 * Lets the user pick a named block from the working drawing. The constructor fills the combo box
 * and a parallel list of name/ID pairs in one read-only transaction. BlockName reads or presets
 * the combo text, and BlockID looks that text up in the list. BlockID returns an empty ObjectId
 * when nothing matches, for example for typed text that names no block.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections;
using System.Windows.Forms;

namespace DaldaLia.Utils.Block.BlockList {
    internal partial class BlockList: Form {
        ArrayList BlockNameAndID = new ArrayList();
        public BlockList() {
            InitializeComponent();
            SetBlockNames();                        
        }

        /// <summary>
        /// Property to return the Name of the selected Block from combobox.
        /// Property to set the default Blockname in the combobox.
        /// </summary>
        public string BlockName {
            get { return cmbBlockName.Text; }
            set { cmbBlockName.Text = value; }
        }

        /// <summary>
        /// Property to return the ID of the selected Block from combobox.
        /// Block must exist in the current database.
        /// </summary>
        public ObjectId BlockID {
            get {
                foreach (BlockNameID BlkNameAndID in BlockNameAndID) {
                    // The comparison is exact and case-sensitive, so a name typed with different
                    // casing from the stored one gives the empty ObjectId.
                    if (BlkNameAndID.BlockName == cmbBlockName.Text)
                        return BlkNameAndID.BlockID;
                }
                return new ObjectId();
            }
        }

        private void SetBlockNames() {
            var db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            using (var blockTrans = db.TransactionManager.StartTransaction()) {
                using (var blockTable = (BlockTable)blockTrans.GetObject(db.BlockTableId, OpenMode.ForRead, false)) {
                    foreach (var btrId in blockTable) {
                        using (var btr = (BlockTableRecord)blockTrans.GetObject(btrId, OpenMode.ForRead, false)) {
                            // Layout blocks (model and paper space) and anonymous blocks are
                            // skipped, so only user-named definitions appear.
                            if (!btr.IsLayout && !btr.IsAnonymous) {
                                cmbBlockName.Items.Add(btr.Name);
                                BlockNameAndID.Add(new BlockNameID(btr.Name, btrId));
                            }
                            btr.Close();
                        }
                    }
                    blockTable.Close();
                    blockTrans.Commit();
                }
            }
        }
    }
}
