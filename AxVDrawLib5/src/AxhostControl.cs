/*
 * Bridges the drawing component's event interface to its hosting control. AxVDrawEventMulticaster
 * implements VDrawLib5._DVdrawEvents, and each callback follows the same three steps. It packs its
 * arguments into a matching event-args object, then calls the corresponding RaiseOn method on the
 * AxVDraw instance it was built with, passing that instance as the sender. After that call
 * returns, it copies every ref argument back out of the event-args object, so the caller receives
 * whatever values that object holds. The delegates at the end give each event-args type a handler
 * signature of (object sender, args). The only shared state is the parent reference, set in the
 * constructor and used by every callback.
 */
using System;
using System.Windows.Forms;

namespace AxVDrawLib5
{
    /// <summary>
    /// Event multicaster class that exposes strong typed events.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxVDrawEventMulticaster : VDrawLib5._DVdrawEvents
    {
        /// <summary>
        /// Target of every RaiseOn call and also the sender argument passed with it. Only the
        /// constructor assigns it, so one multicaster always reports to the same control.
        /// </summary>
        private AxVDraw parent;
        /// <summary>
        /// The parent is stored without a null check. A null parent does not fail here: it fails
        /// later, with a NullReferenceException at the Raise call of the first callback that
        /// arrives.
        /// </summary>
        public AxVDrawEventMulticaster(AxVDraw parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The incoming isreadonly seeds the event object, and the caller gets back whatever
        /// e.isreadonly reads after the Raise call. For example, if it comes in false and reads
        /// true afterwards, the caller's variable ends up true.
        /// </summary>
        public virtual void FilterReadOnlyProperty(string componentTypeName, string propertyName, ref bool isreadonly)
        {
            _DVdrawEvents_FilterReadOnlyPropertyEvent e = new _DVdrawEvents_FilterReadOnlyPropertyEvent(componentTypeName, propertyName, isreadonly);
            parent.RaiseOnFilterReadOnlyProperty(parent, e);
            // The write-back runs only after RaiseOnFilterReadOnlyProperty returns. If that call
            // throws, this assignment is skipped and the caller's variable keeps its incoming
            // value. The same holds for every ref write-back in this class.
            isreadonly = e.isreadonly;
        }

        /// <summary>
        /// Both the old and the new component/property name pairs go into the event object. Cancel
        /// is a bool here, as in SelectedObjectChange, whereas most action, job and drawing
        /// callbacks use a short.
        /// </summary>
        public virtual void SelectedGridItemChanged(string oldComponentTypeName, string oldPropertyName, string newComponentTypeName, string newPropertyName, ref bool cancel)
        {
            _DVdrawEvents_SelectedGridItemChangedEvent e = new _DVdrawEvents_SelectedGridItemChangedEvent(oldComponentTypeName, oldPropertyName, newComponentTypeName, newPropertyName, cancel);
            parent.RaiseOnSelectedGridItemChanged(parent, e);
            cancel = e.cancel;
        }

        /// <summary>
        /// The new object is passed through as an untyped object, and only the bool cancel flag
        /// flows back to the caller.
        /// </summary>
        public virtual void SelectedObjectChange(object newObject, ref bool cancel)
        {
            _DVdrawEvents_SelectedObjectChangeEvent e = new _DVdrawEvents_SelectedObjectChangeEvent(newObject, cancel);
            parent.RaiseOnSelectedObjectChange(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Cancel is a short that is passed in and read back unchanged in type. This class never
        /// tests or interprets its value; that is left to handlers and to the caller.
        /// </summary>
        public virtual void ActionMouseDown(string jobName, short button, short shift, double x, double y, ref short cancel)
        {
            _DVdrawEvents_ActionMouseDownEvent e = new _DVdrawEvents_ActionMouseDownEvent(jobName, button, shift, (double)x, (double)y, cancel);
            parent.RaiseOnActionMouseDown(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Same shape as ActionMouseDown but for keys: the key code and shift state are inputs
        /// only, and only cancel is returned.
        /// </summary>
        public virtual void ActionKeyDown(string jobName, short keyCode, short shift, ref short cancel)
        {
            _DVdrawEvents_ActionKeyDownEvent e = new _DVdrawEvents_ActionKeyDownEvent(jobName, keyCode, shift, cancel);
            parent.RaiseOnActionKeyDown(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// The key value is input only; cancel is the single value written back.
        /// </summary>
        public virtual void ActionKeyPress(string jobName, short keyAscii, ref short cancel)
        {
            _DVdrawEvents_ActionKeyPressEvent e = new _DVdrawEvents_ActionKeyPressEvent(jobName, keyAscii, cancel);
            parent.RaiseOnActionKeyPress(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// No ref parameters, so the notification is one-way. The document and mouse arguments are
        /// handed to the event object as received.
        /// </summary>
        public virtual void FigureMouseOver(VDrawI5.vdDocument sender, VDrawI5.vdFigureMouseEventArgs args)
        {
            _DVdrawEvents_FigureMouseOverEvent e = new _DVdrawEvents_FigureMouseOverEvent(sender, args);
            parent.RaiseOnFigureMouseOver(parent, e);
        }


        /// <summary>
        /// The wheel flags, delta and position are inputs; cancel is copied back after the Raise
        /// call.
        /// </summary>
        public virtual void MouseWheel(short flags, short delta, double xpos, double ypos, ref short cancel)
        {
            _DVdrawEvents_MouseWheelEvent e = new _DVdrawEvents_MouseWheelEvent(flags, delta, (double)xpos, (double)ypos, cancel);
            parent.RaiseOnMouseWheelEvent(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Indexes is a ref object, so whatever object e.indexes holds after the Raise call
        /// replaces the caller's reference. It is written back before cancel; both happen only if
        /// the Raise call returns normally.
        /// </summary>
        public virtual void MoveGripPointsAtEx(VDrawI5.vdFigure vdEntityObject, ref object indexes, double dx, double dy, double dz, ref short cancel)
        {
            _DVdrawEvents_MoveGripPointsAtExEvent e = new _DVdrawEvents_MoveGripPointsAtExEvent(vdEntityObject, indexes, (double)dx, (double)dy, (double)dz, cancel);
            parent.RaiseOnMoveGripPointsAtEx(parent, e);
            indexes = e.indexes;
            cancel = e.cancel;
        }
        /// <summary>
        /// The open/save flag, document and file name are inputs only; success is the single value
        /// returned to the caller.
        /// </summary>
        public virtual void NeedFileConvert(bool isOpen, VDrawI5.vdDocument documentObject, string fileName, ref bool success)
        {
            _DVdrawEvents_NeedFileConvertEvent e = new _DVdrawEvents_NeedFileConvertEvent(isOpen, documentObject, fileName, success);
            parent.RaiseOnNeedFileConvert(parent, e);
            success = e.success;
        }

        /// <summary>
        /// Both the file name and the return value are written back. A different string left in
        /// e.fileName replaces the caller's file name, together with whatever e.retvalue holds.
        /// </summary>
        public virtual void NoFileFind(ref string fileName, ref short retvalue)
        {
            _DVdrawEvents_NoFileFindEvent e = new _DVdrawEvents_NoFileFindEvent(fileName, retvalue);
            parent.RaiseOnNoFileFind(parent, e);
            fileName = e.fileName;
            retvalue = e.retvalue;
        }

        /// <summary>
        /// The URL string and cancel are both round-tripped, so the caller can receive a different
        /// URL as well as a cancel value.
        /// </summary>
        public virtual void OpenURL(ref string uRLname, ref short cancel)
        {
            _DVdrawEvents_OpenURLEvent e = new _DVdrawEvents_OpenURLEvent(uRLname, cancel);
            parent.RaiseOnOpenURL(parent, e);
            uRLname = e.uRLname;
            cancel = e.cancel;
        }


        /// <summary>
        /// The percent value is input only; only cancel comes back.
        /// </summary>
        public virtual void ProgressBarPercent(short percent, ref short cancel)
        {
            _DVdrawEvents_ProgressBarPercentEvent e = new _DVdrawEvents_ProgressBarPercentEvent(percent, cancel);
            parent.RaiseOnProgressBarPercent(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Carries no data, so a fresh plain EventArgs is created per call and nothing is returned.
        /// </summary>
        public virtual void ScreenPaint()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnScreenPaint(parent, e);
        }


        /// <summary>
        /// Both scroll offsets and cancel are round-tripped. For example, dx = 10 and dy = 0 go in;
        /// if e.dx reads 0 after the Raise call, the caller's dx becomes 0 as well.
        /// </summary>
        public virtual void ScrollView(ref double dx, ref double dy, ref short cancel)
        {
            _DVdrawEvents_ScrollViewEvent e = new _DVdrawEvents_ScrollViewEvent((double)dx, (double)dy, cancel);
            parent.RaiseOnScrollView(parent, e);
            dx = e.dx;
            dy = e.dy;
            cancel = e.cancel;
        }


        /// <summary>
        /// The new width and height are inputs only; cancel is copied back.
        /// </summary>
        public virtual void SizeWindow(short cx, short cy, ref short cancel)
        {
            _DVdrawEvents_SizeWindowEvent e = new _DVdrawEvents_SizeWindowEvent(cx, cy, cancel);
            parent.RaiseOnSizeWindow(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// The timer id is input only; cancel is copied back.
        /// </summary>
        public virtual void Timer(int timerid, ref short cancel)
        {
            _DVdrawEvents_TimerEvent e = new _DVdrawEvents_TimerEvent(timerid, cancel);
            parent.RaiseOnTimer(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Unlike the enter and over callbacks, dropEffect here is passed by value. Only cancel
        /// flows back, so any change to the drop effect in the event object is not returned to the
        /// caller.
        /// </summary>
        public virtual void VDDragDropEx(VDrawI5.vdDataObject dataObject, double xpos, double ypos, double zPos, VDrawI5.VdDropEffect dropEffect, ref short cancel)
        {
            _DVdrawEvents_VDDragDropExEvent e = new _DVdrawEvents_VDDragDropExEvent(dataObject, (double)xpos, (double)ypos, (double)zPos, dropEffect, cancel);
            parent.RaiseOnVDDragDropEx(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// DropEffect is a ref parameter here, so the value in e.dropEffect after the Raise call
        /// becomes the caller's drop effect, followed by cancel.
        /// </summary>
        public virtual void VDDragEnterEx(VDrawI5.vdDataObject dataObject, double xpos, double ypos, double zPos, ref VDrawI5.VdDropEffect dropEffect, ref short cancel)
        {
            _DVdrawEvents_VDDragEnterExEvent e = new _DVdrawEvents_VDDragEnterExEvent(dataObject, (double)xpos, (double)ypos, (double)zPos, dropEffect, cancel);
            parent.RaiseOnVDDragEnterEx(parent, e);
            dropEffect = e.dropEffect;
            cancel = e.cancel;
        }


        /// <summary>
        /// One-way notification carrying only the data object; nothing is written back.
        /// </summary>
        public virtual void VDDragLeaveEx(VDrawI5.vdDataObject dataObject)
        {
            _DVdrawEvents_VDDragLeaveExEvent e = new _DVdrawEvents_VDDragLeaveExEvent(dataObject);
            parent.RaiseOnVDDragLeaveEx(parent, e);
        }


        /// <summary>
        /// Same round trip as VDDragEnterEx: dropEffect and cancel are both copied back after the
        /// Raise call.
        /// </summary>
        public virtual void VDDragOverEx(VDrawI5.vdDataObject dataObject, double xpos, double ypos, double zPos, ref VDrawI5.VdDropEffect dropEffect, ref short cancel)
        {
            _DVdrawEvents_VDDragOverExEvent e = new _DVdrawEvents_VDDragOverExEvent(dataObject, (double)xpos, (double)ypos, (double)zPos, dropEffect, cancel);
            parent.RaiseOnVDDragOverEx(parent, e);
            dropEffect = e.dropEffect;
            cancel = e.cancel;
        }


        /// <summary>
        /// Carries no data, so a new plain EventArgs is raised and nothing is returned.
        /// </summary>
        public virtual void DblClick()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnDblClick(parent, e);
        }


        /// <summary>
        /// Only keyCode is a ref parameter, so it is the sole value copied back; shift is input
        /// only. It routes to RaiseOnKeyDownEvent rather than a RaiseOnKeyDown method.
        /// </summary>
        public virtual void KeyDown(ref short keyCode, short shift)
        {
            _DVdrawEvents_KeyDownEvent e = new _DVdrawEvents_KeyDownEvent(keyCode, shift);
            parent.RaiseOnKeyDownEvent(parent, e);
            keyCode = e.keyCode;
        }


        /// <summary>
        /// The key value is round-tripped through e.keyAscii, so the caller receives whatever
        /// character code the event object holds afterwards.
        /// </summary>
        public virtual void KeyPress(ref short keyAscii)
        {
            _DVdrawEvents_KeyPressEvent e = new _DVdrawEvents_KeyPressEvent(keyAscii);
            parent.RaiseOnKeyPressEvent(parent, e);
            keyAscii = e.keyAscii;
        }


        /// <summary>
        /// Mirrors KeyDown: keyCode comes back, and shift stays input only.
        /// </summary>
        public virtual void KeyUp(ref short keyCode, short shift)
        {
            _DVdrawEvents_KeyUpEvent e = new _DVdrawEvents_KeyUpEvent(keyCode, shift);
            parent.RaiseOnKeyUpEvent(parent, e);
            keyCode = e.keyCode;
        }


        /// <summary>
        /// The plain mouse callbacks, down, move and up, have no ref parameters, so they only
        /// notify and cannot return or cancel anything.
        /// </summary>
        public virtual void MouseDown(short button, short shift, double x, double y)
        {
            _DVdrawEvents_MouseDownEvent e = new _DVdrawEvents_MouseDownEvent(button, shift, (double)x, (double)y);
            parent.RaiseOnMouseDownEvent(parent, e);
        }


        public virtual void MouseMove(short button, short shift, double x, double y)
        {
            _DVdrawEvents_MouseMoveEvent e = new _DVdrawEvents_MouseMoveEvent(button, shift, (double)x, (double)y);
            parent.RaiseOnMouseMoveEvent(parent, e);
        }


        public virtual void MouseUp(short button, short shift, double x, double y)
        {
            _DVdrawEvents_MouseUpEvent e = new _DVdrawEvents_MouseUpEvent(button, shift, (double)x, (double)y);
            parent.RaiseOnMouseUpEvent(parent, e);
        }

        /// <summary>
        /// The Ex mouse variants use their own event-args types and Raise methods, separate from
        /// the plain MouseDown/MouseMove/MouseUp path, and are likewise one-way.
        /// </summary>
        public virtual void MouseDownEx(short button, short shift, double x, double y)
        {
            _DVdrawEvents_MouseDownExEvent e = new _DVdrawEvents_MouseDownExEvent(button, shift, (double)x, (double)y);
            parent.RaiseOnMouseDownEx(parent, e);
        }


        public virtual void MouseMoveEx(short button, short shift, double x, double y)
        {
            _DVdrawEvents_MouseMoveExEvent e = new _DVdrawEvents_MouseMoveExEvent(button, shift, (double)x, (double)y);
            parent.RaiseOnMouseMoveEx(parent, e);
        }


        public virtual void MouseUpEx(short button, short shift, double x, double y)
        {
            _DVdrawEvents_MouseUpExEvent e = new _DVdrawEvents_MouseUpExEvent(button, shift, (double)x, (double)y);
            parent.RaiseOnMouseUpEx(parent, e);
        }


        /// <summary>
        /// Same parameter shape as ActionMouseDown, but it has its own event-args type and Raise
        /// method, so handlers for the two are attached separately.
        /// </summary>
        public virtual void JobMouseDown(string jobName, short button, short shift, double x, double y, ref short cancel)
        {
            _DVdrawEvents_JobMouseDownEvent e = new _DVdrawEvents_JobMouseDownEvent(jobName, button, shift, (double)x, (double)y, cancel);
            parent.RaiseOnJobMouseDown(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Mirrors ActionKeyDown for the job path; only cancel is written back.
        /// </summary>
        public virtual void JobKeyDown(string jobName, short keyCode, short shift, ref short cancel)
        {
            _DVdrawEvents_JobKeyDownEvent e = new _DVdrawEvents_JobKeyDownEvent(jobName, keyCode, shift, cancel);
            parent.RaiseOnJobKeyDown(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Mirrors ActionKeyPress for the job path; only cancel is written back.
        /// </summary>
        public virtual void JobKeyPress(string jobName, short keyAscii, ref short cancel)
        {
            _DVdrawEvents_JobKeyPressEvent e = new _DVdrawEvents_JobKeyPressEvent(jobName, keyAscii, cancel);
            parent.RaiseOnJobKeyPress(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Only the job name goes in and only cancel comes back.
        /// </summary>
        public virtual void JobLoop(string jobName, ref short cancel)
        {
            _DVdrawEvents_JobLoopEvent e = new _DVdrawEvents_JobLoopEvent(jobName, cancel);
            parent.RaiseOnJobLoop(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// OldValue is a ref object, so the caller's reference is replaced by whatever e.oldValue
        /// holds after the Raise call.
        /// </summary>
        public virtual void PropertyValueChanged(string propertyName, ref object oldValue)
        {
            _DVdrawEvents_PropertyValueChangedEvent e = new _DVdrawEvents_PropertyValueChangedEvent(propertyName, oldValue);
            parent.RaiseOnPropertyValueChanged(parent, e);
            oldValue = e.oldValue;
        }


        /// <summary>
        /// The command id is input only; this is a notification with no return path.
        /// </summary>
        public virtual void CommandId(int cmdid)
        {
            _DVdrawEvents_CommandIdEvent e = new _DVdrawEvents_CommandIdEvent(cmdid);
            parent.RaiseOnCommandId(parent, e);
        }


        /// <summary>
        /// The command name and the isDefaultImplemented flag are inputs; success is the only value
        /// returned.
        /// </summary>
        public virtual void CommandLineExecute(string commandname, bool isDefaultImplemented, ref bool success)
        {
            _DVdrawEvents_CommandLineExecuteEvent e = new _DVdrawEvents_CommandLineExecuteEvent(commandname, isDefaultImplemented, success);
            parent.RaiseOnCommandLineExecute(parent, e);
            success = e.success;
        }


        /// <summary>
        /// Counterpart of FilterReadOnlyProperty: the incoming isvisible seeds the event object and
        /// is read back from e.isvisible after the Raise call.
        /// </summary>
        public virtual void FilterVisibilityProperty(string componentTypeName, string propertyName, ref bool isvisible)
        {
            _DVdrawEvents_FilterVisibilityPropertyEvent e = new _DVdrawEvents_FilterVisibilityPropertyEvent(componentTypeName, propertyName, isvisible);
            parent.RaiseOnFilterVisibilityProperty(parent, e);
            isvisible = e.isvisible;
        }


        /// <summary>
        /// The pre-add callback can return a cancel value, whereas AfterAddEntity below has no ref
        /// parameter and can only notify.
        /// </summary>
        public virtual void AddEntity(VDrawI5.vdPrimary entity, ref short cancel)
        {
            _DVdrawEvents_AddEntityEvent e = new _DVdrawEvents_AddEntityEvent(entity, cancel);
            parent.RaiseOnAddEntity(parent, e);
            cancel = e.cancel;
        }


        public virtual void AfterAddEntity(VDrawI5.vdPrimary entity)
        {
            _DVdrawEvents_AfterAddEntityEvent e = new _DVdrawEvents_AfterAddEntityEvent(entity);
            parent.RaiseOnAfterAddEntity(parent, e);
        }


        /// <summary>
        /// One-way after-the-fact notice carrying the figure and the modification type string.
        /// </summary>
        public virtual void AfterModify(VDrawI5.vdPrimary figure, string modificationType)
        {
            _DVdrawEvents_AfterModifyEvent e = new _DVdrawEvents_AfterModifyEvent(figure, modificationType);
            parent.RaiseOnAfterModify(parent, e);
        }


        /// <summary>
        /// Plain EventArgs notification; BeforeOpenDocument below is its counterpart and is equally
        /// one-way.
        /// </summary>
        public virtual void AfterOpenDocument()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnAfterOpenDocument(parent, e);
        }


        /// <summary>
        /// Three values are written back in order: newValue, exValue, then cancel. Both value
        /// parameters are ref object, so their references are replaced by those held in the event
        /// object.
        /// </summary>
        public virtual void BeforeModify(VDrawI5.vdPrimary figure, string modificationType, ref object newValue, ref object exValue, ref short cancel)
        {
            _DVdrawEvents_BeforeModifyEvent e = new _DVdrawEvents_BeforeModifyEvent(figure, modificationType, newValue, exValue, cancel);
            parent.RaiseOnBeforeModify(parent, e);
            newValue = e.newValue;
            exValue = e.exValue;
            cancel = e.cancel;
        }


        public virtual void BeforeOpenDocument()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnBeforeOpenDocument(parent, e);
        }


        /// <summary>
        /// The coordinate type and x, y, z are inputs; the caller gets back whatever string
        /// e.newString holds after the Raise call.
        /// </summary>
        public virtual void ChangeCoord(short stype, double x, double y, double z, ref string newString)
        {
            _DVdrawEvents_ChangeCoordEvent e = new _DVdrawEvents_ChangeCoordEvent(stype, (double)x, (double)y, (double)z, newString);
            parent.RaiseOnChangeCoord(parent, e);
            newString = e.newString;
        }


        /// <summary>
        /// The render object and both points are passed through; only cancel comes back.
        /// </summary>
        public virtual void CommandActionDraw(VDrawI5.vdRender render, string actionType, VDrawI5.vdxyz referencePoint, VDrawI5.vdxyz currentPoint, ref short cancel)
        {
            _DVdrawEvents_CommandActionDrawEvent e = new _DVdrawEvents_CommandActionDrawEvent(render, actionType, referencePoint, currentPoint, cancel);
            parent.RaiseOnCommandActionDraw(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// One-way notification with the two position values.
        /// </summary>
        public virtual void CoordMouseMove(double xpos, double ypos)
        {
            _DVdrawEvents_CoordMouseMoveEvent e = new _DVdrawEvents_CoordMouseMoveEvent((double)xpos, (double)ypos);
            parent.RaiseOnCoordMouseMove(parent, e);
        }


        /// <summary>
        /// Plain EventArgs notification routed to RaiseOnCreateControlEvent.
        /// </summary>
        public virtual void CreateControl()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnCreateControlEvent(parent, e);
        }


        /// <summary>
        /// The length is input only, and dimText is round-tripped. For example, with length 12.5
        /// and dimText "12.5", the caller receives whatever e.dimText holds after the Raise call,
        /// which may be a different string.
        /// </summary>
        public virtual void DefaultDimTxt(double length, ref string dimText)
        {
            _DVdrawEvents_DefaultDimTxtEvent e = new _DVdrawEvents_DefaultDimTxtEvent((double)length, dimText);
            parent.RaiseOnDefaultDimTxt(parent, e);
            dimText = e.dimText;
        }


        /// <summary>
        /// The render object is passed in, and cancel is the only value returned.
        /// </summary>
        public virtual void Draw(VDrawI5.vdRender render, ref short cancel)
        {
            _DVdrawEvents_DrawEvent e = new _DVdrawEvents_DrawEvent(render, cancel);
            parent.RaiseOnDraw(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// No ref parameters, so this draw notification cannot cancel or return anything.
        /// </summary>
        public virtual void DrawAfter(VDrawI5.vdRender render)
        {
            _DVdrawEvents_DrawAfterEvent e = new _DVdrawEvents_DrawAfterEvent(render);
            parent.RaiseOnDrawAfter(parent, e);
        }


        /// <summary>
        /// One-way notification with the render object and the entity just drawn.
        /// </summary>
        public virtual void DrawAfterEntity(VDrawI5.vdRender render, VDrawI5.vdFigure vdEntityObject)
        {
            _DVdrawEvents_DrawAfterEntityEvent e = new _DVdrawEvents_DrawAfterEntityEvent(render, vdEntityObject);
            parent.RaiseOnDrawAfterEntity(parent, e);
        }


        /// <summary>
        /// Same shape as Draw: the render object goes in and cancel comes back.
        /// </summary>
        public virtual void DrawBackground(VDrawI5.vdRender render, ref short cancel)
        {
            _DVdrawEvents_DrawBackgroundEvent e = new _DVdrawEvents_DrawBackgroundEvent(render, cancel);
            parent.RaiseOnDrawBackground(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// The entity and render object are inputs; cancel is written back.
        /// </summary>
        public virtual void DrawGripsEx(VDrawI5.vdFigure vdEntityObject, VDrawI5.vdRender render, ref short cancel)
        {
            _DVdrawEvents_DrawGripsExEvent e = new _DVdrawEvents_DrawGripsExEvent(vdEntityObject, render, cancel);
            parent.RaiseOnDrawGripsEx(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// The osnap type is passed with the render object; only cancel comes back.
        /// </summary>
        public virtual void DrawOsnap(VDrawI5.vdRender render, VDrawI5.VdConstOsnap osnapType, ref short cancel)
        {
            _DVdrawEvents_DrawOsnapEvent e = new _DVdrawEvents_DrawOsnapEvent(render, osnapType, cancel);
            parent.RaiseOnDrawOsnap(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// Same render-plus-cancel shape as Draw, with its own event type.
        /// </summary>
        public virtual void DrawOverAll(VDrawI5.vdRender render, ref short cancel)
        {
            _DVdrawEvents_DrawOverAllEvent e = new _DVdrawEvents_DrawOverAllEvent(render, cancel);
            parent.RaiseOnDrawOverAll(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// The render object and entity go in; cancel is the single returned value.
        /// </summary>
        public virtual void EntityDraw(VDrawI5.vdRender render, VDrawI5.vdFigure vdEntityObject, ref short cancel)
        {
            _DVdrawEvents_EntityDrawEvent e = new _DVdrawEvents_EntityDrawEvent(render, vdEntityObject, cancel);
            parent.RaiseOnEntityDraw(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// The entity is input only; cancel is returned so the caller can act on it.
        /// </summary>
        public virtual void EraseEntity(VDrawI5.vdPrimary entity, ref short cancel)
        {
            _DVdrawEvents_EraseEntityEvent e = new _DVdrawEvents_EraseEntityEvent(entity, cancel);
            parent.RaiseOnEraseEntity(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// The job id and figure are inputs; cancel comes back.
        /// </summary>
        public virtual void FilterFigure(short jobId, VDrawI5.vdFigure figure, ref short cancel)
        {
            _DVdrawEvents_FilterFigureEvent e = new _DVdrawEvents_FilterFigureEvent(jobId, figure, cancel);
            parent.RaiseOnFilterFigure(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// All three coordinates are round-tripped. For example, (1, 2, 3) goes in; if the event
        /// object reads (1, 2, 0) afterwards, the caller's z becomes 0 and x and y are unchanged.
        /// </summary>
        public virtual void FilterPoint(ref double x, ref double y, ref double z)
        {
            _DVdrawEvents_FilterPointEvent e = new _DVdrawEvents_FilterPointEvent((double)x, (double)y, (double)z);
            parent.RaiseOnFilterPoint(parent, e);
            x = e.x;
            y = e.y;
            z = e.z;
        }


        /// <summary>
        /// The grips list is passed by value as an object reference, so only cancel is copied back
        /// through a ref parameter.
        /// </summary>
        public virtual void GetGripPoints(VDrawI5.vdFigure vdEntityObject, VDrawI5.vdxyzlist grips, ref short cancel)
        {
            _DVdrawEvents_GetGripPointsEvent e = new _DVdrawEvents_GetGripPointsEvent(vdEntityObject, grips, cancel);
            parent.RaiseOnGetGripPoints(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// The filter string is round-tripped: the caller's string is replaced by
        /// e.fileFilterFormats after the Raise call.
        /// </summary>
        public virtual void GetOpenFileFilterFormat(ref string fileFilterFormats)
        {
            _DVdrawEvents_GetOpenFileFilterFormatEvent e = new _DVdrawEvents_GetOpenFileFilterFormatEvent(fileFilterFormats);
            parent.RaiseOnGetOpenFileFilterFormat(parent, e);
            fileFilterFormats = e.fileFilterFormats;
        }


        /// <summary>
        /// All three ref values are written back in order: drawing name, password, then cancel.
        /// </summary>
        public virtual void GetPassword(ref string drawingName, ref string password, ref short cancel)
        {
            _DVdrawEvents_GetPasswordEvent e = new _DVdrawEvents_GetPasswordEvent(drawingName, password, cancel);
            parent.RaiseOnGetPassword(parent, e);
            drawingName = e.drawingName;
            password = e.password;
            cancel = e.cancel;
        }


        /// <summary>
        /// Save-side counterpart of GetOpenFileFilterFormat, with the same single-string round
        /// trip.
        /// </summary>
        public virtual void GetSaveFileFilterFormat(ref string fileFilterFormats)
        {
            _DVdrawEvents_GetSaveFileFilterFormatEvent e = new _DVdrawEvents_GetSaveFileFilterFormatEvent(fileFilterFormats);
            parent.RaiseOnGetSaveFileFilterFormat(parent, e);
            fileFilterFormats = e.fileFilterFormats;
        }


        /// <summary>
        /// Both the extension and the validity flag are round-tripped, so the caller may receive a
        /// different extension along with the bvalid result.
        /// </summary>
        public virtual void IsValidOpenFormat(ref string fileExtension, ref bool bvalid)
        {
            _DVdrawEvents_IsValidOpenFormatEvent e = new _DVdrawEvents_IsValidOpenFormatEvent(fileExtension, bvalid);
            parent.RaiseOnIsValidOpenFormat(parent, e);
            fileExtension = e.fileExtension;
            bvalid = e.bvalid;
        }


        /// <summary>
        /// One-way notification with the job name; JobError below follows the same shape.
        /// </summary>
        public virtual void JobEnd(string jobName)
        {
            _DVdrawEvents_JobEndEvent e = new _DVdrawEvents_JobEndEvent(jobName);
            parent.RaiseOnJobEnd(parent, e);
        }


        public virtual void JobError(string jobName)
        {
            _DVdrawEvents_JobErrorEvent e = new _DVdrawEvents_JobErrorEvent(jobName);
            parent.RaiseOnJobError(parent, e);
        }


        /// <summary>
        /// The prompt text is round-tripped, so the caller gets back the string left in
        /// e.promptText.
        /// </summary>
        public virtual void JobPrompt(ref string promptText)
        {
            _DVdrawEvents_JobPromptEvent e = new _DVdrawEvents_JobPromptEvent(promptText);
            parent.RaiseOnJobPrompt(parent, e);
            promptText = e.promptText;
        }


        /// <summary>
        /// Only the job name goes in; cancel is copied back after the Raise call.
        /// </summary>
        public virtual void JobStart(string jobName, ref short cancel)
        {
            _DVdrawEvents_JobStartEvent e = new _DVdrawEvents_JobStartEvent(jobName, cancel);
            parent.RaiseOnJobStart(parent, e);
            cancel = e.cancel;
        }


        /// <summary>
        /// One-way notification with the two position values; nothing is returned.
        /// </summary>
        public virtual void LeftMouseButtonDown(double xpos, double ypos)
        {
            _DVdrawEvents_LeftMouseButtonDownEvent e = new _DVdrawEvents_LeftMouseButtonDownEvent((double)xpos, (double)ypos);
            parent.RaiseOnLeftMouseButtonDown(parent, e);
        }
    }
    /// <summary>
    /// Handler signatures for the events above, each taking a sender and its matching event-args
    /// type. The multicaster always passes the parent AxVDraw instance as that sender.
    /// </summary>
    public delegate void _DVdrawEvents_ActionKeyDownEventHandler(object sender, _DVdrawEvents_ActionKeyDownEvent e);
    public delegate void _DVdrawEvents_ActionKeyPressEventHandler(object sender, _DVdrawEvents_ActionKeyPressEvent e);
    public delegate void _DVdrawEvents_ActionMouseDownEventHandler(object sender, _DVdrawEvents_ActionMouseDownEvent e);
    public delegate void _DVdrawEvents_AddEntityEventHandler(object sender, _DVdrawEvents_AddEntityEvent e);
    public delegate void _DVdrawEvents_AfterAddEntityEventHandler(object sender, _DVdrawEvents_AfterAddEntityEvent e);
    public delegate void _DVdrawEvents_AfterModifyEventHandler(object sender, _DVdrawEvents_AfterModifyEvent e);
    public delegate void _DVdrawEvents_BeforeModifyEventHandler(object sender, _DVdrawEvents_BeforeModifyEvent e);
    public delegate void _DVdrawEvents_ChangeCoordEventHandler(object sender, _DVdrawEvents_ChangeCoordEvent e);
    public delegate void _DVdrawEvents_CommandActionDrawEventHandler(object sender, _DVdrawEvents_CommandActionDrawEvent e);
    public delegate void _DVdrawEvents_CommandIdEventHandler(object sender, _DVdrawEvents_CommandIdEvent e);
    public delegate void _DVdrawEvents_CommandLineExecuteEventHandler(object sender, _DVdrawEvents_CommandLineExecuteEvent e);
    public delegate void _DVdrawEvents_CoordMouseMoveEventHandler(object sender, _DVdrawEvents_CoordMouseMoveEvent e);
    public delegate void _DVdrawEvents_DefaultDimTxtEventHandler(object sender, _DVdrawEvents_DefaultDimTxtEvent e);
    public delegate void _DVdrawEvents_DrawAfterEntityEventHandler(object sender, _DVdrawEvents_DrawAfterEntityEvent e);
    public delegate void _DVdrawEvents_DrawAfterEventHandler(object sender, _DVdrawEvents_DrawAfterEvent e);
    public delegate void _DVdrawEvents_DrawBackgroundEventHandler(object sender, _DVdrawEvents_DrawBackgroundEvent e);
    public delegate void _DVdrawEvents_DrawEventHandler(object sender, _DVdrawEvents_DrawEvent e);
    public delegate void _DVdrawEvents_DrawGripsExEventHandler(object sender, _DVdrawEvents_DrawGripsExEvent e);
    public delegate void _DVdrawEvents_DrawOsnapEventHandler(object sender, _DVdrawEvents_DrawOsnapEvent e);
    public delegate void _DVdrawEvents_DrawOverAllEventHandler(object sender, _DVdrawEvents_DrawOverAllEvent e);
    public delegate void _DVdrawEvents_EntityDrawEventHandler(object sender, _DVdrawEvents_EntityDrawEvent e);
    public delegate void _DVdrawEvents_EraseEntityEventHandler(object sender, _DVdrawEvents_EraseEntityEvent e);
    public delegate void _DVdrawEvents_FigureMouseOverEventHandler(object sender, _DVdrawEvents_FigureMouseOverEvent e);
    public delegate void _DVdrawEvents_FilterFigureEventHandler(object sender, _DVdrawEvents_FilterFigureEvent e);
    public delegate void _DVdrawEvents_FilterPointEventHandler(object sender, _DVdrawEvents_FilterPointEvent e);
    public delegate void _DVdrawEvents_FilterReadOnlyPropertyEventHandler(object sender, _DVdrawEvents_FilterReadOnlyPropertyEvent e);
    public delegate void _DVdrawEvents_FilterVisibilityPropertyEventHandler(object sender, _DVdrawEvents_FilterVisibilityPropertyEvent e);
    public delegate void _DVdrawEvents_GetGripPointsEventHandler(object sender, _DVdrawEvents_GetGripPointsEvent e);
    public delegate void _DVdrawEvents_GetOpenFileFilterFormatEventHandler(object sender, _DVdrawEvents_GetOpenFileFilterFormatEvent e);
    public delegate void _DVdrawEvents_GetPasswordEventHandler(object sender, _DVdrawEvents_GetPasswordEvent e);
    public delegate void _DVdrawEvents_GetSaveFileFilterFormatEventHandler(object sender, _DVdrawEvents_GetSaveFileFilterFormatEvent e);
    public delegate void _DVdrawEvents_IsValidOpenFormatEventHandler(object sender, _DVdrawEvents_IsValidOpenFormatEvent e);
    public delegate void _DVdrawEvents_JobEndEventHandler(object sender, _DVdrawEvents_JobEndEvent e);
    public delegate void _DVdrawEvents_JobErrorEventHandler(object sender, _DVdrawEvents_JobErrorEvent e);
    public delegate void _DVdrawEvents_JobKeyDownEventHandler(object sender, _DVdrawEvents_JobKeyDownEvent e);
    public delegate void _DVdrawEvents_JobKeyPressEventHandler(object sender, _DVdrawEvents_JobKeyPressEvent e);
    public delegate void _DVdrawEvents_JobLoopEventHandler(object sender, _DVdrawEvents_JobLoopEvent e);
    public delegate void _DVdrawEvents_JobMouseDownEventHandler(object sender, _DVdrawEvents_JobMouseDownEvent e);
    public delegate void _DVdrawEvents_JobPromptEventHandler(object sender, _DVdrawEvents_JobPromptEvent e);
    public delegate void _DVdrawEvents_JobStartEventHandler(object sender, _DVdrawEvents_JobStartEvent e);
    public delegate void _DVdrawEvents_KeyDownEventHandler(object sender, _DVdrawEvents_KeyDownEvent e);
    public delegate void _DVdrawEvents_KeyPressEventHandler(object sender, _DVdrawEvents_KeyPressEvent e);
    public delegate void _DVdrawEvents_KeyUpEventHandler(object sender, _DVdrawEvents_KeyUpEvent e);
    public delegate void _DVdrawEvents_LeftMouseButtonDownEventHandler(object sender, _DVdrawEvents_LeftMouseButtonDownEvent e);
    public delegate void _DVdrawEvents_MouseDownEventHandler(object sender, _DVdrawEvents_MouseDownEvent e);
    public delegate void _DVdrawEvents_MouseDownExEventHandler(object sender, _DVdrawEvents_MouseDownExEvent e);
    public delegate void _DVdrawEvents_MouseMoveEventHandler(object sender, _DVdrawEvents_MouseMoveEvent e);
    public delegate void _DVdrawEvents_MouseMoveExEventHandler(object sender, _DVdrawEvents_MouseMoveExEvent e);
    public delegate void _DVdrawEvents_MouseUpEventHandler(object sender, _DVdrawEvents_MouseUpEvent e);
    public delegate void _DVdrawEvents_MouseUpExEventHandler(object sender, _DVdrawEvents_MouseUpExEvent e);
    public delegate void _DVdrawEvents_MouseWheelEventHandler(object sender, _DVdrawEvents_MouseWheelEvent e);
    public delegate void _DVdrawEvents_MoveGripPointsAtExEventHandler(object sender, _DVdrawEvents_MoveGripPointsAtExEvent e);
    public delegate void _DVdrawEvents_NeedFileConvertEventHandler(object sender, _DVdrawEvents_NeedFileConvertEvent e);
    public delegate void _DVdrawEvents_NoFileFindEventHandler(object sender, _DVdrawEvents_NoFileFindEvent e);
    public delegate void _DVdrawEvents_OpenURLEventHandler(object sender, _DVdrawEvents_OpenURLEvent e);
    public delegate void _DVdrawEvents_ProgressBarPercentEventHandler(object sender, _DVdrawEvents_ProgressBarPercentEvent e);
    public delegate void _DVdrawEvents_PropertyValueChangedEventHandler(object sender, _DVdrawEvents_PropertyValueChangedEvent e);
    public delegate void _DVdrawEvents_ScrollViewEventHandler(object sender, _DVdrawEvents_ScrollViewEvent e);
    public delegate void _DVdrawEvents_SelectedGridItemChangedEventHandler(object sender, _DVdrawEvents_SelectedGridItemChangedEvent e);
    public delegate void _DVdrawEvents_SelectedObjectChangeEventHandler(object sender, _DVdrawEvents_SelectedObjectChangeEvent e);
    public delegate void _DVdrawEvents_SizeWindowEventHandler(object sender, _DVdrawEvents_SizeWindowEvent e);
    public delegate void _DVdrawEvents_TimerEventHandler(object sender, _DVdrawEvents_TimerEvent e);
    public delegate void _DVdrawEvents_VDDragDropExEventHandler(object sender, _DVdrawEvents_VDDragDropExEvent e);
    public delegate void _DVdrawEvents_VDDragEnterExEventHandler(object sender, _DVdrawEvents_VDDragEnterExEvent e);
    public delegate void _DVdrawEvents_VDDragLeaveExEventHandler(object sender, _DVdrawEvents_VDDragLeaveExEvent e);
    public delegate void _DVdrawEvents_VDDragOverExEventHandler(object sender, _DVdrawEvents_VDDragOverExEvent e);
}
