/*
 * Tests that saving a style to a file and opening it again brings back its parameters, its stroke
 * layout and a clean document state, and that a file which is not a style, or is missing, is
 * refused without touching the current style. Each test starts a fresh form through TestApp, so no
 * state is shared between them.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using Xunit;

namespace StyleMaker.Tests {
  public class FileTests {
    [Fact]
    public void SavedStyleOpensWithAllItHolds() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        DataRow row = ui.BindingMediator.Rows[0];
        // Each column set here is checked again after the reload through this same row object, so
        // the test passes only if opening writes into the existing row rather than replacing it.
        row["StkColor"] = Color.FromArgb(10, 20, 30);
        row["StkFadeOutFactor"] = 2.25m;
        row["UseHalo"] = true;
        row["StyleName"] = "Pencil";
        row["StkWidthTxt"] = "12";
        ui.ChangeNumberOfStrokesPerSet(3);
        // Four 30 by 12 images are added as one collection, which gives the saved style stroke
        // content to check after reopening.
        ui.AddEntireCollectionToDocument(ui.OpenImageCollection(Images.Folder(4, 30, 12)));
        String path = Path.Combine(TestApp.NewFolder(), "a.style");
        Assert.True(ui.SaveStyleFile(path));
        Assert.False(ui.GetDocumentIsDirtyState());
        Assert.Equal("a", ui.GetDocumentTitle());

        // Blanking the document first means the values checked below can only come from the file.
        ui.CreateNewBlankDocument();
        Assert.True(ui.NewDocumentFromStyleFile(path));
        ui.DoIdleTasks();
        Assert.Equal("a", ui.GetDocumentTitle());
        Assert.Equal(path, ui.GetDocumentFilename());
        Assert.False(ui.GetDocumentIsDirtyState());
        Assert.False(ui.CanUndo());
        // ARGB values are compared because Color equality also compares name and known-color
        // state, which a restored color need not share.
        Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), ((Color)row["StkColor"]).ToArgb());
        Assert.Equal(2.25m, row["StkFadeOutFactor"]);
        Assert.Equal(true, row["UseHalo"]);
        Assert.Equal("Pencil", row["StyleName"]);
        Assert.Equal("12", row["StkWidthTxt"]);
        Assert.Equal(3, ui.GetNumberOfStrokesPerSet());
        Assert.True(ui.CanDeleteSet(0));
        Assert.True(ui.CanEraseStroke(1, 0));
        Assert.False(ui.CanEraseStroke(1, 1));
      }
    }

    [Fact]
    public void FileThatIsNotAStyleDoesNotOpen() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        String path = Path.Combine(TestApp.NewFolder(), "b.style");
        File.WriteAllText(path, "not a style");
        ui.BindingMediator.Rows[0]["StyleName"] = "Current";
        Assert.False(ui.NewDocumentFromStyleFile(path));
        // A path that does not exist is refused as well.
        Assert.False(ui.NewDocumentFromStyleFile(path + ".missing"));
        // Both failed opens are expected to leave the style name set before them.
        Assert.Equal("Current", ui.GetStyleParameter("StyleName"));
      }
    }
  }
}
