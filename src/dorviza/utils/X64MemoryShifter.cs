using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace dorviza.utils {
/// <summary>
/// Layout only: 72 bytes, as many as NativeMethods.Delete frees for it.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct X64MemoryShifter
{
    private long padding;
}
}
