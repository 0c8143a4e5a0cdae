/*
 * Holds one node of the parse tree: a plain or quoted scalar in Value, or, for arrays and objects,
 * child nodes in Values, each child optionally carrying a Name.
 */
using Soldetix.Auriga.Bs.Core.Extensions;
using System.Collections.Generic;


namespace Soldetix.Builder.Framework.Serial {


    internal sealed class ParsedObject {

        internal enum ParsedType {
            Single,
            SingleQuoted,
            Array,
            Object,
        }

        internal ParsedType Type;
        internal string Name;
        internal string Value;
        internal List<ParsedObject> Values; // Array or Object.

        internal int Length {
            get { return Values == null ? 0 : Values.Count; }
        }

        /// <summary>
        /// Only an unquoted scalar spelled exactly null counts; a quoted null is a SingleQuoted
        /// node and is not null.
        /// </summary>
        internal bool IsNull {
            get { return Type == ParsedType.Single && Value == "null"; }
        }
        internal bool IsNamed {
            get { return Name.IsRegular(); }
        }

        internal ParsedObject this[int index] {
            get { return Values[index]; }
        }
        internal ParsedObject this[string name] {
            get { return Find(name); }
        }
        /// <summary>
        /// Linear scan that returns the first child whose Name matches exactly; it gives null when
        /// nothing matches or Values is null.
        /// </summary>
        private ParsedObject Find( string name ) {
            if ( Values != null ) {
                foreach ( ParsedObject componentObj in Values ) {
                    if ( componentObj.Name == name ) return componentObj;
                }
            }
            return null;
        }
    }
}
