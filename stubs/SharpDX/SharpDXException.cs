// Stand-in for SharpDX (DirectX wrapper used by the chart renderer), outside code that is not available here.
// Only the exception type the program catches.
using System;

namespace SharpDX
{
    /// <summary>
    /// Error of the DirectX renderer (stand-in).
    /// </summary>
    public class SharpDXException : Exception
    {
        public SharpDXException(string message) : base(message)
        {
        }
    }
}
