/*
 * Builds, but does not throw, every ApplicationException the serialization code raises, so call
 * sites read throw ExceptionFactory.Something(...) and the compiler still sees the path end there.
 * Each message text comes from the same-named property on ExceptionFactoryResx, which reads it
 * from its ResourceManager under ExceptionFactoryResx.Culture; when that culture is null the
 * lookup uses the current UI culture. The caller's details are then filled in with string.Format
 * in the order of the parameters. Only two factories keep a caught exception as the inner
 * exception: the custom serializer construction failure and the basic parse failure.
 */
using CyroRo.Apps.Framework.Serial;
using System;


namespace Soldetix.Builder.Framework.Serial {


    internal static class ExceptionFactory {


        // 'QsSerializer.cs'

        internal static Exception NoxaSerializer_Custom_NotConstructed( Exception innerException, Type objType ) {
            // Wraps the exception raised while finding, creating or casting a custom serializer
            // for objType; the full type name is format argument 0 and the original failure stays
            // reachable as InnerException.
            return new ApplicationException( string.Format( ExceptionFactoryResx.NoxaSerializer_Custom_NotConstructed, objType.FullName ), innerException );
        }


        /// <summary>
        /// The caller passes the full type name of a value that matched no case: it was not basic,
        /// not an array, not a List&lt;T&gt; and had no custom serializer.
        /// </summary>
        internal static Exception TypeSerializer_UnknownType( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeSerializer_UnknownType, typeName ) );
        }

        /// <summary>
        /// Needs no argument because the message has no details: it covers any array whose rank is
        /// not 1, such as int[,].
        /// </summary>
        internal static Exception TypeSerializer_ArrayRank() {
            return new ApplicationException( ExceptionFactoryResx.TypeSerializer_ArrayRank );
        }

        /// <summary>
        /// Reads obj's runtime type name and its ToString() text, so obj must not be null; the
        /// caller passes a custom-serialized object already written once in the current
        /// serialization.
        /// </summary>
        internal static Exception TypeSerializer_DuplicateObject( Object obj ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeSerializer_DuplicateObject, obj.GetType().FullName, obj.ToString() ) );
        }
        internal static Exception TypeSerializer_Ctx_NamedAfterGrouped() {
            return new ApplicationException( ExceptionFactoryResx.TypeSerializer_Ctx_NamedAfterGrouped );
        }
        /// <summary>
        /// The rejected name is format argument 0; string.Format writes a null argument as empty
        /// text, so a null name still yields a message.
        /// </summary>
        internal static Exception TypeSerializer_Ctx_InvalidName( string name ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeSerializer_Ctx_InvalidName, name ) );
        }

        internal static Exception TypeDeserializer_UnknownType( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_UnknownType, typeName ) );
        }
        internal static Exception TypeDeserializer_ArrayRank() {
            return new ApplicationException( ExceptionFactoryResx.TypeDeserializer_ArrayRank );
        }
        /// <summary>
        /// parsedType is formatted through its enum name, so the message shows for example Object
        /// rather than a number.
        /// </summary>
        internal static Exception TypeDeserializer_NotArrayParsed( String typeName, ParsedObject.ParsedType parsedType ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_NotArrayParsed, typeName, parsedType ) );
        }
        internal static Exception TypeDeserializer_Custom_NullObject( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_Custom_NullObject, typeName ) );
        }
        /// <summary>
        /// Expected and actual full type names are arguments 0 and 1; this also fires when the
        /// result is a subclass of the expected type, because the caller compares exact types.
        /// </summary>
        internal static Exception TypeDeserializer_Custom_InvalidType( String typeExpected, String typeActual ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_Custom_InvalidType, typeExpected, typeActual ) );
        }
        internal static Exception TypeDeserializer_NamedObjectInArray( String name ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_NamedObjectInArray, name ) );
        }
        internal static Exception TypeDeserializer_NotListParsed( String typeName, ParsedObject.ParsedType parsedType ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_NotListParsed, typeName, parsedType ) );
        }
        internal static Exception TypeDeserializer_NamedObjectInList( String name ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_NamedObjectInList, name ) );
        }
        /// <summary>
        /// Receives the short Name of the element type, not its full name like most other
        /// deserializer factories.
        /// </summary>
        internal static Exception TypeDeserializer_NullableNotSupported( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_NullableNotSupported, typeName ) );
        }

        internal static Exception TypeDeserializer_Ctx_NoObjectParsed() {
            return new ApplicationException( ExceptionFactoryResx.TypeDeserializer_Ctx_NoObjectParsed );
        }
        /// <summary>
        /// The missing member name is argument 0; the caller's lookup compares names exactly and
        /// case-sensitively.
        /// </summary>
        internal static Exception TypeDeserializer_Ctx_NoNamedComponent( String name ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.TypeDeserializer_Ctx_NoNamedComponent, name ) );
        }

        internal static Exception BasicDeserializer_ComplexObject( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.BasicDeserializer_ComplexObject, typeName ) );
        }
        internal static Exception BasicDeserializer_ArrayObject( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.BasicDeserializer_ArrayObject, typeName ) );
        }
        internal static Exception BasicDeserializer_QuotedValue( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.BasicDeserializer_QuotedValue, typeName ) );
        }
        internal static Exception BasicDeserializer_UnknownType( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.BasicDeserializer_UnknownType, typeName ) );
        }
        internal static Exception BasicDeserializer_NoDeserializer( String typeName ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.BasicDeserializer_NoDeserializer, typeName ) );
        }
        /// <summary>
        /// Keeps the parse exception as InnerException; the raw value text is argument 1, after the
        /// type name.
        /// </summary>
        internal static Exception BasicDeserializer_ParseFailed( Exception innerException, String typeName, string value ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.BasicDeserializer_ParseFailed, typeName, value ), innerException );
        }
        internal static Exception BasicDeserializer_InvalidBool( String valueStr ) {
            return new ApplicationException( string.Format( ExceptionFactoryResx.BasicDeserializer_InvalidBool, valueStr ) );
        }


        // 'AnalysisAutomat.cs'

        internal static Exception Parsing_NoTransitionForState( int currentState ) {
            // The state is formatted as a plain integer, for example 0 for the automaton's start
            // state.
            return new ApplicationException( string.Format( ExceptionFactoryResx.Parsing_NoTransitionForState, currentState ) );
        }
        internal static Exception Parsing_NoTransition( int currentState, String contextInfo ) {
            // contextInfo is whatever the context's GetName returns, placed after the state
            // number.
            return new ApplicationException( string.Format( ExceptionFactoryResx.Parsing_NoTransition, currentState, contextInfo ) );
        }


        // 'Tokenizer.cs'

        internal static Exception Tokenizer_NoTokenProvided_Start() {
            // The tokenizer factories without parameters carry only the resource text as their
            // message.
            return new ApplicationException( ExceptionFactoryResx.Tokenizer_NoTokenProvided_Start );
        }
        internal static Exception Tokenizer_ExpectedWord() {
            return new ApplicationException( ExceptionFactoryResx.Tokenizer_ExpectedWord );
        }
        internal static Exception Tokenizer_NoTokenProvided_Ahead() {
            return new ApplicationException( ExceptionFactoryResx.Tokenizer_NoTokenProvided_Ahead );
        }
        internal static Exception Tokenizer_NoTokenProvided_Run() {
            return new ApplicationException( ExceptionFactoryResx.Tokenizer_NoTokenProvided_Run );
        }
        internal static Exception Tokenizer_NoObjectOnStack( string procedureName ) {
            // procedureName is the only format argument.
            return new ApplicationException( string.Format( ExceptionFactoryResx.Tokenizer_NoObjectOnStack, procedureName ) );
        }

        
        // 'BasicSerializer.cs'

        internal static Exception BasicSerializer_EmptyOutput( string typeName ) {
            // typeName is the only format argument.
            return new ApplicationException( string.Format( ExceptionFactoryResx.BasicSerializer_EmptyOutput, typeName ) );
        }
    }
}
