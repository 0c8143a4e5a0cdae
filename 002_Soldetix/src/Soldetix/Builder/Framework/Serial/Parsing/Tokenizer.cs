namespace Soldetix.Builder.Framework.Serial.Parsing {
    using Soldetix.Auriga.Bs.Core;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    // This whole class uses a state automat internally to pass the whole tokenized representation.
    // Do for sure not make many adaptions to it without knowledge and big look on the whole subject.
    internal sealed class Tokenizer {
        /// <summary>
        /// Parse state for the tokenizer automat: a two-token window (current and look-ahead) and a
        /// stack whose top is the item that receives the next name, value or children.
        /// </summary>
        private class Context : IContextBase {
            private TokenProvider tkProvider;

            /// <summary>
            /// Holds only the root item at the start; each finished value or closed list/record
            /// pops one entry, so an empty stack means the root itself is complete.
            /// </summary>
            private Stack<ParsedObject> pObjectStack;

            internal Token Tk {
                get;
                private set;
            }

            internal Token TkAhead {
                get;
                private set;
            }

            /// <summary>
            /// The root item is pushed here and is filled in place, so the caller keeps its own
            /// reference and reads the result after the run.
            /// </summary>
            internal Context(ParsedObject pObject, TokenProvider tkProvider) {
                if(pObject == null) {
                    throw CheckPoint.ParameterIsNull("pObject");
                }
                if(tkProvider == null) {
                    throw CheckPoint.ParameterIsNull("tkProvider");
                }
                this.tkProvider = tkProvider;
                this.pObjectStack = new Stack<ParsedObject>();
                this.pObjectStack.Push(pObject);
            }

            private ParsedObject CurrentObject {
                get {
                    EnsureCurrentObject("Tokenizer.Context.CurrentObject.getter");
                    return this.pObjectStack.Peek();
                }
            }

            private void EnsureCurrentObject(string procedure_name) {
                if(this.pObjectStack.Count == 0) {
                    throw ExceptionFactory.Tokenizer_NoObjectOnStack(procedure_name);
                }
            }

            /// <summary>
            /// Shifts the window one token on; the provider must keep yielding tokens (Eof
            /// included), so a null look-ahead is treated as a broken stream.
            /// </summary>
            internal void SkipToken() {
                this.Tk = this.TkAhead;
                this.TkAhead = this.tkProvider.GetNextToken();
                if(this.TkAhead == null) {
                    throw ExceptionFactory.Tokenizer_NoTokenProvided_Run();
                }
            }

            /// <summary>
            /// Lets a rule take its transition without any condition.
            /// </summary>
            internal bool Always {
                get {
                    return true;
                }
            }

            /// <summary>
            /// A word counts as a name only when a colon follows, which is why the look-ahead token
            /// is kept at all; "a:1" gives a name, "a" alone gives a value.
            /// </summary>
            internal bool IsObjectName {
                get {
                    return this.Tk.Type == TokenType.WordSimple && this.TkAhead.Type == TokenType.Colon;
                }
            }

            internal bool IsObjectValue {
                get {
                    return this.Tk.Type == TokenType.WordSimple || this.Tk.Type == TokenType.WordQuoted;
                }
            }

            /// <summary>
            /// Checks the stack count first so that an empty stack yields false instead of the
            /// exception thrown by CurrentObject.
            /// </summary>
            internal bool IsInArray {
                get {
                    return this.pObjectStack.Count > 0 && this.CurrentObject.Type == ParsedObject.ParsedType.Array;
                }
            }

            internal bool IsInObject {
                get {
                    return this.pObjectStack.Count > 0 && this.CurrentObject.Type == ParsedObject.ParsedType.Object;
                }
            }

            internal bool IsNoObject {
                get {
                    return this.pObjectStack.Count == 0;
                }
            }

            /// <summary>
            /// Takes the name and moves on to the colon; the colon itself is consumed by the next
            /// rule.
            /// </summary>
            internal void RegisterName() {
                this.CurrentObject.Name = this.Tk.Value;
                this.SkipToken();
            }

            /// <summary>
            /// Fills the top item with the word, records whether it was quoted, then pops it,
            /// because a plain value has no children.
            /// </summary>
            internal void RegisterValue() {
                if(this.Tk.Type != TokenType.WordSimple && this.Tk.Type != TokenType.WordQuoted) {
                    throw ExceptionFactory.Tokenizer_ExpectedWord();
                }
                this.CurrentObject.Value = this.Tk.Value;
                this.CurrentObject.Type = this.Tk.Type == TokenType.WordSimple ? ParsedObject.ParsedType.Single : ParsedObject.ParsedType.SingleQuoted;
                this.FinishObject();
            }

            /// <summary>
            /// Turns the top item, created empty beforehand, into a list and consumes the opening
            /// bracket; its elements are pushed later by CreateSubObject.
            /// </summary>
            internal void StartArray() {
                this.CurrentObject.Type = ParsedObject.ParsedType.Array;
                this.CurrentObject.Values = new List<ParsedObject>();
                this.SkipToken();
            }

            internal void StartObject() {
                this.CurrentObject.Type = ParsedObject.ParsedType.Object;
                this.CurrentObject.Values = new List<ParsedObject>();
                this.SkipToken();
            }

            /// <summary>
            /// Pops the finished item and consumes its last token (the value word or the closing
            /// bracket), so afterwards Tk is the separator or closer of the parent.
            /// </summary>
            internal void FinishObject() {
                EnsureCurrentObject("Tokenizer.Context.FinishObject");
                this.pObjectStack.Pop();
                this.SkipToken();
            }

            /// <summary>
            /// Adds a fresh child to the top item and makes it the top. Pass true when Tk is a
            /// comma that must be consumed, and false when Tk already begins the child's content.
            /// </summary>
            internal void CreateSubObject(bool skipToken) {
                EnsureCurrentObject("Tokenizer.Context.CreateSubObject");
                // The top item must already be a list or record (set by StartArray/StartObject),
                // otherwise there is no child list to add to.
                if(this.CurrentObject.Values == null) {
                    throw CheckPoint.VariableIsNull("CurrentObject.Values");
                }
                ParsedObject pObject = new ParsedObject();
                this.CurrentObject.Values.Add(pObject);
                this.pObjectStack.Push(pObject);
                if(skipToken) {
                    this.SkipToken();
                }
            }

            string IContextBase.GetName() {
                if(this.Tk == null) {
                    return "<no token>";
                }
                return this.Tk.Type.ToString();
            }

            /// <summary>
            /// Loads the first two tokens before any rule runs. Even an empty input gives an Eof
            /// token followed by another token, so both must be non-null.
            /// </summary>
            void IContextBase.PrepareForProcessing() {
                this.Tk = this.tkProvider.GetNextToken();
                this.TkAhead = this.tkProvider.GetNextToken();
                if(this.Tk == null) {
                    throw ExceptionFactory.Tokenizer_NoTokenProvided_Start();
                }
                if(this.TkAhead == null) {
                    throw ExceptionFactory.Tokenizer_NoTokenProvided_Ahead();
                }
            }

            public void TraceContext() {
                Trace.WriteLine(string.Format("-> Token: {0}, Ahead: {1}", this.Tk, this.TkAhead));
            }
        }
        
        private static AnalysisAutomat<Context>.RuleContainer rules;
        private const string AutomatName = "Tokenizer";

        /// <summary>
        /// States: 0 start, 4/5 optional name and colon, 10 item content, 20/21 list start and
        /// after an element, 30/31 record start and after a member, 50 after a finished item,
        /// 60/100 end. Example: "[1,2]" goes 0-10-20-10-50-21-10-50-21-50-60-100.
        /// </summary>
        static Tokenizer() {
            rules = new AnalysisAutomat<Context>.RuleContainer();
            // Starting analysis at the beginning of the serarialized string.
            rules.Add(0, 10, ctx => ctx.Always);                                            
            // Object name (word) recognized.
            rules.Add(4, 5, ctx => ctx.IsObjectName, ctx => ctx.RegisterName());
            // A word that is no object name  right after line start is a 'normal' value (int, string, enum value, ...)
            rules.Add(4, 10, ctx => !ctx.IsObjectName);                                        
            // Colon (division between ObjectName and object value) recognized.
            rules.Add(5, 10, ctx => ctx.Tk.Type == TokenType.Colon, ctx => ctx.SkipToken());

            // In normal array, new object(s) can be created with every 'ArrayOpen || Comma'.
            // Use the ArrayOpen or Comma.
            rules.Add(10, 20, ctx => ctx.Tk.Type == TokenType.ArrayOpen, ctx => ctx.StartArray());
            // Same like array...
            rules.Add(10, 30, ctx => ctx.Tk.Type == TokenType.ObjectOpen, ctx => ctx.StartObject());

            // If a value (unquoted or quoted) was found, we have to register in object's data.
            rules.Add(10, 50, ctx => ctx.IsObjectValue, ctx => ctx.RegisterValue());

            // When array open is given, it can be assumed that it is used because of the need of sub objects.
            // Take the object that was allocated for something completely different anyway !!
            // For every element that was found where the end of the array is not reached, create a new sub object.
            // But stay in the array...
            rules.Add(20, 10, ctx => ctx.Tk.Type != TokenType.ArrayClose, ctx => ctx.CreateSubObject(false));
            // When the end of the array is reached, the object on the stack can be removed because its parent must be an array also.
            rules.Add(20, 50, ctx => ctx.Tk.Type == TokenType.ArrayClose, ctx => ctx.FinishObject());

            // Additional object for array (if comma was found) or finish it...
            // A comma in array means: another object is coming but this array is not ended.
            rules.Add(21, 10, ctx => ctx.Tk.Type == TokenType.Comma, ctx => ctx.CreateSubObject(true));
            // the end of the array...
            rules.Add(21, 50, ctx => ctx.Tk.Type == TokenType.ArrayClose, ctx => ctx.FinishObject());
            
            // In objects, sub objects are known implicit by the presence of a name, so all that needs to be done is important on CloseObject.
            // First: if ObjectClose is not given, a new sub object must be added and the current one be staying on the stack (for being able to register content at the end of word and finish it).
            rules.Add(30, 4, ctx => ctx.Tk.Type != TokenType.ObjectClose, ctx => ctx.CreateSubObject(false));            
            // Second: if Object close is given, we have be here and the current object ready and can be removed from stack.
            rules.Add(30, 50, ctx => ctx.Tk.Type == TokenType.ObjectClose, ctx => ctx.FinishObject());
            // Additional object for object (if comma was found) or finish it...
            // A comma in object means: another object as preceding sibling is coming and the parent is not ended.
            rules.Add(31, 4, ctx => ctx.Tk.Type == TokenType.Comma, ctx => ctx.CreateSubObject(true));
            // the end of the object...
            rules.Add(31, 50, ctx => ctx.Tk.Type == TokenType.ObjectClose, ctx => ctx.FinishObject());

            // Decision if next object value is an array value, an object value of a last normal value... 
            // if we are in array...
            rules.Add(50, 21, ctx => ctx.IsInArray);
            // if we are in a object...            
            rules.Add(50, 31, ctx => ctx.IsInObject);
            // Fast end for simple expression (value without following names and so on)...
            rules.Add(50, 60, ctx => ctx.IsNoObject);

            // Parsing ends only when the root is popped and the remaining token is Eof; trailing
            // tokens leave no rule to match.
            rules.Add(60, 100, ctx => ctx.Tk.Type == TokenType.Eof);
        }

        /// <summary>
        /// Parses the text into a new root item and returns it; an empty text has no value or
        /// bracket, so no content rule matches it.
        /// </summary>
        internal ParsedObject ExtractObject(string serializationString) {
            ParsedObject storeObject = new ParsedObject();
            Context context = new Context(storeObject, new TokenProvider(serializationString));
            AnalysisAutomat<Context> automat = new AnalysisAutomat<Context>(AutomatName, rules, context) {
               TraceEnabled = false
            };
            automat.ProcessRules();
            return storeObject;
        }
    }
}
