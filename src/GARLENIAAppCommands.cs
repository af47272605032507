/*
 * Registers AutoCAD commands as static handlers, and each handler runs when its command name is
 * typed. Some handlers only hand over to other classes. The rest prompt on the command line,
 * through the AutoCAD CommandLinePrompts wrapper, the own InputPrompts class or the COM
 * AcadUtility, and echo what was entered. Points from PZ2 and PZ3 go to DrawALine, and a block
 * chosen in the Blockliste dialog goes to DrawABlockRef; both write new entities to model space
 * inside a transaction. WAB and WAAR only read the drawing and list block names and attribute
 * values, and no handler keeps state between calls.
 */
using System;
using System.Windows.Forms;
using System.Text;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

// AutoCAD
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using CommandLinePrompts = Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts;
using InputPrompts = DaldaLia.ApplicationServices.CommandLinePrompts;
using Autodesk.AutoCAD.ApplicationServices;
using DaldaLia.Utils;
using DaldaLia.ApplicationServices;
using DaldaLia.Utils.Block.BlockList;
using DaldaLia.Thingies;
using DaldaLia.ExtendedCommands;

namespace DaldaLia
{
    /// <summary>
    /// Every public static method marked with CommandMethod becomes an AutoCAD command under the
    /// given name. CommandFlags.Modal means the command cannot run while another command is active.
    /// </summary>
    public class GARLENIAAppCommands
    {

        [CommandMethod("AbstandEx", CommandFlags.Modal)]
        public static void DistanceCommand()
        {
            // The handler only constructs Distance and drops the instance, so all of the command's
            // work has to happen inside that constructor.
            new Distance();
        }
        
        [CommandMethod("MessenEx", CommandFlags.Modal)]
        public static void MeasureCommand()
        {
            // As with AbstandEx, the command runs only through the constructor, and the Measure
            // object is not kept.
            new Measure();
        }

        [CommandMethod("Böschung2", CommandFlags.Modal)]
        public static void Boeschung2Command()
        {
            // The handler only creates a Boeschung2 and does nothing with the instance afterwards.
            new Boeschung2();
        }

        [CommandMethod("Betonprüfung", CommandFlags.Modal)]
        public static void BetonpruefungCommand()
        {
            // The handler only creates a Betonpruefung and does nothing with the instance
            // afterwards.
            new Betonpruefung();
        }

	[CommandMethod("MessenTeilen", CommandFlags.Modal)]
        public static void MessenTeilenCommand()
        {
            // Unlike the handlers above, this one calls a static method instead of constructing an
            // object.
            MeasureDivide.MeasureDivideCommand();
        }


        [CommandMethod("HelloWorld")]
        public static void HelloWorldCommand()
        {
            CommandLinePrompts.Message("Hello World!\n");
            InputPrompts Prompts = new InputPrompts();
            // ZahlA is passed by ref, so it keeps 0 if the prompt does not write to it. Math.Sign
            // then reports 0 for that value; for example, -5 gives -1 and 7 gives 1.
            int ZahlA = 0;
            Prompts.GetInteger("Zahl angeben", ref ZahlA);
            CommandLinePrompts.Message(string.Format("Sign von {0} ist {1}!", ZahlA, Math.Sign(ZahlA)));
        }

        [CommandMethod("HelloName", CommandFlags.Modal)]
        public static void HelloNameCommand()
        {
            // Text starts as null and is filled by ref. If the prompt leaves it null,
            // string.Format puts an empty string in its place, so the output reads "Hello !".
            string Text = null;
            // The PromptResult is only printed and never checked, so the greeting is written even
            // when the user cancels.
            CommandLinePrompts.PromptResult Result = CommandLinePrompts.GetString(ref Text, "Text eingeben: ", true);

            CommandLinePrompts.Message(string.Format("Hello {0}!\nDer PromptResult war: {1}!\n", Text, Result.ToString()));
        }

        [CommandMethod("GARLENIAMtext", CommandFlags.Modal)]
        public static void GARLENIATextCommand()
        {
            ManagedExamples examples = new ManagedExamples();
            examples.AddMtextExample();
        }

