using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;


namespace CyroRo.Apps.Framework.Serial {


    [CompilerGenerated]
    [GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0" )]
    [DebuggerNonUserCode]
    internal class ExceptionFactoryResx {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static ResourceManager ResourceManager {
            get {
                if ( object.ReferenceEquals( resourceMan, null ) ) {
                    ResourceManager temp = new ResourceManager( "Soldetix.Builder.Framework.Serial.ExceptionFactoryResx", typeof( ExceptionFactoryResx ).Assembly );
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string NoxaSerializer_Custom_NotConstructed {
            get { return ResourceManager.GetString( "NoxaSerializer_Custom_NotConstructed", resourceCulture ); }
        }

        internal static string TypeSerializer_UnknownType {
            get { return ResourceManager.GetString( "TypeSerializer_UnknownType", resourceCulture ); }
        }

        internal static string TypeSerializer_ArrayRank {
            get { return ResourceManager.GetString( "TypeSerializer_ArrayRank", resourceCulture ); }
        }

        internal static string TypeSerializer_DuplicateObject {
            get { return ResourceManager.GetString( "TypeSerializer_DuplicateObject", resourceCulture ); }
        }

        internal static string TypeSerializer_Ctx_NamedAfterGrouped {
            get { return ResourceManager.GetString( "TypeSerializer_Ctx_NamedAfterGrouped", resourceCulture ); }
        }

        internal static string TypeSerializer_Ctx_InvalidName {
            get { return ResourceManager.GetString( "TypeSerializer_Ctx_InvalidName", resourceCulture ); }
        }

        internal static string TypeDeserializer_UnknownType {
            get { return ResourceManager.GetString( "TypeDeserializer_UnknownType", resourceCulture ); }
        }

        internal static string TypeDeserializer_ArrayRank {
            get { return ResourceManager.GetString( "TypeDeserializer_ArrayRank", resourceCulture ); }
        }

        internal static string TypeDeserializer_NotArrayParsed {
            get { return ResourceManager.GetString( "TypeDeserializer_NotArrayParsed", resourceCulture ); }
        }

        internal static string TypeDeserializer_Custom_NullObject {
            get { return ResourceManager.GetString( "TypeDeserializer_Custom_NullObject", resourceCulture ); }
        }

        internal static string TypeDeserializer_Custom_InvalidType {
            get { return ResourceManager.GetString( "TypeDeserializer_Custom_InvalidType", resourceCulture ); }
        }

        internal static string TypeDeserializer_NamedObjectInArray {
            get { return ResourceManager.GetString( "TypeDeserializer_NamedObjectInArray", resourceCulture ); }
        }

        internal static string TypeDeserializer_NotListParsed {
            get { return ResourceManager.GetString( "TypeDeserializer_NotListParsed", resourceCulture ); }
        }

        internal static string TypeDeserializer_NamedObjectInList {
            get { return ResourceManager.GetString( "TypeDeserializer_NamedObjectInList", resourceCulture ); }
        }

        internal static string TypeDeserializer_NullableNotSupported {
            get { return ResourceManager.GetString( "TypeDeserializer_NullableNotSupported", resourceCulture ); }
        }

        internal static string TypeDeserializer_Ctx_NoObjectParsed {
            get { return ResourceManager.GetString( "TypeDeserializer_Ctx_NoObjectParsed", resourceCulture ); }
        }

        internal static string TypeDeserializer_Ctx_NoNamedComponent {
            get { return ResourceManager.GetString( "TypeDeserializer_Ctx_NoNamedComponent", resourceCulture ); }
        }

        internal static string BasicDeserializer_ComplexObject {
            get { return ResourceManager.GetString( "BasicDeserializer_ComplexObject", resourceCulture ); }
        }

        internal static string BasicDeserializer_ArrayObject {
            get { return ResourceManager.GetString( "BasicDeserializer_ArrayObject", resourceCulture ); }
        }

        internal static string BasicDeserializer_QuotedValue {
            get { return ResourceManager.GetString( "BasicDeserializer_QuotedValue", resourceCulture ); }
        }

        internal static string BasicDeserializer_UnknownType {
            get { return ResourceManager.GetString( "BasicDeserializer_UnknownType", resourceCulture ); }
        }

        internal static string BasicDeserializer_NoDeserializer {
            get { return ResourceManager.GetString( "BasicDeserializer_NoDeserializer", resourceCulture ); }
        }

        internal static string BasicDeserializer_ParseFailed {
            get { return ResourceManager.GetString( "BasicDeserializer_ParseFailed", resourceCulture ); }
        }

        internal static string BasicDeserializer_InvalidBool {
            get { return ResourceManager.GetString( "BasicDeserializer_InvalidBool", resourceCulture ); }
        }

        internal static string Parsing_NoTransitionForState {
            get { return ResourceManager.GetString( "Parsing_NoTransitionForState", resourceCulture ); }
        }

        internal static string Parsing_NoTransition {
            get { return ResourceManager.GetString( "Parsing_NoTransition", resourceCulture ); }
        }

        internal static string Tokenizer_NoTokenProvided_Start {
            get { return ResourceManager.GetString( "Tokenizer_NoTokenProvided_Start", resourceCulture ); }
        }

        internal static string Tokenizer_ExpectedWord {
            get { return ResourceManager.GetString( "Tokenizer_ExpectedWord", resourceCulture ); }
        }

        internal static string Tokenizer_NoTokenProvided_Ahead {
            get { return ResourceManager.GetString( "Tokenizer_NoTokenProvided_Ahead", resourceCulture ); }
        }

        internal static string Tokenizer_NoTokenProvided_Run {
            get { return ResourceManager.GetString( "Tokenizer_NoTokenProvided_Run", resourceCulture ); }
        }

        internal static string Tokenizer_NoObjectOnStack {
            get { return ResourceManager.GetString( "Tokenizer_NoObjectOnStack", resourceCulture ); }
        }

        internal static string BasicSerializer_EmptyOutput {
            get { return ResourceManager.GetString( "BasicSerializer_EmptyOutput", resourceCulture ); }
        }
    }
}
