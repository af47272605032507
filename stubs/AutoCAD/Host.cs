/*
 * Stand-in for the CAD program itself: `mono AutoCAD.exe <path of DaldaLia.dll> [drawing file]`.
 * It opens a new drawing or reads the drawing file, loads the plug-in as NETLOAD does, then reads
 * command names at `Befehl: ` until the end of input, and calls Terminate. After reading the file
 * and after each command it lists each object that became part of the drawing since.
 *
 * Drawing file, one entry a line, # starts a comment:
 *   LINE x1,y1,z1 x2,y2,z2            a line in model space
 *   BLOCK name                         a block definition with origin 0,0,0
 *   ATTDEF tag prompt x,y,z height     an attribute definition in the last BLOCK
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace AutoCADHost
{
    public static class Host
    {
        static long listed;
        static string pluginFolder;

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Aufruf: mono AutoCAD.exe <Pfad von DaldaLia.dll> [Zeichnungsdatei]");
                return 2;
            }
            Encoding utf8 = new UTF8Encoding(false);
            TextWriter output = new StreamWriter(Console.OpenStandardOutput(), utf8) { AutoFlush = true };
            TextReader input = new StreamReader(Console.OpenStandardInput(), utf8);
            using (TextReader drawing = args.Length > 1 ? File.OpenText(args[1]) : null)
                Open(drawing);
            Run(args[0], input, output, Console.IsInputRedirected);
            return 0;
        }

        /// <summary>Makes a new drawing the active one, with what the drawing file holds, if one is given.</summary>
        public static Document Open(TextReader drawing)
        {
            Document document = new Document();
            Application.DocumentManager.MdiActiveDocument = document;
            listed = document.Database.LastNumber;
            Database db = document.Database;
            BlockTable blockTable = (BlockTable)db.GetObject(db.BlockTableId);
            BlockTableRecord block = null;
            string line;
            for (int number = 1; drawing != null && (line = drawing.ReadLine()) != null; number++)
            {
                string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 3 && words[0] == "LINE")
                    ((BlockTableRecord)db.GetObject(blockTable[BlockTableRecord.ModelSpace])).AppendEntity(new Line(Point(words[1]), Point(words[2])));
                else if (words.Length == 2 && words[0] == "BLOCK")
                    blockTable.Add(block = new BlockTableRecord { Name = words[1] });
                else if (words.Length == 5 && words[0] == "ATTDEF" && block != null)
                    block.AppendEntity(new AttributeDefinition
                    {
                        Tag = words[1], Prompt = words[2], Position = Point(words[3]),
                        Height = double.Parse(words[4], CultureInfo.InvariantCulture),
                    });
                else if (words.Length > 0)
                    throw new FormatException("Zeichnungsdatei, Zeile " + number + ": " + line);
            }
            return document;
        }

        static Point3d Point(string text)
        {
            double[] xyz = text.Split(',').Select(t => double.Parse(t, CultureInfo.InvariantCulture)).ToArray();
            return new Point3d(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0);
        }

        /// <summary>Loads the plug-in into the active drawing and runs the commands read from input.</summary>
        public static void Run(string pluginPath, TextReader input, TextWriter output, bool echo)
        {
            CommandLine.In = input;
            CommandLine.Out = output;
            CommandLine.Echo = echo;
            pluginFolder = Path.GetDirectoryName(Path.GetFullPath(pluginPath));
            AppDomain.CurrentDomain.AssemblyResolve += Resolve;
            Assembly plugin = Assembly.LoadFrom(pluginPath);
            List<IExtensionApplication> applications = plugin.GetTypes()
                .Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IExtensionApplication)Activator.CreateInstance(t)).ToList();
            applications.ForEach(a => a.Initialize());
            Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (MethodInfo method in plugin.GetTypes().SelectMany(t => t.GetMethods()))
                foreach (CommandMethodAttribute command in method.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                    commands[command.GlobalName] = method;
            Dictionary<Type, object> instances = new Dictionary<Type, object>();
            ListNewObjects();
            while (true)
            {
                output.Write("\nBefehl: ");
                string line = input.ReadLine();
                if (line == null)
                    break;
                if (echo)
                    output.WriteLine(line);
                if (line.Trim() == "" || line.IndexOf('\u001b') >= 0)
                    continue;
                MethodInfo method;
                if (!commands.TryGetValue(line.Trim(), out method))
                {
                    output.Write("Unbekannter Befehl \"" + line.Trim() + "\".\n");
                    continue;
                }
                try
                {
                    object instance = null;
                    if (!method.IsStatic && !instances.TryGetValue(method.DeclaringType, out instance))
                        instances[method.DeclaringType] = instance = Activator.CreateInstance(method.DeclaringType);
                    method.Invoke(instance, null);
                }
                catch (TargetInvocationException e)
                {
                    output.Write("\nAusnahme: " + e.InnerException.GetType().FullName + ": " + e.InnerException.Message + "\n");
                }
                ListNewObjects();
            }
            output.Write("\n");
            applications.ForEach(a => a.Terminate());
            AppDomain.CurrentDomain.AssemblyResolve -= Resolve;
        }

        /// <summary>The host's own API for the plug-in, and what lies beside the plug-in, as NETLOAD finds them.</summary>
        static Assembly Resolve(object sender, ResolveEventArgs args)
        {
            string name = new AssemblyName(args.Name).Name;
            string path = Path.Combine(pluginFolder, name + ".dll");
            return name == typeof(Host).Assembly.GetName().Name ? typeof(Host).Assembly : File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }

        /// <summary>One line for each object that became part of the drawing since the last listing.</summary>
        static void ListNewObjects()
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            for (; listed < db.LastNumber; listed++)
            {
                DBObject obj = db.Find(listed + 1);
                Entity entity = obj as Entity;
                CommandLine.Out.Write("\n" + obj.ObjectId + " " + obj.GetType().Name + " " + obj.Describe()
                    + (entity != null && entity.ColorIndex != 256 ? " Farbe " + entity.ColorIndex : ""));
            }
        }
    }
}
