// Stand-in for the front host program's API, which no registry serves: written from the plug-in's
// calls, with only the types and members that it uses.
using System;
using System.Xml.Linq;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Organization.Sections;
using Resto.Front.Api.Data.Print;
using Resto.Front.Api.UI;

namespace Resto.Front.Api
{
	/// <summary>
	/// What the host offers the plug-in. The bool arguments are host options that the plug-in
	/// passes as false.
	/// </summary>
	public interface IOperationService
	{
		/// <summary>Adds a button to the plugins menu; disposing the token removes it.</summary>
		IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager viewManager, IReceiptPrinter receiptPrinter)> callback);

		/// <summary>The restaurant the host runs in, or null.</summary>
		Restaurant GetHostRestaurant();

		PrinterRef TryGetReceiptChequePrinter(bool option);

		PrinterRef TryGetBillPrinter(IRestaurantSection section, bool option);

		PrinterRef TryGetDocumentPrinter(IRestaurantSection section, bool option);

		PrinterRef GetReportPrinter();

		void Print(PrinterRef printer, Document document, bool option);
	}

	public interface IReceiptPrinter
	{
	}
}

namespace Resto.Front.Api.UI
{
	public interface IViewManager
	{
	}
}

namespace Resto.Front.Api.Data.Organization
{
	public sealed class Restaurant
	{
		public string Name { get; set; }

		public string Address { get; set; }
	}
}

namespace Resto.Front.Api.Data.Organization.Sections
{
	public interface IRestaurantSection
	{
	}
}

namespace Resto.Front.Api.Data.Print
{
	/// <summary>A printer of the host's, as the plug-in refers to it.</summary>
	public sealed class PrinterRef
	{
	}

	public sealed class Document
	{
		/// <summary>The printer markup (XML) to print.</summary>
		public XElement Markup { get; set; }
	}
}
