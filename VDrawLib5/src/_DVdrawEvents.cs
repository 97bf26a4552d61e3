/*
 * Declares the outgoing event interface of a COM drawing control, and the managed event interface
 * paired with it, so .NET code can subscribe to the control's notifications with ordinary C#
 * events. The control calls _DVdrawEvents through IDispatch, and each call is routed by its
 * DispId. _DVdrawEvents_Event exposes one event per method, 71 of each, matched by name. Its
 * ComEventInterface attribute names the provider type the runtime uses to hook handlers to the
 * control. Many callbacks take ref or [In, Out] parameters, so a handler can hand values back to
 * the control before the call returns; the declarations themselves keep no state.
 */
namespace VDrawLib5 {
    using VDrawI5;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Threading;
    
    
    /// <summary>
    /// ComImport with InterfaceIsIDispatch makes this a dispinterface: calls arrive through
    /// IDispatch.Invoke and are matched by DispId, not by a method's position. Reordering the
    /// methods is therefore harmless, but changing a DispId or the Guid stops the control's calls
    /// from reaching the matching handler. FDispatchable marks the interface as usable through
    /// IDispatch. Every DispId below is distinct, and a method whose DispId the control never sends
    /// is simply never called.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("06EAF0E4-6A91-4FC4-AC9D-099EE70EA1B6")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _DVdrawEvents {
        
