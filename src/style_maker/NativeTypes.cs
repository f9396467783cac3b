using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace style_maker {
  // Each of these is the native-side view of an engine object: the first 8 bytes hold a GCHandle
  // to the managed object that does the work (see UnsafeNativeMethods.NewRef).

  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct StyleMakerApp {
    private long m_handle;
  }

  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct DocumentManager {
    private long m_handle;
  }

  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct ImageCollectionManager {
    private long m_handle;
  }

  [StructLayout(LayoutKind.Sequential, Size = 8)]
  public struct ImageCollection {
    private long m_handle;
  }

  public enum AddStrokeMode {
    enChangeDirection,
    enIsDropOut,
    enIsFadingOut,
    enIsFadingOut2,
    enIsImage,
    enIsNull
  }

  public enum AddStrokeActionId {
    AddChangeDirectionStroke,
    AddDropOutStroke,
    AddFadeOutStroke,
    AddFadeOutBeginningStroke,
    AddImageStroke,
    AddNullStroke
  }

  public enum AdjustStrokeWidthMode {
    enActionModifyAbsolute,
    enActionModifyScale
  }
}
