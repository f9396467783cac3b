using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace style_maker {
  /// <summary>
  /// The object behind an ImageCollection*: images from a folder, a style or a template.
  /// </summary>
  public class StrokeImageCollection {
    public String Name;
    public List<Bitmap> Images;
    public Int32 Tags;
    public Boolean FromFolder;
  }

  /// <summary>
  /// The object behind AppRef and the ImageCollectionManager*: the open documents and the image
  /// collections. What it tells the UI is queued and handed on by IdleTasks, once the call that
  /// made the change has returned and the UI knows the new document id.
  /// </summary>
  public unsafe class StyleMakerEngine {
    public static readonly String[] ImageExtensions = { ".png", ".bmp", ".jpg", ".jpeg", ".gif" };

    protected Action m_updateStyleParameters;
    protected Action<Int32> m_removeCollection;
    protected Action<Int32> m_refreshCollection;
    protected Action m_refreshAllStrokeInfo;
    protected List<Action> m_pending = new List<Action>();
    protected Dictionary<Int32, IntPtr> m_documents = new Dictionary<Int32, IntPtr>();
    protected Dictionary<Int32, IntPtr> m_collections = new Dictionary<Int32, IntPtr>();
    protected Int32 m_lastId;

    public ImageCollectionManager* CollectionManager;

    public StyleMakerEngine(Action updateStyleParameters, Action<Int32> removeCollection, Action<Int32> refreshCollection, Action refreshAllStrokeInfo) {
      m_updateStyleParameters = updateStyleParameters;
      m_removeCollection = removeCollection;
      m_refreshCollection = refreshCollection;
      m_refreshAllStrokeInfo = refreshAllStrokeInfo;
      CollectionManager = UnsafeNativeMethods.NewRef<ImageCollectionManager>(this);
    }

    public void IdleTasks() {
      Action[] pending = m_pending.ToArray();
      m_pending.Clear();
      foreach(Action action in pending)
        action();
    }

    public void Destroy() {
      m_pending.Clear();
      foreach(IntPtr reference in m_documents.Values.Concat(m_collections.Values))
        UnsafeNativeMethods.FreeRef((void*)reference);
      m_documents.Clear();
      m_collections.Clear();
    }

    #region Documents
    public StyleDocument NewDocument() {
      return new StyleDocument(DocumentChanged);
    }

    protected void DocumentChanged() {
      m_pending.Add(m_refreshAllStrokeInfo);
      m_pending.Add(m_updateStyleParameters);
    }

    /// <summary>
    /// The style file as a new document, not yet added; null when the file is missing or is not a
    /// style file.
    /// </summary>
    public StyleDocument ReadStyle(String path) {
      StyleDocument document = NewDocument();
      try {
        document.Load(path);
      } catch(Exception e) when(UnsafeNativeMethods.IsFileError(e)) {
        return null;
      }
      return document;
    }

    public Int32 AddDocument(StyleDocument document) {
      m_documents[++m_lastId] = (IntPtr)UnsafeNativeMethods.NewRef<DocumentManager>(document);
      DocumentChanged();
      return m_lastId;
    }

    public DocumentManager* GetDocument(Int32 id) {
      IntPtr reference;
      return m_documents.TryGetValue(id, out reference) ? (DocumentManager*)reference : null;
    }

    public IEnumerable<StyleDocument> Documents {
      get { return m_documents.Values.Select(reference => UnsafeNativeMethods.Target<StyleDocument>((void*)reference)); }
    }

    public void DestroyDocument(Int32 id) {
      IntPtr reference;
      if(m_documents.TryGetValue(id, out reference)) {
        m_documents.Remove(id);
        UnsafeNativeMethods.FreeRef((void*)reference);
      }
    }
    #endregion

    #region Collections
    public Int32 AddCollection(String name, IEnumerable<Bitmap> images, Boolean fromFolder) {
      StrokeImageCollection collection = new StrokeImageCollection { Name = name, Images = images.ToList(), FromFolder = fromFolder };
      if(collection.Images.Count == 0)
        return 0;
      Int32 id = ++m_lastId;
      m_collections[id] = (IntPtr)UnsafeNativeMethods.NewRef<ImageCollection>(collection);
      m_pending.Add(() => m_refreshCollection(id));
      return id;
    }

    public ImageCollection* GetCollection(Int32 id) {
      IntPtr reference;
      return m_collections.TryGetValue(id, out reference) ? (ImageCollection*)reference : null;
    }

    public Int32 CollectionCount { get { return m_collections.Count; } }

    public void RemoveCollection(Int32 id) {
      ImageCollection* collection = GetCollection(id);
      if(collection != null) {
        m_collections.Remove(id);
        UnsafeNativeMethods.FreeRef(collection);
        m_pending.Add(() => m_removeCollection(id));
      }
    }

    public Boolean CollectionInUse(Int32 id) {
      return Documents.Any(document => document.Collections.Contains(id));
    }

    public void DisassociateCollection(Int32 id) {
      foreach(StyleDocument document in Documents)
        document.Collections.Remove(id);
      m_pending.Add(() => m_refreshCollection(id));
    }

    /// <summary>
    /// The folder's image files, by name; a file that does not read as an image is passed over.
    /// </summary>
    public Int32 OpenFolderCollection(String folder) {
      List<Bitmap> images = new List<Bitmap>();
      foreach(String path in Directory.GetFiles(folder).OrderBy(path => path, StringComparer.OrdinalIgnoreCase)) {
        if(!ImageExtensions.Contains(Path.GetExtension(path).ToLowerInvariant()))
          continue;
        try {
          using(Image image = Image.FromFile(path))
            images.Add(new Bitmap(image));
        } catch(OutOfMemoryException) {
        } catch(ArgumentException) {
        }
      }
      return AddCollection(Path.GetFileName(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar)), images, true);
    }

    /// <summary>
    /// The stroke images of a style file; 0 when the file is not a style.
    /// </summary>
    public Int32 OpenStyleCollection(String path) {
      StyleDocument style = ReadStyle(path);
      if(style == null)
        return 0;
      return AddCollection(Path.GetFileNameWithoutExtension(path), style.Current.sets.SelectMany(set => set).Where(stroke => stroke != null), false);
    }
    #endregion
  }
}
