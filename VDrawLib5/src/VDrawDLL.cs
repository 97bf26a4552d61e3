/*
 * Declares the delegate types that handlers for the drawing component's events must match, with
 * one delegate per event name of the VDrawI5 interop assembly. Every parameter carries interop
 * attributes that set how it crosses between managed code and COM: strings as BSTR, interface
 * types as interface pointers, and object parameters as VARIANT or IDispatch. Many signatures pass
 * a value by ref with [In, Out], so a handler can rewrite it and the new value is copied back to
 * the caller. Each delegate is marked ComVisible(false), which keeps it out of what the assembly
 * exposes to COM clients.
 */
namespace VDrawLib5
{
  using System;
  using System.Resources;
  using System.Runtime.CompilerServices;
  using System.ComponentModel;
  using System.Security;
  using System.Security.Permissions;

using System.Runtime.InteropServices;

using VDrawI5;
  /// <summary>
  /// JobName is marshaled as a length-prefixed BSTR. Cancel is an [In, Out] ref short, so whatever
  /// the handler stores in it is copied back to the caller once the handler returns. The same
  /// Cancel pattern recurs in most delegates below.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_ActionKeyDownEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName, [In] short KeyCode, [In] short Shift, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_ActionMouseDownEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName, [In] short Button, [In] short Shift, [In] double x, [In] double y, [In, Out] ref short Cancel);

  /// <summary>
  /// Entity arrives as a COM interface pointer typed as VDrawI5.vdPrimary. Unlike the After variant
  /// below, this signature carries a Cancel value back to the caller.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_AddEntityEventHandler([In, MarshalAs(UnmanagedType.Interface)] VDrawI5.vdPrimary Entity, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_AfterAddEntityEventHandler([In, MarshalAs(UnmanagedType.Interface)] VDrawI5.vdPrimary Entity);

  /// <summary>
  /// Parameterless signature, so handlers get no data and can return none.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_AfterOpenDocumentEventHandler();

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_BeforeOpenDocumentEventHandler();

  /// <summary>
  /// cmdid is passed by value as a 32-bit int, so the handler's changes to it never reach the
  /// caller.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_CommandIdEventHandler(int cmdid);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_CoordMouseMoveEventHandler([In] double Xpos, [In] double Ypos);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_CreateControlEventHandler();

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DblClickEventHandler();

  /// <summary>
  /// Both arguments are interface pointers, and with no ref parameter nothing flows back from the
  /// handler.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DrawAfterEntityEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdRender Render, [In, MarshalAs(UnmanagedType.Interface)] vdFigure VdEntityObject);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DrawAfterEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdRender Render);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DrawBackgroundEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdRender Render, [In, Out] ref short Cancel);

  /// <summary>
  /// This signature is identical to DrawBackground and DrawOverAll, but each is its own delegate
  /// type. A method group converts to any of them, yet an instance of one cannot be assigned to a
  /// variable of another.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DrawEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdRender Render, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DrawGripsExEventHandler([In, MarshalAs(UnmanagedType.Interface)] VDrawI5.vdFigure VdEntityObject, [In, MarshalAs(UnmanagedType.Interface)] vdRender Render, [In, Out] ref short Cancel);

  /// <summary>
  /// ComAliasName only records that the parameter matches the type-library alias
  /// VDrawI5.VdConstOsnap. It adds metadata, and the value still marshals as the enum's underlying
  /// integer.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DrawOsnapEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdRender Render, [In, ComAliasName("VDrawI5.VdConstOsnap")] VdConstOsnap OsnapType, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DrawOverAllEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdRender Render, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_EntityDrawEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdRender Render, [In, MarshalAs(UnmanagedType.Interface)] VDrawI5.vdFigure VdEntityObject, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_EraseEntityEventHandler([In, MarshalAs(UnmanagedType.Interface)] VDrawI5.vdPrimary Entity, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_FigureMouseOverEventHandler([In, MarshalAs(UnmanagedType.Interface)] VDrawI5.vdDocument sender, [In, MarshalAs(UnmanagedType.Interface)] VDrawI5.vdFigureMouseEventArgs args);

  /// <summary>
  /// JobId is a short here, while the other job-related delegates identify the job by a BSTR name.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_FilterFigureEventHandler([In] short JobId, [In, MarshalAs(UnmanagedType.Interface)] vdFigure Figure, [In, Out] ref short Cancel);

