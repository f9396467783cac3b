/*
 * An 8-byte native handle with move semantics. MoveFrom hands the value to a non-null target and
 * zeroes the source so only one holder keeps it, and Release passes the handle to native code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct NativeHandle
	{
		private long m_value;

		[SpecialName]
		public unsafe static void MoveFrom(NativeHandle* target, NativeHandle* source)
		{
            if (target != null)
            {
				long handle = source->m_value;
				source->m_value = 0L;
				target->m_value = handle;
			} // IF !NULL
		}

		[SpecialName]
		public unsafe static void Release(NativeHandle* handle)
		{
			NativeMethods.DestroyNativeHandle(handle);
		}
	}
}
