using System.IO;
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
        public static string Run(string drawing, params string[] lines)
        {
            Host.Open(drawing == null ? null : new StringReader(drawing));
            StringWriter output = new StringWriter();
            Host.Run(typeof(App).Assembly.Location, new StringReader(string.Join("\n", lines) + "\n"), output, true);
            return output.ToString();
        }

        public static Database Db { get { return Application.DocumentManager.MdiActiveDocument.Database; } }
    }
}
