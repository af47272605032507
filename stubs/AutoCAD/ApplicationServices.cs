/*
 * Stand-in for the CAD program's application services (Autodesk.AutoCAD.ApplicationServices): the
 * active document, its editor (Autodesk.AutoCAD.EditorInput) and the host's own command line
 * (CommandLinePrompts), with the members the plug-in calls. The command line reads one answer a line; a line holding Esc, or the
 * end of input, cancels.
 */
using System;
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>The ActiveX application object (Autodesk.AutoCAD.Interop.AcadApplication).</summary>
        public static object AcadApplication { get; } = new Interop.AcadApplication();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; internal set; }
    }

    public class Document
    {
        internal Document()
        {
            Database = new Database();
            Editor = new Editor(Database);
        }

        public Database Database { get; }
        public Editor Editor { get; }
    }

    /// <summary>The host's own prompts: they answer Cancel where the user cancels.</summary>
    public class CommandLinePrompts
    {
        public enum PromptResult
        {
            Cancel,
            OK,
        }

        public static void Message(string text)
        {
            CommandLine.Out.Write(text);
        }

        public static PromptResult GetString(ref string result, string prompt, bool allowSpaces)
        {
            string line = CommandLine.Read(prompt);
            if (line == null)
                return PromptResult.Cancel;
            result = line;
            return PromptResult.OK;
        }

        /// <summary>Reads object numbers separated by spaces; an empty line selects nothing.</summary>
        public static PromptResult Select(ref ObjectIdCollection ids)
        {
            while (true)
            {
                string line = CommandLine.Read("Objekte wählen: ");
                if (line == null)
                    return PromptResult.Cancel;
                string[] numbers = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                ObjectIdCollection picked = new ObjectIdCollection();
                foreach (string number in numbers)
                {
                    Entity entity = CommandLine.Pick(number);
                    if (entity != null)
                        picked.Add(entity.ObjectId);
                }
                if (picked.Count == numbers.Length)
                {
                    ids = picked;
                    return PromptResult.OK;
                }
                Message(CommandLine.NothingFound);
            }
        }
    }

    /// <summary>The host's command line: where prompts are written and answers read.</summary>
    internal static class CommandLine
    {
        internal const string NothingFound = "Kein Objekt gefunden.\n";

        internal static TextReader In = Console.In;
        internal static TextWriter Out = Console.Out;

        /// <summary>Writes each answer after its prompt, where the input is not typed on a terminal.</summary>
        internal static bool Echo;

        /// <summary>Writes the prompt and reads one answer; null at the end of input or for a line holding Esc.</summary>
        internal static string Read(string prompt)
        {
            Out.Write(prompt);
            string line = In.ReadLine();
            if (Echo && line != null)
                Out.WriteLine(line);
            return line == null || line.IndexOf('\u001b') >= 0 ? null : line;
        }

        /// <summary>The entity of the active drawing that a number such as 7 or (7) names, or null.</summary>
        internal static Entity Pick(string text)
        {
            long number;
            if (!long.TryParse(text.Trim().TrimStart('(').TrimEnd(')'), NumberStyles.None, CultureInfo.InvariantCulture, out number))
                return null;
            return HostApplicationServices.WorkingDatabase.Find(number) as Entity;
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        readonly Database database;

        internal Editor(Database database) { this.database = database; }

        /// <summary>The stand-in has no floating viewports: the current viewport is the paper-space one.</summary>
        public ObjectId CurrentViewportObjectId { get { return database.PaperSpaceVportId; } }
    }
}
