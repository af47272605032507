/*
 * Draws slope hatch lines between two picked curves, with all the work done in the constructor. It
 * asks for a top edge, a bottom edge, a spacing, and the long and short line lengths in percent,
 * then steps along the top edge. At each step it casts a construction line at right angles to the
 * top edge and keeps the intersection with the bottom edge nearest the top point. It then adds a
 * line between the two points, scaled about the top point, alternating long and short. The fields
 * db, tm and tr must be set from the first pick before SetCurve runs, because SetCurve opens the
 * curves in tr, which stays open until the command ends.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using DaldaLia.Utils;
using DaldaLia.ApplicationServices;
using DaldaLia.Properties;

namespace DaldaLia.ExtendedCommands
{
	/// <summary>
	/// Summary description for Boeschung2.
	/// </summary>
	public class Boeschung2
	{
		/// <summary>
		/// Database, transaction manager and current transaction, shared by the constructor,
		/// SetCurve and DrawObjects; the constructor and DrawObjects assign tr.
		/// </summary>
		Database db;
		TransactionManager tm;
		Transaction tr;
		
		/// <summary>
		/// Top edge and bottom edge curves; null when the picked object is not a curve.
		/// </summary>
		Curve CurveObj1;
		Curve CurveObj2;
		
		/// <summary>
		/// Spacing along the top edge, followed by the long and short line lengths as a percent of
		/// the top-to-bottom distance.
		/// </summary>
		double Dist;
		double LengthLong;
		double LengthShort;

		public Boeschung2()
		{
			try
			{
				Point3d objPickedPoint;
				Point3d p2;
				ObjectId ObjID;

                CommandLinePrompts objGetEntity = new CommandLinePrompts();
                CommandLinePrompts.PromptResult rslt = objGetEntity.GetEntity(out ObjID, out objPickedPoint, "Oberkante zeigen");
				db = ObjID.Database;
				tm = db.TransactionManager;
				tr = tm.StartTransaction();
				CurveObj1 = SetCurve( ObjID ); 
				if ( rslt != CommandLinePrompts.PromptResult.OK || CurveObj1 == null ) return;

                CommandLinePrompts objGetEntity1 = new CommandLinePrompts();
                CommandLinePrompts.PromptResult rslt1 = objGetEntity1.GetEntity(out ObjID, out p2, "\rUnterkante zeigen");
				CurveObj2 = SetCurve( ObjID ); 
				if ( rslt1 != CommandLinePrompts.PromptResult.OK || CurveObj2 == null ) return;
				
                CommandLinePrompts objGetDist = new CommandLinePrompts();
				do 
				{
					// Asks again until the spacing is positive; any result other than OK cancels
					// the command.
					rslt = objGetDist.GetDistance( "\rAbstand zeigen" , ref Dist );
					if ( rslt != CommandLinePrompts.PromptResult.OK ) return;
					if ( Dist <= 0 ) 
					{
						Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message(string.Format("\rFalsche Eingabe \"{0}\", Abstand muß größer als 0 sein!\n", Dist));
                    }
				}
				while( Dist <= 0 ); 

                CommandLinePrompts GetLengthLong = new CommandLinePrompts();

				do 
				{
					rslt = GetLengthLong.GetDouble("\rLänge der langen Böschungslinien in % <100>", ref LengthLong);
					// A None result takes the default of 100 percent.
					if ( rslt == CommandLinePrompts.PromptResult.None ) LengthLong = 100;
					else if ( rslt != CommandLinePrompts.PromptResult.OK ) return;
					if ( LengthLong <= 0 ) 
					{
						Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message(string.Format("\rFalsche Eingabe \"{0}\", Länge muß größer als 0 sein!\n", LengthLong));
                    }
				}
				while( LengthLong <= 0 ); 

                CommandLinePrompts GetLengthShort = new CommandLinePrompts();

				do 
				{
					// The default shown in the prompt is half the long length, so long 100 gives
					// short 50, and a None result restores that value.
					LengthShort = LengthLong / 2;

					rslt = GetLengthShort.GetDouble( String.Format( "\rLänge der kurzen Böschungslinien in % <{0}>",LengthShort), ref LengthShort );
					if ( rslt == CommandLinePrompts.PromptResult.None ) LengthShort = LengthLong / 2;
					else if ( rslt != CommandLinePrompts.PromptResult.OK ) return;
					if ( LengthShort <= 0 ) 
					{
						Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message(string.Format("\rFalsche Eingabe \"{0}\", Länge muß größer als 0 sein!\n", LengthShort));
					}
				}
				while( LengthShort <= 0 ); 

				double DistLimit;				
				double CurrentDist;

				Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message(string.Format("\rKurze Linien = {0}%\nLange Linien = {1}%",LengthShort, LengthLong));
				
				// Marks start one spacing in from the start of the top edge and stop before its
				// full length; for length 10 and spacing 3 they fall at 3, 6 and 9, and none at 0
				// or 10.
				CurrentDist = Dist;
				DistLimit = CurveObj1.GetDistanceAtParameter(CurveObj1.EndParam);
				
				DBObjectCollection LinesCollection = new DBObjectCollection();
				ObjectIdCollection LinesIDCollection = new ObjectIdCollection();

				BlockTable bt;
				BlockTableRecord btr;
				bt = (BlockTable) tm.GetObject( db.BlockTableId, OpenMode.ForRead, false );
				// New lines go to paper space when IsPaperSpace reports it, otherwise to model
				// space.
				btr = (BlockTableRecord) tm.GetObject( UtilsDb.IsPaperSpace(db) ? bt[BlockTableRecord.PaperSpace] : bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite, false);

				bool IsLong;
				IsLong = true;

				do 
				{
					Point3d NewPoint1;
					Point3d NewPoint2 = new Point3d();

					NewPoint1 = CurveObj1.GetPointAtDist( CurrentDist );

					Vector3d vecD1;
					vecD1 = CurveObj1.GetFirstDerivative( NewPoint1);

					Xline xline1 = new Xline();
					// Turns the tangent 90 degrees clockwise in the XY plane, so tangent (1,0,0)
					// gives direction (0,-1,0) and the construction line crosses the top edge at a
					// right angle; the Z part is kept as is.
					xline1.UnitDir = new Vector3d( vecD1.Y, vecD1.X*-1, vecD1.Z);
					xline1.BasePoint = NewPoint1;

					Point3dCollection IntersectPts = new Point3dCollection();

					// OnBothOperands keeps only points that lie on the bottom curve itself; with
					// no hit the step draws nothing and IsLong is not flipped.
					xline1.IntersectWith( CurveObj2, Intersect.OnBothOperands, IntersectPts , 0 , 0);
					xline1.Dispose();

					if ( IntersectPts.Count > 0 )
					{
						double BaseDist;
						int TmpCounter;
						BaseDist = 0;
						TmpCounter = 0;

						// Keeps the intersection closest to the top point, so a bottom edge
						// crossed several times yields its nearest crossing.
						foreach( Point3d Ipt in IntersectPts )
						{
							if ( TmpCounter == 0 )
							{
								BaseDist = NewPoint1.DistanceTo( Ipt );
								NewPoint2 = Ipt;
								TmpCounter ++;
							}
							else
							{
								if ( NewPoint1.DistanceTo( Ipt ) < BaseDist )
								{
									BaseDist = NewPoint1.DistanceTo( Ipt );
									NewPoint2 = Ipt;
								}
							}
						}
						Line tmpline = new Line(NewPoint1 , NewPoint2);

						double skfak;
						Matrix3d matscale; 
						
						// Turns the percent into a factor applied about the top point, so the line
						// keeps its start on the top edge; 50 percent of a 4 unit line leaves 2
						// units measured from the top edge.
						if ( IsLong )	skfak = LengthLong * 0.01;
						else skfak = LengthShort * 0.01;

						matscale = new Matrix3d ();
						matscale.SetToScaling(skfak,NewPoint1);  
						// Skalierung der Achse	
				
						if ( skfak != 1 ) tmpline.TransformBy(matscale);
						
						// IsLong inventieren
						IsLong = IsLong ? false : true;

						btr.AppendEntity( tmpline );
						tm.AddNewlyCreatedDBObject( tmpline, true );
					}
					CurrentDist = CurrentDist + Dist;
				} 
				while( CurrentDist < DistLimit);
				
				tr.Commit();
				tm.Dispose();
			}
			catch(Exception)
			{
				Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message("\nFehler ist aufgetreten!");
			}
			finally
			{
				if ( tr != null ) tr.Dispose();
			}
		}
		/// <summary>
		/// Opens the object read-only in tr and returns it as a Curve, or null when it is not a
		/// curve or cannot be opened.
		/// </summary>
		private Curve SetCurve( ObjectId ObjID )
		{
			try 
			{	
				Entity ent=(Entity)tm.GetObject(ObjID,OpenMode.ForRead);
				return ent as Curve;
			}
			catch 
			{ 
				return null; 
			}
		}
		/// <summary>
		/// Appends every entity in ents to paper or model space, chosen as in the constructor,
		/// inside one transaction, printing a message before and after the loop.
		/// </summary>
		public void DrawObjects(DBObjectCollection ents)
		{
			using ( tr = tm.StartTransaction() )
			{
				BlockTable bt;
				BlockTableRecord btr;
				bt = (BlockTable) tm.GetObject( db.BlockTableId, OpenMode.ForRead, false );
				btr = (BlockTableRecord) tm.GetObject( UtilsDb.IsPaperSpace(db) ? bt[BlockTableRecord.PaperSpace]:bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite, false );

				Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message(string.Format("\n\rHier bin ich vor den Objekten"));
				foreach(Entity ent in ents)
				{
					btr.AppendEntity( ent );
					tm.AddNewlyCreatedDBObject( ent, true );
				}
				Autodesk.AutoCAD.ApplicationServices.CommandLinePrompts.Message(string.Format("\n\rHier bin ich nach den Objekten"));
				tr.Commit();
			}
		}

	}
}
