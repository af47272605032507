/*
 * Interactively places evenly spaced markers along a picked curve: either DBPoints or, if a block
 * is chosen, block references that can be turned to follow the curve. The constructor runs the
 * whole command as one chain of command-line prompts inside a single transaction. The prompts ask
 * for the curve, a start point, a direction point, a segment length or a block keyword, and then a
 * count. The fields carry the database, the transaction and the block choices from the prompt
 * stage to the placement loop. Cancelling or giving an unusable answer at any prompt returns
 * without committing, so nothing is added.
 */
using System;
using System.Text;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

using DaldaLia.ApplicationServices;
using DaldaLia.Utils;
using DaldaLia.Utils.Block;
using DaldaLia.Utils.Block.BlockList;

namespace DaldaLia.ExtendedCommands
{
    public class Measure
    {
        /// <summary>
        /// Taken from the picked curve's database rather than the active document, so the new
        /// entities go into the same database as the curve.
        /// </summary>
        Database db;
        TransactionManager tm;
        /// <summary>
        /// Held in a field so the keyword branch and the placement loop open objects through the
        /// one transaction that is committed at the end.
        /// </summary>
        Transaction tr;
        /// <summary>
        /// Null when the picked entity is not a curve, which ends the command straight away.
        /// </summary>
        Curve CurveObj;

        /// <summary>
        /// Stays false on the plain distance path, so the loop creates DBPoints; each block keyword
        /// branch sets it to true once a block definition is known.
        /// </summary>
        bool UseBlock;
        string BlockName;
        /// <summary>
        /// ObjectId of the block definition (BlockTableRecord) that every new BlockReference is
        /// built from.
        /// </summary>
        ObjectId BlockId;

        /// <summary>
        /// Set only on the block path by the Ja/Nein prompt; when true, each reference is aligned
        /// to the curve tangent at its insertion point.
        /// </summary>
        bool RotateBlock;

