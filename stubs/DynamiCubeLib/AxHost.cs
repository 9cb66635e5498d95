// Stand-in for System.Windows.Forms.AxHost, which hosts no ActiveX control under Mono: creates the managed control in this assembly whose [Guid] is the class id, with AxHost's font and OLE colour conversions.
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DynamiCubeLib;
using stdole;
using Font = System.Drawing.Font;

namespace AxDynamiCubeLib
{
    public class AxHost : Control
    {
        private readonly Guid clsid;
        private object ocx;

        public AxHost(string clsid) { this.clsid = new Guid(clsid); }

        public delegate void AboutBoxDelegate();

        public enum ActiveXInvokeKind { MethodInvoke, PropertyGet, PropertySet }

        [AttributeUsage(AttributeTargets.Class)]
        public sealed class ClsidAttribute : Attribute
        {
            /// <summary>
            /// The id is ignored here; the real attribute keeps it in its Value property.
            /// </summary>
            public ClsidAttribute(string clsid) { }
        }

        public class InvalidActiveXStateException : Exception
        {
            public InvalidActiveXStateException(string name, ActiveXInvokeKind kind) : base($"{kind} {name}: the ActiveX control is not attached.") { }
        }

        // Connects an IDCubeEvents sink to the stand-in control's events until Disconnect.
        public class ConnectionPointCookie
        {
            private readonly DCube source;
            private readonly IDCubeEvents sink;

            public ConnectionPointCookie(object source, object sink, Type eventInterface)
            {
                if (!(source is DCube cube) || !(sink is IDCubeEvents events) || eventInterface != typeof(IDCubeEvents))
                    throw new ArgumentException($"{source} raises no {eventInterface} events to {sink}.");
                (this.source = cube).Sinks.Add(this.sink = events);
            }

            public void Disconnect() { source.Sinks.Remove(sink); }
        }

        public object GetOcx() => ocx;

        /// <summary>
        /// The delegate is dropped here; the real AxHost keeps it to show the control's About box.
        /// </summary>
        protected void SetAboutBoxDelegate(AboutBoxDelegate d) { }
        protected bool PropsValid() => true;
        protected virtual void AttachInterfaces() { }
        protected virtual void CreateSink() { }
        protected virtual void DetachSink() { }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (ocx == null)
            {
                // Without a matching class nothing is created and GetOcx stays null; the real
                // AxHost creates the registered COM control.
                Type type = typeof(AxHost).Assembly.GetTypes().FirstOrDefault(t => t.IsClass && t.IsDefined(typeof(GuidAttribute), false) && t.GUID == clsid);
                if (type == null) return;
                ocx = Activator.CreateInstance(type);
                if (ocx is Control control)
                {
                    control.Dock = DockStyle.Fill;
                    Controls.Add(control);
                }
                AttachInterfaces();
            }
            CreateSink();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (ocx != null) DetachSink();
            base.OnHandleDestroyed(e);
        }

        protected static object GetIFontFromFont(Font font) => font == null ? null : new OleFont(font);

        protected static Font GetFontFromIFont(object font)
        {
            if (!(font is stdole.Font f)) return null;
            FontStyle style = (f.Bold ? FontStyle.Bold : 0) | (f.Italic ? FontStyle.Italic : 0) | (f.Underline ? FontStyle.Underline : 0) | (f.Strikethrough ? FontStyle.Strikeout : 0);
            return new Font(f.Name, (float)f.Size, style, GraphicsUnit.Point, (byte)f.Charset);
        }

        // OLE colour: 0x00BBGGRR.
        protected static uint GetOleColorFromColor(Color color) => (uint)(color.R | color.G << 8 | color.B << 16);

        /// <summary>
        /// Only the low three bytes count here, so a system-colour OLE value becomes a plain RGB
        /// colour; the real AxHost maps it to the system colour through ColorTranslator.FromOle.
        /// </summary>
        protected static Color GetColorFromOleColor(uint color) => Color.FromArgb((int)(color & 0xFF), (int)(color >> 8 & 0xFF), (int)(color >> 16 & 0xFF));
    }

    // A managed OLE font (stdole.StdFont is an interface here).
    internal class OleFont : StdFont
    {
        public OleFont(Font font)
        {
            Name = font.Name;
            Size = Math.Round((decimal)font.SizeInPoints, 2);
            Bold = font.Bold;
            Italic = font.Italic;
            Underline = font.Underline;
            Strikethrough = font.Strikeout;
            Charset = font.GdiCharSet;
            Weight = (short)(font.Bold ? 700 : 400);
        }

        public string Name { get; set; }
        public decimal Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public short Charset { get; set; }
        public short Weight { get; set; }

        event FontEvents_FontChangedEventHandler FontEvents_Event.FontChanged { add { } remove { } }
    }
}
