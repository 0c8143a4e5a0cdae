/*
 * Returns null for null, empty or whitespace-only input; otherwise it hands the whole string to a
 * new Tokenizer and returns the root ParsedObject from ExtractObject.
 */
namespace Soldetix.Builder.Framework.Serial.Parsing {

    internal sealed class Parser {
        internal ParsedObject Parse( string serializationString ) {
            if ( serializationString == null || serializationString.Trim() == string.Empty ) return null;
            return new Tokenizer().ExtractObject( serializationString );
        }
    }
}
