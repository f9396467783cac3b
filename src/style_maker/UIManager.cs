/*
 * Connects the Windows Forms front end to a native engine through unsafe calls. The engine is
 * created with four change handlers and holds one current document, named by m_documentId. Most
 * members look up the document or collection manager on each call and pass the call through. Style
 * parameters travel through a one-row DataTable described by BindingSchema.table. A user edit
 * raises ColumnChanged, runs the matching callback and repaints the preview. Engine-side changes
 * are written back with m_updatingUI set, so they are not sent to the engine again.
 */
using System;
using System.Linq.Expressions;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Security.Permissions;
using System.Net.Security;
using System.IO;
using System.Xml.Serialization;

using StyleBuilderUI;
using StyleMaker;

using style_maker;



namespace style_maker {
  public unsafe partial class UIManager : IStyleMakerApp, IDisposable {
    /// <summary>
    /// Asks the native library directly, so no engine object or document is needed.
    /// </summary>
    public static Boolean IsInEvaluationMode() {
      return UnsafeNativeMethods.IsEvaluationMode();
    }

    protected StylePreviewPane m_previewPane;
    protected StyleMakerForm m_owner;
    /// <summary>
    /// Holds one row whose columns mirror the style parameters; the form's controls bind to it
    /// through GetBindingDataSource or BindingMediator.
    /// </summary>
    protected DataTable m_bindingMediator;
    /// <summary>
    /// True while BindingUpdateUI writes engine values into the row, so BindingValueChanged
    /// forwards nothing back during those writes.
    /// </summary>
    protected Boolean m_updatingUI;
    /// <summary>
    /// Id of the current document within the engine, where 0 means none; DocMgr turns it into a
    /// document manager on every read.
    /// </summary>
    protected Int32 m_documentId;
    /// <summary>
    /// Engine object returned by app_create and passed to app_destroy in ShutDown.
    /// </summary>
    protected StyleMakerApp* m_appRef;
    /// <summary>
    /// Null until preferences or the setter supply a path; DefaultModelPath then falls back to the
    /// bundled model.
    /// </summary>
    protected String m_defaultModelPath;

    /// <summary>
    /// The engine's notices come back to this object's own handlers, after the change that they
    /// describe, from DoIdleTasks. A blank document exists from the start, so the document calls
    /// (OnClosing's dirty check among them) work even when the setup on load stops early.
    /// </summary>
    public UIManager(StyleMakerForm owner, StylePreviewPane previewPane) {
      m_owner = owner;
      m_previewPane = previewPane;
      BuildBindingSchema();
      // m_appRef must be set before CreateNewBlankDocument, which hands it to the engine through
      // AppRef.
      m_appRef = UnsafeNativeMethods.app_create(OnUpdateStyleParameters, OnRemoveCollection, OnRefreshImageCollectionUI, RefreshAllUIStrokeInfo);
      CreateNewBlankDocument();
    }
    
    /// <summary>
    /// Describes one bound parameter: the column name, which is also the engine's parameter name in
    /// CBUpdateParameter, the column type, the default the row starts with, and the callback
    /// BindingValueChanged runs when that column is edited.
    /// </summary>
    public class BindingSchema {
      public String tag;
      public Type type;
      public Object defaultValue;
      public BindingCallback func;
      
