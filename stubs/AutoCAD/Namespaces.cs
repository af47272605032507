/*
 * Stand-in: the plug-in imports this namespace of the CAD program's API but calls nothing in
 * it; it holds one empty type so that the namespace exists.
 */
namespace Autodesk.AutoCAD.Colors
{
    internal static class Imported
    {
    }
}
