/*
 * Stand-in for the CAD program's ActiveX objects (Autodesk.AutoCAD.Interop): the document's
 * variables and the utility that prompts on the command line. InitializeUserInput sets bits and
 * keywords for that utility object's later prompts. A keyword, an empty line, or with bit 128 any
 * other text at GetPoint, GetDistance, GetInteger, GetReal or GetEntity raises "input is a keyword"
 * and GetInput() returns it; GetKeyword returns it.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Interop
{
    public class AcadApplication
    {
        public AcadDocument ActiveDocument { get { return new AcadDocument(Application.DocumentManager.MdiActiveDocument); } }
    }

    public class AcadDocument
    {
        readonly Document document;

        internal AcadDocument(Document document) { this.document = document; }

        /// <summary>Each read gives a new utility object.</summary>
        public AcadUtility Utility { get { return new AcadUtility(); } }

        public object GetVariable(string name) { return document.Database.Variables[name]; }
        public void SetVariable(string name, object value) { document.Database.Variables[name] = value; }
    }

    public class AcadUtility
    {
        const int InputIsKeyword = -2145320928;
        const int UserCancelled = -2147352567;
        const int AnyText = 128;

        int bits;
        string[] keywords = new string[0];
        string input = "";

        public void InitializeUserInput(int bits, string keywordList)
        {
            this.bits = bits;
            keywords = keywordList.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string GetInput() { return input; }

        public object GetPoint(object point, string prompt)
        {
            return Ask(prompt, text =>
            {
                string[] parts = text.Split(',');
                double[] coordinates = new double[3];
                for (int i = 0; i < parts.Length; i++)
                {
                    object number = i < 3 ? Number(parts[i]) : null;
                    if (number == null)
                        return null;
                    coordinates[i] = (double)number;
                }
                return parts.Length < 2 ? null : coordinates;
            }, "Ungültiger Punkt.");
        }

        public object GetDistance(object point, string prompt) { return Ask(prompt, Number, "Ungültige Zahl."); }

        public double GetReal(string prompt) { return (double)Ask(prompt, Number, "Ungültige Zahl."); }

        public int GetInteger(string prompt)
        {
            int value;
            return (int)Ask(prompt, text => int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? (object)value : null,
                "Ungültige Ganzzahl.");
        }

        public void GetEntity(out object pickedObject, out object pickedPoint, string prompt)
        {
            Entity entity = (Entity)Ask(prompt, CommandLine.Pick, CommandLine.NothingFound.Trim());
            pickedObject = new Common.AcadEntity(entity.ObjectId.OldId);
            Point3d point = entity.PickPoint;
            pickedPoint = new double[] { point.X, point.Y, point.Z };
        }

        public string GetKeyword(string prompt)
        {
            while (true)
            {
                string line = Read(prompt).Trim();
                string keyword = line == "" ? "" : Keyword(line);
                if (keyword != null)
                    return input = keyword;
                CommandLine.Out.Write("Ungültige Eingabe.\n");
            }
        }

        public string GetString(int hasSpaces, string prompt) { return input = Read(prompt); }

        static object Number(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? (object)value : null;
        }

        static string Read(string prompt)
        {
            string line = CommandLine.Read(prompt);
            if (line == null)
                throw new COMException("Abbruch durch den Benutzer.", UserCancelled);
            return line;
        }

        /// <summary>Reads until the answer parses; a keyword or an empty line raises "input is a keyword".</summary>
        object Ask(string prompt, Func<string, object> parse, string refusal)
        {
            while (true)
            {
                string line = Read(prompt).Trim();
                object value = line == "" ? null : parse(line);
                if (value != null)
                    return value;
                string keyword = line == "" ? "" : Keyword(line);
                if (keyword != null)
                {
                    input = keyword;
                    throw new COMException("Die Eingabe ist ein Schlüsselwort.", InputIsKeyword);
                }
                CommandLine.Out.Write(refusal + "\n");
            }
        }

        /// <summary>
        /// The keyword that the text names, ignoring case, as the whole word or as far as its
        /// capitals reach; with bit 128 any other text as typed; else null.
        /// </summary>
        string Keyword(string text)
        {
            foreach (string keyword in keywords)
            {
                int capitals = 0;
                while (capitals < keyword.Length && char.IsUpper(keyword[capitals]))
                    capitals++;
                if (keyword.StartsWith(text, StringComparison.OrdinalIgnoreCase) && text.Length >= (capitals > 0 ? capitals : keyword.Length))
                    return keyword;
            }
            return (bits & AnyText) != 0 ? text : null;
        }
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    public class AcadEntity
    {
        internal AcadEntity(long objectId) { ObjectID = objectId; }

        public long ObjectID { get; }
    }
}
