/*
 * Tests that the help URL builder adds the feedback elements only for a topic it knows, and that
 * closing the main window while a modal dialog is up raises no error and disposes the window.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Xunit;

namespace StyleMaker.Tests {
  public class HelpTests {
    [Fact]
    public void TopicUrlCarriesTheElementsOnlyWhenTheTopicHasAnAddress() {
      // The product, version and os elements are expected in the URL only after this call.
      NativeMethods.ProvideFeedbackUrlElements();
      String url = NativeMethods.BuildTopicUrl("FEEDBACK");
      Assert.StartsWith("http://localhost:8080/feedback?product=", url);
      Assert.Contains("&version=", url);
      Assert.Contains("&os=", url);
      // An unknown topic gives null rather than a URL.
      Assert.Null(NativeMethods.BuildTopicUrl("NO_SUCH_TOPIC"));
    }
  
    [Fact]
    public void ClosingTheMainWindowClosesAnOpenDialogFirst() {
      StyleMakerForm form = TestApp.Start();
      form.Show();
      Exception error = null;
      // Exceptions thrown inside the message loop are captured here, so the assertion can see
      // them.
      ThreadExceptionEventHandler handler = (s, e) => error = e.Exception;
      Application.ThreadException += handler;
      Timer timer = new Timer { Interval = 100 };
      // The tick runs inside the dialog's modal loop and closes the main form under it.
      timer.Tick += (s, e) => {
        timer.Stop();
        form.Close();
      };
      timer.Start();
      using(AboutForm about = new AboutForm())
        about.ShowDialog(form);
      // Messages still queued after the dialog returns are processed before checking.
      Application.DoEvents();
      Application.ThreadException -= handler;
      Assert.Null(error);
      Assert.True(form.IsDisposed);
    }
  }
}
