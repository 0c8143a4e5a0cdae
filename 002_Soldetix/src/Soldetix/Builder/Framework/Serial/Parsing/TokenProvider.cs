/*
 * Splits a serialization string into tokens one at a time for Tokenizer, using a rule-driven state
 * automat. A static rule table, built once and shared by every instance, lists transitions between
 * numbered states, each with a condition and an action on Context. Each TokenProvider owns one
 * Context, which holds the input, a read position, the word being collected and the last token.
 * GetNextToken runs the automat from the current position and returns whatever token the actions
 * left in Context.
 */
namespace Soldetix.Builder.Framework.Serial.Parsing {
    using Soldetix.Auriga.Bs.Core;
    using System.Diagnostics;
    using System.Text;

    internal sealed class TokenProvider {
        /// <summary>
        /// Cursor that the rules test and move: the Is... properties only inspect the character at
        /// position, while ConsumeChar and the whitespace skip in PrepareForProcessing advance it.
        /// </summary>
        internal class Context: IContextBase {
            /// <summary>
            /// Text collected for the current number, identifier or quoted string; StartNewWord
            /// replaces it, and it is null until the first word starts.
            /// </summary>
            private StringBuilder word;

            private string str;

            private int length;

            private int position;

            internal Token token {
                get;
                private set;
            }

            internal Context(string str) {
                // A null input is treated as empty, so the first scan yields an Eof token instead
                // of failing.
                this.str = str ?? string.Empty;
                this.length = this.str.Length;
                this.position = 0;
            }

            private bool IsIn {
                get {
                    return this.position < this.length;
                }
            }

            private char Chr {
                get {
                    return this.str[this.position];
                }
            }

            internal bool IsEof {
                get {
                    return this.position >= this.length;
                }
            }

            /// <summary>
            /// Parentheses become object tokens and brackets become array tokens; these characters
            /// also end a word through IsAfterWordChar.
            /// </summary>
            internal bool IsOneCharToken {
                get {
                    return this.IsIn && ":,[]()".IndexOf(this.Chr) != -1;
                }
            }

            internal bool IsDigit {
                get {
                    return this.IsIn && char.IsDigit(this.Chr);
                }
            }

            internal bool IsPoint {
                get {
                    return this.IsIn && this.Chr == '.';
                }
            }

            internal bool IsPlusMinusSign {
                get {
                    return this.IsIn && (this.Chr == '-' || this.Chr == '+');
                }
            }

            internal bool IsLetter {
                get {
                    return this.IsIn && char.IsLetter(this.Chr);
                }
            }

            internal bool IsQuote {
                get {
                    return this.IsIn && this.Chr == '"';
                }
            }

            internal bool IsFlatWs {
                get {
                    return this.IsIn && (this.Chr == ' ' || this.Chr == '\t');
                }
            }

            internal bool IsAfterWordChar {
                get {
                    // IsEof is tested first, so Chr is never read past the end. The ending
                    // character is left unconsumed for the next scan, so "12," yields WordSimple
                    // "12" and then Comma.
                    return this.IsEof || this.IsOneCharToken || char.IsWhiteSpace(this.Chr);
                }
            }

            internal bool IsInWordChar {
                get {
                    return this.IsIn && (char.IsLetterOrDigit(this.Chr) || this.Chr == '_');
                }
            }

            internal bool IsValidInQuoteChar {
                get {
                    return this.IsIn && this.Chr != '"';
                }
            }

            /// <summary>
            /// Reached only through the rule guarded by IsOneCharToken, so the default branch does
            /// not fire from the rule table; the character is consumed after the token is built.
            /// </summary>
            internal void MakeOneCharTokenAndAdvance() {
                switch(this.Chr) {
                case '[':
                    this.token = new Token(TokenType.ArrayOpen);
                    break;

                case ']':
                    this.token = new Token(TokenType.ArrayClose);
                    break;

                case '(':
                    this.token = new Token(TokenType.ObjectOpen);
                    break;

                case ')':
                    this.token = new Token(TokenType.ObjectClose);
                    break;

                case ':':
                    this.token = new Token(TokenType.Colon);
                    break;

                case ',':
                    this.token = new Token(TokenType.Comma);
                    break;

                default:
                    throw CheckPoint.VariableIsOutOfRange("Chr", (int)this.Chr);
                }
                this.ConsumeChar();
            }

            internal void ConsumeChar() {
                this.position++;
            }

            internal void MakeTokenFromWord(TokenType tokenType) {
                // Does not consume the current character; if no word was started, the value is
                // empty.
                this.token = new Token(tokenType, (this.word != null) ? this.word.ToString() : string.Empty);
            }

            internal void MakeEofToken() {
                this.token = new Token(TokenType.Eof);
            }

            /// <summary>
            /// Always consumes the current character; appendChar is false only for the opening
            /// quote, which is dropped from the value.
            /// </summary>
            internal void StartNewWord(bool appendChar) {
                this.word = new StringBuilder();
                if(appendChar) {
                    this.word.Append(this.Chr);
                }
                this.ConsumeChar();
            }

            /// <summary>
            /// Needs a word begun by StartNewWord; appends the current character and moves past it.
            /// </summary>
            internal void AddToWord() {
                if(this.word == null) {
                    throw CheckPoint.VariableIsNull("word");
                }
                this.word.Append(this.Chr);
                this.ConsumeChar();
            }

