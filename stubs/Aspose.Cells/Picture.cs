// Stand-in for Aspose.Cells (needs a paid licence, not used): the sheet pictures the exports add; the work is handed to ClosedXML.
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;
using ClosedXML.Excel.Drawings;

namespace Aspose.Cells.Drawing
{
    public class PictureCollection
    {
        readonly IXLWorksheet sheet;
        readonly List<Picture> pictures = new List<Picture>();

        internal PictureCollection(IXLWorksheet sheet) { this.sheet = sheet; }

        public Picture this[int index] => pictures[index];

        // The picture's top left corner is at the cell (counted from 0); the stream is copied, so the caller may close it.
        public int Add(int upperLeftRow, int upperLeftColumn, Stream stream)
        {
            pictures.Add(new Picture(sheet.AddPicture(stream).MoveTo(sheet.Cell(upperLeftRow + 1, upperLeftColumn + 1))));
            return pictures.Count - 1;
        }
    }

    public class Picture
    {
        readonly IXLPicture picture;

        internal Picture(IXLPicture picture) { this.picture = picture; }

        // In pixels.
        public int Height { get => picture.Height; set => picture.Height = value; }
        public int Width { get => picture.Width; set => picture.Width = value; }
    }
}
