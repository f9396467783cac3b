// Stand-in for the host program's renderer: draws the model's edges in a fixed isometric view with
// the style's stroke colour and width, and edge extensions when they are on. No other effect.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace StyleBuilderUI {
  public static class PreviewRenderer {
    static PointF Project(Single[] v) {
      return new PointF((v[0] - v[2]) * 0.866f, (v[0] + v[2]) * 0.5f - v[1]);
    }

    public static void Draw(Graphics g, Rectangle bounds, PreviewModel model, Color color, Single width, Int32 extensionLength) {
      PointF[] points = model.Vertices.Select(Project).ToArray();
      Single minX = points.Min(p => p.X), maxX = points.Max(p => p.X), minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
      Single margin = 20 + width + extensionLength;
      Single scale = Math.Min((bounds.Width - 2 * margin) / Math.Max(maxX - minX, 1e-6f), (bounds.Height - 2 * margin) / Math.Max(maxY - minY, 1e-6f));
      if(scale <= 0)
        return;
      Single offsetX = bounds.X + (bounds.Width - (maxX - minX) * scale) / 2, offsetY = bounds.Y + (bounds.Height - (maxY - minY) * scale) / 2;

      g.SmoothingMode = SmoothingMode.AntiAlias;
      using(Pen pen = new Pen(color, width)) {
        foreach(Int32[] edge in model.Edges) {
          PointF a = new PointF(offsetX + (points[edge[0]].X - minX) * scale, offsetY + (points[edge[0]].Y - minY) * scale);
          PointF b = new PointF(offsetX + (points[edge[1]].X - minX) * scale, offsetY + (points[edge[1]].Y - minY) * scale);
          Single length = (Single)Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
          if(length > 0 && extensionLength > 0) {
            Single dx = (b.X - a.X) / length * extensionLength, dy = (b.Y - a.Y) / length * extensionLength;
            a = new PointF(a.X - dx, a.Y - dy);
            b = new PointF(b.X + dx, b.Y + dy);
          }
          g.DrawLine(pen, a, b);
        }
      }
    }
  }
}
