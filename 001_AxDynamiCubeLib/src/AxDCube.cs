/*
 * Wraps a COM control that arranges data by row, column, data and page fields, reached through the
 * IDCube interface, as a Windows Forms AxHost so forms can use its properties, methods and events
 * as ordinary .NET members. AxHost calls AttachInterfaces once the COM object exists, which stores
 * the interface in ocx; CreateSink then connects a sink for IDCubeEvents, and DetachSink
 * disconnects it. Nearly every property and method forwards straight to ocx and throws
 * InvalidActiveXStateException while ocx is null, while BackColor, ForeColor and Font fall back to
 * values AxHost keeps. Events live in private delegate fields and are fired only through the
 * internal RaiseOn methods at the end of the class.
 */
namespace AxDynamiCubeLib
{
    using DynamiCubeLib;
    using stdole;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Font = System.Drawing.Font;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// DefaultEvent makes the designer create a SelChange handler when the control is
    /// double-clicked, and the Clsid attribute carries the same class ID string that the
    /// constructor passes to AxHost.
    /// </summary>
    [DefaultEvent("SelChange"), DesignTimeVisible(true), AxHost.Clsid("{6d63f73d-3688-3000-9c0f-00a0c90f29fc}")]
    public class AxDCube : AxHost
    {
        /// <summary>
        /// Interface to the live COM control, set only by AttachInterfaces. It is null before the
        /// control is created or when the cast in AttachInterfaces fails, and every guarded member
        /// tests it before forwarding a call.
        /// </summary>
        private IDCube ocx;
        /// <summary>
        /// Sink object built in CreateSink with a reference back to this host; it is handed to
        /// ConnectionPointCookie as the receiver for the control's IDCubeEvents calls.
        /// </summary>
        private AxDCubeEventMulticaster eventMulticaster;
        /// <summary>
        /// Connection returned when the sink is attached; DetachSink calls Disconnect on it. It
        /// stays null if CreateSink threw before assigning it.
        /// </summary>
        private ConnectionPointCookie cookie;
        /// <summary>
        /// Backing delegate for BeforeQuery. This field and the ones after it each hold the
        /// combined handlers for one event and are null while nobody is subscribed, which is
        /// exactly what each RaiseOn method checks before invoking.
        /// </summary>
        private IDCubeEvents_BeforeQueryEventHandler beforeQueryEvent;
        /// <summary>
        /// Events whose fields use plain EventHandler receive no data from the control beyond an
        /// EventArgs, while the fields typed IDCubeEvents_...EventHandler pass an argument object
        /// of the matching IDCubeEvents_...Event class to their handlers.
        /// </summary>
        private EventHandler invalidFilterEvent;
        private IDCubeEvents_LoadProgressEventHandler loadProgressEvent;
        private IDCubeEvents_ExpandEventHandler expandEvent;
        private EventHandler fetchDataEvent;
        private EventHandler loadCompletedEvent;
        private EventHandler filterEvent;
        private EventHandler pivotEvent;
        private EventHandler queryCompletedEvent;
        private IDCubeEvents_ErrorEventHandler errorEvent;
        private IDCubeEvents_FetchAttributesEventHandler fetchAttributesEvent;
        /// <summary>
        /// These three mouse fields and the key fields below belong to events named with an Event
        /// suffix, separate from the MouseUp, MouseDown, MouseMove, KeyUp, KeyDown and KeyPress
        /// events that Control already defines with other delegate types.
        /// </summary>
        private IDCubeEvents_MouseUpEventHandler mouseUpEvent;
        private IDCubeEvents_MouseMoveEventHandler mouseMoveEvent;
        private IDCubeEvents_MouseDownEventHandler mouseDownEvent;
        private EventHandler dblClickEvent;
        private EventHandler clickEvent;
        private IDCubeEvents_KeyUpEventHandler keyUpEvent;
        private IDCubeEvents_KeyDownEventHandler keyDownEvent;
        private IDCubeEvents_KeyPressEventHandler keyPressEvent;
        private EventHandler selChangeEvent;

        /// <summary>
        /// String handed to the control unchanged; no trimming or validation happens here. Like
        /// every guarded member it throws InvalidActiveXStateException naming the property and the
        /// kind of access when ocx is null, so it cannot be used before AttachInterfaces has run.
        /// Hidden serialization means the designer writes no code for it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true), DispId(0x29)]
        public virtual string DataSource
        {
            get
            {
                // Reading before the control exists raises the PropertyGet form of the exception
                // instead of returning a default value.
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DataSource", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DataSource;
            }
            set
            {
                // Setting before the control exists raises the PropertySet form; the value is not
                // remembered for later.
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DataSource", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DataSource = value;
            }
        }

        /// <summary>
        /// Font conversion runs both ways: the getter turns the control's font object into a
        /// System.Drawing.Font with GetFontFromIFont, and the setter turns the assigned Font into
        /// an OLE font object.
        /// </summary>
        [Bindable(true), ComAliasName("stdole.StdFont"), DispId(0x2a), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Font HeadingsFont
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeadingsFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetFontFromIFont(this.ocx.HeadingsFont);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeadingsFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The result of GetIFontFromFont is cast to StdFont, so an object of another type
                // throws InvalidCastException here and the control is left untouched; conversion
                // only starts after the null check has passed.
                StdFont @object = (StdFont) AxHost.GetIFontFromFont(value);
                // The interop interface exposes this font's property put as the method
                // let_HeadingsFont, so the setter calls that method rather than assigning a
                // property.
                this.ocx.let_HeadingsFont(@object);
            }
        }

