using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoCADHost;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DaldaLia.Tests
{
    /// <summary>Runs the plug-in in the stand-in host as a user would: a drawing file, then typed lines.</summary>
    static class Cad
    {
        /// <summary>Two lines, numbered (7) and (8) in a new drawing.</summary>
        public const string TwoLines = "LINE 0,0,0 10,0,0\nLINE 0,-4,0 10,-4,0\n";

        /// <summary>The blocks Pfeil and Schild, Schild with the attribute definitions NR and TEXT.</summary>
        public const string Blocks = "BLOCK Pfeil\nBLOCK Schild\nATTDEF NR Nummer 0,0,0 1\nATTDEF TEXT Beschriftung 0,-1.5,0 0.5\n";

        public static string Run(string drawing, params string[] lines)
        {
            return Run(drawing, db => { }, lines);
        }

        /// <summary>Opens the drawing, lets build add to it through the API, then types the lines.</summary>
        public static string Run(string drawing, Action<Database> build, params string[] lines)
        {
            Open(drawing);
            build(Db);
            StringWriter output = new StringWriter();
            Host.Run(typeof(App).Assembly.Location, new StringReader(string.Join("\n", lines) + "\n"), output, true);
            return output.ToString();
        }

        public static void Open(string drawing)
        {
            Host.Open(drawing == null ? null : new StringReader(drawing));
        }

        public static Database Db { get { return Application.DocumentManager.MdiActiveDocument.Database; } }

        public static BlockTableRecord Block(string name)
        {
            return (BlockTableRecord)((BlockTable)Db.BlockTableId.Open(OpenMode.ForRead))[name].Open(OpenMode.ForRead);
        }

        /// <summary>The objects of that type in model space, in drawing order.</summary>
        public static List<T> Model<T>()
        {
            return Block(BlockTableRecord.ModelSpace).Select(id => id.Open(OpenMode.ForRead)).OfType<T>().ToList();
        }
    }
}
