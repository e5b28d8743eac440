using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api;
using Serilog;
using Serilog.Core;

namespace Plugin.App
{
	/// <summary>
	/// The class the host creates when it loads the plug-in. It creates every events handler of this
	/// assembly that is marked [Precreation], with the host's operations and the plug-in's logger,
	/// and disposes them when the host unloads the plug-in.
	/// </summary>
	public sealed class PluginStart : IDisposable
	{
		private readonly Logger _logger;
		private readonly List<IEventsHandler> _handlers;

		public PluginStart(IOperationService operations)
		{
			_logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
			_handlers = typeof(PluginStart).Assembly.GetTypes()
				.Where(type => typeof(IEventsHandler).IsAssignableFrom(type) && type.IsDefined(typeof(PrecreationAttribute), false))
				.Select(type => (IEventsHandler)Activator.CreateInstance(type, operations, _logger))
				.ToList();
		}

		public void Dispose()
		{
			foreach (var handler in _handlers.OfType<IDisposable>())
			{
				handler.Dispose();
			}
			_logger.Dispose();
		}
	}
}
