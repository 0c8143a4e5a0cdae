/*
 * Enumerates the failure kinds of service registration (SrvRegister…) and of service resolution
 * and construction by the manager (SrvManager…).
 */
using System.Runtime.CompilerServices;
using Soldetix.Auriga.Bs.Tools;

namespace Soldetix.Auriga.App.Services
{
public enum ExceptionsAppServices
{
	SrvRegisterNotInterface,
	SrvRegisterNotClass,
	SrvRegisterAbstractClass,
	SrvRegisterDuplicateInterface,
	SrvRegisterNotAnImplementer,
	SrvManagerRecursiveQuery,
	SrvManagerFailedToCreate,
	SrvManagerNotRegistered,
	SrvManagerNoUniqueConstructor,
	SrvManagerConstructorParamNotInput,
	SrvManagerConstructorParamNotInterface,
	SrvManagerConstructorsAreRecursive,
	SrvManagerConstructorThrownEx,
	SrvManagerInstanceTypeMismatch
}
}