  /// <summary>
  /// All three coordinates are in/out. A handler can therefore move the point in place: if it sets
  /// x to 10.0, the caller reads 10.0 after the call.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_FilterPointEventHandler([In, Out] ref double x, [In, Out] ref double y, [In, Out] ref double z);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_GetGripPointsEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdFigure VdEntityObject, [In, MarshalAs(UnmanagedType.Interface)] vdxyzlist Grips, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_JobKeyDownEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName, [In] short KeyCode, [In] short Shift, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_JobMouseDownEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName, [In] short Button, [In] short Shift, [In] double x, [In] double y, [In, Out] ref short Cancel);

  /// <summary>
  /// KeyCode is in/out while Shift is input only, so a handler can replace the key code but its
  /// changes to Shift are discarded.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_KeyDownEventHandler([In, Out] ref short KeyCode, [In] short Shift);

  /// <summary>
  /// KeyAscii is the single in/out value, letting the handler substitute the character code.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_KeyPressEventHandler([In, Out] ref short KeyAscii);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_KeyUpEventHandler([In, Out] ref short KeyCode, [In] short Shift);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_LeftMouseButtonDownEventHandler([In] double Xpos, [In] double Ypos);

  /// <summary>
  /// MouseDown, MouseDownEx and the Move and Up pairs below share the same by-value Button, Shift,
  /// x, y list, so one method can be bound to all six types.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_MouseDownEventHandler([In] short Button, [In] short Shift, [In] double x, [In] double y);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_MouseDownExEventHandler([In] short Button, [In] short Shift, [In] double x, [In] double y);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_MouseMoveEventHandler([In] short Button, [In] short Shift, [In] double x, [In] double y);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_MouseMoveExEventHandler([In] short Button, [In] short Shift, [In] double x, [In] double y);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_MouseUpEventHandler([In] short Button, [In] short Shift, [In] double x, [In] double y);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_MouseUpExEventHandler([In] short Button, [In] short Shift, [In] double x, [In] double y);

  /// <summary>
  /// Flags and Delta are 16-bit shorts. Only Cancel is returned to the caller.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_MouseWheelEventHandler([In] short Flags, [In] short Delta, [In] double Xpos, [In] double Ypos, [In, Out] ref short Cancel);
  /// <summary>
  /// Indexes is declared as object with UnmanagedType.Struct, so it travels as a VARIANT in both
  /// directions. A replacement the handler assigns is converted back to a VARIANT for the caller.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_MoveGripPointsAtExEventHandler([In, MarshalAs(UnmanagedType.Interface)] VDrawI5.vdFigure VdEntityObject, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object Indexes, [In] double dx, [In] double dy, [In] double dz, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_ProgressBarPercentEventHandler([In] short percent, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_ScreenPaintEventHandler();

  /// <summary>
  /// dx and dy are in/out, so a handler can alter the scroll offsets as well as set Cancel.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_ScrollViewEventHandler([In, Out] ref double dx, [In, Out] ref double dy, [In, Out] ref short Cancel);

  /// <summary>
  /// newObject is marshaled as an IDispatch pointer. Cancel here is a ref bool, not a short, so a
  /// handler must declare it as bool to match.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_SelectedObjectChangeEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object newObject, [In, Out] ref bool Cancel);

  /// <summary>
  /// cx and cy are shorts, so the window size they carry must fit the 16-bit signed range.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_SizeWindowEventHandler([In] short cx, [In] short cy, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_TimerEventHandler([In] int timerid, [In, Out] ref short Cancel);

  /// <summary>
  /// DropEffect is input only here, while the Enter and Over variants below take it by ref in/out
  /// so a handler can change it.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_VDDragDropExEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdDataObject DataObject, [In] double Xpos, [In] double Ypos, [In] double ZPos, [In, ComAliasName("VDrawI5.VdDropEffect")] VdDropEffect DropEffect, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_VDDragEnterExEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdDataObject DataObject, [In] double Xpos, [In] double Ypos, [In] double ZPos, [In, Out, ComAliasName("VDrawI5.VdDropEffect")] ref VdDropEffect DropEffect, [In, Out] ref short Cancel);

  /// <summary>
  /// This signature receives only the data object, with no coordinates and no Cancel.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_VDDragLeaveExEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdDataObject DataObject);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_VDDragOverExEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdDataObject DataObject, [In] double Xpos, [In] double Ypos, [In] double ZPos, [In, Out, ComAliasName("VDrawI5.VdDropEffect")] ref VdDropEffect DropEffect, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_ActionKeyPressEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName, [In] short KeyAscii, [In, Out] ref short Cancel);

  /// <summary>
  /// ModificationType is a BSTR passed by value, and nothing is returned to the caller.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_AfterModifyEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdPrimary Figure, [In, MarshalAs(UnmanagedType.BStr)] string ModificationType);

