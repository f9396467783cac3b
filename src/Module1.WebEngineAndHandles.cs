/*
 * Small static helpers on Module1 work directly on native memory, reading and writing 8-byte
 * pointer slots through *(long*) casts. They cover several jobs: passing pointers through
 * unchanged, swapping or exchanging slot contents, overflow-checked arithmetic that returns 0 or a
 * failure code, owning and moving native handles, linked-list nodes of 64 bytes, and copying a
 * Bitmap into an SMBitmap. One group keeps a GCHandle in a native slot so native code can reach
 * managed StyleMakerForm, SBWelcomeDialog and UIManager objects. A slot has to be allocated before
 * it is read or retargeted, and freed once when it is done. Destroy helpers release storage only
 * when bit 0 of their flags is set.
 */
#define DEBUG
using Microsoft.VisualC;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Media;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Runtime.Serialization.Formatters.Soap;
using Microsoft.CSharp;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Policy;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
internal partial class Module1 {
internal static unsafe std.si* Identity(std.si* _Arg) {
return (_Arg);
}
/// <summary>
/// Copies the 8-byte pointer held in *handler into the first 8 bytes of self and returns self; the
/// tag and _Val1 are not read.
/// </summary>
internal static unsafe std.sh* CopySchemeHandlerPointer(std.sh* self, std._One_then_variadic_args_t tag, std.si* _Val1, dorviza.webengine.CustomSchemeHandler** handler) {
*(long*)self = *(long*)handler;
return (self);
}
internal static unsafe void* AsVoidPointer(dorviza.utils.Variant* _It) {
return ((void*) _It);
}
/// <summary>
/// Writes the pointer held in *_New_val into *_Val and returns the pointer that was there before,
/// so the caller now holds the old handler; *_New_val itself is not changed.
/// </summary>
internal static unsafe dorviza.webengine.CustomSchemeHandler* ExchangeSchemeHandler(dorviza.webengine.CustomSchemeHandler** _Val, void** _New_val) {
long previous = *(long*)_Val;
*(long*)_Val = *(long*)_New_val;
return (dorviza.webengine.CustomSchemeHandler*) previous;
}
/// <summary>
/// Same exchange as ExchangeSchemeHandler, applied to a Rensario handler slot.
/// </summary>
internal static unsafe Rensario.SchemeHandler* ExchangeRensarioSchemeHandler(Rensario.SchemeHandler** _Val, void** _New_val) {
long previous = *(long*)_Val;
*(long*)_Val = *(long*)_New_val;
return (Rensario.SchemeHandler*) previous;
}
/// <summary>
/// Dereferences the slot and returns the Variant pointer stored in it.
/// </summary>
internal static unsafe dorviza.utils.Variant* ReadVariantPointer(dorviza.utils.Variant** _It) {
return (dorviza.utils.Variant*) *(long*)_It;
}
/// <summary>
/// Byte size for _Count elements of 24 bytes each. 768614336404564650 is the largest count whose
/// product with 24 still fits in a ulong (768614336404564650 * 24 = 18446744073709551600), so dwt
/// is called for any larger count before the multiply.
/// </summary>
internal static ulong CheckedByteSizeFor24(ulong _Count) {
if (_Count > 768614336404564650ul) {
dwt();
}
return _Count * 24ul;
}
internal static unsafe std.si* ForwardFirstPointer(std.si* self, std.sk* unused) {
return (self);
}
internal static unsafe Rensario.SchemeHandler** PassHandlerSlot(Rensario.SchemeHandler** _Arg) {
return (_Arg);
}
internal static unsafe Rensario.SchemeHandler** PassHandlerSlotCopy(Rensario.SchemeHandler** _Arg) {
return (_Arg);
}
internal static unsafe dorviza.webengine.CustomSchemeHandler** PassCustomHandlerSlot(dorviza.webengine.CustomSchemeHandler** _Arg) {
return (_Arg);
}
internal static unsafe dorviza.utils.Variant* PassVariant(dorviza.utils.Variant* _Arg) {
return (_Arg);
}
/// <summary>
/// Forwards to gds with the destination first and the source second; the allocator is not read.
/// </summary>
internal static unsafe void CopyVariantToPointer(std.sl* allocator, dorviza.utils.Variant* _Ptr, dorviza.utils.Variant* source) {
gds(_Ptr, source);
}
internal static int abs(int _X) {
return Math.Abs(_X);
}
internal static unsafe int CompareUStrings(dorviza.utils.dorviza_ustring* self, dorviza.utils.dorviza_ustring* other) {
return gcg(self, other);
}
/// <summary>
/// Placement form: returns _Where unchanged and ignores size, so the caller supplies the storage
/// and nothing is allocated. The overloads for the f, q, ab and k tags do the same.
/// </summary>
internal static unsafe void* PlacementAllocate(ulong size, void* _Where, o.__clr_placement_new_t tag) {
return (_Where);
}
internal static unsafe void* PlacementAllocate(ulong size, void* _Where, f.__clr_placement_new_t tag) {
return (_Where);
}
/// <summary>
/// Matching placement delete that does nothing, because the placement forms never allocate the
/// storage.
/// </summary>
internal static unsafe void delete(void* pointer, void* place, f.__clr_placement_new_t tag) {
}
/// <summary>
/// Values whose signed form is zero or negative pass through unchanged, so 0 stays 0 and values
/// with the high bit set are kept as they are. Any other value keeps only its low 16 bits, ORed
/// into 0x80070000. For example, 5 becomes 0x80070005, which is -2147024891 as an int, and 70000
/// keeps only 4464.
/// </summary>
internal static int HRESULT_FROM_WIN32(uint x) {
uint result;
if (((int) x <= 0))
{
result = x;
}
else
{
result = ((x & 65535u) | 2147942400u);
}
return (int) result;
}
/// <summary>
/// The product is formed in 64 bits so it cannot wrap. For example, 70000 * 70000 = 4900000000 is
/// above uint.MaxValue, so the method returns -2147024362 and leaves *piResult unchanged; 0 means
/// the result was written.
/// </summary>
internal static unsafe int MultiplyUInt32Checked(uint* piResult, uint iLeft, uint iRight) {
ulong product = ((ulong) iLeft * (ulong) iRight);
if ((product > uint.MaxValue)) {
return -2147024362;
}
*(int*)piResult = (int) product;
return 0;
}
/// <summary>
/// Raises the code and flags with an argument count of 0 and a null argument array.
/// </summary>
internal static unsafe void RaiseWin32Exception(uint dwExceptionCode, uint dwExceptionFlags) {
RaiseException(dwExceptionCode, dwExceptionFlags, 0u, (void*) 0);
}
/// <summary>
/// The single code -2147024882 is sent to AfxThrowMemoryException; every other hr goes to
/// AfxThrowOleException.
/// </summary>
internal static void ThrowIfOleFailed(int hr) {
if ((hr == -2147024882)) {
AfxThrowMemoryException();
}
AfxThrowOleException(hr);
}
internal static unsafe void InitCriticalSectionNoop(ATL.CComCriticalSection* self) {
}
/// <summary>
/// gfl returning nonzero counts as success and yields 0. On a zero return the last Win32 error is
/// mapped with the same rule as HRESULT_FROM_WIN32, so error 8 becomes 0x80070008.
/// </summary>
internal static unsafe int TryInitializeCriticalSection(ATL.CComCriticalSection* self) {
uint error;
int hr = 0;
if ((gfl((_RTL_CRITICAL_SECTION*) self, 0u, 0u) == 0)) {
error = GetLastError();
uint code;
if (((int) error <= 0))
{
code = error;
}
else
{
code = ((error & 65535u) | 2147942400u);
}
hr = (int) code;
}
return hr;
}
/// <summary>
/// Always reports 0, because deleting the section gives no failure result here.
/// </summary>
internal static unsafe int DeleteCriticalSectionWrapper(ATL.CComCriticalSection* self) {
DeleteCriticalSection((_RTL_CRITICAL_SECTION*) self);
return 0;
}
/// <summary>
/// A zero stored pointer yields null rather than a new empty string. Otherwise the copy is sized by
/// SysStringByteLen, so it has the same byte length as the source, embedded null characters
/// included.
/// </summary>
internal static unsafe char* CloneBstr(ATL.CComBSTR* self) {
ulong bstr = (ulong) *(long*)self;
if ((bstr == 0ul))
{
return null;
}
if ((bstr != 0ul))
{
uint byteLength = SysStringByteLen(bstr);
return SysAllocStringByteLen(*(long*)self, byteLength);
}
return SysAllocStringByteLen(0, 0u);
}
/// <summary>
/// True only when the stored string pointer is zero; an allocated string of length 0 counts as not
/// empty.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsBstrEmpty(ATL.CComBSTR* self) {
return !(*(long*)self != 0 ? true : false);
}
internal static unsafe int CopyComVariant(ATL.CComVariant* self, tagVARIANT* pSrc) {
return VariantCopy((tagVARIANT*) self, pSrc);
}
/// <summary>
/// Stores the manager pointer in the first 8 bytes of self.
/// </summary>
internal static unsafe void SetNilStringManager(ATL.CNilStringData* self, ATL.IAtlStringMgr* pMgr) {
*(long*)self = (long) pMgr;
}
[SpecialName()]
internal static unsafe ATL.CFileTimeSpan* CopyFileTimeSpan(ATL.CFileTimeSpan* self, ATL.CFileTimeSpan* span) {
*(long*)self = *(long*)span;
return (self);
}
internal static int _AfxInitManaged() {
return 0;
}
[SpecialName()]
internal static unsafe CDumpContext* PassDumpContext(CDumpContext* self, CDumpContext* dcSrc) {
return (self);
}
/// <summary>
/// Moves ownership: the handle is read from other, other is zeroed, then the handle is written into
/// self. Reading before zeroing keeps a self-move (self == other) intact. Whatever self held before
/// is overwritten without being closed.
/// </summary>
[SpecialName()]
internal static unsafe ATL.CHandle* MoveCHandle(ATL.CHandle* self, ATL.CHandle* other) {
void* handle = (void*) *(long*)other;
*(long*)other = 0;
*(long*)self = (long) handle;
return (self);
}
/// <summary>
/// Overwrites the stored handle; the previous value is not closed here.
/// </summary>
internal static unsafe void AttachHandle(ATL.CHandle* self, void* handle) {
*(long*)self = (long) handle;
}
/// <summary>
/// Clears the slot and returns the old handle, so the caller now owns it and the holder will not
/// close it.
/// </summary>
internal static unsafe void* DetachHandle(ATL.CHandle* self) {
long handle = *(long*)self;
*(long*)self = 0;
return (void*) handle;
}
internal static unsafe ATL.CAtlReleaseManagedClassFactories* PassReleaseFactories(ATL.CAtlReleaseManagedClassFactories* self) {
return (self);
}
/// <summary>
/// Registers fji as a callback to run at exit through _atexit_m.
/// </summary>
internal static unsafe void RegisterStringMgrExitCleanup() {
_atexit_m(fji);
}
internal static unsafe ATL.IAtlStringMgr* AsStringMgrInterface(ATL.CAtlStringMgr* self) {
return (ATL.IAtlStringMgr*) self;
}
/// <summary>
/// Runs fjq and returns self; RunStringMgrInitializer runs the same fjq without an object.
/// </summary>
internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* InitializeStringMgrStatics(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self) {
fjq();
return (self);
}
internal static unsafe void* StaticInitializerAddress(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self) {
return ((void*) self);
}
internal static unsafe void RunStringMgrInitializer() {
fjq();
}
/// <summary>
/// Compares against the room left below ulong.MaxValue, so the addition itself can never wrap. For
/// example, tLeft = ulong.MaxValue - 5 with tRight = 6 fails with -2147024362 and leaves *ptResult
/// unchanged.
/// </summary>
internal static unsafe int AddUInt64Checked(ulong* ptResult, ulong tLeft, ulong tRight) {
if (((ulong.MaxValue - tLeft) < tRight)) {
return -2147024362;
}
*(long*)ptResult = (long) (tLeft + tRight);
return 0;
}
/// <summary>
/// This method and the 22 BindCategory methods after it each return self unchanged; the category
/// name is never read.
/// </summary>
internal static unsafe ATL.wa* BindCategory1(ATL.wa* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wc* BindCategory2(ATL.wc* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.we* BindCategory3(ATL.we* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wg* BindCategory4(ATL.wg* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wi* BindCategory5(ATL.wi* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wk* BindCategory6(ATL.wk* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wm* BindCategory7(ATL.wm* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wo* BindCategory8(ATL.wo* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wq* BindCategory9(ATL.wq* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.ws* BindCategory10(ATL.ws* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wu* BindCategory11(ATL.wu* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.ww* BindCategory12(ATL.ww* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.wy* BindCategory13(ATL.wy* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xa* BindCategory14(ATL.xa* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xc* BindCategory15(ATL.xc* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xe* BindCategory16(ATL.xe* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xg* BindCategory17(ATL.xg* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xi* BindCategory18(ATL.xi* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xk* BindCategory19(ATL.xk* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xm* BindCategory20(ATL.xm* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xo* BindCategory21(ATL.xo* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xq* BindCategory22(ATL.xq* self, char* pszCategoryName) {
return (self);
}
internal static unsafe ATL.xs* BindCategory23(ATL.xs* self, char* pszCategoryName) {
return (self);
}
/// <summary>
/// Zero is handled first so the division below never divides by zero. Otherwise the multiply is
/// allowed only when tRight is at most MaxValue / tLeft. For example, 2^32 * 2^32 fails, because
/// MaxValue / 2^32 = 2^32 - 1 is less than 2^32.
/// </summary>
internal static unsafe int MultiplyUInt64Checked(ulong* ptResult, ulong tLeft, ulong tRight) {
if ((tLeft == 0ul))
{
*(long*)ptResult = 0;
return 0;
}
if ((ulong.MaxValue / tLeft < tRight)) {
return -2147024362;
}
*(long*)ptResult = (long) (tLeft * tRight);
return 0;
}
/// <summary>
/// Room-left test against int.MaxValue. For example, tLeft = 2147483000 leaves room for 647, so
/// tRight = 1000 fails with -2147024362 and *ptResult is not written.
/// </summary>
internal static unsafe int AddInt32Checked(int* ptResult, int tLeft, int tRight) {
if (((int.MaxValue - tLeft) < tRight)) {
return -2147024362;
}
*(int*)ptResult = (tLeft + tRight);
return 0;
}
internal static unsafe void FinalizeVn(ATL.vn* self) {
fkh(self);
}
/// <summary>
/// Rounds n up to the next multiple of nAlign; the mask only works when nAlign is a power of two.
/// For example, n = 13 with nAlign = 8 gives (13 + 7) &amp; ~7 = 16, and n = 16 stays 16.
/// </summary>
internal static int AlignToBoundary(int n, uint nAlign) {
return ((n + (int) nAlign) - 1 & ~((int) nAlign - 1));
}
internal static unsafe int AddUInt32Checked(uint* ptResult, uint tLeft, uint tRight) {
// The same room-left test is used for uint; uint.MaxValue + 1 is rejected and *ptResult stays
// unchanged.
if (((uint.MaxValue - tLeft) < tRight)) {
return -2147024362;
}
*(int*)ptResult = (int) (tLeft + tRight);
return 0;
}
/// <summary>
/// Reads the first 32-bit field of the Version object.
/// </summary>
internal static unsafe int ReadVersionValue(style_maker.Version* self) {
return *(int*)self;
}
internal static unsafe std.me* PassMe(std.me* _Arg) {
return (_Arg);
}
internal static unsafe style_maker.bn.__l2.adr* PassAdr(style_maker.bn.__l2.adr* _Arg) {
return (_Arg);
}
/// <summary>
/// Frees 16 bytes at self only when _Dealloc is true; with false nothing is released.
/// </summary>
internal static unsafe void FreeAdx(std.adx* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc) {
if (_Dealloc) {
delete(self, 16ul);
}
}
/// <summary>
/// Always true; the argument is not inspected.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsAdrValid(style_maker.bn.__l2.adr* _Arg) {
return true;
}
internal static unsafe style_maker.bn.__l2.adr* PassAdrSlot(style_maker.bn.__l2.adr* _Arg) {
return (_Arg);
}
internal static unsafe style_maker.bn.__l2.adr* PassAdrValue(style_maker.bn.__l2.adr* _Val) {
return (_Val);
}
internal static unsafe style_maker.bn.__l2.adr* PassAdrRef(style_maker.bn.__l2.adr* _Arg) {
return (_Arg);
}
internal static unsafe void* PlacementAllocate(ulong size, void* _Where, q.__clr_placement_new_t tag) {
return (_Where);
}
/// <summary>
/// Returns the shared static flag dwf.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsFlagSet() {
return dwf;
}
/// <summary>
/// Passes the same pointer to frv twice, once viewed as the list and once as its allocator.
/// </summary>
internal static unsafe void ClearAepList(std.aep* self) {
frv((std.aev*) self, (std.afb*) self);
}
/// <summary>
/// Reinterprets the executor as its interface pointer and hands it to ggg. The welcome-object and
/// licence-feedback release helpers below follow the same pattern with their own callees.
/// </summary>
internal static unsafe void ReleaseJavaScriptExecutor(Rensario.WebViewJavaScriptExecutor* self) {
ggg((Rensario.IJavaScriptExecutor*) self);
}
internal static unsafe void NotifyProductFamily(LicenseManagerFeedback* self, eProductFamily pf) {
}
internal static unsafe void ReleaseWelcomeUpdate(style_maker.SBWelcomeUpdate* self) {
ghk((Rensario.IWelcomeUpdate*) self);
}
internal static unsafe void ReleaseWelcomeLicense(style_maker.SBWelcomeLicense* self) {
ggn((Rensario.IWelcomeLicense*) self);
}
internal static unsafe void ReleaseWelcomeUrls(style_maker.SBWelcomeUrls* self) {
ggo((Rensario.IWelcomeUrls*) self);
}
/// <summary>
/// fnc always runs. The storage is freed only when bit 0 of flags is set, so flags 0 cleans up an
/// object whose memory belongs to someone else. self is returned either way.
/// </summary>
internal static unsafe void* DestroyMemoryShifter(dorviza.utils.X64MemoryShifter* self, uint flags) {
fnc(self);
if (((flags & 1u) != 0u))
{
delete(self, (ulong)sizeof(dorviza.utils.X64MemoryShifter));
}
return ((void*) self);
}
internal static unsafe void ReleaseLicenseFeedback(LicenseManagerFeedback* self) {
ghe((common_licensing.IAppFeedback*) self);
}
/// <summary>
/// Turns the stored pointer back into a GCHandle and casts its target. A null target gives null,
/// and a target of another type makes the cast throw InvalidCastException.
/// </summary>
[SecuritySafeCritical()]
internal static unsafe StyleMaker.StyleMakerForm GetStyleMakerFormFromHandle(NativeHandle* self) {
IntPtr pointer = new IntPtr(*(long*)self);
GCHandle handle = ((GCHandle) pointer);
return ((StyleMaker.StyleMakerForm) handle.Target);
}
/// <summary>
/// Frees the GCHandle and zeroes the slot, so the form may be collected once nothing else refers to
/// it.
/// </summary>
[DebuggerStepThrough()]
[SecurityCritical()]
internal static unsafe void FreeStyleMakerFormHandle(NativeHandle* self) {
IntPtr pointer = new IntPtr(*(long*)self);
GCHandle handle = ((GCHandle) pointer);
handle.Free();
*(long*)self = 0;
}
/// <summary>
/// Allocates a second, independent GCHandle to the same target, so self and other must each be
/// freed on their own. Any handle self held before is overwritten without being freed.
/// </summary>
[SpecialName()]
internal static unsafe NativeHandle* CopyGcHandle(NativeHandle* self, NativeHandle* other) {
IntPtr pointer = new IntPtr(*(long*)other);
GCHandle source = ((GCHandle) pointer);
IntPtr copy = ((IntPtr) GCHandle.Alloc(source.Target));
*(long*)self = (long) copy.ToPointer();
return (self);
}
/// <summary>
/// Allocates a new GCHandle and stores it in the slot; it keeps the form alive until
/// FreeStyleMakerFormHandle runs.
/// </summary>
internal static unsafe NativeHandle* AllocStyleMakerFormHandle(NativeHandle* self, StyleMaker.StyleMakerForm target) {
IntPtr pointer = ((IntPtr) GCHandle.Alloc(target));
*(long*)self = (long) pointer.ToPointer();
return (self);
}
/// <summary>
/// Retargets the handle already stored in self and allocates nothing, so self must already hold a
/// live handle.
/// </summary>
[SecurityCritical()]
[DebuggerStepThrough()]
internal static unsafe qi* SetWelcomeDialogTarget(qi* self, StyleMaker.SBWelcomeDialog target) {
IntPtr pointer = new IntPtr(*(long*)self);
GCHandle handle = ((GCHandle) pointer);
handle.Target = target;
return (self);
}
/// <summary>
/// Views both lists through the same aet layout and lets fqy do the assignment.
/// </summary>
internal static unsafe std.aep* AssignAepList(std.aep* self, std.aep* _Right) {
fqy((std.aet*) self, (std.aet*) _Right);
return (self);
}
/// <summary>
/// An iterator here is just the 8-byte node pointer, so copying that pointer copies the iterator.
/// </summary>
internal static unsafe std.aee* CopyAetIterator(std.aet* self, std.aee* result) {
*(long*)result = *(long*)self;
return (result);
}
internal static unsafe std.aee* CopyAetHeadIterator(std.aet* self, std.aee* result) {
*(long*)result = *(long*)self;
return (result);
}
internal static unsafe void ClearAetList(std.aet* self) {
frv((std.aev*) self, (std.afb*) self);
}
internal static unsafe void ResetRwNode(std.rw* self) {
fqz(self);
}
/// <summary>
/// Stores only the node pointer; the list argument is not kept.
/// </summary>
internal static unsafe std.aee* InitNodeIterator(std.aee* self, std.aeu* node, std.aev* list) {
*(long*)self = (long) node;
return (self);
}
internal static unsafe std.aex* AsAexView(std.aew* self) {
return (std.aex*) self;
}
internal static unsafe std.aez* AsAezView(std.aey* self) {
return (std.aez*) self;
}
internal static unsafe std.afa* InitNodeIteratorFromParts(std.afa* self, std.aeu* _Pnode, std.aev* _Plist) {
*(long*)self = (long) _Pnode;
return (self);
}
internal static unsafe std.aev* AsAevList(std.aet* self) {
return (std.aev*) self;
}
internal static unsafe std.aev* AsAevListAlt(std.aet* self) {
return (std.aev*) self;
}
internal static unsafe std.afb* AsAfbAllocator(std.aet* self) {
return (std.afb*) self;
}
internal static unsafe std.ev* ReadAedValue(std.aed* self) {
return (std.ev*) *(long*)self;
}
internal static unsafe std.afb* AsAfbFromAfd(std.afd* self) {
return (std.afb*) self;
}
/// <summary>
/// Stores the result of fsg, called on the allocator view of the same object, into its first field.
/// </summary>
internal static unsafe void SetAetFromAfb(std.aet* self) {
*(long*)self = (long) fsg((std.afb*) self);
}
internal static unsafe std.afc* PassAfcTarget(std.aet* self, std.afc* result) {
return (result);
}
internal static unsafe std.rx* AsRxFromRw(std.rw* self) {
return (std.rx*) self;
}
internal static unsafe void ReserveRwRange(std.rw* self, void** _First, void** _Last) {
}
internal static unsafe std.afc* AsAfcFromAet(std.aet* self) {
return (std.afc*) self;
}
internal static unsafe std.rx* AsRxFromRy(std.ry* self) {
return (std.rx*) self;
}
internal static unsafe std.afc* AsAfcFromAfe(std.afe* self) {
return (std.afc*) self;
}
internal static unsafe std.afa* CopyAfaFromIterator(std.afa* self, std.aee* _It) {
*(long*)self = *(long*)_It;
return (self);
}
internal static unsafe std.aes* ZeroAesValue(std.aes* self) {
*(long*)self = 0;
return (self);
}
internal static unsafe std.aer* SetLoginRequestHandler(std.aer* self, dorviza.login.LoginRequestHandler* _Ptr) {
*(long*)self = (long) _Ptr;
return (self);
}
internal static unsafe std.aes* PassAes(std.aes* _Arg) {
return (_Arg);
}
internal static unsafe std.aer* PassAer(std.aer* _Arg) {
return (_Arg);
}
internal static unsafe dorviza.login.LoginDialog* ExchangeLoginDialog(dorviza.login.LoginDialog** _Val, dorviza.login.LoginDialog** _New_val) {
long previous = *(long*)_Val;
*(long*)_Val = *(long*)_New_val;
return (dorviza.login.LoginDialog*) previous;
}
internal static unsafe std.aep* PassAep(std.aep* _Arg) {
return (_Arg);
}
internal static unsafe std.ev* PassEv(std.ev* _Val) {
return (_Val);
}
internal static unsafe std.aev* PassAev(std.aev* _Val) {
return (_Val);
}
internal static unsafe std.aev* PassAevSlot(std.aev* _Val) {
return (_Val);
}
internal static unsafe std.ev* ReadEvPointer(std.ev** _It) {
return (std.ev*) *(long*)_It;
}
internal static unsafe std.afb* PassAfb(std.afb* _Arg) {
return (_Arg);
}
internal static unsafe void SwapHnNoop(std.hn* _Left, std.hn* _Right) {
}
internal static unsafe void SwapAeuPointers(std.aeu** _Left, std.aeu** _Right) {
std.aeu* temp = (std.aeu*) *(long*)_Left;
*(long*)_Left = *(long*)_Right;
*(long*)_Right = (long) temp;
}
internal static unsafe void SwapUInt64Values(ulong* _Left, ulong* _Right) {
ulong temp = (ulong) *(long*)_Left;
*(long*)_Left = *(long*)_Right;
*(long*)_Right = (long) temp;
}
internal static unsafe void DestroyRxRange(void** _First, void** _Last, std.rx* _Al) {
}
internal static unsafe std.afa* CopyIteratorToAfa(std.aee* self, std.afa* result) {
*(long*)result = *(long*)self;
return (result);
}
/// <summary>
/// Iterators compare by the node pointer they hold, so two iterators are equal exactly when they
/// point at the same node.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsAfaNotEqual(std.afa* self, std.afa* _Right) {
return !(*(long*)self == *(long*)_Right ? true : false);
}
/// <summary>
/// Returns the address 32 bytes past the node pointer held by the iterator.
/// </summary>
internal static unsafe std.ev* GetAfaOffsetPointer(std.afa* self) {
return (std.ev*) (*(long*)self + 32);
}
/// <summary>
/// Nodes are 64 bytes each, and counts above 288230376151711743 trigger dwt before the multiply.
/// Blocks of 4096 bytes or more come from egc and smaller nonzero ones from new, while a count of 0
/// returns null. For example, 100 nodes = 6400 bytes go to egc, and 10 nodes = 640 bytes go to new.
/// </summary>
internal static unsafe std.aeu* AllocateAeuNodes(std.afb* self, ulong _Count) {
if ((_Count > 288230376151711743ul)) {
dwt();
}
ulong byteCount = (_Count * 64ul);
void* memory;
if ((byteCount >= 4096ul)) {
memory = egc(byteCount);
}
else
{
if ((byteCount != 0ul))
{
memory = @new(byteCount);
}
else
{
memory = null;
}
}
return (std.aeu*) memory;
}
internal static unsafe std.rx* PassRx(std.rx* self) {
return (self);
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsAfaEqual(std.afa* self, std.afa* _Right) {
return (*(long*)self == *(long*)_Right ? true : false);
}
internal static unsafe void SwapAeuPointersAlt(std.aeu** _Left, std.aeu** _Right) {
std.aeu* temp = (std.aeu*) *(long*)_Left;
*(long*)_Left = *(long*)_Right;
*(long*)_Right = (long) temp;
}
internal static unsafe void ClearAeeRange(std.aee* _First, std.aee* _Last) {
}
/// <summary>
/// Zeroes the first 8 bytes; the tag only selects this overload.
/// </summary>
internal static unsafe std.aey* InitAeyZero(std.aey* self, std._Zero_then_variadic_args_t tag) {
*(long*)self = 0;
return (self);
}
/// <summary>
/// Copies the handler pointer out of its slot into self.
/// </summary>
internal static unsafe std.aew* InitAewFromHandler(std.aew* self, std._Zero_then_variadic_args_t tag, dorviza.login.LoginRequestHandler** handler) {
*(long*)self = *(long*)handler;
return (self);
}
/// <summary>
/// Frees one 64-byte node, the per-node size AllocateAeuNodes uses; _Al is not read.
/// </summary>
internal static unsafe void DeallocateAeuNode(std.afb* _Al, std.aeu* _Ptr) {
delete(_Ptr, 64ul);
}
internal static unsafe void DestroyEvRange(std.ev** _First, std.ev** _Last) {
}
internal static unsafe std.afc* PassAfc(std.afc* _Arg) {
return (_Arg);
}
internal static unsafe std._One_then_variadic_args_t* PassOneThenVariadic(std._One_then_variadic_args_t* _Arg) {
return (_Arg);
}
internal static unsafe std.afb* PassAfbAllocator(std.afb* _Arg) {
return (_Arg);
}
internal static unsafe std.afc* PassAfcIter(std.afc* _Arg) {
return (_Arg);
}
internal static unsafe void AssignAeuPointer(std.aeu** _Obj, std.aeu** source) {
*(long*)_Obj = *(long*)source;
}
internal static unsafe ulong* PassUInt64Pointer(ulong* _Arg) {
return (_Arg);
}
/// <summary>
/// 288230376151711743 * 64 = 18446744073709551552, the largest multiple of 64 that fits in a ulong,
/// so dwt is called for any count that would wrap.
/// </summary>
internal static ulong CheckedByteSizeFor64(ulong _Count) {
if ((_Count > 288230376151711743ul)) {
dwt();
}
return (_Count * 64ul);
}
internal static unsafe std.ev* PassEvValue(std.ev* _Val) {
return (_Val);
}
internal static unsafe std.afb* PassAfbRef(std.afb* self) {
return (self);
}
internal static unsafe void ReleaseAfjNode(std.afj* self) {
ftt((std.afg*) self);
}
/// <summary>
/// Reports the same node-count limit that CheckedByteSizeFor64 and AllocateAeuNodes enforce; self
/// is not read.
/// </summary>
internal static unsafe ulong MaxAetSize(std.aet* self) {
return 288230376151711743ul;
}
internal static unsafe std.afb* AsAfbFromAetAlt(std.aet* self) {
return (std.afb*) self;
}
internal static unsafe ulong MaxAfbSize(std.afb* allocator) {
return 288230376151711743ul;
}
internal static unsafe std.afb* AsAfbFromAfdAlt(std.afd* self) {
return (std.afb*) self;
}
internal static unsafe std.aeu** PassAeuPointer(std.aeu** _Arg) {
return (_Arg);
}
internal static unsafe dorviza.login.LoginRequestHandler** PassLoginRequestHandler(dorviza.login.LoginRequestHandler** _Arg) {
return (_Arg);
}
/// <summary>
/// Same store-and-return-previous exchange as the handler slots, applied to a node pointer.
/// </summary>
internal static unsafe std.aeu* ExchangeAeuPointer(std.aeu** _Val, std.aeu** _New_val) {
long previous = *(long*)_Val;
*(long*)_Val = *(long*)_New_val;
return (std.aeu*) previous;
}
internal static unsafe void DestroyAeuPointer(std.aeu** _Obj) {
}
internal static unsafe std.aeu** PassAeuSlot(std.aeu** _Val) {
return (_Val);
}
internal static unsafe void* AsVoidFromAeuSlot(std.aeu** _It) {
return ((void*) _It);
}
internal static unsafe std.aeu** PassAeuSlotAlt(std.aeu** _Arg) {
return (_Arg);
}
internal static unsafe std.aeu* ExchangeAeuWithVoid(std.aeu** _Val, void** _New_val) {
long previous = *(long*)_Val;
*(long*)_Val = *(long*)_New_val;
return (std.aeu*) previous;
}
internal static unsafe std.ev* PassEvAlt(std.ev* _Val) {
return (_Val);
}
/// <summary>
/// Strict ordering: true only when fvc returns a negative value, so equal elements give false both
/// ways.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsEvLess(std.afc* self, std.ev* _Left, std.ev* _Right) {
return (fvc(_Left, _Right) < 0 ? true : false);
}
internal static unsafe void AssignAeuPointerFromSlot(std.aeu** _Obj, std.aeu** source) {
*(long*)_Obj = *(long*)source;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool IsEvLessThan(std.ev* _Left, std.ev* _Right) {
return (fvc(_Left, _Right) < 0 ? true : false);
}
internal static unsafe void* AsVoidFromEv(std.ev* _It) {
return ((void*) _It);
}
internal static unsafe std.aeu** PassAeuSlotRef(std.aeu** _Arg) {
return (_Arg);
}
internal static unsafe std.ev* PassEvRef(std.ev* _Val) {
return (_Val);
}
/// <summary>
/// Integer division by 86400 truncates toward zero. For example, 172800 gives 2, 90000 gives 1 and
/// -90000 gives -1.
/// </summary>
internal static unsafe long GetTimeSpanDays(ATL.CTimeSpan* self) {
return *(long*)self / 86400;
}
/// <summary>
/// Stores the value as given, with no conversion; GetTimeSpanDays later divides it by 86400.
/// </summary>
internal static unsafe ATL.CTimeSpan* SetTimeSpanTicks(ATL.CTimeSpan* self, long time) {
*(long*)self = time;
return (self);
}
internal static unsafe ATL.CTime* SetTimeTicks(ATL.CTime* self, long time) {
*(long*)self = time;
return (self);
}
internal static unsafe int CompareUStringsOrdinal(dorviza.utils.dorviza_ustring* self, dorviza.utils.dorviza_ustring* other) {
return gcr(self, other);
}
/// <summary>
/// The length from ghz is narrowed to int.
/// </summary>
internal static unsafe int GetUStringLength(dorviza.utils.dorviza_ustring* self) {
return (int) ghz(self);
}
/// <summary>
/// The index is converted to ulong before ghd sees it, so a negative index arrives as a very large
/// value. The 16-bit code unit found there is returned as a char.
/// </summary>
[return: MarshalAs(UnmanagedType.U2)]
internal static unsafe char GetUStringChar(dorviza.utils.dorviza_ustring* self, int index) {
return (char) *(ushort*)ghd(self, (ulong) index);
}
internal static unsafe void delete(void* pointer, void* place, ab.__clr_placement_new_t tag) {
}
internal static unsafe void* PlacementAllocate(ulong size, void* _Where, ab.__clr_placement_new_t tag) {
return (_Where);
}
/// <summary>
/// Returns _time64's result, which also stores it in *_Time when that pointer is not null.
/// </summary>
internal static unsafe long GetCurrentTime64(long* _Time) {
return _time64(_Time);
}
internal static unsafe int ReadSmEventValue(style_maker.SMEvent* self) {
return *(int*)self;
}
/// <summary>
/// Returns the document pointer kept in the manager's first field, without checking it for zero.
/// </summary>
internal static unsafe style_maker.StyleDocument* GetDocumentFromManager(style_maker.DocumentManager* self) {
return (style_maker.StyleDocument*) *(long*)self;
}
internal static unsafe void RegisterSmCleanup() {
_atexit_m(fvw);
}
/// <summary>
/// gip always runs; the 16 bytes are freed only when bit 0 of flags is set.
/// </summary>
internal static unsafe void* DestroySmBitmap(style_maker.SMBitmap* self, uint flags) {
gip(self);
if (((flags & 1u) != 0u))
{
delete(self, 16ul);
}
return ((void*) self);
}
[SecuritySafeCritical()]
internal static unsafe style_maker.UIManager GetUIManagerFromHandle(afx* self) {
IntPtr pointer = new IntPtr(*(long*)self);
GCHandle handle = ((GCHandle) pointer);
return ((style_maker.UIManager) handle.Target);
}
/// <summary>
/// Same lookup as GetUIManagerFromHandle; CopyUIManagerHandle uses this one.
/// </summary>
[SecuritySafeCritical()]
internal static unsafe style_maker.UIManager GetUIManagerFromHandleAlt(afx* self) {
IntPtr pointer = new IntPtr(*(long*)self);
GCHandle handle = ((GCHandle) pointer);
return ((style_maker.UIManager) handle.Target);
}
/// <summary>
/// Reads other's target, then points self's existing handle at it. self must already hold a live
/// handle, for example one from AllocNullUIManagerHandle, and no new handle is allocated.
/// </summary>
internal static unsafe afx* CopyUIManagerHandle(afx* self, afx* other) {
IntPtr pointer;
style_maker.UIManager manager = GetUIManagerFromHandleAlt(other);
pointer = new IntPtr(*(long*)self);
GCHandle handle = ((GCHandle) pointer);
handle.Target = manager;
return (self);
}
[DebuggerStepThrough()]
[SecurityCritical()]
internal static unsafe afx* SetUIManagerTarget(afx* self, style_maker.UIManager target) {
IntPtr pointer = new IntPtr(*(long*)self);
GCHandle handle = ((GCHandle) pointer);
handle.Target = target;
return (self);
}
[DebuggerStepThrough()]
[SecurityCritical()]
internal static unsafe void FreeUIManagerHandle(afx* self) {
IntPtr pointer = new IntPtr(*(long*)self);
GCHandle handle = ((GCHandle) pointer);
handle.Free();
*(long*)self = 0;
}
internal static unsafe afx* AllocUIManagerHandle(afx* self, style_maker.UIManager target) {
IntPtr pointer = ((IntPtr) GCHandle.Alloc(target));
*(long*)self = (long) pointer.ToPointer();
return (self);
}
/// <summary>
/// Allocates a handle whose target is null, so the slot exists before SetUIManagerTarget or
/// CopyUIManagerHandle fills it.
/// </summary>
[DebuggerStepThrough()]
[SecuritySafeCritical()]
internal static unsafe afx* AllocNullUIManagerHandle(afx* self) {
IntPtr pointer = ((IntPtr) GCHandle.Alloc(null));
*(long*)self = (long) pointer.ToPointer();
return (self);
}
/// <summary>
/// Returns the pointer to the smaller of the two values, and _Left on a tie. For example, *_Left =
/// 3 and *_Right = 7 returns _Left, while *_Left = 9 and *_Right = 4 returns _Right.
/// </summary>
internal static unsafe int* MaxIntPointer(int* _Left, int* _Right) {
int* result;
if ((*(int*)_Right >= *(int*)_Left))
{
result = _Left;
}
else
{
result = _Right;
}
return (result);
}
/// <summary>
/// Returns the pixel buffer pointer kept in the bitmap's first field.
/// </summary>
internal static unsafe style_maker.SMBitmap.Pixel* GetSmBitmapPixels(style_maker.SMBitmap* self) {
return (style_maker.SMBitmap.Pixel*) *(long*)self;
}
/// <summary>
/// Copies a managed Bitmap's pixels into an SMBitmap through glw and returns glw's result; it
/// returns false when smBmp is null or no lock data came back.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CopyBitmapToSmBitmap(Bitmap bitmap, style_maker.SMBitmap* smBmp) {
BitmapData data;
byte valid;
bool copied;
void* pixels;
uint stride;
uint width;
uint height;
Rectangle bounds;
Point origin;
Size size = bitmap.Size;
origin = new Point(0, 0);
bounds = new Rectangle(origin, size);
// The whole image is locked read-only and converted to 32 bits per pixel, so glw always receives
// 4-byte pixels.
data = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
if (((smBmp != null) && (data != null))) {
valid = 1;
}
else
{
valid = 0;
}
// The DEBUG symbol defined at the top of the file keeps this assertion compiled in.
Debug.Assert(valid != 0);
if (((smBmp != null) && (data != null))) {
IntPtr scan0 = data.Scan0;
height = ((uint) data.Height);
width = ((uint) data.Width);
stride = ((uint) data.Stride);
pixels = scan0.ToPointer();
// The stride is passed separately from the width because rows in the locked buffer can be padded
// beyond width * 4 bytes.
copied = glw(smBmp, ((byte*) pixels), stride, width, height);
// The bits are unlocked only after glw has finished reading from Scan0.
bitmap.UnlockBits(data);
return copied;
}
return false;
}
internal static unsafe void* PlacementAllocate(ulong size, void* _Where, k.__clr_placement_new_t tag) {
return (_Where);
}
internal static unsafe void delete(void* pointer, void* place, k.__clr_placement_new_t tag) {
}
/// <summary>
/// Skips self-assignment: otherwise fwz would clear self before fxd copied from that same object.
/// </summary>
internal static unsafe std.ew* AssignEwIfDifferent(std.ew* self, std.ew* _Right) {
if (((nint) self != (nint) _Right)) {
fwz(self);
fxd(self, _Right);
}
return (self);
}
}
