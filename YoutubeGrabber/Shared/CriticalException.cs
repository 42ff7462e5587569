using System;

namespace ClipExtractor.Shared.Exceptions
{
    /// <summary>
    /// An error the program cannot go on after: Program's handler shows it and ends the program.
    /// </summary>
    public class CriticalException : Exception
    {
        public CriticalException(string message)
            : base(message)
        {
        }
    }
}
