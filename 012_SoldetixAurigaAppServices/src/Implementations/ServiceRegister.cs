/*
 * Records which implementation answers each interface, either as a type to construct later or as a
 * ready object, and validates each entry as it is added. Each interface can be registered only
 * once. Query hands the stored pair to the resolver, and every registration and lookup is reported
 * to the monitor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Soldetix.Auriga.Bs.Core;

namespace Soldetix.Auriga.App.Services.Implementations
{
internal sealed class ServiceRegister : IServiceRegister, IMonitorSource
{
	public enum EventNames
	{
		RegisterType,
		RegisterServiceObj,
		Query
	}

	private readonly IMonitor _monitor;

	/// <summary>
	/// Each value holds either a service type with a null object, or a null type with a ready
	/// object.
	/// </summary>
	private readonly Dictionary<Type, (Type, object)> _registrations = new Dictionary<Type, (Type, object)>();

	string IMonitorSource.Id => "Service-Register";

	internal ServiceRegister(IMonitor monitor)
	{
		if ((_monitor = monitor) == null)
		{
			throw CheckPoint.ParameterIsNull("monitor");
		}
	}

	void IServiceRegister.Register<TInterface, TService>()
	{
		CheckTypes(typeof(TInterface), typeof(TService));
		// The duplicate check in CheckTypes runs first, so Add does not meet an existing key.
		_registrations.Add(typeof(TInterface), (typeof(TService), null));
		_monitor.AddEvent(this, EventNames.RegisterType, (typeof(TInterface), typeof(TService)));
	}

	void IServiceRegister.Register<TInterface>(object serviceObj)
	{
		CheckServiceObj(typeof(TInterface), serviceObj);
		_registrations.Add(typeof(TInterface), (null, serviceObj));
		_monitor.AddEvent(this, EventNames.RegisterServiceObj, (typeof(TInterface), serviceObj.GetType()));
	}

	bool IServiceRegister.Query(Type typeOfInterface, out (Type typeOfService, object serviceObj) serviceInfo)
	{
		// On a miss, serviceInfo is (null, null) and the lookup is still logged with found set to
		// false.
		bool found = _registrations.TryGetValue(typeOfInterface, out serviceInfo);
		_monitor.AddEvent(this, EventNames.Query, (typeOfInterface, serviceInfo.Item1, serviceInfo.Item2?.GetType(), found));
		return found;
	}

	/// <summary>
	/// The generic constraints already require a class that implements the interface; these checks
	/// add uniqueness, an interface key and a concrete service type.
	/// </summary>
	private void CheckTypes(Type typeOfInterface, Type typeOfService)
	{
		if (_registrations.ContainsKey(typeOfInterface))
		{
			throw Exceptions.SrvRegisterDuplicateInterface(typeOfInterface);
		}
		if (!typeOfInterface.IsInterface)
		{
			throw Exceptions.SrvRegisterNotInterface(typeOfInterface);
		}
		if (!typeOfService.IsClass)
		{
			throw Exceptions.SrvRegisterNotClass(typeOfService);
		}
		if (typeOfService.IsAbstract)
		{
			throw Exceptions.SrvRegisterAbstractClass(typeOfService);
		}
	}

	private void CheckServiceObj(Type typeOfInterface, object serviceObj)
	{
		if (serviceObj == null)
		{
			throw CheckPoint.ParameterIsNull("serviceObj");
		}
		if (_registrations.ContainsKey(typeOfInterface))
		{
			throw Exceptions.SrvRegisterDuplicateInterface(typeOfInterface);
		}
		if (!typeOfInterface.IsInterface)
		{
			throw Exceptions.SrvRegisterNotInterface(typeOfInterface);
		}
		// Rejects an object that does not implement the interface it is registered under.
		if (!typeOfInterface.IsInstanceOfType(serviceObj))
		{
			throw Exceptions.SrvRegisterNotAnImplementer(typeOfInterface, serviceObj.GetType());
		}
	}
}
}
