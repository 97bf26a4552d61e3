/*
 * Receives the control's event callbacks through the _DVdrawEvents interface and hands each one to
 * a matching public delegate field. Code outside the class assigns handlers to the m_...Delegate
 * fields. Each interface method checks its own field and, if it is set, calls it with the same
 * arguments in the same order. Arguments passed by ref travel both ways, so whatever a handler
 * writes is what the caller reads after the method returns. With no handler assigned, a method
 * does nothing and its ref arguments keep the caller's values, so a freshly constructed instance
 * ignores every event.
 */
using VDrawI5;
namespace VDrawLib5
{
    /// <summary>
    /// FHidden marks the type as hidden in the type library, and ClassInterfaceType.None stops COM
    /// interop from generating a class interface. As a result, COM callers reach instances only
    /// through the _DVdrawEvents interface implemented below.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _DVdrawEvents_SinkHelper : global::VDrawLib5._DVdrawEvents
    {
        /// <summary>
        /// Public int that the constructor sets to zero; no method in this class reads or changes
        /// it afterwards, so its value matters only to outside code that stores and reads it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// One field per event, each holding the handler that the matching method below forwards
        /// to, with null meaning the event is dropped. These are plain public fields rather than C#
        /// events, so plain assignment replaces any earlier handler. Combining with += builds a
        /// multicast delegate that runs its targets in the order they were added.
        /// </summary>
        public _DVdrawEvents_FilterReadOnlyPropertyEventHandler m_FilterReadOnlyPropertyDelegate;
        public _DVdrawEvents_SelectedGridItemChangedEventHandler m_SelectedGridItemChangedDelegate;
        public _DVdrawEvents_SelectedObjectChangeEventHandler m_SelectedObjectChangeDelegate;
        public _DVdrawEvents_ActionMouseDownEventHandler m_ActionMouseDownDelegate;
        public _DVdrawEvents_ActionKeyDownEventHandler m_ActionKeyDownDelegate;
        public _DVdrawEvents_ActionKeyPressEventHandler m_ActionKeyPressDelegate;
        public _DVdrawEvents_FigureMouseOverEventHandler m_FigureMouseOverDelegate;
        public _DVdrawEvents_MouseWheelEventHandler m_MouseWheelDelegate;
        public _DVdrawEvents_MoveGripPointsAtExEventHandler m_MoveGripPointsAtExDelegate;
        public _DVdrawEvents_NeedFileConvertEventHandler m_NeedFileConvertDelegate;
        public _DVdrawEvents_NoFileFindEventHandler m_NoFileFindDelegate;
        public _DVdrawEvents_OpenURLEventHandler m_OpenURLDelegate;
        public _DVdrawEvents_ProgressBarPercentEventHandler m_ProgressBarPercentDelegate;
        public _DVdrawEvents_ScreenPaintEventHandler m_ScreenPaintDelegate;
        public _DVdrawEvents_ScrollViewEventHandler m_ScrollViewDelegate;
        public _DVdrawEvents_SizeWindowEventHandler m_SizeWindowDelegate;
        public _DVdrawEvents_TimerEventHandler m_TimerDelegate;
        public _DVdrawEvents_VDDragDropExEventHandler m_VDDragDropExDelegate;
        public _DVdrawEvents_VDDragEnterExEventHandler m_VDDragEnterExDelegate;
        public _DVdrawEvents_VDDragLeaveExEventHandler m_VDDragLeaveExDelegate;
        public _DVdrawEvents_VDDragOverExEventHandler m_VDDragOverExDelegate;
        public _DVdrawEvents_DblClickEventHandler m_DblClickDelegate;
        public _DVdrawEvents_KeyDownEventHandler m_KeyDownDelegate;
        public _DVdrawEvents_KeyPressEventHandler m_KeyPressDelegate;
        public _DVdrawEvents_KeyUpEventHandler m_KeyUpDelegate;
        public _DVdrawEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _DVdrawEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public _DVdrawEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _DVdrawEvents_MouseDownExEventHandler m_MouseDownExDelegate;
        public _DVdrawEvents_MouseMoveExEventHandler m_MouseMoveExDelegate;
        public _DVdrawEvents_MouseUpExEventHandler m_MouseUpExDelegate;
        public _DVdrawEvents_JobMouseDownEventHandler m_JobMouseDownDelegate;
        public _DVdrawEvents_JobKeyDownEventHandler m_JobKeyDownDelegate;
        public _DVdrawEvents_JobKeyPressEventHandler m_JobKeyPressDelegate;
        public _DVdrawEvents_JobLoopEventHandler m_JobLoopDelegate;
        public _DVdrawEvents_PropertyValueChangedEventHandler m_PropertyValueChangedDelegate;
        public _DVdrawEvents_CommandIdEventHandler m_CommandIdDelegate;
        public _DVdrawEvents_CommandLineExecuteEventHandler m_CommandLineExecuteDelegate;
        public _DVdrawEvents_FilterVisibilityPropertyEventHandler m_FilterVisibilityPropertyDelegate;
        public _DVdrawEvents_AddEntityEventHandler m_AddEntityDelegate;
        public _DVdrawEvents_AfterAddEntityEventHandler m_AfterAddEntityDelegate;
        public _DVdrawEvents_AfterModifyEventHandler m_AfterModifyDelegate;
        public _DVdrawEvents_AfterOpenDocumentEventHandler m_AfterOpenDocumentDelegate;
        public _DVdrawEvents_BeforeModifyEventHandler m_BeforeModifyDelegate;
        public _DVdrawEvents_BeforeOpenDocumentEventHandler m_BeforeOpenDocumentDelegate;
        public _DVdrawEvents_ChangeCoordEventHandler m_ChangeCoordDelegate;
        public _DVdrawEvents_CommandActionDrawEventHandler m_CommandActionDrawDelegate;
        public _DVdrawEvents_CoordMouseMoveEventHandler m_CoordMouseMoveDelegate;
        public _DVdrawEvents_CreateControlEventHandler m_CreateControlDelegate;
        public _DVdrawEvents_DefaultDimTxtEventHandler m_DefaultDimTxtDelegate;
        public _DVdrawEvents_DrawEventHandler m_DrawDelegate;
        public _DVdrawEvents_DrawAfterEventHandler m_DrawAfterDelegate;
        public _DVdrawEvents_DrawAfterEntityEventHandler m_DrawAfterEntityDelegate;
        public _DVdrawEvents_DrawBackgroundEventHandler m_DrawBackgroundDelegate;
        public _DVdrawEvents_DrawGripsExEventHandler m_DrawGripsExDelegate;
        public _DVdrawEvents_DrawOsnapEventHandler m_DrawOsnapDelegate;
        public _DVdrawEvents_DrawOverAllEventHandler m_DrawOverAllDelegate;
        public _DVdrawEvents_EntityDrawEventHandler m_EntityDrawDelegate;
        public _DVdrawEvents_EraseEntityEventHandler m_EraseEntityDelegate;
        public _DVdrawEvents_FilterFigureEventHandler m_FilterFigureDelegate;
        public _DVdrawEvents_FilterPointEventHandler m_FilterPointDelegate;
        public _DVdrawEvents_GetGripPointsEventHandler m_GetGripPointsDelegate;
        public _DVdrawEvents_GetOpenFileFilterFormatEventHandler m_GetOpenFileFilterFormatDelegate;
        public _DVdrawEvents_GetPasswordEventHandler m_GetPasswordDelegate;
        public _DVdrawEvents_GetSaveFileFilterFormatEventHandler m_GetSaveFileFilterFormatDelegate;
        public _DVdrawEvents_IsValidOpenFormatEventHandler m_IsValidOpenFormatDelegate;
        public _DVdrawEvents_JobEndEventHandler m_JobEndDelegate;
        public _DVdrawEvents_JobErrorEventHandler m_JobErrorDelegate;
        public _DVdrawEvents_JobPromptEventHandler m_JobPromptDelegate;
        public _DVdrawEvents_JobStartEventHandler m_JobStartDelegate;
        /// <summary>
        /// Each handler field here has both a null assignment in the constructor and a forwarding
        /// method, so adding an event means touching all three places.
        /// </summary>
        public _DVdrawEvents_LeftMouseButtonDownEventHandler m_LeftMouseButtonDownDelegate;



        /// <summary>
        /// The handler can overwrite isReadOnly through the ref parameter; with no handler set, the
        /// caller gets back exactly the value it passed. The null test is what keeps an unhandled
        /// event from throwing NullReferenceException on invocation.
        /// </summary>
        public void FilterReadOnlyProperty(string FigureHandle/*[In]*/, string PropertyName/*[In]*/, ref bool isReadOnly/*[In, Out]*/)
        {
            if (m_FilterReadOnlyPropertyDelegate != null)
                this.m_FilterReadOnlyPropertyDelegate(FigureHandle, PropertyName, ref isReadOnly);
        }
        /// <summary>
        /// Only actionReady can flow back to the caller; the four strings are passed by value, so a
        /// handler reassigning them has no effect outside.
        /// </summary>
        public void SelectedGridItemChanged(string FigureHandle/*[In]*/, string NewPropertyName/*[In]*/, string OldName/*[In]*/, string PropValue/*[In]*/, ref bool actionReady/*[In, Out]*/)
        {
            if (m_SelectedGridItemChangedDelegate != null)
                this.m_SelectedGridItemChangedDelegate(FigureHandle, NewPropertyName, OldName, PropValue, ref actionReady);
        }
        /// <summary>
        /// The inspector arrives typed as object and is forwarded as is; updated is the only value
        /// the handler can return through.
        /// </summary>
        public void SelectedObjectChange(object PropertyInspector/*[In]*/, ref bool updated/*[In, Out]*/)
        {
            if (m_SelectedObjectChangeDelegate != null)
                this.m_SelectedObjectChangeDelegate(PropertyInspector, ref updated);
        }
        /// <summary>
        /// Example with a multicast handler: if the first target sets retVal to 1, the second
        /// target receives 1, and the caller ends with whatever the last target leaves. A multicast
        /// delegate passes the same ref variable to each target in turn.
        /// </summary>
        public void ActionMouseDown(string Action/*[In]*/, short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_ActionMouseDownDelegate != null)
                this.m_ActionMouseDownDelegate(Action, Button, Shift, X, Y, ref retVal);
        }
        /// <summary>
        /// Same shape as ActionMouseDown without coordinates; retVal is the handler's only channel
        /// back to the caller.
        /// </summary>
        public void ActionKeyDown(string Action/*[In]*/, short KeyCode/*[In]*/, short Shift/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_ActionKeyDownDelegate != null)
                this.m_ActionKeyDownDelegate(Action, KeyCode, Shift, ref retVal);
        }
        /// <summary>
        /// KeyAscii is passed by value here, so only retVal carries a handler's answer back to the
        /// caller.
        /// </summary>
        public void ActionKeyPress(string Action/*[In]*/, short KeyAscii/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_ActionKeyPressDelegate != null)
                this.m_ActionKeyPressDelegate(Action, KeyAscii, ref retVal);
        }
        /// <summary>
        /// Pure notification: neither argument is ref, so nothing the handler assigns to its
        /// parameters reaches the caller.
        /// </summary>
        public void FigureMouseOver(vdDocument Doc/*[In]*/, vdFigureMouseEventArgs Figure/*[In]*/)
        {
            if (m_FigureMouseOverDelegate != null)
                this.m_FigureMouseOverDelegate(Doc, Figure);
        }
        /// <summary>
        /// Button, Shift and the coordinates go in by value; retVal is read back by the caller
        /// after the handler returns.
        /// </summary>
        public void MouseWheel(short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_MouseWheelDelegate != null)
                this.m_MouseWheelDelegate(Button, Shift, X, Y, ref retVal);
        }
        /// <summary>
        /// The handler may swap curGrip for a different object and change cmdMove, and both
        /// replacements reach the caller. dx, dy and dz are copies, so changing them inside the
        /// handler does not alter the caller's offsets.
        /// </summary>
        public void MoveGripPointsAtEx(vdFigure sender/*[In]*/, ref object curGrip/*[In, Out]*/, double dx/*[In]*/, double dy/*[In]*/, double dz/*[In]*/, ref short cmdMove/*[In, Out]*/)
        {
            if (m_MoveGripPointsAtExDelegate != null)
                this.m_MoveGripPointsAtExDelegate(sender, ref curGrip, dx, dy, dz, ref cmdMove);
        }
        /// <summary>
        /// Inside this method the name NeedFileConvert binds to the bool ref parameter, not to the
        /// method, so it is the caller's flag that gets forwarded and possibly rewritten.
        /// </summary>
        public void NeedFileConvert(bool isImport/*[In]*/, vdDocument Doc/*[In]*/, string FileName/*[In]*/, ref bool NeedFileConvert/*[In, Out]*/)
        {
            if (m_NeedFileConvertDelegate != null)
                this.m_NeedFileConvertDelegate(isImport, Doc, FileName, ref NeedFileConvert);
        }
        /// <summary>
        /// Both arguments are ref: a handler can hand back a different FileName and set cancel in
        /// the same call, and the caller sees both.
        /// </summary>
        public void NoFileFind(ref string FileName/*[In, Out]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_NoFileFindDelegate != null)
                this.m_NoFileFindDelegate(ref FileName, ref cancel);
        }
        /// <summary>
        /// Url and cancel are both ref, so the handler can replace the string and signal through
        /// cancel in one call.
        /// </summary>
        public void OpenURL(ref string Url/*[In, Out]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_OpenURLDelegate != null)
                this.m_OpenURLDelegate(ref Url, ref cancel);
        }
        /// <summary>
        /// pcBarDone is a copy for the handler to read; cancel is the only value the handler can
        /// return to the caller.
        /// </summary>
        public void ProgressBarPercent(short pcBarDone/*[In]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_ProgressBarPercentDelegate != null)
                this.m_ProgressBarPercentDelegate(pcBarDone, ref cancel);
        }
        /// <summary>
        /// No arguments and no return channel: the handler runs for its side effects only.
        /// </summary>
        public void ScreenPaint()
        {
            if (m_ScreenPaintDelegate != null)
                this.m_ScreenPaintDelegate();
        }
        /// <summary>
        /// All three arguments are ref. Example: if the caller passes dx = 10 and the handler
        /// assigns 0, the caller reads 0 after the call; without a handler it still reads 10.
        /// </summary>
        public void ScrollView(ref double dx/*[In, Out]*/, ref double dy/*[In, Out]*/, ref short changed/*[In, Out]*/)
        {
            if (m_ScrollViewDelegate != null)
                this.m_ScrollViewDelegate(ref dx, ref dy, ref changed);
        }
        /// <summary>
        /// The view size is passed by value; cancel is the one value the handler can change for the
        /// caller.
        /// </summary>
        public void SizeWindow(short viewWidth/*[In]*/, short viewHeigth/*[In]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_SizeWindowDelegate != null)
                this.m_SizeWindowDelegate(viewWidth, viewHeigth, ref cancel);
        }
        /// <summary>
        /// DefaultTimeOut is ref, so a handler's new value replaces the caller's; TimerID is
        /// read-only to the handler.
        /// </summary>
        public void Timer(int TimerID/*[In]*/, ref short DefaultTimeOut/*[In, Out]*/)
        {
            if (m_TimerDelegate != null)
                this.m_TimerDelegate(TimerID, ref DefaultTimeOut);
        }
        /// <summary>
        /// Unlike the Enter and Over variants, InOutEffect is passed by value here, so a handler's
        /// change to the effect stays local and only cancel reaches the caller.
        /// </summary>
        public void VDDragDropEx(vdDataObject vdObject/*[In]*/, double X/*[In]*/, double Y/*[In]*/, double Z/*[In]*/, VdDropEffect InOutEffect/*[In]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_VDDragDropExDelegate != null)
                this.m_VDDragDropExDelegate(vdObject, X, Y, Z, InOutEffect, ref cancel);
        }
        /// <summary>
        /// Both InOutEffect and cancel are ref, so the handler can pick a different drop effect and
        /// the caller reads it back.
        /// </summary>
        public void VDDragEnterEx(vdDataObject vdObject/*[In]*/, double X/*[In]*/, double Y/*[In]*/, double Z/*[In]*/, ref VdDropEffect InOutEffect/*[In, Out]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_VDDragEnterExDelegate != null)
                this.m_VDDragEnterExDelegate(vdObject, X, Y, Z, ref InOutEffect, ref cancel);
        }
        /// <summary>
        /// Only the data object is supplied; there is no ref argument, so the handler cannot report
        /// anything back.
        /// </summary>
        public void VDDragLeaveEx(vdDataObject vdObject/*[In]*/)
        {
            if (m_VDDragLeaveExDelegate != null)
                this.m_VDDragLeaveExDelegate(vdObject);
        }
        /// <summary>
        /// Same signature and ref behaviour as VDDragEnterEx, but routed to its own field so enter
        /// and over can have separate handlers.
        /// </summary>
        public void VDDragOverEx(vdDataObject vdObject/*[In]*/, double X/*[In]*/, double Y/*[In]*/, double Z/*[In]*/, ref VdDropEffect InOutEffect/*[In, Out]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_VDDragOverExDelegate != null)
                this.m_VDDragOverExDelegate(vdObject, X, Y, Z, ref InOutEffect, ref cancel);
        }
        /// <summary>
        /// Argument-less notification, forwarded only when a handler is assigned.
        /// </summary>
        public void DblClick()
        {
            if (m_DblClickDelegate != null)
                this.m_DblClickDelegate();
        }
        /// <summary>
        /// KeyCode is ref while Shift is not, so a handler can substitute a different key code for
        /// the caller but cannot alter the shift state it reports.
        /// </summary>
        public void KeyDown(ref short KeyCode/*[In, Out]*/, short Shift/*[In]*/)
        {
            if (m_KeyDownDelegate != null)
                this.m_KeyDownDelegate(ref KeyCode, Shift);
        }
        /// <summary>
        /// The single ref argument lets the handler replace KeyAscii before the caller continues.
        /// </summary>
        public void KeyPress(ref short KeyAscii/*[In, Out]*/)
        {
            if (m_KeyPressDelegate != null)
                this.m_KeyPressDelegate(ref KeyAscii);
        }
        /// <summary>
        /// Mirrors KeyDown: KeyCode is returned through ref, and Shift is a copy.
        /// </summary>
        public void KeyUp(ref short KeyCode/*[In, Out]*/, short Shift/*[In]*/)
        {
            if (m_KeyUpDelegate != null)
                this.m_KeyUpDelegate(ref KeyCode, Shift);
        }
        /// <summary>
        /// The plain mouse events take no ref arguments, so they only notify and cannot feed a
        /// value back.
        /// </summary>
        public void MouseDown(short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/)
        {
            if (m_MouseDownDelegate != null)
                this.m_MouseDownDelegate(Button, Shift, X, Y);
        }
        public void MouseMove(short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/)
        {
            if (m_MouseMoveDelegate != null)
                this.m_MouseMoveDelegate(Button, Shift, X, Y);
        }
        public void MouseUp(short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/)
        {
            if (m_MouseUpDelegate != null)
                this.m_MouseUpDelegate(Button, Shift, X, Y);
        }
        /// <summary>
        /// The Ex mouse variants share the plain variants' signatures but each uses its own
        /// delegate field, so assigning one does not hook the other.
        /// </summary>
        public void MouseDownEx(short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/)
        {
            if (m_MouseDownExDelegate != null)
                this.m_MouseDownExDelegate(Button, Shift, X, Y);
        }
        public void MouseMoveEx(short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/)
        {
            if (m_MouseMoveExDelegate != null)
                this.m_MouseMoveExDelegate(Button, Shift, X, Y);
        }
        public void MouseUpEx(short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/)
        {
            if (m_MouseUpExDelegate != null)
                this.m_MouseUpExDelegate(Button, Shift, X, Y);
        }
        /// <summary>
        /// Same layout as ActionMouseDown with a Job string in place of Action; retVal is the
        /// returned value.
        /// </summary>
        public void JobMouseDown(string Job/*[In]*/, short Button/*[In]*/, short Shift/*[In]*/, double X/*[In]*/, double Y/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_JobMouseDownDelegate != null)
                this.m_JobMouseDownDelegate(Job, Button, Shift, X, Y, ref retVal);
        }
        /// <summary>
        /// Like ActionKeyDown, keyed by Job; only retVal comes back.
        /// </summary>
        public void JobKeyDown(string Job/*[In]*/, short KeyCode/*[In]*/, short Shift/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_JobKeyDownDelegate != null)
                this.m_JobKeyDownDelegate(Job, KeyCode, Shift, ref retVal);
        }
        /// <summary>
        /// KeyAscii is by value here, unlike KeyPress above, so only retVal can be changed for the
        /// caller.
        /// </summary>
        public void JobKeyPress(string Job/*[In]*/, short KeyAscii/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_JobKeyPressDelegate != null)
                this.m_JobKeyPressDelegate(Job, KeyAscii, ref retVal);
        }
        /// <summary>
        /// cancel is ref, so a handler's assignment is visible to the caller when this returns.
        /// </summary>
        public void JobLoop(string Job/*[In]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_JobLoopDelegate != null)
                this.m_JobLoopDelegate(Job, ref cancel);
        }
        /// <summary>
        /// s is a ref object, so a handler may replace it with an object of any type and the caller
        /// receives the replacement.
        /// </summary>
        public void PropertyValueChanged(string CommandID/*[In]*/, ref object s/*[In, Out]*/)
        {
            if (m_PropertyValueChangedDelegate != null)
                this.m_PropertyValueChangedDelegate(CommandID, ref s);
        }
        /// <summary>
        /// Single int in, nothing returned.
        /// </summary>
        public void CommandId(int commandId/*[In]*/)
        {
            if (m_CommandIdDelegate != null)
                this.m_CommandIdDelegate(commandId);
        }
        /// <summary>
        /// failed is the only ref argument; cmd and echo are copies for the handler to read.
        /// </summary>
        public void CommandLineExecute(string cmd/*[In]*/, bool echo/*[In]*/, ref bool failed/*[In, Out]*/)
        {
            if (m_CommandLineExecuteDelegate != null)
                this.m_CommandLineExecuteDelegate(cmd, echo, ref failed);
        }
        /// <summary>
        /// The flag is named isReadOnly here too and is forwarded under that name to the visibility
        /// handler, whose writes reach the caller through ref.
        /// </summary>
        public void FilterVisibilityProperty(string FigureHandle/*[In]*/, string PropertyName/*[In]*/, ref bool isReadOnly/*[In, Out]*/)
        {
            if (m_FilterVisibilityPropertyDelegate != null)
                this.m_FilterVisibilityPropertyDelegate(FigureHandle, PropertyName, ref isReadOnly);
        }
        /// <summary>
        /// cancel is returned through ref, so the handler's decision is visible to the caller once
        /// this returns.
        /// </summary>
        public void AddEntity(vdPrimary Entity/*[In]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_AddEntityDelegate != null)
                this.m_AddEntityDelegate(Entity, ref cancel);
        }
        /// <summary>
        /// Notification only: Entity is not ref, so the handler cannot give the caller a different
        /// object.
        /// </summary>
        public void AfterAddEntity(vdPrimary Entity/*[In]*/)
        {
            if (m_AfterAddEntityDelegate != null)
                this.m_AfterAddEntityDelegate(Entity);
        }
        /// <summary>
        /// Both arguments are by value, so this is notification only.
        /// </summary>
        public void AfterModify(vdPrimary Entity/*[In]*/, string changingcode/*[In]*/)
        {
            if (m_AfterModifyDelegate != null)
                this.m_AfterModifyDelegate(Entity, changingcode);
        }
        public void AfterOpenDocument()
        {
            if (m_AfterOpenDocumentDelegate != null)
                this.m_AfterOpenDocumentDelegate();
        }
        /// <summary>
        /// Three ref arguments: a handler can replace either value object and set cancel, and the
        /// caller reads all three back.
        /// </summary>
        public void BeforeModify(vdPrimary Entity/*[In]*/, string changingcode/*[In]*/, ref object o_oldvalue/*[In, Out]*/, ref object o_newvalue/*[In, Out]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_BeforeModifyDelegate != null)
                this.m_BeforeModifyDelegate(Entity, changingcode, ref o_oldvalue, ref o_newvalue, ref cancel);
        }
        /// <summary>
        /// Paired in name with AfterOpenDocument; both are argument-less and forward only when
        /// their own field is set.
        /// </summary>
        public void BeforeOpenDocument()
        {
            if (m_BeforeOpenDocumentDelegate != null)
                this.m_BeforeOpenDocumentDelegate();
        }
        /// <summary>
        /// The coordinates are copies, and StrCoord is ref, so a handler can supply the string the
        /// caller ends up with.
        /// </summary>
        public void ChangeCoord(short Mode/*[In]*/, double X/*[In]*/, double Y/*[In]*/, double Z/*[In]*/, ref string StrCoord/*[In, Out]*/)
        {
            if (m_ChangeCoordDelegate != null)
                this.m_ChangeCoordDelegate(Mode, X, Y, Z, ref StrCoord);
        }
        /// <summary>
        /// The renderer, action name and both vdxyz arguments are passed through by value; only
        /// DefaultDraw comes back as a ref short.
        /// </summary>
        public void CommandActionDraw(vdRender Renderer/*[In]*/, string CommandAction/*[In]*/, vdxyz TransfromPoint/*[In]*/, vdxyz Radius/*[In]*/, ref short DefaultDraw/*[In, Out]*/)
        {
            if (m_CommandActionDrawDelegate != null)
                this.m_CommandActionDrawDelegate(Renderer, CommandAction, TransfromPoint, Radius, ref DefaultDraw);
        }
        /// <summary>
        /// Two doubles passed by value; nothing is returned to the caller.
        /// </summary>
        public void CoordMouseMove(double PRECCOD/*[In]*/, double num/*[In]*/)
        {
            if (m_CoordMouseMoveDelegate != null)
                this.m_CoordMouseMoveDelegate(PRECCOD, num);
        }
        /// <summary>
        /// Argument-less notification forwarded to its own field.
        /// </summary>
        public void CreateControl()
        {
            if (m_CreateControlDelegate != null)
                this.m_CreateControlDelegate();
        }
        /// <summary>
        /// ret is ref, so a handler can set the string the caller receives for the given value;
        /// without a handler, ret stays as passed.
        /// </summary>
        public void DefaultDimTxt(double var/*[In]*/, ref string ret/*[In, Out]*/)
        {
            if (m_DefaultDimTxtDelegate != null)
                this.m_DefaultDimTxtDelegate(var, ref ret);
        }
        /// <summary>
        /// Several draw callbacks below share this shape: a renderer plus a ref retVal the caller
        /// reads after the handler returns.
        /// </summary>
        public void Draw(vdRender Renderer/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_DrawDelegate != null)
                this.m_DrawDelegate(Renderer, ref retVal);
        }
        /// <summary>
        /// No ref argument, so the handler can draw with the renderer but cannot return a value.
        /// </summary>
        public void DrawAfter(vdRender Renderer/*[In]*/)
        {
            if (m_DrawAfterDelegate != null)
                this.m_DrawAfterDelegate(Renderer);
        }
        /// <summary>
        /// Notification with renderer and figure, both by value.
        /// </summary>
        public void DrawAfterEntity(vdRender Renderer/*[In]*/, vdFigure Entity/*[In]*/)
        {
            if (m_DrawAfterEntityDelegate != null)
                this.m_DrawAfterEntityDelegate(Renderer, Entity);
        }
        public void DrawBackground(vdRender Renderer/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_DrawBackgroundDelegate != null)
                this.m_DrawBackgroundDelegate(Renderer, ref retVal);
        }
        /// <summary>
        /// Note the argument order: Entity comes before Renderer here, whereas EntityDraw takes
        /// Renderer first.
        /// </summary>
        public void DrawGripsEx(vdFigure Entity/*[In]*/, vdRender Renderer/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_DrawGripsExDelegate != null)
                this.m_DrawGripsExDelegate(Entity, Renderer, ref retVal);
        }
        /// <summary>
        /// mask is a copy; retVal is the handler's only output.
        /// </summary>
        public void DrawOsnap(vdRender Renderer/*[In]*/, VdConstOsnap mask/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_DrawOsnapDelegate != null)
                this.m_DrawOsnapDelegate(Renderer, mask, ref retVal);
        }
        public void DrawOverAll(vdRender Renderer/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_DrawOverAllDelegate != null)
                this.m_DrawOverAllDelegate(Renderer, ref retVal);
        }
        /// <summary>
        /// Renderer, then Entity, then the ref retVal that carries the handler's answer back to the
        /// caller.
        /// </summary>
        public void EntityDraw(vdRender Renderer/*[In]*/, vdFigure Entity/*[In]*/, ref short retVal/*[In, Out]*/)
        {
            if (m_EntityDrawDelegate != null)
                this.m_EntityDrawDelegate(Renderer, Entity, ref retVal);
        }
        /// <summary>
        /// Same shape as AddEntity: cancel returns through ref.
        /// </summary>
        public void EraseEntity(vdPrimary Entity/*[In]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_EraseEntityDelegate != null)
                this.m_EraseEntityDelegate(Entity, ref cancel);
        }
        /// <summary>
        /// bFilter is ref, so the handler's value replaces the caller's; SelectState and Ent are
        /// read-only to the handler.
        /// </summary>
        public void FilterFigure(short SelectState/*[In]*/, vdFigure Ent/*[In]*/, ref short bFilter/*[In, Out]*/)
        {
            if (m_FilterFigureDelegate != null)
                this.m_FilterFigureDelegate(SelectState, Ent, ref bFilter);
        }
        /// <summary>
        /// All three coordinates are ref, so a handler can move the point and the caller sees the
        /// adjusted X, Y and Z.
        /// </summary>
        public void FilterPoint(ref double X/*[In, Out]*/, ref double Y/*[In, Out]*/, ref double Z/*[In, Out]*/)
        {
            if (m_FilterPointDelegate != null)
                this.m_FilterPointDelegate(ref X, ref Y, ref Z);
        }
        /// <summary>
        /// defaultGrip is the only ref argument; Entity and GripList are forwarded by value.
        /// </summary>
        public void GetGripPoints(vdFigure Entity/*[In]*/, vdxyzlist GripList/*[In]*/, ref short defaultGrip/*[In, Out]*/)
        {
            if (m_GetGripPointsDelegate != null)
                this.m_GetGripPointsDelegate(Entity, GripList, ref defaultGrip);
        }
        /// <summary>
        /// The filter string is ref in and out, so a handler can replace it entirely or leave it
        /// untouched.
        /// </summary>
        public void GetOpenFileFilterFormat(ref string FilterFormat/*[In, Out]*/)
        {
            if (m_GetOpenFileFilterFormatDelegate != null)
                this.m_GetOpenFileFilterFormatDelegate(ref FilterFormat);
        }
        /// <summary>
        /// user, pass and cancel are all ref and all come back to the caller; the strings are
        /// forwarded as received, with no processing here.
        /// </summary>
        public void GetPassword(ref string user/*[In, Out]*/, ref string pass/*[In, Out]*/, ref short cancel/*[In, Out]*/)
        {
            if (m_GetPasswordDelegate != null)
                this.m_GetPasswordDelegate(ref user, ref pass, ref cancel);
        }
        /// <summary>
        /// Same pattern as GetOpenFileFilterFormat, with its own delegate field.
        /// </summary>
        public void GetSaveFileFilterFormat(ref string FilterFormat/*[In, Out]*/)
        {
            if (m_GetSaveFileFilterFormatDelegate != null)
                this.m_GetSaveFileFilterFormatDelegate(ref FilterFormat);
        }
        /// <summary>
        /// Both arguments are ref, so a handler can rewrite ext as well as set IsValidFormat.
        /// </summary>
        public void IsValidOpenFormat(ref string ext/*[In, Out]*/, ref bool IsValidFormat/*[In, Out]*/)
        {
            if (m_IsValidOpenFormatDelegate != null)
                this.m_IsValidOpenFormatDelegate(ref ext, ref IsValidFormat);
        }
        /// <summary>
        /// Job is by value; notification only.
        /// </summary>
        public void JobEnd(string Job/*[In]*/)
        {
            if (m_JobEndDelegate != null)
                this.m_JobEndDelegate(Job);
        }
        /// <summary>
        /// Job is by value; notification only, forwarded to its own field.
        /// </summary>
        public void JobError(string Job/*[In]*/)
        {
            if (m_JobErrorDelegate != null)
                this.m_JobErrorDelegate(Job);
        }
        /// <summary>
        /// Prompt is ref, so the handler can replace the text the caller goes on to use.
        /// </summary>
        public void JobPrompt(ref string Prompt/*[In, Out]*/)
        {
            if (m_JobPromptDelegate != null)
                this.m_JobPromptDelegate(ref Prompt);
        }
        /// <summary>
        /// ErrorCode is ref and is returned to the caller; Job is a copy.
        /// </summary>
        public void JobStart(string Job/*[In]*/, ref short ErrorCode/*[In, Out]*/)
        {
            if (m_JobStartDelegate != null)
                this.m_JobStartDelegate(Job, ref ErrorCode);
        }
        /// <summary>
        /// Takes only coordinates, by value; nothing is returned.
        /// </summary>
        public void LeftMouseButtonDown(double X/*[In]*/, double Y/*[In]*/)
        {
            if (m_LeftMouseButtonDownDelegate != null)
                this.m_LeftMouseButtonDownDelegate(X, Y);
        }
        /// <summary>
        /// Internal, so only code in this assembly can create an instance; the outside assigns
        /// handlers and m_dwCookie afterwards through the public fields.
        /// </summary>
        internal _DVdrawEvents_SinkHelper()
        {
            // The cookie starts at zero.
            m_dwCookie = 0;
            // Class fields already default to null, so these assignments restate that state; each
            // forwarding method stays a no-op until its field is given a handler.
            m_FilterReadOnlyPropertyDelegate = null;
            m_SelectedGridItemChangedDelegate = null;
            m_SelectedObjectChangeDelegate = null;
            m_ActionMouseDownDelegate = null;
            m_ActionKeyDownDelegate = null;
            m_ActionKeyPressDelegate = null;
            m_FigureMouseOverDelegate = null;
            m_MouseWheelDelegate = null;
            m_MoveGripPointsAtExDelegate = null;
            m_NeedFileConvertDelegate = null;
            m_NoFileFindDelegate = null;
            m_OpenURLDelegate = null;
            m_ProgressBarPercentDelegate = null;
            m_ScreenPaintDelegate = null;
            m_ScrollViewDelegate = null;
            m_SizeWindowDelegate = null;
            m_TimerDelegate = null;
            m_VDDragDropExDelegate = null;
            m_VDDragEnterExDelegate = null;
            m_VDDragLeaveExDelegate = null;
            m_VDDragOverExDelegate = null;
            m_DblClickDelegate = null;
            m_KeyDownDelegate = null;
            m_KeyPressDelegate = null;
            m_KeyUpDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseMoveDelegate = null;
            m_MouseUpDelegate = null;
            m_MouseDownExDelegate = null;
            m_MouseMoveExDelegate = null;
            m_MouseUpExDelegate = null;
            m_JobMouseDownDelegate = null;
            m_JobKeyDownDelegate = null;
            m_JobKeyPressDelegate = null;
            m_JobLoopDelegate = null;
            m_PropertyValueChangedDelegate = null;
            m_CommandIdDelegate = null;
            m_CommandLineExecuteDelegate = null;
            m_FilterVisibilityPropertyDelegate = null;
            m_AddEntityDelegate = null;
            m_AfterAddEntityDelegate = null;
            m_AfterModifyDelegate = null;
            m_AfterOpenDocumentDelegate = null;
            m_BeforeModifyDelegate = null;
            m_BeforeOpenDocumentDelegate = null;
            m_ChangeCoordDelegate = null;
            m_CommandActionDrawDelegate = null;
            m_CoordMouseMoveDelegate = null;
            m_CreateControlDelegate = null;
            m_DefaultDimTxtDelegate = null;
            m_DrawDelegate = null;
            m_DrawAfterDelegate = null;
            m_DrawAfterEntityDelegate = null;
            m_DrawBackgroundDelegate = null;
            m_DrawGripsExDelegate = null;
            m_DrawOsnapDelegate = null;
            m_DrawOverAllDelegate = null;
            m_EntityDrawDelegate = null;
            m_EraseEntityDelegate = null;
            m_FilterFigureDelegate = null;
            m_FilterPointDelegate = null;
            m_GetGripPointsDelegate = null;
            m_GetOpenFileFilterFormatDelegate = null;
            m_GetPasswordDelegate = null;
            m_GetSaveFileFilterFormatDelegate = null;
            m_IsValidOpenFormatDelegate = null;
            m_JobEndDelegate = null;
            m_JobErrorDelegate = null;
            m_JobPromptDelegate = null;
            m_JobStartDelegate = null;
            // Last of the resets, one per handler field declared above.
            m_LeftMouseButtonDownDelegate = null;
        }
    }
}