        /// <summary>
        /// Same two-way conversion as HeadingsFont, applied to the control's FieldFont; a Font read
        /// back is a new object built from the control's font, so comparing it by reference with
        /// the assigned one will not match.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("stdole.StdFont"), DispId(0x2b), Bindable(true)]
        public virtual Font FieldFont
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FieldFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetFontFromIFont(this.ocx.FieldFont);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FieldFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // Same StdFont cast as in HeadingsFont; a failed cast stops the set before
                // let_FieldFont is called.
                StdFont @object = (StdFont) AxHost.GetIFontFromFont(value);
                this.ocx.let_FieldFont(@object);
            }
        }

        /// <summary>
        /// Enum value from the interop library passed through as is; the wrapper does no range
        /// check, so any value the AlignmentConstants type can hold reaches the control.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(3)]
        public virtual AlignmentConstants RowAlignment
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowAlignment", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RowAlignment;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowAlignment", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RowAlignment = value;
            }
        }

        /// <summary>
        /// Column counterpart of RowAlignment, with the same straight pass-through and the same
        /// absence of validation.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(4)]
        public virtual AlignmentConstants ColAlignment
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColAlignment", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ColAlignment;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColAlignment", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ColAlignment = value;
            }
        }

        /// <summary>
        /// HeadingStyles value for the row headings, read and written directly on ocx on every
        /// access without any caching in this class.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true), DispId(5)]
        public virtual HeadingStyles RowStyle
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RowStyle;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RowStyle = value;
            }
        }

        /// <summary>
        /// Column twin of RowStyle; the two are stored independently by the control, so setting one
        /// leaves the other as it was.
        /// </summary>
        [Bindable(true), DispId(6), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual HeadingStyles ColStyle
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ColStyle;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ColStyle = value;
            }
        }

        /// <summary>
        /// The property carries the same name as its enum type; in the declaration the name denotes
        /// the type, and inside the accessors it is used only through ocx.
        /// </summary>
        [DispId(7), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual OutlineIconAlignment OutlineIconAlignment
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("OutlineIconAlignment", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.OutlineIconAlignment;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("OutlineIconAlignment", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.OutlineIconAlignment = value;
            }
        }

        /// <summary>
        /// Colors cross to the control as OLE color values, the unsigned number named by
        /// ComAliasName System.UInt32; GetOleColorFromColor converts on set and
        /// GetColorFromOleColor on get. An OLE color has no alpha channel, so any transparency in
        /// the assigned Color is not kept.
        /// </summary>
        [DispId(8), ComAliasName("System.UInt32"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Color GridColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("GridColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.GridColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("GridColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.GridColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Overrides Control.BackColor and never throws: the getter asks the control only when ocx
        /// exists and PropsValid reports its properties usable, and otherwise returns the value
        /// AxHost holds.
        /// </summary>
        [ComAliasName("System.UInt32"), DispId(-501), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true), Browsable(true)]
        public override Color BackColor
        {
            get
            {
                if ((this.ocx != null) && base.PropsValid())
                {
                    return AxHost.GetColorFromOleColor(this.ocx.BackColor);
                }
                return base.BackColor;
            }
            set
            {
                // The value goes to the base first so it is kept even while ocx is null; it is
                // then copied into the control only if one is attached, so setting it before
                // creation is allowed.
                base.BackColor = value;
                if (this.ocx != null)
                {
                    this.ocx.BackColor = AxHost.GetOleColorFromColor(value);
                }
            }
        }

        /// <summary>
        /// Text value forwarded untouched to the control, with the usual
        /// InvalidActiveXStateException when ocx is null and no checking of its content here.
        /// </summary>
        [DispId(0x2c), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string DCConnect
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCConnect", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DCConnect;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCConnect", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DCConnect = value;
            }
        }

        /// <summary>
        /// Forwarded string like DCConnect; the wrapper imposes no order between setting the two.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x2d)]
        public virtual string DCDatabaseName
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCDatabaseName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DCDatabaseName;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCDatabaseName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DCDatabaseName = value;
            }
        }

        /// <summary>
        /// Read-only: no setter exists, so assigning ColCount does not compile. The number is
        /// fetched from the control on every read and never cached here.
        /// </summary>
        [DispId(0x2e), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int ColCount
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColCount", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ColCount;
            }
        }

        /// <summary>
        /// CursorStyles enum passed straight through; unrelated to Control.Cursor, which this class
        /// does not touch.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(9)]
        public virtual CursorStyles CursorStyle
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CursorStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CursorStyle;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CursorStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CursorStyle = value;
            }
        }

        /// <summary>
        /// Same OLE color conversion as GridColor, applied to FieldsBackColor; a throw here on null
        /// ocx differs from BackColor, which falls back to the base value.
        /// </summary>
        [ComAliasName("System.UInt32"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(10)]
        public virtual Color FieldsBackColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FieldsBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.FieldsBackColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FieldsBackColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FieldsBackColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Foreground partner of FieldsBackColor with the identical conversion path in both
        /// directions.
        /// </summary>
        [ComAliasName("System.UInt32"), Bindable(true), DispId(11), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Color FieldsForeColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FieldsForeColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.FieldsForeColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FieldsForeColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FieldsForeColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Heading text color, converted to and from OLE form like the other color properties and
        /// guarded by the null check.
        /// </summary>
        [DispId(12), ComAliasName("System.UInt32"), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Color HeadingsForeColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeadingsForeColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.HeadingsForeColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeadingsForeColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HeadingsForeColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Heading background color; same conversion and null guard as HeadingsForeColor.
        /// </summary>
        [ComAliasName("System.UInt32"), Bindable(true), DispId(13), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Color HeadingsBackColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeadingsBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.HeadingsBackColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeadingsBackColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HeadingsBackColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Read-only row count taken live from the control, the row partner of ColCount.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x2f)]
        public virtual int RowCount
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowCount", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RowCount;
            }
        }

        /// <summary>
        /// Forwarded string; like DCConnect and DCDatabaseName it is passed without inspection.
        /// </summary>
        [DispId(0x30), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string DCRecordSource
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCRecordSource", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DCRecordSource;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCRecordSource", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DCRecordSource = value;
            }
        }

        /// <summary>
        /// Background color for totals, converted through OLE color form; alpha is dropped on the
        /// way in as with every color here.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32"), DispId(14)]
        public virtual Color TotalsBackColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TotalsBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.TotalsBackColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TotalsBackColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TotalsBackColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Foreground color for totals, the partner of TotalsBackColor.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32"), DispId(15)]
        public virtual Color TotalsForeColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TotalsForeColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.TotalsForeColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TotalsForeColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TotalsForeColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Same Font and StdFont conversion as HeadingsFont, written through let_TotalsFont.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("stdole.StdFont"), DispId(0x31), Bindable(true)]
        public virtual Font TotalsFont
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TotalsFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetFontFromIFont(this.ocx.TotalsFont);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TotalsFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // A value the cast cannot turn into StdFont stops here with an exception and
                // let_TotalsFont is never reached.
                StdFont @object = (StdFont) AxHost.GetIFontFromFont(value);
                this.ocx.let_TotalsFont(@object);
            }
        }

        /// <summary>
        /// Read-only string obtained from the control; there is no setter and no caching.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(50)]
        public virtual string Version
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Version", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Version;
            }
        }

        /// <summary>
        /// GridStyles value forwarded as is; GridColor is a separate property and is not changed by
        /// setting this one.
        /// </summary>
        [DispId(0x10), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual GridStyles GridStyle
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("GridStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.GridStyle;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("GridStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.GridStyle = value;
            }
        }

        /// <summary>
        /// Overrides Control.ForeColor with the same fallback as BackColor: the control's value
        /// only when ocx exists and PropsValid is true, otherwise the base value.
        /// </summary>
        [ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(-513), Browsable(true), Bindable(true)]
        public override Color ForeColor
        {
            get
            {
                if ((this.ocx != null) && base.PropsValid())
                {
                    return AxHost.GetColorFromOleColor(this.ocx.ForeColor);
                }
                return base.ForeColor;
            }
            set
            {
                // Stored on the base before forwarding so the value survives while no control is
                // attached; the forward to ocx is skipped when ocx is null.
                base.ForeColor = value;
                if (this.ocx != null)
                {
                    this.ocx.ForeColor = AxHost.GetOleColorFromColor(value);
                }
            }
        }

        /// <summary>
        /// Boolean forwarded to the control; nothing in this class enforces it, so any enforcement
        /// happens inside the control.
        /// </summary>
        [Bindable(true), DispId(0x11), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AllowFiltering
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AllowFiltering", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AllowFiltering;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AllowFiltering", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AllowFiltering = value;
            }
        }

        /// <summary>
        /// Boolean forwarded like AllowFiltering, with the usual null guard on both accessors.
        /// </summary>
        [DispId(1), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public virtual bool AllowUserPivotFields
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AllowUserPivotFields", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AllowUserPivotFields;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AllowUserPivotFields", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AllowUserPivotFields = value;
            }
        }

        /// <summary>
        /// Margin values are floats passed through without unit conversion, so whatever unit the
        /// control uses applies unchanged.
        /// </summary>
        [Bindable(true), DispId(0x12), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual float LeftMargin
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LeftMargin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.LeftMargin;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LeftMargin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.LeftMargin = value;
            }
        }

        /// <summary>
        /// Same float pass-through as LeftMargin; the four page margins are independent properties.
        /// </summary>
        [Bindable(true), DispId(0x13), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual float RightMargin
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RightMargin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RightMargin;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RightMargin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RightMargin = value;
            }
        }

        /// <summary>
        /// Float pass-through like the other margins, guarded by the null check.
        /// </summary>
        [Bindable(true), DispId(20), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual float TopMargin
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TopMargin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.TopMargin;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TopMargin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TopMargin = value;
            }
        }

        /// <summary>
        /// Last of the four page margins; no check here ties its value to TopMargin.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true), DispId(0x15)]
        public virtual float BottomMargin
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BottomMargin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BottomMargin;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BottomMargin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BottomMargin = value;
            }
        }

        /// <summary>
        /// Float forwarded like the page margins, no range check in the wrapper.
        /// </summary>
        [Bindable(true), DispId(0x16), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual float HeaderMargin
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderMargin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.HeaderMargin;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderMargin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HeaderMargin = value;
            }
        }

        /// <summary>
        /// Footer counterpart of HeaderMargin, forwarded without conversion.
        /// </summary>
        [DispId(0x17), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual float FooterMargin
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterMargin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.FooterMargin;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterMargin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FooterMargin = value;
            }
        }

        /// <summary>
        /// Caption string sent to the control as given; formatting, if any, is up to the control.
        /// </summary>
        [DispId(0x33), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string FooterCaption
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterCaption", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.FooterCaption;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterCaption", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FooterCaption = value;
            }
        }

        /// <summary>
        /// Header counterpart of FooterCaption with the same pass-through.
        /// </summary>
        [Bindable(true), DispId(0x34), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string HeaderCaption
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderCaption", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.HeaderCaption;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderCaption", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HeaderCaption = value;
            }
        }

        /// <summary>
        /// Justification enum forwarded unchanged for the header.
        /// </summary>
        [DispId(0x18), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Justification HeaderJustification
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderJustification", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.HeaderJustification;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderJustification", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HeaderJustification = value;
            }
        }

        /// <summary>
        /// Footer counterpart of HeaderJustification.
        /// </summary>
        [DispId(0x19), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Justification FooterJustification
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterJustification", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.FooterJustification;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterJustification", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FooterJustification = value;
            }
        }

        /// <summary>
        /// A short, not an int, because the interface declares it that way; values outside the
        /// short range cannot be passed.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x1a)]
        public virtual short ColPageBreak
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColPageBreak", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ColPageBreak;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColPageBreak", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ColPageBreak = value;
            }
        }

        /// <summary>
        /// Row counterpart of ColPageBreak, also typed short.
        /// </summary>
        [Bindable(true), DispId(0x1b), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual short RowPageBreak
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowPageBreak", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RowPageBreak;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowPageBreak", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RowPageBreak = value;
            }
        }

        /// <summary>
        /// Boolean forwarded to the control.
        /// </summary>
        [Bindable(true), DispId(0x1c), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ColHeadingsOnEveryPage
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColHeadingsOnEveryPage", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ColHeadingsOnEveryPage;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColHeadingsOnEveryPage", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ColHeadingsOnEveryPage = value;
            }
        }

        /// <summary>
        /// Row counterpart of ColHeadingsOnEveryPage.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x1d)]
        public virtual bool RowHeadingsOnEveryPage
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowHeadingsOnEveryPage", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RowHeadingsOnEveryPage;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowHeadingsOnEveryPage", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RowHeadingsOnEveryPage = value;
            }
        }

        /// <summary>
        /// Overrides Control.Font with the same fallback getter as BackColor: the control's font
        /// only when ocx exists and PropsValid is true, otherwise the base font.
        /// </summary>
        [DispId(-512), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("stdole.StdFont"), Browsable(true)]
        public override Font Font
        {
            get
            {
                if ((this.ocx != null) && base.PropsValid())
                {
                    return AxHost.GetFontFromIFont(this.ocx.Font);
                }
                return base.Font;
            }
            set
            {
                // Unlike BackColor, conversion and the StdFont cast run before anything is stored,
                // so they run even while ocx is null, and a failing cast leaves base.Font
                // unchanged.
                StdFont @object = (StdFont) AxHost.GetIFontFromFont(value);
                base.Font = value;
                if (this.ocx != null)
                {
                    // The converted font reaches the control only when one is attached; otherwise
                    // only the base keeps the value.
                    this.ocx.let_Font(@object);
                }
            }
        }

        /// <summary>
        /// Typed as object to match the interface, so any value is forwarded without inspection and
        /// a read returns whatever object the control supplies.
        /// </summary>
        [Bindable(true), DispId(0x35), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object DCOptions
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCOptions", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DCOptions;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCOptions", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DCOptions = value;
            }
        }

        /// <summary>
        /// Boolean forwarded as is; the wrapper starts no refresh itself when it changes.
        /// </summary>
        [DispId(0x36), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AutoDataRefresh
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AutoDataRefresh", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AutoDataRefresh;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AutoDataRefresh", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AutoDataRefresh = value;
            }
        }

        /// <summary>
        /// Boolean forwarded to the control with the standard null guard.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x1a83)]
        public virtual bool PageFieldsWrap
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PageFieldsWrap", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PageFieldsWrap;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PageFieldsWrap", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PageFieldsWrap = value;
            }
        }

        /// <summary>
        /// Boolean forwarded; it is independent of the color properties, which keep their values
        /// either way.
        /// </summary>
        [Bindable(true), DispId(0x25e), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IncludeColorsInPrintout
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IncludeColorsInPrintout", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IncludeColorsInPrintout;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("IncludeColorsInPrintout", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IncludeColorsInPrintout = value;
            }
        }

        /// <summary>
        /// Float pass-through with no unit conversion, like the margins.
        /// </summary>
        [DispId(30), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual float PrinterColumnSpacing
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrinterColumnSpacing", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PrinterColumnSpacing;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrinterColumnSpacing", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PrinterColumnSpacing = value;
            }
        }

        /// <summary>
        /// DCConnectTypes enum forwarded unchanged, with no check against the string connection
        /// properties.
        /// </summary>
        [DispId(0x20), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public virtual DCConnectTypes DCConnectType
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCConnectType", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DCConnectType;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCConnectType", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DCConnectType = value;
            }
        }

        /// <summary>
        /// Integer forwarded; the wrapper does not reject zero or negative values.
        /// </summary>
        [DispId(2), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public virtual int DCQueryTimeOut
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCQueryTimeOut", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DCQueryTimeOut;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DCQueryTimeOut", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DCQueryTimeOut = value;
            }
        }

        /// <summary>
        /// SQL text fragment kept by the control; the wrapper does not parse or validate it.
        /// </summary>
        [Bindable(true), DispId(0x3a), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SQLYearPart
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SQLYearPart", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SQLYearPart;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SQLYearPart", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SQLYearPart = value;
            }
        }

        /// <summary>
        /// Forwarded string like SQLYearPart.
        /// </summary>
        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x3b)]
        public virtual string SQLQuarterPart
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SQLQuarterPart", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SQLQuarterPart;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SQLQuarterPart", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SQLQuarterPart = value;
            }
        }

        /// <summary>
        /// Forwarded string like SQLYearPart and SQLQuarterPart.
        /// </summary>
        [Bindable(true), DispId(60), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SQLMonthPart
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SQLMonthPart", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SQLMonthPart;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SQLMonthPart", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SQLMonthPart = value;
            }
        }

        /// <summary>
        /// Last of the four date-part strings, forwarded the same way.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true), DispId(0x3d)]
        public virtual string SQLWeekPart
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SQLWeekPart", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SQLWeekPart;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SQLWeekPart", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SQLWeekPart = value;
            }
        }

        /// <summary>
        /// A new member, not an override, since Control declares no BorderStyle; its type is the
        /// control's own BorderStyleConstants.
        /// </summary>
        [DispId(-504), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public virtual BorderStyleConstants BorderStyle
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.BorderStyle;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.BorderStyle = value;
            }
        }

        /// <summary>
        /// Not Bindable, unlike most settable properties above. The selection is described by four
        /// separate properties, so changing it from code takes up to four separate calls into the
        /// control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x3e)]
        public virtual int SelStartCol
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SelStartCol", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SelStartCol;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SelStartCol", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SelStartCol = value;
            }
        }

        /// <summary>
        /// Row index where the selection starts, read and written directly on the control.
        /// </summary>
        [DispId(0x3f), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelStartRow
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SelStartRow", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SelStartRow;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SelStartRow", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SelStartRow = value;
            }
        }

        /// <summary>
        /// Column index where the selection ends; no check here keeps it at or after SelStartCol.
        /// </summary>
        [DispId(0x40), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelEndCol
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SelEndCol", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SelEndCol;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SelEndCol", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SelEndCol = value;
            }
        }

        /// <summary>
        /// Row index where the selection ends; ordering against SelStartRow is not enforced by the
        /// wrapper.
        /// </summary>
        [DispId(0x41), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelEndRow
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SelEndRow", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SelEndRow;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("SelEndRow", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SelEndRow = value;
            }
        }

        /// <summary>
        /// Boolean forwarded to the control.
        /// </summary>
        [Bindable(true), DispId(0x21), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AllowSplitters
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AllowSplitters", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AllowSplitters;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AllowSplitters", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AllowSplitters = value;
            }
        }

        /// <summary>
        /// Boolean forwarded to the control with the usual guard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true), DispId(0x22)]
        public virtual bool QueryByPass
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("QueryByPass", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.QueryByPass;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("QueryByPass", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.QueryByPass = value;
            }
        }

        /// <summary>
        /// Not marked Bindable, but otherwise a plain string pass-through.
        /// </summary>
        [DispId(0x42), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string DataPath
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DataPath", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DataPath;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DataPath", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DataPath = value;
            }
        }

        /// <summary>
        /// Caption string forwarded as given.
        /// </summary>
        [DispId(40), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string DataNotAvailableCaption
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DataNotAvailableCaption", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DataNotAvailableCaption;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DataNotAvailableCaption", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DataNotAvailableCaption = value;
            }
        }

        /// <summary>
        /// Browsable(false) keeps this collection out of the property grid; the getter returns the
        /// Fields object the control hands back and there is no setter.
        /// </summary>
        [Browsable(false), DispId(200), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Fields Fields
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Fields", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Fields;
            }
        }

        /// <summary>
        /// Same read-only pattern as Fields, for the row fields.
        /// </summary>
        [Browsable(false), DispId(0xc9), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Fields RowFields
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RowFields", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RowFields;
            }
        }

        /// <summary>
        /// Read-only collection for the column fields, hidden from the property grid.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0xca)]
        public virtual Fields ColFields
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ColFields", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ColFields;
            }
        }

        /// <summary>
        /// Read-only collection for the data fields, same guard and hiding.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0xcb)]
        public virtual Fields DataFields
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DataFields", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DataFields;
            }
        }

        /// <summary>
        /// Read-only collection for the hidden fields.
        /// </summary>
        [Browsable(false), DispId(0xcd), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Fields HiddenFields
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HiddenFields", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.HiddenFields;
            }
        }

        /// <summary>
        /// Read-only collection for the page fields; PageFieldsVisible and PageFieldsWrap are
        /// separate settings.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x213)]
        public virtual Fields PageFields
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PageFields", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PageFields;
            }
        }

        /// <summary>
        /// Boolean forwarded to the control with the standard guard.
        /// </summary>
        [Bindable(true), DispId(0x216), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool PageFieldsVisible
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PageFieldsVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PageFieldsVisible;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PageFieldsVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PageFieldsVisible = value;
            }
        }

        /// <summary>
        /// PrtOrientation enum forwarded unchanged; not Bindable.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x223)]
        public virtual PrtOrientation PrinterOrientation
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrinterOrientation", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PrinterOrientation;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrinterOrientation", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PrinterOrientation = value;
            }
        }

        /// <summary>
        /// OLE color conversion like GridColor. This and the colors and fonts up to FooterFont
        /// carry no Bindable attribute, unlike the earlier ones.
        /// </summary>
        [Bindable(true), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x24f)]
        public virtual Color CubeBackColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CubeBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.CubeBackColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CubeBackColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CubeBackColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Same conversion and null guard as CubeBackColor.
        /// </summary>
        [DispId(0x250), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
        public virtual Color FilteredFieldBackColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FilteredFieldBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.FilteredFieldBackColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FilteredFieldBackColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FilteredFieldBackColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Foreground partner of FilteredFieldBackColor.
        /// </summary>
        [DispId(0x251), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
        public virtual Color FilteredFieldForeColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FilteredFieldForeColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.FilteredFieldForeColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FilteredFieldForeColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FilteredFieldForeColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Same Font and StdFont conversion as HeadingsFont, written through let_FilteredFieldFont.
        /// </summary>
        [DispId(0x252), ComAliasName("stdole.StdFont"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Font FilteredFieldFont
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FilteredFieldFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetFontFromIFont(this.ocx.FilteredFieldFont);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FilteredFieldFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
                StdFont @object = (StdFont) AxHost.GetIFontFromFont(value);
                this.ocx.let_FilteredFieldFont(@object);
            }
        }

        /// <summary>
        /// OLE color conversion for the header background; distinct from HeadingsBackColor, which
        /// is its own property.
        /// </summary>
        [DispId(0x253), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32")]
        public virtual Color HeaderBackColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.HeaderBackColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderBackColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HeaderBackColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Header text color, partner of HeaderBackColor.
        /// </summary>
        [ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x254)]
        public virtual Color HeaderForeColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderForeColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.HeaderForeColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderForeColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.HeaderForeColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Font conversion written through let_HeaderFont; a failed StdFont cast stops the set.
        /// </summary>
        [ComAliasName("stdole.StdFont"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x255)]
        public virtual Font HeaderFont
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetFontFromIFont(this.ocx.HeaderFont);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HeaderFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
                StdFont @object = (StdFont) AxHost.GetIFontFromFont(value);
                this.ocx.let_HeaderFont(@object);
            }
        }

        /// <summary>
        /// OLE color conversion for the footer background.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("System.UInt32"), DispId(0x256)]
        public virtual Color FooterBackColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.FooterBackColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterBackColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FooterBackColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Footer text color, partner of FooterBackColor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x257), ComAliasName("System.UInt32")]
        public virtual Color FooterForeColor
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterForeColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetColorFromOleColor(this.ocx.FooterForeColor);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterForeColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.FooterForeColor = AxHost.GetOleColorFromColor(value);
            }
        }

        /// <summary>
        /// Font conversion written through let_FooterFont, the last of the font properties.
        /// </summary>
        [DispId(600), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ComAliasName("stdole.StdFont")]
        public virtual Font FooterFont
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return AxHost.GetFontFromIFont(this.ocx.FooterFont);
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("FooterFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
                StdFont @object = (StdFont) AxHost.GetIFontFromFont(value);
                this.ocx.let_FooterFont(@object);
            }
        }

        /// <summary>
        /// Integer forwarded without range checks; how it affects LoadProgress events is decided
        /// inside the control.
        /// </summary>
        [DispId(0x25d), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int LoadProgressNotifyDelay
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LoadProgressNotifyDelay", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.LoadProgressNotifyDelay;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LoadProgressNotifyDelay", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.LoadProgressNotifyDelay = value;
            }
        }

        /// <summary>
        /// Boolean forwarded to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x22a)]
        public virtual bool PrintRowFieldNames
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrintRowFieldNames", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PrintRowFieldNames;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrintRowFieldNames", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PrintRowFieldNames = value;
            }
        }

        /// <summary>
        /// Column partner of PrintRowFieldNames.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x22b)]
        public virtual bool PrintColFieldNames
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrintColFieldNames", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PrintColFieldNames;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrintColFieldNames", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PrintColFieldNames = value;
            }
        }

        /// <summary>
        /// A short forwarded as is; not Bindable.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x22d)]
        public virtual short DriverPrompt
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DriverPrompt", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DriverPrompt;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("DriverPrompt", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DriverPrompt = value;
            }
        }

        /// <summary>
        /// String forwarded to the control and read back from it on get; this class keeps no copy.
        /// </summary>
        [DispId(0x23b), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Password
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Password", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Password;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Password", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Password = value;
            }
        }

        /// <summary>
        /// MousePointerConstants from the control's own library, separate from Control.Cursor;
        /// setting one does not change the other in this class.
        /// </summary>
        [DispId(-521), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual MousePointerConstants MousePointer
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MousePointer", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MousePointer;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("MousePointer", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.MousePointer = value;
            }
        }

        /// <summary>
        /// Boolean forwarded to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x23e)]
        public virtual bool PrinterSizeToFit
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrinterSizeToFit", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PrinterSizeToFit;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrinterSizeToFit", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PrinterSizeToFit = value;
            }
        }

        /// <summary>
        /// String forwarded to the control with the standard guard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(0x263)]
        public virtual string PrinterJobName
        {
            get
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrinterJobName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PrinterJobName;
            }
            set
            {
                if (this.ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("PrinterJobName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PrinterJobName = value;
            }
        }

        /// <summary>
        /// Accessors are written out so each add and remove runs under
        /// MethodImplOptions.Synchronized, which locks on this instance, and combines or removes
        /// the handler on the private field that RaiseOnBeforeQuery reads. Removing a handler that
        /// was never added leaves the field unchanged.
        /// </summary>
        public event IDCubeEvents_BeforeQueryEventHandler BeforeQuery
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.beforeQueryEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.beforeQueryEvent -= value;
            }
        }

        /// <summary>
        /// Same locked add and remove pattern over invalidFilterEvent, which RaiseOnInvalidFilter
        /// reads.
        /// </summary>
        public event EventHandler InvalidFilter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.invalidFilterEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.invalidFilterEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over loadProgressEvent; handlers get IDCubeEvents_LoadProgressEvent
        /// arguments through RaiseOnLoadProgress.
        /// </summary>
        public event IDCubeEvents_LoadProgressEventHandler LoadProgress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.loadProgressEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.loadProgressEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over expandEvent, fired by RaiseOnExpand.
        /// </summary>
        public event IDCubeEvents_ExpandEventHandler Expand
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.expandEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.expandEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over fetchDataEvent, fired by RaiseOnFetchData with plain EventArgs.
        /// </summary>
        public event EventHandler FetchData
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.fetchDataEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.fetchDataEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over loadCompletedEvent.
        /// </summary>
        public event EventHandler LoadCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.loadCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.loadCompletedEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over filterEvent.
        /// </summary>
        public event EventHandler Filter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.filterEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.filterEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over pivotEvent.
        /// </summary>
        public event EventHandler Pivot
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.pivotEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.pivotEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over queryCompletedEvent.
        /// </summary>
        public event EventHandler QueryCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.queryCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.queryCompletedEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over errorEvent; the name Error does not clash with any Control member.
        /// </summary>
        public event IDCubeEvents_ErrorEventHandler Error
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.errorEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.errorEvent -= value;
            }
        }

        /// <summary>
        /// Locked accessors over fetchAttributesEvent.
        /// </summary>
        public event IDCubeEvents_FetchAttributesEventHandler FetchAttributes
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.fetchAttributesEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.fetchAttributesEvent -= value;
            }
        }

        /// <summary>
        /// Named MouseUpEvent so it stays distinct from Control.MouseUp; subscribing to
        /// Control.MouseUp does not receive what RaiseOnMouseUpEvent fires.
        /// </summary>
        public event IDCubeEvents_MouseUpEventHandler MouseUpEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.mouseUpEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.mouseUpEvent -= value;
            }
        }

        /// <summary>
        /// Same naming as MouseUpEvent, kept apart from Control.MouseMove.
        /// </summary>
        public event IDCubeEvents_MouseMoveEventHandler MouseMoveEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.mouseMoveEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.mouseMoveEvent -= value;
            }
        }

        /// <summary>
        /// Kept apart from Control.MouseDown in the same way.
        /// </summary>
        public event IDCubeEvents_MouseDownEventHandler MouseDownEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.mouseDownEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.mouseDownEvent -= value;
            }
        }

        /// <summary>
        /// DblClick does not collide with Control.DoubleClick, so it carries no suffix; it is fired
        /// only by RaiseOnDblClick.
        /// </summary>
        public event EventHandler DblClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.dblClickEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.dblClickEvent -= value;
            }
        }

        /// <summary>
        /// Named ClickEvent so it does not hide Control.Click; handlers on Control.Click are not
        /// called by RaiseOnClickEvent.
        /// </summary>
        public event EventHandler ClickEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.clickEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.clickEvent -= value;
            }
        }

        /// <summary>
        /// Kept apart from Control.KeyUp, and typed with the control's own delegate.
        /// </summary>
        public event IDCubeEvents_KeyUpEventHandler KeyUpEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.keyUpEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.keyUpEvent -= value;
            }
        }

        /// <summary>
        /// Kept apart from Control.KeyDown in the same way.
        /// </summary>
        public event IDCubeEvents_KeyDownEventHandler KeyDownEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.keyDownEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.keyDownEvent -= value;
            }
        }

        /// <summary>
        /// Kept apart from Control.KeyPress in the same way.
        /// </summary>
        public event IDCubeEvents_KeyPressEventHandler KeyPressEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.keyPressEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.keyPressEvent -= value;
            }
        }

        /// <summary>
        /// The class default event through the DefaultEvent attribute; locked accessors over
        /// selChangeEvent.
        /// </summary>
        public event EventHandler SelChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.selChangeEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.selChangeEvent -= value;
            }
        }

        /// <summary>
        /// The string is the control's class ID, which AxHost uses to create the COM object.
        /// </summary>
        public AxDCube() : base("6d63f73d-3688-3000-9c0f-00a0c90f29fc")
        {
            // About is registered as the about-box handler; because About throws while ocx is
            // null, the box can only be shown once the control exists.
            base.SetAboutBoxDelegate(new AxHost.AboutBoxDelegate(this.About));
        }

        /// <summary>
        /// Returns the Field object the control maps to the given column index; the index is not
        /// range-checked here.
        /// </summary>
        public virtual Field GetDataFieldFromColumn(int columnIndex)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetDataFieldFromColumn", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetDataFieldFromColumn(columnIndex);
        }

        /// <summary>
        /// The four flags carry [Optional], so C# callers may omit them and they then arrive as
        /// false, meaning a call with only fileName exports with all four options off.
        /// </summary>
        public virtual void ExportToHTML(string fileName, [Optional] bool includeTotals, [Optional] bool exportFormattedNumbers, [Optional] bool includeColors, [Optional] bool mergeSameRowsAndColumns)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ExportToHTML", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ExportToHTML(fileName, includeTotals, exportFormattedNumbers, includeColors, mergeSameRowsAndColumns);
        }

        /// <summary>
        /// Same signature and optional flags as ExportToHTML, forwarded to the control's Excel
        /// export.
        /// </summary>
        public virtual void ExportToExcel(string fileName, [Optional] bool includeTotals, [Optional] bool exportFormattedNumbers, [Optional] bool includeColors, [Optional] bool mergeSameRowsAndColumns)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ExportToExcel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ExportToExcel(fileName, includeTotals, exportFormattedNumbers, includeColors, mergeSameRowsAndColumns);
        }

        /// <summary>
        /// Boolean answer from the control for one row index.
        /// </summary>
        public virtual bool IsRowHasTotal(int rowIndex)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("IsRowHasTotal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.IsRowHasTotal(rowIndex);
        }

        /// <summary>
        /// Column counterpart of IsRowHasTotal.
        /// </summary>
        public virtual bool IsColumnHasTotal(int columnIndex)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("IsColumnHasTotal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.IsColumnHasTotal(columnIndex);
        }

        /// <summary>
        /// Integer from the control with no arguments; the wrapper adds no caching.
        /// </summary>
        public virtual int GetMaxRowDepth()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetMaxRowDepth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetMaxRowDepth();
        }

        /// <summary>
        /// Column counterpart of GetMaxRowDepth.
        /// </summary>
        public virtual int GetMaxColDepth()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetMaxColDepth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetMaxColDepth();
        }

        /// <summary>
        /// Takes both a column index and a field position and returns the control's answer for that
        /// pair.
        /// </summary>
        public virtual bool IsColumnHeadingExpanded(int columnIndex, int fieldPosition)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("IsColumnHeadingExpanded", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.IsColumnHeadingExpanded(columnIndex, fieldPosition);
        }

        /// <summary>
        /// Row counterpart of IsColumnHeadingExpanded with the same pair of indexes.
        /// </summary>
        public virtual bool IsRowHeadingExpanded(int rowIndex, int fieldPosition)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("IsRowHeadingExpanded", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.IsRowHeadingExpanded(rowIndex, fieldPosition);
        }

        /// <summary>
        /// The expand flag chooses between expanding and collapsing the heading at columnIndex and
        /// fieldPosition; the same pair of indexes as IsColumnHeadingExpanded.
        /// </summary>
        public virtual void ExpandColumn(int columnIndex, int fieldPosition, bool expand)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ExpandColumn", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ExpandColumn(columnIndex, fieldPosition, expand);
        }

        /// <summary>
        /// Row counterpart of ExpandColumn.
        /// </summary>
        public virtual void ExpandRow(int rowIndex, int fieldPosition, bool expand)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ExpandRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ExpandRow(rowIndex, fieldPosition, expand);
        }

        /// <summary>
        /// Forwards a row and column pair; the order is row first, unlike the column-first setters
        /// such as set_ColWidth.
        /// </summary>
        public virtual void EnsureVisible(int row, int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("EnsureVisible", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EnsureVisible(row, column);
        }

        /// <summary>
        /// Exposed as a method because the interface's TextValue property takes row and column
        /// arguments, which a C# property cannot.
        /// </summary>
        public virtual string get_TextValue(int row, int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_TextValue", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_TextValue(row, column);
        }

        /// <summary>
        /// Column count for print preview, read from the control; separate from ColCount.
        /// </summary>
        public virtual int GetPreviewColumnCount()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetPreviewColumnCount", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetPreviewColumnCount();
        }

        /// <summary>
        /// Width of one preview column as reported by the control.
        /// </summary>
        public virtual int GetPreviewColumnWidth(int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetPreviewColumnWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetPreviewColumnWidth(column);
        }

        /// <summary>
        /// Writes a preview column width; column comes first, then width.
        /// </summary>
        public virtual void SetPreviewColumnWidth(int column, int width)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("SetPreviewColumnWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetPreviewColumnWidth(column, width);
        }

        /// <summary>
        /// Forwards an integer options value to the control's PropSheet method, separate from the
        /// argument-less _PropSheet.
        /// </summary>
        public virtual void PropSheet(int options)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("PropSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PropSheet(options);
        }

        /// <summary>
        /// Both arguments are typed object and passed through unchanged; nothing checks pPrinter or
        /// pPages here.
        /// </summary>
        public virtual void _DDRenderToCanvas(object pPrinter, object pPages)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("_DDRenderToCanvas", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx._DDRenderToCanvas(pPrinter, pPages);
        }

        /// <summary>
        /// Argument-less sibling of PropSheet, calling a different interface member.
        /// </summary>
        public virtual void _PropSheet()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("_PropSheet", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx._PropSheet();
        }

        /// <summary>
        /// Parameterized-property getter for a row's depth; GetRowDepth further down calls a
        /// different interface member and the wrapper does not relate the two.
        /// </summary>
        public virtual int get_RowDepth(int row)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_RowDepth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_RowDepth(row);
        }

        /// <summary>
        /// Column counterpart of get_RowDepth, separate from GetColDepth.
        /// </summary>
        public virtual int get_ColDepth(int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_ColDepth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ColDepth(column);
        }

        /// <summary>
        /// Parameterized getter for the next row after a given row; GetNextRow calls a different
        /// interface member.
        /// </summary>
        public virtual int get_NextRow(int row)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_NextRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_NextRow(row);
        }

        /// <summary>
        /// Column counterpart of get_NextRow.
        /// </summary>
        public virtual int get_NextCol(int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_NextCol", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_NextCol(column);
        }

        /// <summary>
        /// The record is typed object and forwarded as is; AddRow is a separate interface member
        /// with the same argument type.
        /// </summary>
        public virtual void AddRowEx(object record)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AddRowEx", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AddRowEx(record);
        }

        /// <summary>
        /// Takes no position argument and returns the HitRecord the control computes.
        /// </summary>
        public virtual HitRecord CalcHit()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("CalcHit", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.CalcHit();
        }

        /// <summary>
        /// Also the about-box delegate set in the constructor, so the about-box verb inherits this
        /// null check.
        /// </summary>
        public virtual void About()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("About", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.About();
        }

        /// <summary>
        /// Record forwarded as an object, like AddRowEx.
        /// </summary>
        public virtual void AddRow(object record)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("AddRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AddRow(record);
        }

        /// <summary>
        /// Returns an object for the heading at a row and depth; its runtime type depends on what
        /// the control returns.
        /// </summary>
        public virtual object get_RowHeading(int row, int depth)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_RowHeading", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_RowHeading(row, depth);
        }

        /// <summary>
        /// Column counterpart of get_RowHeading.
        /// </summary>
        public virtual object get_ColHeading(int column, int depth)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_ColHeading", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ColHeading(column, depth);
        }

        /// <summary>
        /// The control's boolean result is returned unchanged; a false result is not turned into an
        /// exception here.
        /// </summary>
        public virtual bool Load(string fileName)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("Load", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.Load(fileName);
        }

        /// <summary>
        /// Returns the control's boolean as is; options is the control's own SaveOptions enum.
        /// </summary>
        public virtual bool Save(string fileName, SaveOptions options)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("Save", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.Save(fileName, options);
        }

        /// <summary>
        /// Separate query from get_DataValue, since the double returned there cannot express a
        /// missing value.
        /// </summary>
        public virtual bool get_IsNull(int row, int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_IsNull", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_IsNull(row, column);
        }

        /// <summary>
        /// Numeric cell value as a double for a row and column pair.
        /// </summary>
        public virtual double get_DataValue(int row, int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_DataValue", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_DataValue(row, column);
        }

        /// <summary>
        /// Column first, then the new width in the parameter named retval, forwarded to the
        /// interface's set_ColWidth.
        /// </summary>
        public virtual void set_ColWidth(int column, float retval)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("set_ColWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.set_ColWidth(column, retval);
        }

        /// <summary>
        /// Reads the float width of one column, the read side of set_ColWidth.
        /// </summary>
        public virtual float get_ColWidth(int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("get_ColWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_ColWidth(column);
        }

        /// <summary>
        /// Integer from the control for a row and column pair, forwarded without change.
        /// </summary>
        public virtual int DataPosition(int row, int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("DataPosition", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DataPosition(row, column);
        }

        /// <summary>
        /// No arguments; the control does the work, and the wrapper adds nothing before or after
        /// the call.
        /// </summary>
        public virtual void RecalcData()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("RecalcData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RecalcData();
        }

        /// <summary>
        /// Separate interface call from RecalcData; neither one calls the other here.
        /// </summary>
        public virtual void RefreshData()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("RefreshData", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RefreshData();
        }

        /// <summary>
        /// Page bounds are shorts, so they cannot exceed the short range; the control's boolean
        /// result is returned unchanged.
        /// </summary>
        public virtual bool Print(bool displayPrintDialog, short fromPage, short toPage)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("Print", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.Print(displayPrintDialog, fromPage, toPage);
        }

        /// <summary>
        /// Void call into the control with no options.
        /// </summary>
        public virtual void PrintPreview()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("PrintPreview", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintPreview();
        }

        /// <summary>
        /// Named CtlRefresh because Control.Refresh already exists; this one calls the control's
        /// own Refresh, not the Windows Forms repaint.
        /// </summary>
        public virtual void CtlRefresh()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("CtlRefresh", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Refresh();
        }

        /// <summary>
        /// Another depth query for a row, calling a different interface member than get_RowDepth.
        /// </summary>
        public virtual int GetRowDepth(int row)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetRowDepth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetRowDepth(row);
        }

        /// <summary>
        /// Column counterpart of GetRowDepth.
        /// </summary>
        public virtual int GetColDepth(int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetColDepth", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetColDepth(column);
        }

        /// <summary>
        /// Next row query through a different interface member than get_NextRow.
        /// </summary>
        public virtual int GetNextRow(int row)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetNextRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetNextRow(row);
        }

        /// <summary>
        /// Column counterpart of GetNextRow.
        /// </summary>
        public virtual int GetNextCol(int column)
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetNextCol", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetNextCol(column);
        }

        /// <summary>
        /// No arguments; forwards straight to the control.
        /// </summary>
        public virtual void PerformanceDlg()
        {
            if (this.ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("PerformanceDlg", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PerformanceDlg();
        }

        /// <summary>
        /// AxHost calls this to hook up events. Any failure is swallowed, so the control keeps
        /// working but none of this class's events fire and cookie may remain null.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxDCubeEventMulticaster(this);
                // ConnectionPointCookie looks up the IDCubeEvents connection point on ocx and
                // attaches the sink; it throws if ocx is null or the point is missing, which the
                // empty catch absorbs.
                this.cookie = new ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(IDCubeEvents));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// AxHost calls this when tearing events down. If CreateSink never assigned cookie, the
        /// call throws NullReferenceException, which the catch absorbs.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// AxHost calls this once the COM object exists; it is the only place ocx is assigned.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                // GetOcx returns the underlying COM object; the cast throws if it does not
                // implement IDCube, the catch absorbs that, and ocx stays null so every guarded
                // member then throws InvalidActiveXStateException.
                this.ocx = (IDCube) base.GetOcx();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Being internal, only code in this assembly can fire the event. The sender and argument
        /// object go to handlers unchanged; handlers run synchronously on the calling thread, and
        /// an exception from one propagates back to the caller of this method.
        /// </summary>
        internal void RaiseOnBeforeQuery(object sender, IDCubeEvents_BeforeQueryEvent e)
        {
            if (this.beforeQueryEvent != null)
            {
                this.beforeQueryEvent(sender, e);
            }
        }

        /// <summary>
        /// No-op without subscribers; otherwise passes the plain EventArgs on to InvalidFilter
        /// handlers.
        /// </summary>
        internal void RaiseOnInvalidFilter(object sender, EventArgs e)
        {
            if (this.invalidFilterEvent != null)
            {
                this.invalidFilterEvent(sender, e);
            }
        }

        /// <summary>
        /// Passes the IDCubeEvents_LoadProgressEvent object to LoadProgress handlers, which all
        /// receive the same instance.
        /// </summary>
        internal void RaiseOnLoadProgress(object sender, IDCubeEvents_LoadProgressEvent e)
        {
            if (this.loadProgressEvent != null)
            {
                this.loadProgressEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires Expand with its argument object; does nothing when expandEvent is null.
        /// </summary>
        internal void RaiseOnExpand(object sender, IDCubeEvents_ExpandEvent e)
        {
            if (this.expandEvent != null)
            {
                this.expandEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires FetchData with the given EventArgs, or nothing if no handler is attached.
        /// </summary>
        internal void RaiseOnFetchData(object sender, EventArgs e)
        {
            if (this.fetchDataEvent != null)
            {
                this.fetchDataEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires LoadCompleted; same null check and pass-through.
        /// </summary>
        internal void RaiseOnLoadCompleted(object sender, EventArgs e)
        {
            if (this.loadCompletedEvent != null)
            {
                this.loadCompletedEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires Filter with the given sender and arguments.
        /// </summary>
        internal void RaiseOnFilter(object sender, EventArgs e)
        {
            if (this.filterEvent != null)
            {
                this.filterEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires Pivot; no-op without subscribers.
        /// </summary>
        internal void RaiseOnPivot(object sender, EventArgs e)
        {
            if (this.pivotEvent != null)
            {
                this.pivotEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires QueryCompleted with the given sender and EventArgs.
        /// </summary>
        internal void RaiseOnQueryCompleted(object sender, EventArgs e)
        {
            if (this.queryCompletedEvent != null)
            {
                this.queryCompletedEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires Error with its IDCubeEvents_ErrorEvent object; with no subscribers the error is
        /// not reported anywhere by this class.
        /// </summary>
        internal void RaiseOnError(object sender, IDCubeEvents_ErrorEvent e)
        {
            if (this.errorEvent != null)
            {
                this.errorEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires FetchAttributes, passing every handler the same argument object.
        /// </summary>
        internal void RaiseOnFetchAttributes(object sender, IDCubeEvents_FetchAttributesEvent e)
        {
            if (this.fetchAttributesEvent != null)
            {
                this.fetchAttributesEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires MouseUpEvent, not Control.MouseUp.
        /// </summary>
        internal void RaiseOnMouseUpEvent(object sender, IDCubeEvents_MouseUpEvent e)
        {
            if (this.mouseUpEvent != null)
            {
                this.mouseUpEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires MouseMoveEvent, not Control.MouseMove.
        /// </summary>
        internal void RaiseOnMouseMoveEvent(object sender, IDCubeEvents_MouseMoveEvent e)
        {
            if (this.mouseMoveEvent != null)
            {
                this.mouseMoveEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires MouseDownEvent, not Control.MouseDown.
        /// </summary>
        internal void RaiseOnMouseDownEvent(object sender, IDCubeEvents_MouseDownEvent e)
        {
            if (this.mouseDownEvent != null)
            {
                this.mouseDownEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires DblClick with plain EventArgs.
        /// </summary>
        internal void RaiseOnDblClick(object sender, EventArgs e)
        {
            if (this.dblClickEvent != null)
            {
                this.dblClickEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires ClickEvent, not Control.Click.
        /// </summary>
        internal void RaiseOnClickEvent(object sender, EventArgs e)
        {
            if (this.clickEvent != null)
            {
                this.clickEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires KeyUpEvent, not Control.KeyUp.
        /// </summary>
        internal void RaiseOnKeyUpEvent(object sender, IDCubeEvents_KeyUpEvent e)
        {
            if (this.keyUpEvent != null)
            {
                this.keyUpEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires KeyDownEvent, not Control.KeyDown.
        /// </summary>
        internal void RaiseOnKeyDownEvent(object sender, IDCubeEvents_KeyDownEvent e)
        {
            if (this.keyDownEvent != null)
            {
                this.keyDownEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires KeyPressEvent, not Control.KeyPress.
        /// </summary>
        internal void RaiseOnKeyPressEvent(object sender, IDCubeEvents_KeyPressEvent e)
        {
            if (this.keyPressEvent != null)
            {
                this.keyPressEvent(sender, e);
            }
        }

        /// <summary>
        /// Fires SelChange, the class default event, with the given sender and EventArgs.
        /// </summary>
        internal void RaiseOnSelChange(object sender, EventArgs e)
        {
            if (this.selChangeEvent != null)
            {
                this.selChangeEvent(sender, e);
            }
        }
    }
}
