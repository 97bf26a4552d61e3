/*
 * Converts an enhanced metafile into VectorDraw entities. Enumerate opens a display device context
 * and walks the records through Graphics.EnumerateMetafile. For each record, Parse plays it into
 * that context and then turns drawing records into polylines, hatches, arcs, ellipses, texts and
 * images. Pen, brush, font, text alignment, world transform and path geometry are not decoded from
 * the records but read back from the device context after playback, so Parse relies on records
 * arriving in file order while Enumerate holds the context. Parser fields carry the current
 * position, a pending LineTo polyline, the last path and the current clip from record to record,
 * and AddFigure maps each entity from device to drawing space.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Render.GDIDraw;

namespace OpenVDF
{
    /// <summary>
    /// Groups the record layouts and the ParseEmfRecord converter. The outer class holds no fields
    /// of its own and its constructor does nothing.
    /// </summary>
    internal class OpenEmf
    {

        public OpenEmf()
        {
        }

        /// <summary>
        /// Mirrors the metafile header as a sequential class of Int32 and Int16 fields. The bounds
        /// and frame rectangles are spelled out as four ints each rather than nested structs, so
        /// field order alone fixes the layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class ENHMETAHEADER
        {

            // Record structure for the metafile, extended for Windows NT.
            public int rclBounds_left,
             rclBounds_top,
             rclBounds_right,
             rclBounds_bottom;
            public int rclFrame_left,
             rclFrame_top,
             rclFrame_right,
             rclFrame_bottom;
            public int dSignature;
            public int nVersion;
            public int nBytes;
            public int nRecords;
            public Int16 nHandles;
            public Int16 sReserved;
            public int nDescription;
            public int offDescription;
            public int nPalEntries;
            public int szlDevice_cx;
            public int szlDevice_cy;
            public int szlMillimeters_cx;
            public int szlMillimeters_cy;
            // Fields that are only defined for enhanced metafiles.
            /* [conditional] */
            public int cbPixelFormat;
            /* [conditional] */
            public int offPixelFormat;
            /* [conditional] */
            public int bOpenGL;

        }

        /// <summary>
        /// Views the raw data of one record as an array of 32-bit ints, so handlers can read fixed
        /// fields by index (emr[0], emr[1], ...) without declaring a struct. Parse builds one per
        /// record and reads it within the same call that supplied the pointer.
        /// </summary>
        private class ENHMETARECORD
        {
            /// <summary>
            /// Pointer to the record data as handed to the enumeration callback; this class neither
            /// owns nor frees it.
            /// </summary>
            private IntPtr m_ptr;
            /// <summary>
            /// Length of the record data in bytes; only whole 4-byte groups of it become items.
            /// </summary>
            private int dataSize;
            /// <summary>
            /// Lazy copy of the data; it stays null until Items is first read and is then reused
            /// for every index.
            /// </summary>
            private int[] items = null;

            public ENHMETARECORD(IntPtr ptr, int datasize)
            {
                this.m_ptr = ptr;
                this.dataSize = datasize;
            }

            private int[] Items
            {
                get
                {
                    if (this.items != null)
                        return items;
                    // Integer division drops a trailing partial int: a 10-byte record yields 2
                    // items, and a record shorter than 4 bytes yields an empty array with no copy
                    // at all.
                    int m = dataSize / 4;
                    this.items = new int[m];
                    if (m > 0)
                        Marshal.Copy(m_ptr, items, 0, m);

                    return items;
                }
            }

            /// <summary>
            /// Returns 0 instead of throwing for any index the array cannot supply, so emr[5] on a
            /// 16-byte record (4 items) gives 0. Handlers therefore see absent fields as zero
            /// rather than failing.
            /// </summary>
            public int this[int index]
            {
                get
                {
                    try
                    {
                        return Items[index];
                    }
                    catch (Exception)
                    {
                        return 0;
                    }

                }
            }
        }

        /// <summary>
        /// Polyline record with 16-bit points: a bounds rectangle, the point count, then cpts
        /// POINTS packed end to end. The one-element _apts array only marks where the points start,
        /// and apts reads the real count straight from memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMRPOLYLINE16
        {
            public RECTL rclBounds;
            public int cpts;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            private POINTS[] _apts;
            /// <summary>
            /// Walks cpts points from the _apts offset, one POINTS (4 bytes) at a time. With the
            /// 16-byte RECTL and the 4-byte count ahead of it, the first point sits at byte 20, so
            /// cpts 3 reads bytes 20, 24 and 28 of data.
            /// </summary>
            public POINTS[] apts(IntPtr data)
            {
                int sizeOfPOINTS = Marshal.SizeOf(typeof(POINTS));
                int apts_offset = (int)Marshal.OffsetOf(typeof(EMRPOLYLINE16), "_apts").ToInt64();
                IntPtr ptr = new IntPtr(data.ToInt64() + apts_offset);

                // cpts comes from the marshalled copy, not from the data size, so callers check it
                // against the record length first; Parse does this through IsInRecord before each
                // call.
                POINTS[] _data = new POINTS[cpts];
                for (int i = 0; i < cpts; i++)
                {
                    _data[i] = (POINTS)Marshal.PtrToStructure(ptr, typeof(POINTS));
                    ptr = new IntPtr(ptr.ToInt64() + sizeOfPOINTS);
                }
                return _data;
            }
        }

        /// <summary>
        /// Same layout as EMRPOLYLINE16, but the count is cptl and the entries are 32-bit POINT
        /// values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMRPOLYLINE
        {
            public RECTL rclBounds;
            public int cptl;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            private POINT[] _aptl;
            /// <summary>
            /// Reads cptl POINT entries from the _aptl offset, stepping by Marshal.SizeOf(POINT)
            /// each time.
            /// </summary>
            public POINT[] aptl(IntPtr data)
            {
                int sizeOfPOINT = Marshal.SizeOf(typeof(POINT));
                int aptl_offset = (int)Marshal.OffsetOf(typeof(EMRPOLYLINE), "_aptl").ToInt64();
                IntPtr ptr = new IntPtr(data.ToInt64() + aptl_offset);

                POINT[] _data = new POINT[cptl];
                for (int i = 0; i < cptl; i++)
                {
                    _data[i] = (POINT)Marshal.PtrToStructure(ptr, typeof(POINT));
                    ptr = new IntPtr(ptr.ToInt64() + sizeOfPOINT);
                }
                return _data;
            }

        }

        /// <summary>
        /// Poly-polyline record with 16-bit points: after the bounds come nPolys and the total
        /// point count cpts, then nPolys Int32 counts, then cpts POINTS. Both arrays vary in
        /// length, so the placeholder fields can only locate the first one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMRPOLYPOLYLINE16
        {
            public RECTL rclBounds;
            public int nPolys;
            public int cpts;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            private int[] _aPolyCounts;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            private POINTS[] _apts;

            /// <summary>
            /// Reads nPolys Int32 counts starting at the _aPolyCounts offset, byte 24 (16 for the
            /// bounds plus two ints).
            /// </summary>
            public int[] aPolyCounts(IntPtr data)
            {
                int sizeOfInt32 = 4;
                int aPolyCounts_offset = (int)Marshal.OffsetOf(typeof(EMRPOLYPOLYLINE16), "_aPolyCounts").ToInt64();
                IntPtr ptr = new IntPtr(data.ToInt64() + aPolyCounts_offset);

                int[] _data = new int[nPolys];
                for (int i = 0; i < nPolys; i++)
                {
                    _data[i] = (int)Marshal.PtrToStructure(ptr, typeof(int));
                    ptr = new IntPtr(ptr.ToInt64() + sizeOfInt32);
                }
                return _data;
            }

            public POINTS[] apts(IntPtr data)
            {
                int sizeOfPOINTS = Marshal.SizeOf(typeof(POINTS));
                // The points follow the counts directly, so their offset is the counts' offset
                // plus nPolys * 4, not the marshalled offset of _apts, which assumes a one-element
                // counts array. With nPolys 2 the points start at 24 + 8 = 32.
                int apts_offset = (int)Marshal.OffsetOf(typeof(EMRPOLYPOLYLINE16), "_aPolyCounts").ToInt64() + nPolys * 4;
                IntPtr ptr = new IntPtr(data.ToInt64() + apts_offset);

                POINTS[] _data = new POINTS[cpts];
                for (int i = 0; i < cpts; i++)
                {
                    _data[i] = (POINTS)Marshal.PtrToStructure(ptr, typeof(POINTS));
                    ptr = new IntPtr(ptr.ToInt64() + sizeOfPOINTS);
                }
                return _data;
            }
        }

        /// <summary>
        /// 32-bit form of EMRPOLYPOLYLINE16, with cptl POINT entries after the counts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMRPOLYPOLYLINE
        {
            public RECTL rclBounds;
            public int nPolys;
            public int cptl;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            private int[] _aPolyCounts;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            private POINT[] _aptl;

            public int[] aPolyCounts(IntPtr data)
            {
                int sizeOfInt32 = 4;
                int aPolyCounts_offset = (int)Marshal.OffsetOf(typeof(EMRPOLYPOLYLINE), "_aPolyCounts").ToInt64();
                IntPtr ptr = new IntPtr(data.ToInt64() + aPolyCounts_offset);

                int[] _data = new int[nPolys];
                for (int i = 0; i < nPolys; i++)
                {
                    _data[i] = (int)Marshal.PtrToStructure(ptr, typeof(int));
                    ptr = new IntPtr(ptr.ToInt64() + sizeOfInt32);
                }
                return _data;
            }

            public POINT[] apts(IntPtr data)
            {
                int sizeOfPOINT = Marshal.SizeOf(typeof(POINT));
                // As in the 16-bit form, the point offset is derived from the counts' offset plus
                // 4 bytes per polygon.
                int apts_offset = (int)Marshal.OffsetOf(typeof(EMRPOLYPOLYLINE), "_aPolyCounts").ToInt64() + nPolys * 4;
                IntPtr ptr = new IntPtr(data.ToInt64() + apts_offset);

                POINT[] _data = new POINT[cptl];
                for (int i = 0; i < cptl; i++)
                {
                    _data[i] = (POINT)Marshal.PtrToStructure(ptr, typeof(POINT));
                    ptr = new IntPtr(ptr.ToInt64() + sizeOfPOINT);
                }
                return _data;
            }
        }
        #region internal class ParseEmfRecord
        /// <summary>
        /// Turns the records of one metafile into entities of the document held by the EmfManage
        /// instance. Enumerate drives a run and Parse is the per-record callback, whose fields
        /// carry drawing state from one record to the next.
        /// </summary>
        internal class ParseEmfRecord
        {
            /// <summary>
            /// Value that GetTextColor returns on failure; updateCurrentPen leaves the text color
            /// alone when it sees it.
            /// </summary>
            const uint CLR_INVALID = 0xFFFFFFFF;

            /// <summary>
            /// Target document, read through emfmanage on every use.
            /// </summary>
            private VectorDraw.Professional.vdObjects.vdDocument doc
            {
                get { return emfmanage._Document; }
            }
            /// <summary>
            /// Metafile bounds from the header; AddFigure uses their height for the Y flip.
            /// </summary>
            private Rectangle rc
            {
                get { return emfmanage.Emf_header.Bounds; }
            }

            private ConversionUtilities.EmfManage emfmanage;
            public ParseEmfRecord(ConversionUtilities.EmfManage _emfmanage)
            {
                this.emfmanage = _emfmanage;
            }

            /// <summary>
            /// Device context of the current run. It is non-zero only between its creation and
            /// deletion inside Enumerate, and while it is zero Parse does nothing beyond playback.
            /// </summary>
            IntPtr hdc = IntPtr.Zero;
            /// <summary>
            /// Call counter for Parse; whenever it equals 1, the drawing state below is reset
            /// before the record is handled.
            /// </summary>
            int IDCount = 1;
            /// <summary>
            /// Current position in device units. MoveToEx, LineTo and the PolylineTo and
            /// PolyBezierTo records move it, and the "To" records use it as their start.
            /// </summary>
            gPoint curPos = new gPoint();
            /// <summary>
            /// Copy of curPos taken at EmfSaveDC and put back at EmfRestoreDC; it holds a single
            /// level only.
            /// </summary>
            gPoint s_curPos = new gPoint();
            /// <summary>
            /// Set to 1 between EmfBeginPath and EmfEndPath. While it is set, drawing records are
            /// skipped, because the path geometry is read back from the device context at
            /// EmfEndPath instead.
            /// </summary>
            short isinpath = 0;
            /// <summary>
            /// Set to 1 by EmfSaveDC until the next EmfRestoreDC; it decides whether s_curPos is
            /// put back.
            /// </summary>
            int is_save = 0;
            /// <summary>
            /// Pending polyline that LineTo records extend. It reaches the drawing only when
            /// another drawing record, MoveToEx or EmfEof flushes it, and then only if it has more
            /// than one vertex.
            /// </summary>
            vdPolyline pl = null;
            /// <summary>
            /// Outline of the last path, built at EmfEndPath and cloned by the stroke, fill and
            /// clip-path records; EmfBeginPath clears it.
            /// </summary>
            vdPolyhatch plHatch = null;
            /// <summary>
            /// Current clip shape. Bitmaps drawn while it is set become image-filled hatches shaped
            /// by it.
            /// </summary>
            vdPolyhatch plHatch_clip = null;
            /// <summary>
            /// Bytes of record data seen so far in this metafile, used for the progress bar.
            /// </summary>
            int currentpos = 0;
            /// <summary>
            /// Returns false without touching the document when the metafile or its header is
            /// missing. Otherwise it clears the document, imports, and returns whether enumeration
            /// ended without an exception. Settings changed at the start are restored at the end,
            /// and the freeze and undo stacks are pushed and popped in pairs, so any early exit
            /// added between them must restore them too.
            /// </summary>
            public bool Enumerate()
            {
                if (emfmanage._Emf == null || emfmanage.Emf_header == null) return false;
                doc.ClearAll();
                // External reference loading and text mirroring are switched off for the import,
                // with their old values kept in locals for the restore below.
                bool disabled = doc.DisableExternalReferencesLoad;
                doc.DisableExternalReferencesLoad = true;
                bool disabmirror = doc.MirrorText;
                doc.MirrorText = false;
                // Freezing actions and disabling undo keep the mass of added entities out of the
                // undo history; both are popped after the import.
                doc.FreezeActionsStack.Push(true);
                doc.UndoHistory.PushEnable(false);
                doc.MeterProgress.start("Importing Drawing", 100);
                // A display DC gives GDI a real context to play records into. Parse later asks it
                // for the current pen, brush, font, transform and path.
                hdc = GDI.IntCreateDC("DISPLAY", "", "", System.IntPtr.Zero);
                Graphics g = Graphics.FromHdc(hdc);
                bool flag = false;
                try
                {
                    // Parse is called for each record in file order, with the bounds rectangle as
                    // the destination. An exception from any handler escapes to the catch below,
                    // which reports it through the document and makes the method return false.
                    g.EnumerateMetafile(emfmanage._Emf, emfmanage.Emf_header.Bounds, new Graphics.EnumerateMetafileProc(this.Parse), System.IntPtr.Zero);
                    flag = true;
                    // Zoom runs only after a complete pass; after a failure the entities added
                    // before the exception remain without a zoom.
                    doc.ZoomExtents();
                }
                catch (Exception ex)
                {
                    flag = false;
                    doc.RaiseGenericError("vdDocument.Open", ex.Message);
                }
                // This cleanup runs after both the try and the catch. The Graphics is disposed
                // before the DC it wraps is deleted, and hdc is zeroed so a later Parse call only
                // plays records.
                g.Dispose();
                GDI.DeleteDC(hdc);
                hdc = System.IntPtr.Zero;
                doc.MeterProgress.stop();

                // EnsureDefaults runs before the freeze and undo states are popped, so its changes
                // are not recorded either.
                doc.EnsureDefaults();
                doc.FreezeActionsStack.Pop();
                doc.UndoHistory.PopEnable();

                doc.MirrorText = disabmirror;
                doc.DisableExternalReferencesLoad = disabled;

                return flag;
            }

            /// <summary>
            /// True when the byte range [offset, offset + length) lies inside a record of dataSize
            /// bytes; handlers pass counts read from the record through it before trusting them.
            /// Working in long keeps count times size from wrapping: 0x40000000 points of 4 bytes
            /// would overflow an int, but here they give 4294967296, which fails the test.
            /// </summary>
            private static bool IsInRecord(int dataSize, long offset, long length)
            {
                return offset >= 0 && length >= 0 && offset + length <= dataSize;
            }

            /// <summary>
            /// x coordinate of a cubic Bezier at parameter t in Bernstein form: t 0 gives x0 and t
            /// 1 gives x3. Y below is the same formula for y values.
            /// </summary>
            private static double X(double t, double x0, double x1, double x2, double x3)
            {
                return x0 * Math.Pow(1 - t, 3) + x1 * 3 * t * Math.Pow(1 - t, 2) + x2 * 3 * Math.Pow(t, 2) * (1 - t) + x3 * Math.Pow(t, 3);
            }

            private static double Y(double t, double y0, double y1, double y2, double y3)
            {
                return y0 * Math.Pow(1 - t, 3) + y1 * 3 * t * Math.Pow(1 - t, 2) + y2 * 3 * Math.Pow(t, 2) * (1 - t) + y3 * Math.Pow(t, 3);
            }

            /// <summary>
            /// Widens 16-bit points to POINT so that both record forms share one sampler.
            /// </summary>
            static gPoints getBezierPoints(POINTS pt0, POINTS pt1, POINTS pt2, POINTS pt3)
            {
                return getBezierPoints(new POINT(pt0.x, pt0.y), new POINT(pt1.x, pt1.y), new POINT(pt2.x, pt2.y), new POINT(pt3.x, pt3.y));
            }

            /// <summary>
            /// Samples a cubic segment at t = 0, 1/16, ..., 15/16, giving 16 points that include
            /// pt0 but not pt3. Since 16/256 is exact in binary, the loop runs exactly 16 times.
            /// Callers add the final end point themselves, either as the next segment's first
            /// sample or by appending it after their loop.
            /// </summary>
            static gPoints getBezierPoints(POINT pt0, POINT pt1, POINT pt2, POINT pt3)
            {
                double _alpha = 16.0 / 256.0;
                gPoints plist = new gPoints();
                for (double i = 0.0; i < 1.0; i += _alpha)
                {
                    plist.Add(X(i, pt0.X, pt1.X, pt2.X, pt3.X), Y(i, pt0.Y, pt1.Y, pt2.Y, pt3.Y), 0);
                }

                return plist;
            }

            /// <summary>
            /// Sets the entity's hatch from the brush selected in hdc. Any brush replaces the hatch
            /// properties and copies its color, and a color equal to the document background or
            /// palette foreground is marked ByBlock. Any style other than BS_NULL turns on a solid
            /// fill with no boundary. With forcefill set, the properties end up as a plain solid
            /// fill without boundary, whatever the brush was.
            /// </summary>
            private void updateCurrentFill(IntPtr hdc, IvdHatchFigure hatched, bool forcefill)
            {
                // With no brush object in hdc the existing hatch properties stay as they are,
                // unless forcefill replaces them.
                IntPtr objcurrbrush = GDI.GetCurrentObject(hdc, ObjectType.OBJ_BRUSH);
                if (objcurrbrush != IntPtr.Zero)
                {

                    hatched.HatchProperties = new vdHatchProperties();
                    // GetObject writes the LOGBRUSH into unmanaged memory, which is copied into a
                    // managed struct and freed at once.
                    int size = Marshal.SizeOf(typeof(LOGBRUSH));
                    IntPtr p = Marshal.AllocCoTaskMem(size);
                    GDI.GetObject(objcurrbrush, size, p);
                    LOGBRUSH o = (LOGBRUSH)Marshal.PtrToStructure(p, typeof(LOGBRUSH));
                    Marshal.FreeCoTaskMem(p);

                    hatched.HatchProperties.FillColor = new vdColor(vdColor.FromRGB(o.lbColor));

                    if (hatched.HatchProperties.FillColor.AsSystemColor().Equals(doc.Background) || hatched.HatchProperties.FillColor.AsSystemColor().Equals(doc.Palette.Forground))
                        hatched.HatchProperties.FillColor.ByBlock = true;

                    // A hollow brush leaves the fresh properties as constructed, so the shape
                    // keeps no solid fill.
                    if (o.lbStyle != ((uint)BrushStyles.BS_NULL))
                    {
                        hatched.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
                        hatched.HatchProperties.DrawBoundary = false;
                    }

                }

                if (forcefill == true)
                {
                    hatched.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid) { DrawBoundary = false };
                }
            }

            /// <summary>
            /// Copies color and width from the pen selected in hdc: first from the LOGPEN, then
            /// from the EXTLOGPEN, which wins when both give values. Widths below zero are clamped
            /// to zero. Texts then take the DC text color in place of the pen color, unless
            /// GetTextColor returns CLR_INVALID.
            /// </summary>
            private static void updateCurrentPen(IntPtr hdc, VectorDraw.Professional.vdPrimaries.vdFigure fig)
            {

                IntPtr p;
                int size;
                IntPtr objcurrpen = GDI.GetCurrentObject(hdc, ObjectType.OBJ_PEN);
                if (objcurrpen != IntPtr.Zero)
                {
                    size = Marshal.SizeOf(typeof(LOGPEN));
                    p = Marshal.AllocCoTaskMem(size);
                    GDI.GetObject(objcurrpen, size, p);
                    LOGPEN logpen = (LOGPEN)Marshal.PtrToStructure(p, typeof(LOGPEN));
                    Marshal.FreeCoTaskMem(p);

                    fig.PenColor = new vdColor(vdColor.FromRGB(logpen.lopnColor));
                    // A LOGPEN keeps its width in the X of a POINT; Y is not read.
                    fig.PenWidth = Math.Max(0, logpen.lopnWidth.X);
                }


                // The extended pen is queried separately; when present, its color and width
                // overwrite those just set.
                objcurrpen = GDI.GetCurrentObject(hdc, ObjectType.OBJ_EXTPEN);
                if (objcurrpen != IntPtr.Zero)
                {
                    size = Marshal.SizeOf(typeof(EXTLOGPEN));
                    p = Marshal.AllocCoTaskMem(size);
                    GDI.GetObject(objcurrpen, size, p);
                    EXTLOGPEN logpen = (EXTLOGPEN)Marshal.PtrToStructure(p, typeof(EXTLOGPEN));
                    Marshal.FreeCoTaskMem(p);

                    fig.PenColor = new vdColor(vdColor.FromRGB(logpen.elpColor));
                    fig.PenWidth = Math.Max(0, logpen.elpWidth);
                }

                // For texts only SystemColor of the new color object is overwritten, so PenColor
                // stays the instance created above.
                if (fig is vdText)
                {
                    uint color = GDI.GetTextColor(hdc);
                    if (color != CLR_INVALID)
                    {
                        fig.PenColor.SystemColor = vdColor.FromRGB((int)color);
                    }
                }
            }

            /// <summary>
            /// Reads the selected LOGFONT and the text alignment from hdc and applies height,
            /// rotation, justification and a text style to the text. Without a font object the text
            /// is left unchanged.
            /// </summary>
            private void getcurrentFontStyle(IntPtr hdc, vdText text)
            {
                IntPtr objcurr = GDI.GetCurrentObject(hdc, ObjectType.OBJ_FONT);
                if (objcurr != IntPtr.Zero)
                {
                    int size = Marshal.SizeOf(typeof(LOGFONT));
                    IntPtr p = Marshal.AllocCoTaskMem(size);
                    GDI.GetObject(objcurr, size, p);
                    LOGFONT logfont = (LOGFONT)Marshal.PtrToStructure(p, typeof(LOGFONT));
                    Marshal.FreeCoTaskMem(p);

                    // Text height is 0.7 of the absolute font height, so lfHeight -20 gives 14.
                    text.Height = Math.Abs(logfont.lfHeight * 0.7);
                    // lfEscapement is in tenths of a degree: 900 becomes 90 degrees, which is π/2
                    // radians.
                    text.Rotation = (logfont.lfEscapement * Math.PI / 180.0 / 10.0);

                    int align = GDI.GetTextAlign(hdc);

                    // TA_CENTER (6) covers both horizontal bits and TA_BASELINE (24) both vertical
                    // bits, so each mask keeps one axis of the alignment. The masked numbers are
                    // cast directly to the justification enums.
                    int haling = (int)TextAlign.TA_CENTER & align;
                    int valign = (int)TextAlign.TA_BASELINE & align;
                    text.HorJustify = (VdConstHorJust)haling;
                    text.VerJustify = (VdConstVerJust)valign;

                    // Builds one style name per face and attribute mix. A face named Sans with
                    // weight 700 and italic gives "SansBOLD_ITALIC___", and plain Sans gives
                    // "Sans____".
                    string style_name = logfont.lfFaceName;

                    if (logfont.lfWeight >= 700) style_name += "BOLD";
                    style_name += "_";
                    if (logfont.lfItalic == 1) style_name += "ITALIC";
                    style_name += "_";
                    if (logfont.lfUnderline == 1) style_name += "UNDERLINE";
                    style_name += "_";
                    if (logfont.lfStrikeOut == 1) style_name += "STRIKEOUT";
                    style_name += "_";

                    // On every call the returned style has its flags and font file set from this
                    // LOGFONT.
                    vdTextstyle stl = doc.TextStyles.Add(style_name);
                    stl.Bold = logfont.lfWeight >= 700;
                    stl.IsItalic = logfont.lfItalic == 1;
                    stl.IsUnderLine = logfont.lfUnderline == 1;
                    stl.IsStrikeOut = logfont.lfStrikeOut == 1;
                    stl.FontFile = logfont.lfFaceName;

                    text.Style = stl;
                }

            }

            /// <summary>
            /// Puts an entity given in device coordinates into model space. m1 is the DC world
            /// transform, and m2 flips Y and shifts by the bounds height so the downward device
            /// axis points up. When the transform scales X and Y alike, the entity is transformed
            /// and added directly. Otherwise it is placed unchanged in a new uniquely named block,
            /// and an insert carries the combined transform.
            /// </summary>
            private void AddFigure(vdFigure fig)
            {
                // m1 keeps whatever new Matrix() holds unless GetWorldTransform succeeds; A03 and
                // A13 receive the translation.
                Matrix m1 = new Matrix();
                GDI.XFORM form;
                if (GDI.GetWorldTransform(hdc, out form) == true)
                {
                    m1.A00 = form.eM11;
                    m1.A10 = form.eM12;

                    m1.A01 = form.eM21;
                    m1.A11 = form.eM22;

                    m1.A03 = form.eDx;
                    m1.A13 = form.eDy;
                }

                // Ratio of the lengths of the transform's X and Y axes. A transform that scales x
                // by 2 and y by 1 gives 2, which takes the block path.
                double fact = Math.Abs(m1.Xdir.Length) / Math.Abs(m1.Ydir.Length);

                // The flip uses rc.Bottom - rc.Top, so a 500-unit-tall bounds shifts by 500 after
                // y is negated.
                Matrix m2 = new Matrix();
                m2.ScaleMatrix(1.0, -1.0, 1.0);
                m2.TranslateMatrix(0.0, rc.Bottom - rc.Top, 0.0);
                // A ratio equal to 1 within 0.00001 counts as uniform scale.
                if (Globals.AreEqual(fact, 1.0, 0.00001) == true)
                {
                    fig.Transformby(m1 * m2);
                    doc.Model.Entities.AddItem(fig);
                    return;
                }
                else
                {
                    vdBlock blck = doc.Blocks.Add(doc.Blocks.getUniqueTableName("emf_scale_"));
                    // Text placed in a block gets a -Z extrusion and an extra half turn of
                    // rotation before the insert transform applies.
                    if (fig is vdText)
                    {
                        ((vdText)fig).ExtrusionVector = new Vector(0.0, 0.0, -1.0);
                        ((vdText)fig).Rotation += Math.PI;
                    }
                    blck.Entities.AddItem(fig);
                    vdInsert ins = new vdInsert(doc);
                    ins.Block = blck;
                    ins.Transformby(m1 * m2);
                    doc.Model.Entities.AddItem(ins);
                }
            }

            /// <summary>
            /// Callback for each record. It returns true on every path, so enumeration continues
            /// unless an exception escapes. Each record is first played into hdc so that later
            /// queries of pen, brush, font, path and transform reflect it, and then the switch
            /// turns drawing records into entities. Record types not listed, and listed ones with
            /// empty bodies, affect the result only through that playback.
            /// </summary>
            public bool Parse(EmfPlusRecordType recordType, int flags, int dataSize, IntPtr data, PlayRecordCallback callbackData)
            {
                // The header starts a metafile, so the progress count restarts there.
                if (recordType == EmfPlusRecordType.EmfHeader)
                {
                    this.currentpos = 0;
                }

                currentpos += dataSize;
                // Fraction of the file read so far: after 5000 of 20000 bytes the bar shows 0.25.
                this.doc.MeterProgress.SetProgressBarPercent(currentpos / (double)emfmanage.Emf_header.MetafileSize);
                // Wraps the data for handlers that read fixed int fields by index.
                ENHMETARECORD emr = new ENHMETARECORD(data, dataSize);
                byte[] array = null;
                // The data is copied to a managed array for PlayRecord and for the bitmap handler,
                // which slices bytes from it. With a zero data pointer the array stays null.
                if (data != IntPtr.Zero)
                {
                    array = new byte[dataSize];
                    Marshal.Copy(data, array, 0, dataSize);
                }

                emfmanage._Emf.PlayRecord(recordType, flags, dataSize, array);
                // Outside Enumerate there is no DC to query, so the record is only played.
                if (this.hdc == IntPtr.Zero)
                {
                    return true;
                }
                // Resets the per-run state when IDCount is 1. That happens on the first record of
                // a new parser, and, because EmfEof sets the counter to 0 after its own increment,
                // on the second record of a following run.
                if (this.IDCount == 1)
                {
                    this.curPos = new gPoint();
                    this.s_curPos = new gPoint();
                    this.isinpath = 0;
                    this.pl = null;
                    this.plHatch = null;
                    this.plHatch_clip = null;
                }
                this.IDCount++;
                
                switch (recordType)
                {

                    // The document background takes the DC background color after the header has
                    // been played.
                    case EmfPlusRecordType.EmfHeader:
                        {
                            doc.Background = vdColor.FromRGB((int)GDI.GetBkColor(hdc));
                            break;
                        }
                    // At the end of the metafile, flushes any pending LineTo polyline and clears
                    // the path, clip and position state.
                    case EmfPlusRecordType.EmfEof:
                        {
                            if (pl != null)
                            {
                                if (pl.VertexList.Count > 1)
                                {
                                    updateCurrentPen(hdc, pl);
                                    AddFigure(pl);
                                }
                                pl = null;
                            }
                            this.IDCount = 0;
                            this.curPos = new gPoint();
                            this.isinpath = 0;
                            this.pl = null;
                            this.plHatch = null;
                            this.plHatch_clip = null;
                            break;
                        }
                    // emr[0], the first int of the record data, is taken as the RGB value of the
                    // model background.
                    case EmfPlusRecordType.EmfSetBkColor:
                        {
                            doc.Model.BkColorEx = vdColor.FromRGB(emr[0]);
                            break;
                        }
                    // Viewport, map mode and object records need no conversion here; their effect
                    // reaches the entities only through playback into hdc.
                    case EmfPlusRecordType.EmfSetViewportExtEx:
                        {
                            break;
                        }
                    case EmfPlusRecordType.EmfSetViewportOrgEx:
                        {
                            break;
                        }
                    // Polylines and polygons in 16- and 32-bit forms, either absolute or starting
                    // at the current position.
                    case EmfPlusRecordType.EmfPolylineTo16:
                    case EmfPlusRecordType.EmfPolyLineTo:
                    case EmfPlusRecordType.EmfPolyline16:
                    case EmfPlusRecordType.EmfPolyline:
                    case EmfPlusRecordType.EmfPolygon16:
                    case EmfPlusRecordType.EmfPolygon:
                        {

                            // Inside a path these records are skipped, since EmfEndPath reads the
                            // whole outline back from hdc.
                            if (this.isinpath == 1)
                            {
                                break;
                            }

                            // A pending LineTo polyline is flushed first so that drawing order is
                            // kept.
                            if (pl != null)
                            {
                                if (pl.VertexList.Count > 1)
                                {

                                    updateCurrentPen(hdc, pl);
                                    AddFigure(pl);
                                }
                                pl = null;
                            }

                            pl = new vdPolyline(doc);
                            // The "To" forms start at curPos: after MoveTo(0,0), a PolylineTo with
                            // (10,0),(10,10) gives three vertices starting at (0,0).
                            if (recordType == EmfPlusRecordType.EmfPolylineTo16 || recordType == EmfPlusRecordType.EmfPolyLineTo)
                            {
                                pl.VertexList.Add(curPos);
                            }
                            // The 16-bit forms use EMRPOLYLINE16 and the others EMRPOLYLINE. In
                            // both, the point count is checked against dataSize before any point
                            // is read, and a record that fails the check drops the new polyline
                            // without drawing anything.
                            if (recordType == EmfPlusRecordType.EmfPolygon16 || recordType == EmfPlusRecordType.EmfPolyline16 || recordType == EmfPlusRecordType.EmfPolylineTo16)
                            {
                                EMRPOLYLINE16 p = (EMRPOLYLINE16)Marshal.PtrToStructure(data, typeof(EMRPOLYLINE16));
                                if (!IsInRecord(dataSize, Marshal.OffsetOf(typeof(EMRPOLYLINE16), "_apts").ToInt64(), (long)p.cpts * Marshal.SizeOf(typeof(POINTS))))
                                {
                                    pl = null;
                                    break;
                                }
                                POINTS[] lstpoints = p.apts(data);
                                for (int i = 0; i < p.cpts; i++)
                                {
                                    pl.VertexList.Add(lstpoints[i].x, lstpoints[i].y, 0, 0);
                                }
                            }
                            else
                            {
                                EMRPOLYLINE p = (EMRPOLYLINE)Marshal.PtrToStructure(data, typeof(EMRPOLYLINE));
                                if (!IsInRecord(dataSize, Marshal.OffsetOf(typeof(EMRPOLYLINE), "_aptl").ToInt64(), (long)p.cptl * Marshal.SizeOf(typeof(POINT))))
                                {
                                    pl = null;
                                    break;
                                }
                                POINT[] lstpoints = p.aptl(data);
                                for (int i = 0; i < p.cptl; i++)
                                {
                                    pl.VertexList.Add(lstpoints[i].X, lstpoints[i].Y, 0, 0);
                                }
                            }

                            // For the "To" forms the current position moves to the last vertex,
                            // which is the record's last point.
                            if (recordType == EmfPlusRecordType.EmfPolylineTo16 || recordType == EmfPlusRecordType.EmfPolyLineTo)
                            {
                                if (pl != null && pl.VertexList.Count > 0)
                                    curPos = pl.VertexList.Last().AsgPoint();
                            }
                            // A result with a single vertex is dropped.
                            if (pl != null)
                            {
                                if (pl.VertexList.Count > 1)
                                {
                                    updateCurrentFill(hdc, pl, false);
                                    // A polyline whose ends meet gets the close flag, and polygons
                                    // get it in every case.
                                    if (pl.VertexList.IsClosed())
                                    {
                                        pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                    }
                                    if (recordType == EmfPlusRecordType.EmfPolygon16 || recordType == EmfPlusRecordType.EmfPolygon)
                                    {
                                        pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                    }
                                    // Plain polylines replace the fill that updateCurrentFill set
                                    // with fresh vdHatchProperties.
                                    if (recordType == EmfPlusRecordType.EmfPolyline16 || recordType == EmfPlusRecordType.EmfPolyline)
                                    {
                                        pl.HatchProperties = new vdHatchProperties();
                                    }
                                    updateCurrentPen(hdc, pl);
                                    AddFigure(pl);

                                }
                                pl = null;
                            }

                            break;
                        }
                    case EmfPlusRecordType.EmfSetMapMode:
                        {
                            break;
                        }
                    // One-level save of the current position; a second save overwrites the first.
                    case EmfPlusRecordType.EmfSaveDC:
                        {
                            this.is_save = 1;
                            this.s_curPos.CopyFrom(this.curPos);
                            break;
                        }
                    // Puts back the saved position once. Save at (10,20), MoveTo(50,50), Restore
                    // gives (10,20), while a second Restore without a new Save leaves curPos as it
                    // is. When a save was pending it also clears the path flag.
                    case EmfPlusRecordType.EmfRestoreDC:
                        {
                            if (this.is_save == 1)
                            {
                                this.curPos = new gPoint();
                                this.isinpath = 0;
                                this.curPos.CopyFrom(this.s_curPos);
                            }
                            this.is_save = 0;
                            break;
                        }
                    case EmfPlusRecordType.EmfSelectObject:
                        {

                            break;
                        }
                    case EmfPlusRecordType.EmfCreatePen:
                        {

                            break;
                        }
                    case EmfPlusRecordType.EmfCreateBrushIndirect:
                        {

                            break;
                        }
                    case EmfPlusRecordType.EmfDeleteObject:
                        {
                            break;
                        }

                    // Angle arc: emr[0..2] are the center x, y and the radius as ints. emr[3] and
                    // emr[4] hold float start and sweep angles in degrees, reinterpreted from
                    // their bits through BitConverter.
                    case EmfPlusRecordType.EmfAngleArc:
                        {
                            if (this.isinpath == 1)
                            {
                                break;
                            }
                            int x = emr[0], y = emr[1], radius = emr[2];
                            double startAngle = BitConverter.ToSingle(BitConverter.GetBytes(emr[3]), 0) * Math.PI / 180.0, sweepAngle = BitConverter.ToSingle(BitConverter.GetBytes(emr[4]), 0) * Math.PI / 180.0;

                            vdArc arc = new vdArc(doc);
                            arc.Center = new gPoint(x, y, 0);
                            arc.Radius = radius;
                            // The larger and smaller of start and start+sweep are negated and
                            // swapped, so StartAngle is never above EndAngle whatever the sweep
                            // sign. Start 30° with sweep 60° gives -90° to -30°, and start 90°
                            // with sweep -60° gives the same.
                            arc.StartAngle = -Math.Max(startAngle, startAngle + sweepAngle);
                            arc.EndAngle = -Math.Min(startAngle, startAngle + sweepAngle);
                            updateCurrentFill(hdc, arc, false);
                            updateCurrentPen(hdc, arc);
                            AddFigure(arc);
                            break;


                        }
                    // Ellipse from the bounding box in emr[0..3], with sizes halved by integer
                    // division: a box from 0 to 101 wide gives center x 50 and half width 50. The
                    // longer half becomes the major axis, turned by π/2 when the box is taller
                    // than wide.
                    case EmfPlusRecordType.EmfEllipse:
                        {
                            if (this.isinpath == 1)
                            {
                                break;
                            }

                            var left = emr[0];
                            var top = emr[1];
                            var right = emr[2];
                            var bottom = emr[3];

                            vdEllipse elp = new vdEllipse(doc);
                            elp.Center = new gPoint((left + right) / 2, (top + bottom) / 2, 0);
                            elp.MajorLength = Math.Max((right - left) / 2, (bottom - top) / 2);
                            elp.MinorLength = Math.Min((right - left) / 2, (bottom - top) / 2);
                            if (bottom - top > right - left)
                            {
                                elp.MajorAngle = Math.PI / 2.0;
                            }

                            updateCurrentFill(hdc, elp, false);
                            updateCurrentPen(hdc, elp);
                            AddFigure(elp);
                            break;
                        }
                    // Both record types read only the box in emr[0..3], so both produce the same
                    // five-vertex closed loop that starts and ends at (left, bottom).
                    case EmfPlusRecordType.EmfRectangle:
                    case EmfPlusRecordType.EmfRoundRect:
                        {
                            if (this.isinpath == 1)
                            {
                                break;
                            }

                            var left = emr[0];
                            var top = emr[1];
                            var right = emr[2];
                            var bottom = emr[3];
                            // Unlike the other flushes, this one also applies the current fill to
                            // the pending polyline before adding it.
                            if (pl != null)
                            {//bitciderkan onceki
                                if (pl.VertexList.Count > 1)
                                {
                                    updateCurrentFill(hdc, pl, false);
                                    updateCurrentPen(hdc, pl);
                                    AddFigure(pl);
                                }
                                pl = null;
                            }
                            pl = new vdPolyline(doc);
                            pl.VertexList.Add(left, bottom, 0, 0);
                            pl.VertexList.Add(right, bottom, 0, 0);
                            pl.VertexList.Add(right, top, 0, 0);
                            pl.VertexList.Add(left, top, 0, 0);
                            pl.VertexList.Add(left, bottom, 0, 0);
                            updateCurrentFill(hdc, pl, false);
                            updateCurrentPen(hdc, pl);
                            AddFigure(pl);
                            pl = null;
                            break;
                        }
                    // Elliptical arc from a bounding box (emr[0..3]) and start and end points
                    // (emr[4..7]). As with EmfEllipse the sizes are halved by integer division,
                    // but no MajorAngle is set.
                    case EmfPlusRecordType.EmfRoundArc:
                        {
                            if (this.isinpath == 1)
                            {
                                break;
                            }

                            int left = emr[0];
                            int top = emr[1];
                            int right = emr[2];
                            int bottom = emr[3];
                            int xstart = emr[4];
                            int ystart = emr[5];
                            int xend = emr[6];
                            int yend = emr[7];

                            vdEllipse arc = new vdEllipse(doc);
                            arc.Center = new gPoint((left + right) / 2, (top + bottom) / 2, 0.0);
                            arc.MajorLength = Math.Max((right - left) / 2, (bottom - top) / 2);
                            arc.MinorLength = Math.Min((right - left) / 2, (bottom - top) / 2);

                            gPoint c = new gPoint(arc.Center), p1 = new gPoint(xstart, ystart, 0), p2 = new gPoint(xend, yend, 0);

                            // The angles are those of the start and end points as seen from the
                            // center; with a counter-clockwise DC direction they are swapped. Only
                            // the pen is applied, not the fill.
                            if (GDI.GetArcDirection(hdc) == GDI.ARCDIRECTION.AD_CLOCKWISE)
                            {
                                arc.StartAngle = c.GetAngle(p1);
                                arc.EndAngle = c.GetAngle(p2);
                            }
                            else
                            {
                                arc.StartAngle = c.GetAngle(p2);
                                arc.EndAngle = c.GetAngle(p1);
                            }

                            updateCurrentPen(hdc, arc);
                            AddFigure(arc);
                            break;
                        }
                    // LineTo extends the pending polyline. MoveTo(0,0), LineTo(10,0),
                    // LineTo(10,10) yields the vertices (0,0), (10,0), (10,10), which reach the
                    // drawing when a later record flushes them.
                    case EmfPlusRecordType.EmfLineTo:
                        {

                            if (isinpath == 1)
                            {
                                break;
                            }

                            gPoint np = new gPoint(emr[0], emr[1], 0);

                            // The first LineTo after a flush creates the polyline from curPos and
                            // fixes its pen at that moment; later pen changes are picked up only
                            // when the flush calls updateCurrentPen again.
                            if (pl == null)
                            {
                                pl = new vdPolyline(doc);
                                updateCurrentPen(hdc, pl);
                                pl.VertexList.Add(curPos);
                            }
                            pl.VertexList.Add(np);
                            // Cloning gives curPos its own point object, separate from the one
                            // passed to the vertex list.
                            curPos = np.Clone() as gPoint;
                            break;
                        }
                    // Starts collecting a path: drawing records are skipped until EmfEndPath, and
                    // the previous path is forgotten.
                    case EmfPlusRecordType.EmfBeginPath:
                        {
                            isinpath = 1;

                            plHatch = null;
                            break;
                        }
                    // EmfEndPath reads the finished path from hdc and rebuilds it as a vdPolyhatch
                    // in plHatch. Nothing is drawn here; only a later stroke, fill or clip record
                    // uses it.
                    case EmfPlusRecordType.EmfEndPath:
                        {
                            if (isinpath == 0)
                                break;

                            isinpath = 0;
                            POINT ptStart = new POINT(0, 0);
                            int ptCount = 0;

                            POINT[] lstPoints = null;
                            byte[] types = null;

                            int nbpoint = 0;
                            // GetPath is called twice, first with null arrays to learn the point
                            // count and then with arrays of that size. A zero or negative result
                            // leaves plHatch null, as EmfBeginPath left it.
                            nbpoint = GDI.GetPath(hdc, lstPoints, types, nbpoint);
                            if (nbpoint > 0)
                            {
                                lstPoints = new POINT[nbpoint];
                                types = new byte[nbpoint];
                                nbpoint = GDI.GetPath(hdc, lstPoints, types, nbpoint);
                            }
                            if (nbpoint <= 0)
                                break;

                            plHatch = new vdPolyhatch(doc);
                            updateCurrentFill(hdc, plHatch, false);

                            updateCurrentPen(hdc, plHatch);

                            // Each sub-path becomes its own polyline in plHatch.PolyCurves;
                            // lplCurrent is the one being built.
                            vdPolyline lplCurrent = null;
                            for (int i = 0; i < nbpoint; i++)
                            {
                                // PT_MOVETO is 6, which has both the LINETO and BEZIERTO bits set,
                                // so it is tested by equality before the bit tests below. A move
                                // pushes the previous sub-path and starts a new one.
                                if (types[i] == (byte)PathTypes.PT_MOVETO)
                                {
                                    if (lplCurrent != null)
                                        plHatch.PolyCurves.AddItem(new vdCurves(new vdCurve[] { lplCurrent }));

                                    lplCurrent = new vdPolyline(doc);
                                    lplCurrent.VertexList.Add(lstPoints[i].X, lstPoints[i].Y, 0, 0);

                                    ptStart = lstPoints[i];
                                    ptCount = 1;
                                }
                                else
                                {
                                    // A line point is appended and becomes the start of any Bezier
                                    // that follows.
                                    if ((types[i] & (int)PathTypes.PT_LINETO) != 0)
                                    {//That should be a line
                                        if (lplCurrent != null)
                                            lplCurrent.VertexList.Add(lstPoints[i].X, lstPoints[i].Y, 0, 0);

                                        ptStart = lstPoints[i];
                                        ptCount = 1;
                                    }
                                    else if ((types[i] & (int)PathTypes.PT_BEZIERTO) != 0)
                                    {//That should be a bezier, we need three points
                                        // Bezier points come in threes after a start point, and
                                        // ptCount counts the start as 1, so the fourth point
                                        // completes a segment. MoveTo P0 followed by three
                                        // BEZIERTO entries P1, P2, P3 takes ptCount through 2, 3
                                        // and 4, then adds 16 samples from P0 toward P3 and P3
                                        // itself.
                                        ptCount++;
                                        if (ptCount == 4 && lplCurrent != null)
                                        {//We have our four points
                                            lplCurrent.VertexList.AddRange(getBezierPoints(ptStart, lstPoints[i - 2], lstPoints[i - 1], lstPoints[i]));

                                            ptStart = lstPoints[i];
                                            ptCount = 1;
                                            lplCurrent.VertexList.Add(ptStart.X, ptStart.Y, 0, 0);
                                        }
                                    }
                                    else
                                    {
                                        // A point type matching none of the bits resets the Bezier
                                        // count.
                                        ptCount = 0;
                                    }

                                    // The close bit can sit on a LINETO or BEZIERTO entry, for
                                    // example 3 for a closing line. The sub-path is then flagged
                                    // closed, pushed and ended, and points before the next move
                                    // have no polyline to go into.
                                    if ((types[i] & (int)PathTypes.PT_CLOSEFIGURE) != 0)
                                    {
                                        if (lplCurrent != null)
                                        {
                                            ptStart.X = (int)lplCurrent.VertexList.Last().x;
                                            ptStart.Y = (int)lplCurrent.VertexList.Last().y;
                                            lplCurrent.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                            plHatch.PolyCurves.AddItem(new vdCurves(new vdCurve[] { lplCurrent }));
                                            lplCurrent = null;
                                        }
                                    }
                                }
                            }
                            // A sub-path still open at the end is pushed without the close flag.
                            if (lplCurrent != null)
                                plHatch.PolyCurves.AddItem(new vdCurves(new vdCurve[] { lplCurrent }));

                            lplCurrent = null;

                            break;
                        }
                    // Each stroke or fill record adds a clone of plHatch, so one path can be drawn
                    // several times. StrokePath gets fresh hatch properties, FillPath is forced to
                    // a solid fill, and StrokeAndFillPath takes its fill from the brush.
                    case EmfPlusRecordType.EmfStrokeAndFillPath:
                    case EmfPlusRecordType.EmfFillPath:
                    case EmfPlusRecordType.EmfStrokePath:
                        {
                            if (plHatch == null)
                                break;
                            vdPolyhatch lplHatch = (vdPolyhatch)plHatch.Clone(doc);
                            if (recordType == EmfPlusRecordType.EmfStrokePath)
                            {
                                lplHatch.HatchProperties = new vdHatchProperties();
                            }
                            else
                                updateCurrentFill(hdc, lplHatch, recordType == EmfPlusRecordType.EmfFillPath);
                            updateCurrentPen(hdc, lplHatch);
                            AddFigure(lplHatch);
                            break;
                        }

                    // Builds the clip from the last path. RGN_COPY replaces the clip with a clone
                    // of the path. Other modes append the path's curves to the clip with the
                    // matching clipping operation, creating the clip first if none is set.
                    case EmfPlusRecordType.EmfSelectClipPath:
                        {
                            if (plHatch == null)
                            {
                                plHatch_clip = null;
                                break;
                            }

                            EMRSELECTCLIPPATH ms = (EMRSELECTCLIPPATH)Marshal.PtrToStructure(data, typeof(EMRSELECTCLIPPATH));
                            if (ms.iMode == CombineRgn.RGN_COPY)
                            {
                                plHatch_clip = (vdPolyhatch)plHatch.Clone(doc);
                                break;
                            }
                            // Xor is used for mode values not listed below.
                            GpcWrapper.ClippingOperation op = GpcWrapper.ClippingOperation.Xor;

                            switch (ms.iMode)
                            {
                                case CombineRgn.RGN_AND:
                                    op = GpcWrapper.ClippingOperation.Intersection;
                                    break;
                                case CombineRgn.RGN_COPY:
                                    op = GpcWrapper.ClippingOperation.Union;//something alike
                                    break;
                                case CombineRgn.RGN_DIFF:
                                    op = GpcWrapper.ClippingOperation.Difference;
                                    break;
                                case CombineRgn.RGN_OR:
                                    op = GpcWrapper.ClippingOperation.Union;
                                    break;
                                case CombineRgn.RGN_XOR:
                                    op = GpcWrapper.ClippingOperation.Xor;
                                    break;
                            }

                            if (plHatch_clip == null)
                            {
                                plHatch_clip = new vdPolyhatch(doc);
                            }

                            // Each curve set is cloned before its operation is set, so plHatch
                            // itself is left unchanged.
                            foreach (object o in plHatch.PolyCurves)
                            {
                                vdCurves lp = ((vdCurves)o).Clone();
                                lp.Operation = op;
                                plHatch_clip.PolyCurves.AddItem(lp);
                            }

                            break;
                        }

                    // Filled region: the region's rectangles become closed polylines combined by
                    // Xor in one hatch, which is forced to a solid fill.
                    case EmfPlusRecordType.EmfFillRgn:
                        {
                            RGNDATA rd = ((EMRFILLRGN)Marshal.PtrToStructure(data, typeof(EMRFILLRGN))).RgnData;
                            // The rectangles start where RgnData.Buffer would be, at the struct
                            // size minus one pointer: 16 + 4 + 4 + 32 = 56 bytes on both 32- and
                            // 64-bit. nCount rectangles of RECTL size must fit in dataSize from
                            // there.
                            if (!IsInRecord(dataSize, Marshal.SizeOf(typeof(EMRFILLRGN)) - IntPtr.Size, (long)rd.rdh.nCount * Marshal.SizeOf(typeof(RECTL))))
                                break;
                            // This local hatch hides the plHatch field, so the last path is not
                            // touched.
                            vdPolyhatch plHatch = new vdPolyhatch(doc);
                            GpcWrapper.ClippingOperation op = GpcWrapper.ClippingOperation.Xor;
                            for (int i = 0; i < rd.rdh.nCount; i++)
                            {
                                int rectlSize = Marshal.SizeOf(typeof(RECTL));
                                // Rectangle i is read at byte 56 + i * 16 of data.
                                RECTL rectl = (RECTL)Marshal.PtrToStructure(new IntPtr(data.ToInt64() + Marshal.SizeOf(typeof(EMRFILLRGN)) - IntPtr.Size + i * rectlSize), typeof(RECTL));

                                int x1 = rectl.left;
                                int y1 = rectl.top;
                                int x2 = rectl.right;
                                int y2 = rectl.bottom;

                                // Each rectangle becomes a five-vertex loop from (left, bottom)
                                // back round to its start.
                                vdPolyline clip = new vdPolyline(doc);
                                Vertexes vs = new Vertexes();
                                vs.Add(x1, y2, 0, 0);
                                vs.Add(x2, y2, 0, 0);
                                vs.Add(x2, y1, 0, 0);
                                vs.Add(x1, y1, 0, 0);
                                vs.Add(x1, y2, 0, 0);
                                clip.VertexList = vs;

                                plHatch.PolyCurves.AddItem(new vdCurves(new vdCurve[] { clip }) { Operation = op });
                            }

                            updateCurrentFill(hdc, plHatch, true);
                            updateCurrentPen(hdc, plHatch);
                            AddFigure(plHatch);
                            break;
                        }
                    // Any clip region selection clears the path-based clip.
                    case EmfPlusRecordType.EmfExtSelectClipRgn:
                        {
                            plHatch_clip = null;
                            break;
                        }
                    // Bitmap records: the destination box and the location of the bitmap info are
                    // taken from the record, a bitmap file is assembled in memory from the record
                    // bytes, and the result is stored as a new image definition.
                    case EmfPlusRecordType.EmfSetDIBitsToDevice:
                    case EmfPlusRecordType.EmfStretchDIBits:
                    case EmfPlusRecordType.EmfBitBlt:
                    case EmfPlusRecordType.EmfStretchBlt:
                        {

                            // SetDIBitsToDevice sizes the image by cxSrc and cySrc, the others by
                            // cxDest and cyDest. In every branch cbBmiSrc takes the record's
                            // cbBitsSrc, which is used below as the size of the pixel tail.
                            int destx = 0, desty = 0, width = 0, height = 0, offBmiSrc = 0, cbBmiSrc = 0;

                            if (recordType == EmfPlusRecordType.EmfSetDIBitsToDevice)
                            {
                                EMRSETDIBITSTODEVICE p = (EMRSETDIBITSTODEVICE)Marshal.PtrToStructure(data, typeof(EMRSETDIBITSTODEVICE));
                                destx = p.xDest;
                                desty = p.yDest;
                                width = p.cxSrc;
                                height = p.cySrc;
                                offBmiSrc = p.offBmiSrc;
                                cbBmiSrc = p.cbBitsSrc;
                            }
                            else if (recordType == EmfPlusRecordType.EmfStretchDIBits)
                            {
                                EMRSTRETCHDIBITS p = (EMRSTRETCHDIBITS)Marshal.PtrToStructure(data, typeof(EMRSTRETCHDIBITS));
                                destx = p.xDest;
                                desty = p.yDest;
                                width = p.cxDest;
                                height = p.cyDest;
                                offBmiSrc = p.offBmiSrc;
                                cbBmiSrc = p.cbBitsSrc;
                            }
                            else if (recordType == EmfPlusRecordType.EmfBitBlt)
                            {
                                EMRBITBLT p = (EMRBITBLT)Marshal.PtrToStructure(data, typeof(EMRBITBLT));
                                destx = p.xDest;
                                desty = p.yDest;
                                width = p.cxDest;
                                height = p.cyDest;
                                offBmiSrc = p.offBmiSrc;
                                cbBmiSrc = p.cbBitsSrc;
                            }
                            else if (recordType == EmfPlusRecordType.EmfStretchBlt)
                            {
                                EMRSTRETCHBLT p = (EMRSTRETCHBLT)Marshal.PtrToStructure(data, typeof(EMRSTRETCHBLT));
                                destx = p.xDest;
                                desty = p.yDest;
                                width = p.cxDest;
                                height = p.cyDest;
                                offBmiSrc = p.offBmiSrc;
                                cbBmiSrc = p.cbBitsSrc;
                            }

                            // Record offsets count from 8 bytes before data, the size of the EMR
                            // type-and-size header, hence offBmiSrc - 8. The 40-byte header at
                            // that point must lie inside the record.
                            if (!IsInRecord(dataSize, (long)offBmiSrc - 8, 40))
                                break;
                            BITMAPINFO hd = (BITMAPINFO)Marshal.PtrToStructure(new IntPtr(data.ToInt64() + offBmiSrc - 8), typeof(BITMAPINFO));
                            // Rejects bitmaps whose pixel rows, palette, 40-byte header and
                            // leading bytes would run past the record. A stride of 32 bytes,
                            // height 10, no palette and offset 100 need 320 + 0 + 40 + 100 = 460
                            // bytes.
                            int usedsize = GDI.IMAGE_STRIDE_WIDTH(hd.bmiHeader.biWidth, hd.bmiHeader.biBitCount) * hd.bmiHeader.biHeight + hd.bmiHeader.biClrUsed * 4 + 40 + (offBmiSrc - 8);
                            if (dataSize < usedsize) break;
                            MemoryStream ms = new MemoryStream();
                            BinaryWriter br = new BinaryWriter(ms);
                            // A 14-byte file header is written first: a fixed 16-bit tag, the
                            // total length, two zero 16-bit words and the pixel offset. Everything
                            // from the bitmap info to the end of the record is then copied after
                            // it.
                            br.Write((Int16)19778);
                            br.Write(14 + dataSize - (offBmiSrc - 8));
                            br.Write((Int16)0);
                            br.Write((Int16)0);
                            // The pixels are taken to be the last cbBmiSrc bytes. With dataSize
                            // 1000, offBmiSrc 80 and cbBmiSrc 800, 928 bytes are copied, the
                            // length is 942 and the pixel offset 142.
                            br.Write(14 + dataSize - cbBmiSrc - (offBmiSrc - 8));
                            br.Write(array, offBmiSrc - 8, dataSize - (offBmiSrc - 8));
                            br.Flush();
                            br.Seek(0, SeekOrigin.Begin);

                            // Each bitmap gets its own uniquely named image definition, which is
                            // added to the document before use.
                            vdImageDef lImgDef = new vdImageDef(doc, doc.Images.getUniqueTableName("emf_"));
                            lImgDef.InternalSetBytes(new ByteArray(ms.GetBuffer()));

                            br.Close();
                            doc.Images.AddItem(lImgDef);

                            // Under a path clip, the image fills a clone of the clip shape without
                            // a boundary instead of becoming a plain image.
                            if (plHatch_clip != null)
                            {
                                vdPolyhatch lplHatch = (vdPolyhatch)plHatch_clip.Clone(doc);
                                lplHatch.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeImage);
                                lplHatch.HatchProperties.DrawBoundary = false;
                                lplHatch.HatchProperties.HatchImage = lImgDef;
                                AddFigure(lplHatch);
                                break;
                            }
                            vdImage lImg = new vdImage(doc);
                            lImg.ImageDefinition = lImgDef;
                            lImg.Display = (VdConstImg)21;
                            lImg.KeepAspect = false;
                            lImg.Width = width;
                            // Height is negative and the insertion point sits at desty + height:
                            // desty 100 and height 50 give insertion y 150 and Height -50, before
                            // AddFigure flips Y.
                            lImg.Height = -height;
                            lImg.InsertionPoint = new gPoint(destx, desty + height, 0);
                            AddFigure(lImg);
                            break;
                        }
                    // One struct, EMREXTTEXTOUTA, serves both forms; the character width is 1 byte
                    // for the A form and 2 for W.
                    case EmfPlusRecordType.EmfExtTextOutA:
                    case EmfPlusRecordType.EmfExtTextOutW:
                        {
                            if (this.isinpath == 1)
                            {
                                break;
                            }

                            EMREXTTEXTOUTA extout = (EMREXTTEXTOUTA)Marshal.PtrToStructure(data, typeof(EMREXTTEXTOUTA));
                            // The string offset, less the 8-byte record header, plus nChars times
                            // the character width, must fit in dataSize before anything is read.
                            if (!IsInRecord(dataSize, (long)extout.emrtext.offString - 8, (long)extout.emrtext.nChars * (recordType == EmfPlusRecordType.EmfExtTextOutA ? 1 : 2)))
                                break;

                            vdText text = new vdText(doc);

                            if (recordType == EmfPlusRecordType.EmfExtTextOutA)
                            {
                                text.TextString = Marshal.PtrToStringAnsi(new IntPtr(data.ToInt64() + extout.emrtext.offString - 8), extout.emrtext.nChars);
                            }
                            else
                            {
                                text.TextString = Marshal.PtrToStringUni(new IntPtr(data.ToInt64() + extout.emrtext.offString - 8), extout.emrtext.nChars);
                            }

                            // Style and justification are set before the insertion point, and the
                            // pen step then sets the text color.
                            this.getcurrentFontStyle(hdc, text);
                            text.InsertionPoint = new gPoint(extout.emrtext.ptlReference.X, extout.emrtext.ptlReference.Y, 0);

                            updateCurrentPen(hdc, text);
                            AddFigure(text);
                            break;
                        }

                    // Bezier records become sampled polylines. The plain forms start at their own
                    // first point and use triples after it. The "To" forms start at curPos, use
                    // triples from the first point on, and move curPos to the last end point.
                    case EmfPlusRecordType.EmfPolyBezier16:
                    case EmfPlusRecordType.EmfPolyBezier:
                    case EmfPlusRecordType.EmfPolyBezierTo16:
                    case EmfPlusRecordType.EmfPolyBezierTo:
                        {
                            if (this.isinpath == 1)
                            {
                                break;
                            }

                            if (pl != null)
                            {
                                if (pl.VertexList.Count > 1)
                                {
                                    updateCurrentPen(hdc, pl);
                                    AddFigure(pl);
                                }
                                pl = null;
                            }
                            pl = new vdPolyline(doc);

                            if (recordType == EmfPlusRecordType.EmfPolyBezier16)
                            {
                                EMRPOLYLINE16 p = (EMRPOLYLINE16)Marshal.PtrToStructure(data, typeof(EMRPOLYLINE16));
                                // At least one point is needed as the start. With cpts 7 the loop
                                // uses points 1-3 and 4-6, adding 16 samples each, then the last
                                // end point, for 33 vertices. Points after the last full triple
                                // are not used.
                                if (p.cpts < 1 || !IsInRecord(dataSize, Marshal.OffsetOf(typeof(EMRPOLYLINE16), "_apts").ToInt64(), (long)p.cpts * Marshal.SizeOf(typeof(POINTS))))
                                {
                                    pl = null;
                                    break;
                                }
                                POINTS[] lstPoints = p.apts(data);
                                POINTS start = lstPoints[0];

                                for (int i = 1; i < p.cpts - 2; i += 3)
                                {
                                    pl.VertexList.AddRange(getBezierPoints(start, lstPoints[i], lstPoints[i + 1], lstPoints[i + 2]));
                                    start = lstPoints[i + 2];
                                }
                                pl.VertexList.Add(start.x, start.y, 0, 0);
                            }
                            else if (recordType == EmfPlusRecordType.EmfPolyBezier)
                            {
                                EMRPOLYLINE p = (EMRPOLYLINE)Marshal.PtrToStructure(data, typeof(EMRPOLYLINE));
                                if (p.cptl < 1 || !IsInRecord(dataSize, Marshal.OffsetOf(typeof(EMRPOLYLINE), "_aptl").ToInt64(), (long)p.cptl * Marshal.SizeOf(typeof(POINT))))
                                {
                                    pl = null;
                                    break;
                                }
                                POINT[] lstPoints = p.aptl(data);
                                POINT start = lstPoints[0];

                                for (int i = 1; i < p.cptl - 2; i += 3)
                                {
                                    pl.VertexList.AddRange(getBezierPoints(start, lstPoints[i], lstPoints[i + 1], lstPoints[i + 2]));
                                    start = lstPoints[i + 2];
                                }
                                pl.VertexList.Add(start.X, start.Y, 0, 0);
                            }
                            else if (recordType == EmfPlusRecordType.EmfPolyBezierTo16)
                            {
                                EMRPOLYLINE16 p = (EMRPOLYLINE16)Marshal.PtrToStructure(data, typeof(EMRPOLYLINE16));
                                if (!IsInRecord(dataSize, Marshal.OffsetOf(typeof(EMRPOLYLINE16), "_apts").ToInt64(), (long)p.cpts * Marshal.SizeOf(typeof(POINTS))))
                                {
                                    pl = null;
                                    break;
                                }
                                POINTS[] lstPoints = p.apts(data);
                                // The 16-bit form truncates curPos to short for its start point.
                                POINTS start = new POINTS() { x = (short)this.curPos.x, y = (short)this.curPos.y };

                                // With cpts 6, i takes the values 0 and 3, so two segments run
                                // from curPos through points 2 and 5.
                                for (int i = 0; i < p.cpts - 2; i += 3)
                                {
                                    pl.VertexList.AddRange(getBezierPoints(start, lstPoints[i], lstPoints[i + 1], lstPoints[i + 2]));
                                    start = lstPoints[i + 2];
                                }
                                pl.VertexList.Add(start.x, start.y, 0, 0);
                                this.curPos.x = start.x;
                                this.curPos.y = start.y;
                            }
                            else
                            {
                                EMRPOLYLINE p = (EMRPOLYLINE)Marshal.PtrToStructure(data, typeof(EMRPOLYLINE));
                                if (!IsInRecord(dataSize, Marshal.OffsetOf(typeof(EMRPOLYLINE), "_aptl").ToInt64(), (long)p.cptl * Marshal.SizeOf(typeof(POINT))))
                                {
                                    pl = null;
                                    break;
                                }
                                POINT[] lstPoints = p.aptl(data);
                                POINT start = new POINT((int)this.curPos.x, (int)this.curPos.y);

                                for (int i = 0; i < p.cptl - 2; i += 3)
                                {
                                    pl.VertexList.AddRange(getBezierPoints(start, lstPoints[i], lstPoints[i + 1], lstPoints[i + 2]));
                                    start = lstPoints[i + 2];
                                }
                                pl.VertexList.Add(start.X, start.Y, 0, 0);
                                this.curPos.x = start.X;
                                this.curPos.y = start.Y;
                            }

                            // As with polylines, a single vertex is dropped and meeting ends set
                            // the close flag.
                            if (pl != null)
                            {
                                if (pl.VertexList.Count > 1)
                                {
                                    updateCurrentFill(hdc, pl, false);
                                    if (pl.VertexList.IsClosed())
                                    {
                                        pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                    }

                                    updateCurrentPen(hdc, pl);
                                    AddFigure(pl);
                                }
                                pl = null;
                            }

                            break;
                        }
                    // Each sub-polygon with more than one vertex becomes a closed curve in one
                    // hatch, joined by Union. The polyline forms then replace the brush fill with
                    // fresh hatch properties.
                    case EmfPlusRecordType.EmfPolyPolyline16:
                    case EmfPlusRecordType.EmfPolyPolygon16:
                    case EmfPlusRecordType.EmfPolyPolyline:
                    case EmfPlusRecordType.EmfPolyPolygon:
                        {
                            if (this.isinpath == 1)
                            {
                                break;
                            }

                            if (pl != null)
                            {
                                if (pl.VertexList.Count > 1)
                                {
                                    updateCurrentPen(hdc, pl);
                                    AddFigure(pl);
                                }
                                pl = null;
                            }

                            // nbps walks the shared point array across all sub-polygons, taking
                            // counts[j] points for polygon j.
                            int nbps = 0;
                            vdPolyhatch plp = new vdPolyhatch(doc);

                            if (recordType == EmfPlusRecordType.EmfPolyPolyline16 || recordType == EmfPlusRecordType.EmfPolyPolygon16)
                            {
                                EMRPOLYPOLYLINE16 p = (EMRPOLYPOLYLINE16)Marshal.PtrToStructure(data, typeof(EMRPOLYPOLYLINE16));
                                long countsOffset = Marshal.OffsetOf(typeof(EMRPOLYPOLYLINE16), "_aPolyCounts").ToInt64();
                                // Both arrays are checked against dataSize: the counts at byte 24
                                // with nPolys * 4 bytes, then the points right after them.
                                if (!IsInRecord(dataSize, countsOffset, (long)p.nPolys * 4) || !IsInRecord(dataSize, countsOffset + (long)p.nPolys * 4, (long)p.cpts * Marshal.SizeOf(typeof(POINTS))))
                                    break;
                                int[] counts = p.aPolyCounts(data);
                                POINTS[] lstPoints = p.apts(data);

                                for (int j = 0; j < p.nPolys; j++)
                                {
                                    vdPolyline plcur = new vdPolyline(doc);
                                    for (int i = 0; i < counts[j]; i++)
                                    {
                                        plcur.VertexList.Add(lstPoints[nbps].x, lstPoints[nbps].y, 0, 0);
                                        nbps++;
                                    }
                                    // Sub-polygons are flagged closed for the polyline forms too.
                                    if (plcur.VertexList.Count > 1)
                                    {
                                        plcur.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                        plp.PolyCurves.AddItem(new vdCurves(new vdCurve[] { plcur }) { Operation = GpcWrapper.ClippingOperation.Union });
                                    }
                                }
                            }
                            else
                            {
                                EMRPOLYPOLYLINE p = (EMRPOLYPOLYLINE)Marshal.PtrToStructure(data, typeof(EMRPOLYPOLYLINE));
                                long countsOffset = Marshal.OffsetOf(typeof(EMRPOLYPOLYLINE), "_aPolyCounts").ToInt64();
                                if (!IsInRecord(dataSize, countsOffset, (long)p.nPolys * 4) || !IsInRecord(dataSize, countsOffset + (long)p.nPolys * 4, (long)p.cptl * Marshal.SizeOf(typeof(POINT))))
                                    break;
                                int[] counts = p.aPolyCounts(data);
                                POINT[] lstPoints = p.apts(data);

                                for (int j = 0; j < p.nPolys; j++)
                                {
                                    vdPolyline plcur = new vdPolyline(doc);
                                    for (int i = 0; i < counts[j]; i++)
                                    {
                                        plcur.VertexList.Add(lstPoints[nbps].X, lstPoints[nbps].Y, 0, 0);
                                        nbps++;
                                    }
                                    if (plcur.VertexList.Count > 1)
                                    {
                                        plcur.Flag = VdConstPlineFlag.PlFlagCLOSE;
                                        plp.PolyCurves.AddItem(new vdCurves(new vdCurve[] { plcur }) { Operation = GpcWrapper.ClippingOperation.Union });
                                    }
                                }
                            }
                            updateCurrentFill(hdc, plp, false);

                            if (recordType == EmfPlusRecordType.EmfPolyPolyline16 || recordType == EmfPlusRecordType.EmfPolyPolyline)
                            {
                                plp.HatchProperties = new vdHatchProperties();
                            }

                            updateCurrentPen(hdc, plp);
                            AddFigure(plp);

                            break;
                        }
                    // Flushes the pending LineTo polyline and moves curPos to emr[0], emr[1];
                    // nothing is drawn.
                    case EmfPlusRecordType.EmfMoveToEx:
                        {
                            if (isinpath == 1)
                            {
                                break;
                            }

                            if (pl != null)
                            {
                                if (pl.VertexList.Count > 1)
                                {
                                    updateCurrentPen(hdc, pl);
                                    AddFigure(pl);
                                }
                                pl = null;
                            }

                            curPos = new gPoint(emr[0], emr[1], 0);
                            break;
                        }
                    // Small text keeps its characters inline at the offset of cString: 1 byte each
                    // when SMALLTEXT_TYPE_ANSI is set, 2 otherwise. The length is checked against
                    // dataSize before reading.
                    case EmfPlusRecordType.EmfSmallTextOut:
                        {
                            if (this.isinpath != 1)
                            {
                                EMRSMALLTEXTOUTA s = (EMRSMALLTEXTOUTA)Marshal.PtrToStructure(data, typeof(EMRSMALLTEXTOUTA));
                                int charSize = (s.fOptions & TextOptions.SMALLTEXT_TYPE_ANSI) == TextOptions.SMALLTEXT_TYPE_ANSI ? 1 : 2;
                                if (!IsInRecord(dataSize, Marshal.OffsetOf(typeof(EMRSMALLTEXTOUTA), "cString").ToInt64(), (long)s.nChars * charSize))
                                    break;
                                vdText text = new vdText(doc);
                                if ((s.fOptions & TextOptions.SMALLTEXT_TYPE_ANSI) == TextOptions.SMALLTEXT_TYPE_ANSI)
                                {

                                    text.TextString = Marshal.PtrToStringAnsi(new IntPtr(data.ToInt64() + Marshal.OffsetOf(typeof(EMRSMALLTEXTOUTA), "cString").ToInt64()), s.nChars);

                                }
                                else
                                {
                                    text.TextString = Marshal.PtrToStringUni(new IntPtr(data.ToInt64() + Marshal.OffsetOf(typeof(EMRSMALLTEXTOUTA), "cString").ToInt64()), s.nChars);

                                }

                                this.getcurrentFontStyle(hdc, text);
                                text.InsertionPoint = new gPoint(s.ptlReference.X, s.ptlReference.Y, 0);

                                updateCurrentPen(hdc, text);
                                AddFigure(text);
                            }
                            break;
                        }
                }

                return true;
            }
        }
        #endregion

        #region Struct and Enums


        /// <summary>
        /// GDI brush styles. BS_NULL and BS_HOLLOW share the value 1, and lbStyle is compared with
        /// it as a number.
        /// </summary>
        private enum BrushStyles
        {
            BS_SOLID = 0,
            BS_NULL = 1,
            BS_HOLLOW = 1,
            BS_HATCHED = 2,
            BS_PATTERN = 3,
            BS_INDEXED = 4,
            BS_DIBPATTERN = 5,
            BS_DIBPATTERNPT = 6,
            BS_PATTERN8X8 = 7,
            BS_DIBPATTERN8X8 = 8,
            BS_MONOPATTERN = 9
        }


        /// <summary>
        /// Region combine modes read from EMRSELECTCLIPPATH; RGN_MIN and RGN_MAX repeat the first
        /// and last values.
        /// </summary>
        private enum CombineRgn
        {
            RGN_AND = 1,
            RGN_OR = 2,
            RGN_XOR = 3,
            RGN_DIFF = 4,
            RGN_COPY = 5,
            RGN_MIN = RGN_AND,
            RGN_MAX = RGN_COPY
        }

        /// <summary>
        /// Record header of two Int32 fields, 8 bytes; this is the amount subtracted from record
        /// offsets.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMR
        {
            public Int32 iType;
            public Int32 nSize;
        }

        /// <summary>
        /// Bit-block transfer record; Parse reads the destination box and the bitmap offsets and
        /// sizes from it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMRBITBLT
        {
            public RECTL rclBounds;
            public Int32 xDest;
            public Int32 yDest;
            public Int32 cxDest;
            public Int32 cyDest;
            public Int32 dwRop;
            public Int32 xSrc;
            public Int32 ySrc;
            public GDI.XFORM xformSrc;
            public Int32 crBkColorSrc;
            public Int32 iUsageSrc;
            public Int32 offBmiSrc;
            public Int32 cbBmiSrc;
            public Int32 offBitsSrc;
            public Int32 cbBitsSrc;
        }

        /// <summary>
        /// Head of a text record with an embedded EMRTEXT that locates the string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMREXTTEXTOUTA
        {
            public RECTL rclBounds;
            public Int32 iGraphicsMode;
            public float exScale;
            public float eyScale;
            public EMRTEXT emrtext;
        }

        /// <summary>
        /// Fill-region record. RgnData.Buffer is a pointer-sized placeholder whose position marks
        /// where the rectangles begin.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMRFILLRGN
        {
            public RECTL rclBounds;
            public Int32 cbRgnData;
            public Int32 ihBrush;
            public RGNDATA RgnData;
        }

        /// <summary>
        /// Clip-path record carrying only the combine mode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMRSELECTCLIPPATH
        {
            public CombineRgn iMode;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct EMRSETBRUSHORGEX
        {
            public POINT ptlOrigin;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct EMRSETDIBITSTODEVICE
        {
            public RECTL rclBounds;
            public Int32 xDest;
            public Int32 yDest;
            public Int32 xSrc;
            public Int32 ySrc;
            public Int32 cxSrc;
            public Int32 cySrc;
            public Int32 offBmiSrc;
            public Int32 cbBmiSrc;
            public Int32 offBitsSrc;
            public Int32 cbBitsSrc;
            public Int32 iUsageSrc;
            public Int32 iStartScan;
            public Int32 cScans;
        }

        /// <summary>
        /// Flag bits of fOptions in small text records.
        /// </summary>
        private enum TextOptions
        {
            SMALLTEXT_TYPE_ANSI = 0x0200,
            SMALLTEXT_TYPE_WITHOUT_CLIP = 0x0100
        }

        /// <summary>
        /// Alignment values. TA_LEFT and TA_TOP are both 0, and TA_CENTER and TA_BASELINE serve as
        /// the horizontal and vertical masks.
        /// </summary>
        private enum TextAlign
        {
            TA_LEFT = 0,
            TA_RIGHT = 2,
            TA_CENTER = 6,
            TA_TOP = 0,
            TA_BOTTOM = 8,
            TA_BASELINE = 24
        }

        /// <summary>
        /// Pack = 4 keeps cString at byte 28 (8 for the point plus five 4-byte fields) on 64-bit as
        /// well; default packing would align the IntPtr to byte 32 there.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct EMRSMALLTEXTOUTA
        {
            public POINT ptlReference;
            public Int32 nChars;
            public TextOptions fOptions;
            public Int32 iGraphicsMode;
            public float exScale;
            public float eyScale;
            /// <summary>
            /// Only the offset of this field is used, as the start of the characters.
            /// </summary>
            public IntPtr cString;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct EMRSMALLTEXTOUTCLIPA
        {
            public POINT ptlReference;
            public Int32 nChars;
            public Int32 fOptions;
            public Int32 iGraphicsMode;
            [MarshalAs(UnmanagedType.I1)]
            public byte[] values;
            public IntPtr cString;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct EMRSMALLTEXTOUTCLIPW
        {
            public POINT ptlReference;
            public Int32 nChars;
            public Int32 fOptions;
            public Int32 iGraphicsMode;
            [MarshalAs(UnmanagedType.I1)]
            public byte[] values;
            public IntPtr cString;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct EMRSMALLTEXTOUTW
        {
            public POINT ptlReference;
            public Int32 nChars;
            public Int32 fOptions;
            public Int32 iGraphicsMode;
            [MarshalAs(UnmanagedType.I1)]
            public byte[] values;
            public IntPtr cString;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct EMRSTRETCHBLT
        {
            public RECTL rclBounds;
            public Int32 xDest;
            public Int32 yDest;
            public Int32 cxDest;
            public Int32 cyDest;
            public Int32 dwRop;
            public Int32 xSrc;
            public Int32 ySrc;
            public GDI.XFORM xformSrc;
            public Int32 crBkColorSrc;
            public Int32 iUsageSrc;
            public Int32 offBmiSrc;
            public Int32 cbBmiSrc;
            public Int32 offBitsSrc;
            public Int32 cbBitsSrc;
            public Int32 cxSrc;
            public Int32 cySrc;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct EMRSTRETCHDIBITS
        {
            public RECTL rclBounds;
            public Int32 xDest;
            public Int32 yDest;
            public Int32 xSrc;
            public Int32 ySrc;
            public Int32 cxSrc;
            public Int32 cySrc;
            public Int32 offBmiSrc;
            public Int32 cbBmiSrc;
            public Int32 offBitsSrc;
            public Int32 cbBitsSrc;
            public Int32 iUsageSrc;
            public Int32 dwRop;
            public Int32 cxDest;
            public Int32 cyDest;
        }

        /// <summary>
        /// Text descriptor; offString counts from the start of the record, including its header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct EMRTEXT
        {
            public POINT ptlReference;
            public Int32 nChars;
            public Int32 offString;
            public Int32 fOptions;
            public RECTL rcl;
            public Int32 offDx;
        }

        /// <summary>
        /// Extended pen; Parse reads only its color and width.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct EXTLOGPEN
        {
            public Int32 elpPenStyle;
            public Int32 elpWidth;
            public UInt32 elpBrushStyle;
            public Int32 elpColor;
            public IntPtr elpHatch;
            public Int32 elpNumEntries;
            public IntPtr elpStyleEntry;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LOGBRUSH
        {
            public UInt32 lbStyle;
            public Int32 lbColor;
            public IntPtr lbHatch;
        }

        /// <summary>
        /// Font description with a 32-character face name stored inline. Parse reads the height,
        /// escapement, weight, style flags and face name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LOGFONT
        {
            public Int32 lfHeight;
            public Int32 lfWidth;
            public Int32 lfEscapement;
            public Int32 lfOrientation;
            public Int32 lfWeight;
            public byte lfItalic;
            public byte lfUnderline;
            public byte lfStrikeOut;
            public byte lfCharSet;
            public byte lfOutPrecision;
            public byte lfClipPrecision;
            public byte lfQuality;
            public byte lfPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string lfFaceName;
        }

        /// <summary>
        /// lopnWidth is a POINT whose X holds the width.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LOGPEN
        {
            public UInt32 lopnStyle;
            public POINT lopnWidth;
            public Int32 lopnColor;
        }

        /// <summary>
        /// 16-bit point of 4 bytes, used by the 16-bit record forms.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINTS
        {
            public Int16 x;
            public Int16 y;
        }

        /// <summary>
        /// Point types returned by GetPath. PT_MOVETO equals LINETO | BEZIERTO, so it cannot be
        /// tested by bit and is compared whole.
        /// </summary>
        private enum PathTypes
        {
            PT_CLOSEFIGURE = 1,
            PT_LINETO = 2,
            PT_BEZIERTO = 4,
            PT_MOVETO = 6
        }

        /// <summary>
        /// 16-byte rectangle of four Int32 fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECTL
        {
            public Int32 left;
            public Int32 top;
            public Int32 right;
            public Int32 bottom;
        }

        /// <summary>
        /// Region data: a header followed by the rectangles.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RGNDATA
        {
            public RGNDATAHEADER rdh;
            /// <summary>
            /// Stands only for where the rectangles start; its size is subtracted when that offset
            /// is computed.
            /// </summary>
            public IntPtr Buffer;
        }

        /// <summary>
        /// Region header of 32 bytes; nCount is the number of rectangles that follow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RGNDATAHEADER
        {
            public Int32 dwSize;
            public Int32 iType;
            public Int32 nCount;
            public Int32 nRgnSize;
            public RECTL rcBound;
        }
        #endregion
    }
}
