/*
 * These xUnit tests drive the collection features through the UI helper and check both the
 * engine's answers and the collection tree view. The first follows a folder collection from
 * opening, through tagging and use in a document, to disassociation and removal. The second turns
 * an empty folder, a saved style file and a non-style file into collections and builds a new
 * document from one.
 */
using System;
using System.IO;
using Xunit;

namespace StyleMaker.Tests {
  public class CollectionTests {
    [Fact]
    public unsafe void FolderCollectionIsShownUsedAndRemoved() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        String folder = Images.Folder(3, 20, 16);
        File.WriteAllText(Path.Combine(folder, "notes.txt"), "not an image");
        // Only files with an image extension are read, so notes.txt is skipped and the count below
        // is 3.
        Int32 id = ui.OpenImageCollection(folder);
        // The tree view changes only when the queued refresh runs, so idle tasks must run before
        // its node is checked.
        ui.DoIdleTasks();
        Assert.Equal(1, ui.GetNumImageCollections());
        Assert.Equal(3, ui.GetCollectionImageCount(id));
        // An id that names no collection counts as 0 images.
        Assert.Equal(0, ui.GetCollectionImageCount(id + 100));
        Assert.Equal(Path.GetFileName(folder) + " (3)", form.CollectionView.Nodes[0].Text);

        ui.SetCollectionTags(id, 7);
        Assert.Equal(7, ui.GetCollectionTags(id));
        Boolean canRemove, canModify;
        ui.GetCollectionInfo(id, &canRemove, &canModify);
        Assert.True(canRemove);
        Assert.True(canModify);

        // With two slots per set, the third image is expected in set 1 at slot 0, and slot 1 of
        // that set stays empty.
        ui.ChangeNumberOfStrokesPerSet(2);
        ui.AddEntireCollectionToDocument(id);
        Assert.True(ui.CanEraseStroke(1, 0));
        Assert.False(ui.CanEraseStroke(1, 1));
        ui.GetCollectionInfo(id, &canRemove, &canModify);
        Assert.False(canRemove);
        ui.Undo();
        Assert.False(ui.CanDeleteSet(0));

        // Disassociating makes the collection removable again, and the removal only reaches the
        // tree view after idle tasks run.
        ui.DisassociateCollectionFromDocument(id);
        ui.GetCollectionInfo(id, &canRemove, &canModify);
        Assert.True(canRemove);
        ui.RemoveImageCollection(id);
        ui.DoIdleTasks();
        Assert.Equal(0, ui.GetNumImageCollections());
        Assert.Empty(form.CollectionView.Nodes);
      }
    }

    [Fact]
    public unsafe void StyleBecomesCollectionAndCollectionBecomesStyle() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        // An empty folder gives no images, and AddCollection returns 0 for that, so no collection
        // is made.
        Assert.Equal(0, ui.OpenImageCollection(TestApp.NewFolder()));
        ui.AddEntireCollectionToDocument(ui.OpenImageCollection(Images.Folder(5, 20, 16)));
        String path = Path.Combine(TestApp.NewFolder(), "five.style");
        ui.SaveStyleFile(path);
        File.WriteAllText(path + ".txt", "not a style");
        // ReadStyle gives null for a file that does not load as a style, so OpenStyleCollection
        // returns 0.
        Assert.Equal(0, ui.OpenStyleAsCollection(path + ".txt"));

        Int32 id = ui.OpenStyleAsCollection(path);
        Assert.Equal(5, ui.GetCollectionImageCount(id));
        Boolean canRemove, canModify;
        ui.GetCollectionInfo(id, &canRemove, &canModify);
        // A collection made from a style is not a folder collection, so it cannot be modified.
        Assert.False(canModify);

        ui.NewDocumentFromCollection(id);
        Assert.Equal("Untitled", ui.GetDocumentTitle());
        Assert.True(ui.CanDeleteSet(0));
        Assert.True(ui.CanEraseStroke(1, 0));
        ui.GetCollectionInfo(id, &canRemove, &canModify);
        // The new document lists the collection, so it can no longer be removed.
        Assert.False(canRemove);
      }
    }
  }
}
