using System;
using System.IO;
using Plugin.App;
using Resto.Front.Api.Data.Organization;
using Stubs.Host;
using Xunit;

namespace Tests
{
	public class PrintTestJobTests
	{
		private static readonly Restaurant Cafe = new Restaurant { Name = "Cafe Uno", Address = "1 Main St" };

		/// <summary>
		/// The plug-in is disposed before the output is read, so the whole job has run and the
		/// button is gone.
		/// </summary>
		private static string PressPrintTest(string[] printerKinds, Restaurant restaurant)
		{
			var output = new StringWriter();
			var host = new FrontHost(printerKinds, restaurant, output);
			using (new PluginStart(host))
			{
				host.PressButton("Print Test");
			}
			return output.ToString();
		}

		[Fact]
		public void PrintTest_PrintsTheMerchantCopyOnTheReceiptPrinter_UntilThePluginIsUnloaded()
		{
			var output = new StringWriter();
			var host = new FrontHost(new[] { "bill", "receipt" }, Cafe, output);
			var plugin = new PluginStart(host);

			Assert.Contains("Print Test", host.PluginsMenu);
			host.PressButton("Print Test");
			plugin.Dispose();

			Assert.Empty(host.PluginsMenu);
			var printed = output.ToString();
			Assert.StartsWith("receipt printer:", printed);
			// Stripping \r lets the \n-separated expected markup match whatever newline the writer
			// emitted.
			Assert.Contains("<line />\n  <center>\n    <f2>Cafe Uno</f2>\n  </center>\n  <center>1 Main St</center>\n  <line />", printed.Replace("\r", ""));
			Assert.Contains("<f2>MERCHANT COPY</f2>", printed);
			// The same total as 12.48 + 1.93 + 100 in the helper tests.
			Assert.Contains("<pair left=\"TOTAL AMOUNT\" right=\"USD $114.41\" />", printed);
		}

		[Fact]
		public void PrintTest_PrintsOnTheFirstPrinterTheHostHas()
		{
			Assert.StartsWith("bill printer:", PressPrintTest(new[] { "report", "document", "bill" }, Cafe));
			Assert.StartsWith("document printer:", PressPrintTest(new[] { "report", "document" }, Cafe));
			Assert.StartsWith("report printer:", PressPrintTest(new[] { "report" }, Cafe));
		}

		[Fact]
		public void PrintTest_WithNoHostRestaurant_PrintsNoHeader()
		{
			var printed = PressPrintTest(new[] { "receipt" }, null);

			Assert.DoesNotContain("<line />", printed);
			Assert.Contains("<f2>MERCHANT COPY</f2>", printed);
		}

		[Fact]
		public void PrintTest_WithNoPrinter_LogsTheError()
		{
			// The logger is created inside PressPrintTest, after the redirect, so its console
			// output lands in log. The finally block restores the real console for other tests.
			var console = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			try
			{
				// With no printers, GetReportPrinter throws. The test expects nothing printed and
				// the message logged as an error instead.
				Assert.Empty(PressPrintTest(new string[0], Cafe));
			}
			finally
			{
				Console.SetOut(console);
			}

			Assert.Contains("ERR] The host has no report printer.", log.ToString());
		}
	}
}
