/*
 * Adds a "Print Test" entry to the plugins menu which, when clicked, builds a merchant-copy
 * payment receipt as XML markup and prints it. The constructor registers the button, keeps the
 * registration in a composite disposable, and Dispose releases it. The click handler and the print
 * step each catch and log exceptions, so a failure is not passed on to the menu callback.
 */
using System;
using System.Reactive.Disposables;
using System.Xml.Linq;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Print;
using Resto.Front.Api.UI;
using Serilog;

namespace Plugin.App.EventHandlers
{
	[Precreation]
	public sealed class PrintButtonHandler : IEventsHandler, IDisposable
	{
		/// <summary>
		/// Holds every registration made in the constructor; releasing it in Dispose releases the
		/// menu button.
		/// </summary>
		private readonly IDisposable _subscription;
		private readonly IOperationService _operations;
		private readonly ILogger _logger;

		public PrintButtonHandler(IOperationService operations, ILogger logger)
		{
			_operations = operations;
			_logger = logger;

			var disposables = new CompositeDisposable();

			// The callback runs on each click, and the returned disposable ties the button's
			// lifetime to this handler.
			disposables.Add(_operations.AddButtonToPluginsMenu("Print Test", OnPrintTest));

			_subscription = disposables;
		}

		private void OnPrintTest((IViewManager viewManager, IReceiptPrinter receiptPrinter) args)
		{
			try
			{
				PrintPaymentReceipt();
			}
			catch (Exception e)
			{
				_logger.Error(e, e.Message);
			}
		}

		public void Dispose()
		{
			_subscription.Dispose();
			GC.SuppressFinalize(this);
		}

		private void PrintPaymentReceipt()
		{
			// Each helper appends at the end of this root, so the call order sets the printed
			// order: restaurant header, title, payment lines, then the tip and signature area.
			var result = new XElement("left");
			ReceiptHelpers.AddRestaurantData(result, _operations);
			result.Add(new XElement("center", new XElement("f2", "Merchant Copy".ToUpper())));
			result.AddPaymentData();
			result.AddTipAreaForManuallySpecifying();

			var document = new Document()
			{
				Markup = result
			};

			TryPrint(document);
		}

		private void TryPrint(Document document)
		{
			try
			{
				// Each lookup is tried in turn and the first non-null printer wins; the report
				// printer is the last fallback.
				var printer = _operations.TryGetReceiptChequePrinter(false) ??
				              _operations.TryGetBillPrinter(null, false) ??
				              _operations.TryGetDocumentPrinter(null, false) ??
				              _operations.GetReportPrinter();
				_operations.Print(printer, document, false);
			}
			catch (Exception e)
			{
				_logger.Error(e, e.Message);
			}
		}
	}
}