      /// <summary>
      /// Columns are added in this order. BindingValueChanged finds an entry by comparing its tag
      /// with the column name, so every tag must match the engine's parameter name and the names
      /// used by the RefreshUI methods. StkWidthTxt is a String so the width box can hold any text,
      /// and StkFadeOutMin maps to a callback that does nothing.
      /// </summary>
      public static BindingSchema[] table = new BindingSchema[14] {
          new BindingSchema("StkDropOutLength",    typeof(Decimal),   0m, CBUpdateDropOutLength),
          new BindingSchema("StkFadeOutFactor",    typeof(Decimal),   1.5m, CBUpdateFadeOutFactor),
          new BindingSchema("StkColor",            typeof(Color),     Color.Black, CBUpdateStrokeColor),
          new BindingSchema("UseHalo",             typeof(Boolean),   false, CBUpdateUseHalo),
          new BindingSchema("HaloLength",          typeof(Int32),     0, CBUpdateHaloLength),
          new BindingSchema("UseExtensions",       typeof(Boolean),   false, CBUpdateUseExtensions),
          new BindingSchema("ExtensionLength",     typeof(Int32),     5, CBUpdateExtensionLength),
          new BindingSchema("AccentedProfiles",    typeof(Boolean),   false, CBUpdateAccentedProfiles),
          new BindingSchema("ProfileWidth",        typeof(Int32),     3, CBUpdateProfileWidth),
          new BindingSchema("DepthCueing",         typeof(Boolean),   false, CBUpdateDepthCueing),
          new BindingSchema("DepthCueLevels",      typeof(Int32),     3, CBUpdateDepthCueLevels),
          new BindingSchema("StkWidthTxt",         typeof(String),    "16", CBUpdateStrokeWidthTxt),
          new BindingSchema("StyleName",           typeof(String),    "--", CBUpdateStyleName),
          new BindingSchema("StkFadeOutMin",       typeof(Decimal),   1.0m, CBUpdateNoOp)
      };

      public BindingSchema(String _tag, Type _type, Object _val, BindingCallback _func) {
        tag = _tag;
        type = _type;
        defaultValue = _val;
        func = _func;
      }
    };

    /// <summary>
    /// sender is the UIManager that owns the row, val is the column's new value, and tag is the
    /// column name.
    /// </summary>
    public delegate void BindingCallback(Object sender, Object val, String tag);
    
    public static void CBUpdateNoOp(Object sender, Object val, String tag) {}
    
    /// <summary>
    /// A whole number above 0 changes the width, rescaling the strokes; other text changes nothing.
    /// </summary>
    public static void CBUpdateStrokeWidthTxt(Object sender, Object val, String tag) {
      UInt32 width;
      // val as String gives null for a value that is not a string, and TryParse then fails. "16"
      // passes 16 with rescaling, while "0", "-3" or "abc" leave the document as it was.
      if(UInt32.TryParse(val as String, out width) && width > 0)
        ((UIManager)sender).ChangeDocumentStrokeWidth(width, true);
    }

    /// <summary>
    /// Hands the value to the engine under the column's tag as the parameter name;
    /// BindingValueChanged repaints the preview afterwards.
    /// </summary>
    protected static void CBUpdateParameter(Object sender, Object val, String tag) {
      UIManager manager = (UIManager)sender;
      UnsafeNativeMethods.docmgr_setparameter(manager.DocMgr, tag, val);
      // Keeps the manager reachable until the native call has returned, because that call received
      // only a raw pointer taken from it; the same pattern follows every native call in this
      // class.
      GC.KeepAlive(manager);
    }

