namespace Plugin.Sdk.Interfaces
{
	/// <summary>
	/// A handler of the host's events, kept by the plug-in for as long as it is loaded.
	/// </summary>
	public interface IEventsHandler
	{
	}
}
