/*
 * Checks the state a first start gives: a normal window, an untitled blank style with no file,
 * nothing to undo, and the default stroke settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace StyleMaker.Tests {
  public class StartTests {
    [Fact]
    public void FirstStartOpensNormalWindowWithBlankStyle() {
      using(StyleMakerForm form = TestApp.Start()) {
        var ui = TestApp.Ui(form);
        // With no saved configuration present, restoring still leaves a normal window.
        form.RestoreApplicationConfiguration();
        Assert.Equal(FormWindowState.Normal, form.WindowState);
        Assert.Equal("Untitled", ui.GetDocumentTitle());
        Assert.Equal("", ui.GetDocumentFilename());
        Assert.False(ui.GetDocumentIsDirtyState());
        Assert.False(ui.CanUndo());
        // The only stroke set cannot be deleted; the pane shows exactly one.
        Assert.False(ui.CanDeleteSet(0));
        Assert.Equal(4, ui.GetNumberOfStrokesPerSet());
        Assert.Equal("16", ui.BindingMediator.Rows[0]["StkWidthTxt"]);
        Assert.Equal(1.5m, ui.BindingMediator.Rows[0]["StkFadeOutFactor"]);
        Assert.Equal(1, form.StyleDesignPane.StrokeSetCount);
      }
    }
  }
}
