/*
 * Stand-in: the plug-in imports these namespaces of the CAD program's API but calls nothing in
 * them; each holds one empty type so that the namespace exists.
 */
namespace Autodesk.AutoCAD.EditorInput
{
    internal static class Imported
    {
    }
}

namespace Autodesk.AutoCAD.Colors
{
    internal static class Imported
    {
    }
}
