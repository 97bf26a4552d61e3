// Stand-in for the outside CAD engine (not the engine itself): VectorDraw.Professional.vdPrimaries,
// the figure base, colours, hatch properties, text styles, blocks and image definitions that OpenVDF uses.
using System;
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.vdPrimaries
{
    public abstract class vdFigure
    {
        protected vdFigure() { }
        protected vdFigure(vdDocument document) { Document = document; }

        public vdDocument Document;
        public vdColor PenColor = new vdColor();
        public double PenWidth;

        /// <summary>Moves the figure's defining points through the matrix.</summary>
        public abstract void Transformby(Matrix m);

        public virtual object Clone(vdDocument document)
        {
            vdFigure f = (vdFigure)MemberwiseClone();
            f.Document = document;
            f.PenColor = new vdColor(PenColor.SystemColor) { ByBlock = PenColor.ByBlock };
            return f;
        }
    }

    public class vdColor
    {
        public vdColor() { SystemColor = Color.Black; }
        public vdColor(Color color) { SystemColor = color; }

        public Color SystemColor;
        public bool ByBlock;

        public Color AsSystemColor() { return SystemColor; }

        /// <summary>Colour of a GDI COLORREF (0x00BBGGRR).</summary>
        public static Color FromRGB(int rgb)
        {
            return Color.FromArgb(rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF);
        }
    }

    public class vdHatchProperties
    {
        public vdHatchProperties() { }
        public vdHatchProperties(VdConstFill fillMode) { FillMode = fillMode; }

        public VdConstFill FillMode;
        public vdColor FillColor = new vdColor();
        public bool DrawBoundary = true;
        public vdImageDef HatchImage;
    }

    public class vdTextstyle
    {
        public vdTextstyle(string name) { Name = name; }

        public string Name;
        public string FontFile;
        public bool Bold;
        public bool IsItalic;
        public bool IsUnderLine;
        public bool IsStrikeOut;
    }

    public class vdBlock
    {
        public vdBlock(string name) { Name = name; }

        public string Name;
        public vdEntities Entities = new vdEntities();
    }

    public class ByteArray
    {
        public ByteArray(byte[] bytes) { Bytes = bytes; }

        public byte[] Bytes;
    }

    public class vdImageDef
    {
        public vdImageDef(vdDocument document, string name) { Document = document; Name = name; }

        public vdDocument Document;
        public string Name;
        public ByteArray Bytes;

        public void InternalSetBytes(ByteArray bytes) { Bytes = bytes; }
    }
}
