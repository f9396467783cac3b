using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace StyleMaker.Tests {
  static class Images {
    /// <summary>
    /// A new folder of count dark PNG strokes of the given size.
    /// </summary>
    public static String Folder(Int32 count, Int32 width, Int32 height) {
      String folder = TestApp.NewFolder();
      for(Int32 i = 0; i < count; ++i) {
        using(Bitmap image = new Bitmap(width, height)) {
          using(Graphics g = Graphics.FromImage(image))
            g.Clear(Color.DarkBlue);
          image.Save(Path.Combine(folder, "stroke" + i + ".png"), ImageFormat.Png);
        }
      }
      return folder;
    }
  }
}