        /// <summary>
        /// Entity arrives as a COM interface pointer, and Cancel goes in and out: whatever the
        /// handler writes into Cancel is marshaled back to the control when the call returns, the
        /// pattern every ref short Cancel below follows. As a 16-bit short it holds -32768 to
        /// 32767; what a given value does is decided by the control, not here.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void AddEntity([In()] [MarshalAs(UnmanagedType.Interface)] vdPrimary Entity, [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// Unlike AddEntity, this callback has no ref parameter, so a handler can read the entity
        /// but has no value to return to the control through the call.
        /// </summary>
        [DispId(3410)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void AfterAddEntity([In()] [MarshalAs(UnmanagedType.Interface)] vdPrimary Entity);
        
        /// <summary>
        /// ModificationType is marshaled as a BSTR and passed in only; a handler that reassigns it
        /// changes nothing on the control's side.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void AfterModify([In()] [MarshalAs(UnmanagedType.Interface)] vdPrimary Figure, [In()] [MarshalAs(UnmanagedType.BStr)] string ModificationType);
        
        [DispId(3008)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void AfterOpenDocument();
        
        /// <summary>
        /// newValue and exValue are VARIANTs (UnmanagedType.Struct) in both directions, so they
        /// arrive as boxed objects of whatever type the control put in, and a handler may replace
        /// either. For example, if the control passes a double 2.5 in newValue and the handler
        /// assigns 3.0, the control reads 3.0 back after the call. Assigning a string instead still
        /// marshals, as a VARIANT holding a BSTR.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void BeforeModify(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdPrimary Figure, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string ModificationType, 
                    [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object newValue, 
                    [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object exValue, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(3007)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void BeforeOpenDocument();
        
        /// <summary>
        /// stype is a 16-bit code the handler receives as-is. NewString is a BSTR passed both ways,
        /// so the text the handler leaves in it is what the control gets back, and leaving it
        /// untouched returns the original string.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void ChangeCoord([In()] short stype, 
                    [In()] double x, 
                    [In()] double y, 
                    [In()] double z, 
                    [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string NewString);
        
        /// <summary>
        /// Render and the two points are interface pointers the handler can call into during the
        /// callback; only Cancel is written back.
        /// </summary>
        [DispId(4019)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void CommandActionDraw(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string actionType, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdxyz referencePoint, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdxyz currentPoint, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// Both coordinates arrive as doubles by value, so a handler cannot alter the reported
        /// position through this call.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void CoordMouseMove([In()] double Xpos, [In()] double Ypos);
        
        [DispId(3005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void CreateControl();
        
        /// <summary>
        /// Length comes in by value and dimText goes both ways. A handler can build its own text
        /// from a Length of, say, 12.5 and store the resulting string in dimText for the control to
        /// read back.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void DefaultDimTxt(
                    [In()] double Length, 
                    [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string dimText);
        
        /// <summary>
        /// Draw, DrawBackground, DrawGripsEx, DrawOsnap, DrawOverAll and EntityDraw all pair a
        /// render interface with a ref Cancel, while DrawAfter and DrawAfterEntity take no Cancel
        /// and so return nothing to the control.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void Draw(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void DrawAfter([In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void DrawAfterEntity(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdFigure VdEntityObject);
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void DrawBackground(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// Here the figure comes before the render interface, the reverse of EntityDraw.
        /// Dispinterface arguments are positional, so a handler's delegate has to follow each
        /// declared order exactly.
        /// </summary>
        [DispId(4049)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void DrawGripsEx([In()] [MarshalAs(UnmanagedType.Interface)] vdFigure VdEntityObject, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// ComAliasName records that OsnapType is the type library's VdConstOsnap enum; it is
        /// passed by value as that enum's integer value.
        /// </summary>
        [DispId(5097)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void DrawOsnap(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render, 
                    [In()] [ComAliasName("VDrawI5.VdConstOsnap")] VdConstOsnap OsnapType, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(5050)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void DrawOverAll(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void EntityDraw(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdRender Render, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdFigure VdEntityObject, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void EraseEntity([In()] [MarshalAs(UnmanagedType.Interface)] vdPrimary Entity, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// JobId is a 16-bit value passed in only, Figure is an interface pointer, and Cancel is
        /// the only value returned.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void FilterFigure(
                    [In()] short JobId, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdFigure Figure, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// All three coordinates are ref, so the values the handler leaves in x, y and z are the
        /// ones the control reads afterwards. For example, a handler that sets x = Math.Round(x)
        /// turns an incoming 3.7 into 4.0 on the control's side, and a handler that does nothing
        /// returns the point unchanged.
        /// </summary>
        [DispId(3672)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void FilterPoint(
                    [In()] [Out()] ref double x, 
                    [In()] [Out()] ref double y, 
                    [In()] [Out()] ref double z);
        
        /// <summary>
        /// Grips is passed as an interface pointer rather than by ref, so a handler changes the
        /// list only by calling its members; the reference itself cannot be replaced.
        /// </summary>
        [DispId(4057)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void GetGripPoints(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdFigure VdEntityObject, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdxyzlist Grips, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// The filter string is a BSTR in both directions; whatever string the handler leaves is
        /// the one returned to the control.
        /// </summary>
        [DispId(5054)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void GetOpenFileFilterFormat([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string FileFilterFormats);
        
        /// <summary>
        /// drawingName, password and Cancel are all returned, so one handler can supply a password,
        /// rename the drawing and set Cancel in a single call. A null left in either ref string is
        /// marshaled back as a null BSTR.
        /// </summary>
        [DispId(5065)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void GetPassword(
                    [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string drawingName, 
                    [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string password, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(5058)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void GetSaveFileFilterFormat([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string FileFilterFormats);
        
        /// <summary>
        /// bvalid is a bool with no MarshalAs, which COM interop marshals as a VARIANT_BOOL by
        /// default. FileExtension is returned too, so a handler can rewrite the extension as well
        /// as answer.
        /// </summary>
        [DispId(5055)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void IsValidOpenFormat(
                    [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string FileExtension, 
                    [In()] [Out()] ref bool bvalid);
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void JobEnd([In()] [MarshalAs(UnmanagedType.BStr)] string JobName);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void JobError([In()] [MarshalAs(UnmanagedType.BStr)] string JobName);
        
        /// <summary>
        /// The prompt text is the only parameter and is passed both ways, so a handler can replace
        /// the text the control receives back.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void JobPrompt([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string promptText);
        
        /// <summary>
        /// JobName comes in only; Cancel is the single value returned.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void JobStart(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string JobName, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void LeftMouseButtonDown([In()] double Xpos, [In()] double Ypos);
        
        /// <summary>
        /// Flags and Delta are 16-bit, so Delta spans -32768 to 32767. The position is given as
        /// doubles, and Cancel is returned.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void MouseWheel(
                    [In()] short Flags, 
                    [In()] short Delta, 
                    [In()] double Xpos, 
                    [In()] double Ypos, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// Indexes is a VARIANT in both directions, so its runtime type, such as an array boxed as
        /// object, is whatever the control sends. Casting it without a type check throws
        /// InvalidCastException when the type differs. dx, dy and dz are passed in only.
        /// </summary>
        [DispId(4048)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void MoveGripPointsAtEx(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdFigure VdEntityObject, 
                    [In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object Indexes, 
                    [In()] double dx, 
                    [In()] double dy, 
                    [In()] double dz, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// IsOpen and FileName come in, and success is returned as a VARIANT_BOOL. DocumentObject
        /// is an interface pointer to the document passed by the control, which the handler can
        /// call into during the callback.
        /// </summary>
        [DispId(5052)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void NeedFileConvert(
                    [In()] bool IsOpen, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdDocument DocumentObject, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string FileName, 
                    [In()] [Out()] ref bool success);
        
        /// <summary>
        /// FileName and retvalue both go back to the control, so a handler can supply a different
        /// path together with a 16-bit result.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void NoFileFind(
                    [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string FileName, 
                    [In()] [Out()] ref short retvalue);
        
        /// <summary>
        /// URLname is a BSTR passed both ways alongside Cancel, letting a handler substitute
        /// another name or set Cancel.
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void OpenURL(
                    [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string URLname, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// percent is a short passed in only, and the declaration puts no limit on it beyond the
        /// 16-bit range.
        /// </summary>
        [DispId(3009)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void ProgressBarPercent(
                    [In()] short percent, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(4047)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void ScreenPaint();
        
        /// <summary>
        /// dx and dy are ref doubles, so a handler can alter the scroll amounts. Setting dy to 0
        /// while leaving dx at 15 returns dx 15 and dy 0 to the control.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void ScrollView(
                    [In()] [Out()] ref double dx, 
                    [In()] [Out()] ref double dy, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// cx and cy are shorts, so widths or heights above 32767 cannot be represented in this
        /// call.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void SizeWindow(
                    [In()] short cx, 
                    [In()] short cy, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// timerid is a 32-bit int, unlike most integer parameters here, which are 16-bit shorts.
        /// </summary>
        [DispId(4089)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void Timer(
                    [In()] int timerid, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// VDDragDropEx takes DropEffect by value, while VDDragEnterEx and VDDragOverEx take it by
        /// ref, so only those two let a handler return a different drop effect; all three return
        /// Cancel.
        /// </summary>
        [DispId(4045)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void VDDragDropEx(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdDataObject DataObject, 
                    [In()] double Xpos, 
                    [In()] double Ypos, 
                    [In()] double ZPos, 
                    [In()] [ComAliasName("VDrawI5.VdDropEffect")] VdDropEffect DropEffect, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// DropEffect crosses as the VdDropEffect enum in both directions; the value the handler
        /// leaves is what the control reads back.
        /// </summary>
        [DispId(4043)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void VDDragEnterEx(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdDataObject DataObject, 
                    [In()] double Xpos, 
                    [In()] double Ypos, 
                    [In()] double ZPos, 
                    [In()] [Out()] [ComAliasName("VDrawI5.VdDropEffect")] ref VdDropEffect DropEffect, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// Only the data object is passed, and nothing is returned.
        /// </summary>
        [DispId(4046)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void VDDragLeaveEx([In()] [MarshalAs(UnmanagedType.Interface)] vdDataObject DataObject);
        
        [DispId(4044)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void VDDragOverEx(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdDataObject DataObject, 
                    [In()] double Xpos, 
                    [In()] double Ypos, 
                    [In()] double ZPos, 
                    [In()] [Out()] [ComAliasName("VDrawI5.VdDropEffect")] ref VdDropEffect DropEffect, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// The DispIds -601 to -607 are the standard OLE stock-event identifiers for DblClick,
        /// KeyDown, KeyPress, KeyUp, MouseDown, MouseMove and MouseUp, in that order.
        /// </summary>
        [DispId(-601)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void DblClick();
        
        /// <summary>
        /// KeyCode is ref and Shift is not, so a handler can replace the key code the control sees
        /// but not the shift state; KeyUp has the same shape.
        /// </summary>
        [DispId(-602)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void KeyDown(
                    [In()] [Out()] ref short KeyCode, 
                    [In()] short Shift);
        
        /// <summary>
        /// KeyAscii is returned, so, for example, changing it from 97 to 65 hands the control a
        /// different character code.
        /// </summary>
        [DispId(-603)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void KeyPress([In()] [Out()] ref short KeyAscii);
        
        [DispId(-604)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void KeyUp(
                    [In()] [Out()] ref short KeyCode, 
                    [In()] short Shift);
        
        /// <summary>
        /// Button and Shift are 16-bit values and x, y are doubles, all passed in only; these stock
        /// mouse events return nothing to the control.
        /// </summary>
        [DispId(-605)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void MouseDown(
                    [In()] short Button, 
                    [In()] short Shift, 
                    [In()] double x, 
                    [In()] double y);
        
        [DispId(-606)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void MouseMove(
                    [In()] short Button, 
                    [In()] short Shift, 
                    [In()] double x, 
                    [In()] double y);
        
        [DispId(-607)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void MouseUp(
                    [In()] short Button, 
                    [In()] short Shift, 
                    [In()] double x, 
                    [In()] double y);
        
        /// <summary>
        /// The Ex mouse events repeat the stock parameter lists under separate DispIds 6605 to
        /// 6607. They are distinct callbacks, and a handler attached to one set is not called for
        /// the other.
        /// </summary>
        [DispId(6605)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void MouseDownEx(
                    [In()] short Button, 
                    [In()] short Shift, 
                    [In()] double x, 
                    [In()] double y);
        
        [DispId(6606)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void MouseMoveEx(
                    [In()] short Button, 
                    [In()] short Shift, 
                    [In()] double x, 
                    [In()] double y);
        
        [DispId(6607)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void MouseUpEx(
                    [In()] short Button, 
                    [In()] short Shift, 
                    [In()] double x, 
                    [In()] double y);
        
        /// <summary>
        /// The Job and Action mouse and key callbacks add a JobName BSTR and a ref Cancel to the
        /// plain mouse and key data. Unlike in KeyDown, KeyCode here is passed in only.
        /// </summary>
        [DispId(3000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void JobMouseDown(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string JobName, 
                    [In()] short Button, 
                    [In()] short Shift, 
                    [In()] double x, 
                    [In()] double y, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(3001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void JobKeyDown(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string JobName, 
                    [In()] short KeyCode, 
                    [In()] short Shift, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(3002)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void JobKeyPress(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string JobName, 
                    [In()] short KeyAscii, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// JobLoop carries only the job name and Cancel, so Cancel is the handler's single way to
        /// answer the control.
        /// </summary>
        [DispId(3003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void JobLoop(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string JobName, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// OldValue is a ref VARIANT, so it arrives as a boxed object, and any change the handler
        /// makes to it is marshaled back to the control.
        /// </summary>
        [DispId(6610)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void PropertyValueChanged(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string propertyName, 
                    [In()] [MarshalAs(UnmanagedType.Struct)] ref object OldValue);
        
        /// <summary>
        /// cmdid has no [In] attribute, but a by-value int is passed in only by default, so its
        /// absence changes nothing.
        /// </summary>
        [DispId(5068)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void CommandId(int cmdid);
        
        /// <summary>
        /// isDefaultImplemented comes in and success is returned, both as VARIANT_BOOL by default.
        /// </summary>
        [DispId(6121)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void CommandLineExecute(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string commandname, 
                    [In()] bool isDefaultImplemented, 
                    [In()] [Out()] ref bool success);
        
        /// <summary>
        /// isvisible here, and isreadonly in FilterReadOnlyProperty, are returned as VARIANT_BOOL.
        /// This lets a handler answer separately for each pair of component type name and property
        /// name.
        /// </summary>
        [DispId(6123)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void FilterVisibilityProperty(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string ComponentTypeName, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string propertyName, 
                    [In()] [Out()] ref bool isvisible);
        
        [DispId(6124)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void FilterReadOnlyProperty(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string ComponentTypeName, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string propertyName, 
                    [In()] [Out()] ref bool isreadonly);
        
        /// <summary>
        /// Cancel is a bool here and in SelectedObjectChange, not the short used elsewhere, so the
        /// handler writes true or false rather than a 16-bit number.
        /// </summary>
        [DispId(6125)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void SelectedGridItemChanged(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string oldComponentTypeName, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string oldPropertyName, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string newComponentTypeName, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string newPropertyName, 
                    [In()] [Out()] ref bool Cancel);
        
        /// <summary>
        /// newObject is marshaled as IDispatch, so it arrives as an object whose members are
        /// reached through late binding or a cast to a known interface.
        /// </summary>
        [DispId(6126)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void SelectedObjectChange(
                    [In()] [MarshalAs(UnmanagedType.IDispatch)] object newObject, 
                    [In()] [Out()] ref bool Cancel);
        
        [DispId(6210)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void ActionMouseDown(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string JobName, 
                    [In()] short Button, 
                    [In()] short Shift, 
                    [In()] double x, 
                    [In()] double y, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(6211)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void ActionKeyDown(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string JobName, 
                    [In()] short KeyCode, 
                    [In()] short Shift, 
                    [In()] [Out()] ref short Cancel);
        
        [DispId(6212)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void ActionKeyPress(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string JobName, 
                    [In()] short KeyAscii, 
                    [In()] [Out()] ref short Cancel);
        
        /// <summary>
        /// sender and args are both interface pointers passed in only; nothing is returned.
        /// </summary>
        [DispId(7001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [PreserveSig()]
        void FigureMouseOver(
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdDocument sender, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] vdFigureMouseEventArgs args);
    }
    
    /// <summary>
    /// ComEventInterface pairs this managed interface with the dispinterface above and names
    /// _DVdrawEvents_EventProvider as the type the runtime uses when handlers are added or removed.
    /// FHidden hides the interface in type browsers, and ComVisible(false) keeps it out of anything
    /// exported to COM.
    /// </summary>
    [ComEventInterface(typeof(_DVdrawEvents), typeof(_DVdrawEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DVdrawEvents_Event {
        
        /// <summary>
        /// The events are listed in a different order than the methods of _DVdrawEvents, which has
        /// no effect, because each event matches a method of the same name and the control
        /// dispatches by DispId. Each event's delegate type carries the handler signature, which
        /// has to agree with the method it mirrors.
        /// </summary>
        event _DVdrawEvents_FilterReadOnlyPropertyEventHandler FilterReadOnlyProperty;
        
        event _DVdrawEvents_SelectedGridItemChangedEventHandler SelectedGridItemChanged;
        
        event _DVdrawEvents_SelectedObjectChangeEventHandler SelectedObjectChange;
        
        event _DVdrawEvents_ActionMouseDownEventHandler ActionMouseDown;
        
        event _DVdrawEvents_ActionKeyDownEventHandler ActionKeyDown;
        
        event _DVdrawEvents_ActionKeyPressEventHandler ActionKeyPress;
        
        event _DVdrawEvents_FigureMouseOverEventHandler FigureMouseOver;
        
        event _DVdrawEvents_MouseWheelEventHandler MouseWheel;
        
        event _DVdrawEvents_MoveGripPointsAtExEventHandler MoveGripPointsAtEx;
        
        event _DVdrawEvents_NeedFileConvertEventHandler NeedFileConvert;
        
        event _DVdrawEvents_NoFileFindEventHandler NoFileFind;
        
        event _DVdrawEvents_OpenURLEventHandler OpenURL;
        
        event _DVdrawEvents_ProgressBarPercentEventHandler ProgressBarPercent;
        
        event _DVdrawEvents_ScreenPaintEventHandler ScreenPaint;
        
        event _DVdrawEvents_ScrollViewEventHandler ScrollView;
        
        event _DVdrawEvents_SizeWindowEventHandler SizeWindow;
        
        event _DVdrawEvents_TimerEventHandler Timer;
        
        event _DVdrawEvents_VDDragDropExEventHandler VDDragDropEx;
        
        event _DVdrawEvents_VDDragEnterExEventHandler VDDragEnterEx;
        
        event _DVdrawEvents_VDDragLeaveExEventHandler VDDragLeaveEx;
        
        event _DVdrawEvents_VDDragOverExEventHandler VDDragOverEx;
        
        event _DVdrawEvents_DblClickEventHandler DblClick;
        
        event _DVdrawEvents_KeyDownEventHandler KeyDown;
        
        event _DVdrawEvents_KeyPressEventHandler KeyPress;
        
        event _DVdrawEvents_KeyUpEventHandler KeyUp;
        
        event _DVdrawEvents_MouseDownEventHandler MouseDown;
        
        event _DVdrawEvents_MouseMoveEventHandler MouseMove;
        
        event _DVdrawEvents_MouseUpEventHandler MouseUp;
        
        event _DVdrawEvents_MouseDownExEventHandler MouseDownEx;
        
        event _DVdrawEvents_MouseMoveExEventHandler MouseMoveEx;
        
        event _DVdrawEvents_MouseUpExEventHandler MouseUpEx;
        
        event _DVdrawEvents_JobMouseDownEventHandler JobMouseDown;
        
        event _DVdrawEvents_JobKeyDownEventHandler JobKeyDown;
        
        event _DVdrawEvents_JobKeyPressEventHandler JobKeyPress;
        
        event _DVdrawEvents_JobLoopEventHandler JobLoop;
        
        event _DVdrawEvents_PropertyValueChangedEventHandler PropertyValueChanged;
        
        event _DVdrawEvents_CommandIdEventHandler CommandId;
        
        event _DVdrawEvents_CommandLineExecuteEventHandler CommandLineExecute;
        
        event _DVdrawEvents_FilterVisibilityPropertyEventHandler FilterVisibilityProperty;
        
        event _DVdrawEvents_AddEntityEventHandler AddEntity;
        
        event _DVdrawEvents_AfterAddEntityEventHandler AfterAddEntity;
        
        event _DVdrawEvents_AfterModifyEventHandler AfterModify;
        
        event _DVdrawEvents_AfterOpenDocumentEventHandler AfterOpenDocument;
        
        event _DVdrawEvents_BeforeModifyEventHandler BeforeModify;
        
        event _DVdrawEvents_BeforeOpenDocumentEventHandler BeforeOpenDocument;
        
        event _DVdrawEvents_ChangeCoordEventHandler ChangeCoord;
        
        event _DVdrawEvents_CommandActionDrawEventHandler CommandActionDraw;
        
        event _DVdrawEvents_CoordMouseMoveEventHandler CoordMouseMove;
        
        event _DVdrawEvents_CreateControlEventHandler CreateControl;
        
        event _DVdrawEvents_DefaultDimTxtEventHandler DefaultDimTxt;
        
        event _DVdrawEvents_DrawEventHandler Draw;
        
        event _DVdrawEvents_DrawAfterEventHandler DrawAfter;
        
        event _DVdrawEvents_DrawAfterEntityEventHandler DrawAfterEntity;
        
        event _DVdrawEvents_DrawBackgroundEventHandler DrawBackground;
        
        event _DVdrawEvents_DrawGripsExEventHandler DrawGripsEx;
        
        event _DVdrawEvents_DrawOsnapEventHandler DrawOsnap;
        
        event _DVdrawEvents_DrawOverAllEventHandler DrawOverAll;
        
        event _DVdrawEvents_EntityDrawEventHandler EntityDraw;
        
        event _DVdrawEvents_EraseEntityEventHandler EraseEntity;
        
        event _DVdrawEvents_FilterFigureEventHandler FilterFigure;
        
        event _DVdrawEvents_FilterPointEventHandler FilterPoint;
        
        event _DVdrawEvents_GetGripPointsEventHandler GetGripPoints;
        
        event _DVdrawEvents_GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormat;
        
        event _DVdrawEvents_GetPasswordEventHandler GetPassword;
        
        event _DVdrawEvents_GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormat;
        
        event _DVdrawEvents_IsValidOpenFormatEventHandler IsValidOpenFormat;
        
        event _DVdrawEvents_JobEndEventHandler JobEnd;
        
        event _DVdrawEvents_JobErrorEventHandler JobError;
        
        event _DVdrawEvents_JobPromptEventHandler JobPrompt;
        
        event _DVdrawEvents_JobStartEventHandler JobStart;
        
        event _DVdrawEvents_LeftMouseButtonDownEventHandler LeftMouseButtonDown;
    }
}
