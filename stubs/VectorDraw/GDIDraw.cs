// Stand-in for the outside CAD engine (not the engine itself): the gdi32 wrapper of VectorDraw.Render.GDIDraw
// that OpenVDF calls. Each member hands on to the Windows gdi32 function of the same name; where there is
// no gdi32 (Mono on Linux maps it to libgdiplus, which lacks these), the call fails as the platform reports.
using System;
using System.Runtime.InteropServices;

namespace VectorDraw.Render.GDIDraw
{
    public enum ObjectType
    {
        OBJ_PEN = 1,
        OBJ_BRUSH = 2,
        OBJ_FONT = 6,
        OBJ_EXTPEN = 11
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y) { X = x; Y = y; }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFOHEADER
    {
        public int biSize;
        public int biWidth;
        public int biHeight;
        public short biPlanes;
        public short biBitCount;
        public int biCompression;
        public int biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public int biClrUsed;
        public int biClrImportant;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFO
    {
        public BITMAPINFOHEADER bmiHeader;
    }

    public static class GDI
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct XFORM
        {
            public float eM11;
            public float eM12;
            public float eM21;
            public float eM22;
            public float eDx;
            public float eDy;
        }

        public enum ARCDIRECTION
        {
            AD_COUNTERCLOCKWISE = 1,
            AD_CLOCKWISE = 2
        }

        [DllImport("gdi32.dll", EntryPoint = "CreateDC", CharSet = CharSet.Auto)]
        public static extern IntPtr IntCreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr GetCurrentObject(IntPtr hdc, ObjectType uObjectType);

        [DllImport("gdi32.dll", CharSet = CharSet.Auto)]
        public static extern int GetObject(IntPtr hgdiobj, int cbBuffer, IntPtr lpvObject);

        [DllImport("gdi32.dll")]
        public static extern uint GetTextColor(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern uint GetBkColor(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern int GetTextAlign(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern bool GetWorldTransform(IntPtr hdc, out XFORM lpXform);

        [DllImport("gdi32.dll")]
        public static extern ARCDIRECTION GetArcDirection(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern int GetPath(IntPtr hdc, [Out] POINT[] lpPoints, [Out] byte[] lpTypes, int nSize);

        /// <summary>Bytes in one row of a DIB: rows are padded to whole 32-bit words.</summary>
        public static int IMAGE_STRIDE_WIDTH(int width, int bitCount)
        {
            return ((width * bitCount + 31) / 32) * 4;
        }
    }
}