  /// <summary>
  /// newValue and exValue are both in/out VARIANTs, so a handler can replace either value as well
  /// as set Cancel.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_BeforeModifyEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdPrimary Figure, [In, MarshalAs(UnmanagedType.BStr)] string ModificationType, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object newValue, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object exValue, [In, Out] ref short Cancel);

  /// <summary>
  /// NewString is an in/out BSTR, letting the handler hand replacement text back for the given
  /// coordinates.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_ChangeCoordEventHandler([In] short stype, [In] double x, [In] double y, [In] double z, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string NewString);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_CommandActionDrawEventHandler([In, MarshalAs(UnmanagedType.Interface)] vdRender Render, [In, MarshalAs(UnmanagedType.BStr)] string actionType, [In, MarshalAs(UnmanagedType.Interface)] vdxyz referencePoint, [In, MarshalAs(UnmanagedType.Interface)] vdxyz currentPoint, [In, Out] ref short Cancel);

  /// <summary>
  /// isDefaultImplemented is read-only input, while success is an in/out bool the handler sets for
  /// the caller.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_CommandLineExecuteEventHandler([In, MarshalAs(UnmanagedType.BStr)] string commandname, [In] bool isDefaultImplemented, [In, Out] ref bool success);

  /// <summary>
  /// Length comes in by value, and dimText is an in/out BSTR the handler may overwrite.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_DefaultDimTxtEventHandler([In] double Length, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string dimText);

  /// <summary>
  /// isreadonly and the visibility flag below are in/out bools, so a handler can change the value
  /// the caller reads back for a named property.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_FilterReadOnlyPropertyEventHandler([In, MarshalAs(UnmanagedType.BStr)] string ComponentTypeName, [In, MarshalAs(UnmanagedType.BStr)] string propertyName, [In, Out] ref bool isreadonly);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_FilterVisibilityPropertyEventHandler([In, MarshalAs(UnmanagedType.BStr)] string ComponentTypeName, [In, MarshalAs(UnmanagedType.BStr)] string propertyName, [In, Out] ref bool isvisible);

  /// <summary>
  /// FileFilterFormats is in/out, so a handler can rewrite the whole filter string before the
  /// caller uses it.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_GetOpenFileFilterFormatEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileFilterFormats);

  /// <summary>
  /// drawingName and password are both in/out BSTRs, so a handler can supply either value,
  /// alongside a short Cancel.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_GetPasswordEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string drawingName, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string password, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_GetSaveFileFilterFormatEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileFilterFormats);

  /// <summary>
  /// Both the extension string and bvalid are in/out.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_IsValidOpenFormatEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileExtension, [In, Out] ref bool bvalid);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_JobEndEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_JobErrorEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_JobKeyPressEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName, [In] short KeyAscii, [In, Out] ref short Cancel);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_JobLoopEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName, [In, Out] ref short Cancel);

  /// <summary>
  /// promptText is in/out, so the handler can rewrite the prompt string.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_JobPromptEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string promptText);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_JobStartEventHandler([In, MarshalAs(UnmanagedType.BStr)] string JobName, [In, Out] ref short Cancel);

  /// <summary>
  /// IsOpen, the document pointer and FileName are inputs. Only success is written back.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_NeedFileConvertEventHandler([In] bool IsOpen, [In, MarshalAs(UnmanagedType.Interface)] vdDocument DocumentObject, [In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, Out] ref bool success);

  /// <summary>
  /// retvalue is an in/out short that returns alongside a possibly rewritten FileName.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_NoFileFindEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string FileName, [In, Out] ref short retvalue);

  [ComVisible(false)]
  public delegate void	_DVdrawEvents_OpenURLEventHandler([In, Out, MarshalAs(UnmanagedType.BStr)] ref string URLname, [In, Out] ref short Cancel);

  /// <summary>
  /// OldValue is declared ref but marked [In] only, unlike the other ref parameters in this
  /// namespace, which add Out.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_PropertyValueChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string propertyName, [In, MarshalAs(UnmanagedType.Struct)] ref object OldValue);

  /// <summary>
  /// Four BSTR names are passed by value, and the only returned value is the bool Cancel.
  /// </summary>
  [ComVisible(false)]
  public delegate void	_DVdrawEvents_SelectedGridItemChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string oldComponentTypeName, [In, MarshalAs(UnmanagedType.BStr)] string oldPropertyName, [In, MarshalAs(UnmanagedType.BStr)] string newComponentTypeName, [In, MarshalAs(UnmanagedType.BStr)] string newPropertyName, [In, Out] ref bool Cancel);
}