        [CommandMethod("ObjektZeigen", CommandFlags.Modal)]
        public static void ObjektZeigenCommand()
        {
            ObjectIdCollection ids = null;

            try
            {
                // ids is filled by ref. If it is still null afterwards, reading Count on the next
                // line throws, and the catch below reports that no objects were chosen.
                CommandLinePrompts.PromptResult Result = CommandLinePrompts.Select(ref ids);

                int CountObjektIds = ids.Count;
                // Both a successful prompt and a non-empty selection are needed; only the first id
                // and the total count are shown.
                if (Result == CommandLinePrompts.PromptResult.OK && CountObjektIds > 0)
                {
                    CommandLinePrompts.Message(string.Format(
                        "\nObjectID: " + ids[0].ToString()
                        + "\nAnzahl der Objekte: " + ids.Count.ToString()
                        + "\nPromtResult: " + Result.ToString()
                        + "\n"
                        ));
                }
                else
                {
                    CommandLinePrompts.Message("\nBefehl abgebrochen!\n");
                }

            }
            catch (System.Exception)
            {
                CommandLinePrompts.Message("\nLeider keine Objekte gewählt!\n");
            }
        }

        [CommandMethod("PZ2", CommandFlags.Modal)]
        public static void PunktZeigen2Command()
        {
            Point3d Punkt1;
            InputPrompts Prompts = new InputPrompts();
            // The second prompt is asked only if the first point came back OK, so a cancel at
            // either step draws nothing.
            InputPrompts.PromptResult Result1 = Prompts.GetPoint("Startpunkt angeben", out Punkt1);
            if (Result1 == InputPrompts.PromptResult.OK)
            {
                Point3d Punkt2;
                InputPrompts Prompts2 = new InputPrompts();
                // The first point is passed to the second GetPoint call, and a separate
                // InputPrompts instance is used for this prompt.
                InputPrompts.PromptResult Result2 = Prompts2.GetPoint(Punkt1, "\rZeiten Punkt angeben", out Punkt2);
                if (Result2 == InputPrompts.PromptResult.OK)
                {
                    // The line joins the two picked points and is committed to model space by
                    // DrawALine.
                    DrawALine(Punkt1, Punkt2);
                }
            }
        }

        [CommandMethod("PZ3", CommandFlags.Modal)]
        public static void PunktZeigen3Command()
        {
            Point3d Punkt1;
            InputPrompts Prompts = new InputPrompts();
            // All keyword properties are set before InitializeUserInput, and InitializeUserInput
            // runs before GetPoint. Every keyword prompt in this class follows this order.
            Prompts.KeyWordList = "TEst Tor";
            Prompts.UseKeyWordList = true;
            Prompts.DoPromptKeyWord = true;
            Prompts.InitializeUserInput();

            InputPrompts.PromptResult Result1 = Prompts.GetPoint("Startpunkt angeben", out Punkt1);

            // Each possible result gets its own message. A result with no case here ends the
            // command without output.
            switch (Result1)
            {
                case InputPrompts.PromptResult.OK:
                    Point3d Punkt2;
                    InputPrompts Prompts2 = new InputPrompts();
                    // The second point prompt has its own keyword list and adds Furz as the
                    // default keyword, turned on through the three default flags.
                    Prompts2.KeyWordList = "Furz Wurz";
                    Prompts2.UseKeyWordList = true;
                    Prompts2.DoPromptKeyWord = true;
                    Prompts2.KeyWordDefault = "Furz";
                    Prompts2.UseKeyWordDefault = true;
                    Prompts2.DoPromptKeyWordDefault = true;

                    Prompts2.InitializeUserInput();
                    // Punkt1 is passed along with the prompt. A line is drawn only if this second
                    // prompt also returns OK.
                    InputPrompts.PromptResult Result2 = Prompts2.GetPoint(Punkt1, "\rZeiten Punkt angeben", out Punkt2);
                    switch (Result2)
                    {
                        case InputPrompts.PromptResult.OK:
                            DrawALine(Punkt1, Punkt2);
                            break;
                        // None is reported as a wrong keyword, and the text stored in
                        // Prompts2.KeyWord is shown with it.
                        case InputPrompts.PromptResult.None:
                            CommandLinePrompts.Message(string.Format("Falsches Schlüsselwort! {0}", Prompts2.KeyWord));
                            break;
                        case InputPrompts.PromptResult.Cancelled:
                            CommandLinePrompts.Message("Benutzer hat abgebrochen");
                            break;
                        case InputPrompts.PromptResult.KeyWord:
                            CommandLinePrompts.Message(string.Format("Benutzeingabe war Schlüsselwort: {0}", Prompts2.KeyWord));
                            break;

                    }
                    break;
                // These three outer cases mirror the inner switch but read the keyword from the
                // first prompt object.
                case InputPrompts.PromptResult.None:
                    CommandLinePrompts.Message(string.Format("Falsches Schlüsselwort! {0}", Prompts.KeyWord));
                    break;
                case InputPrompts.PromptResult.Cancelled:
                    CommandLinePrompts.Message("Benutzer hat abgebrochen");
                    break;
                case InputPrompts.PromptResult.KeyWord:
                    CommandLinePrompts.Message(string.Format("Benutzeingabe war Schlüsselwort: {0}", Prompts.KeyWord));
                    break;
            }
        }
        [CommandMethod("OZ1", CommandFlags.Modal)]
        public static void ObjektZeigen1Command()
        {
            try
            {
                Point3d Punkt;
                InputPrompts Prompts = new InputPrompts();
                Prompts.KeyWordList = "TEst Tor";
                Prompts.UseKeyWordList = true;
                Prompts.DoPromptKeyWord = true;
                Prompts.InitializeUserInput();
                ObjectId ObjId;
                // GetEntity returns the picked object's id and the pick point through out
                // parameters. Only the id is shown when the result is OK.
                InputPrompts.PromptResult _Result = Prompts.GetEntity(out ObjId, out Punkt, "Objekt zeigen");

                switch (_Result)
                {
                    case InputPrompts.PromptResult.None:
                        CommandLinePrompts.Message(string.Format("Falsches Schlüsselwort! {0}", Prompts.KeyWord));
                        break;
                    case InputPrompts.PromptResult.Cancelled:
                        CommandLinePrompts.Message("Benutzer hat abgebrochen");
                        break;
                    case InputPrompts.PromptResult.OK:
                        CommandLinePrompts.Message(string.Format("Objekt mit ID: {0}\n", ObjId.ToString()));
                        break;
                    case InputPrompts.PromptResult.KeyWord:
                        CommandLinePrompts.Message(string.Format("Benutzeingabe war Schlüsselwort: {0}", Prompts.KeyWord));
                        break;


                }
            }
            catch (System.Exception)
            {
                // Any exception from the prompt is caught here and reduced to one general message.
                CommandLinePrompts.Message("Fehler ist aufgetreten!");
            }


        }

