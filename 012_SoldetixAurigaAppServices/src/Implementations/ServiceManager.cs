/*
 * Resolves services by interface type and caches one instance per interface. A lookup first checks
 * the cache, then the register: a registered object is cached as is, and a registered type is
 * built through its single constructor. The manager resolves each of that constructor's interface
 * parameters recursively before invoking it. A chain of Node objects tracks the path of interfaces
 * being resolved, so a constructor cycle is reported with its path. Disposal disposes every cached
 * service that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;

namespace Soldetix.Auriga.App.Services.Implementations
{
internal class ServiceManager : DisposableOfManaged, IServiceManager, IDisposableExp, IDisposable, IMonitorSource
{
	public enum EventNames
	{
		ServiceCreated
	}

	/// <summary>
	/// One step in the resolution chain; Parent points to the service whose constructor needs this
	/// interface, and this is walked for cycle detection.
	/// </summary>
	private class Node
	{
		internal Type QueryInterface;

		internal object ServiceObj;

		internal Node Parent;
	}

	internal const string SourceId = "Service-Provider";

	private readonly IServiceRegister _register;

	private readonly IMonitor _monitor;

	private readonly Dictionary<Type, object> _byInterface = new Dictionary<Type, object>();

	/// <summary>
	/// Non-null while a top-level Get runs; a Get that arrives while it is set, such as from a
	/// service constructor, is rejected as a recursive query.
	/// </summary>
	private Type _processedType;

	string IMonitorSource.Id => SourceId;

	internal ServiceManager(IServiceRegister register, IMonitor monitor)
	{
		if ((_register = register) == null)
		{
			throw CheckPoint.ParameterIsNull("register");
		}
		if ((_monitor = monitor) == null)
		{
			throw CheckPoint.ParameterIsNull("monitor");
		}
	}

	bool IServiceManager.Get<T1>(out T1 service, bool doNotThrow)
	{
		// Returns true only for a non-null service; without doNotThrow, failures throw instead of
		// returning false.
		return (service = ((IServiceManager)this).Get<T1>(doNotThrow)) != null;
	}

	T1 IServiceManager.Get<T1>(bool doNotThrow)
	{
		ThrowIfDisposed();
		// Cached instances are returned without consulting the register again.
		if (_byInterface.TryGetValue(typeof(T1), out var value))
		{
			return value.Casted<T1>();
		}
		// doNotThrow only covers an unregistered interface; construction failures of a registered
		// one still throw.
		if (doNotThrow && !_register.Query(typeof(T1), out (Type, object) _))
		{
			return null;
		}
		if (_processedType != null)
		{
			throw Exceptions.SrvManagerRecursiveQuery(_processedType, typeof(T1));
		}
		try
		{
			_processedType = typeof(T1);
			return GetServiceImplementation<T1>();
		}
		catch (Exception innerException)
		{
			throw Exceptions.SrvManagerFailedToCreate(typeof(T1), innerException);
		}
		finally
		{
			_processedType = null;
		}
	}

	protected override void DisposeManaged()
	{
		// Snapshots with ToList before disposing; this includes registered objects, since
		// ProcessNode caches them too.
		_byInterface.Values.OfType<IDisposable>().ToList().ForEach(delegate(IDisposable s)
		{
			s.Dispose();
		});
		_byInterface.Clear();
		base.DisposeManaged();
	}

	private T1 GetServiceImplementation<T1>() where T1 : class
	{
		Node node = new Node
		{
			QueryInterface = typeof(T1)
		};
		ProcessNode(node);
		return node.ServiceObj.Casted<T1>();
	}

	private void ProcessNode(Node node)
	{
		// The manager returns itself and is never cached, so its own disposal does not dispose
		// itself.
		if (node.QueryInterface == typeof(IServiceManager))
		{
			node.ServiceObj = this;
			return;
		}
		if (_byInterface.TryGetValue(node.QueryInterface, out node.ServiceObj))
		{
			return;
		}
		if (!_register.Query(node.QueryInterface, out var registration))
		{
			throw Exceptions.SrvManagerNotRegistered(node.QueryInterface);
		}
		if (registration.Item2 != null)
		{
			node.ServiceObj = registration.Item2;
			_byInterface.Add(node.QueryInterface, registration.Item2);
			return;
		}
		Type serviceType = registration.Item1;
		// Exactly one constructor of any visibility is required, so the choice is never ambiguous.
		ConstructorInfo[] constructors = serviceType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (constructors.Length != 1)
		{
			throw Exceptions.SrvManagerNoUniqueConstructor(serviceType);
		}
		ConstructorInfo constructorInfo = constructors[0];
		ParameterInfo[] parameters = constructorInfo.GetParameters();
		// All parameters are validated, including the cycle check, before any dependency is
		// created.
		foreach (ParameterInfo parameterInfo in parameters)
		{
			if (parameterInfo.IsOut || parameterInfo.ParameterType.IsByRef)
			{
				throw Exceptions.SrvManagerConstructorParamNotInput(serviceType, parameterInfo.Name);
			}
			if (!parameterInfo.ParameterType.IsInterface)
			{
				throw Exceptions.SrvManagerConstructorParamNotInterface(serviceType, parameterInfo.Name);
			}
			// For A(IB) and B(IA), resolving IB under the IA node finds IA in the chain and
			// reports "IA → IB → IA".
			if (FindRecursivePath(parameterInfo.ParameterType, node, out var recursivePath))
			{
				throw Exceptions.SrvManagerConstructorsAreRecursive(serviceType, recursivePath);
			}
		}
		object[] arguments = new object[parameters.Length];
		// Dependencies resolve depth-first in parameter order, and each is cached as it is
		// created.
		for (int j = 0; j < parameters.Length; j++)
		{
			Node parameterNode = new Node
			{
				Parent = node,
				QueryInterface = parameters[j].ParameterType
			};
			ProcessNode(parameterNode);
			arguments[j] = parameterNode.ServiceObj;
		}
		object service;
		try
		{
			service = constructorInfo.Invoke(arguments);
		}
		catch (Exception innerEx)
		{
			throw Exceptions.SrvManagerConstructorThrownEx(serviceType, innerEx);
		}
		if (!node.QueryInterface.IsInstanceOfType(service))
		{
			throw Exceptions.SrvManagerInstanceTypeMismatch(node.QueryInterface, service.GetType());
		}
		node.ServiceObj = service;
		_monitor.AddEvent(this, EventNames.ServiceCreated, (node.QueryInterface, service.GetType()));
		_byInterface.Add(node.QueryInterface, service);
	}

	private static bool FindRecursivePath(Type typeOfInterface, Node node, out string recursivePath)
	{
		// The list starts with the repeated interface, then adds each ancestor until it finds that
		// interface again, so the path reads as a closed loop.
		List<Type> list = new List<Type>
		{
			typeOfInterface
		};
		while (node != null)
		{
			list.Add(node.QueryInterface);
			if (node.QueryInterface == typeOfInterface)
			{
				recursivePath = string.Join(" → ", list.Select((Type t) => t.Name));
				return true;
			}
			node = node.Parent;
		}
		recursivePath = null;
		return false;
	}
}
}