        /// <summary>
        /// Does all of the command's work; the object is not used after the constructor returns.
        /// </summary>
        public Measure()
        {
            try
            {
                Point3d p1;
                ObjectId curveId;

                CommandLinePrompts clP = new CommandLinePrompts();
                
                CommandLinePrompts.PromptResult res;
                // The pick point returned here is overwritten by the start-point prompt below, so
                // only the picked ObjectId is used from this call.
                res = clP.GetEntity(out curveId, out p1,
                    string.Format("Objekt wählen, das gemessen werden soll"));

                if (res != CommandLinePrompts.PromptResult.OK)
                    return;

                // Both values are needed before the transaction starts, and the placement loop
                // uses db again for the UCS matrix.
                db = curveId.Database;
                tm = db.TransactionManager;
                
                using (tr = tm.StartTransaction())
                {
                    Entity ent = (Entity)tm.GetObject(curveId, OpenMode.ForRead);
                    // A safe cast, so picking a non-curve entity such as text gives null instead
                    // of throwing.
                    CurveObj = ent as Curve;
                    
                    if (CurveObj == null)
                    {
                        ent.Close();
                        return;


                    }

                    CommandLinePrompts clGetPoint1 = new CommandLinePrompts();
                    CommandLinePrompts.PromptResult resGetPoint1 = clGetPoint1.GetPoint(
                        string.Format("\rAnfangspunkt zeigen"), out p1);

                    if (resGetPoint1 != CommandLinePrompts.PromptResult.OK)
                    {
                        CurveObj.Close();
                        return;
                    }

                    // Projects the user's point onto the curve; stPt stays in WCS for the distance
                    // arithmetic, while p1 is converted to UCS only for use as the next prompt's
                    // base point.
                    Point3d stPt = CurveObj.GetClosestPointTo(p1, false);
                    p1 = stPt;
                    UtilsDb.WcsToUcs(ref p1);

                    // zweiten Punkt auswählen der die Messrichtung bestimmt
                    //
                    Point3d p2;
                    CommandLinePrompts clGetPoint2 = new CommandLinePrompts();
                    // The UCS-converted start point is passed as the base point for the direction
                    // prompt.
                    CommandLinePrompts.PromptResult resGetPoint2 = clGetPoint2.GetPoint(p1,
                        string.Format("\rRichtungspunkt zeigen"), out p2);

                    if (resGetPoint2 != CommandLinePrompts.PromptResult.OK)
                    {
                        CurveObj.Close();
                        return;
                    }

                    // Only compared with the start point to choose the walking direction; markers
                    // are never placed at endPt itself.
                    Point3d endPt = CurveObj.GetClosestPointTo(p2, false);


                    // Abstand zwischen den Messpunkten angeben
                    //

                    Double length = 0.0;

                    CommandLinePrompts clgetDistance = new CommandLinePrompts();
                    // A typed number returns OK and leads to plain points; any of the three words
                    // returns KeyWord and leads to block placement.
                    clgetDistance.KeyWordList = "Block Liste Zeigen";
                    clgetDistance.KeyWordDefault = "Zeigen";

                    clgetDistance.DoPromptKeyWordDefault = true;
                    clgetDistance.UseKeyWordList = true;
                    clgetDistance.UseKeyWordDefault = true;
                    clgetDistance.DoPromptKeyWord = true;
                    clgetDistance.DoPromptKeyWordDefault = true;
                    // The keyword settings above must be in place before this call, and it must
                    // run before GetDistance.
                    clgetDistance.InitializeUserInput();

                    CommandLinePrompts.PromptResult resGetDistance = clgetDistance.GetDistance(
                        string.Format("\rSegmentlänge angeben oder"), ref length);

                    // KeyWord handles block selection and then jumps into the OK case; every other
                    // result ends the command through default.
                    switch (resGetDistance)
                    {
                        case CommandLinePrompts.PromptResult.KeyWord:
                            {
                                string key = clgetDistance.KeyWord;
                                if (key == "Block")
                                {
                                    CommandLinePrompts clGetBlock = new CommandLinePrompts();
                                    // Asks again until a block with the typed name exists in the
                                    // drawing; cancelling the prompt leaves the command.
                                    do
                                    {
                                        CommandLinePrompts.PromptResult PrResGetBlock = clGetBlock.GetString(
                                            string.Format("\rName des einzufügenden Blocks eingeben"), out BlockName);
                                        if (PrResGetBlock == CommandLinePrompts.PromptResult.OK)
                                        {
                                            if (BlockName == "")
                                            {
                                                CommandLinePrompts.Message(string.Format("\rUngültiger Blockname.\n"));
                                            }

                                            // Fills BlockId from the drawing by name, so the
                                            // BlockReference constructor below gets a definition
                                            // ID and not a name.
                                            if (!new UtilsBlock().IsBlockInDrawing(BlockName, out  BlockId))
                                            {
                                                CommandLinePrompts.Message(string.Format("\rKann Block \"{0}\"  nicht finden.\n", BlockName));
                                            }
                                            else
                                            {
                                                UseBlock = true;
                                            }
                                        }
                                        else
                                        {
                                            CurveObj.Close();
                                            return;
                                        }
                                    }
                                    while (!UseBlock);
                                }
                                else if (key == "Liste")
                                {
                                    //
                                    // neuer Dialog zur Auswahl des Blockes
                                    //
                                    using (BlockList bl = new BlockList())
                                    {
                                        // Modal; the block's ID and name are read from the dialog
                                        // only when it closes with OK.
                                        bl.ShowDialog();
                                        if (bl.DialogResult == System.Windows.Forms.DialogResult.OK)
                                        {
                                            BlockId = bl.BlockID;
                                            BlockName = bl.BlockName;
                                            bl.Dispose();

                                            if (BlockName == "")
                                            {
                                                CurveObj.Close();
                                                CommandLinePrompts.Message(string.Format("\rUngültiger Blockname."));
                                                return;
                                            }
                                            

                                            UseBlock = true;
                                            
                                        }
                                        else
                                        {
                                            bl.Dispose();
                                            CurveObj.Close();
                                            return;
                                        }
                                    }
                                    
                                }
                                else if (key == "Zeigen")
                                {
                                    // Takes the block definition from an existing reference that
                                    // the user picks in the drawing.
                                    CommandLinePrompts clGetEntity_blockReference = new CommandLinePrompts();
                                    Point3d p_blockReference;
                                    ObjectId BlockReferenceId;

                                    if (clGetEntity_blockReference.GetEntity(out BlockReferenceId, out p_blockReference, string.Format("\rReferenzblock zeigen")) != CommandLinePrompts.PromptResult.OK)
                                    {
                                        CurveObj.Close();
                                        return;
                                    }
                                    DBObject dbo_blockReference = tr.GetObject(BlockReferenceId, OpenMode.ForRead);
                                    BlockReference blockReference = dbo_blockReference as BlockReference;
                                    if (blockReference != null)
                                    {
                                        // A reference's BlockTableRecord is its definition, so new
                                        // references will copy the picked block but not its scale
                                        // or rotation.
                                        BlockId = blockReference.BlockTableRecord;
                                        UseBlock = true;
                                        dbo_blockReference.Close();
                                        blockReference.Close();
                                    }
                                    else
                                    {
                                        dbo_blockReference.Close();
                                        CurveObj.Close();
                                        return;
                                    }
                                }

                                // nachfragen, ob der Block ausgerichtet werden soll
                                //

                                string RotateBlockString = "";

                                CommandLinePrompts clrotateBlock = new CommandLinePrompts();

                                // Ja is the default, so pressing Enter turns on alignment.
                                clrotateBlock.KeyWordList = "Ja Nein";
                                clrotateBlock.KeyWordDefault = "Ja";

                                clrotateBlock.DoPromptKeyWordDefault = true;
                                clrotateBlock.UseKeyWordList = true;
                                clrotateBlock.UseKeyWordDefault = true;
                                clrotateBlock.DoPromptKeyWord = true;
                                clrotateBlock.DoPromptKeyWordDefault = true;
                                clrotateBlock.InitializeUserInput();

                                CommandLinePrompts.PromptResult rotateRes = clrotateBlock.GetKeyword(
                                    string.Format("\rSoll der Block mit dem Objekt ausgerichtet werden?"),
                                    ref RotateBlockString);

                                // Only a keyword answer counts here; anything else, including
                                // cancel, ends the command.
                                if (rotateRes != CommandLinePrompts.PromptResult.KeyWord)
                                {
                                    CurveObj.Close();
                                    return;
                                }

                                // Case-insensitive compare, so ja and JA also select alignment.
                                if (string.Compare(RotateBlockString, "Ja", true) == 0)
                                    RotateBlock = true;
                                else if (string.Compare(RotateBlockString, "Nein", true) == 0) 
                                    RotateBlock = false;
                                else
                                {
                                    CurveObj.Close();
                                    return;
                                }

                                // Abstand zwischen den Messpunkten angeben
                                //

                                CommandLinePrompts clgetDistance2 = new CommandLinePrompts();
                                // The block path has already used this prompt's keyword slot, so
                                // the segment length is asked for again here without keywords,
                                // written into the same length variable.
                                CommandLinePrompts.PromptResult resGetDistance2 = clgetDistance2.GetDistance(
                                    string.Format("\rSegmentlänge angeben"), ref length);
                                // On success, control jumps to the OK case, so both paths share
                                // one count prompt and one placement loop.
                                if (resGetDistance2 != CommandLinePrompts.PromptResult.OK)
                                {
                                    CurveObj.Close();
                                    return;
                                }
                                else
                                    goto case CommandLinePrompts.PromptResult.OK;


                            }
                        // Covers cancel and every other prompt result from the first length
                        // prompt.
                        default:
                            {
                                CurveObj.Close();
                                return;
                            }

                        // Reached either directly from a typed length or from the block path
                        // through goto.
                        case CommandLinePrompts.PromptResult.OK:
                            {

                                

                                // Anzahl der Messpunkte bestimmen
                                //
                                Double count = 0;
                                CommandLinePrompts clgetDouble = new CommandLinePrompts();

                                // Alle is the default keyword; choosing it leaves count at 0,
                                // which is later replaced by the maximum that fits.
                                clgetDouble.KeyWordList = "Alle";
                                clgetDouble.KeyWordDefault = "Alle";

                                clgetDouble.DoPromptKeyWordDefault = true;
                                clgetDouble.UseKeyWordList = true;
                                clgetDouble.UseKeyWordDefault = true;
                                clgetDouble.DoPromptKeyWord = true;
                                clgetDouble.DoPromptKeyWordDefault = true;

                                clgetDouble.InitializeUserInput();

                                CommandLinePrompts.PromptResult resGetDouble = clgetDouble.GetDouble(
                                    string.Format("\rAnzahl oder"), ref count);
                                switch (resGetDouble)
                                {
                                    case CommandLinePrompts.PromptResult.OK:
                                        {
                                            // A zero or negative typed count ends the command, so
                                            // 0 can only reach the loop by way of the Alle
                                            // keyword.
                                            if (count <= 0.0)
                                            {
                                                CurveObj.Close();
                                                return;
                                            }

                                        }
                                        // A valid number falls through to the same placement code
                                        // as Alle.
                                        goto case CommandLinePrompts.PromptResult.KeyWord;
                                    default:
                                        {
                                            CurveObj.Close();
                                            return;
                                        }
                                    case CommandLinePrompts.PromptResult.KeyWord:
                                        {

                                            // Arc-length positions of the two projected points,
                                            // measured from the curve's start.
                                            double startDist = CurveObj.GetDistAtPoint(stPt);
                                            double endDist = CurveObj.GetDistAtPoint(endPt);
                                            // Distance at EndParam is the full length of the
                                            // curve.
                                            double endLength = CurveObj.GetDistanceAtParameter(CurveObj.EndParam);
                                            double curveLength = startDist;

                                            int factor;
                                            // The larger distance shows which way to walk: toward
                                            // the curve end (+1) or back toward its start (-1).
                                            if (startDist < endDist)
                                            {
                                                factor = 1;
                                                // Room left toward the end; for example, with a
                                                // 100-long curve and a start at 30, this gives 70.
                                                curveLength = endLength - curveLength;
                                            }
                                            else if (startDist > endDist)
                                            {
                                                // curveLength keeps startDist, the room left when
                                                // walking back toward the start; for example, a
                                                // start at 30 leaves 30.
                                                factor = -1;
                                            }
                                            else
                                            {
                                                // The two points project to the same distance, so
                                                // there is no direction and nothing is placed.
                                                return;
                                            }

                                            // Number of whole segments that fit. Example: 70 of
                                            // room with length 20 gives Floor(3.5) = 3, and 30 of
                                            // room gives 1. Abs keeps the result non-negative.
                                            double countMax = Math.Abs(Math.Floor(curveLength / length));

                                            // Alle (count 0) or a count that is too large is
                                            // capped at the number that fits, so no marker lands
                                            // past the curve's end.
                                            if ((count == 0) || (count > countMax))
                                                count = countMax;
                                            // Writes the computed maximum and the available length
                                            // to the command line.
                                            CommandLinePrompts.Message(
                                                string.Format("\nCountMax = {0}\nCountLength = {1}\n", countMax, curveLength));


        

                                            Tolerance tol = new Tolerance();
                                            Matrix3d matrix = new Matrix3d();
                                           
                                            // Walking starts at the start point, and d is advanced
                                            // before each placement, so no marker is placed at the
                                            // start point itself.
                                            double d = startDist;
                                            

                                            // New entities go into the same space (model or
                                            // layout) that owns the curve.
                                            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(CurveObj.OwnerId, OpenMode.ForWrite, false);

                                            // count is a double, so a fractional count rounds up:
                                            // 2.5 gives three passes (index 0, 1 and 2).
                                            for (int index = 0; index < count; index++)
                                            {
                                                // Example: start 30, length 20, factor +1 gives
                                                // distances 50, 70 and 90; factor -1 from 30 gives
                                                // 10.
                                                d += length * factor;
                                                
                                                if (UseBlock)
                                                {
                                                    // Converts arc length back to a WCS point on the
                                                    // curve.
                                                    Point3d pos = CurveObj.GetPointAtDist(d);

                                                    if (RotateBlock)
                                                    {
                                                        // The first derivative is the tangent direction,
                                                        // which becomes the block's local X axis.
                                                        Vector3d xAxis = CurveObj.GetFirstDerivative(pos);
                                                        Vector3d yAxis = CurveObj.GetSecondDerivative(pos);

                                                        xAxis.Normalize(tol);

                                                        // The Y axis is any vector perpendicular to the
                                                        // normalized tangent, and Z completes a right-handed
                                                        // frame through the cross product.
                                                        yAxis = xAxis.GetPerpendicularVector();
                                                        // Writes the three axes to the command line for each
                                                        // placed block.
                                                        Vector3d zAxis = xAxis.CrossProduct(yAxis);

                                                        CommandLinePrompts.Message(string.Format("\nAchse X = {0}\nAchse Y = {1}\nAchse Z = {2}\n",
                                                            xAxis.ToString(), yAxis.ToString(), zAxis.ToString()));


                                                        // Builds a transform that maps the WCS axes at pos
                                                        // onto the tangent frame at pos, so the block is
                                                        // rotated about its own insertion point and not
                                                        // moved.
                                                        matrix.SetToAlignCoordinateSystem(pos,
                                                            UtilsGe.kXAxis, UtilsGe.kYAxis, UtilsGe.kZAxis,
                                                            pos,
                                                            xAxis, yAxis, zAxis);

                           
                                                    }
                                                    else
                                                    {
                                                        // Without alignment, the reference gets the
                                                        // transform that UtilsDb.GetTransformUcsMatrix
                                                        // returns for this position.
                                                        matrix = UtilsDb.GetTransformUcsMatrix(pos, db);
                                                    }
                                                
                                                
                                                    

                                                    // The reference is created at the WCS position
                                                    // first, and the matrix is then applied to it.
                                                    BlockReference bl = new BlockReference(pos, BlockId);
                                                    bl.TransformBy(matrix);
                                                    btr.AppendEntity(bl);

                                                    // Registering the new entity with the transaction
                                                    // makes it part of the commit; without this it would
                                                    // not be kept properly.
                                                    tm.AddNewlyCreatedDBObject(bl, true);

                                                    bl.Close();
                                                    
                                                }
                                                else
                                                {
                                                    // Plain-point path: one DBPoint per step at the same
                                                    // distances the block path would use.
                                                    Point3d pos = CurveObj.GetPointAtDist(d);
                                                    DBPoint dbp = new DBPoint(pos);
                                                    
                                                    // Built again for every point because the call takes
                                                    // the point's position.
                                                    matrix = UtilsDb.GetTransformUcsMatrix(pos, db);
                                                    dbp.TransformBy(matrix);

                                                    btr.AppendEntity(dbp);
                                                    tm.AddNewlyCreatedDBObject(dbp, true);

                                                    dbp.Close();

                                                }
                                                
                                            }

                                            // Commit is the step that makes the appended entities
                                            // permanent; each earlier early return skips it, so
                                            // nothing is added.
                                            btr.Close();
                                            CurveObj.Close();
                                            // Only the completed placement loop reaches this
                                            // commit.
                                            tr.Commit();
                                        }
                                        break;
                                }

                            }
                            break;
                    }
               

                }
            }
            catch (System.Exception)
            {
                // Any exception in the prompts or in placement is reduced to this message; the
                // transaction's using block disposes it without a commit.
                CommandLinePrompts.Message("\nFehler ist aufgetreten!");
            }

            
        }
    }
}
