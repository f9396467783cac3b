/*
 * Static entry points that UIManager calls: each takes a pointer, recovers the managed
 * StyleMakerEngine, StyleDocument or StrokeImageCollection behind it, and forwards the call. A
 * pointer comes from NewRef, whose block holds a GCHandle in its first pointer-sized field; Target
 * reads it back and FreeRef releases it. Engine calls change state at once but queue their UI
 * callbacks until idle_tasks runs them. Changes to a document's stroke sets go through
 * StyleDocument.Change. Unreadable or unwritable files are caught through IsFileError and reported
 * as null, 0, -1 or false instead of thrown; any other exception still propagates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace style_maker {
  /// <summary>
  /// The style-making core that UIManager calls. Each pointer holds a GCHandle to the managed
  /// object doing the work; see StyleMakerEngine and StyleDocument.
  /// </summary>
  public static unsafe partial class UnsafeNativeMethods {
    #region References
    /// <summary>
    /// Allocates sizeof(T) bytes of unmanaged memory and writes a GCHandle to target into its first
    /// pointer-sized field; the handle keeps target alive until FreeRef. The same object can sit
    /// behind more than one T: the engine is wrapped as both StyleMakerApp and
    /// ImageCollectionManager.
    /// </summary>
    public static T* NewRef<T>(Object target) where T : unmanaged {
      T* reference = (T*)Marshal.AllocHGlobal(sizeof(T));
      *(IntPtr*)reference = GCHandle.ToIntPtr(GCHandle.Alloc(target));
      return reference;
    }

    /// <summary>
    /// Works on any pointer from NewRef, whatever its T; the cast throws InvalidCastException when
    /// the object behind it is not a T.
    /// </summary>
    public static T Target<T>(void* reference) {
      return (T)GCHandle.FromIntPtr(*(IntPtr*)reference).Target;
    }

    /// <summary>
    /// The pointer must come from NewRef and be freed once; after this call it, and any copy the UI
    /// still holds, must not be used again.
    /// </summary>
    public static void FreeRef(void* reference) {
      NativeMethods.DestroyNativeHandle((std.NativeHandle*)reference);
      Marshal.FreeHGlobal((IntPtr)reference);
    }

    /// <summary>
    /// The app pointer and the engine's CollectionManager both lead to the same StyleMakerEngine,
    /// so either overload reaches the same state.
    /// </summary>
    static StyleMakerEngine Engine(StyleMakerApp* app) {
      return Target<StyleMakerEngine>(app);
    }

    static StyleMakerEngine Engine(ImageCollectionManager* mgr) {
      return Target<StyleMakerEngine>(mgr);
    }

    static StyleDocument Doc(DocumentManager* mgr) {
      return Target<StyleDocument>(mgr);
    }

    /// <summary>
    /// Used as a catch filter, so only these types become a null, 0 or false result.
    /// OutOfMemoryException is included because Image.FromFile throws it for a file that is not a
    /// valid image.
    /// </summary>
    public static Boolean IsFileError(Exception e) {
      return e is IOException || e is InvalidDataException || e is UnauthorizedAccessException || e is InvalidOperationException || e is ArgumentException || e is FormatException || e is NotSupportedException || e is OutOfMemoryException;
    }
    #endregion

    #region App
    /// <summary>
    /// The four callbacks are never called directly by the engine; it queues them, and they run
    /// only when idle_tasks is called.
    /// </summary>
    public static StyleMakerApp* app_create(Action updateStyleParameters, Action<Int32> removeCollection, Action<Int32> refreshCollection, Action refreshAllStrokeInfo) {
      return NewRef<StyleMakerApp>(new StyleMakerEngine(updateStyleParameters, removeCollection, refreshCollection, refreshAllStrokeInfo));
    }

    /// <summary>
    /// Frees the documents and collections; the app itself stays, empty.
    /// </summary>
    public static void app_destroy(StyleMakerApp* app) {
      // Notifications still queued are dropped as well, so no callback fires for the freed
      // documents and collections.
      Engine(app).Destroy();
    }

    public static void idle_tasks(StyleMakerApp* app) {
      // The queue is copied before it runs, so a callback that queues more work leaves it for the
      // next call.
      Engine(app).IdleTasks();
    }

    public static void* load_cursor(UInt32 cursorID) {
      Cursor cursor;
      // Each listed id maps to a WinForms cursor; any other id gets the arrow cursor.
      switch(cursorID) {
        case 32513: cursor = Cursors.IBeam; break;
        case 32514: cursor = Cursors.WaitCursor; break;
        case 32515: cursor = Cursors.Cross; break;
        case 32516: cursor = Cursors.UpArrow; break;
        case 32642: cursor = Cursors.SizeNWSE; break;
        case 32643: cursor = Cursors.SizeNESW; break;
        case 32644: cursor = Cursors.SizeWE; break;
        case 32645: cursor = Cursors.SizeNS; break;
        case 32646: cursor = Cursors.SizeAll; break;
        case 32648: cursor = Cursors.No; break;
        case 32649: cursor = Cursors.Hand; break;
        case 32650: cursor = Cursors.AppStarting; break;
        case 32651: cursor = Cursors.Help; break;
        default: cursor = Cursors.Arrow; break;
      }
      return (void*)cursor.Handle;
    }

    public static Int32 app_createdoc_blank(StyleMakerApp* app) {
      return Engine(app).AddDocument(Engine(app).NewDocument());
    }

    /// <summary>
    /// Returns 0, and makes no document, when the file is missing or is not a style file.
    /// </summary>
    public static Int32 app_createdoc_fromfile(StyleMakerApp* app, String path) {
      StyleDocument document = Engine(app).ReadStyle(path);
      return (document != null) ? Engine(app).AddDocument(document) : 0;
    }

    public static Int32 app_createdoc_fromcollection(StyleMakerApp* app, Int32 collectionId) {
      // If the collection id is unknown, app_addcolltodoc does nothing and the new blank document
      // is still created and returned.
      Int32 id = app_createdoc_blank(app);
      app_addcolltodoc(app, collectionId, id);
      return id;
    }

    public static DocumentManager* app_GetDocManager(StyleMakerApp* app, Int32 documentId) {
      return Engine(app).GetDocument(documentId);
    }

    public static void docmgr_destroy(StyleMakerApp* app, Int32 documentId) {
      Engine(app).DestroyDocument(documentId);
    }

    public static void app_addcolltodoc(StyleMakerApp* app, Int32 collectionId, Int32 documentId) {
      ImageCollection* coll = Engine(app).GetCollection(collectionId);
      DocumentManager* mgr = Engine(app).GetDocument(documentId);
      // When either id is unknown, nothing happens. Once the id is in the document's Collections,
      // CollectionInUse reports true and canRemove turns false until the collection is
      // disassociated.
      if(coll != null && mgr != null) {
        Doc(mgr).AddStrokes(Target<StrokeImageCollection>(coll).Images);
        Doc(mgr).Collections.Add(collectionId);
      }
    }

    public static ImageCollectionManager* app_GetCollectionManager(StyleMakerApp* app) {
      return Engine(app).CollectionManager;
    }
    #endregion

    #region Document manager
    public static Int32 docmgr_numsets(DocumentManager* mgr) {
      return Doc(mgr).Current.sets.Count;
    }

    public static UInt32 docmgr_strokelength(DocumentManager* mgr, Int32 set) {
      // No bounds check: a set outside 0 to count-1 throws ArgumentOutOfRangeException from the
      // list indexer. The same holds for docmgr_getstroke and docmgr_removestrokeset.
      return (UInt32)Doc(mgr).Current.sets[set].Count;
    }

    public static void docmgr_setstrokelength(DocumentManager* mgr, UInt32 numStrokes) {
      // A count above Int32.MaxValue turns negative in this cast.
      Doc(mgr).SetStrokesPerSet((Int32)numStrokes);
    }

    public static Bitmap docmgr_getstroke(DocumentManager* mgr, Int32 set, Int32 strokeId) {
      return Doc(mgr).Current.sets[set][strokeId];
    }

    public static Int32 docmgr_strokewidth(DocumentManager* mgr) {
      return Doc(mgr).Current.strokeWidth;
    }

    /// <summary>
    /// Inserts an empty set at the given place, or at the end when the place is past it.
    /// </summary>
    public static void docmgr_addstrokesettodoc(DocumentManager* mgr, Int32 set) {
      StyleDocument doc = Doc(mgr);
      // The place is clamped into 0 to count. With 2 sets, set 5 gives Min(5, 2) = 2, so the set
      // is appended; set -3 gives Max(-3, 0) = 0, so it goes first. The new set has StrokesPerSet
      // empty (null) slots.
      doc.Change(state => state.sets.Insert(Math.Min(Math.Max(set, 0), state.sets.Count), new List<Bitmap>(new Bitmap[doc.StrokesPerSet])));
    }

    public static void docmgr_removestrokeset(DocumentManager* mgr, Int32 set) {
      Doc(mgr).Change(state => state.sets.RemoveAt(set));
    }

    public static Boolean docmgr_canerasestroke(DocumentManager* mgr, Int32 set, Int32 strokeId) {
      List<List<Bitmap>> sets = Doc(mgr).Current.sets;
      // Checks every index first, so the UI may ask with any set and slot: out of range or an
      // empty slot gives false, not an exception.
      return set >= 0 && set < sets.Count && strokeId >= 0 && strokeId < sets[set].Count && sets[set][strokeId] != null;
    }

    public static void docmgr_erasestroke(DocumentManager* mgr, Int32 set, Int32 strokeId) {
      // The slot is nulled, not removed, so the later strokes in the set keep their positions.
      Doc(mgr).Change(state => state.sets[set][strokeId] = null);
    }

    public static void docmgr_adjuststrokewidth(DocumentManager* mgr, UInt32 newWidth, AdjustStrokeWidthMode mode) {
      // Only enActionModifyScale asks SetWidth to scale the strokes; any other mode passes false.
      Doc(mgr).SetWidth((Int32)newWidth, mode == AdjustStrokeWidthMode.enActionModifyScale);
    }

    public static Object docmgr_getparameter(DocumentManager* mgr, String tag) {
      return Doc(mgr).GetParameter(tag);
    }

    public static void docmgr_setparameter(DocumentManager* mgr, String tag, Object value) {
      Doc(mgr).SetParameter(tag, value);
    }

    /// <summary>
    /// The manager is passed by value here, so &amp;mgr points at the local copy; its first field
    /// is the same handle, so Target still finds the document. docmgr_gettitle relies on the same
    /// thing.
    /// </summary>
    public static Boolean docmgr_isdirty(DocumentManager mgr) {
      return Doc(&mgr).Dirty;
    }

    public static void docmgr_resetdirty(DocumentManager* mgr) {
      Doc(mgr).Dirty = false;
    }

    public static String docmgr_gettitle(DocumentManager mgr) {
      return Doc(&mgr).Title;
    }

    public static String docmgr_getfilename(DocumentManager* mgr) {
      return Doc(mgr).FileName;
    }

    /// <summary>
    /// One buffer shared by every stringbuilder_cstr call; it starts as IntPtr.Zero, which
    /// FreeHGlobal ignores.
    /// </summary>
    static IntPtr s_cstr;

    /// <summary>
    /// The characters stay valid until the next call.
    /// </summary>
    public static char* stringbuilder_cstr(String text) {
      // Frees the previous result before allocating, so a pointer from an earlier call is invalid
      // once this runs.
      Marshal.FreeHGlobal(s_cstr);
      s_cstr = Marshal.StringToHGlobalUni(text);
      return (char*)s_cstr;
    }

    public static Boolean docmgr_canundo(DocumentManager* mgr) {
      return Doc(mgr).CanUndo;
    }

    public static Boolean docmgr_canredo(DocumentManager* mgr) {
      return Doc(mgr).CanRedo;
    }

    public static void docmgr_undo(DocumentManager* mgr) {
      Doc(mgr).Undo();
    }

    public static void docmgr_redo(DocumentManager* mgr) {
      Doc(mgr).Redo();
    }

    /// <summary>
    /// Writes the style file; false, with the document unchanged, when it can't be written.
    /// </summary>
    public static Boolean docmgr_save(DocumentManager* mgr, String path) {
      try {
        Doc(mgr).Save(path);
        return true;
      } catch(Exception e) when(IsFileError(e)) {
        return false;
      }
    }

    public static Bitmap docmgr_maketemplate(DocumentManager* mgr, Int32 strokeLength) {
      return Doc(mgr).MakeTemplate(strokeLength);
    }

    static List<List<Bitmap>> CutTemplateFile(DocumentManager* mgr, String path) {
      try {
        // CutTemplate gets a Bitmap copy, so the file-backed Image can be disposed when the block
        // ends. A file-error exception thrown by CutTemplate itself also turns into null.
        using(Image template = Image.FromFile(path))
          return Doc(mgr).CutTemplate(new Bitmap(template));
      } catch(Exception e) when(IsFileError(e)) {
        return null;
      }
    }

    /// <summary>
    /// Puts the template's cells into the document's slots; false when the file is not an image.
    /// </summary>
    public static Boolean docmgr_loadtemplate(DocumentManager* mgr, String path) {
      List<List<Bitmap>> cells = CutTemplateFile(mgr, path);
      // The cut cells replace all the sets in a single Change.
      if(cells != null)
        Doc(mgr).Change(state => state.sets = cells);
      return cells != null;
    }
    #endregion

    #region Collections
    public static Int32 collmgr_size(ImageCollectionManager* mgr) {
      return Engine(mgr).CollectionCount;
    }

    public static ImageCollection* collmgr_index(ImageCollectionManager* mgr, Int32 collectionId) {
      return Engine(mgr).GetCollection(collectionId);
    }

    public static void collmgr_removecollection(ImageCollectionManager* mgr, Int32 collectionId) {
      // RemoveCollection frees the collection even if a document still lists it; the canRemove
      // flag from collmgr_getcollectioninfo is where that use is checked.
      Engine(mgr).RemoveCollection(collectionId);
    }

    public static void collmgr_disassociatecollection(ImageCollectionManager* mgr, Int32 collectionId) {
      // Removes the id from every open document's list but leaves strokes already copied into
      // them, then queues a refresh of the collection.
      Engine(mgr).DisassociateCollection(collectionId);
    }

    public static void collmgr_settags(ImageCollectionManager* mgr, Int32 collectionId, Int32 tags) {
      ImageCollection* coll = collmgr_index(mgr, collectionId);
      // An unknown id is ignored here, and collmgr_gettags returns 0 for one.
      if(coll != null)
        Target<StrokeImageCollection>(coll).Tags = tags;
    }

    public static Int32 collmgr_gettags(ImageCollectionManager* mgr, Int32 collectionId) {
      ImageCollection* coll = collmgr_index(mgr, collectionId);
      return (coll != null) ? Target<StrokeImageCollection>(coll).Tags : 0;
    }

    public static void collmgr_getcollectioninfo(ImageCollectionManager* mgr, Int32 collectionId, Boolean* canModify, Boolean* canRemove) {
      // For an unknown id both flags are false. Otherwise canModify is true only for a folder
      // collection, and canRemove is true only when no open document lists it.
      ImageCollection* coll = collmgr_index(mgr, collectionId);
      *canModify = coll != null && Target<StrokeImageCollection>(coll).FromFolder;
      *canRemove = coll != null && !Engine(mgr).CollectionInUse(collectionId);
    }

    public static Int32 collmgr_openfolder(ImageCollectionManager* mgr, String folder) {
      return Engine(mgr).OpenFolderCollection(folder);
    }

    public static Int32 collmgr_openstyle(ImageCollectionManager* mgr, String path) {
      return Engine(mgr).OpenStyleCollection(path);
    }

    /// <summary>
    /// The template's filled cells, cut by the document's sets and slots, become a collection;
    /// -1 when the file is not an image, 0 when no cell is filled.
    /// </summary>
    public static Int32 collmgr_opentemplate(ImageCollectionManager* mgr, DocumentManager* doc, String path) {
      List<List<Bitmap>> cells = CutTemplateFile(doc, path);
      if(cells == null)
        return -1;
      // The doc pointer only supplies the layout the cells are cut by. When every cell is empty,
      // AddCollection gets no images and returns 0.
      return Engine(mgr).AddCollection(Path.GetFileNameWithoutExtension(path), cells.SelectMany(set => set).Where(cell => cell != null), false);
    }

    public static UInt32 imgcoll_size(ImageCollection* coll) {
      // No null check: coll must be a live pointer from collmgr_index.
      return (UInt32)Target<StrokeImageCollection>(coll).Images.Count;
    }

    public static String imgcoll_name(ImageCollection* coll) {
      return Target<StrokeImageCollection>(coll).Name;
    }
    #endregion
  }
}
