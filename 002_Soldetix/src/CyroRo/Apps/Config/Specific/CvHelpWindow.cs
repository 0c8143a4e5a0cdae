/*
 * Makes a distinct window settings type whose serializer reuses CvWindow's and changes only the
 * object created on load.
 */
using System;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Specific
{
    /// <summary>
    /// Placement of the help window.
    /// </summary>
    [QsSerializer(typeof(HelpWindowSerializer))]
    public sealed class CvHelpWindow : CvWindow, IEquatable<CvHelpWindow>
    {
        public bool Equals(CvHelpWindow other)
        {
            return base.Equals(other);
        }

        private sealed class HelpWindowSerializer : PrivateSerializer
        {
            /// <summary>
            /// Without this override, loading would yield a plain CvWindow.
            /// </summary>
            protected override CvWindow Create()
            {
                return new CvHelpWindow();
            }
        }
    }
}
