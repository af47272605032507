/*
 * Prints a start-up notice to the command line when the host loads the add-in; unloading does
 * nothing.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using DaldaLia.ExtendedCommands;
using DaldaLia.Utils;

namespace DaldaLia {
    public class App: IExtensionApplication {
        public void Initialize() {
            CommandLinePrompts.Message($"\nSoltaTec's Tools werden geladen ...");
        }
        public void Terminate() {
        }
    }
}