            /// <summary>
            /// Clears the previous token, so a scan that reaches no token-making rule leaves it
            /// null, which Tokenizer.Context reports as an error. Also skips every kind of
            /// whitespace, line breaks included, unlike the flat-whitespace rule used after a sign.
            /// </summary>
            void IContextBase.PrepareForProcessing() {
                this.token = null;
                while(this.position < this.length && char.IsWhiteSpace(this.str[this.position])) {
                    this.position++;
                }
            }

            /// <summary>
            /// Returns "&lt;eof&gt;" at the end of input, otherwise the current character's numeric
            /// code as decimal text.
            /// </summary>
            string IContextBase.GetName() {
                if(this.IsEof) {
                    return "<eof>";
                }
                int chr = (int)this.str[this.position];
                return chr.ToString();
            }

            public void TraceContext() {
                Trace.WriteLine(string.Format("Position: {0}, Token: {1}, Word: {2}", this.position, (this.token != null) ? this.token.ToString() : "#null", (this.word != null) ? this.word.ToString() : "#null"));
            }
        }

        /// <summary>
        /// Shared by all instances and filled once by the static constructor.
        /// </summary>
        private static AnalysisAutomat<Context>.RuleContainer rules;
        private const string AutomatName = "TkProvider";

        /// <summary>
        /// State 0 dispatches on the first character, states 1 to 4 build numbers, 10 builds
        /// identifiers, 20 and 21 build quoted strings, and 100 is reached when a token is made.
        /// </summary>
        static TokenProvider() {
            // Example "-1.5": the sign goes 0 to 1 with word "-", then the digit 1 to 2, the point
            // 2 to 3, the 5 to 4, and end of input 4 to 100, giving WordSimple "-1.5". A space
            // after the sign is skipped, so "- 1" gives "-1". In a quoted string, a doubled quote
            // goes 20 to 21 to 20 and appends one quote.
            rules = new AnalysisAutomat<Context>.RuleContainer();

            // Start of serialization - no characters left.
            rules.Add(0, 100, context => context.IsEof, context => context.MakeEofToken()); 
            // No whitespace but significant token - (take on immediately new token).
            rules.Add(0, 100, context => context.IsOneCharToken, context => context.MakeOneCharTokenAndAdvance());
            // After start of serialization - Start number (with preceding sign)
            rules.Add(0, 1, context => context.IsPlusMinusSign, context => context.StartNewWord(true));
            // After start of serialization - Start Number (without sign)
            rules.Add(0, 2, context => context.IsDigit, context => context.StartNewWord(true));
            // After start if serialization - Start idnetifier
            rules.Add(0, 10, context => context.IsLetter, context => context.StartNewWord(true));
            // After start if serialization - Start quoted string.
            rules.Add(0, 20, context => context.IsQuote, context => context.StartNewWord(false));

            // Flat Whitespace, which is no line break (which is IsWhiteSpace as general condition).
            rules.Add(1, 1, context => context.IsFlatWs, context => context.ConsumeChar());
            // A number is expected...
            rules.Add(1, 2, context => context.IsDigit, context => context.AddToWord());

            // Further digits of the integer part.
            rules.Add(2, 2, context => context.IsDigit, context => context.AddToWord());
            // A point in a number (unquoted)
            rules.Add(2, 3, context => context.IsPoint, context => context.AddToWord());
            // An integer number (this is the end).
            rules.Add(2, 100, context => context.IsAfterWordChar, context => context.MakeTokenFromWord(TokenType.WordSimple));

            // First digit after the point of a number.
            rules.Add(3, 4, context => context.IsDigit, context => context.AddToWord());

            // After beginning digit.
            rules.Add(4, 4, context => context.IsDigit, context => context.AddToWord());
            // Finish of number with whitespace.
            rules.Add(4, 100, context => context.IsAfterWordChar, context => context.MakeTokenFromWord(TokenType.WordSimple));

            // After beginning unqoted letter.
            rules.Add(10, 10, context => context.IsInWordChar, context => context.AddToWord());
            // Finish of identifier with whitespace.
            rules.Add(10, 100, context => context.IsAfterWordChar, context => context.MakeTokenFromWord(TokenType.WordSimple));

            // After const start (").
            rules.Add(20, 20, context => context.IsValidInQuoteChar, context => context.AddToWord());
            // After const start (") it could immediatetly be in second quote mark which must be finished.
            rules.Add(20, 21, context => context.IsQuote, context => context.ConsumeChar());
            // After second quote mark it either ends or forwards to an escaped const char.
            rules.Add(21, 20, context => context.IsQuote, context => context.AddToWord());
            // Finish of the string.
            rules.Add(21, 100, context => context.IsAfterWordChar, context => context.MakeTokenFromWord(TokenType.WordQuoted));
        }
        
        private Context ctx;
        private AnalysisAutomat<Context> automat;

        /// <summary>
        /// Each provider gets its own Context and automat over the shared rules, with tracing
        /// switched on.
        /// </summary>
        internal TokenProvider(string serializationString) {
            this.ctx = new Context(serializationString);
            this.automat = new AnalysisAutomat<Context>(AutomatName, rules, this.ctx);
            this.automat.TraceEnabled = true;
        }

        /// <summary>
        /// Returns the token the rule actions left in Context, or null when none was made.
        /// </summary>
        internal Token GetNextToken() {
            automat.ProcessRules();
            return this.ctx.token;
        }
    }
}
