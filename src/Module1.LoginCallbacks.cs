/*
 * Pointer-level helpers for callback holders, allocation, cursors, message boxes and a lazily
 * created service, all working on raw pointers to structures with a native layout. Most holder
 * types keep one owned pointer in their first pointer-size slot. Init helpers store into that
 * slot, Take and move helpers read it and null the source so only one holder keeps it, and
 * Exchange helpers swap it and hand back the old value. Allocation picks a route by byte count,
 * and memory goes back through delete with a fixed size per type, either from a Destroy helper
 * when its dealloc flag is set or from a guard release when the guard still holds a block. Many
 * members only return their argument or do nothing, so calls can be chained without side effects.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Placement form: returns _Where unchanged and allocates nothing, so size and the tag are
	/// ignored. The caller must already own at least size bytes at _Where.
	/// </summary>
	internal unsafe static void* PlacementAllocate(ulong size, void* _Where, z.__clr_placement_new_t placement)
	{
		return _Where;
	}

	/// <summary>
	/// Release for the placement form does nothing, because the storage at _Where was never
	/// allocated here and stays with whoever supplied it.
	/// </summary>
	internal unsafe static void delete(void* block, void* _Where, z.__clr_placement_new_t placement)
	{
	}

	internal static long GetMaxLongValue()
	{
		return long.MaxValue;
	}

	/// <summary>
	/// Same as PlacementAllocate without the tag: the address comes back as given and _Size is not
	/// checked.
	/// </summary>
	internal unsafe static void* PlaceAtRaw(ulong _Size, void* _Where)
	{
		return _Where;
	}

	internal unsafe static void DestroyExceptionPtr(std.exception_ptr* self)
	{
		__ExceptionPtrDestroy(self);
	}

	/// <summary>
	/// Copies _Rhs into self via __ExceptionPtrCopy and returns self, so assignments can be chained
	/// as a = b = c.
	/// </summary>
	[SpecialName]
	internal unsafe static std.exception_ptr* AssignExceptionPtr(std.exception_ptr* self, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(self, _Rhs);
		return self;
	}

	internal unsafe static void* AllocateBytes(ulong _Bytes)
	{
		return @new(_Bytes);
	}

	/// <summary>
	/// These container-base hooks keep no state, so init, move and allocator attach have nothing to
	/// do and their bodies are empty.
	/// </summary>
	internal unsafe static void InitContainerBase(std._Container_base0* self)
	{
	}

	internal unsafe static void MoveContainerBase(std._Container_base0* self, std._Container_base0* other)
	{
	}

	internal unsafe static void AttachFakeAllocator(std._Container_base0* self, std._Fake_allocator* allocator)
	{
	}

	/// <summary>
	/// Copies exactly the first eight bytes of _Right into self and touches nothing past that
	/// offset, so the type must keep all its state in that one 64-bit slot.
	/// </summary>
	internal unsafe static std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* self, std._Iterator_base12* _Right)
	{
		*(long*)self = *(long*)_Right;
		return self;
	}

	/// <summary>
	/// Returns self without writing to it; allocator and container are not read.
	/// </summary>
	internal unsafe static std._Fake_proxy_ptr_impl* InitFakeProxyPtr(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator, std._Container_base0* container)
	{
		return self;
	}

	internal unsafe static void ResetFakeProxyPtr(std._Fake_proxy_ptr_impl* self)
	{
	}

	/// <summary>
	/// Assignment that copies nothing: self is returned as it is and other is not read.
	/// </summary>
	[SpecialName]
	internal unsafe static std.eu* AssignEuValue(std.eu* self, std.eu* other)
	{
		return self;
	}

	/// <summary>
	/// U1 marshals the bool as a single byte, 0 or 1. The result is whatever gbh reports for self.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsUstringEmpty(atlast.utils.atlast_ustring* self)
	{
		return gbh(self);
	}

	internal unsafe static int FindUstringIndex(atlast.utils.atlast_ustring* self, atlast.utils.atlast_ustring* s)
	{
		// Searches from position 0. gbi reports "not found" as ulong.MaxValue, which becomes -1 so
		// callers can test for a negative index.
		ulong position = gbi(self, s, 0ul);
		if (position == ulong.MaxValue)
		{
			return -1;
		}
		// The cast is unchecked, so a position above int.MaxValue is truncated rather than
		// raising. A position of 5 stays 5.
		return (int)position;
	}

	/// <summary>
	/// Copies the single 64-bit value of timeSpanSrc into self and returns self for chaining.
	/// AssignTime below does the same for Time.
	/// </summary>
	[SpecialName]
	internal unsafe static atlast.utils.TimeSpan* AssignTimeSpan(atlast.utils.TimeSpan* self, atlast.utils.TimeSpan* timeSpanSrc)
	{
		*(long*)self = *(long*)timeSpanSrc;
		return self;
	}

	[SpecialName]
	internal unsafe static atlast.utils.Time* AssignTime(atlast.utils.Time* self, atlast.utils.Time* timeSrc)
	{
		*(long*)self = *(long*)timeSrc;
		return self;
	}

	/// <summary>
	/// Observer hook with an empty body: notifications sent here have no effect, whatever nid and
	/// data hold.
	/// </summary>
	internal unsafe static void NotifyObserver(atlast.IObserver* self, atlast.NotificationId* nid, std.any* data)
	{
	}

	/// <summary>
	/// Reinterprets self as fw and releases it through ebl, so fk must share fw's layout from
	/// offset zero. DestroyFw below makes the same call directly.
	/// </summary>
	internal unsafe static void DestroyFk(std.fk* self)
	{
		ebl((std.fw*)self);
	}

	/// <summary>
	/// Stores the wrapper pointer in the first slot of self and returns self. dz and ea below are
	/// set up the same way, each holding just that pointer.
	/// </summary>
	internal unsafe static common.application.ao.__l2.dy* InitDyFromWrapper(common.application.ao.__l2.dy* self, common.application.SystemBrowserLoginLogoutDialogWrapper* _This)
	{
		*(common.application.SystemBrowserLoginLogoutDialogWrapper**)self = _This;
		return self;
	}

	internal unsafe static common.application.ao.__l2.dz* InitDzFromWrapper(common.application.ao.__l2.dz* self, common.application.SystemBrowserLoginLogoutDialogWrapper* _This)
	{
		*(common.application.SystemBrowserLoginLogoutDialogWrapper**)self = _This;
		return self;
	}

	internal unsafe static common.application.ao.__l2.ea* InitEaFromWrapper(common.application.ao.__l2.ea* self, common.application.SystemBrowserLoginLogoutDialogWrapper* _This)
	{
		*(common.application.SystemBrowserLoginLogoutDialogWrapper**)self = _This;
		return self;
	}

	internal unsafe static void ResetLoginDialog(atlast.login.LoginDialog* self)
	{
	}

	/// <summary>
	/// Same pattern as DestroyFk: fm is released as fx via ebp, fn as fv via ebi, and fo as fu via
	/// ebf.
	/// </summary>
	internal unsafe static void DestroyFm(std.fm* self)
	{
		ebp((std.fx*)self);
	}

	internal unsafe static void DestroyFn(std.fn* self)
	{
		ebi((std.fv*)self);
	}

	internal unsafe static void DestroyFo(std.fo* self)
	{
		ebf((std.fu*)self);
	}

	internal unsafe static void ResetCallBack(atlast.login.LoginDialog.CallBack* self)
	{
	}

	/// <summary>
	/// Ignores self and calls gau with gbs() and dvx. ThrowIyBadAlloc, ThrowDeBadAlloc and
	/// ThrowDeBadAllocAlt make the identical call.
	/// </summary>
	internal unsafe static void ThrowBadAlloc(common.application.aq.__l5.de* self)
	{
		gau(gbs(), dvx, 0L);
	}

	internal unsafe static void DestroyFu(std.fu* self)
	{
		ebf(self);
	}

	internal unsafe static void DestroyFv(std.fv* self)
	{
		ebi(self);
	}

	internal unsafe static void DestroyFw(std.fw* self)
	{
		ebl(self);
	}

	internal unsafe static void DestroyFx(std.fx* self)
	{
		ebp(self);
	}

	/// <summary>
	/// True when the first pointer-size slot of self is non-null. GetCallBack reads that same slot
	/// without clearing it, unlike TakeCallBack.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasCallBack(std.fp* self)
	{
		return *(void**)self != null;
	}

	internal unsafe static atlast.login.LoginDialog.CallBack* GetCallBack(std.fp* self)
	{
		return *(atlast.login.LoginDialog.CallBack**)self;
	}

	internal unsafe static void ResetHa(std.ha* self)
	{
	}

	internal unsafe static void ResetHe(std.he* self)
	{
	}

	/// <summary>
	/// Pure pointer reinterpretations: no bytes move and nothing is checked, so each pair of types
	/// must have compatible layouts at offset zero.
	/// </summary>
	internal unsafe static std.hh* CastToHh(std.hg* self)
	{
		return (std.hh*)self;
	}

	internal unsafe static std.hj* CastToHj(std.hi* self)
	{
		return (std.hj*)self;
	}

	/// <summary>
	/// CastToHn and CastEvToHn are identical.
	/// </summary>
	internal unsafe static std.hn* CastToHn(std.ev* self)
	{
		return (std.hn*)self;
	}

	internal unsafe static std.hn* CastEvToHn(std.ev* self)
	{
		return (std.hn*)self;
	}

	internal unsafe static void ResetBxty(std.he._Bxty* self)
	{
	}

	/// <summary>
	/// Returns self; _Al is neither read nor stored.
	/// </summary>
	internal unsafe static std.hn* ReturnHnAllocator(std.hn* self, std.hn* _Al)
	{
		return self;
	}

	/// <summary>
	/// Returns the pointer of the larger operand, not its value. On a tie _Left wins: 5 and 5 gives
	/// _Left, and 3 and 7 gives _Right.
	/// </summary>
	internal unsafe static ulong* MaxUlongPointer(ulong* _Left, ulong* _Right)
	{
		if (*_Left >= *_Right)
		{
			return _Left;
		}
		return _Right;
	}

	internal unsafe static std.hn* CastHaToHn(std.ha* self)
	{
		return (std.hn*)self;
	}

	internal unsafe static std.hn* CastHaToHnAlt(std.ha* self)
	{
		return (std.hn*)self;
	}

	internal unsafe static void NoOpEv(std.ev* self, std.ev* _Right)
	{
	}

	/// <summary>
	/// Reports long.MaxValue as the maximum size.
	/// </summary>
	internal unsafe static ulong GetEvMaxSize(std.ev* self)
	{
		// This is the signed maximum widened to ulong, about half of what GetHnMaxSize reports.
		return long.MaxValue;
	}

	internal unsafe static sbyte* AllocateHnBuffer(std.hn* self, ulong _Count)
	{
		void* buffer;
		if (_Count >= 4096ul)
		{
			buffer = egc(_Count);
		}
		else if (_Count != 0ul)
		{
			buffer = @new(_Count);
		}
		else
		{
			buffer = null;
		}
		return (sbyte*)buffer;
	}

	internal unsafe static void AssignByte(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// memmove allows the ranges to overlap, so _First2 may lie inside the destination. The start
	/// of the destination is returned.
	/// </summary>
	internal unsafe static sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
	{
		memmove(_First1, _First2, _Count);
		return _First1;
	}

	/// <summary>
	/// Reports the full ulong range; allocator is not read.
	/// </summary>
	internal unsafe static ulong GetHnMaxSize(std.hn* allocator)
	{
		return ulong.MaxValue;
	}

	/// <summary>
	/// Nulls the held pointer without releasing what it pointed to. Use it only on a holder that is
	/// empty or whose pointer has already been taken out.
	/// </summary>
	internal unsafe static std.fp* ClearFp(std.fp* self)
	{
		*(void**)self = null;
		return self;
	}

	/// <summary>
	/// Identity helper: returns its argument unchanged and copies nothing. The many Return members
	/// below follow the same pattern.
	/// </summary>
	internal unsafe static std.fp* ReturnFp(std.fp* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The self check matters. Without it, nulling _Right would also null self before eav ran, and
	/// the held object would be lost. Otherwise the pointer is taken out of _Right, which is left
	/// null so only one holder owns it, and is handed to eav together with self.
	/// </summary>
	internal unsafe static std.fp* MoveAssignCallBack(std.fp* self, std.fp* _Right)
	{
		if (self != _Right)
		{
			atlast.login.LoginDialog.CallBack* callBack = *(atlast.login.LoginDialog.CallBack**)_Right;
			*(void**)_Right = null;
			eav(self, callBack);
		}
		return self;
	}

	/// <summary>
	/// Same transfer from an ft holder, but with no eav call: the pointer is written straight into
	/// self's slot and _Right is left null.
	/// </summary>
	internal unsafe static std.fp* MoveAssignFromFt(std.fp* self, std.ft* _Right)
	{
		common.application.LoginLogoutCallBack* callBack = *(common.application.LoginLogoutCallBack**)_Right;
		*(void**)_Right = null;
		*(common.application.LoginLogoutCallBack**)self = callBack;
		return self;
	}

	internal unsafe static std.fo* ReturnFo(std.fo* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.fn* ReturnFn(std.fn* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.fk* ReturnFk(std.fk* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.fm* ReturnFm(std.fm* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the old *_Val after storing *_New_val in it. *_New_val is not cleared, so both slots
	/// then refer to the same object.
	/// </summary>
	internal unsafe static atlast.login.LoginDialog.CallBack* ExchangeCallBack(atlast.login.LoginDialog.CallBack** _Val, atlast.login.LoginDialog.CallBack** _New_val)
	{
		atlast.login.LoginDialog.CallBack* previous = *_Val;
		*_Val = *_New_val;
		return previous;
	}

	/// <summary>
	/// Returns the pointer of the smaller value, taking _Left on a tie. 3 and 7 gives _Left, 7 and
	/// 3 gives _Right, and 5 and 5 gives _Left.
	/// </summary>
	internal unsafe static ulong* MaxUlongPointerReversed(ulong* _Left, ulong* _Right)
	{
		if (*_Right >= *_Left)
		{
			return _Left;
		}
		return _Right;
	}

	internal static ulong ReturnLength(ulong _Len)
	{
		return _Len;
	}

	internal unsafe static std.hn* ReturnHn(std.hn* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void NoOpBytePointer(sbyte** _Obj)
	{
	}

	/// <summary>
	/// Copies the pointer stored at value into _Obj. AssignBytePointerAlt does the same.
	/// </summary>
	internal unsafe static void AssignBytePointer(sbyte** _Obj, sbyte** value)
	{
		*_Obj = *value;
	}

	internal unsafe static sbyte* ReturnBytePointer(sbyte* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void AssignBytePointerAlt(sbyte** _Obj, sbyte** value)
	{
		*_Obj = *value;
	}

	internal unsafe static std.he* ReturnHe(std.he* _Val)
	{
		return _Val;
	}

	internal unsafe static std.he* ReturnHeAlt(std.he* _Val)
	{
		return _Val;
	}

	internal static ulong ReturnCount(ulong _Count)
	{
		return _Count;
	}

	internal unsafe static void* AllocateOrNull(ulong _Bytes)
	{
		if (_Bytes >= 4096ul)
		{
			return egc(_Bytes);
		}
		if (_Bytes != 0ul)
		{
			return @new(_Bytes);
		}
		return null;
	}

	/// <summary>
	/// Takes ownership out of self: the stored pointer is returned and the slot is set to null, so
	/// the holder no longer refers to it.
	/// </summary>
	internal unsafe static common.application.LoginLogoutCallBack* TakeLoginCallBack(std.ft* self)
	{
		common.application.LoginLogoutCallBack* callBack = *(common.application.LoginLogoutCallBack**)self;
		*(void**)self = null;
		return callBack;
	}

	internal unsafe static std.hh* CastFtToHh(std.ft* self)
	{
		return (std.hh*)self;
	}

	/// <summary>
	/// Delegates the move to eex with both sides reinterpreted as fw. MoveFm does likewise through
	/// eey, viewing both as fx.
	/// </summary>
	internal unsafe static void MoveFk(std.fk* self, std.fk* _Right)
	{
		eex((std.fw*)self, (std.fw*)_Right);
	}

	internal unsafe static void MoveFm(std.fm* self, std.fm* _Right)
	{
		eey((std.fx*)self, (std.fx*)_Right);
	}

	/// <summary>
	/// Same take as TakeLoginCallBack, for the dialog callback holder: returns the pointer and
	/// leaves self empty.
	/// </summary>
	internal unsafe static atlast.login.LoginDialog.CallBack* TakeCallBack(std.fp* self)
	{
		atlast.login.LoginDialog.CallBack* callBack = *(atlast.login.LoginDialog.CallBack**)self;
		*(void**)self = null;
		return callBack;
	}

	internal unsafe static std.hn* ReturnHnSelf(std.hn* self)
	{
		return self;
	}

	/// <summary>
	/// Nulls the first slot and returns self. ClearFp and InitHiZero do the same for their types;
	/// the tag argument only selects the overload.
	/// </summary>
	internal unsafe static std.he._Bxty* ClearBxty(std.he._Bxty* self)
	{
		*(void**)self = null;
		return self;
	}

	internal unsafe static std.hi* InitHiZero(std.hi* self, std._Zero_then_variadic_args_t tag)
	{
		*(void**)self = null;
		return self;
	}

	internal unsafe static common.application.ao.__l2.cx* ReturnCx(common.application.ao.__l2.cx* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.ao.__l2.dy* ReturnDy(common.application.ao.__l2.dy* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.ao.__l2.dz* ReturnDz(common.application.ao.__l2.dz* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.ao.__l2.ea* ReturnEa(common.application.ao.__l2.ea* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.fp* ReturnFpValue(std.fp* _Val)
	{
		return _Val;
	}

	internal unsafe static std.hj* ReturnHj(std.hj* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.fk* ReturnFkValue(std.fk* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Adopts _Ptr without copying, so self's slot now refers to the caller's object.
	/// </summary>
	internal unsafe static std.ft* InitFtFromCallBack(std.ft* self, common.application.LoginLogoutCallBack* _Ptr)
	{
		*(common.application.LoginLogoutCallBack**)self = _Ptr;
		return self;
	}

	internal unsafe static std.hh* ReturnHh(std.hh* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the pointer out of *callBack and leaves *callBack unchanged, so the pointer then sits
	/// in both places until one of them is cleared.
	/// </summary>
	internal unsafe static std.hi* InitHiFromCallBack(std.hi* self, std._One_then_variadic_args_t tag, std.hh* _Val1, common.application.LoginLogoutCallBack** callBack)
	{
		*(common.application.LoginLogoutCallBack**)self = *callBack;
		return self;
	}

	internal unsafe static common.application.ar.__l7.fq* ReturnFq(common.application.ar.__l7.fq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.ap.__l2.fr* ReturnFr(common.application.ap.__l2.fr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.at.__l2.fs* ReturnFs(common.application.at.__l2.fs* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.aq.__l5.de* ReturnDe(common.application.aq.__l5.de* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.hn* ReturnHnValue(std.hn* _Arg)
	{
		return _Arg;
	}

	internal unsafe static sbyte** ReturnBytePointerRef(sbyte** _Val)
	{
		return _Val;
	}

	internal unsafe static void* CastBytePointerToVoid(sbyte** _It)
	{
		return _It;
	}

	internal unsafe static sbyte** ReturnBytePointerA(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static sbyte** ReturnBytePointerB(sbyte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Like ExchangeCallBack, but the new value arrives as an untyped pointer and is cast. The
	/// caller must make sure it refers to a LoginLogoutCallBack or is null.
	/// </summary>
	internal unsafe static common.application.LoginLogoutCallBack* ExchangeLoginCallBack(common.application.LoginLogoutCallBack** _Val, void** _New_val)
	{
		common.application.LoginLogoutCallBack* previous = *_Val;
		*_Val = (common.application.LoginLogoutCallBack*)*_New_val;
		return previous;
	}

	internal unsafe static atlast.login.LoginDialog.CallBack* ExchangeDialogCallBack(atlast.login.LoginDialog.CallBack** _Val, void** _New_val)
	{
		atlast.login.LoginDialog.CallBack* previous = *_Val;
		*_Val = (atlast.login.LoginDialog.CallBack*)*_New_val;
		return previous;
	}

	internal unsafe static std.fw* ReturnFw(std.fw* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.fx* ReturnFx(std.fx* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Deleting form: frees 16 bytes only when _Dealloc is true. With false, the storage is left to
	/// its owner. DestroyJc, DestroyJf, DestroyJg and DestroyJh behave the same.
	/// </summary>
	internal unsafe static void DestroyIy(std.iy* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(self, 16ul);
		}
	}

	internal unsafe static void ThrowIyBadAlloc(std.iy* self)
	{
		gau(gbs(), dvx, 0L);
	}

	/// <summary>
	/// Runs ehl on self first, then frees 136 bytes if _Dealloc is true. The order matters, because
	/// ehl must see the object before its memory is released. DestroyJa and DestroyJb do the same
	/// with ehm and ehn and 144 bytes.
	/// </summary>
	internal unsafe static void DestroyIz(std.iz* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		ehl(self, 0u);
		if (_Dealloc)
		{
			delete(self, 136ul);
		}
	}

	/// <summary>
	/// Returns null whatever the input; _Where is not read. GetJaEnd and GetJbEnd do the same.
	/// </summary>
	internal unsafe static std.hw* GetIzEnd(std.iz* self, void* _Where)
	{
		return null;
	}

	internal unsafe static void DestroyJa(std.ja* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		ehm(self, 0u);
		if (_Dealloc)
		{
			delete(self, 144ul);
		}
	}

	internal unsafe static std.hw* GetJaEnd(std.ja* self, void* _Where)
	{
		return null;
	}

	internal unsafe static void DestroyJb(std.jb* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		ehn(self, 0u);
		if (_Dealloc)
		{
			delete(self, 144ul);
		}
	}

	internal unsafe static std.hw* GetJbEnd(std.jb* self, void* _Where)
	{
		return null;
	}

	internal unsafe static void DestroyJc(std.jc* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(self, 16ul);
		}
	}

	internal unsafe static std.hj* ReturnHjFromHh(std.hj* self, std.hh* allocator)
	{
		return self;
	}

	internal unsafe static common.application.ao.__l2.dy* ReturnDyAlt(common.application.ao.__l2.dy* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.ao.__l2.dz* ReturnDzAlt(common.application.ao.__l2.dz* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.ao.__l2.ea* ReturnEaAlt(common.application.ao.__l2.ea* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns true for any argument, including null. The other Is...Valid checks below behave the
	/// same.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCxValid(common.application.ao.__l2.cx* _Arg)
	{
		return true;
	}

	internal unsafe static common.application.ao.__l2.cx* ReturnCxAlt(common.application.ao.__l2.cx* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same as InitHiFromCallBack: copies *callBack into self and leaves the source slot unchanged.
	/// </summary>
	internal unsafe static std.hg* InitHgFromCallBack(std.hg* self, std._Zero_then_variadic_args_t tag, common.application.LoginLogoutCallBack** callBack)
	{
		*(common.application.LoginLogoutCallBack**)self = *callBack;
		return self;
	}

	internal unsafe static common.application.LoginLogoutCallBack** ReturnCallBackRef(common.application.LoginLogoutCallBack** _Arg)
	{
		return _Arg;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFqValid(common.application.ar.__l7.fq* _Arg)
	{
		return true;
	}

	internal unsafe static common.application.ar.__l7.fq* ReturnFqAlt(common.application.ar.__l7.fq* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// If the guard still holds a block, it is freed with size 144. A null slot means the block was
	/// handed on, so nothing is freed. The ax, aw and au guards use 144 bytes, and the az and ay
	/// guards use 136.
	/// </summary>
	internal unsafe static void ReleaseAvGuard(std.av.__l2._Guard_type* self)
	{
		void* block = *(void**)self;
		if (block != null)
		{
			delete(block, 144ul);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFrValid(common.application.ap.__l2.fr* _Arg)
	{
		return true;
	}

	internal unsafe static common.application.ap.__l2.fr* ReturnFrAlt(common.application.ap.__l2.fr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ReleaseAxGuard(std.ax.__l2._Guard_type* self)
	{
		void* block = *(void**)self;
		if (block != null)
		{
			delete(block, 144ul);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFsValid(common.application.at.__l2.fs* _Arg)
	{
		return true;
	}

	internal unsafe static common.application.at.__l2.fs* ReturnFsAlt(common.application.at.__l2.fs* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ReleaseAzGuard(std.az.__l2._Guard_type* self)
	{
		void* block = *(void**)self;
		if (block != null)
		{
			delete(block, 136ul);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDeValid(common.application.aq.__l5.de* _Arg)
	{
		return true;
	}

	internal unsafe static common.application.aq.__l5.de* ReturnDeAlt(common.application.aq.__l5.de* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.aq.__l5.de* ReturnDeValue(common.application.aq.__l5.de* _Val)
	{
		return _Val;
	}

	internal unsafe static void ThrowDeBadAlloc(common.application.aq.__l5.de* _Func)
	{
		gau(gbs(), dvx, 0L);
	}

	internal unsafe static common.application.at.__l2.fs* ReturnFsValue(common.application.at.__l2.fs* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Delegates to eah. DestroyFsObj below makes the same call, as the fr pair does with eac and
	/// the fq pair with dzy.
	/// </summary>
	internal unsafe static void DestroyFsFunc(common.application.at.__l2.fs* _Func)
	{
		eah(_Func);
	}

	internal unsafe static void ReleaseAyGuard(std.ay.__l2._Guard_type* self)
	{
		void* block = *(void**)self;
		if (block != null)
		{
			delete(block, 136ul);
		}
	}

	internal unsafe static common.application.ap.__l2.fr* ReturnFrValue(common.application.ap.__l2.fr* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyFrFunc(common.application.ap.__l2.fr* _Func)
	{
		eac(_Func);
	}

	internal unsafe static void ReleaseAwGuard(std.aw.__l2._Guard_type* self)
	{
		void* block = *(void**)self;
		if (block != null)
		{
			delete(block, 144ul);
		}
	}

	internal unsafe static common.application.ar.__l7.fq* ReturnFqValue(common.application.ar.__l7.fq* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyFqFunc(common.application.ar.__l7.fq* _Func)
	{
		dzy(_Func);
	}

	internal unsafe static void ReleaseAuGuard(std.au.__l2._Guard_type* self)
	{
		void* block = *(void**)self;
		if (block != null)
		{
			delete(block, 144ul);
		}
	}

	internal unsafe static common.application.ao.__l2.cx* ReturnCxValue(common.application.ao.__l2.cx* _Val)
	{
		return _Val;
	}

	internal unsafe static sbyte** ReturnBytePointerC(sbyte** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.hv* ReturnHv(std.hv* self)
	{
		return self;
	}

	internal unsafe static std.hw* ReturnHw(std.hw* self)
	{
		return self;
	}

	internal unsafe static void DestroyJf(std.jf* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(self, 16ul);
		}
	}

	internal unsafe static void DestroyJg(std.jg* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(self, 16ul);
		}
	}

	internal unsafe static void DestroyJh(std.jh* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
	{
		if (_Dealloc)
		{
			delete(self, 16ul);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDyValid(common.application.ao.__l2.dy* _Arg)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDzValid(common.application.ao.__l2.dz* _Arg)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEaValid(common.application.ao.__l2.ea* _Arg)
	{
		return true;
	}

	internal unsafe static common.application.LoginLogoutCallBack** ReturnCallBackRefAlt(common.application.LoginLogoutCallBack** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Untyped exchange: returns the old *_Val after storing *_New_val in it, and leaves *_New_val
	/// as it was.
	/// </summary>
	internal unsafe static void* ExchangeVoidPointer(void** _Val, void** _New_val)
	{
		void* previous = *_Val;
		*_Val = *_New_val;
		return previous;
	}

	internal unsafe static void ThrowDeBadAllocAlt(common.application.aq.__l5.de* _Obj)
	{
		gau(gbs(), dvx, 0L);
	}

	internal unsafe static common.application.aq.__l5.de* ReturnDeRef(common.application.aq.__l5.de* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyFsObj(common.application.at.__l2.fs* _Obj)
	{
		eah(_Obj);
	}

	internal unsafe static common.application.at.__l2.fs* ReturnFsRef(common.application.at.__l2.fs* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyFrObj(common.application.ap.__l2.fr* _Obj)
	{
		eac(_Obj);
	}

	internal unsafe static common.application.ap.__l2.fr* ReturnFrRef(common.application.ap.__l2.fr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyFqObj(common.application.ar.__l7.fq* _Obj)
	{
		dzy(_Obj);
	}

	internal unsafe static common.application.ar.__l7.fq* ReturnFqRef(common.application.ar.__l7.fq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.ao.__l2.cx* ReturnCxRef(common.application.ao.__l2.cx* _Arg)
	{
		return _Arg;
	}

	internal unsafe static common.application.ao.__l2.ea* ReturnEaValue(common.application.ao.__l2.ea* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyEaFunc(common.application.ao.__l2.ea* _Func)
	{
		dyx(_Func);
	}

	internal unsafe static common.application.ao.__l2.dz* ReturnDzValue(common.application.ao.__l2.dz* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyDzFunc(common.application.ao.__l2.dz* _Func)
	{
		dyv(_Func);
	}

	internal unsafe static common.application.ao.__l2.dy* ReturnDyValue(common.application.ao.__l2.dy* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ev* ReturnEv(std.ev* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Passes args on to dys together with _Func. DestroyDyObj makes the identical call.
	/// </summary>
	internal unsafe static void DestroyDyFunc(common.application.ao.__l2.dy* _Func, std.ev* args)
	{
		dys(_Func, args);
	}

	internal unsafe static std.hx* ReturnHx(std.hx* self)
	{
		return self;
	}

	internal unsafe static void DestroyEaObj(common.application.ao.__l2.ea* _Obj)
	{
		dyx(_Obj);
	}

	internal unsafe static common.application.ao.__l2.ea* ReturnEaRef(common.application.ao.__l2.ea* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyDzObj(common.application.ao.__l2.dz* _Obj)
	{
		dyv(_Obj);
	}

	internal unsafe static common.application.ao.__l2.dz* ReturnDzRef(common.application.ao.__l2.dz* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyDyObj(common.application.ao.__l2.dy* _Obj, std.ev* _Arg1)
	{
		dys(_Obj, _Arg1);
	}

	internal unsafe static common.application.ao.__l2.dy* ReturnDyRef(common.application.ao.__l2.dy* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Overload for the ac tag type. Like the earlier form, it returns _Where without allocating.
	/// </summary>
	internal unsafe static void* PlacementAllocate(ulong size, void* _Where, ac.__clr_placement_new_t placement)
	{
		return _Where;
	}

	internal unsafe static void delete(void* block, void* _Where, ac.__clr_placement_new_t placement)
	{
	}

	/// <summary>
	/// Releases the object through gcm, viewed as its CursorManager base, so that base must sit at
	/// offset zero.
	/// </summary>
	internal unsafe static void DestroyCursorManagerWin(atlast.CursorManagerWin* self)
	{
		gcm((atlast.CursorManager*)self);
	}

	/// <summary>
	/// Returns null for every id, so callers must handle a missing cursor. GetCurrentCursor does
	/// the same.
	/// </summary>
	internal unsafe static HICON__* LoadCursorById(atlast.CursorManagerWin* self, uint nCursorId)
	{
		return null;
	}

	internal unsafe static HICON__* GetCurrentCursor(atlast.CursorManagerWin* self)
	{
		return null;
	}

	/// <summary>
	/// The uint cast truncates the hot-spot floats toward zero, so 3.7 becomes 3. gbg converts the
	/// resource type string, and nID is passed through with it.
	/// </summary>
	internal unsafe static HICON__* CreateCursorFromResource(atlast.CursorManagerWin* self, atlast.utils.atlast_ustring* cursorName, atlast.utils.atlast_ustring* resourceType, float hotSpotX, float hotSpotY, uint nID)
	{
		return gce(nID, gbg(resourceType), (uint)hotSpotX, (uint)hotSpotY, null);
	}

	/// <summary>
	/// Shows a box with no owner window. MessageBoxW takes the text before the caption, so msg
	/// comes first. The return value is MessageBoxW's result, which is 0 on failure.
	/// </summary>
	internal unsafe static int ShowMessageBox(atlast.utils.atlast_ustring* title, atlast.utils.atlast_ustring* msg, uint nType)
	{
		char* caption = gbg(title);
		char* text = gbg(msg);
		return MessageBoxW(null, text, caption, nType);
	}

	internal unsafe static int ShowTopMessageBox(atlast.utils.atlast_ustring* title, atlast.utils.atlast_ustring* msg, uint nType)
	{
		char* caption = gbg(title);
		char* text = gbg(msg);
		// ORs 8192 into the caller's style bits and keeps all of them: nType 0 becomes 8192, and
		// nType 1 becomes 8193.
		return MessageBoxW(null, text, caption, nType | 8192u);
	}

	/// <summary>
	/// eop receives self twice, once viewed as ok and once as op, so both views start at the same
	/// address. ResetOg does the same.
	/// </summary>
	internal unsafe static void ResetNx(std.nx* self)
	{
		eop((std.ok*)self, (std.op*)self);
	}

	/// <summary>
	/// Lazy single instance kept in biu. The first call allocates 40 bytes and constructs through
	/// eml; later calls return the stored pointer.
	/// </summary>
	internal unsafe static style_maker.ActivationPingService* GetActivationPingService()
	{
		if (biu == null)
		{
			style_maker.ActivationPingService* service = (style_maker.ActivationPingService*)@new(40ul);
			style_maker.ActivationPingService* result = null;
			bool constructed = false;
			// If eml throws, constructed stays false and the finally block frees the 40 bytes
			// before the exception propagates, so the half-built block does not leak. On success
			// the finally block does nothing.
			try
			{
				// When @new returns null, result and therefore biu stay null, and the next call
				// tries again.
				if (service != null)
				{
					result = eml(service);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(service, 40ul);
				}
			}
			biu = result;
		}
		return biu;
	}

	/// <summary>
	/// Delegates to emy; ResetOa below delegates to enr in the same way.
	/// </summary>
	internal unsafe static void AssignOaValue(std.oa* self, atlast.utils.atlast_ustring* _Val)
	{
		emy(self, _Val);
	}

	internal unsafe static void ResetOa(std.oa* self)
	{
		enr(self);
	}

	/// <summary>
	/// Compares only the stored node pointers. IsEqualOb below is its exact negation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotEqualOb(std.ob* self, std.ob* _Right)
	{
		return *(void**)self != *(void**)_Right;
	}

	internal unsafe static std.ob* AdvanceOb(std.ob* self)
	{
		enu((std.nt*)self);
		return self;
	}

	/// <summary>
	/// The value lies 32 bytes past the start of the node, so a node at 1000 yields 1032.
	/// GetObNodeValueAlt computes the same.
	/// </summary>
	internal unsafe static std.oc* GetObNodeValue(std.ob* self)
	{
		return (std.oc*)(*(byte**)self + 32);
	}

	/// <summary>
	/// Copies only the first pointer slot of self into result and returns result.
	/// </summary>
	internal unsafe static std.nr* CopyOgToNr(std.og* self, std.nr* result)
	{
		*(void**)result = *(void**)self;
		return result;
	}

	internal unsafe static void ResetOg(std.og* self)
	{
		eop((std.ok*)self, (std.op*)self);
	}

	/// <summary>
	/// Stores node only; list is not kept, so these iterators have no link back to a container.
	/// InitObNode and InitNtNode do the same.
	/// </summary>
	internal unsafe static std.nr* InitNrNode(std.nr* self, std.oj* node, std.ok* list)
	{
		*(std.oj**)self = node;
		return self;
	}

	internal unsafe static std.ob* InitObNode(std.ob* self, std.oj* node, std.ok* list)
	{
		*(std.oj**)self = node;
		return self;
	}

	internal unsafe static std.oc* ReturnOc(std.oc* _Val)
	{
		return _Val;
	}

	internal unsafe static std.om* CastOaToOm(std.oa* self)
	{
		return (std.om*)self;
	}

	/// <summary>
	/// Empty body: the range first..last is not touched.
	/// </summary>
	internal unsafe static void NoOpOaStrings(std.oa* self, atlast.utils.atlast_ustring* first, atlast.utils.atlast_ustring* last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualOb(std.ob* self, std.ob* _Right)
	{
		return *(void**)self == *(void**)_Right;
	}

	internal unsafe static std.oc* GetObNodeValueAlt(std.ob* self)
	{
		return (std.oc*)(*(byte**)self + 32);
	}

	internal unsafe static std.nt* InitNtNode(std.nt* self, std.oj* _Pnode, std.ok* _Plist)
	{
		*(std.oj**)self = _Pnode;
		return self;
	}

	internal unsafe static void NoOpOkNode(std.ok* self, std.oj* _Ptr)
	{
	}

	internal unsafe static std.ok* CastOgToOk(std.og* self)
	{
		return (std.ok*)self;
	}

	internal unsafe static std.op* CastOgToOp(std.og* self)
	{
		return (std.op*)self;
	}

	internal unsafe static std.om* CastOtToOm(std.ot* self)
	{
		return (std.om*)self;
	}

	internal unsafe static std.op* CastOuToOp(std.ou* self)
	{
		return (std.op*)self;
	}

	/// <summary>
	/// Writes the result of eou, called on self viewed as op, into self's first slot. Both views
	/// start at the same address.
	/// </summary>
	internal unsafe static void InitOgHead(std.og* self)
	{
		*(void**)self = eou((std.op*)self);
	}

	internal unsafe static atlast.utils.atlast_ustring* ReturnUstring(atlast.utils.atlast_ustring* _Arg)
	{
		return _Arg;
	}

	internal unsafe static atlast.utils.atlast_ustring* ReturnUstringPtr(atlast.utils.atlast_ustring* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// allocator is not read. ijd builds the element at _Ptr from value.
	/// </summary>
	internal unsafe static void InsertUstringRange(std.om* allocator, atlast.utils.atlast_ustring* _Ptr, atlast.utils.atlast_ustring* value)
	{
		ijd(_Ptr, value);
	}

	internal unsafe static std.oc* ReturnOcValue(std.oc* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ok* ReturnOk(std.ok* _Val)
	{
		return _Val;
	}
}
