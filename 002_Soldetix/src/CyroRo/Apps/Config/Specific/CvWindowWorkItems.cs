/*
 * Holds the work-item window's filters, date bounds and sort choice so they can be compared,
 * copied, written to the settings by key and read back. IsValid has a private setter and is set
 * only by the constructor. Every other value has a public setter. The nested serializer writes
 * each property under its own key. It rebuilds a record by passing the stored validity to the
 * constructor and setting the rest in an object initializer.
 */
using System;
using Belsavo.Apps.Defs.UI;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Builder.Serialization;

namespace CyroRo.Apps.Config.Specific
{
    /// <summary>
    /// Filters of the work-item window. Only an instance built with isValid true is restored.
    /// </summary>
    [QsSerializer(typeof(PrivateSerializer))]
    public sealed class CvWindowWorkItems : IEquatable<CvWindowWorkItems>, ICloneable
    {
        public bool IsValid { get; private set; }
        public bool IsOpen { get; set; }
        public PolicyAnalysisPeriod AnalysisPeriod { get; set; }
        public bool SortByName { get; set; }
        public FilterByInvoiced FilterByInvoiced { get; set; }
        public FilterByHidden FilterByHidden { get; set; }
        public string FilterTaskName { get; set; }
        public string FilterComment { get; set; }
        public string FilterEvidence { get; set; }
        public DateTime DateFromVal { get; set; }
        public DateTime DateToVal { get; set; }
        public bool DateFromOn { get; set; }
        public bool DateToOn { get; set; }

        /// <summary>
        /// A parameterless construction gives an invalid record with empty filter texts, false
        /// flags and DateTime.MinValue for both dates.
        /// </summary>
        public CvWindowWorkItems()
            : this(false)
        {
        }

        public CvWindowWorkItems(bool isValid)
        {
            IsValid = isValid;
            // The filter texts start as empty strings rather than null, so a fresh record writes
            // empty text and gives readers a string.
            FilterTaskName = string.Empty;
            FilterComment = string.Empty;
            FilterEvidence = string.Empty;
        }

        /// <summary>
        /// The == operator compares strings by content, ordinally, so filters that differ only in
        /// letter case are not equal. DateTime == compares ticks only and ignores Kind.
        /// </summary>
        public bool Equals(CvWindowWorkItems other)
        {
            return other != null
                && IsValid == other.IsValid
                && IsOpen == other.IsOpen
                && AnalysisPeriod == other.AnalysisPeriod
                && SortByName == other.SortByName
                && FilterByInvoiced == other.FilterByInvoiced
                && FilterByHidden == other.FilterByHidden
                && FilterTaskName == other.FilterTaskName
                && FilterComment == other.FilterComment
                && FilterEvidence == other.FilterEvidence
                && DateFromVal == other.DateFromVal
                && DateToVal == other.DateToVal
                && DateFromOn == other.DateFromOn
                && DateToOn == other.DateToOn;
        }

        public object Clone()
        {
            // A shallow copy suffices for the strings because they are immutable. Assigning a new
            // filter text on the copy replaces only the copy's reference and leaves the original's
            // text as it was.
            return MemberwiseClone();
        }

        private sealed class PrivateSerializer : ICustomSerializer
        {
            /// <summary>
            /// The stored key names, each used once to write in Serialize and once to read in
            /// Deserialize; changing one changes both.
            /// </summary>
            private const string STR_VALID = "IsValid";
            private const string STR_OPEN = "IsOpen";
            private const string STR_PERIOD = "AnalysisPeriod";
            private const string STR_SORT = "SortByName";
            private const string STR_INVOICED = "FilterByInvoiced";
            private const string STR_HIDDEN = "FilterByHidden";
            private const string STR_TASKNAME = "FilterTaskName";
            private const string STR_COMMENT = "FilterComment";
            private const string STR_EVIDENCE = "FilterEvidence";
            private const string STR_FROM = "DateFromVal";
            private const string STR_TO = "DateToVal";
            private const string STR_FROMON = "DateFromOn";
            private const string STR_TOON = "DateToOn";

            public void Serialize(ISerializationContext serialContext, object obj)
            {
                CvWindowWorkItems o = obj.Casted<CvWindowWorkItems>();
                serialContext.Serialize(STR_VALID, o.IsValid);
                serialContext.Serialize(STR_OPEN, o.IsOpen);
                serialContext.Serialize(STR_PERIOD, o.AnalysisPeriod);
                serialContext.Serialize(STR_SORT, o.SortByName);
                serialContext.Serialize(STR_INVOICED, o.FilterByInvoiced);
                serialContext.Serialize(STR_HIDDEN, o.FilterByHidden);
                serialContext.Serialize(STR_TASKNAME, o.FilterTaskName);
                serialContext.Serialize(STR_COMMENT, o.FilterComment);
                serialContext.Serialize(STR_EVIDENCE, o.FilterEvidence);
                serialContext.Serialize(STR_FROM, o.DateFromVal);
                serialContext.Serialize(STR_TO, o.DateToVal);
                serialContext.Serialize(STR_FROMON, o.DateFromOn);
                serialContext.Serialize(STR_TOON, o.DateToOn);
            }

            public object Deserialize(IDeserializationContext deserialContext)
            {
                // The constructor stores IsValid and empties the three texts. The initializer then
                // sets every other property from the stored values, so all the constructor's text
                // defaults are overwritten.
                return new CvWindowWorkItems(deserialContext.Deserialize<bool>(STR_VALID))
                {
                    IsOpen = deserialContext.Deserialize<bool>(STR_OPEN),
                    AnalysisPeriod = deserialContext.Deserialize<PolicyAnalysisPeriod>(STR_PERIOD),
                    SortByName = deserialContext.Deserialize<bool>(STR_SORT),
                    FilterByInvoiced = deserialContext.Deserialize<FilterByInvoiced>(STR_INVOICED),
                    FilterByHidden = deserialContext.Deserialize<FilterByHidden>(STR_HIDDEN),
                    FilterTaskName = deserialContext.Deserialize<string>(STR_TASKNAME),
                    FilterComment = deserialContext.Deserialize<string>(STR_COMMENT),
                    FilterEvidence = deserialContext.Deserialize<string>(STR_EVIDENCE),
                    DateFromVal = deserialContext.Deserialize<DateTime>(STR_FROM),
                    DateToVal = deserialContext.Deserialize<DateTime>(STR_TO),
                    DateFromOn = deserialContext.Deserialize<bool>(STR_FROMON),
                    DateToOn = deserialContext.Deserialize<bool>(STR_TOON),
                };
            }
        }
    }
}
