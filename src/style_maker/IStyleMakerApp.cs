/*
 * Declares the calls the UI makes into the application: document life cycle and undo, style
 * parameters, stroke sets and templates, and image collections addressed by integer id.
 */
using System;
using System.Drawing;

namespace style_maker {
  /// <summary>
  /// What the form, the panes and the dialogs ask of the application; UIManager implements it.
  /// </summary>
  public unsafe interface IStyleMakerApp {
    /// <summary>
    /// May be null, in which case the preview pane draws nothing.
    /// </summary>
    DocumentManager* DocMgr { get; }
    String DefaultModelPath { get; set; }

    void ShutDown();
    void DoIdleTasks();
    void SaveApplicationConfiguration();
    void RestoreApplicationConfiguration();
    void OpenUrl(String topic);
    Object GetBindingDataSource();
    void RefreshStylePreview();
    Object GetStyleParameter(String tag);
    Int32 GetDocumentStrokeWidth();

    void CreateNewBlankDocument();
    Boolean NewDocumentFromStyleFile(String filePath);
    Boolean SaveStyleFile(String filePath);
    Boolean GetDocumentIsDirtyState();
    String GetDocumentTitle();
    String GetDocumentFilename();
    Boolean CanUndo();
    Boolean CanRedo();
    void Undo();
    void Redo();

    void AddStrokeSetToDocument(Int32 set);
    Boolean CanDeleteSet(Int32 set);
    void DeleteSet(Int32 set);
    Boolean CanEraseStroke(Int32 set, Int32 strokeId);
    void EraseStroke(Int32 set, Int32 strokeId);
    Int32 GetNumberOfStrokesPerSet();
    void ChangeNumberOfStrokesPerSet(UInt32 numStrokes);
    /// <summary>
    /// Returns a new image that the caller owns; the template dialog disposes the one it replaces.
    /// </summary>
    Bitmap MakeTemplate(Int32 strokeLength);
    Boolean LoadTemplate(String filePath, Boolean intoDocument);

    Int32 OpenImageCollection(String folder);
    Int32 OpenStyleAsCollection(String filePath);
    /// <summary>
    /// The tree view treats an empty name as an id that no longer resolves.
    /// </summary>
    String GetCollectionName(Int32 collectionId);
    Int32 GetCollectionImageCount(Int32 collectionId);
    /// <summary>
    /// Writes two flags through the pointers; the tree view passes the addresses of locals.
    /// </summary>
    void GetCollectionInfo(Int32 collectionId, Boolean* canRemove, Boolean* canModify);
    void RemoveImageCollection(Int32 collectionId);
    void DisassociateCollectionFromDocument(Int32 collectionId);
    void AddEntireCollectionToDocument(Int32 collectionId);
    void NewDocumentFromCollection(Int32 collectionId);
  }
}
