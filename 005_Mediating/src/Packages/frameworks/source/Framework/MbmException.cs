/*
 * Exception type that carries only a message, with no inner exception.
 */
using System;

namespace Calvalin.Mbm
{
    public class MbmException : Exception
    {
        public MbmException(string message) : base(message) {}
    }
}
