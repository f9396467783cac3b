// Stand-in for the host program's 3D model reader: its model format can't be read here, so this
// reads a plain Wavefront OBJ file (its "v" and "f" lines) into the model's edges.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace StyleBuilderUI {
  public class PreviewModel {
    public List<Single[]> Vertices = new List<Single[]>();
    public List<Int32[]> Edges = new List<Int32[]>();

    /// <summary>
    /// Throws InvalidDataException when the file holds no edges or a line doesn't read.
    /// </summary>
    public static PreviewModel Read(String path) {
      PreviewModel model = new PreviewModel();
      HashSet<Int64> seen = new HashSet<Int64>();
      foreach(String line in File.ReadLines(path)) {
        String[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if(parts.Length == 0)
          continue;
        try {
          if(parts[0] == "v") {
            if(parts.Length < 4)
              throw new InvalidDataException(line);
            model.Vertices.Add(parts.Skip(1).Take(3).Select(p => Single.Parse(p, CultureInfo.InvariantCulture)).ToArray());
          } else if(parts[0] == "f") {
            Int32[] face = parts.Skip(1).Select(p => Int32.Parse(p.Split('/')[0], CultureInfo.InvariantCulture)).Select(i => (i < 0) ? model.Vertices.Count + i : i - 1).ToArray();
            for(Int32 i = 0; i < face.Length; ++i) {
              Int32 a = Math.Min(face[i], face[(i + 1) % face.Length]), b = Math.Max(face[i], face[(i + 1) % face.Length]);
              if(a < 0 || b >= model.Vertices.Count)
                throw new InvalidDataException(line);
              if(seen.Add(((Int64)a << 32) | (UInt32)b))
                model.Edges.Add(new[] { a, b });
            }
          }
        } catch(FormatException) {
          throw new InvalidDataException(line);
        } catch(OverflowException) {
          throw new InvalidDataException(line);
        }
      }
      if(model.Edges.Count == 0)
        throw new InvalidDataException(path);
      return model;
    }
  }
}