        [CommandMethod("GK2", CommandFlags.Modal)]
        public static void GK2Command()
        {
            // This goes through the COM automation interface of the running AutoCAD, via the
            // active document's Utility object, instead of the .NET editor.
            AcadUtility Utility = ((AcadApplication)AcApp.AcadApplication).ActiveDocument.Utility;
            // Bit 128 allows arbitrary input, and "Ja Nein" sets the keywords the following
            // GetKeyword call accepts.
            Utility.InitializeUserInput(128, "Ja Nein");
            Utility.GetKeyword("Wollen Sie ein Objekt zeigen [Ja/Nein]: ");
            // The answer is read through GetInput, and the return value of GetKeyword is ignored.
            string result = Utility.GetInput();

            CommandLinePrompts.Message(string.Format("\rIhre eingabe war: {0}\n", result));
        }

        [CommandMethod("GK3", CommandFlags.Modal)]
        public static void GK3Command()
        {
            AcadUtility Utility = ((AcadApplication)AcApp.AcadApplication).ActiveDocument.Utility;
            Utility.InitializeUserInput(128, "Yes No");
            // Here the answer is taken directly from GetKeyword's return value, without GetInput.
            string result = Utility.GetKeyword("Are you tired [Yes/No]: ");
            CommandLinePrompts.Message(string.Format("\rYour answer was: {0}!\n", result));
        }

        [CommandMethod("GK1", CommandFlags.Modal)]
        public static void GetKeyWord1Command()
        {
            try
            {
                // KeyWord starts as an empty string and is filled by ref. Prompts.KeyWord is
                // printed on its own before the switch, so both values can be compared.
                string KeyWord = "";
                InputPrompts Prompts = new InputPrompts();
                Prompts.KeyWordList = "Ja Nein";
                Prompts.UseKeyWordList = true;
                Prompts.DoPromptKeyWord = true;
                Prompts.InitializeUserInput();
                InputPrompts.PromptResult _Result = Prompts.GetKeyword("Wollen sie das Objekt zeigen", ref KeyWord);

                // The flags are printed before the result is handled. For example, this shows that
                // UseKeyWordDefault stays false when no default keyword was set.
                CommandLinePrompts.Message(string.Format("KeyWord = {0}, UseKeyWordList = {1}, UseKeyWordDefault = {2}\n", Prompts.KeyWord, Prompts.UseKeyWordList, Prompts.UseKeyWordDefault));
                switch (_Result)
                {
                    case InputPrompts.PromptResult.None:
                        CommandLinePrompts.Message(string.Format("None - Falsches Schlüsselwort! {0}", KeyWord));
                        break;
                    case InputPrompts.PromptResult.Cancelled:
                        CommandLinePrompts.Message("ESC - Benutzer hat abgebrochen");
                        break;
                    case InputPrompts.PromptResult.OK:
                        CommandLinePrompts.Message(string.Format("OK - Schlüsselwort ist: {0}\n", KeyWord));
                        break;
                    case InputPrompts.PromptResult.KeyWord:
                        CommandLinePrompts.Message(string.Format("KW - Benutzeingabe war Schlüsselwort: {0}", KeyWord));
                        break;


                }
            }
            catch (System.Exception)
            {
                CommandLinePrompts.Message("Fehler ist aufgetreten!");
            }


        }

