using System;
using Plugin.App;
using Resto.Front.Api.Data.Organization;
using Stubs.Host;

namespace Example
{
	/// <summary>
	/// Does the host's part: builds the host stand-in from the arguments (the printer kinds it has,
	/// comma-separated, then the restaurant's name and address), loads the plug-in, presses
	/// "Print Test" and unloads the plug-in.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			var printerKinds = args.Length > 0 ? args[0].Split(',', StringSplitOptions.RemoveEmptyEntries) : Array.Empty<string>();
			var restaurant = args.Length > 1 ? new Restaurant { Name = args[1], Address = args.Length > 2 ? args[2] : null } : null;
			var host = new FrontHost(printerKinds, restaurant, Console.Out);

			using (new PluginStart(host))
			{
				host.PressButton("Print Test");
			}
		}
	}
}
