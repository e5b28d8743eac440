using System;

namespace Plugin.Sdk.Attributes
{
	/// <summary>
	/// Marks an events handler that the plug-in creates when it starts, handing it the host's
	/// operations and the plug-in's logger.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PrecreationAttribute : Attribute
	{
	}
}
