/*
 * Tests the printable template made from the style and loading a painted template back. A painted
 * cell becomes a stroke in the style or a new image collection, depending on the flag. A file that
 * is not an image is expected to change nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace StyleMaker.Tests {
  public class TemplateTests {
    [Fact]
    public void TemplateGridFollowsTheStyle() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        ui.AddStrokeSetToDocument(1);
        ui.ChangeNumberOfStrokesPerSet(3);
        // The width comes from the cell size times the strokes per set: 100 × 3 = 300.
        using(Bitmap template = ui.MakeTemplate(100)) {
          Assert.Equal(new Size(300, 32), template.Size);
          // Column 100 is where the second cell starts and is expected to be grid gray, while
          // column 150 lies inside that cell and stays white.
          Assert.Equal(Color.LightGray.ToArgb(), template.GetPixel(100, 5).ToArgb());
          Assert.Equal(Color.White.ToArgb(), template.GetPixel(150, 5).ToArgb());
        }
      }
    }

    [Fact]
    public void PaintedCellLoadsIntoTheStyleOrACollection() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        String path = Path.Combine(TestApp.NewFolder(), "template.png");
        using(Bitmap template = ui.MakeTemplate(64)) {
          using(Graphics g = Graphics.FromImage(template))
            g.FillRectangle(Brushes.Black, 64 * 2 + 10, 4, 30, 6);
          template.Save(path, ImageFormat.Png);
        }

        // Loading into the style marks the document dirty and fills only the painted cell.
        Assert.True(ui.LoadTemplate(path, true));
        Assert.True(ui.GetDocumentIsDirtyState());
        Assert.True(ui.CanEraseStroke(0, 2));
        Assert.False(ui.CanEraseStroke(0, 1));

        // With false, the same file is loaded as a new image collection instead.
        Assert.True(ui.LoadTemplate(path, false));
        Assert.Equal(1, ui.GetNumImageCollections());
        // After undo, the stroke painted into the style is expected to be gone.
        ui.Undo();
        Assert.False(ui.CanEraseStroke(0, 2));
      }
    }

    [Fact]
    public void FileThatIsNotAnImageChangesNothing() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        String path = Path.Combine(TestApp.NewFolder(), "template.png");
        File.WriteAllText(path, "not an image");
        // Both load modes refuse the file, leaving no undo step and no collection.
        Assert.False(ui.LoadTemplate(path, true));
        Assert.False(ui.LoadTemplate(path, false));
        Assert.False(ui.CanUndo());
        Assert.Equal(0, ui.GetNumImageCollections());
      }
    }
  }
}
