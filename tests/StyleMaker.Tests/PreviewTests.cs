/*
 * Tests loading OBJ models into the preview pane and keeping the last good model when a load
 * fails. They also test that the window bounds, the preview split and the preferred model path
 * saved by one form are restored by a new form. The same test checks that a missing preferred
 * model makes setup report failure without dirtying the document.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace StyleMaker.Tests {
  public class PreviewTests {
    [Fact]
    public void ObjModelLoadsAndABadOneKeepsTheCurrent() {
      using(StyleMakerForm form = TestApp.Start()) {
        // The model present at startup has 12 edges.
        Assert.Equal(12, form.PreviewPane.Model.Edges.Count);
        String folder = TestApp.NewFolder();
        String triangle = Path.Combine(folder, "triangle.obj"), bad = Path.Combine(folder, "bad.obj");
        // Three vertices and one triangular face give 3 edges.
        File.WriteAllText(triangle, "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n");
        // The face names vertex 9, but only one vertex exists.
        File.WriteAllText(bad, "v 0 0 0\nf 1 2 9\n");

        Assert.True(form.PreviewPane.LoadModel(triangle));
        Assert.Equal(3, form.PreviewPane.Model.Edges.Count);
        Assert.False(form.PreviewPane.LoadModel(bad));
        Assert.False(form.PreviewPane.LoadModel(Path.Combine(folder, "missing.obj")));
        // After both failed loads, the triangle's 3 edges remain.
        Assert.Equal(3, form.PreviewPane.Model.Edges.Count);
      }
    }

    [Fact]
    public void ConfigurationKeepsWindowSplitAndModelPreference() {
      String model = Path.Combine(TestApp.NewFolder(), "triangle.obj");
      File.WriteAllText(model, "v 0 0 0\nv 1 0 0\nv 0 1 0\nf 1 2 3\n");
      using(StyleMakerForm form = TestApp.Start()) {
        form.Show();
        form.Bounds = new Rectangle(40, 50, 700, 500);
        form.PreviewSplitPosition = 210;
        StyleBuilderUI.Preferences prefs = new StyleBuilderUI.Preferences();
        prefs.Setup(form.AppInterface);
        // The second preferences control is treated as the model path field.
        prefs.Controls[1].Text = model;
        // Copies the edited preferences into the application interface before the configuration is
        // saved.
        prefs.ReadOut(form.AppInterface);
        form.SaveApplicationConfiguration();
      }
      // This form is built directly rather than through TestApp.Start, so setup runs only after
      // the configuration is restored.
      using(StyleMakerForm form = new StyleMakerForm()) {
        form.RestoreApplicationConfiguration();
        Assert.Equal(FormWindowState.Normal, form.WindowState);
        Assert.Equal(new Rectangle(40, 50, 700, 500), form.Bounds);
        Assert.Equal(210, form.PreviewSplitPosition);
        Assert.True(form.DoSetupOnLoad());
        Assert.Equal(3, form.PreviewPane.Model.Edges.Count);

        form.AppInterface.DefaultModelPath = model + ".missing";
        // Dismisses the message box that setup is expected to show for the missing model.
        TestApp.Answer(DialogResult.OK);
        Assert.False(form.DoSetupOnLoad());
        Assert.False(form.AppInterface.GetDocumentIsDirtyState());
      }
      // Removes the saved configuration, so a later form in this run does not restore this layout.
      File.Delete(style_maker.UIManager.ConfigurationPath);
    }
  }
}
