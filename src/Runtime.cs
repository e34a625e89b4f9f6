using System;
using System.Runtime.InteropServices;

namespace CYVIREN
{
    /// <summary>
    ///   A class for... well.. runtime for the accessory.
    ///    - Does nothing really. It contains no functions, methods or other
    ///      members or props that have to do with explorer restarting.
    /// </summary>
    [ComVisible(true)]
    [Guid("0237CB21-9E21-449D-A556-59C873846EAC")]
    public class Runtime
    {
        /// <summary>
        /// Static, so all instances share it; null until assigned, and internal keeps it hidden
        /// from COM.
        /// </summary>
        internal static byte[] DataBuffer;

        /// <summary>
        /// COM can create the class only through this public parameterless constructor.
        /// </summary>
        public Runtime()
        {
        }
    }
}
