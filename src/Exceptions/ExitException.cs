/*
 * An exception with a fixed message whose IsExit property always returns true.
 */
namespace Shortcuts.Exceptions
{
    using System;

    public class ExitException : Exception
    {
        public ExitException() : base("Expect to exit.") { }


        public bool IsExit { get { return true; } }
    }
}
