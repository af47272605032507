/*
 * Runs an interactive AutoCAD command that asks for an insertion point, a text position, a series
 * of integer readings and a direction keyword. It averages the readings, shifts the average by an
 * amount that depends on the direction and on which band the average falls in, and maps the result
 * to a concrete grade label. All of this happens in the constructor, which keeps its inputs and
 * results in instance fields. DrawPoint then reads those fields to draw a solid-filled circle and
 * an MText label, and any cancelled or failed prompt returns before anything is drawn.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using System.Collections;
using DaldaLia.ApplicationServices;
using DaldaLia.Utils;

namespace DaldaLia.Thingies
{
	/// <summary>
	/// Constructing an instance runs the whole command, so the object needs no further calls after
	/// construction.
	/// </summary>
	public class Betonpruefung
	{
		/// <summary>
		/// Radius of the marker circle in drawing units; the hatch fills exactly this circle.
		/// </summary>
		private const double Radius  = 1.0;
		/// <summary>
		/// Height of the MText label in drawing units.
		/// </summary>
		private const double TextSize = 2.0;

		private Point3d InsertPoint;
		/// <summary>
		/// Only the direction from InsertPoint to this point is used, to pick the side of the
		/// circle the label goes on; its distance is ignored.
		/// </summary>
		private Point3d TextPoint;
		private Int32 Rm;
		private Int32 RSumm;
		/// <summary>
		/// Holds the accepted readings as boxed Int32 values, in the order they were entered.
		/// </summary>
		private ArrayList R = new ArrayList();
		/// <summary>
		/// Reading counter, pre-incremented in the prompt so the first prompt reads "1.".
		/// </summary>
		private byte i = 0;
		/// <summary>
		/// Buffer passed by ref to GetInteger; each accepted value is copied into R before the next
		/// prompt.
		/// </summary>
		private Int32 tmpValue;
		private string Streuung = "";
		private string Betonguete = "";

		// ********************************************************************************
		// Constructors
		// *******************************************************************************

		public Betonpruefung()
		{
			// Any exception from the prompts or from the calculation ends up in the catch below,
			// which only prints a message.
			try
			{
				// Handle basepoint
				CommandLinePrompts promptingInput = new CommandLinePrompts();
				CommandLinePrompts.PromptResult GetBaseResult = promptingInput.GetPoint("Einsetzpunkt angeben", out InsertPoint);
				if (GetBaseResult != CommandLinePrompts.PromptResult.OK)
					return;

				// Handle Textpoint
				CommandLinePrompts.PromptResult GetTextPointsResult = promptingInput.GetPoint("\rTextlage angeben", out TextPoint);
				if (GetTextPointsResult != CommandLinePrompts.PromptResult.OK)
					return;

				// Handle Krafteingaben
				CommandLinePrompts.PromptResult	GetValueResult = CommandLinePrompts.PromptResult.Cancelled;
				CommandLinePrompts PromptValueInput = new CommandLinePrompts();
				// Readings are requested until the result is no longer OK. Cancelled aborts the
				// whole command, and any other result ends input while keeping the readings
				// already given.
				do
				{
					GetValueResult = PromptValueInput.GetInteger("\r" + ++i + ". Messwert eingeben", ref tmpValue);
					if (GetValueResult == CommandLinePrompts.PromptResult.Cancelled)
						return;
					if (GetValueResult == CommandLinePrompts.PromptResult.OK)
					{
						R.Add(tmpValue);
					}
				}
				while (GetValueResult == CommandLinePrompts.PromptResult.OK);

				// With no readings the command stops here, which also keeps the division by
				// R.Count below from running with a zero count.
				if (R.Count > 0)
				{
					foreach (Int32 value in R)
					{
						RSumm += value;
					}
				}
				else
				{
					return;
				}

				CommandLinePrompts PromptKeyWordInput = new CommandLinePrompts();
				// The branches further down compare against these exact keyword strings, so
				// changing a keyword here means changing its comparison as well.
				PromptKeyWordInput.KeyWordList					 = "Horrizontal Oben Unten Ben Nten";
				PromptKeyWordInput.UseKeyWordList				 = true;
				PromptKeyWordInput.DoPromptKeyWord			 = false;
				PromptKeyWordInput.KeyWordDefault				 = "Horrizontal";
				PromptKeyWordInput.UseKeyWordDefault		 = true;
				PromptKeyWordInput.DoPromptKeyWordDefault = true;
				PromptKeyWordInput.InitializeUserInput();
				string tmpString = "";
				CommandLinePrompts.PromptResult PR = PromptKeyWordInput.GetKeyword("\rSchlagrichtung, nach [Horrizontal/Oben/Unten/schräg oBen/schräg uNten]",ref tmpString);
				// Only a keyword answer continues; any other result leaves without drawing.
				if (PR != CommandLinePrompts.PromptResult.KeyWord)
					return;

				// Rechnung
				Rm = RSumm/R.Count;
				// Horizontal leaves the mean unchanged. Each other direction adds or subtracts a
				// fixed amount chosen by the band of the mean. For example, 31 with Oben falls in
				// 25 to 34 and becomes 26.
				if (tmpString == "Horrizontal")
				{
				}
				else if (tmpString == "Oben")
				{
					if (Rm < 25)
					{
						Rm -= 6;
					}
					else if (Rm >= 25 && Rm < 35)
					{
						Rm -= 5;
					}
					else if (Rm >= 35 && Rm < 45)
					{
						Rm -= 4;
					}
					else if (Rm >= 45 && Rm < 55)
					{
						Rm -= 3;
					}
					else
					{
						Rm -= 2;
					}
				}
				else if (tmpString == "Unten")
				{
					if (Rm < 25)
					{
						Rm += 3;
					}
					else if  (Rm >= 25 && Rm < 35)
					{
						Rm += 3;
					}
					else if  (Rm >= 35 && Rm < 45)
					{
						Rm += 2;
					}
					else if  (Rm >= 45 && Rm < 55)
					{
						Rm += 2;
					}
					else
					{
						Rm += 2;
					}
				}
				else if (tmpString == "Ben")
				{
					if (Rm < 25)
					{
						Rm -= 4;
					}
					else if  (Rm >= 25 && Rm < 35)
					{
						Rm -= 3;
					}
					else if  (Rm >= 35 && Rm < 45)
					{
						Rm -= 3;
					}
					else  if  (Rm >= 45 && Rm < 55)
					{
						Rm -= 2;
					}
					else
					{
						Rm -= 2;
					}
				}
				else if (tmpString == "Nten")
				{
					if (Rm < 25)
					{
						Rm += 2;
					}
					else  if  (Rm >= 25 && Rm < 35)
					{
						Rm += 2;
					}
					else  if  (Rm >= 35 && Rm < 45)
					{
						Rm += 2;
					}
					else  if  (Rm >= 45 && Rm < 55)
					{
						Rm += 1;
					}
					else
					{
						Rm += 1;
					}
				}

				// The suffix is picked by the adjusted mean in steps of 10 and is appended after
				// the grade in the MText contents.
				if (Rm < 20)
					Streuung = " %%p4\\A1;{\\H0.68x;\\S5^;}";
				else if (Rm < 30)
					Streuung = " %%p6";
				else if (Rm < 40)
					Streuung = " %%p6\\A1;{\\H0.68x;\\S5^;}";
				else if (Rm < 50)
					Streuung = " %%p7";
				else if (Rm < 60)
					Streuung = " %%p7\\A1;{\\H0.68x;\\S5^;}";
				else
					Streuung = " %%p8";

				// Grade thresholds run on the adjusted mean; the example value 26 lies in 25 to 29
				// and gives "C 20/25".
				if (Rm < 15)
					Betonguete = "ACHTUNG! Güte schlechter als C 12/15";
				else if (Rm < 20)
					Betonguete = "C 12/15";
				else if (Rm < 25)
					Betonguete = "C 16/20";
				else if (Rm < 30)
					Betonguete = "C 20/25";
				else if (Rm < 37)
					Betonguete = "C 25/30";
				else if (Rm < 45)
					Betonguete = "C 30/37";
				else if (Rm < 50)
					Betonguete = "C 35/45";
				else if (Rm < 55)
					Betonguete = "C 40/50";
				else if (Rm < 60)
					Betonguete = "C 45/55";
				else
					Betonguete = "C 50/60";

				CommandLinePrompts.Message(String.Format("\rSumme = {0}, berechneter Mittelwert Rm = {1}\nBetongüte = {2}", RSumm, Rm, Betonguete));

				// Punkte zeichnen
				DrawPoint();
			}
			catch (System.Exception)
			{
           CommandLinePrompts.Message("Fehler ist aufgetreten!");
			}
		}

		/// <summary>
		/// Adds the circle, its hatch and the label to paper space or model space, as decided by
		/// UtilsDb.IsPaperSpace, all in one transaction.
		/// </summary>
		private void DrawPoint()
		{
			Database acCurDb	 = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
			TransactionManager acTransMan = acCurDb.TransactionManager;
			Transaction acTrans = acTransMan.StartTransaction();

			Point3d Kote = new Point3d();

			try
			{
				// Get model or paperspace block table records.
				BlockTable acBlkTbl = (BlockTable)acTransMan.GetObject(acCurDb.BlockTableId, OpenMode.ForRead);
				BlockTableRecord acBlkTblRec = (BlockTableRecord)acTransMan.GetObject(UtilsDb.IsPaperSpace(acCurDb) ? acBlkTbl[BlockTableRecord.PaperSpace] : acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
				acBlkTbl.Close();

				// Circle
				Circle acCir = new Circle(InsertPoint, UtilsGe.kZAxis, Radius);
				// The circle has to be appended and registered with the transaction before its
				// ObjectId can serve as the hatch boundary below.
				acBlkTblRec.AppendEntity(acCir);
				acTransMan.AddNewlyCreatedDBObject(acCir, true);

				// Hatchpattern
				Hatch acHat = new Hatch();
				acHat.Associative = true;
				// Boundary
				ObjectIdCollection acOIDCollection = new ObjectIdCollection();
				acOIDCollection.Add(acCir.ObjectId);
				// Add boundary
				acHat.AppendLoop((int)HatchLoopTypes.External, acOIDCollection);
				// set pattern
				acHat.SetHatchPattern(HatchPatternType.PreDefined, "SOLID");
				// Add to Model/paperspace
				acBlkTblRec.AppendEntity(acHat);
				acTransMan.AddNewlyCreatedDBObject(acHat,true);

				// Text
				MText acMText = new MText();
				acMText.SetContents(Betonguete + Streuung);

				double deltaX = TextPoint.X-InsertPoint.X;
				double deltaY = TextPoint.Y-InsertPoint.Y;

				// The label goes on the dominant axis of the direction, 1.5 units from the centre,
				// anchored so it extends away from the circle. For example, a delta of (10, 3)
				// gives Kote = Insert + (1.5, 0) with MiddleLeft.
				if (System.Math.Abs(deltaX) > System.Math.Abs(deltaY))
				{
					Kote.Set(InsertPoint.X + 1.5 * System.Math.Sign(deltaX), InsertPoint.Y, InsertPoint.Z);
					switch (System.Math.Sign(deltaX))
					{
						case 1 :
							acMText.Attachment = AttachmentPoint.MiddleLeft;
							break;
						case -1 :
							acMText.Attachment = AttachmentPoint.MiddleRight;
							break;
					}
				}
				else
				{
					// If both deltas are zero, Sign returns 0, so Kote equals InsertPoint and no
					// switch case changes the attachment.
					Kote.Set(InsertPoint.X, InsertPoint.Y + 1.5 * System.Math.Sign(deltaY), InsertPoint.Z);
					switch (System.Math.Sign(deltaY))
					{
						case 1 :
							acMText.Attachment = AttachmentPoint.BottomCenter;
							break;
						case -1 :
							acMText.Attachment = AttachmentPoint.TopCenter;
							break;
					}
				}

				acMText.Location = Kote;
				acMText.TextHeight = TextSize;
				acBlkTblRec.AppendEntity(acMText);
				acTransMan.AddNewlyCreatedDBObject(acMText, true);

				// Only a completed Commit keeps the new entities; if an exception occurs earlier,
				// disposing the uncommitted transaction in finally drops them.
				acTrans.Commit();

				// Close the objects
				acBlkTblRec.Close();
				acHat.Close();
				acCir.Close();
				acMText.Close();
			}
			catch
			{
				CommandLinePrompts.Message("Fehler ist aufgetreten!");
			}
			finally
			{
				acTrans.Dispose();
			}
		}
	}
}
