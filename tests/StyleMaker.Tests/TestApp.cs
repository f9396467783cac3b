using System;
using System.IO;
using System.Windows.Forms;
using StyleMaker;
using style_maker;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StyleMaker.Tests {
  /// <summary>
  /// Starts the main form as the program does, with its configuration in a folder of its own.
  /// </summary>
  static class TestApp {
    public static readonly String Folder = Path.Combine(Path.GetTempPath(), "StyleMakerTests-" + Guid.NewGuid().ToString("N"));

    static TestApp() {
      Directory.CreateDirectory(Folder);
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
    }

    public static StyleMakerForm Start() {
      StyleMakerForm form = new StyleMakerForm();
      Assert.True(form.DoSetupOnLoad());
      Ui(form).DoIdleTasks();
      return form;
    }

    public static UIManager Ui(StyleMakerForm form) {
      return (UIManager)form.AppInterface;
    }

    public static String NewFolder() {
      String folder = Path.Combine(Folder, Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      return folder;
    }

    /// <summary>
    /// Answers the next modal dialog (a MessageBox) with the given result, from the message loop.
    /// </summary>
    public static void Answer(DialogResult result) {
      Timer timer = new Timer { Interval = 50 };
      timer.Tick += (s, e) => {
        foreach(Form open in Application.OpenForms) {
          if(open.Modal) {
            timer.Stop();
            timer.Dispose();
            open.DialogResult = result;
            return;
          }
        }
      };
      timer.Start();
    }
  }
}
