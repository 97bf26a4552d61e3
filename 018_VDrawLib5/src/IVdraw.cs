using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using VDrawI5;

//
// The enumerated type of "FrameDisplay_tag" contains bit flags to determine what chrome (if any) should be
// displayed on a Vdraw object frame.
//
namespace VDrawLib5
{
    [ComImport, Guid("E0A2D8B1-70AB-43DF-9954-989511D09FE0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _DVdraw
    {
        /// <summary>
        /// Refresh Vdraw
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        void Redraw();
        /// <summary>
        /// Reset ScrollPosition
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(38)]
        void ResetScrollPosition();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        bool Prompt([MarshalAs(UnmanagedType.BStr)] string String);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        bool DrawEntity([MarshalAs(UnmanagedType.IDispatch)] object Entity, short UpdateBoundRect);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PixelToVdView([MarshalAs(UnmanagedType.Struct)] object PixPoint);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object VdViewToPixel([MarshalAs(UnmanagedType.Struct)] object VdViewPoint);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        int VdColorIndexToRGB(short Index);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        bool IsValidVDObject([MarshalAs(UnmanagedType.IDispatch)] object Object);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        bool RGBToVdColorIndex(short RedValue, short GreenValue, short BlueValue, short Index);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateNewVdFigure([MarshalAs(UnmanagedType.BStr)] string FigureName);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        bool PostCommandString([MarshalAs(UnmanagedType.BStr)] string String);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        bool DetachMaterial(short id);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        bool AttachMaterial([MarshalAs(UnmanagedType.BStr)] string FileName, short id);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        bool SetMaterialScale(short id, double scale);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(51)]
        double GetMaterialScale(short id);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3610)]
        bool SetColorTrasparency(short Index, double value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3611)]
        double GetColorTrasparency(short Index);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(300)]
        void SetProgressBarPercent(double percent);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(320)]
        void DoEvents();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3001)]
        void SetEventParamValue(int position, [MarshalAs(UnmanagedType.BStr)] string value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3403)]
        void FreezeDrawEvents(short bFreeze);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3404)]
        void FreezeEntityEvents(short bFreeze);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3405)]
        void Scroll(double dx, double dy);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateInstance([ComAliasName("VDrawI5.VdConstObjectType")] VdConstObjectType ObjectType);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4077)]
        void ReFresh();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4087)]
        void SetTimer(int timerid, int milliseconds);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4088)]
        void KillTimer(int timerid);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4084)]
        void FreezeEvents(bool bFreeze);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4063)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserValue([MarshalAs(UnmanagedType.BStr)] string SectionName, [MarshalAs(UnmanagedType.BStr)] string DefaultValue);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4064)]
        bool WriteUserValue([MarshalAs(UnmanagedType.BStr)] string SectionName, [MarshalAs(UnmanagedType.BStr)] string value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5053)]
        bool VdShellExecute([MarshalAs(UnmanagedType.BStr)] string Operation, [MarshalAs(UnmanagedType.BStr)] string ApplicationName, [MarshalAs(UnmanagedType.BStr)] string Parameters, int ShowCmd);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5069)]
        void PostCommandId(int cmdid);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(5121)]
        void ArrayToVariant([In, MarshalAs(UnmanagedType.Struct)] object array, [MarshalAs(UnmanagedType.Struct)] out object ret);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6104)]
        void Grid_Refresh();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6106)]
        void Grid_Clear();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6112)]
        void ExecuteCommandEx([MarshalAs(UnmanagedType.BStr)] string fullcommandline);
    }

    [ComImport, ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("VDrawLib5._DVdrawEvents")]
    [Guid("50585480-E1F3-432A-A9D6-C694EDC9A12D")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
    public class VDrawClass : _DVdraw, VDraw, _DVdrawEvents_Event
    {
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern void Redraw();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(38)]
        public virtual extern void ResetScrollPosition();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        public virtual extern bool Prompt([MarshalAs(UnmanagedType.BStr)] string String);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern bool DrawEntity([MarshalAs(UnmanagedType.IDispatch)] object Entity, short UpdateBoundRect);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PixelToVdView([MarshalAs(UnmanagedType.Struct)] object PixPoint);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object VdViewToPixel([MarshalAs(UnmanagedType.Struct)] object VdViewPoint);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        public virtual extern int VdColorIndexToRGB(short Index);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        public virtual extern bool IsValidVDObject([MarshalAs(UnmanagedType.IDispatch)] object Object);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        public virtual extern bool RGBToVdColorIndex(short RedValue, short GreenValue, short BlueValue, short Index);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateNewVdFigure([MarshalAs(UnmanagedType.BStr)] string FigureName);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        public virtual extern bool PostCommandString([MarshalAs(UnmanagedType.BStr)] string String);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        public virtual extern bool DetachMaterial(short id);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        public virtual extern bool AttachMaterial([MarshalAs(UnmanagedType.BStr)] string FileName, short id);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern bool SetMaterialScale(short id, double scale);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern double GetMaterialScale(short id);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3610)]
        public virtual extern bool SetColorTrasparency(short Index, double value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3611)]
        public virtual extern double GetColorTrasparency(short Index);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(300)]
        public virtual extern void SetProgressBarPercent(double percent);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(320)]
        public virtual extern void DoEvents();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3001)]
        public virtual extern void SetEventParamValue(int position, [MarshalAs(UnmanagedType.BStr)] string value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3403)]
        public virtual extern void FreezeDrawEvents(short bFreeze);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3404)]
        public virtual extern void FreezeEntityEvents(short bFreeze);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3405)]
        public virtual extern void Scroll(double dx, double dy);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateInstance([ComAliasName("VDrawI5.VdConstObjectType")] VdConstObjectType ObjectType);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4077)]
        public virtual extern void ReFresh();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4087)]
        public virtual extern void SetTimer(int timerid, int milliseconds);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4088)]
        public virtual extern void KillTimer(int timerid);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4084)]
        public virtual extern void FreezeEvents(bool bFreeze);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4063)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetUserValue([MarshalAs(UnmanagedType.BStr)] string SectionName, [MarshalAs(UnmanagedType.BStr)] string DefaultValue);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4064)]
        public virtual extern bool WriteUserValue([MarshalAs(UnmanagedType.BStr)] string SectionName, [MarshalAs(UnmanagedType.BStr)] string value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5053)]
        public virtual extern bool VdShellExecute([MarshalAs(UnmanagedType.BStr)] string Operation, [MarshalAs(UnmanagedType.BStr)] string ApplicationName, [MarshalAs(UnmanagedType.BStr)] string Parameters, int ShowCmd);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5069)]
        public virtual extern void PostCommandId(int cmdid);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(5121)]
        public virtual extern void ArrayToVariant([In, MarshalAs(UnmanagedType.Struct)] object array, [MarshalAs(UnmanagedType.Struct)] out object ret);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6104)]
        public virtual extern void Grid_Refresh();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6106)]
        public virtual extern void Grid_Clear();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6112)]
        public virtual extern void ExecuteCommandEx([MarshalAs(UnmanagedType.BStr)] string fullcommandline);
    }

    [Guid("311C755F-5984-4389-BE81-5D974846FE15")]
    public enum FrameDisplay
    {
        Default = 39,
        HideAll = 0,
        ShowAll = 63,
        ShowStatusBar = 1,
        ShowHorizontalScroll = 2,
        ShowVerticalScroll = 4,
        ShowPropertyGrid = 8,
        ShowCommandLine = 16,
        ShowLayoutTab = 32,
        ShowLayoutPopupMenu = 64,
    }

    public enum FrameDisplay_tag
    {
        Default = ShowStatusBar | ShowHorizontalScroll | ShowVerticalScroll | ShowLayoutTab, // = 39
        HideAll = 0,
        ShowAll = 63,
        ShowStatusBar = 1,
        ShowHorizontalScroll = 2,
        ShowVerticalScroll = 4,
        ShowPropertyGrid = 8,
        ShowCommandLine = 16,
        ShowLayoutTab = 32,
        ShowLayoutPopupMenu = 64,

    }

}
