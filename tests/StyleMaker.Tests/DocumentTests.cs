/*
 * These xUnit tests edit a style through the UI helper and its bound DataRow and check undo, redo,
 * the dirty flag and the stroke layout. Row values that come from the document change only after
 * DoIdleTasks, because the engine queues its UI updates until then. The tests also cover rejected
 * stroke-width text, adding, deleting and resizing sets, erasing and scaling strokes, and the
 * new-style prompt.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace StyleMaker.Tests {
  public class DocumentTests {
    [Fact]
    public void ParameterEditIsUndoneAndRedoneIntoTheSettings() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        DataRow row = ui.BindingMediator.Rows[0];
        row["HaloLength"] = 5;
        Assert.True(ui.GetDocumentIsDirtyState());
        Assert.Equal(5, ui.GetStyleParameter("HaloLength"));
        Assert.True(ui.CanUndo());

        ui.Undo();
        // The row takes the undone value only after idle tasks run the queued parameter update.
        ui.DoIdleTasks();
        Assert.Equal(0, row["HaloLength"]);
        Assert.True(ui.CanRedo());
        ui.Redo();
        ui.DoIdleTasks();
        Assert.Equal(5, row["HaloLength"]);

        ui.Undo();
        // A fresh edit after an undo must clear the redo step.
        row["StkColor"] = Color.Red;
        Assert.False(ui.CanRedo());
      }
    }

    [Fact]
    public void StrokeWidthTextTakesOnlyWholeNumbers() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        DataRow row = ui.BindingMediator.Rows[0];
        // Neither string is a whole number, so the width stays at 16 and nothing is recorded for
        // undo.
        row["StkWidthTxt"] = "abc";
        row["StkWidthTxt"] = "2.5";
        Assert.Equal(16, ui.GetDocumentStrokeWidth());
        Assert.False(ui.CanUndo());
        row["StkWidthTxt"] = "20";
        Assert.Equal(20, ui.GetDocumentStrokeWidth());
      }
    }

    [Fact]
    public void StrokeSetsAreAddedDeletedAndResized() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        // With one set, index 1 is the end, so the new set is appended and the count becomes 2.
        ui.AddStrokeSetToDocument(1);
        ui.ChangeNumberOfStrokesPerSet(6);
        ui.DoIdleTasks();
        Assert.Equal(2, form.StyleDesignPane.StrokeSetCount);
        Assert.Equal(6, ui.GetNumberOfStrokesPerSet());
        Assert.True(ui.CanDeleteSet(1));

        ui.DeleteSet(1);
        // Once set 1 is deleted, only one set is left, and it cannot be deleted.
        Assert.False(ui.CanDeleteSet(0));
        ui.Undo();
        Assert.True(ui.CanDeleteSet(0));
        // The first undo brings back the deleted set and the second undoes the resize, back to 4
        // slots.
        ui.Undo();
        Assert.Equal(4, ui.GetNumberOfStrokesPerSet());
      }
    }

    [Fact]
    public unsafe void OnlyFilledStrokesEraseAndScalingResizesThem() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        Int32 collection = ui.OpenImageCollection(Images.Folder(2, 40, 16));
        ui.AddEntireCollectionToDocument(collection);
        Assert.True(ui.CanEraseStroke(0, 1));
        Assert.False(ui.CanEraseStroke(0, 2));
        // Set 1 does not exist, so the bounds-checked erase test returns false instead of
        // throwing.
        Assert.False(ui.CanEraseStroke(1, 0));

        // The width goes from 16 to 32 with scaling on, and the stroke is expected to be 80 by 32;
        // the next change, with scaling off, sets the width to 8 but leaves the stroke at 80 by
        // 32.
        ui.ChangeDocumentStrokeWidth(32, true);
        Assert.Equal(new Size(80, 32), style_maker.UnsafeNativeMethods.docmgr_getstroke(ui.DocMgr, 0, 1).Size);
        ui.ChangeDocumentStrokeWidth(8, false);
        Assert.Equal(8, ui.GetDocumentStrokeWidth());
        Assert.Equal(new Size(80, 32), style_maker.UnsafeNativeMethods.docmgr_getstroke(ui.DocMgr, 0, 1).Size);

        ui.EraseStroke(0, 1);
        Assert.False(ui.CanEraseStroke(0, 1));
      }
    }

    [Fact]
    public void NewStyleAsksOnlyForADirtyStyleAndCancelKeepsIt() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        MethodInfo doNewStyle = typeof(StyleMakerForm).GetMethod("DoNewStyle", BindingFlags.NonPublic | BindingFlags.Instance);
        ui.BindingMediator.Rows[0]["StyleName"] = "Kept";

        // Cancel at the save prompt must leave the dirty style untouched.
        TestApp.Answer(DialogResult.Cancel);
        doNewStyle.Invoke(form, null);
        Assert.Equal("Kept", ui.GetStyleParameter("StyleName"));

        // No discards the edits and opens a new style with the default name "--" and a clean dirty
        // flag.
        TestApp.Answer(DialogResult.No);
        doNewStyle.Invoke(form, null);
        Assert.Equal("--", ui.GetStyleParameter("StyleName"));
        Assert.False(ui.GetDocumentIsDirtyState());

        // The style is now clean, so no answer is queued; the new style has nothing to undo.
        doNewStyle.Invoke(form, null);
        Assert.False(ui.CanUndo());
      }
    }
  }
}
