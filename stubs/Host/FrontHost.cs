// Stand-in for the front host program, which is not rebuilt here: it holds the host restaurant,
// the printers the host has by kind and the plugins menu, and prints by writing the printer's name
// and the document's markup to a TextWriter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Print;
using Resto.Front.Api.UI;

namespace Stubs.Host
{
	public sealed class FrontHost : IOperationService
	{
		private readonly Dictionary<string, PrinterRef> _printers;
		private readonly Restaurant _restaurant;
		private readonly TextWriter _output;
		private readonly Dictionary<string, Action<(IViewManager viewManager, IReceiptPrinter receiptPrinter)>> _pluginsMenu = new();

		/// <param name="printerKinds">The kinds of printer the host has: receipt, bill, document, report.</param>
		public FrontHost(IEnumerable<string> printerKinds, Restaurant restaurant, TextWriter output)
		{
			_printers = printerKinds.ToDictionary(kind => kind, kind => new PrinterRef());
			_restaurant = restaurant;
			_output = output;
		}

		public IEnumerable<string> PluginsMenu => _pluginsMenu.Keys;

		/// <summary>Runs the callback of the plugins menu's button with this caption.</summary>
		public void PressButton(string caption)
		{
			_pluginsMenu[caption]((null, null));
		}

		public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager viewManager, IReceiptPrinter receiptPrinter)> callback)
		{
			_pluginsMenu.Add(caption, callback);
			return Disposable.Create(() => _pluginsMenu.Remove(caption));
		}

		public Restaurant GetHostRestaurant()
		{
			return _restaurant;
		}

		public PrinterRef TryGetReceiptChequePrinter(bool option)
		{
			return _printers.GetValueOrDefault("receipt");
		}

		public PrinterRef TryGetBillPrinter(IRestaurantSection section, bool option)
		{
			return _printers.GetValueOrDefault("bill");
		}

		public PrinterRef TryGetDocumentPrinter(IRestaurantSection section, bool option)
		{
			return _printers.GetValueOrDefault("document");
		}

		public PrinterRef GetReportPrinter()
		{
			return _printers.GetValueOrDefault("report") ?? throw new InvalidOperationException("The host has no report printer.");
		}

		public void Print(PrinterRef printer, Document document, bool option)
		{
			_output.WriteLine(_printers.Single(pair => pair.Value == printer).Key + " printer:");
			_output.WriteLine(document.Markup);
		}
	}
}
