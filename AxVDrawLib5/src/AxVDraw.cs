#pragma warning disable 1591

namespace AxVDrawLib5
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    /// <summary>
    ///Represents the VDrawLib5.VDraw ActiveX control
    ///</summary>
    [DefaultEvent("CoordMouseMove")]
    [AxHost.Clsid("{50585480-e1f3-432a-a9d6-c694edc9a12d}")]
    [DesignTimeVisible(true)]
    public class AxVDraw : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Dispatch interface of the hosted COM object, set only by AttachInterfaces. Every
        /// property and method below tests it for null before touching it, so this field alone
        /// decides whether a member call reaches the control or throws
        /// InvalidActiveXStateException. Nothing in this class sets it back to null.
        /// </summary>
        private VDrawLib5._DVdraw ocx;
        
        /// <summary>
        /// Sink object built in CreateSink with a reference back to this host. It is the object
        /// registered on the control's _DVdrawEvents connection point. It is stored here but not
        /// read again by this class.
        /// </summary>
        private AxVDrawEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Live connection between the control's event source and the multicaster, created in
        /// CreateSink and disconnected in DetachSink. It stays null when CreateSink fails before
        /// the cookie's constructor returns.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        #region Events
        /// <summary>
        /// Backing delegates for the public events further down, one field per event. A field is
        /// null while nobody is subscribed, which is the case the RaiseOn methods test for. The add
        /// and remove accessors are the only code here that writes these fields.
        /// </summary>
        private _DVdrawEvents_FilterReadOnlyPropertyEventHandler FilterReadOnlyPropertyEvent;
        
        private _DVdrawEvents_SelectedGridItemChangedEventHandler SelectedGridItemChangedEvent;
        
        private _DVdrawEvents_SelectedObjectChangeEventHandler SelectedObjectChangeEvent;
        
        private _DVdrawEvents_ActionMouseDownEventHandler ActionMouseDownEvent;
        
        private _DVdrawEvents_ActionKeyDownEventHandler ActionKeyDownEvent;
        
        private _DVdrawEvents_ActionKeyPressEventHandler ActionKeyPressEvent;
        
        private _DVdrawEvents_FigureMouseOverEventHandler FigureMouseOverEvent;
        
        /// <summary>
        /// Backs the public MouseWheelEvent event. The doubled suffix follows from that event's
        /// name, which already ends in Event and so does not hide the MouseWheel event that AxHost
        /// inherits from Control.
        /// </summary>
        private _DVdrawEvents_MouseWheelEventHandler MouseWheelEventEvent;
        
        private _DVdrawEvents_MoveGripPointsAtExEventHandler MoveGripPointsAtExEvent;
        
        private _DVdrawEvents_NeedFileConvertEventHandler NeedFileConvertEvent;
        
        private _DVdrawEvents_NoFileFindEventHandler NoFileFindEvent;
        
        private _DVdrawEvents_OpenURLEventHandler OpenURLEvent;
        
        private _DVdrawEvents_ProgressBarPercentEventHandler ProgressBarPercentEvent;
        
        /// <summary>
        /// Uses plain System.EventHandler, so handlers receive only sender and EventArgs and no
        /// control-specific data. DblClick, AfterOpenDocument, BeforeOpenDocument and
        /// CreateControlEvent use the same delegate type; every other event here has its own
        /// handler type.
        /// </summary>
        private System.EventHandler ScreenPaintEvent;
        
        private _DVdrawEvents_ScrollViewEventHandler ScrollViewEvent;
        
        private _DVdrawEvents_SizeWindowEventHandler SizeWindowEvent;
        
        private _DVdrawEvents_TimerEventHandler TimerEvent;
        
        private _DVdrawEvents_VDDragDropExEventHandler VDDragDropExEvent;
        
        private _DVdrawEvents_VDDragEnterExEventHandler VDDragEnterExEvent;
        
        private _DVdrawEvents_VDDragLeaveExEventHandler VDDragLeaveExEvent;
        
        private _DVdrawEvents_VDDragOverExEventHandler VDDragOverExEvent;
        
        private System.EventHandler DblClickEvent;
        
        /// <summary>
        /// Backs KeyDownEvent. Like KeyPressEvent, KeyUpEvent, MouseDownEvent, MouseMoveEvent and
        /// MouseUpEvent, the public name ends in Event. A member named KeyDown would hide the
        /// inherited Control event of that name, so the two names remain separate.
        /// </summary>
        private _DVdrawEvents_KeyDownEventHandler KeyDownEventEvent;
        
        private _DVdrawEvents_KeyPressEventHandler KeyPressEventEvent;
        
        private _DVdrawEvents_KeyUpEventHandler KeyUpEventEvent;
        
        private _DVdrawEvents_MouseDownEventHandler MouseDownEventEvent;
        
        private _DVdrawEvents_MouseMoveEventHandler MouseMoveEventEvent;
        
        private _DVdrawEvents_MouseUpEventHandler MouseUpEventEvent;
        
        private _DVdrawEvents_MouseDownExEventHandler MouseDownExEvent;
        
        private _DVdrawEvents_MouseMoveExEventHandler MouseMoveExEvent;
        
        private _DVdrawEvents_MouseUpExEventHandler MouseUpExEvent;
        
        private _DVdrawEvents_JobMouseDownEventHandler JobMouseDownEvent;
        
        private _DVdrawEvents_JobKeyDownEventHandler JobKeyDownEvent;
        
        private _DVdrawEvents_JobKeyPressEventHandler JobKeyPressEvent;
        
        private _DVdrawEvents_JobLoopEventHandler JobLoopEvent;
        
        private _DVdrawEvents_PropertyValueChangedEventHandler PropertyValueChangedEvent;
        
        private _DVdrawEvents_CommandIdEventHandler CommandIdEvent;
        
        private _DVdrawEvents_CommandLineExecuteEventHandler CommandLineExecuteEvent;
        
        private _DVdrawEvents_FilterVisibilityPropertyEventHandler FilterVisibilityPropertyEvent;
        
        private _DVdrawEvents_AddEntityEventHandler AddEntityEvent;
        
        private _DVdrawEvents_AfterAddEntityEventHandler AfterAddEntityEvent;
        
        private _DVdrawEvents_AfterModifyEventHandler AfterModifyEvent;
        
        private System.EventHandler AfterOpenDocumentEvent;
        
        private _DVdrawEvents_BeforeModifyEventHandler BeforeModifyEvent;
        
        private System.EventHandler BeforeOpenDocumentEvent;
        
        private _DVdrawEvents_ChangeCoordEventHandler ChangeCoordEvent;
        
        private _DVdrawEvents_CommandActionDrawEventHandler CommandActionDrawEvent;
        
        private _DVdrawEvents_CoordMouseMoveEventHandler CoordMouseMoveEvent;
        
        /// <summary>
        /// Backs CreateControlEvent. Its public name carries the Event suffix, so it does not
        /// collide with Control.CreateControl, a public method every Control already has.
        /// </summary>
        private System.EventHandler CreateControlEventEvent;
        
        private _DVdrawEvents_DefaultDimTxtEventHandler DefaultDimTxtEvent;
        
        private _DVdrawEvents_DrawEventHandler DrawEvent;
        
        private _DVdrawEvents_DrawAfterEventHandler DrawAfterEvent;
        
        private _DVdrawEvents_DrawAfterEntityEventHandler DrawAfterEntityEvent;
        
        private _DVdrawEvents_DrawBackgroundEventHandler DrawBackgroundEvent;
        
        private _DVdrawEvents_DrawGripsExEventHandler DrawGripsExEvent;
        
        private _DVdrawEvents_DrawOsnapEventHandler DrawOsnapEvent;
        
        private _DVdrawEvents_DrawOverAllEventHandler DrawOverAllEvent;
        
        private _DVdrawEvents_EntityDrawEventHandler EntityDrawEvent;
        
        private _DVdrawEvents_EraseEntityEventHandler EraseEntityEvent;
        
        private _DVdrawEvents_FilterFigureEventHandler FilterFigureEvent;
        
        private _DVdrawEvents_FilterPointEventHandler FilterPointEvent;
        
        private _DVdrawEvents_GetGripPointsEventHandler GetGripPointsEvent;
        
        private _DVdrawEvents_GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormatEvent;
        
        private _DVdrawEvents_GetPasswordEventHandler GetPasswordEvent;
        
        private _DVdrawEvents_GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormatEvent;
        
        private _DVdrawEvents_IsValidOpenFormatEventHandler IsValidOpenFormatEvent;
        
        private _DVdrawEvents_JobEndEventHandler JobEndEvent;
        
        private _DVdrawEvents_JobErrorEventHandler JobErrorEvent;
        
        private _DVdrawEvents_JobPromptEventHandler JobPromptEvent;
        
        private _DVdrawEvents_JobStartEventHandler JobStartEvent;
        
        private _DVdrawEvents_LeftMouseButtonDownEventHandler LeftMouseButtonDownEvent;
        #endregion
        
        /// <summary>
        /// Passes the control's class id as a string to AxHost, which uses it to create the COM
        /// object when the control is instantiated. The value matches the GUID in the Clsid
        /// attribute on the class, and the two need to stay equal.
        /// </summary>
        public AxVDraw() : 
                base("50585480-e1f3-432a-a9d6-c694edc9a12d")
        {
            // Registers AboutBox as the delegate behind AxHost's ShowAboutBox, so a call there
            // ends up in the control's own about box. Before ocx is attached, that path throws
            // InvalidActiveXStateException from AboutBox.
            this.SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
        }
        
        #region Property Definitions
        /// <summary>
        /// Every property in this region has this shape. The getter and setter each check ocx and
        /// throw with the property name and PropertyGet or PropertySet; otherwise they read or
        /// write the member of the same name on the dispatch interface. Hidden serialization stops
        /// the Windows Forms designer from emitting a statement that sets the property in generated
        /// code. DispId is the dispatch id of the matching COM member.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(2)]
        public virtual short PickSize
        {
            get
            {
                // ocx is null until AttachInterfaces has succeeded, for example while the
                // underlying COM object has not been created yet. If the cast there failed, ocx
                // stays null for the life of this instance.
                if ((this.ocx == null))
                {
                    // The exception carries the property name and the access kind, so a caller can
                    // tell which member was touched too early and whether it was a read or a
                    // write.
                    throw new AxHost.InvalidActiveXStateException("PickSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Nothing is cached on the managed side. Each read is a fresh call into the
                // control, so two reads can differ if the control changed the value in between.
                return this.ocx.PickSize;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PickSize", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // No range check happens here. Any short reaches the control unchanged, and
                // accepting or rejecting it is left entirely to the COM side.
                this.ocx.PickSize = value;
            }
        }
        
        /// <summary>
        /// Same short pass-through as PickSize, under dispatch id 3. C# refuses an int literal
        /// above 32767 without a cast, and an explicit (short)40000 wraps to -25536 before the
        /// value ever reaches this setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(3)]
        public virtual short CrossSize
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CrossSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CrossSize;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CrossSize", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CrossSize = value;
            }
        }
        
        /// <summary>
        /// Typed as short, not bool, so the wrapper forwards any number from -32768 to 32767
        /// without mapping it. The meaning of each value is defined by the control alone.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4)]
        public virtual short ScrollBar
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ScrollBar", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ScrollBar;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ScrollBar", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ScrollBar = value;
            }
        }
        
        /// <summary>
        /// Boolean switch forwarded as is. The getter reports the control's current value rather
        /// than the last value set through this wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(5)]
        public virtual bool StatusBar
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBar", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.StatusBar;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBar", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.StatusBar = value;
            }
        }
        
        /// <summary>
        /// Strings travel to the COM member unchanged in both directions. A null string is handed
        /// on without any check in this wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6)]
        public virtual string PropFileName
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PropFileName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PropFileName;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PropFileName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The setter only assigns the string. Whether the control reads a file at this
                // point is not visible from the wrapper.
                this.ocx.PropFileName = value;
            }
        }
        
        /// <summary>
        /// Carried as an Int32, as the ComAliasName states, and hidden from the property grid by
        /// Browsable(false). Nothing here converts the value to or from IntPtr; it is passed as a
        /// plain int both ways.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(7)]
        [ComAliasName("System.Int32")]
        [Browsable(false)]
        public virtual int hWndView
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("hWndView", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Returns the control's int as is, so any arithmetic or conversion on it is up to
                // the caller.
                return this.ocx.hWndView;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("hWndView", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.hWndView = value;
            }
        }
        
        /// <summary>
        /// Object-typed members such as this one return the control's COM object through its
        /// interop interface type. Browsable(false) keeps the property out of the property grid.
        /// Hidden serialization also keeps the designer from emitting code for it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(9)]
        public virtual VDrawI5.vdDocument ActiveDocument
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ActiveDocument", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ActiveDocument;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ActiveDocument", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The given interface reference is handed straight to the control. The wrapper
                // keeps no copy, so later reads return whatever the control now holds.
                this.ocx.ActiveDocument = value;
            }
        }
        
        /// <summary>
        /// Declared before CommandAction although its dispatch id, 11, is higher than that
        /// property's 10. Calls are bound by DispId, not by the order of the source, so reordering
        /// members here changes nothing at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(11)]
        [Browsable(false)]
        public virtual VDrawI5.vdUtility Utility
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Utility", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Utility;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Utility", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Utility = value;
            }
        }
        
        /// <summary>
        /// Returns the control's command object through the VDrawI5 interface type. Like the other
        /// interface-typed properties, it is also settable, and the wrapper forwards the new
        /// reference without checking it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(10)]
        [Browsable(false)]
        public virtual VDrawI5.vdCommand CommandAction
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CommandAction", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CommandAction;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CommandAction", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CommandAction = value;
            }
        }
        
        /// <summary>
        /// Boolean forwarded without conversion. As with every setter here, calling it before
        /// AttachInterfaces throws rather than storing the value for later.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(12)]
        public virtual bool EnableProgressBar
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EnableProgressBar", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.EnableProgressBar;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EnableProgressBar", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.EnableProgressBar = value;
            }
        }
        
        /// <summary>
        /// The StatusBarOption flags Grid, Ortho and Osnap here, and Snap further down, are
        /// separate bools under separate dispatch ids. Setting one sends only that single value to
        /// the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(14)]
        public virtual bool StatusBarOptionGrid
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarOptionGrid", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.StatusBarOptionGrid;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarOptionGrid", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.StatusBarOptionGrid = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(15)]
        public virtual bool StatusBarOptionOrtho
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarOptionOrtho", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.StatusBarOptionOrtho;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarOptionOrtho", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.StatusBarOptionOrtho = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(16)]
        public virtual bool StatusBarOptionOsnap
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarOptionOsnap", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.StatusBarOptionOsnap;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarOptionOsnap", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.StatusBarOptionOsnap = value;
            }
        }
        
        /// <summary>
        /// The value is a VDrawI5.VdConstMouse enum member, passed through unchanged. A cast
        /// integer that names no member of that enum still compiles and is forwarded as it is.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(17)]
        public virtual VDrawI5.VdConstMouse MousePointer
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MousePointer", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MousePointer;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MousePointer", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.MousePointer = value;
            }
        }
        
        /// <summary>
        /// The only Image-typed property here. It converts between System.Drawing.Image and the
        /// control's OLE picture with AxHost's static helpers, where the other members pass values
        /// straight through.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(19)]
        [ComAliasName("stdole.StdPicture")]
        public virtual Image MouseIcon
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MouseIcon", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // AxHost.GetPictureFromIPicture turns the OLE picture object the control returns
                // into a System.Drawing.Image for the caller.
                return AxHost.GetPictureFromIPicture(this.ocx.MouseIcon);
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MouseIcon", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // AxHost.GetIPictureFromPicture builds an OLE picture from the Image. The cast to
                // stdole.StdPicture matches the type the dispatch interface declares, and an
                // object that does not support it raises InvalidCastException here.
                this.ocx.MouseIcon = ((stdole.StdPicture)(AxHost.GetIPictureFromPicture(value)));
            }
        }
        
        /// <summary>
        /// Boolean pass-through. Nothing in this wrapper records undo state; the setting lives
        /// entirely in the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(20)]
        public virtual bool UndoMode
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("UndoMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.UndoMode;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("UndoMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.UndoMode = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(21)]
        public virtual string LicVAL
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("LicVAL", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.LicVAL;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("LicVAL", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.LicVAL = value;
            }
        }
        
        /// <summary>
        /// Short forwarded unchanged. Negative values or zero are not filtered here, so whatever
        /// the control does with them is the only rule.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(22)]
        public virtual short GripSize
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("GripSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.GripSize;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("GripSize", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.GripSize = value;
            }
        }
        
        /// <summary>
        /// The color travels as a string, not as a System.Drawing.Color. Its format is whatever the
        /// control parses, and the wrapper does no conversion or validation. OSnapColor,
        /// RubberBandColor, CursorColor and RulerBackColor follow the same pattern.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(23)]
        public virtual string GripColor
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("GripColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.GripColor;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("GripColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.GripColor = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(24)]
        public virtual bool StatusBarOptionSnap
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarOptionSnap", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.StatusBarOptionSnap;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarOptionSnap", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.StatusBarOptionSnap = value;
            }
        }
        
        /// <summary>
        /// A string value, forwarded without parsing. The wrapper does not check it against any
        /// list of code pages.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(25)]
        public virtual string DwgCodePage
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DwgCodePage", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DwgCodePage;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DwgCodePage", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DwgCodePage = value;
            }
        }
        
        /// <summary>
        /// Font-typed counterpart of MouseIcon. It converts between System.Drawing.Font and the OLE
        /// font object the dispatch interface uses, under dispatch id 28.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(28)]
        [ComAliasName("stdole.StdFont")]
        public virtual Font AltTTFFont
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AltTTFFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // AxHost.GetFontFromIFont builds a managed Font from the control's OLE font.
                return AxHost.GetFontFromIFont(this.ocx.AltTTFFont);
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AltTTFFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // AxHost.GetIFontFromFont produces the OLE font, which is cast to stdole.StdFont
                // because the dispatch interface declares that type.
                this.ocx.AltTTFFont = ((stdole.StdFont)(AxHost.GetIFontFromFont(value)));
            }
        }
        
        /// <summary>
        /// String pass-through with no interpretation on the managed side.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(29)]
        public virtual string VdrawRes
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("VdrawRes", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.VdrawRes;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("VdrawRes", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.VdrawRes = value;
            }
        }
        
        /// <summary>
        /// Plain int forwarded both ways. Any bit or range meaning belongs to the control, since
        /// the wrapper neither masks nor checks the value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(30)]
        public virtual int ActionValidates
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ActionValidates", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ActionValidates;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ActionValidates", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ActionValidates = value;
            }
        }
        
        /// <summary>
        /// VDrawI5.VdConstPenCaps value passed through. As with the other enum-typed properties,
        /// the enum type is the only restriction the compiler applies.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(31)]
        public virtual VDrawI5.VdConstPenCaps PenCaps
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PenCaps", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PenCaps;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PenCaps", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PenCaps = value;
            }
        }
        
        /// <summary>
        /// Int forwarded unchanged, including zero or negative values. Nothing here clamps it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(32)]
        public virtual int CurveResolution
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CurveResolution", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CurveResolution;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CurveResolution", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CurveResolution = value;
            }
        }
        
        /// <summary>
        /// Boolean pass-through under dispatch id 34. EnableURLs below follows the same pattern
        /// under id 35.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(34)]
        public virtual bool EnableToolTips
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EnableToolTips", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.EnableToolTips;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EnableToolTips", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.EnableToolTips = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(35)]
        public virtual bool EnableURLs
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EnableURLs", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.EnableURLs;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EnableURLs", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.EnableURLs = value;
            }
        }
        
        /// <summary>
        /// Dispatch ids are sparse: this property jumps from 35 to 1300, and later ones reach the
        /// 6000s. The id, not the position, binds each property to its COM member.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(1300)]
        public virtual string OSnapColor
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("OSnapColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.OSnapColor;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("OSnapColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.OSnapColor = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(1301)]
        public virtual short OSnapSize
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("OSnapSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.OSnapSize;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("OSnapSize", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.OSnapSize = value;
            }
        }
        
        /// <summary>
        /// Int pass-through under dispatch id 4005. The wrapper attaches no unit or limit to it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4005)]
        public virtual int IMGSaveSize
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IMGSaveSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IMGSaveSize;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IMGSaveSize", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IMGSaveSize = value;
            }
        }
        
        /// <summary>
        /// Typed as VDrawI5.VdConstUCSIcon, so callers pass an enum member rather than a bool, even
        /// though the name reads like a switch.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4006)]
        public virtual VDrawI5.VdConstUCSIcon ShowWCSAxis
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ShowWCSAxis", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ShowWCSAxis;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ShowWCSAxis", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ShowWCSAxis = value;
            }
        }
        
        /// <summary>
        /// Settable like the other properties. The wrapper forwards writes to the control and does
        /// not refuse them, even though the getter reports a version string.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4007)]
        public virtual string Version
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Version", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Version;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Version", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Version = value;
            }
        }
        
        /// <summary>
        /// Same VDrawI5.vdRender type as ScreenRender further down, but a different dispatch id
        /// (4018 against 4092). The two properties are separate COM members and may hold different
        /// objects.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(4018)]
        public virtual VDrawI5.vdRender Render
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Render", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Render;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Render", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Render = value;
            }
        }
        
        /// <summary>
        /// Typed object because the COM member takes and returns a variant. The shape of the value
        /// is defined by the control, and the wrapper neither builds nor unpacks it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4097)]
        public virtual object CursorPos
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CursorPos", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CursorPos;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CursorPos", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CursorPos = value;
            }
        }
        
        /// <summary>
        /// Interface-typed and hidden from the property grid. Reads return the control's actions
        /// object, and writes replace it with the given reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(4098)]
        public virtual VDrawI5.vdActions Actions
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Actions", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Actions;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Actions", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Actions = value;
            }
        }
        
        /// <summary>
        /// Second vdRender-typed property; see Render for how the two differ by dispatch id.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(4092)]
        public virtual VDrawI5.vdRender ScreenRender
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ScreenRender", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ScreenRender;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ScreenRender", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ScreenRender = value;
            }
        }
        
        /// <summary>
        /// The lowercase name matches the dispatch interface member it forwards to. C# is
        /// case-sensitive, so it would not clash with any member spelled Palette.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(4095)]
        public virtual VDrawI5.vdPalette palette
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("palette", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.palette;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("palette", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.palette = value;
            }
        }
        
        /// <summary>
        /// A string that sits alongside the Image-typed MouseIcon. This one is forwarded as plain
        /// text with no picture conversion.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4119)]
        public virtual string MouseIconFile
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MouseIconFile", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MouseIconFile;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("MouseIconFile", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.MouseIconFile = value;
            }
        }
        
        /// <summary>
        /// Int pass-through. The all-caps name is kept exactly as the COM member spells it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4036)]
        public virtual int SBSTYLE
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SBSTYLE", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SBSTYLE;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SBSTYLE", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SBSTYLE = value;
            }
        }
        
        /// <summary>
        /// An int, not a Windows Forms BorderStyle enum. Control has no BorderStyle member, so this
        /// property hides nothing inherited and simply forwards the number.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4042)]
        public virtual int BorderStyle
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BorderStyle;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BorderStyle = value;
            }
        }
        
        /// <summary>
        /// Boolean pass-through. The wrapper performs no file operations itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(5037)]
        public virtual bool BackupOnSave
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BackupOnSave", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BackupOnSave;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("BackupOnSave", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BackupOnSave = value;
            }
        }
        
        /// <summary>
        /// Color strings like GripColor: forwarded verbatim, parsed only by the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(5063)]
        public virtual string RubberBandColor
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RubberBandColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RubberBandColor;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RubberBandColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RubberBandColor = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(5064)]
        public virtual string CursorColor
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CursorColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CursorColor;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CursorColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CursorColor = value;
            }
        }
        
        /// <summary>
        /// A bool property, unlike the FreezeDrawEvents and FreezeEntityEvents methods further
        /// down, which take a short. Each reaches a different COM member.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(5118)]
        public virtual bool FreezeDrawEntityEvents
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("FreezeDrawEntityEvents", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.FreezeDrawEntityEvents;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("FreezeDrawEntityEvents", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FreezeDrawEntityEvents = value;
            }
        }
        
        /// <summary>
        /// StatusBarPaper, StatusBarMenu, EnableAutoGripOn and DisplayFrames use dispatch ids 6103
        /// down to 6100 in descending source order. The order has no effect on binding.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6103)]
        public virtual bool StatusBarPaper
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarPaper", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.StatusBarPaper;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarPaper", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.StatusBarPaper = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6102)]
        public virtual bool StatusBarMenu
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarMenu", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.StatusBarMenu;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("StatusBarMenu", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.StatusBarMenu = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6101)]
        public virtual bool EnableAutoGripOn
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EnableAutoGripOn", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.EnableAutoGripOn;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("EnableAutoGripOn", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.EnableAutoGripOn = value;
            }
        }
        
        /// <summary>
        /// The value type is VDrawLib5.FrameDisplay from the control's own library, not from
        /// VDrawI5 like the other enum-typed properties.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6100)]
        public virtual VDrawLib5.FrameDisplay DisplayFrames
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DisplayFrames", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DisplayFrames;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DisplayFrames", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DisplayFrames = value;
            }
        }
        
        /// <summary>
        /// Interface-typed and hidden from the property grid. The wrapper passes the
        /// VDrawI5.vdDataObject reference through without touching the Windows clipboard itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DispId(6011)]
        public virtual VDrawI5.vdDataObject ClipboardDataObject
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ClipboardDataObject", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ClipboardDataObject;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ClipboardDataObject", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ClipboardDataObject = value;
            }
        }
        
        /// <summary>
        /// Typed object, so any value can be assigned from C#. The control alone decides what kinds
        /// of object it accepts.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6105)]
        public virtual object Grid_SelectedObject
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Grid_SelectedObject", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Grid_SelectedObject;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Grid_SelectedObject", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Grid_SelectedObject = value;
            }
        }
        
        /// <summary>
        /// A string, not a System.Drawing.Font. Unlike AltTTFFont, no IFont conversion happens, and
        /// the text goes to the control as is.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6107)]
        public virtual string Grid_Font
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Grid_Font", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Grid_Font;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Grid_Font", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Grid_Font = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6108)]
        public virtual bool Grid_ReadOnly
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Grid_ReadOnly", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Grid_ReadOnly;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Grid_ReadOnly", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Grid_ReadOnly = value;
            }
        }
        
        /// <summary>
        /// The three RulerIs flags are independent bools under ids 6114 to 6116. Each setter sends
        /// only its own flag.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6114)]
        public virtual bool RulerIsVisible
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RulerIsVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RulerIsVisible;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RulerIsVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RulerIsVisible = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6115)]
        public virtual bool RulerIsInMillimeters
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RulerIsInMillimeters", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RulerIsInMillimeters;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RulerIsInMillimeters", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RulerIsInMillimeters = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6116)]
        public virtual bool RulerIsModelInPrinterPaper
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RulerIsModelInPrinterPaper", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RulerIsModelInPrinterPaper;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RulerIsModelInPrinterPaper", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RulerIsModelInPrinterPaper = value;
            }
        }
        
        /// <summary>
        /// Color string, forwarded verbatim like GripColor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6117)]
        public virtual string RulerBackColor
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RulerBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RulerBackColor;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RulerBackColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RulerBackColor = value;
            }
        }
        
        /// <summary>
        /// Boolean forwarded to the control. This wrapper does not itself change which events it
        /// raises based on the value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6118)]
        public virtual bool DisableMouseStockEvents
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DisableMouseStockEvents", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DisableMouseStockEvents;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("DisableMouseStockEvents", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DisableMouseStockEvents = value;
            }
        }
        
        /// <summary>
        /// Object-typed pass-through. The reference given is handed to the control as is, and reads
        /// return what the control holds.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6120)]
        public virtual object WrapperObject
        {
            get
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("WrapperObject", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.WrapperObject;
            }
            set
            {
                if ((this.ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("WrapperObject", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.WrapperObject = value;
            }
        }
        #endregion
        
        #region Event Delegates
        /// <summary>
        /// Every event in this region stores handlers in its private field through Delegate.Combine
        /// and Delegate.Remove. Combine on a null field yields just the new handler. Removing the
        /// last handler returns null, which is the state the RaiseOn null checks look for.
        /// </summary>
        public event _DVdrawEvents_FilterReadOnlyPropertyEventHandler FilterReadOnlyProperty
        {
            // Synchronized makes each accessor lock on this instance, so adds and removes on any
            // of these events are serialized against each other. The RaiseOn methods do not take
            // that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The cast back is needed because Delegate.Combine returns the base Delegate type.
                // Subscribing the same handler twice stores it twice, and it then runs twice for
                // each raise.
                this.FilterReadOnlyPropertyEvent = ((_DVdrawEvents_FilterReadOnlyPropertyEventHandler)(System.Delegate.Combine(this.FilterReadOnlyPropertyEvent, value)));
            }
            // Uses the same instance lock as add, so a remove cannot interleave with an add on
            // another thread.
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove takes out the last matching occurrence only. Removing a handler
                // that was never added leaves the field unchanged and does not throw.
                this.FilterReadOnlyPropertyEvent = ((_DVdrawEvents_FilterReadOnlyPropertyEventHandler)(System.Delegate.Remove(this.FilterReadOnlyPropertyEvent, value)));
            }
        }
        
        public event _DVdrawEvents_SelectedGridItemChangedEventHandler SelectedGridItemChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.SelectedGridItemChangedEvent = ((_DVdrawEvents_SelectedGridItemChangedEventHandler)(System.Delegate.Combine(this.SelectedGridItemChangedEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.SelectedGridItemChangedEvent = ((_DVdrawEvents_SelectedGridItemChangedEventHandler)(System.Delegate.Remove(this.SelectedGridItemChangedEvent, value)));
            }
        }
        
        public event _DVdrawEvents_SelectedObjectChangeEventHandler SelectedObjectChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.SelectedObjectChangeEvent = ((_DVdrawEvents_SelectedObjectChangeEventHandler)(System.Delegate.Combine(this.SelectedObjectChangeEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.SelectedObjectChangeEvent = ((_DVdrawEvents_SelectedObjectChangeEventHandler)(System.Delegate.Remove(this.SelectedObjectChangeEvent, value)));
            }
        }
        
        public event _DVdrawEvents_ActionMouseDownEventHandler ActionMouseDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ActionMouseDownEvent = ((_DVdrawEvents_ActionMouseDownEventHandler)(System.Delegate.Combine(this.ActionMouseDownEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ActionMouseDownEvent = ((_DVdrawEvents_ActionMouseDownEventHandler)(System.Delegate.Remove(this.ActionMouseDownEvent, value)));
            }
        }
        
        public event _DVdrawEvents_ActionKeyDownEventHandler ActionKeyDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ActionKeyDownEvent = ((_DVdrawEvents_ActionKeyDownEventHandler)(System.Delegate.Combine(this.ActionKeyDownEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ActionKeyDownEvent = ((_DVdrawEvents_ActionKeyDownEventHandler)(System.Delegate.Remove(this.ActionKeyDownEvent, value)));
            }
        }
        
        public event _DVdrawEvents_ActionKeyPressEventHandler ActionKeyPress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ActionKeyPressEvent = ((_DVdrawEvents_ActionKeyPressEventHandler)(System.Delegate.Combine(this.ActionKeyPressEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ActionKeyPressEvent = ((_DVdrawEvents_ActionKeyPressEventHandler)(System.Delegate.Remove(this.ActionKeyPressEvent, value)));
            }
        }
        
        public event _DVdrawEvents_FigureMouseOverEventHandler FigureMouseOver
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.FigureMouseOverEvent = ((_DVdrawEvents_FigureMouseOverEventHandler)(System.Delegate.Combine(this.FigureMouseOverEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.FigureMouseOverEvent = ((_DVdrawEvents_FigureMouseOverEventHandler)(System.Delegate.Remove(this.FigureMouseOverEvent, value)));
            }
        }
        
        /// <summary>
        /// The public name ends in Event so it does not hide the MouseWheel event inherited from
        /// Control. Handlers use the control's own delegate type rather than MouseEventHandler.
        /// </summary>
        public event _DVdrawEvents_MouseWheelEventHandler MouseWheelEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.MouseWheelEventEvent = ((_DVdrawEvents_MouseWheelEventHandler)(System.Delegate.Combine(this.MouseWheelEventEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.MouseWheelEventEvent = ((_DVdrawEvents_MouseWheelEventHandler)(System.Delegate.Remove(this.MouseWheelEventEvent, value)));
            }
        }
        
        public event _DVdrawEvents_MoveGripPointsAtExEventHandler MoveGripPointsAtEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.MoveGripPointsAtExEvent = ((_DVdrawEvents_MoveGripPointsAtExEventHandler)(System.Delegate.Combine(this.MoveGripPointsAtExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.MoveGripPointsAtExEvent = ((_DVdrawEvents_MoveGripPointsAtExEventHandler)(System.Delegate.Remove(this.MoveGripPointsAtExEvent, value)));
            }
        }
        
        public event _DVdrawEvents_NeedFileConvertEventHandler NeedFileConvert
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.NeedFileConvertEvent = ((_DVdrawEvents_NeedFileConvertEventHandler)(System.Delegate.Combine(this.NeedFileConvertEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.NeedFileConvertEvent = ((_DVdrawEvents_NeedFileConvertEventHandler)(System.Delegate.Remove(this.NeedFileConvertEvent, value)));
            }
        }
        
        public event _DVdrawEvents_NoFileFindEventHandler NoFileFind
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.NoFileFindEvent = ((_DVdrawEvents_NoFileFindEventHandler)(System.Delegate.Combine(this.NoFileFindEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.NoFileFindEvent = ((_DVdrawEvents_NoFileFindEventHandler)(System.Delegate.Remove(this.NoFileFindEvent, value)));
            }
        }
        
        public event _DVdrawEvents_OpenURLEventHandler OpenURL
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.OpenURLEvent = ((_DVdrawEvents_OpenURLEventHandler)(System.Delegate.Combine(this.OpenURLEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.OpenURLEvent = ((_DVdrawEvents_OpenURLEventHandler)(System.Delegate.Remove(this.OpenURLEvent, value)));
            }
        }
        
        public event _DVdrawEvents_ProgressBarPercentEventHandler ProgressBarPercent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ProgressBarPercentEvent = ((_DVdrawEvents_ProgressBarPercentEventHandler)(System.Delegate.Combine(this.ProgressBarPercentEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ProgressBarPercentEvent = ((_DVdrawEvents_ProgressBarPercentEventHandler)(System.Delegate.Remove(this.ProgressBarPercentEvent, value)));
            }
        }
        
        /// <summary>
        /// Handlers are plain System.EventHandler, so they get an EventArgs and no data about what
        /// was painted.
        /// </summary>
        public event System.EventHandler ScreenPaint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ScreenPaintEvent = ((System.EventHandler)(System.Delegate.Combine(this.ScreenPaintEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ScreenPaintEvent = ((System.EventHandler)(System.Delegate.Remove(this.ScreenPaintEvent, value)));
            }
        }
        
        public event _DVdrawEvents_ScrollViewEventHandler ScrollView
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ScrollViewEvent = ((_DVdrawEvents_ScrollViewEventHandler)(System.Delegate.Combine(this.ScrollViewEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ScrollViewEvent = ((_DVdrawEvents_ScrollViewEventHandler)(System.Delegate.Remove(this.ScrollViewEvent, value)));
            }
        }
        
        public event _DVdrawEvents_SizeWindowEventHandler SizeWindow
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.SizeWindowEvent = ((_DVdrawEvents_SizeWindowEventHandler)(System.Delegate.Combine(this.SizeWindowEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.SizeWindowEvent = ((_DVdrawEvents_SizeWindowEventHandler)(System.Delegate.Remove(this.SizeWindowEvent, value)));
            }
        }
        
        /// <summary>
        /// Event named Timer. Lookups of Timer as a type name still resolve to types, so it does
        /// not block use of the Windows Forms Timer class within this class.
        /// </summary>
        public event _DVdrawEvents_TimerEventHandler Timer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.TimerEvent = ((_DVdrawEvents_TimerEventHandler)(System.Delegate.Combine(this.TimerEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.TimerEvent = ((_DVdrawEvents_TimerEventHandler)(System.Delegate.Remove(this.TimerEvent, value)));
            }
        }
        
        public event _DVdrawEvents_VDDragDropExEventHandler VDDragDropEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.VDDragDropExEvent = ((_DVdrawEvents_VDDragDropExEventHandler)(System.Delegate.Combine(this.VDDragDropExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.VDDragDropExEvent = ((_DVdrawEvents_VDDragDropExEventHandler)(System.Delegate.Remove(this.VDDragDropExEvent, value)));
            }
        }
        
        public event _DVdrawEvents_VDDragEnterExEventHandler VDDragEnterEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.VDDragEnterExEvent = ((_DVdrawEvents_VDDragEnterExEventHandler)(System.Delegate.Combine(this.VDDragEnterExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.VDDragEnterExEvent = ((_DVdrawEvents_VDDragEnterExEventHandler)(System.Delegate.Remove(this.VDDragEnterExEvent, value)));
            }
        }
        
        public event _DVdrawEvents_VDDragLeaveExEventHandler VDDragLeaveEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.VDDragLeaveExEvent = ((_DVdrawEvents_VDDragLeaveExEventHandler)(System.Delegate.Combine(this.VDDragLeaveExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.VDDragLeaveExEvent = ((_DVdrawEvents_VDDragLeaveExEventHandler)(System.Delegate.Remove(this.VDDragLeaveExEvent, value)));
            }
        }
        
        public event _DVdrawEvents_VDDragOverExEventHandler VDDragOverEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.VDDragOverExEvent = ((_DVdrawEvents_VDDragOverExEventHandler)(System.Delegate.Combine(this.VDDragOverExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.VDDragOverExEvent = ((_DVdrawEvents_VDDragOverExEventHandler)(System.Delegate.Remove(this.VDDragOverExEvent, value)));
            }
        }
        
        /// <summary>
        /// Uses System.EventHandler, and its name differs from Control's DoubleClick event, so both
        /// exist on the same object side by side.
        /// </summary>
        public event System.EventHandler DblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DblClickEvent = ((System.EventHandler)(System.Delegate.Combine(this.DblClickEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DblClickEvent = ((System.EventHandler)(System.Delegate.Remove(this.DblClickEvent, value)));
            }
        }
        
        /// <summary>
        /// Suffixed with Event so it does not hide Control.KeyDown. Subscribing to KeyDown on this
        /// object attaches to the inherited Control event, not to this one.
        /// </summary>
        public event _DVdrawEvents_KeyDownEventHandler KeyDownEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.KeyDownEventEvent = ((_DVdrawEvents_KeyDownEventHandler)(System.Delegate.Combine(this.KeyDownEventEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.KeyDownEventEvent = ((_DVdrawEvents_KeyDownEventHandler)(System.Delegate.Remove(this.KeyDownEventEvent, value)));
            }
        }
        
        public event _DVdrawEvents_KeyPressEventHandler KeyPressEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.KeyPressEventEvent = ((_DVdrawEvents_KeyPressEventHandler)(System.Delegate.Combine(this.KeyPressEventEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.KeyPressEventEvent = ((_DVdrawEvents_KeyPressEventHandler)(System.Delegate.Remove(this.KeyPressEventEvent, value)));
            }
        }
        
        public event _DVdrawEvents_KeyUpEventHandler KeyUpEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.KeyUpEventEvent = ((_DVdrawEvents_KeyUpEventHandler)(System.Delegate.Combine(this.KeyUpEventEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.KeyUpEventEvent = ((_DVdrawEvents_KeyUpEventHandler)(System.Delegate.Remove(this.KeyUpEventEvent, value)));
            }
        }
        
        /// <summary>
        /// Same naming pattern as KeyDownEvent: MouseDown on this object means the inherited
        /// Control event, while this one is fed only through RaiseOnMouseDownEvent.
        /// </summary>
        public event _DVdrawEvents_MouseDownEventHandler MouseDownEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.MouseDownEventEvent = ((_DVdrawEvents_MouseDownEventHandler)(System.Delegate.Combine(this.MouseDownEventEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.MouseDownEventEvent = ((_DVdrawEvents_MouseDownEventHandler)(System.Delegate.Remove(this.MouseDownEventEvent, value)));
            }
        }
        
        public event _DVdrawEvents_MouseMoveEventHandler MouseMoveEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.MouseMoveEventEvent = ((_DVdrawEvents_MouseMoveEventHandler)(System.Delegate.Combine(this.MouseMoveEventEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.MouseMoveEventEvent = ((_DVdrawEvents_MouseMoveEventHandler)(System.Delegate.Remove(this.MouseMoveEventEvent, value)));
            }
        }
        
        public event _DVdrawEvents_MouseUpEventHandler MouseUpEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.MouseUpEventEvent = ((_DVdrawEvents_MouseUpEventHandler)(System.Delegate.Combine(this.MouseUpEventEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.MouseUpEventEvent = ((_DVdrawEvents_MouseUpEventHandler)(System.Delegate.Remove(this.MouseUpEventEvent, value)));
            }
        }
        
        public event _DVdrawEvents_MouseDownExEventHandler MouseDownEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.MouseDownExEvent = ((_DVdrawEvents_MouseDownExEventHandler)(System.Delegate.Combine(this.MouseDownExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.MouseDownExEvent = ((_DVdrawEvents_MouseDownExEventHandler)(System.Delegate.Remove(this.MouseDownExEvent, value)));
            }
        }
        
        public event _DVdrawEvents_MouseMoveExEventHandler MouseMoveEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.MouseMoveExEvent = ((_DVdrawEvents_MouseMoveExEventHandler)(System.Delegate.Combine(this.MouseMoveExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.MouseMoveExEvent = ((_DVdrawEvents_MouseMoveExEventHandler)(System.Delegate.Remove(this.MouseMoveExEvent, value)));
            }
        }
        
        public event _DVdrawEvents_MouseUpExEventHandler MouseUpEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.MouseUpExEvent = ((_DVdrawEvents_MouseUpExEventHandler)(System.Delegate.Combine(this.MouseUpExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.MouseUpExEvent = ((_DVdrawEvents_MouseUpExEventHandler)(System.Delegate.Remove(this.MouseUpExEvent, value)));
            }
        }
        
        public event _DVdrawEvents_JobMouseDownEventHandler JobMouseDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.JobMouseDownEvent = ((_DVdrawEvents_JobMouseDownEventHandler)(System.Delegate.Combine(this.JobMouseDownEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.JobMouseDownEvent = ((_DVdrawEvents_JobMouseDownEventHandler)(System.Delegate.Remove(this.JobMouseDownEvent, value)));
            }
        }
        
        public event _DVdrawEvents_JobKeyDownEventHandler JobKeyDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.JobKeyDownEvent = ((_DVdrawEvents_JobKeyDownEventHandler)(System.Delegate.Combine(this.JobKeyDownEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.JobKeyDownEvent = ((_DVdrawEvents_JobKeyDownEventHandler)(System.Delegate.Remove(this.JobKeyDownEvent, value)));
            }
        }
        
        public event _DVdrawEvents_JobKeyPressEventHandler JobKeyPress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.JobKeyPressEvent = ((_DVdrawEvents_JobKeyPressEventHandler)(System.Delegate.Combine(this.JobKeyPressEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.JobKeyPressEvent = ((_DVdrawEvents_JobKeyPressEventHandler)(System.Delegate.Remove(this.JobKeyPressEvent, value)));
            }
        }
        
        public event _DVdrawEvents_JobLoopEventHandler JobLoop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.JobLoopEvent = ((_DVdrawEvents_JobLoopEventHandler)(System.Delegate.Combine(this.JobLoopEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.JobLoopEvent = ((_DVdrawEvents_JobLoopEventHandler)(System.Delegate.Remove(this.JobLoopEvent, value)));
            }
        }
        
        public event _DVdrawEvents_PropertyValueChangedEventHandler PropertyValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.PropertyValueChangedEvent = ((_DVdrawEvents_PropertyValueChangedEventHandler)(System.Delegate.Combine(this.PropertyValueChangedEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.PropertyValueChangedEvent = ((_DVdrawEvents_PropertyValueChangedEventHandler)(System.Delegate.Remove(this.PropertyValueChangedEvent, value)));
            }
        }
        
        public event _DVdrawEvents_CommandIdEventHandler CommandId
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.CommandIdEvent = ((_DVdrawEvents_CommandIdEventHandler)(System.Delegate.Combine(this.CommandIdEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.CommandIdEvent = ((_DVdrawEvents_CommandIdEventHandler)(System.Delegate.Remove(this.CommandIdEvent, value)));
            }
        }
        
        public event _DVdrawEvents_CommandLineExecuteEventHandler CommandLineExecute
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.CommandLineExecuteEvent = ((_DVdrawEvents_CommandLineExecuteEventHandler)(System.Delegate.Combine(this.CommandLineExecuteEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.CommandLineExecuteEvent = ((_DVdrawEvents_CommandLineExecuteEventHandler)(System.Delegate.Remove(this.CommandLineExecuteEvent, value)));
            }
        }
        
        public event _DVdrawEvents_FilterVisibilityPropertyEventHandler FilterVisibilityProperty
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.FilterVisibilityPropertyEvent = ((_DVdrawEvents_FilterVisibilityPropertyEventHandler)(System.Delegate.Combine(this.FilterVisibilityPropertyEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.FilterVisibilityPropertyEvent = ((_DVdrawEvents_FilterVisibilityPropertyEventHandler)(System.Delegate.Remove(this.FilterVisibilityPropertyEvent, value)));
            }
        }
        
        public event _DVdrawEvents_AddEntityEventHandler AddEntity
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.AddEntityEvent = ((_DVdrawEvents_AddEntityEventHandler)(System.Delegate.Combine(this.AddEntityEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.AddEntityEvent = ((_DVdrawEvents_AddEntityEventHandler)(System.Delegate.Remove(this.AddEntityEvent, value)));
            }
        }
        
        public event _DVdrawEvents_AfterAddEntityEventHandler AfterAddEntity
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.AfterAddEntityEvent = ((_DVdrawEvents_AfterAddEntityEventHandler)(System.Delegate.Combine(this.AfterAddEntityEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.AfterAddEntityEvent = ((_DVdrawEvents_AfterAddEntityEventHandler)(System.Delegate.Remove(this.AfterAddEntityEvent, value)));
            }
        }
        
        public event _DVdrawEvents_AfterModifyEventHandler AfterModify
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.AfterModifyEvent = ((_DVdrawEvents_AfterModifyEventHandler)(System.Delegate.Combine(this.AfterModifyEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.AfterModifyEvent = ((_DVdrawEvents_AfterModifyEventHandler)(System.Delegate.Remove(this.AfterModifyEvent, value)));
            }
        }
        
        public event System.EventHandler AfterOpenDocument
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.AfterOpenDocumentEvent = ((System.EventHandler)(System.Delegate.Combine(this.AfterOpenDocumentEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.AfterOpenDocumentEvent = ((System.EventHandler)(System.Delegate.Remove(this.AfterOpenDocumentEvent, value)));
            }
        }
        
        public event _DVdrawEvents_BeforeModifyEventHandler BeforeModify
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.BeforeModifyEvent = ((_DVdrawEvents_BeforeModifyEventHandler)(System.Delegate.Combine(this.BeforeModifyEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.BeforeModifyEvent = ((_DVdrawEvents_BeforeModifyEventHandler)(System.Delegate.Remove(this.BeforeModifyEvent, value)));
            }
        }
        
        public event System.EventHandler BeforeOpenDocument
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.BeforeOpenDocumentEvent = ((System.EventHandler)(System.Delegate.Combine(this.BeforeOpenDocumentEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.BeforeOpenDocumentEvent = ((System.EventHandler)(System.Delegate.Remove(this.BeforeOpenDocumentEvent, value)));
            }
        }
        
        public event _DVdrawEvents_ChangeCoordEventHandler ChangeCoord
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.ChangeCoordEvent = ((_DVdrawEvents_ChangeCoordEventHandler)(System.Delegate.Combine(this.ChangeCoordEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.ChangeCoordEvent = ((_DVdrawEvents_ChangeCoordEventHandler)(System.Delegate.Remove(this.ChangeCoordEvent, value)));
            }
        }
        
        public event _DVdrawEvents_CommandActionDrawEventHandler CommandActionDraw
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.CommandActionDrawEvent = ((_DVdrawEvents_CommandActionDrawEventHandler)(System.Delegate.Combine(this.CommandActionDrawEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.CommandActionDrawEvent = ((_DVdrawEvents_CommandActionDrawEventHandler)(System.Delegate.Remove(this.CommandActionDrawEvent, value)));
            }
        }
        
        /// <summary>
        /// This is the class's DefaultEvent, so double-clicking the control in the Windows Forms
        /// designer generates a handler for it.
        /// </summary>
        public event _DVdrawEvents_CoordMouseMoveEventHandler CoordMouseMove
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.CoordMouseMoveEvent = ((_DVdrawEvents_CoordMouseMoveEventHandler)(System.Delegate.Combine(this.CoordMouseMoveEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.CoordMouseMoveEvent = ((_DVdrawEvents_CoordMouseMoveEventHandler)(System.Delegate.Remove(this.CoordMouseMoveEvent, value)));
            }
        }
        
        /// <summary>
        /// The Event suffix keeps the name apart from Control.CreateControl, which is a method, and
        /// a member of the same name would hide it.
        /// </summary>
        public event System.EventHandler CreateControlEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.CreateControlEventEvent = ((System.EventHandler)(System.Delegate.Combine(this.CreateControlEventEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.CreateControlEventEvent = ((System.EventHandler)(System.Delegate.Remove(this.CreateControlEventEvent, value)));
            }
        }
        
        public event _DVdrawEvents_DefaultDimTxtEventHandler DefaultDimTxt
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DefaultDimTxtEvent = ((_DVdrawEvents_DefaultDimTxtEventHandler)(System.Delegate.Combine(this.DefaultDimTxtEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DefaultDimTxtEvent = ((_DVdrawEvents_DefaultDimTxtEventHandler)(System.Delegate.Remove(this.DefaultDimTxtEvent, value)));
            }
        }
        
        public event _DVdrawEvents_DrawEventHandler Draw
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DrawEvent = ((_DVdrawEvents_DrawEventHandler)(System.Delegate.Combine(this.DrawEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DrawEvent = ((_DVdrawEvents_DrawEventHandler)(System.Delegate.Remove(this.DrawEvent, value)));
            }
        }
        
        public event _DVdrawEvents_DrawAfterEventHandler DrawAfter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DrawAfterEvent = ((_DVdrawEvents_DrawAfterEventHandler)(System.Delegate.Combine(this.DrawAfterEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DrawAfterEvent = ((_DVdrawEvents_DrawAfterEventHandler)(System.Delegate.Remove(this.DrawAfterEvent, value)));
            }
        }
        
        public event _DVdrawEvents_DrawAfterEntityEventHandler DrawAfterEntity
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DrawAfterEntityEvent = ((_DVdrawEvents_DrawAfterEntityEventHandler)(System.Delegate.Combine(this.DrawAfterEntityEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DrawAfterEntityEvent = ((_DVdrawEvents_DrawAfterEntityEventHandler)(System.Delegate.Remove(this.DrawAfterEntityEvent, value)));
            }
        }
        
        public event _DVdrawEvents_DrawBackgroundEventHandler DrawBackground
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DrawBackgroundEvent = ((_DVdrawEvents_DrawBackgroundEventHandler)(System.Delegate.Combine(this.DrawBackgroundEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DrawBackgroundEvent = ((_DVdrawEvents_DrawBackgroundEventHandler)(System.Delegate.Remove(this.DrawBackgroundEvent, value)));
            }
        }
        
        public event _DVdrawEvents_DrawGripsExEventHandler DrawGripsEx
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DrawGripsExEvent = ((_DVdrawEvents_DrawGripsExEventHandler)(System.Delegate.Combine(this.DrawGripsExEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DrawGripsExEvent = ((_DVdrawEvents_DrawGripsExEventHandler)(System.Delegate.Remove(this.DrawGripsExEvent, value)));
            }
        }
        
        public event _DVdrawEvents_DrawOsnapEventHandler DrawOsnap
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DrawOsnapEvent = ((_DVdrawEvents_DrawOsnapEventHandler)(System.Delegate.Combine(this.DrawOsnapEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DrawOsnapEvent = ((_DVdrawEvents_DrawOsnapEventHandler)(System.Delegate.Remove(this.DrawOsnapEvent, value)));
            }
        }
        
        public event _DVdrawEvents_DrawOverAllEventHandler DrawOverAll
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.DrawOverAllEvent = ((_DVdrawEvents_DrawOverAllEventHandler)(System.Delegate.Combine(this.DrawOverAllEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.DrawOverAllEvent = ((_DVdrawEvents_DrawOverAllEventHandler)(System.Delegate.Remove(this.DrawOverAllEvent, value)));
            }
        }
        
        public event _DVdrawEvents_EntityDrawEventHandler EntityDraw
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.EntityDrawEvent = ((_DVdrawEvents_EntityDrawEventHandler)(System.Delegate.Combine(this.EntityDrawEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.EntityDrawEvent = ((_DVdrawEvents_EntityDrawEventHandler)(System.Delegate.Remove(this.EntityDrawEvent, value)));
            }
        }
        
        public event _DVdrawEvents_EraseEntityEventHandler EraseEntity
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.EraseEntityEvent = ((_DVdrawEvents_EraseEntityEventHandler)(System.Delegate.Combine(this.EraseEntityEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.EraseEntityEvent = ((_DVdrawEvents_EraseEntityEventHandler)(System.Delegate.Remove(this.EraseEntityEvent, value)));
            }
        }
        
        public event _DVdrawEvents_FilterFigureEventHandler FilterFigure
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.FilterFigureEvent = ((_DVdrawEvents_FilterFigureEventHandler)(System.Delegate.Combine(this.FilterFigureEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.FilterFigureEvent = ((_DVdrawEvents_FilterFigureEventHandler)(System.Delegate.Remove(this.FilterFigureEvent, value)));
            }
        }
        
        public event _DVdrawEvents_FilterPointEventHandler FilterPoint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.FilterPointEvent = ((_DVdrawEvents_FilterPointEventHandler)(System.Delegate.Combine(this.FilterPointEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.FilterPointEvent = ((_DVdrawEvents_FilterPointEventHandler)(System.Delegate.Remove(this.FilterPointEvent, value)));
            }
        }
        
        public event _DVdrawEvents_GetGripPointsEventHandler GetGripPoints
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.GetGripPointsEvent = ((_DVdrawEvents_GetGripPointsEventHandler)(System.Delegate.Combine(this.GetGripPointsEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.GetGripPointsEvent = ((_DVdrawEvents_GetGripPointsEventHandler)(System.Delegate.Remove(this.GetGripPointsEvent, value)));
            }
        }
        
        public event _DVdrawEvents_GetOpenFileFilterFormatEventHandler GetOpenFileFilterFormat
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.GetOpenFileFilterFormatEvent = ((_DVdrawEvents_GetOpenFileFilterFormatEventHandler)(System.Delegate.Combine(this.GetOpenFileFilterFormatEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.GetOpenFileFilterFormatEvent = ((_DVdrawEvents_GetOpenFileFilterFormatEventHandler)(System.Delegate.Remove(this.GetOpenFileFilterFormatEvent, value)));
            }
        }
        
        public event _DVdrawEvents_GetPasswordEventHandler GetPassword
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.GetPasswordEvent = ((_DVdrawEvents_GetPasswordEventHandler)(System.Delegate.Combine(this.GetPasswordEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.GetPasswordEvent = ((_DVdrawEvents_GetPasswordEventHandler)(System.Delegate.Remove(this.GetPasswordEvent, value)));
            }
        }
        
        public event _DVdrawEvents_GetSaveFileFilterFormatEventHandler GetSaveFileFilterFormat
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.GetSaveFileFilterFormatEvent = ((_DVdrawEvents_GetSaveFileFilterFormatEventHandler)(System.Delegate.Combine(this.GetSaveFileFilterFormatEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.GetSaveFileFilterFormatEvent = ((_DVdrawEvents_GetSaveFileFilterFormatEventHandler)(System.Delegate.Remove(this.GetSaveFileFilterFormatEvent, value)));
            }
        }
        
        public event _DVdrawEvents_IsValidOpenFormatEventHandler IsValidOpenFormat
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.IsValidOpenFormatEvent = ((_DVdrawEvents_IsValidOpenFormatEventHandler)(System.Delegate.Combine(this.IsValidOpenFormatEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.IsValidOpenFormatEvent = ((_DVdrawEvents_IsValidOpenFormatEventHandler)(System.Delegate.Remove(this.IsValidOpenFormatEvent, value)));
            }
        }
        
        public event _DVdrawEvents_JobEndEventHandler JobEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.JobEndEvent = ((_DVdrawEvents_JobEndEventHandler)(System.Delegate.Combine(this.JobEndEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.JobEndEvent = ((_DVdrawEvents_JobEndEventHandler)(System.Delegate.Remove(this.JobEndEvent, value)));
            }
        }
        
        public event _DVdrawEvents_JobErrorEventHandler JobError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.JobErrorEvent = ((_DVdrawEvents_JobErrorEventHandler)(System.Delegate.Combine(this.JobErrorEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.JobErrorEvent = ((_DVdrawEvents_JobErrorEventHandler)(System.Delegate.Remove(this.JobErrorEvent, value)));
            }
        }
        
        public event _DVdrawEvents_JobPromptEventHandler JobPrompt
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.JobPromptEvent = ((_DVdrawEvents_JobPromptEventHandler)(System.Delegate.Combine(this.JobPromptEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.JobPromptEvent = ((_DVdrawEvents_JobPromptEventHandler)(System.Delegate.Remove(this.JobPromptEvent, value)));
            }
        }
        
        public event _DVdrawEvents_JobStartEventHandler JobStart
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.JobStartEvent = ((_DVdrawEvents_JobStartEventHandler)(System.Delegate.Combine(this.JobStartEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.JobStartEvent = ((_DVdrawEvents_JobStartEventHandler)(System.Delegate.Remove(this.JobStartEvent, value)));
            }
        }
        
        /// <summary>
        /// Last of the events. Any new event needs three matching pieces to work: a field, an
        /// accessor pair like this one, and a RaiseOn method.
        /// </summary>
        public event _DVdrawEvents_LeftMouseButtonDownEventHandler LeftMouseButtonDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.LeftMouseButtonDownEvent = ((_DVdrawEvents_LeftMouseButtonDownEventHandler)(System.Delegate.Combine(this.LeftMouseButtonDownEvent, value)));
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.LeftMouseButtonDownEvent = ((_DVdrawEvents_LeftMouseButtonDownEventHandler)(System.Delegate.Remove(this.LeftMouseButtonDownEvent, value)));
            }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// Each method in this region checks ocx like the properties but reports
        /// ActiveXInvokeKind.MethodInvoke. The @ prefix lets the parameter use the keyword string
        /// as its name.
        /// </summary>
        public virtual bool PostCommandString(string @string)
        {
            if ((this.ocx == null))
            {
                // Thrown before any argument is looked at, so a call made too early fails the same
                // way whatever it was passed.
                throw new AxHost.InvalidActiveXStateException("PostCommandString", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The bool result comes straight from the control. The wrapper does not turn a false
            // result into an exception.
            return this.ocx.PostCommandString(@string);
        }
        
        /// <summary>
        /// DetachMaterial, AttachMaterial, SetMaterialScale and GetMaterialScale all key on a short
        /// id. The wrapper keeps no record of which ids are attached.
        /// </summary>
        public virtual bool DetachMaterial(short id)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("DetachMaterial", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DetachMaterial(id);
        }
        
        /// <summary>
        /// The file name and id are forwarded as is. The wrapper does not check that the file
        /// exists.
        /// </summary>
        public virtual bool AttachMaterial(string fileName, short id)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AttachMaterial", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AttachMaterial(fileName, id);
        }
        
        /// <summary>
        /// Scale passes as a double with no range check. A zero or negative value reaches the
        /// control unchanged.
        /// </summary>
        public virtual bool SetMaterialScale(short id, double scale)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetMaterialScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SetMaterialScale(id, scale);
        }
        
        /// <summary>
        /// Reads the scale for an id through the same short key the other material methods use.
        /// </summary>
        public virtual double GetMaterialScale(short id)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetMaterialScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The explicit cast converts the dispatch result to double before it is returned.
            return ((double)(this.ocx.GetMaterialScale(id)));
        }
        
        /// <summary>
        /// The name is spelled as on the COM interface, so it binds to that member. The short index
        /// and double value go through unchanged.
        /// </summary>
        public virtual bool SetColorTrasparency(short index, double value)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetColorTrasparency", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SetColorTrasparency(index, value);
        }
        
        /// <summary>
        /// Returns the value for a short index, converted with an explicit double cast like
        /// GetMaterialScale.
        /// </summary>
        public virtual double GetColorTrasparency(short index)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetColorTrasparency", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ((double)(this.ocx.GetColorTrasparency(index)));
        }
        
        /// <summary>
        /// Registered in the constructor as the about-box delegate, so AxHost.ShowAboutBox ends up
        /// here.
        /// </summary>
        public virtual void AboutBox()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// A double goes straight to the control. Nothing clamps it to a 0-to-100 or 0-to-1 range.
        /// </summary>
        public virtual void SetProgressBarPercent(double percent)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetProgressBarPercent", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetProgressBarPercent(percent);
        }
        
        /// <summary>
        /// Calls the control's own member of this name; it is not Application.DoEvents. Any
        /// reentrancy it causes comes from the control, not from this wrapper.
        /// </summary>
        public virtual void DoEvents()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("DoEvents", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DoEvents();
        }
        
        /// <summary>
        /// Takes an int position and a string value and forwards both. Which event parameters
        /// exist, and when setting one has an effect, is decided by the control.
        /// </summary>
        public virtual void SetEventParamValue(int position, string value)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetEventParamValue", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetEventParamValue(position, value);
        }
        
        /// <summary>
        /// Takes a short, not a bool, unlike FreezeEvents. Any short is forwarded, so 0, 1 and -1
        /// all reach the control as distinct values.
        /// </summary>
        public virtual void FreezeDrawEvents(short bFreeze)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("FreezeDrawEvents", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FreezeDrawEvents(bFreeze);
        }
        
        /// <summary>
        /// Same short-flag shape as FreezeDrawEvents, but it reaches a different COM member.
        /// </summary>
        public virtual void FreezeEntityEvents(short bFreeze)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("FreezeEntityEvents", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FreezeEntityEvents(bFreeze);
        }
        
        /// <summary>
        /// The two doubles are forwarded with no rounding. Control has no Scroll method to clash
        /// with, so the name is free.
        /// </summary>
        public virtual void Scroll(double dx, double dy)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Scroll", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Scroll(dx, dy);
        }
        
        /// <summary>
        /// Returns a plain object. Callers cast it to the VDrawI5 interface they expect, and a
        /// wrong cast fails at that site, not inside this wrapper.
        /// </summary>
        public virtual object CreateInstance(VDrawI5.VdConstObjectType objectType)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("CreateInstance", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.CreateInstance(objectType);
        }
        
        /// <summary>
        /// C# names are case-sensitive, so ReFresh is a separate method from the inherited
        /// Control.Refresh. This one calls the COM control; Refresh repaints the host window
        /// through Windows Forms.
        /// </summary>
        public virtual void ReFresh()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ReFresh", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ReFresh();
        }
        
        /// <summary>
        /// Forwards an int id and an int interval in milliseconds. The wrapper neither tracks the
        /// id nor rejects a zero or negative interval.
        /// </summary>
        public virtual void SetTimer(int timerid, int milliseconds)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetTimer", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetTimer(timerid, milliseconds);
        }
        
        /// <summary>
        /// Takes only the id. Passing an id never given to SetTimer is still forwarded, and the
        /// result depends on the control.
        /// </summary>
        public virtual void KillTimer(int timerid)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("KillTimer", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.KillTimer(timerid);
        }
        
        /// <summary>
        /// Takes a bool, unlike the short-typed FreezeDrawEvents and FreezeEntityEvents. It
        /// forwards to its own COM member.
        /// </summary>
        public virtual void FreezeEvents(bool bFreeze)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("FreezeEvents", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FreezeEvents(bFreeze);
        }
        
        /// <summary>
        /// Returns the control's string for the section name. The default value is handed over for
        /// the control to use, and the wrapper adds no fallback of its own.
        /// </summary>
        public virtual string GetUserValue(string sectionName, string defaultValue)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetUserValue", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetUserValue(sectionName, defaultValue);
        }
        
        /// <summary>
        /// The bool result is the control's, and a false result is not turned into an exception.
        /// </summary>
        public virtual bool WriteUserValue(string sectionName, string value)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("WriteUserValue", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.WriteUserValue(sectionName, value);
        }
        
        /// <summary>
        /// Forwards all four arguments, including the int showCmd, unchanged. The wrapper starts no
        /// process itself.
        /// </summary>
        public virtual bool VdShellExecute(string operation, string applicationName, string parameters, int showCmd)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("VdShellExecute", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.VdShellExecute(operation, applicationName, parameters, showCmd);
        }
        
        /// <summary>
        /// Posts an int command id. Unlike PostCommandString, it returns nothing, so the caller
        /// gets no success flag.
        /// </summary>
        public virtual void PostCommandId(int cmdid)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PostCommandId", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PostCommandId(cmdid);
        }
        
        /// <summary>
        /// Converts through the control. The input is any object, and the result comes back through
        /// an out parameter rather than a return value.
        /// </summary>
        public virtual void ArrayToVariant(object array, out object ret)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ArrayToVariant", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // ret is also an out parameter on the dispatch interface, so the forwarded call
            // assigns it. If the null check throws, ret is never assigned and the caller sees only
            // the exception.
            this.ocx.ArrayToVariant(array, out ret);
        }
        
        /// <summary>
        /// Grid_Refresh and Grid_Clear take no arguments and forward to the control, with no state
        /// changed on the managed side.
        /// </summary>
        public virtual void Grid_Refresh()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Grid_Refresh", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Grid_Refresh();
        }
        
        public virtual void Grid_Clear()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Grid_Clear", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Grid_Clear();
        }
        
        /// <summary>
        /// The whole command line goes as one string. Unlike PostCommandString, this returns void,
        /// so no success flag is reported.
        /// </summary>
        public virtual void ExecuteCommandEx(string fullcommandline)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ExecuteCommandEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ExecuteCommandEx(fullcommandline);
        }
        
        /// <summary>
        /// Calls the control's Redraw member; Windows Forms invalidation of the host window is not
        /// involved.
        /// </summary>
        public virtual void Redraw()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Redraw", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Redraw();
        }
        
        /// <summary>
        /// Argument-less call forwarded to the control's own member.
        /// </summary>
        public virtual void ResetScrollPosition()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("ResetScrollPosition", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ResetScrollPosition();
        }
        
        public virtual bool Prompt(string @string)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Prompt", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.Prompt(@string);
        }
        
        /// <summary>
        /// updateBoundRect is a short, not a bool, so any value from -32768 to 32767 is forwarded.
        /// The entity is a plain object, and no type check happens here.
        /// </summary>
        public virtual bool DrawEntity(object entity, short updateBoundRect)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("DrawEntity", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DrawEntity(entity, updateBoundRect);
        }
        
        /// <summary>
        /// Point in and point out are both object because the COM member works with variants. The
        /// wrapper neither builds nor unpacks them, and VdViewToPixel below works the other way in
        /// the same manner.
        /// </summary>
        public virtual object PixelToVdView(object pixPoint)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PixelToVdView", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.PixelToVdView(pixPoint);
        }
        
        /// <summary>
        /// Inverse direction of PixelToVdView, with the same object-in, object-out shape.
        /// </summary>
        public virtual object VdViewToPixel(object vdViewPoint)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("VdViewToPixel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.VdViewToPixel(vdViewPoint);
        }
        
        /// <summary>
        /// Returns an int straight from the control. The wrapper does not split it into channels or
        /// wrap it in a System.Drawing.Color.
        /// </summary>
        public virtual int VdColorIndexToRGB(short index)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("VdColorIndexToRGB", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.VdColorIndexToRGB(index);
        }
        
        public virtual bool IsValidVDObject(object @object)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("IsValidVDObject", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.IsValidVDObject(@object);
        }
        
        /// <summary>
        /// All four shorts, including index, are passed by value. The bool result is the only thing
        /// that comes back to the caller.
        /// </summary>
        public virtual bool RGBToVdColorIndex(short redValue, short greenValue, short blueValue, short index)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("RGBToVdColorIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.RGBToVdColorIndex(redValue, greenValue, blueValue, index);
        }
        
        /// <summary>
        /// Returns an object the caller casts to the expected interface. The figure name is
        /// forwarded unchecked.
        /// </summary>
        public virtual object CreateNewVdFigure(string figureName)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("CreateNewVdFigure", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.CreateNewVdFigure(figureName);
        }
        #endregion
        
        /// <summary>
        /// AxHost calls this when it wants events hooked up. It passes this.ocx to the cookie, so
        /// it relies on AttachInterfaces having set that field first; with ocx null the cookie
        /// cannot connect.
        /// </summary>
        protected override void CreateSink()
        {
            // Any exception here, such as a null ocx or a control without the _DVdrawEvents
            // connection point, is caught and dropped. The host then runs without events, and the
            // fields keep whatever they held before.
            try
            	{
                // The multicaster gets this host so it can reach the internal RaiseOn methods,
                // which only code in this assembly can call.
                this.eventMulticaster = new AxVDrawEventMulticaster(this);
                // Registers the multicaster as the sink for the _DVdrawEvents interface on ocx. If
                // this throws, cookie is not assigned, although eventMulticaster already holds the
                // new object.
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(VDrawLib5._DVdrawEvents));
            	}
            	catch (System.Exception)
            	{
            	}
        }
        
        /// <summary>
        /// AxHost calls this to tear down the event connection made in CreateSink.
        /// </summary>
        protected override void DetachSink()
        {
            try
            	{
                // If CreateSink never set cookie, this throws NullReferenceException, and the
                // catch below absorbs it, so detaching without a connection is silent.
                this.cookie.Disconnect();
            	}
            	catch (System.Exception)
            	{
            	}
        }
        
        /// <summary>
        /// AxHost calls this when the COM object is available. It is the only place ocx is
        /// assigned.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            	{
                // GetOcx returns the raw COM object, and the cast asks it for the _DVdraw
                // interface. If that fails, the exception is swallowed and ocx stays null, so
                // every property and method throws InvalidActiveXStateException from then on.
                this.ocx = ((VDrawLib5._DVdraw)(this.GetOcx()));
            	}
            	catch (System.Exception)
            	{
            	}
        }
        
        /// <summary>
        /// Every RaiseOn method is internal, so only code inside this assembly can fire the public
        /// events. Each one passes sender and the event object through unchanged to the subscribed
        /// handlers in the order they were added.
        /// </summary>
        internal void RaiseOnFilterReadOnlyProperty(object sender, _DVdrawEvents_FilterReadOnlyPropertyEvent e)
        {
            // With no subscribers the field is null and the call does nothing, so raising an
            // unobserved event costs only this test.
            if ((this.FilterReadOnlyPropertyEvent != null))
            {
                // A handler that throws stops the handlers after it in the list, and the exception
                // propagates to whoever called this method.
                this.FilterReadOnlyPropertyEvent(sender, e);
            }
        }
        
        internal void RaiseOnSelectedGridItemChanged(object sender, _DVdrawEvents_SelectedGridItemChangedEvent e)
        {
            if ((this.SelectedGridItemChangedEvent != null))
            {
                this.SelectedGridItemChangedEvent(sender, e);
            }
        }
        
        internal void RaiseOnSelectedObjectChange(object sender, _DVdrawEvents_SelectedObjectChangeEvent e)
        {
            if ((this.SelectedObjectChangeEvent != null))
            {
                this.SelectedObjectChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnActionMouseDown(object sender, _DVdrawEvents_ActionMouseDownEvent e)
        {
            if ((this.ActionMouseDownEvent != null))
            {
                this.ActionMouseDownEvent(sender, e);
            }
        }
        
        internal void RaiseOnActionKeyDown(object sender, _DVdrawEvents_ActionKeyDownEvent e)
        {
            if ((this.ActionKeyDownEvent != null))
            {
                this.ActionKeyDownEvent(sender, e);
            }
        }
        
        internal void RaiseOnActionKeyPress(object sender, _DVdrawEvents_ActionKeyPressEvent e)
        {
            if ((this.ActionKeyPressEvent != null))
            {
                this.ActionKeyPressEvent(sender, e);
            }
        }
        
        internal void RaiseOnFigureMouseOver(object sender, _DVdrawEvents_FigureMouseOverEvent e)
        {
            if ((this.FigureMouseOverEvent != null))
            {
                this.FigureMouseOverEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Fires the suffixed MouseWheelEvent, not Control.MouseWheel. Handlers attached to the
        /// inherited event are not called from here.
        /// </summary>
        internal void RaiseOnMouseWheelEvent(object sender, _DVdrawEvents_MouseWheelEvent e)
        {
            if ((this.MouseWheelEventEvent != null))
            {
                this.MouseWheelEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnMoveGripPointsAtEx(object sender, _DVdrawEvents_MoveGripPointsAtExEvent e)
        {
            if ((this.MoveGripPointsAtExEvent != null))
            {
                this.MoveGripPointsAtExEvent(sender, e);
            }
        }
        
        internal void RaiseOnNeedFileConvert(object sender, _DVdrawEvents_NeedFileConvertEvent e)
        {
            if ((this.NeedFileConvertEvent != null))
            {
                this.NeedFileConvertEvent(sender, e);
            }
        }
        
        internal void RaiseOnNoFileFind(object sender, _DVdrawEvents_NoFileFindEvent e)
        {
            if ((this.NoFileFindEvent != null))
            {
                this.NoFileFindEvent(sender, e);
            }
        }
        
        internal void RaiseOnOpenURL(object sender, _DVdrawEvents_OpenURLEvent e)
        {
            if ((this.OpenURLEvent != null))
            {
                this.OpenURLEvent(sender, e);
            }
        }
        
        internal void RaiseOnProgressBarPercent(object sender, _DVdrawEvents_ProgressBarPercentEvent e)
        {
            if ((this.ProgressBarPercentEvent != null))
            {
                this.ProgressBarPercentEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Carries a System.EventArgs rather than a control-specific event object, matching the
        /// EventHandler type of ScreenPaint.
        /// </summary>
        internal void RaiseOnScreenPaint(object sender, System.EventArgs e)
        {
            if ((this.ScreenPaintEvent != null))
            {
                this.ScreenPaintEvent(sender, e);
            }
        }
        
        internal void RaiseOnScrollView(object sender, _DVdrawEvents_ScrollViewEvent e)
        {
            if ((this.ScrollViewEvent != null))
            {
                this.ScrollViewEvent(sender, e);
            }
        }
        
        internal void RaiseOnSizeWindow(object sender, _DVdrawEvents_SizeWindowEvent e)
        {
            if ((this.SizeWindowEvent != null))
            {
                this.SizeWindowEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Fires the Timer event. This method does not check which timer id the event object
        /// carries; all subscribers see every raise.
        /// </summary>
        internal void RaiseOnTimer(object sender, _DVdrawEvents_TimerEvent e)
        {
            if ((this.TimerEvent != null))
            {
                this.TimerEvent(sender, e);
            }
        }
        
        internal void RaiseOnVDDragDropEx(object sender, _DVdrawEvents_VDDragDropExEvent e)
        {
            if ((this.VDDragDropExEvent != null))
            {
                this.VDDragDropExEvent(sender, e);
            }
        }
        
        internal void RaiseOnVDDragEnterEx(object sender, _DVdrawEvents_VDDragEnterExEvent e)
        {
            if ((this.VDDragEnterExEvent != null))
            {
                this.VDDragEnterExEvent(sender, e);
            }
        }
        
        internal void RaiseOnVDDragLeaveEx(object sender, _DVdrawEvents_VDDragLeaveExEvent e)
        {
            if ((this.VDDragLeaveExEvent != null))
            {
                this.VDDragLeaveExEvent(sender, e);
            }
        }
        
        internal void RaiseOnVDDragOverEx(object sender, _DVdrawEvents_VDDragOverExEvent e)
        {
            if ((this.VDDragOverExEvent != null))
            {
                this.VDDragOverExEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Takes a System.EventArgs, as the DblClick field is a plain EventHandler, and it has no
        /// connection to Control.DoubleClick.
        /// </summary>
        internal void RaiseOnDblClick(object sender, System.EventArgs e)
        {
            if ((this.DblClickEvent != null))
            {
                this.DblClickEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Invokes only KeyDownEvent subscribers. Anything attached to the inherited
        /// Control.KeyDown is not called from here.
        /// </summary>
        internal void RaiseOnKeyDownEvent(object sender, _DVdrawEvents_KeyDownEvent e)
        {
            if ((this.KeyDownEventEvent != null))
            {
                this.KeyDownEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnKeyPressEvent(object sender, _DVdrawEvents_KeyPressEvent e)
        {
            if ((this.KeyPressEventEvent != null))
            {
                this.KeyPressEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnKeyUpEvent(object sender, _DVdrawEvents_KeyUpEvent e)
        {
            if ((this.KeyUpEventEvent != null))
            {
                this.KeyUpEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseDownEvent(object sender, _DVdrawEvents_MouseDownEvent e)
        {
            if ((this.MouseDownEventEvent != null))
            {
                this.MouseDownEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseMoveEvent(object sender, _DVdrawEvents_MouseMoveEvent e)
        {
            if ((this.MouseMoveEventEvent != null))
            {
                this.MouseMoveEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseUpEvent(object sender, _DVdrawEvents_MouseUpEvent e)
        {
            if ((this.MouseUpEventEvent != null))
            {
                this.MouseUpEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseDownEx(object sender, _DVdrawEvents_MouseDownExEvent e)
        {
            if ((this.MouseDownExEvent != null))
            {
                this.MouseDownExEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseMoveEx(object sender, _DVdrawEvents_MouseMoveExEvent e)
        {
            if ((this.MouseMoveExEvent != null))
            {
                this.MouseMoveExEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseUpEx(object sender, _DVdrawEvents_MouseUpExEvent e)
        {
            if ((this.MouseUpExEvent != null))
            {
                this.MouseUpExEvent(sender, e);
            }
        }
        
        internal void RaiseOnJobMouseDown(object sender, _DVdrawEvents_JobMouseDownEvent e)
        {
            if ((this.JobMouseDownEvent != null))
            {
                this.JobMouseDownEvent(sender, e);
            }
        }
        
        internal void RaiseOnJobKeyDown(object sender, _DVdrawEvents_JobKeyDownEvent e)
        {
            if ((this.JobKeyDownEvent != null))
            {
                this.JobKeyDownEvent(sender, e);
            }
        }
        
        internal void RaiseOnJobKeyPress(object sender, _DVdrawEvents_JobKeyPressEvent e)
        {
            if ((this.JobKeyPressEvent != null))
            {
                this.JobKeyPressEvent(sender, e);
            }
        }
        
        internal void RaiseOnJobLoop(object sender, _DVdrawEvents_JobLoopEvent e)
        {
            if ((this.JobLoopEvent != null))
            {
                this.JobLoopEvent(sender, e);
            }
        }
        
        /// <summary>
        /// The event object is passed by reference, so a handler that changes its fields changes
        /// the same object any later handler and the caller see.
        /// </summary>
        internal void RaiseOnPropertyValueChanged(object sender, _DVdrawEvents_PropertyValueChangedEvent e)
        {
            if ((this.PropertyValueChangedEvent != null))
            {
                this.PropertyValueChangedEvent(sender, e);
            }
        }
        
        internal void RaiseOnCommandId(object sender, _DVdrawEvents_CommandIdEvent e)
        {
            if ((this.CommandIdEvent != null))
            {
                this.CommandIdEvent(sender, e);
            }
        }
        
        internal void RaiseOnCommandLineExecute(object sender, _DVdrawEvents_CommandLineExecuteEvent e)
        {
            if ((this.CommandLineExecuteEvent != null))
            {
                this.CommandLineExecuteEvent(sender, e);
            }
        }
        
        internal void RaiseOnFilterVisibilityProperty(object sender, _DVdrawEvents_FilterVisibilityPropertyEvent e)
        {
            if ((this.FilterVisibilityPropertyEvent != null))
            {
                this.FilterVisibilityPropertyEvent(sender, e);
            }
        }
        
        internal void RaiseOnAddEntity(object sender, _DVdrawEvents_AddEntityEvent e)
        {
            if ((this.AddEntityEvent != null))
            {
                this.AddEntityEvent(sender, e);
            }
        }
        
        internal void RaiseOnAfterAddEntity(object sender, _DVdrawEvents_AfterAddEntityEvent e)
        {
            if ((this.AfterAddEntityEvent != null))
            {
                this.AfterAddEntityEvent(sender, e);
            }
        }
        
        internal void RaiseOnAfterModify(object sender, _DVdrawEvents_AfterModifyEvent e)
        {
            if ((this.AfterModifyEvent != null))
            {
                this.AfterModifyEvent(sender, e);
            }
        }
        
        internal void RaiseOnAfterOpenDocument(object sender, System.EventArgs e)
        {
            if ((this.AfterOpenDocumentEvent != null))
            {
                this.AfterOpenDocumentEvent(sender, e);
            }
        }
        
        internal void RaiseOnBeforeModify(object sender, _DVdrawEvents_BeforeModifyEvent e)
        {
            if ((this.BeforeModifyEvent != null))
            {
                this.BeforeModifyEvent(sender, e);
            }
        }
        
        internal void RaiseOnBeforeOpenDocument(object sender, System.EventArgs e)
        {
            if ((this.BeforeOpenDocumentEvent != null))
            {
                this.BeforeOpenDocumentEvent(sender, e);
            }
        }
        
        internal void RaiseOnChangeCoord(object sender, _DVdrawEvents_ChangeCoordEvent e)
        {
            if ((this.ChangeCoordEvent != null))
            {
                this.ChangeCoordEvent(sender, e);
            }
        }
        
        internal void RaiseOnCommandActionDraw(object sender, _DVdrawEvents_CommandActionDrawEvent e)
        {
            if ((this.CommandActionDrawEvent != null))
            {
                this.CommandActionDrawEvent(sender, e);
            }
        }
        
        internal void RaiseOnCoordMouseMove(object sender, _DVdrawEvents_CoordMouseMoveEvent e)
        {
            if ((this.CoordMouseMoveEvent != null))
            {
                this.CoordMouseMoveEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Fires CreateControlEvent with a plain EventArgs. It is separate from
        /// Control.CreateControl, which this class neither overrides nor calls.
        /// </summary>
        internal void RaiseOnCreateControlEvent(object sender, System.EventArgs e)
        {
            if ((this.CreateControlEventEvent != null))
            {
                this.CreateControlEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnDefaultDimTxt(object sender, _DVdrawEvents_DefaultDimTxtEvent e)
        {
            if ((this.DefaultDimTxtEvent != null))
            {
                this.DefaultDimTxtEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Raised with the same sender and event object for all Draw handlers. If a handler
        /// subscribes during the call, the change takes effect on the next raise, because the
        /// invocation list has already been read.
        /// </summary>
        internal void RaiseOnDraw(object sender, _DVdrawEvents_DrawEvent e)
        {
            if ((this.DrawEvent != null))
            {
                this.DrawEvent(sender, e);
            }
        }
        
        internal void RaiseOnDrawAfter(object sender, _DVdrawEvents_DrawAfterEvent e)
        {
            if ((this.DrawAfterEvent != null))
            {
                this.DrawAfterEvent(sender, e);
            }
        }
        
        internal void RaiseOnDrawAfterEntity(object sender, _DVdrawEvents_DrawAfterEntityEvent e)
        {
            if ((this.DrawAfterEntityEvent != null))
            {
                this.DrawAfterEntityEvent(sender, e);
            }
        }
        
        internal void RaiseOnDrawBackground(object sender, _DVdrawEvents_DrawBackgroundEvent e)
        {
            if ((this.DrawBackgroundEvent != null))
            {
                this.DrawBackgroundEvent(sender, e);
            }
        }
        
        internal void RaiseOnDrawGripsEx(object sender, _DVdrawEvents_DrawGripsExEvent e)
        {
            if ((this.DrawGripsExEvent != null))
            {
                this.DrawGripsExEvent(sender, e);
            }
        }
        
        internal void RaiseOnDrawOsnap(object sender, _DVdrawEvents_DrawOsnapEvent e)
        {
            if ((this.DrawOsnapEvent != null))
            {
                this.DrawOsnapEvent(sender, e);
            }
        }
        
        internal void RaiseOnDrawOverAll(object sender, _DVdrawEvents_DrawOverAllEvent e)
        {
            if ((this.DrawOverAllEvent != null))
            {
                this.DrawOverAllEvent(sender, e);
            }
        }
        
        internal void RaiseOnEntityDraw(object sender, _DVdrawEvents_EntityDrawEvent e)
        {
            if ((this.EntityDrawEvent != null))
            {
                this.EntityDrawEvent(sender, e);
            }
        }
        
        internal void RaiseOnEraseEntity(object sender, _DVdrawEvents_EraseEntityEvent e)
        {
            if ((this.EraseEntityEvent != null))
            {
                this.EraseEntityEvent(sender, e);
            }
        }
        
        internal void RaiseOnFilterFigure(object sender, _DVdrawEvents_FilterFigureEvent e)
        {
            if ((this.FilterFigureEvent != null))
            {
                this.FilterFigureEvent(sender, e);
            }
        }
        
        internal void RaiseOnFilterPoint(object sender, _DVdrawEvents_FilterPointEvent e)
        {
            if ((this.FilterPointEvent != null))
            {
                this.FilterPointEvent(sender, e);
            }
        }
        
        internal void RaiseOnGetGripPoints(object sender, _DVdrawEvents_GetGripPointsEvent e)
        {
            if ((this.GetGripPointsEvent != null))
            {
                this.GetGripPointsEvent(sender, e);
            }
        }
        
        internal void RaiseOnGetOpenFileFilterFormat(object sender, _DVdrawEvents_GetOpenFileFilterFormatEvent e)
        {
            if ((this.GetOpenFileFilterFormatEvent != null))
            {
                this.GetOpenFileFilterFormatEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Same null-check-and-invoke shape as the others. The event object reaches each handler in
        /// turn, and handlers run in subscription order.
        /// </summary>
        internal void RaiseOnGetPassword(object sender, _DVdrawEvents_GetPasswordEvent e)
        {
            if ((this.GetPasswordEvent != null))
            {
                this.GetPasswordEvent(sender, e);
            }
        }
        
        internal void RaiseOnGetSaveFileFilterFormat(object sender, _DVdrawEvents_GetSaveFileFilterFormatEvent e)
        {
            if ((this.GetSaveFileFilterFormatEvent != null))
            {
                this.GetSaveFileFilterFormatEvent(sender, e);
            }
        }
        
        internal void RaiseOnIsValidOpenFormat(object sender, _DVdrawEvents_IsValidOpenFormatEvent e)
        {
            if ((this.IsValidOpenFormatEvent != null))
            {
                this.IsValidOpenFormatEvent(sender, e);
            }
        }
        
        internal void RaiseOnJobEnd(object sender, _DVdrawEvents_JobEndEvent e)
        {
            if ((this.JobEndEvent != null))
            {
                this.JobEndEvent(sender, e);
            }
        }
        
        internal void RaiseOnJobError(object sender, _DVdrawEvents_JobErrorEvent e)
        {
            if ((this.JobErrorEvent != null))
            {
                this.JobErrorEvent(sender, e);
            }
        }
        
        internal void RaiseOnJobPrompt(object sender, _DVdrawEvents_JobPromptEvent e)
        {
            if ((this.JobPromptEvent != null))
            {
                this.JobPromptEvent(sender, e);
            }
        }
        
        internal void RaiseOnJobStart(object sender, _DVdrawEvents_JobStartEvent e)
        {
            if ((this.JobStartEvent != null))
            {
                this.JobStartEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Last raiser. The RaiseOn methods match the event fields one to one, and a field with no
        /// raiser would never fire.
        /// </summary>
        internal void RaiseOnLeftMouseButtonDown(object sender, _DVdrawEvents_LeftMouseButtonDownEvent e)
        {
            if ((this.LeftMouseButtonDownEvent != null))
            {
                this.LeftMouseButtonDownEvent(sender, e);
            }
        }
    }
}
