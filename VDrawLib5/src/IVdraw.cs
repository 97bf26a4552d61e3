/*
 * Declares the managed view of a VDraw COM drawing control, so .NET code can create the control,
 * call it and receive its events. _DVdraw lists the control's methods and properties as a
 * dispatch-only interface, and every member carries a DispId that selects the member on the COM
 * side when IDispatch is invoked. VDraw joins that interface with the event interface
 * _DVdrawEvents_Event, and through its CoClass attribute lets `new VDraw()` create a VDrawClass.
 * VDrawClass is an extern-only class whose members the runtime forwards to the underlying COM
 * object. FrameDisplay and FrameDisplay_tag hold the same bit values for the frame's parts, and
 * the DisplayFrames property takes a FrameDisplay combination.
 */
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
    /// <summary>
    /// Dispatch-only interface whose Guid identifies the control's dispinterface. Calls are matched
    /// by DispId, not by name or declaration order, so members can be renamed or reordered here
    /// without effect, but changing a DispId sends the call to a different member of the control.
    /// Parameters marked BStr cross as BSTRs, those marked Struct as VARIANTs, and those marked
    /// IDispatch as bare IDispatch pointers.
    /// </summary>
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

        /// <summary>
        /// String is a legal parameter name because it is an identifier, not the keyword string. It
        /// crosses as a BSTR, and the only thing returned is the control's bool.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        bool Prompt([MarshalAs(UnmanagedType.BStr)] string String);

        /// <summary>
        /// Entity crosses as an IDispatch pointer, so an object obtained from the control's own
        /// object model passes straight through. UpdateBoundRect is declared short rather than
        /// bool, so the control receives a 16-bit integer instead of a VARIANT_BOOL.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        bool DrawEntity([MarshalAs(UnmanagedType.IDispatch)] object Entity, short UpdateBoundRect);

        /// <summary>
        /// Both the point passed in and the point returned travel as VARIANTs, so this declaration
        /// does not fix their shape. The caller gets a plain object back and has to unpack it
        /// according to what the control put into the VARIANT.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PixelToVdView([MarshalAs(UnmanagedType.Struct)] object PixPoint);

        /// <summary>
        /// Uses the same VARIANT-in, VARIANT-out marshalling as PixelToVdView, so the object one
        /// returns can be handed to the other without repacking it on the .NET side.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object VdViewToPixel([MarshalAs(UnmanagedType.Struct)] object VdViewPoint);

        /// <summary>
        /// Takes a 16-bit index and returns a 32-bit int. The way the colour channels are packed
        /// into that int is not set by this declaration.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        int VdColorIndexToRGB(short Index);

        /// <summary>
        /// Object is sent as an IDispatch pointer, the same way Entity is in DrawEntity, and only
        /// the bool verdict comes back.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        bool IsValidVDObject([MarshalAs(UnmanagedType.IDispatch)] object Object);

        /// <summary>
        /// All four arguments, Index included, are shorts passed by value, so nothing the control
        /// writes to Index reaches the caller. The only output is the bool return.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        bool RGBToVdColorIndex(short RedValue, short GreenValue, short BlueValue, short Index);

        /// <summary>
        /// The new object comes back as a raw IDispatch wrapped in object. Casting it to a VDrawI5
        /// interface makes the runtime callable wrapper perform a QueryInterface for that
        /// interface.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateNewVdFigure([MarshalAs(UnmanagedType.BStr)] string FigureName);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        bool PostCommandString([MarshalAs(UnmanagedType.BStr)] string String);

        /// <summary>
        /// DetachMaterial, AttachMaterial, SetMaterialScale and GetMaterialScale all take the same
        /// short id parameter, so callers pass the same id value to each of these calls to address
        /// one material slot. AttachMaterial also sends the file name as a BSTR.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        bool DetachMaterial(short id);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        bool AttachMaterial([MarshalAs(UnmanagedType.BStr)] string FileName, short id);

        /// <summary>
        /// The scale crosses as a double and comes back from GetMaterialScale as a double, so no
        /// precision is lost in either direction of the call.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        bool SetMaterialScale(short id, double scale);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(51)]
        double GetMaterialScale(short id);

        /// <summary>
        /// Index is a 16-bit value like the one in VdColorIndexToRGB, and the transparency is a
        /// double. The misspelt member names do not affect the call, because the control is reached
        /// through DispIds 3610 and 3611 alone.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3610)]
        bool SetColorTrasparency(short Index, double value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3611)]
        double GetColorTrasparency(short Index);

        /// <summary>
        /// The only negative DispId in the interface. Negative dispatch ids fall in the range COM
        /// reserves for standard members, which is why it sits apart from the control's own
        /// positive ids.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        void AboutBox();

        /// <summary>
        /// The percentage is a double, and the declaration sets no range on it, so any bounds are
        /// applied inside the control.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(300)]
        void SetProgressBarPercent(double percent);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(320)]
        void DoEvents();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3001)]
        void SetEventParamValue(int position, [MarshalAs(UnmanagedType.BStr)] string value);

        /// <summary>
        /// FreezeDrawEvents and FreezeEntityEvents take a short flag, while FreezeEvents takes a
        /// bool and the FreezeDrawEntityEvents property is a separate bool. Each has its own
        /// DispId, so one of them is never set through another from the .NET side.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3403)]
        void FreezeDrawEvents(short bFreeze);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3404)]
        void FreezeEntityEvents(short bFreeze);

        /// <summary>
        /// dx and dy are doubles passed by value, and the method returns nothing, so callers cannot
        /// learn from it how far the view actually moved.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3405)]
        void Scroll(double dx, double dy);

        /// <summary>
        /// ObjectType is a VdConstObjectType enum and crosses as its underlying integer.
        /// ComAliasName only records the type-library name of that enum for tools and does not
        /// change the marshalling. The result is an IDispatch returned as object and must be cast
        /// to the interface the caller expects.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4100)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateInstance([ComAliasName("VDrawI5.VdConstObjectType")] VdConstObjectType ObjectType);

        /// <summary>
        /// Differs from Redraw in the case of its name and in its DispId (4077 against 36). The
        /// control decides which member runs from the DispId alone.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4077)]
        void ReFresh();

        /// <summary>
        /// timerid and milliseconds are both 32-bit ints, and KillTimer takes the same int id. A
        /// caller that started a timer keeps its id in order to pass it to KillTimer later.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4087)]
        void SetTimer(int timerid, int milliseconds);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4088)]
        void KillTimer(int timerid);

        /// <summary>
        /// Unlike FreezeDrawEvents and FreezeEntityEvents, this flag is a bool, which the dispatch
        /// call packs as a VARIANT_BOOL.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4084)]
        void FreezeEvents(bool bFreeze);

        /// <summary>
        /// SectionName, DefaultValue and the result are all BSTRs. DefaultValue is sent along with
        /// every request, so the control has the fallback in hand when it answers.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4063)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserValue([MarshalAs(UnmanagedType.BStr)] string SectionName, [MarshalAs(UnmanagedType.BStr)] string DefaultValue);

        /// <summary>
        /// Uses the same BSTR section name as GetUserValue and returns the control's bool instead
        /// of throwing, so callers check the result to learn whether the write took.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4064)]
        bool WriteUserValue([MarshalAs(UnmanagedType.BStr)] string SectionName, [MarshalAs(UnmanagedType.BStr)] string value);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5053)]
        bool VdShellExecute([MarshalAs(UnmanagedType.BStr)] string Operation, [MarshalAs(UnmanagedType.BStr)] string ApplicationName, [MarshalAs(UnmanagedType.BStr)] string Parameters, int ShowCmd);

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5069)]
        void PostCommandId(int cmdid);

        /// <summary>
        /// The only method without PreserveSig. array goes in as a VARIANT marked [In], so nothing
        /// the control writes to it is copied back. The result arrives through ret, a VARIANT out
        /// parameter, rather than as a return value, so callers declare a variable and pass it with
        /// out.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispId(5121)]
        void ArrayToVariant([In, MarshalAs(UnmanagedType.Struct)] object array, [MarshalAs(UnmanagedType.Struct)] out object ret);

        /// <summary>
        /// Grid_Refresh, Grid_Clear and the Grid_ properties below share a name prefix only. Each
        /// has its own DispId and is called independently.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6104)]
        void Grid_Refresh();

        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6106)]
        void Grid_Clear();

        /// <summary>
        /// Takes the whole command line as a single BSTR and returns nothing, so unlike
        /// PostCommandString the caller gets no bool back.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6112)]
        void ExecuteCommandEx([MarshalAs(UnmanagedType.BStr)] string fullcommandline);

        /// <summary>
        /// From here on, members are properties. Each is read by a property-get dispatch call and
        /// written by a property-put call, both on the same DispId.
        /// </summary>
        [DispId(2)]
        short PickSize { get; set; }

        [DispId(3)]
        short CrossSize { get; set; }

        [DispId(4)]
        short ScrollBar { get; set; }

        [DispId(5)]
        bool StatusBar { get; set; }

        /// <summary>
        /// String properties carry a BStr MarshalAs on the getter's return and on the setter's
        /// value, so every read and every write crosses as a BSTR.
        /// </summary>
        [DispId(6)]
        string PropFileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(7)]
        int hWndView { get; set; }

        /// <summary>
        /// Interface-typed properties such as ActiveDocument, Utility and CommandAction marshal as
        /// Interface in both directions. Reading one returns a runtime callable wrapper around the
        /// control's object, and assigning one hands the control an interface pointer of that
        /// VDrawI5 type.
        /// </summary>
        [DispId(9)]
        VDrawI5.vdDocument ActiveDocument { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(11)]
        VDrawI5.vdUtility Utility { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Declared after Utility even though its DispId is lower. Declaration order has no effect
        /// on a dispatch interface.
        /// </summary>
        [DispId(10)]
        VDrawI5.vdCommand CommandAction { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(12)]
        bool EnableProgressBar { get; set; }

        [DispId(14)]
        bool StatusBarOptionGrid { get; set; }

        [DispId(15)]
        bool StatusBarOptionOrtho { get; set; }

        [DispId(16)]
        bool StatusBarOptionOsnap { get; set; }

        /// <summary>
        /// Enum-typed properties such as MousePointer, PenCaps and ShowWCSAxis cross as the enum's
        /// underlying integer.
        /// </summary>
        [DispId(17)]
        VDrawI5.VdConstMouse MousePointer { get; set; }

        /// <summary>
        /// StdPicture comes from the OLE standard types library (stdole), so code using this
        /// property needs that library referenced. MouseIconFile further down is a separate string
        /// property with its own DispId.
        /// </summary>
        [DispId(19)]
        stdole.StdPicture MouseIcon { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(20)]
        bool UndoMode { get; set; }

        [DispId(21)]
        string LicVAL { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(22)]
        short GripSize { get; set; }

        /// <summary>
        /// GripColor, OSnapColor, RubberBandColor, CursorColor and RulerBackColor are strings, not
        /// ints. An int from VdColorIndexToRGB therefore has to be converted to text before it can
        /// be assigned to any of them.
        /// </summary>
        [DispId(23)]
        string GripColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(24)]
        bool StatusBarOptionSnap { get; set; }

        [DispId(25)]
        string DwgCodePage { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// StdFont is another stdole type and is passed by interface pointer, like MouseIcon.
        /// </summary>
        [DispId(28)]
        stdole.StdFont AltTTFFont { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(29)]
        string VdrawRes { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(30)]
        int ActionValidates { get; set; }

        [DispId(31)]
        VDrawI5.VdConstPenCaps PenCaps { get; set; }

        [DispId(32)]
        int CurveResolution { get; set; }

        [DispId(34)]
        bool EnableToolTips { get; set; }

        [DispId(35)]
        bool EnableURLs { get; set; }

        [DispId(1300)]
        string OSnapColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1301)]
        short OSnapSize { get; set; }

        [DispId(4005)]
        int IMGSaveSize { get; set; }

        [DispId(4006)]
        VDrawI5.VdConstUCSIcon ShowWCSAxis { get; set; }

        [DispId(4007)]
        string Version { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Render and ScreenRender share the vdRender type but have different DispIds (4018 and
        /// 4092), so they are separate slots on the control.
        /// </summary>
        [DispId(4018)]
        VDrawI5.vdRender Render { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// A VARIANT in both directions, like the points of PixelToVdView, so the caller unpacks
        /// the object it reads and builds the one it assigns.
        /// </summary>
        [DispId(4097)]
        object CursorPos { [return: MarshalAs(UnmanagedType.Struct)] get; [param: MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(4098)]
        VDrawI5.vdActions Actions { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(4092)]
        VDrawI5.vdRender ScreenRender { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(4095)]
        VDrawI5.vdPalette palette { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(4119)]
        string MouseIconFile { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(4036)]
        int SBSTYLE { get; set; }

        [DispId(4042)]
        int BorderStyle { get; set; }

        [DispId(5037)]
        bool BackupOnSave { get; set; }

        [DispId(5063)]
        string RubberBandColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(5064)]
        string CursorColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(5118)]
        bool FreezeDrawEntityEvents { get; set; }

        [DispId(6103)]
        bool StatusBarPaper { get; set; }

        [DispId(6102)]
        bool StatusBarMenu { get; set; }

        [DispId(6101)]
        bool EnableAutoGripOn { get; set; }

        /// <summary>
        /// Takes a FrameDisplay combination built with |. For example, ShowStatusBar |
        /// ShowCommandLine is 1 + 16 = 17. FrameDisplay has no Flags attribute, so ToString on a
        /// combination with no named member, such as 17, prints the number.
        /// </summary>
        [DispId(6100)]
        VDrawLib5.FrameDisplay DisplayFrames { get; set; }

        [DispId(6011)]
        VDrawI5.vdDataObject ClipboardDataObject { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// A VARIANT property, so a COM object, a number or a string can all be marshalled into it.
        /// Which of these the control accepts is not set here.
        /// </summary>
        [DispId(6105)]
        object Grid_SelectedObject { [return: MarshalAs(UnmanagedType.Struct)] get; [param: MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(6107)]
        string Grid_Font { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(6108)]
        bool Grid_ReadOnly { get; set; }

        [DispId(6114)]
        bool RulerIsVisible { get; set; }

        [DispId(6115)]
        bool RulerIsInMillimeters { get; set; }

        [DispId(6116)]
        bool RulerIsModelInPrinterPaper { get; set; }

        [DispId(6117)]
        string RulerBackColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(6118)]
        bool DisableMouseStockEvents { get; set; }

        /// <summary>
        /// A VARIANT property. A .NET object assigned here is handed to the control inside the
        /// VARIANT through a COM-callable wrapper.
        /// </summary>
        [DispId(6120)]
        object WrapperObject { [return: MarshalAs(UnmanagedType.Struct)] get; [param: MarshalAs(UnmanagedType.Struct)] set; }
    }

    /// <summary>
    /// Shares the Guid of _DVdraw, so a cast to VDraw asks the COM object for the same
    /// dispinterface. CoClass makes `new VDraw()` create a VDrawClass. The inherited
    /// _DVdrawEvents_Event adds the event members, so one VDraw reference gives both the calls and
    /// the events.
    /// </summary>
    [ComImport, Guid("E0A2D8B1-70AB-43DF-9954-989511D09FE0")]
    [CoClass(typeof(VDrawClass))]
    public interface VDraw : _DVdraw, _DVdrawEvents_Event
    {
    }
    /// <summary>
    /// ComImport class standing for the control's coclass. Its Guid is the class id used when it is
    /// created, ClassInterface None generates no extra class interface, and ComSourceInterfaces
    /// names _DVdrawEvents as the interface the object raises events on. The TypeLibType flags
    /// record it as creatable, licensed and a control. Every member is extern with no body, and the
    /// runtime forwards each call to the COM object.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("VDrawLib5._DVdrawEvents")]
    [Guid("50585480-E1F3-432A-A9D6-C694EDC9A12D")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
    public class VDrawClass : _DVdraw, VDraw, _DVdrawEvents_Event
    {
        /// <summary>
        /// Each method here repeats its _DVdraw counterpart, and its public virtual members
        /// implement that interface implicitly. A signature edit made on only one side breaks the
        /// build, and a DispId edit on only one side makes the class and the interface reach
        /// different members of the control.
        /// </summary>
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

        /// <summary>
        /// Keeps the same negative DispId as the interface declaration. The class and interface
        /// routes must name the same standard member.
        /// </summary>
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

        /// <summary>
        /// Also lacks PreserveSig and returns through the out VARIANT, matching the interface
        /// declaration exactly so the class still implements it.
        /// </summary>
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
        /// <summary>
        /// The properties repeat _DVdraw's list with identical DispIds and accessor marshalling, so
        /// the same read or write reaches the control whether the caller holds VDrawClass, VDraw or
        /// _DVdraw.
        /// </summary>
        [DispId(2)]
        public virtual extern short PickSize { get; set; }
        [DispId(3)]
        public virtual extern short CrossSize { get; set; }
        [DispId(4)]
        public virtual extern short ScrollBar { get; set; }
        [DispId(5)]
        public virtual extern bool StatusBar { get; set; }
        [DispId(6)]
        public virtual extern string PropFileName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(7)]
        public virtual extern int hWndView { get; set; }
        [DispId(9)]
        public virtual extern VDrawI5.vdDocument ActiveDocument { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(11)]
        public virtual extern VDrawI5.vdUtility Utility { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(10)]
        public virtual extern VDrawI5.vdCommand CommandAction { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(12)]
        public virtual extern bool EnableProgressBar { get; set; }
        [DispId(14)]
        public virtual extern bool StatusBarOptionGrid { get; set; }
        [DispId(15)]
        public virtual extern bool StatusBarOptionOrtho { get; set; }
        [DispId(16)]
        public virtual extern bool StatusBarOptionOsnap { get; set; }
        [DispId(17)]
        public virtual extern VDrawI5.VdConstMouse MousePointer { get; set; }
        [DispId(19)]
        public virtual extern stdole.StdPicture MouseIcon { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(20)]
        public virtual extern bool UndoMode { get; set; }
        [DispId(21)]
        public virtual extern string LicVAL { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(22)]
        public virtual extern short GripSize { get; set; }
        [DispId(23)]
        public virtual extern string GripColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(24)]
        public virtual extern bool StatusBarOptionSnap { get; set; }
        [DispId(25)]
        public virtual extern string DwgCodePage { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(28)]
        public virtual extern stdole.StdFont AltTTFFont { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(29)]
        public virtual extern string VdrawRes { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(30)]
        public virtual extern int ActionValidates { get; set; }
        [DispId(31)]
        public virtual extern VDrawI5.VdConstPenCaps PenCaps { get; set; }
        [DispId(32)]
        public virtual extern int CurveResolution { get; set; }
        [DispId(34)]
        public virtual extern bool EnableToolTips { get; set; }
        [DispId(35)]
        public virtual extern bool EnableURLs { get; set; }
        [DispId(1300)]
        public virtual extern string OSnapColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1301)]
        public virtual extern short OSnapSize { get; set; }
        [DispId(4005)]
        public virtual extern int IMGSaveSize { get; set; }
        [DispId(4006)]
        public virtual extern VDrawI5.VdConstUCSIcon ShowWCSAxis { get; set; }
        [DispId(4007)]
        public virtual extern string Version { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(4018)]
        public virtual extern VDrawI5.vdRender Render { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(4097)]
        public virtual extern object CursorPos { [return: MarshalAs(UnmanagedType.Struct)] get; [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(4098)]
        public virtual extern VDrawI5.vdActions Actions { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(4092)]
        public virtual extern VDrawI5.vdRender ScreenRender { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(4095)]
        public virtual extern VDrawI5.vdPalette palette { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(4119)]
        public virtual extern string MouseIconFile { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(4036)]
        public virtual extern int SBSTYLE { get; set; }
        [DispId(4042)]
        public virtual extern int BorderStyle { get; set; }
        [DispId(5037)]
        public virtual extern bool BackupOnSave { get; set; }
        [DispId(5063)]
        public virtual extern string RubberBandColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(5064)]
        public virtual extern string CursorColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(5118)]
        public virtual extern bool FreezeDrawEntityEvents { get; set; }
        [DispId(6103)]
        public virtual extern bool StatusBarPaper { get; set; }
        [DispId(6102)]
        public virtual extern bool StatusBarMenu { get; set; }
        [DispId(6101)]
        public virtual extern bool EnableAutoGripOn { get; set; }
        /// <summary>
        /// Typed as FrameDisplay, not FrameDisplay_tag. The two enums have identical values but are
        /// distinct types, so a FrameDisplay_tag value needs an explicit cast before it can be
        /// assigned here.
        /// </summary>
        [DispId(6100)]
        public virtual extern VDrawLib5.FrameDisplay DisplayFrames { get; set; }
        [DispId(6011)]
        public virtual extern VDrawI5.vdDataObject ClipboardDataObject { [return: MarshalAs(UnmanagedType.Interface)] get; [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(6105)]
        public virtual extern object Grid_SelectedObject { [return: MarshalAs(UnmanagedType.Struct)] get; [param: MarshalAs(UnmanagedType.Struct)] set; }
        [DispId(6107)]
        public virtual extern string Grid_Font { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(6108)]
        public virtual extern bool Grid_ReadOnly { get; set; }
        [DispId(6114)]
        public virtual extern bool RulerIsVisible { get; set; }
        [DispId(6115)]
        public virtual extern bool RulerIsInMillimeters { get; set; }
        [DispId(6116)]
        public virtual extern bool RulerIsModelInPrinterPaper { get; set; }
        [DispId(6117)]
        public virtual extern string RulerBackColor { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(6118)]
        public virtual extern bool DisableMouseStockEvents { get; set; }
        [DispId(6120)]
        public virtual extern object WrapperObject { [return: MarshalAs(UnmanagedType.Struct)] get; [param: MarshalAs(UnmanagedType.Struct)] set; }
        /// <summary>
        /// The event members come from _DVdrawEvents_Event, which defines each delegate type and
        /// the link to the control's event source. Attaching a handler here subscribes to the
        /// matching event the control raises through _DVdrawEvents.
        /// </summary>
        public virtual extern event _DVdrawEvents_FilterReadOnlyPropertyEventHandler FilterReadOnlyProperty;
        public virtual extern event _DVdrawEvents_SelectedGridItemChangedEventHandler SelectedGridItemChanged;
        public virtual extern event _DVdrawEvents_SelectedObjectChangeEventHandler SelectedObjectChange;
        public virtual extern event _DVdrawEvents_ActionMouseDownEventHandler ActionMouseDown;
        public virtual extern event _DVdrawEvents_ActionKeyDownEventHandler ActionKeyDown;
        public virtual extern event _DVdrawEvents_ActionKeyPressEventHandler ActionKeyPress;
        public virtual extern event _DVdrawEvents_FigureMouseOverEventHandler FigureMouseOver;
        public virtual extern event _DVdrawEvents_MouseWheelEventHandler MouseWheel;
        public virtual extern event _DVdrawEvents_MoveGripPointsAtExEventHandler MoveGripPointsAtEx;
        public virtual extern event _DVdrawEvents_NeedFileConvertEventHandler NeedFileConvert;
        public virtual extern event _DVdrawEvents_NoFileFindEventHandler NoFileFind;
        public virtual extern event _DVdrawEvents_OpenURLEventHandler OpenURL;
        public virtual extern event _DVdrawEvents_ProgressBarPercentEventHandler ProgressBarPercent;
        public virtual extern event _DVdrawEvents_ScreenPaintEventHandler ScreenPaint;
        public virtual extern event _DVdrawEvents_ScrollViewEventHandler ScrollView;
        public virtual extern event _DVdrawEvents_SizeWindowEventHandler SizeWindow;
        public virtual extern event _DVdrawEvents_TimerEventHandler Timer;
        public virtual extern event _DVdrawEvents_VDDragDropExEventHandler VDDragDropEx;
        public virtual extern event _DVdrawEvents_VDDragEnterExEventHandler VDDragEnterEx;
        public virtual extern event _DVdrawEvents_VDDragLeaveExEventHandler VDDragLeaveEx;
        public virtual extern event _DVdrawEvents_VDDragOverExEventHandler VDDragOverEx;
        /// <summary>
        /// Mouse and key input appears in several separate events: plain (MouseDown), Ex
        /// (MouseDownEx), Action (ActionMouseDown) and Job (JobMouseDown), plus
        /// LeftMouseButtonDown. Each has its own delegate type, so handlers are attached to each
        /// one separately.
        /// </summary>
        public virtual extern event _DVdrawEvents_DblClickEventHandler DblClick;
        public virtual extern event _DVdrawEvents_KeyDownEventHandler KeyDown;
        public virtual extern event _DVdrawEvents_KeyPressEventHandler KeyPress;
        public virtual extern event _DVdrawEvents_KeyUpEventHandler KeyUp;
        public virtual extern event _DVdrawEvents_MouseDownEventHandler MouseDown;
        public virtual extern event _DVdrawEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event _DVdrawEvents_MouseUpEventHandler MouseUp;
        public virtual extern event _DVdrawEvents_MouseDownExEventHandler MouseDownEx;
        public virtual extern event _DVdrawEvents_MouseMoveExEventHandler MouseMoveEx;
        public virtual extern event _DVdrawEvents_MouseUpExEventHandler MouseUpEx;
        public virtual extern event _DVdrawEvents_JobMouseDownEventHandler JobMouseDown;
        public virtual extern event _DVdrawEvents_JobKeyDownEventHandler JobKeyDown;
        public virtual extern event _DVdrawEvents_JobKeyPressEventHandler JobKeyPress;
        public virtual extern event _DVdrawEvents_JobLoopEventHandler JobLoop;
        public virtual extern event _DVdrawEvents_PropertyValueChangedEventHandler PropertyValueChanged;
        public virtual extern event _DVdrawEvents_CommandIdEventHandler CommandId;
        public virtual extern event _DVdrawEvents_CommandLineExecuteEventHandler CommandLineExecute;
        public virtual extern event _DVdrawEvents_FilterVisibilityPropertyEventHandler FilterVisibilityProperty;
        /// <summary>
        /// AddEntity and AfterAddEntity, BeforeModify and AfterModify, and BeforeOpenDocument and
        /// AfterOpenDocument are separate events with separate delegate types. Subscribing to one
        /// event of a pair does not subscribe to the other.
        /// </summary>
        public virtual extern event _DVdrawEvents_AddEntityEventHandler AddEntity;
        public virtual extern event _DVdrawEvents_AfterAddEntityEventHandler AfterAddEntity;
        public virtual extern event _DVdrawEvents_AfterModifyEventHandler AfterModify;
        public virtual extern event _DVdrawEvents_AfterOpenDocumentEventHandler AfterOpenDocument;
        public virtual extern event _DVdrawEvents_BeforeModifyEventHandler BeforeModify;
        public virtual extern event _DVdrawEvents_BeforeOpenDocumentEventHandler BeforeOpenDocument;
        public virtual extern event _DVdrawEvents_ChangeCoordEventHandler ChangeCoord;
        public virtual extern event _DVdrawEvents_CommandActionDrawEventHandler CommandActionDraw;
        public virtual extern event _DVdrawEvents_CoordMouseMoveEventHandler CoordMouseMove;
        public virtual extern event _DVdrawEvents_CreateControlEventHandler CreateControl;
        public virtual extern event _DVdrawEvents_DefaultDimTxtEventHandler DefaultDimTxt;
        /// <summary>
        /// Draw, DrawAfter, DrawAfterEntity, DrawBackground, DrawOverAll and EntityDraw are
        /// distinct events. A handler attached to one does not receive the others.
        /// </summary>
        public virtual extern event _DVdrawEvents_DrawEventHandler Draw;
        public virtual extern event _DVdrawEvents_DrawAfterEventHandler DrawAfter;
        public virtual extern event _DVdrawEvents_DrawAfterEntityEventHandler DrawAfterEntity;
        public virtual extern event _DVdrawEvents_DrawBackgroundEventHandler DrawBackground;
        public virtual extern event _DVdrawEvents_DrawGripsExEventHandler DrawGripsEx;
        public virtual extern event _DVdrawEvents_DrawOsnapEventHandler DrawOsnap;
        public virtual extern event _DVdrawEvents_DrawOverAllEventHandler DrawOverAll;
        public virtual extern event _DVdrawEvents_EntityDrawEventHandler EntityDraw;
        public virtual extern event _DVdrawEvents_EraseEntityEventHandler EraseEntity;
        public virtual extern event _DVdrawEvents_FilterFigureEventHandler FilterFigure;
        public virtual extern event _DVdrawEvents_FilterPointEventHandler FilterPoint;
        public virtual extern event _DVdrawEvents_GetGripPointsEventHandler GetGripPoints;
        public virtual extern event _DVdrawEvents_GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormat;
        public virtual extern event _DVdrawEvents_GetPasswordEventHandler GetPassword;
        public virtual extern event _DVdrawEvents_GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormat;
        public virtual extern event _DVdrawEvents_IsValidOpenFormatEventHandler IsValidOpenFormat;
        public virtual extern event _DVdrawEvents_JobEndEventHandler JobEnd;
        public virtual extern event _DVdrawEvents_JobErrorEventHandler JobError;
        public virtual extern event _DVdrawEvents_JobPromptEventHandler JobPrompt;
        public virtual extern event _DVdrawEvents_JobStartEventHandler JobStart;
        /// <summary>
        /// The last event declared. Adding another event here also requires a matching member on
        /// _DVdrawEvents_Event, because VDrawClass implements that interface.
        /// </summary>
        public virtual extern event _DVdrawEvents_LeftMouseButtonDownEventHandler LeftMouseButtonDown;
    }

    /// <summary>
    /// Each Show member is a single power of two from 1 to 64, so frame parts combine with | and
    /// are tested with &amp;. ShowAll is 63 = 1 + 2 + 4 + 8 + 16 + 32, which covers every part
    /// through ShowLayoutTab but not ShowLayoutPopupMenu (64). Turning every part on therefore
    /// takes ShowAll | ShowLayoutPopupMenu = 127.
    /// </summary>
    [Guid("311C755F-5984-4389-BE81-5D974846FE15")]
    public enum FrameDisplay
    {
        /// <summary>
        /// Default is 39 = 1 + 2 + 4 + 32: status bar, both scroll bars and the layout tab, without
        /// the property grid or command line. It is listed first, but member order is irrelevant
        /// because every value is given explicitly.
        /// </summary>
        Default = 39,
        /// <summary>
        /// Zero, so (x &amp; HideAll) is always 0. A caller checks for this value with ==, not with
        /// &amp;.
        /// </summary>
        HideAll = 0,
        ShowAll = 63,
        ShowStatusBar = 1,
        ShowHorizontalScroll = 2,
        ShowVerticalScroll = 4,
        /// <summary>
        /// For a test such as (flags &amp; ShowPropertyGrid) != 0, Default (39) gives 39 &amp; 8 =
        /// 0, so the grid is off by default, while ShowAll (63) gives 8.
        /// </summary>
        ShowPropertyGrid = 8,
        ShowCommandLine = 16,
        ShowLayoutTab = 32,
        /// <summary>
        /// The highest bit. For instance, Default | ShowLayoutPopupMenu = 39 + 64 = 103.
        /// </summary>
        ShowLayoutPopupMenu = 64,
    }

    /// <summary>
    /// Has the same members and values as FrameDisplay, but no Guid, and Default is spelt out as an
    /// OR of its parts. Both enums are int-based, so a value moves between them with a cast and
    /// keeps its number. For example, (FrameDisplay)FrameDisplay_tag.ShowCommandLine equals
    /// FrameDisplay.ShowCommandLine, 16.
    /// </summary>
    public enum FrameDisplay_tag
    {
        /// <summary>
        /// The members named here are declared further down. C# accepts this because enum constants
        /// may refer to one another regardless of their order.
        /// </summary>
        Default = ShowStatusBar | ShowHorizontalScroll | ShowVerticalScroll | ShowLayoutTab, // = 39
        HideAll = 0,
        /// <summary>
        /// Written as a literal rather than an OR, so it keeps the value 63 whatever bits are added
        /// later. It equals 1 | 2 | 4 | 8 | 16 | 32.
        /// </summary>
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
