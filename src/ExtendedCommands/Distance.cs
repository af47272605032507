/*
 * Measures the distance along a picked curve between two picked points. Both points are projected
 * onto the curve without extending it. The result is the absolute difference of their lengths from
 * the curve start, printed to the drawing's linear precision. The keyword at the second prompt
 * returns to the first point, while an OK second pick ends the command after one result. SetCurve
 * fills db, tm and CurveEnt, which everything after it relies on, and opens the transaction tr that
 * keeps the curve open until the command ends.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DaldaLia.Utils;
using DaldaLia.ApplicationServices;

using System;
using System.Threading;
using System.Globalization;

namespace DaldaLia.ExtendedCommands
{
	/// <summary>
	/// Summary description for Distance.
	/// </summary>
	public class Distance
	{
		Database db;
		TransactionManager tm;
		Transaction tr;
		
		Curve CurveEnt;
		
		double DistFP;
		double DistSP;
		double Dist;
		
		string DistFPPrompt;
		string DistPrompt;

		/// <summary>
		/// Linear unit precision of the active drawing, read once and used as the number of
		/// decimals.
		/// </summary>
		int Luprec;

		public Distance()
		{
			Luprec = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.Luprec;
			CultureInfo HostCulture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Point3d PickedPoint;

				ObjectId ObjID;

                CommandLinePrompts objGetEntity = new CommandLinePrompts();
                CommandLinePrompts.PromptResult rslt = objGetEntity.GetEntity(out ObjID, out PickedPoint, "Objekt zeigen");
				
				if ( rslt != CommandLinePrompts.PromptResult.OK ) return;
				if (!SetCurve( ObjID )) return;

				Point3d FirstPoint;
				
                CommandLinePrompts GetFirstPoint = new CommandLinePrompts();

				Point3d SecondPoint;
                CommandLinePrompts GetSecondPoint = new CommandLinePrompts();
				// The second point prompt accepts the keyword Ersten, which is also its default;
				// that answer returns KeyWord and repeats the loop from the first point.
				GetSecondPoint.KeyWordList = "Ersten";
				GetSecondPoint.UseKeyWordList = true;
				GetSecondPoint.DoPromptKeyWord = false;
				GetSecondPoint.KeyWordDefault = "Ersten";
				GetSecondPoint.UseKeyWordDefault = true;
				GetSecondPoint.DoPromptKeyWordDefault = false;
				GetSecondPoint.InitializeUserInput();

				CommandLinePrompts.PromptResult rslt2;
				do
				{
					rslt = GetFirstPoint.GetPoint( "Ersten Punkt angeben",out FirstPoint);
					if (rslt != CommandLinePrompts.PromptResult.OK) return;
					
					// The en-US culture makes formatted numbers use a period as decimal separator;
					// with Luprec 2, 12.3456 prints as "12.35". The host's culture is restored at the end.
					Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
					DistFP = GetDistanceAtPoint( FirstPoint );
					DistFPPrompt = DistFP.ToString("F"+Luprec.ToString());
                    // The first point projected onto the curve, converted to UCS, becomes the
                    // anchor for the second prompt.
                    Point3d TmpAnchor = CurveEnt.GetClosestPointTo(FirstPoint, false);
                    UtilsDb.WcsToUcs(ref TmpAnchor);
					rslt2 = GetSecondPoint.GetPoint( TmpAnchor, String.Format( "\rErster Punkt bei {0}\nZweiten Punkt angeben oder <Ersten> Punkt ändern" , DistFPPrompt), out SecondPoint);

					if(rslt2 == CommandLinePrompts.PromptResult.OK) 
					{
						DistSP = GetDistanceAtPoint( SecondPoint );
						// Abs makes the result independent of pick order, so distances 8 and 3
						// give 5 either way.
						Dist = Math.Abs(DistSP - DistFP);
						DistPrompt = Dist.ToString("F"+Luprec.ToString());
                        Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message(String.Format("\rAbstand = {0}", DistPrompt));
					}					
				}
				while (rslt2 == CommandLinePrompts.PromptResult.KeyWord); 

				tm.Dispose();				
			}
			catch(Exception )
			{			
				Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message("\nFehler ist aufgetreten!");
			}
			finally
			{
				if ( tr != null ) tr.Dispose();
				Thread.CurrentThread.CurrentCulture = HostCulture;
			}
					
		}
		/// <summary>
		/// Returns false when the object is not a curve or cannot be opened; tr stays open.
		/// </summary>
		private bool SetCurve( ObjectId ObjID )
		{
			try 
			{	
				db = ObjID.Database;
				tm = db.TransactionManager;
				tr = tm.StartTransaction();
				Entity ent=(Entity)tm.GetObject(ObjID,OpenMode.ForRead);

				CurveEnt = ent as Curve;
				if ( CurveEnt == null ) 
				{
					tm.Dispose(); 
					return false;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Projects the point onto the curve without extension and returns the length along the
		/// curve from its start to that projection.
		/// </summary>
		private double GetDistanceAtPoint(Point3d PickedPoint)
		{
			Point3d AnchorPoint = CurveEnt.GetClosestPointTo(PickedPoint,false);
			return CurveEnt.GetDistAtPoint( AnchorPoint );
		}
	}
}
