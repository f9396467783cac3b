/*
 * Opaque eight-byte value type whose size and field order are fixed by StructLayout.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace c {
    // c.LoadingStateCallback
    [ StructLayout( LayoutKind.Sequential, Size=8 ), NativeCppClass ]
    internal struct LoadingStateCallback {

        /// <summary>
        /// This single long fills exactly the declared eight bytes.
        /// </summary>
        private long storage;

    } // LoadingStateCallback

} // c
