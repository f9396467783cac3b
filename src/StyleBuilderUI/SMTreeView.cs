/*
 * Lists image collections as top-level nodes, each with the collection id in its Tag.
 * RefreshCollectionUI and RemoveCollectionUI update the list one id at a time. Each context-menu
 * item calls the application with the selected node's id, and the popup handler enables items from
 * that collection's info. Init must set the controller before any refresh or menu use.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using style_maker;

namespace StyleBuilderUI {
  /// <summary>
  /// One node per image collection, "name (image count)", with a context menu for what can be
  /// done with it.
  /// </summary>
  public unsafe class SMTreeView : TreeView {
    protected ApplicationController m_appController;
    protected MenuItem m_addToStyle, m_newStyle, m_disassociate, m_remove;

    public SMTreeView() {
      HideSelection = false;
      m_addToStyle = new MenuItem("Add to style", (s, e) => AppInterface.AddEntireCollectionToDocument(SelectedId));
      m_newStyle = new MenuItem("New style from collection", OnNewStyle);
      m_disassociate = new MenuItem("Disassociate from style", (s, e) => AppInterface.DisassociateCollectionFromDocument(SelectedId));
      m_remove = new MenuItem("Remove", (s, e) => AppInterface.RemoveImageCollection(SelectedId));
      ContextMenu = new ContextMenu(new[] { m_addToStyle, m_newStyle, m_disassociate, m_remove });
      ContextMenu.Popup += new EventHandler(OnMenuPopup);
      // A right-click selects the node under it first, so the menu acts on that node.
      NodeMouseClick += (s, e) => SelectedNode = e.Node;
    }

    protected IStyleMakerApp AppInterface {
      get { return m_appController.AppInterface; }
    }

    protected Int32 SelectedId {
      // With no selection the id is 0.
      get { return (SelectedNode != null) ? (Int32)SelectedNode.Tag : 0; }
    }

    public void Init(ApplicationController appController) {
      m_appController = appController;
    }

    protected TreeNode FindNode(Int32 collectionId) {
      return Nodes.Cast<TreeNode>().FirstOrDefault(node => (Int32)node.Tag == collectionId);
    }

    /// <summary>
    /// Adds or updates the collection's node; an id that no longer resolves is passed over.
    /// </summary>
    public void RefreshCollectionUI(Int32 collectionId) {
      String name = AppInterface.GetCollectionName(collectionId);
      if(name.Length == 0)
        return;
      // A new node is made only when no node carries the id. Its text is then replaced to add the
      // image count, for example "Brushes (12)".
      TreeNode node = FindNode(collectionId) ?? Nodes.Add(name);
      node.Tag = collectionId;
      node.Text = name + " (" + AppInterface.GetCollectionImageCount(collectionId) + ")";
    }

    public void RemoveCollectionUI(Int32 collectionId) {
      TreeNode node = FindNode(collectionId);
      if(node != null)
        node.Remove();
    }

    protected void OnMenuPopup(Object sender, EventArgs e) {
      Boolean canRemove = false, canModify = false;
      if(SelectedNode != null)
        AppInterface.GetCollectionInfo(SelectedId, &canRemove, &canModify);
      foreach(MenuItem item in ContextMenu.MenuItems)
        item.Enabled = SelectedNode != null;
      // Remove and Disassociate never both enable: a removable collection can only be removed, and
      // any other selected one can only be disassociated. The other items need just a selection.
      m_remove.Enabled = canRemove;
      m_disassociate.Enabled = SelectedNode != null && !canRemove;
    }

    protected void OnNewStyle(Object sender, EventArgs e) {
      // With unsaved changes the user is asked first; Cancel or a failed save keeps the current
      // document.
      if(!AppInterface.GetDocumentIsDirtyState() || m_appController.AskUserAndSaveChanges())
        AppInterface.NewDocumentFromCollection(SelectedId);
    }
  }
}
