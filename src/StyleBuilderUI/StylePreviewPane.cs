using System;
using System.Drawing;
using System.Windows.Forms;

using style_maker;

namespace StyleBuilderUI {
  /// <summary>
  /// Draws the preview model with the current document's parameters, through the renderer.
  /// </summary>
  public unsafe class StylePreviewPane : UserControl {
    protected ApplicationController m_appController;
    protected PreviewModel m_model;

    public StylePreviewPane() {
      DoubleBuffered = true;
      ResizeRedraw = true;
      BackColor = Color.White;
    }

    public void Init(ApplicationController appController) {
      m_appController = appController;
    }

    public PreviewModel Model {
      get { return m_model; }
    }

    /// <summary>
    /// A file that can't be read keeps the current model and gives false.
    /// </summary>
    public Boolean LoadModel(String path) {
      try {
        m_model = PreviewModel.Read(path);
      } catch(Exception e) when(UnsafeNativeMethods.IsFileError(e)) {
        return false;
      }
      Invalidate();
      return true;
    }

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      if(m_model == null || m_appController == null || m_appController.AppInterface.DocMgr == null)
        return;
      IStyleMakerApp app = m_appController.AppInterface;
      Int32 extension = (Boolean)app.GetStyleParameter("UseExtensions") ? (Int32)app.GetStyleParameter("ExtensionLength") : 0;
      PreviewRenderer.Draw(e.Graphics, ClientRectangle, m_model, (Color)app.GetStyleParameter("StkColor"), app.GetDocumentStrokeWidth(), extension);
    }
  }
}
