/*
 * Stand-in for the CAD program's runtime types (Autodesk.AutoCAD.Runtime): what the host needs to
 * load the plug-in and find its commands, and the exception the drawing throws.
 */
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DaldaLia.Tests")]

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>The host creates each class that implements it and calls Initialize on loading, Terminate at the end.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
    }

    /// <summary>Marks a method as the command of that name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) : this(globalName, CommandFlags.Modal)
        {
        }

        public CommandMethodAttribute(string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
            Flags = flags;
        }

        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    /// <summary>What the drawing throws for an invalid object number or an impossible request.</summary>
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }
    }
}
