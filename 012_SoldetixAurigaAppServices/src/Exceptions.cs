/*
 * Builds, but does not throw, the AurigaException values for service registration and
 * service-manager failures. Every factory tags its exception with ModuleName and a matching
 * ExceptionsAppServices code, then assembles an English message from the involved type's FullName
 * and any extra text. The caller throws the returned object, so the stack trace starts at the
 * caller's throw site. Two factories also pass on an inner exception, so the original failure
 * stays reachable.
 */
using System;
using System.Runtime.CompilerServices;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.Services
{
    /// <summary>
    /// AU-APPSRV.
    /// </summary>
    internal static class Exceptions
    {
        /// <summary>
        /// Passed as the first argument to every AurigaException.Make call here, so all exceptions
        /// from this class carry the same module tag.
        /// </summary>
        private const string ModuleName = "AU-APPSRV";

        /// <summary>
        /// NoInlining stops the JIT from inlining this message-building body into callers; every
        /// factory below carries the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvRegisterNotInterface(Type type)
        {
            // The message reads FullName from the argument, so a null Type makes this factory
            // throw NullReferenceException instead of returning; the same holds for every Type
            // parameter below.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvRegisterNotInterface,
                "Service register: '" + type.FullName + "' is not an interface.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvRegisterNotClass(Type type)
        {
            // For example, System.IDisposable gives: Service register: 'System.IDisposable' is not
            // a class.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvRegisterNotClass,
                "Service register: '" + type.FullName + "' is not a class.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvRegisterAbstractClass(Type type)
        {
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvRegisterAbstractClass,
                "Service register: '" + type.FullName + "' is an abstract class.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvRegisterDuplicateInterface(Type interfaceType)
        {
            // Only the interface is named; neither the existing nor the new implementation appears
            // in the message.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvRegisterDuplicateInterface,
                "Service register: duplicate registration of interface '" + interfaceType.FullName + "'.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvRegisterNotAnImplementer(Type typeOfInterface, Type typeofService)
        {
            // The parameters come in the order interface, then service, while the message names
            // the service type first.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvRegisterNotAnImplementer,
                "Service register: registered service object of type '" + typeofService.FullName +
                "' does not implement requested interface of '" + typeOfInterface.FullName + "'.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerRecursiveQuery(Type typeOfCreated, Type typeOfRequested)
        {
            // typeOfCreated is the service whose construction was in progress, and typeOfRequested
            // is the one asked for meanwhile; the message names the requested type first.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerRecursiveQuery,
                "Service manager: recursive request for service of type '" + typeOfRequested.FullName +
                "' during creation of service '" + typeOfCreated.FullName + "'.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerFailedToCreate(Type typeOfService, Exception innerException)
        {
            // innerException goes to Make as the fourth argument, so the underlying cause travels
            // with the failed type.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerFailedToCreate,
                "Service manager: failed to create service of type '" + typeOfService.FullName + "'.",
                innerException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerNotRegistered(Type interfaceType)
        {
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerNotRegistered,
                "Service manager: interface '" + interfaceType.FullName + "' not registered.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerNoUniqueConstructor(Type typeOfService)
        {
            // Only the class name is reported; no constructor signatures are listed.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerNoUniqueConstructor,
                "Service manager: service class '" + typeOfService.FullName + "' has no unique constructors.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerConstructorParamNotInput(Type typeOfService, string paramName)
        {
            // paramName is inserted verbatim; a null name just leaves the quotes empty, because
            // string concatenation treats null as an empty string.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerConstructorParamNotInput,
                "Service manager: parameter '" + paramName + "' of constructor of type '" + typeOfService.FullName +
                "' must not be 'out' or 'ref'.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerConstructorParamNotInterface(Type typeOfService, string paramName)
        {
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerConstructorParamNotInterface,
                "Service manager: parameter '" + paramName + "' of constructor of type '" + typeOfService.FullName +
                "' must be an interface.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerConstructorsAreRecursive(Type typeOfInterface, string recursivePath)
        {
            // recursivePath is placed verbatim in parentheses after the type name; its format is
            // whatever the caller builds.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerConstructorsAreRecursive,
                "Service manager: recursive path found while creating service of type '" + typeOfInterface.FullName +
                "' (" + recursivePath + ").");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerConstructorThrownEx(Type typeOfService, Exception innerException)
        {
            // The exception raised by the constructor is kept as innerException.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerConstructorThrownEx,
                "Service manager: constructor of service of type '" + typeOfService.FullName + "' thrown exception.",
                innerException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static AurigaException SrvManagerInstanceTypeMismatch(Type typeOfInterface, Type typeOfService)
        {
            // Same argument order as SrvRegisterNotAnImplementer: interface first, service second,
            // with the message in the reverse order.
            return AurigaException.Make(ModuleName, ExceptionsAppServices.SrvManagerInstanceTypeMismatch,
                "Service manager: created service instance of type '" + typeOfService.FullName +
                "' does not implement requested interface of '" + typeOfInterface.FullName + "'.");
        }
    }
}
