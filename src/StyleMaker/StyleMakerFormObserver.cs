using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace StyleMaker {
/// <summary>
/// Layout only; the form keeps a pointer to it and nothing reads it.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct StyleMakerFormObserver
{
    private long padding;
}
}
