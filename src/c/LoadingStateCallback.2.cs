using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace c {
/// <summary>
/// Layout only; native type body stays hidden from managed code.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct LoadingStateCallback
{
    /// <summary>
    /// Reserves the eight bytes so size matches native.
    /// </summary>
    private long padding;
}
};