        /// <summary>
        /// The line is red (colour index 1). It is opened and appended inside one transaction, and
        /// nothing is written unless Commit runs.
        /// </summary>
        private static void DrawALine(Point3d Punkt1, Point3d Punkt2)
        {
            Autodesk.AutoCAD.DatabaseServices.Database database = AcApp.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager transactionManager = database.TransactionManager;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = transactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.DatabaseServices.Line line = new Autodesk.AutoCAD.DatabaseServices.Line(Punkt1, Punkt2);
                line.ColorIndex = 1;

                // The block table only needs reading to look up the model space record. The record
                // itself must be opened for write so the line can be appended.
                Autodesk.AutoCAD.DatabaseServices.BlockTable table = (Autodesk.AutoCAD.DatabaseServices.BlockTable)transactionManager.GetObject(database.BlockTableId, OpenMode.ForRead, false);
                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord record = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)transactionManager.GetObject(table[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite, false);

                record.AppendEntity(line);
                // Registering the new line with the transaction is what makes the commit store it.
                // Without this call the entity would not be managed by the transaction.
                transactionManager.AddNewlyCreatedDBObject(line, true);
                trans.Commit();
                CommandLinePrompts.Message("Linie gezeichnet!\n");
            }
        }

        /// <summary>
        /// Draws the segment Punkt1–Punkt2 in red, then a yellow line from Punkt3 to the nearest
        /// point on that segment.
        /// </summary>
        private static void DrawALineWithPerpendicular(Point3d Punkt1, Point3d Punkt2, Point3d Punkt3)
        {
            Autodesk.AutoCAD.DatabaseServices.Database database = AcApp.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager transactionManager = database.TransactionManager;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = transactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.DatabaseServices.Line line = new Autodesk.AutoCAD.DatabaseServices.Line(Punkt1, Punkt2);
                line.ColorIndex = 1;

                Autodesk.AutoCAD.DatabaseServices.BlockTable table = (Autodesk.AutoCAD.DatabaseServices.BlockTable)transactionManager.GetObject(database.BlockTableId, OpenMode.ForRead, false);
                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord record = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)transactionManager.GetObject(table[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite, false);

                record.AppendEntity(line);
                transactionManager.AddNewlyCreatedDBObject(line, true);

                // Senkrechte zeichnen
                Curve crv = line;
                if (crv != null)
                {
                    // Because extend is false, the foot point is clamped to the segment. For a
                    // segment from (0,0,0) to (10,0,0), Punkt3 at (4,3,0) gives (4,0,0), but
                    // Punkt3 at (12,3,0) gives the end point (10,0,0).
                    Point3d closestPnt = crv.GetClosestPointTo(Punkt3, false);
                    Autodesk.AutoCAD.DatabaseServices.Line line2 = new Autodesk.AutoCAD.DatabaseServices.Line(Punkt3, closestPnt);
                    line2.ColorIndex = 2;

                    record.AppendEntity(line2);
                    transactionManager.AddNewlyCreatedDBObject(line2, true);
                }
                trans.Commit();
                CommandLinePrompts.Message("Linie gezeichnet!\n");
            }
        }

        /// <summary>
        /// Inserts the given block definition into model space with a fixed rotation. It also
        /// creates one attribute reference with the text "123" for every attribute definition in
        /// that block.
        /// </summary>
        private static void DrawABlockRef(ObjectId BlockID)
        {
            Autodesk.AutoCAD.DatabaseServices.Database database = AcApp.DocumentManager.MdiActiveDocument.Database;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager transactionManager = database.TransactionManager;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction trans = transactionManager.StartTransaction())
            {
                CommandLinePrompts.Message("\nFang an, ");

                Autodesk.AutoCAD.DatabaseServices.BlockTable table = (Autodesk.AutoCAD.DatabaseServices.BlockTable)transactionManager.GetObject(database.BlockTableId, OpenMode.ForRead, false);
                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord record = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)transactionManager.GetObject(table[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForWrite, false);
                table.Close();

                // The reference starts at the origin with a rotation of 1.0 radian. The UCS matrix
                // then moves it into the current user coordinate system.
                Autodesk.AutoCAD.DatabaseServices.BlockReference BR = new Autodesk.AutoCAD.DatabaseServices.BlockReference(UtilsGe.kOrigin, BlockID);
                BR.Rotation = 1.0;
                BR.TransformBy(UtilsDb.GetUcsMatrix(database));

                // AppendEntity returns the new reference's id, which is printed below. The
                // reference must already be in the database before attributes can be appended to
                // it.
                ObjectId IdBR = record.AppendEntity(BR);
                transactionManager.AddNewlyCreatedDBObject(BR, true);
                
                CommandLinePrompts.Message(string.Format("\nBlockId: {0}", IdBR.ToString()));

                // The block definition is opened again, this time to walk its entities and find
                // the attribute definitions.
                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord AttribRecord = (Autodesk.AutoCAD.DatabaseServices.BlockTableRecord)transactionManager.GetObject(BlockID, OpenMode.ForRead, false);
                using (AttribRecord)
                {

                    foreach (ObjectId id in AttribRecord)
                    {
                        DBObject obj = transactionManager.GetObject(id, OpenMode.ForRead);
                        using (obj)
                        {

                            // Only attribute definitions get a reference; all other entities of
                            // the block are skipped.
                            if (obj is AttributeDefinition)
                            {
                                AttributeDefinition ad = obj as AttributeDefinition;
                                if (ad != null)
                                {
                                    CommandLinePrompts.Message("\n"+ad.Tag + " "+ad.Prompt);
                                    AttributeReference ar = new AttributeReference();
                                    // The attribute copies its common entity properties, tag,
                                    // visibility and position from the definition.
                                    ar.SetPropertiesFrom(ad);
                                    ar.Visible = ad.Visible;
                                    ar.Tag = ad.Tag;
                                    ar.Position = ad.Position;

                                    Matrix3d mx = new Matrix3d();
                                    // This rotation uses the reference's rotation about the UCS Z
                                    // axis, centred on the block definition's origin. It turns the
                                    // attribute the same way the block reference is turned.
                                    mx.SetToRotation(BR.Rotation, UtilsDb.GetUcsZAxis(database), AttribRecord.Origin);

                                    ar.Rotation = ad.Rotation;
                                    ar.Height = ad.Height;
                                    // The rotation is applied first, and the next step translates
                                    // by the reference's position. In this order the attribute
                                    // pivots around the block base point before moving with the
                                    // insertion point.
                                    ar.TransformBy(mx);

                                    mx.SetToTranslation(BR.Position.GetAsVector());
                                    ar.TransformBy(mx);

                                    ar.TextString = "123";

                                    // AppendAttribute adds the attribute to the block reference's
                                    // attribute collection. The returned id is printed.
                                    ObjectId IdAR = BR.AppendAttribute(ar);
                                    CommandLinePrompts.Message(string.Format("\nAttributId: {0}", IdAR.ToString()));
                                    ar.Close();
                                    ad.Close();
                                }
                            }
                            obj.Close();
                        }
                    }
                    AttribRecord.Close();
                }
                BR.Close();
                record.Close();

                trans.Commit();
            }
            CommandLinePrompts.Message("\nBlock gezeichnet!\n");
        }

        [CommandMethod("WAB", CommandFlags.Modal)]
        public static void WriteAllBlocks()
        {
            // This is the working database. Objects are opened directly with Open below, not
            // through a transaction.
            Database database = HostApplicationServices.WorkingDatabase; // holt die aktive Zeichnung

            BlockTable blockTable = (BlockTable)database.BlockTableId.Open(OpenMode.ForRead); // Blocktabelle wird geöffnet für Lesezugriff
            using (blockTable)
            {
                foreach (ObjectId Id in blockTable) // Schleife durch alle in der Blocktabelle enthaltenen Einträge
                {// (in Datenbank "Huhn" gibt es u.A. diese Einträge: Layout1, Layout2, Model, *D1, *D4, MEINBLOCK und Tolleblockinstanz)
                    DBObject obj = Id.Open(OpenMode.ForRead);
                    using (obj)
                    {
                        // Each entry of the block table is a BlockTableRecord, so the as-cast
                        // yields the record itself.
                        BlockTableRecord btr = obj as BlockTableRecord;
                        // die Typumwandlung ist erlaubt weil ein Objekt vom Typ BlockTableRecord ist
                        // Rückgabe von NULL als Ergebnis falls ein Objekt angegeben wurde das nicht vom Typ BlockTableRecord ist
                        // werden außerdem alle Einträge ausgeschlossen welche sich auf Layouts beziehen

                        if (!btr.IsLayout && !btr.IsAnonymous)
                            //wenn der BlockTableRecord kein Layout oder Anonym ist
                        {
                            CommandLinePrompts.Message(btr.Name + "\n");
                            //schreibe Namen des BlockTableRecords in die Befehlszeile
                            //Anonyme wie "*D1", ..., "*Dn" können aufgrund der Berechnung gar nicht enthalten sein
                        }
                        obj.Close();
                    }
                }
                blockTable.Close();
            }
        }

        /// <summary>
        /// Opens the block list dialog modally. Only an OK result leads to inserting the chosen
        /// block.
        /// </summary>
        [CommandMethod("Blockliste", CommandFlags.Modal)]
        public static void TestBlockList()
        {
            try
            {

                using (BlockList bl = new BlockList())
                {
                    bl.ShowDialog();
                    if (bl.DialogResult == DialogResult.OK)
                    {
                        CommandLinePrompts.Message("\nSie haben sich für " + bl.DialogResult.ToString() + " entschieden!");
                        CommandLinePrompts.Message(string.Format("\n\rDer Blockname ist: {0} - {1}", bl.BlockName, bl.BlockID.ToString()));
                        // BlockID comes from the dialog and is passed on unchanged. DrawABlockRef
                        // inserts it at the origin with its attributes.
                        DrawABlockRef(bl.BlockID);
                    }
                }
            }
            catch (System.Exception)
            {
                // Exceptions are rethrown unchanged, so the catch has no effect on how an error is
                // reported.
                throw;
            }
        }

        /// <summary>
        /// Lists, for every block reference in model space, the block name followed by each
        /// attribute's tag and text.
        /// </summary>
        [CommandMethod("WAAR", CommandFlags.Modal)]
        public static void WriteAllAttribRefs()
        {
            try
            {
                Database database = HostApplicationServices.WorkingDatabase; // holt die aktive Zeichnung

                Autodesk.AutoCAD.DatabaseServices.TransactionManager transactionManager = database.TransactionManager;
                using (Transaction trans = transactionManager.StartTransaction())
                {
                    BlockTable table = (BlockTable)transactionManager.GetObject(database.BlockTableId, OpenMode.ForRead, false);
                    // Model space is opened only for reading, because this command changes
                    // nothing.
                    BlockTableRecord record = (BlockTableRecord)transactionManager.GetObject(table[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], OpenMode.ForRead, false);
                    table.Close();

                    foreach (ObjectId id in record)
                    {
                        DBObject obj = transactionManager.GetObject(id, OpenMode.ForRead);

                        // Entities that are not block references give null here and are skipped.
                        BlockReference BR = obj as BlockReference;
                        if (BR != null)
                        {

                            ObjectId btrID = BR.BlockTableRecord;
                            // The reference's BlockTableRecord id leads to its definition, which
                            // is needed only to get the block name.
                            BlockTableRecord btr = ((BlockTableRecord)transactionManager.GetObject(btrID, OpenMode.ForRead));
                            CommandLinePrompts.Message(string.Format("\nBlockname: {0}", btr.Name));
                            btr.Close();


                            // Every id yielded by the reference is opened. Only those that are
                            // AttributeReference objects are printed as tag and text.
                            foreach (ObjectId id2 in BR)
                            {
                                DBObject obj2 = transactionManager.GetObject(id2, OpenMode.ForRead);
                                using (obj2)
                                {
                                    AttributeReference AR = obj2 as AttributeReference;
                                    if (AR != null)
                                    {
                                        CommandLinePrompts.Message(string.Format("\n{0} - {1}", AR.Tag, AR.TextString));
                                        AR.Close();
                                    }
                                    obj2.Close();
                                }

                            }
                            BR.Close();
                        }

                        obj.Close();

                    }
                    record.Close();
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                CommandLinePrompts.Message("Fehler ist aufgetreten!");
            }
        }
    }
}
