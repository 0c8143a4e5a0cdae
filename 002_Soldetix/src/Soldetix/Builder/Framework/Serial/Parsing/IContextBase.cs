/*
 * Contract for parsing contexts: each returns a name, can be prepared, and traced.
 */
#region Soldetix.Builder.Framework.Serial.IContextBase

namespace Soldetix.Builder.Framework.Serial.Parsing
{
    internal interface IContextBase
    {
        string GetName();
        void PrepareForProcessing();
        void TraceContext();
    }
}

#endregion
