using System;
using System.Drawing;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Specific
{
    /// <summary>
    /// Placement of a window (location, size, state) and whether it was open when last saved.
    /// IsValid stays false until a placement was taken from a real window.
    /// </summary>
    [QsSerializer(typeof(PrivateSerializer))]
    public class CvWindow : IEquatable<CvWindow>, ICloneable
    {
        public bool IsValid { get; private set; }
        public bool IsOpen { get; set; }
        public Point Location { get; private set; }
        public Size Size { get; private set; }
        public FormWindowState State { get; set; }

        /// <summary>
        /// Takes the placement of the main window. A minimised or maximised window gives its
        /// normal bounds, so restoring it to Normal later puts it back where it was.
        /// </summary>
        public void UpdateFromWindow(Form form)
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            Location = bounds.Location;
            Size = bounds.Size;
            State = form.WindowState;
            IsValid = true;
        }

        /// <summary>
        /// Takes the placement of a tool window; only its normal location and size are kept.
        /// </summary>
        public void UpdateFromWindowExtern(Form form)
        {
            UpdateFromWindow(form);
            State = FormWindowState.Normal;
        }

        public bool Equals(CvWindow other)
        {
            return other != null
                && other.GetType() == GetType()
                && IsValid == other.IsValid
                && IsOpen == other.IsOpen
                && Location == other.Location
                && Size == other.Size
                && State == other.State;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Shared by the subclasses, each of which names it in its own attribute.
        /// </summary>
        protected class PrivateSerializer : ICustomSerializer
        {
            private const string STR_VALID = "IsValid";
            private const string STR_OPEN = "IsOpen";
            private const string STR_LOCATION = "Location";
            private const string STR_SIZE = "Size";
            private const string STR_STATE = "State";

            protected virtual CvWindow Create()
            {
                return new CvWindow();
            }

            public void Serialize(ISerializationContext serialContext, object obj)
            {
                CvWindow o = obj.Casted<CvWindow>();
                serialContext.Serialize(STR_VALID, o.IsValid);
                serialContext.Serialize(STR_OPEN, o.IsOpen);
                serialContext.Serialize(STR_LOCATION, o.Location);
                serialContext.Serialize(STR_SIZE, o.Size);
                serialContext.Serialize(STR_STATE, o.State);
            }

            public object Deserialize(IDeserializationContext deserialContext)
            {
                CvWindow o = Create();
                o.IsValid = deserialContext.Deserialize<bool>(STR_VALID);
                o.IsOpen = deserialContext.Deserialize<bool>(STR_OPEN);
                o.Location = deserialContext.Deserialize<Point>(STR_LOCATION);
                o.Size = deserialContext.Deserialize<Size>(STR_SIZE);
                o.State = deserialContext.Deserialize<FormWindowState>(STR_STATE);
                return o;
            }
        }
    }
}