    /// <summary>
    /// All twelve of these forward the value unchanged to CBUpdateParameter.
    /// </summary>
    public static void CBUpdateDropOutLength(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateFadeOutFactor(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateStrokeColor(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateUseHalo(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateHaloLength(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateUseExtensions(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateExtensionLength(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateAccentedProfiles(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateProfileWidth(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateDepthCueing(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateDepthCueLevels(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }
    public static void CBUpdateStyleName(Object sender, Object val, String tag) { CBUpdateParameter(sender, val, tag); }

    protected void BuildBindingSchema() {
      Int32 c;

      m_bindingMediator = new DataTable();

      // One column per schema entry, typed and defaulted from that entry.
      for(c = 0; c < BindingSchema.table.Length; ++c) {
        DataColumn col = new DataColumn(BindingSchema.table[c].tag, BindingSchema.table[c].type);
        col.DefaultValue = BindingSchema.table[c].defaultValue;
        m_bindingMediator.Columns.Add(col);
      }

      // The single row takes the column defaults, so before any refresh it holds values such as
      // 1.5 for StkFadeOutFactor and "16" for StkWidthTxt; every other method reads and writes
      // Rows[0].
      DataRow row = m_bindingMediator.NewRow();
      m_bindingMediator.Rows.Add(row);

      // Subscribed last; from here on, every write to a column of the row reaches
      // BindingValueChanged.
      m_bindingMediator.ColumnChanged += new System.Data.DataColumnChangeEventHandler(BindingValueChanged);
    }
     
    protected void BindingValueChanged(Object sender, System.Data.DataColumnChangeEventArgs e) {
      // Edits are dropped while the row is being refreshed from the engine, and while DocMgr gives
      // null because there is no document manager.
      if(!m_updatingUI && DocMgr != null) {
        DataRow row = m_bindingMediator.Rows[0];

        // ColumnChanged is raised after the new value is stored, so reading the row gives the
        // edited value.
        Object val = row[e.Column.ColumnName];
        // Every column comes from the table, so one entry matches; its callback runs and the
        // preview is repainted before the loop stops.
        for(Int32 c = 0; c < BindingSchema.table.Length; ++c) {
          if(e.Column.ColumnName.CompareTo(BindingSchema.table[c].tag) == 0) {
            BindingSchema.table[c].func(this, val, BindingSchema.table[c].tag);
            UpdateStylePreview();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Writes an engine value into the row without echoing it back, because m_updatingUI stays true
    /// across every write here. With commit set, AcceptChanges marks the row unchanged, so its
    /// RowState no longer reports these values as edits. The writes of 0 and then 1 to
    /// StkFadeOutMin happen under the same flag and reach no callback.
    /// </summary>
    protected void BindingUpdateUI(String tag, Object value, Boolean commit) {
      m_updatingUI = true;
      DataRow row = m_bindingMediator.Rows[0];
      row["StkFadeOutMin"] = 0m;
      
      m_bindingMediator.Rows[0][tag] = value;
      if(commit)
        m_bindingMediator.AcceptChanges();
    
      row = m_bindingMediator.Rows[0];
      row["StkFadeOutMin"] = 1m;

      m_updatingUI = false;
    }
    
    /// <summary>
    /// The document is destroyed before the app that it belongs to. m_documentId is reset to 0 so a
    /// later CreateNewBlankDocument does not destroy the same id again.
    /// </summary>
    public virtual void ShutDown() {
      m_owner = null;

      if(m_documentId != 0)
        UnsafeNativeMethods.docmgr_destroy(AppRef, m_documentId);
      UnsafeNativeMethods.app_destroy(AppRef);

      m_documentId = 0;
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Gives the engine its idle time; the change handlers passed to app_create are called from
    /// inside this call.
    /// </summary>
    public virtual void DoIdleTasks() {
      UnsafeNativeMethods.idle_tasks(AppRef);
      GC.KeepAlive(this);
    }
    
    /// <summary>
    /// Public entry for a repaint; Invalidate only marks the pane, which repaints on its next paint
    /// message.
    /// </summary>
    public virtual void RefreshStylePreview() {
      UpdateStylePreview();
    }

    protected void UpdateStylePreview() {
      m_previewPane.Invalidate();
    }

    /// <summary>
    /// Reads the value from the engine, not from the bound row.
    /// </summary>
    public virtual Object GetStyleParameter(String tag) {
      Object result = UnsafeNativeMethods.docmgr_getparameter(DocMgr, tag);
      GC.KeepAlive(this);
      return result;
    }

    public virtual Int32 GetDocumentStrokeWidth() {
      Int32 result = UnsafeNativeMethods.docmgr_strokewidth(DocMgr);
      GC.KeepAlive(this);
      return result;
    }

    /// <summary>
    /// The model the preferences name, or else the box shipped beside the program.
    /// </summary>
    public virtual String DefaultModelPath {
      // The fallback is Models\box.obj under the program's base directory. Setting null brings the
      // fallback back.
      get { return m_defaultModelPath ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Models", "box.obj"); }
      set { m_defaultModelPath = value; }
    }

    /// <summary>
    /// Plain public fields, the shape that XmlSerializer writes to ConfigurationPath and reads back
    /// from it.
    /// </summary>
    public class ApplicationConfiguration {
      public FormWindowState WindowState;
      public Rectangle Bounds;
      public Int32 PreviewSplitPosition;
      public String DefaultModelPath;
    }

    public static String ConfigurationPath {
      // Under the user's application data folder, in a StyleMaker subfolder.
      get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "StyleMaker", "StyleMaker.config"); }
    }

    /// <summary>
    /// A minimised window is kept as a normal one, with the bounds it had before.
    /// </summary>
    public virtual void SaveApplicationConfiguration() {
      ApplicationConfiguration config = new ApplicationConfiguration();
      // Maximized is kept as it is, while Normal and Minimized are both saved as Normal.
      config.WindowState = (m_owner.WindowState == FormWindowState.Maximized) ? FormWindowState.Maximized : FormWindowState.Normal;
      // When the window is not Normal, Bounds is the maximized or minimized rectangle, so
      // RestoreBounds supplies the size and place it returns to.
      config.Bounds = (m_owner.WindowState == FormWindowState.Normal) ? m_owner.Bounds : m_owner.RestoreBounds;
      config.PreviewSplitPosition = m_owner.PreviewSplitPosition;
      // Saves the field, not the property, so an unset path stays unset in the file instead of
      // storing the fallback.
      config.DefaultModelPath = m_defaultModelPath;

      // Creates the StyleMaker folder when it is missing; File.Create then overwrites any earlier
      // file.
      Directory.CreateDirectory(Path.GetDirectoryName(ConfigurationPath));
      using(FileStream stream = File.Create(ConfigurationPath))
        new XmlSerializer(typeof(ApplicationConfiguration)).Serialize(stream, config);
    }

    /// <summary>
    /// With nothing saved, or nothing readable, the window opens normal where the system puts it.
    /// </summary>
    public virtual void RestoreApplicationConfiguration() {
      ApplicationConfiguration config = null;
      try {
        using(FileStream stream = File.OpenRead(ConfigurationPath))
          config = (ApplicationConfiguration)new XmlSerializer(typeof(ApplicationConfiguration)).Deserialize(stream);
      } catch(Exception e) when(UnsafeNativeMethods.IsFileError(e)) {
      }

      if(config == null) {
        m_owner.WindowState = FormWindowState.Normal;
        return;
      }
      // A manual start position makes the form use the saved bounds. The bounds are set before the
      // state, so a window that opens maximized still restores to them.
      m_owner.StartPosition = FormStartPosition.Manual;
      m_owner.Bounds = config.Bounds;
      m_owner.WindowState = config.WindowState;
      m_owner.PreviewSplitPosition = config.PreviewSplitPosition;
      // May be null, which returns DefaultModelPath to its fallback.
      m_defaultModelPath = config.DefaultModelPath;
    }

    public virtual void OpenUrl(String topic) {
      // When OpenTopicUrl reports false, the user is told that no address is set for the topic,
      // and nothing is opened.
      if(!NativeMethods.OpenTopicUrl(topic))
        MessageBox.Show(m_owner, "No address is set for " + topic + ".", m_owner.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    public virtual void* GetAppCursor(UInt32 cursorID) {
      // Returns the native library's pointer for cursorID unchanged.
      void* result = UnsafeNativeMethods.load_cursor(cursorID);
      GC.KeepAlive(this);
      return result;
    }

    public virtual Object GetBindingDataSource() {
      return m_bindingMediator;
    }

    public virtual Int32 GetNumImageCollections() {
      // The collection manager is fetched from the engine again on each call, as in the other
      // collection methods here.
      Int32 result = UnsafeNativeMethods.collmgr_size(UnsafeNativeMethods.app_GetCollectionManager(AppRef));

      GC.KeepAlive(this);
      return result;
    }

    public virtual void RemoveImageCollection(Int32 collectionId) {
      UnsafeNativeMethods.collmgr_removecollection(UnsafeNativeMethods.app_GetCollectionManager(AppRef), collectionId);
      GC.KeepAlive(this);
    }

    public virtual void DisassociateCollectionFromDocument(Int32 collectionId) {
      UnsafeNativeMethods.collmgr_disassociatecollection(UnsafeNativeMethods.app_GetCollectionManager(AppRef), collectionId);
      GC.KeepAlive(this);
    }
    
    public virtual void NewDocumentFromCollection(Int32 collectionId) {
      // Destroys the current document, then keeps the id of a document that the engine builds from
      // the collection.
      UnsafeNativeMethods.docmgr_destroy(AppRef, m_documentId);
      m_documentId = UnsafeNativeMethods.app_createdoc_fromcollection(AppRef, collectionId);

      GC.KeepAlive(this);
    }

    /// <summary>
    /// The current document is replaced only when the file opens.
    /// </summary>
    public virtual Boolean NewDocumentFromStyleFile(String filePath) {
      Int32 documentId = UnsafeNativeMethods.app_createdoc_fromfile(AppRef, filePath);
      // A result of 0 means the file did not open. For example, a 0 with document 7 current leaves
      // 7 current and returns false.
      if(documentId != 0) {
        UnsafeNativeMethods.docmgr_destroy(AppRef, m_documentId);
        m_documentId = documentId;
      }

      GC.KeepAlive(this);
      return documentId != 0;
    }

    public virtual Boolean SaveStyleFile(String filePath) {
      Boolean result = UnsafeNativeMethods.docmgr_save(DocMgr, filePath);
      GC.KeepAlive(this);
      return result;
    }
    
    /// <summary>
    /// A set can be deleted only while more than one remains, so the document always keeps at least
    /// one set. The set argument is not used.
    /// </summary>
    public virtual Boolean CanDeleteSet(Int32 set) {
      // With 2 sets this gives true; with 1 or 0 it gives false.
      Boolean result = UnsafeNativeMethods.docmgr_numsets(DocMgr) > 1;
      GC.KeepAlive(this);
      return result;
    }

    public virtual void DeleteSet(Int32 set) {
      // Makes no count check on this side; CanDeleteSet holds that rule.
      UnsafeNativeMethods.docmgr_removestrokeset(DocMgr, set);

      GC.KeepAlive(this);
    }
    
    public virtual Boolean CanEraseStroke(Int32 set, Int32 strokeId) {
      Boolean result = UnsafeNativeMethods.docmgr_canerasestroke(DocMgr, set, strokeId);
      GC.KeepAlive(this);
      return result;
    }

    public virtual void EraseStroke(Int32 set, Int32 strokeId) {
      UnsafeNativeMethods.docmgr_erasestroke(DocMgr, set, strokeId);
      GC.KeepAlive(this);
    }

    public virtual void AddEntireCollectionToDocument(Int32 collectionId) {
      // Passes m_documentId rather than a document manager, and the engine adds the collection to
      // the document with that id.
      UnsafeNativeMethods.app_addcolltodoc(AppRef, collectionId, m_documentId);
      GC.KeepAlive(this);
    }

    public virtual Int32 OpenImageCollection(String folder) {
      // Returns the engine's id for the collection opened from the folder.
      Int32 result = UnsafeNativeMethods.collmgr_openfolder(UnsafeNativeMethods.app_GetCollectionManager(AppRef), folder);
      GC.KeepAlive(this);
      return result;
    }

    public virtual Int32 OpenStyleAsCollection(String filePath) {
      Int32 result = UnsafeNativeMethods.collmgr_openstyle(UnsafeNativeMethods.app_GetCollectionManager(AppRef), filePath);
      GC.KeepAlive(this);
      return result;
    }

    /// <summary>
    /// Cuts the template by the document's sets and slots into the document, or into a new
    /// collection; false when the file is not an image.
    /// </summary>
    public virtual Boolean LoadTemplate(String filePath, Boolean intoDocument) {
      // On the collection path, any result of 0 or more counts as success, so 0 is a valid
      // collection id there and a negative result means failure.
      Boolean result = intoDocument ? UnsafeNativeMethods.docmgr_loadtemplate(DocMgr, filePath)
                                    : UnsafeNativeMethods.collmgr_opentemplate(UnsafeNativeMethods.app_GetCollectionManager(AppRef), DocMgr, filePath) >= 0;
      GC.KeepAlive(this);
      return result;
    }

    public virtual Bitmap MakeTemplate(Int32 strokeLength) {
      Bitmap result = UnsafeNativeMethods.docmgr_maketemplate(DocMgr, strokeLength);
      GC.KeepAlive(this);
      return result;
    }

    public virtual void AddStrokeSetToDocument(Int32 set) {
      UnsafeNativeMethods.docmgr_addstrokesettodoc(DocMgr, set);
      GC.KeepAlive(this);
    }

    public virtual void ChangeDocumentStrokeWidth(UInt32 newWidth, Boolean scaleStrokes) {
      // true rescales the existing strokes to the new width, and false sets the width without
      // scaling; CBUpdateStrokeWidthTxt always asks for rescaling.
      AdjustStrokeWidthMode mode = (scaleStrokes) ? AdjustStrokeWidthMode.enActionModifyScale : AdjustStrokeWidthMode.enActionModifyAbsolute;
      UnsafeNativeMethods.docmgr_adjuststrokewidth(DocMgr, newWidth, mode);
      GC.KeepAlive(this);
    }

    public virtual Int32 GetNumberOfStrokesPerSet() {
      Int32 result = 0;

      // Reports the length of set 0 as the count for every set; with no sets the answer is 0.
      if(UnsafeNativeMethods.docmgr_numsets(DocMgr) > 0) {
        result = (Int32)UnsafeNativeMethods.docmgr_strokelength(DocMgr, 0);
      }

      GC.KeepAlive(this);
      return result;
    }

    public virtual void ChangeNumberOfStrokesPerSet(UInt32 numStrokes) {
      UnsafeNativeMethods.docmgr_setstrokelength(DocMgr, numStrokes);
      GC.KeepAlive(this);
    }

    public virtual void CreateNewBlankDocument() {
      // An id of 0 has no document to destroy, as on the first call from the constructor and after
      // ShutDown.
      if(m_documentId != 0)
        UnsafeNativeMethods.docmgr_destroy(AppRef, m_documentId);

      m_documentId = UnsafeNativeMethods.app_createdoc_blank(AppRef);
      
      GC.KeepAlive(this);
    }

    public virtual Boolean GetDocumentIsDirtyState() {
      Boolean result = UnsafeNativeMethods.docmgr_isdirty(*DocMgr);
      GC.KeepAlive(this);
      return result;
    }

    public virtual String GetDocumentTitle() {
      // Copies the engine's title text into a managed String before returning.
      String result = new String(UnsafeNativeMethods.stringbuilder_cstr(UnsafeNativeMethods.docmgr_gettitle(*DocMgr)));
      GC.KeepAlive(this);
      return result;
    }

    public virtual String GetDocumentFilename() {
      String result = new String(UnsafeNativeMethods.stringbuilder_cstr(UnsafeNativeMethods.docmgr_getfilename(DocMgr)));
      GC.KeepAlive(this);
      return result;
    }

    public virtual void ResetDocumentDirtyState() {
      UnsafeNativeMethods.docmgr_resetdirty(DocMgr);
      GC.KeepAlive(this);
    }

    public virtual Int32 GetCollectionImageCount(Int32 collectionId) {
      ImageCollection* coll = UnsafeNativeMethods.collmgr_index(UnsafeNativeMethods.app_GetCollectionManager(AppRef), collectionId);
      // An unknown id gives a null collection and a count of 0.
      if(coll != null) {
        Int32 result = (Int32)UnsafeNativeMethods.imgcoll_size(coll);
        GC.KeepAlive(this);
        return result;
      }

      GC.KeepAlive(this);
      return 0;
    }

    public virtual String GetCollectionName(Int32 collectionId) {
      ImageCollection* coll = UnsafeNativeMethods.collmgr_index(UnsafeNativeMethods.app_GetCollectionManager(AppRef), collectionId);
      // An unknown id gives an empty name.
      String result = (coll != null) ? UnsafeNativeMethods.imgcoll_name(coll) : "";
      GC.KeepAlive(this);
      return result;
    }

    public virtual void SetCollectionTags(Int32 collectionId, Int32 tags) {
      // The tags are an Int32 that the engine stores per collection; this side does not interpret
      // them.
      UnsafeNativeMethods.collmgr_settags(UnsafeNativeMethods.app_GetCollectionManager(AppRef), collectionId, tags);
      GC.KeepAlive(this);
    }

    public virtual Int32 GetCollectionTags(Int32 collectionId) {
      Int32 result = UnsafeNativeMethods.collmgr_gettags(UnsafeNativeMethods.app_GetCollectionManager(AppRef), collectionId);
      GC.KeepAlive(this);
      return result;
    }

    public virtual void GetCollectionInfo(Int32 collectionId, Boolean* canRemove, Boolean* canModify) {
      UnsafeNativeMethods.collmgr_getcollectioninfo(UnsafeNativeMethods.app_GetCollectionManager(AppRef), collectionId, canModify, canRemove);
      GC.KeepAlive(this);
    }
        
    public virtual Boolean CanUndo() {
      // Gives false without calling the engine when there is no document manager.
      Boolean result = (DocMgr != null) ? UnsafeNativeMethods.docmgr_canundo(DocMgr) : false;
      GC.KeepAlive(this);
      return result;
    }

    public virtual Boolean CanRedo() {
      Boolean result = (DocMgr != null) ? UnsafeNativeMethods.docmgr_canredo(DocMgr) : false;
      GC.KeepAlive(this);
      return result;
    }

    public virtual void Undo() {
      UnsafeNativeMethods.docmgr_undo(DocMgr);
      GC.KeepAlive(this);
    }

    public virtual void Redo() {
      UnsafeNativeMethods.docmgr_redo(DocMgr);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Engine handler for parameter changes: the row is refreshed from the engine first, then the
    /// preview is repainted.
    /// </summary>
    protected void OnUpdateStyleParameters() {
      RefreshStyleParametersUIInfo();
      UpdateStylePreview();
    }
    
    protected void OnRemoveCollection(Int32 collectionId) {
      // Engine handler for a removed collection; only the collection view is updated.
      m_owner.CollectionView.RemoveCollectionUI(collectionId);
    }
    
    protected void OnRefreshImageCollectionUI(Int32 collectionId) {
      ImageCollectionManager* mgr = UnsafeNativeMethods.app_GetCollectionManager(AppRef);
      UnsafeNativeMethods.collmgr_index(mgr, collectionId);
      // The collection view redraws its entry for this id.
      m_owner.CollectionView.RefreshCollectionUI(collectionId);
      GC.KeepAlive(this);
    }
    
    /// <summary>
    /// Engine handler for wholesale stroke changes. The parameters are refreshed first, then the
    /// design pane gets its stroke sets again between BeginUpdateStrokeSets and
    /// EndUpdateStrokeSets.
    /// </summary>
    protected void RefreshAllUIStrokeInfo() {
      RefreshStyleParametersUIInfo();
      m_owner.StyleDesignPane.BeginUpdateStrokeSets();
      RefreshStrokeSets();
      m_owner.StyleDesignPane.EndUpdateStrokeSets();
    }

    protected void RefreshStrokeSets() {
      DocumentManager* docMgr = DocMgr;
      // The set count is read again on each loop test. For example, 2 sets of 3 strokes give two
      // AddStrokeSet calls, each with three bitmaps.
      for(Int32 set = 0; set < UnsafeNativeMethods.docmgr_numsets(docMgr); ++set) {
        Bitmap[] strokes = new Bitmap[UnsafeNativeMethods.docmgr_strokelength(docMgr, set)];
        for(Int32 i = 0; i < strokes.Length; ++i)
          strokes[i] = UnsafeNativeMethods.docmgr_getstroke(docMgr, set, i);
        m_owner.StyleDesignPane.AddStrokeSet(strokes);
      }
      GC.KeepAlive(this);
    }

    protected void RefreshStyleParametersUIInfo() {
      // Together the six groups cover every bound tag except StkFadeOutMin.
      RefreshUIBasicStrokeInfo();
      RefreshUIStrokeHaloInfo();
      RefreshUIStrokeExtensionInfo();
      RefreshUIStrokeDepthCueInfo();
      RefreshUIColorInfo();
      RefreshUIStyleName();
    }

    protected void RefreshUIParameters(params String[] tags) {
      foreach(String tag in tags)
        BindingUpdateUI(tag, UnsafeNativeMethods.docmgr_getparameter(DocMgr, tag), true);
      GC.KeepAlive(this);
    }

    protected void RefreshUIBasicStrokeInfo() {
      RefreshUIParameters("StkDropOutLength", "StkFadeOutFactor", "AccentedProfiles", "ProfileWidth");
      // The width comes from docmgr_strokewidth, not from a named parameter, and is stored as text
      // because the StkWidthTxt column is a String.
      BindingUpdateUI("StkWidthTxt", UnsafeNativeMethods.docmgr_strokewidth(DocMgr).ToString(), true);
      GC.KeepAlive(this);
    }

    protected void RefreshUIStrokeHaloInfo() {
      RefreshUIParameters("UseHalo", "HaloLength");
    }

    protected void RefreshUIStrokeExtensionInfo() {
      RefreshUIParameters("UseExtensions", "ExtensionLength");
    }

    protected void RefreshUIStrokeDepthCueInfo() {
      RefreshUIParameters("DepthCueing", "DepthCueLevels");
    }

    protected void RefreshUIColorInfo() {
      RefreshUIParameters("StkColor");
    }

    /// <summary>
    /// The style's name, and the document's title in the window caption.
    /// </summary>
    protected void RefreshUIStyleName() {
      RefreshUIParameters("StyleName");
      // A title of Sketch gives a caption of "Sketch - " followed by the product name.
      m_owner.Text = GetDocumentTitle() + " - " + Application.ProductName;
    }

    protected static AddStrokeMode UIActionIdToAddStrokeMode(AddStrokeActionId actionId) {
      // Maps each add-stroke action to the engine's mode. An unmapped action fails the assertion
      // in debug builds and falls back to the change-direction mode.
      switch(actionId) {
        case AddStrokeActionId.AddChangeDirectionStroke:  return AddStrokeMode.enChangeDirection;
        case AddStrokeActionId.AddDropOutStroke:          return AddStrokeMode.enIsDropOut;
        case AddStrokeActionId.AddFadeOutStroke:          return AddStrokeMode.enIsFadingOut;
        case AddStrokeActionId.AddFadeOutBeginningStroke: return AddStrokeMode.enIsFadingOut2;
        case AddStrokeActionId.AddImageStroke:            return AddStrokeMode.enIsImage;
        case AddStrokeActionId.AddNullStroke:             return AddStrokeMode.enIsNull;
        default: Debug.Assert(false); break;
      }
      return AddStrokeMode.enChangeDirection;
    }

    #region IDisposable Members

    protected virtual void Dispose(bool disposing) {
      if(disposing) {
        this.ReleaseManaged();
      }
    }

    public void Dispose() {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void ReleaseManaged() {}
    #endregion

    #region IStyleMakerApp Properties
    public DocumentManager* DocMgr {
      get { 
        // Looked up from the engine on every read, never cached, so it follows each change of
        // m_documentId; callers in this class treat null as no document.
        DocumentManager* result = UnsafeNativeMethods.app_GetDocManager(AppRef, m_documentId);
        GC.KeepAlive(this);
        return result;
      }
    }
    #endregion

    #region Properties
    protected StyleMakerApp* AppRef {
      get { return m_appRef; }
    }

    public DataTable BindingMediator {
      get { return m_bindingMediator; }
    }
    #endregion
  }
}
