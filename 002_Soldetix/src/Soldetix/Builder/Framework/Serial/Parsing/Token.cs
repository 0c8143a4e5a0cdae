/*
 * Immutable pair of a token type and an optional text value, both set once by a constructor.
 */
using Soldetix.Auriga.Bs.Core.Extensions;


namespace Soldetix.Builder.Framework.Serial.Parsing {


    internal sealed class Token {
        internal TokenType Type { get; private set; }
        internal string Value { get; private set; }

        internal Token( TokenType tokenType, string tokenValue ) {
            this.Type = tokenType;
            this.Value = tokenValue;
        }
        internal Token( TokenType tokenType ) : this( tokenType, null ) { }

        public override string ToString() {
            // Prints Type/Value, with #null in place of any value that IsRegular rejects.
            return string.Format( "{0}/{1}", Type, Value.IsRegular() ? Value : "#null" );
        }
    }
}
