/*
 * Shows the modal MeasureDivideForm and reports an OK result on the command line. The finally
 * block always writes the end message, even when an exception is rethrown.
 */
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;


using DaldaLia.ApplicationServices;
using System.Windows.Forms;

namespace DaldaLia.ExtendedCommands
{
    public class MeasureDivide
    {
        public static void MeasureDivideCommand()
        {
            
            try
            {
                MeasureDivideForm MeasureDivideWindow = new MeasureDivideForm();
                MeasureDivideWindow.ShowDialog();

                if (MeasureDivideWindow.DialogResult == DialogResult.OK)
                {
                    // The message includes DialogResult's string form, which is OK on this branch.
                    CommandLinePrompts.Message("\nSie haben sich für " + MeasureDivideWindow.DialogResult + " entschieden!"); 
                }
                // Reached only when ShowDialog and the result check do not throw.
                MeasureDivideWindow.Dispose();

            }
            catch (System.Exception)
            {
                // Rethrows unchanged, so the only effect of the try is the finally message.
                throw;
            }
            finally
            {
                CommandLinePrompts.Message("\nMessenTeilen - ENDE");
            }
        }
    }
}
