/*
 * Extension methods that build receipt bodies by appending markup elements to an XElement. Because
 * every element goes at the end, the order of calls decides the printed order. AddPaymentData and
 * AddResponseData fill in transaction details from fixed literals and new GUIDs, and both use
 * AddAmountsData for the money lines. AddRestaurantData supplies the header, and
 * AddTipAreaForManuallySpecifying adds the handwritten tip lines, the signature and a
 * suggested-tip table.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Resto.Front.Api;

namespace Plugin.App.EventHandlers
{
	public static class ReceiptHelpers
	{
		/// <summary>
		/// Adds, in order, the card line, order number, reference ID, approval response, amount
		/// lines and the transaction/batch line. RefId and ResponseMsg are new GUIDs on every call,
		/// so they differ on each print.
		/// </summary>
		public static void AddPaymentData(this XElement result)
		{
			var paymentTypeToUpper = "payment_Type".ToUpper();
			var cardTypeToUpper = "card_Type".ToUpper();

			var account = "*4444";
			
			var RefId = Guid.NewGuid().ToString().ToUpper();
			var ResponseMsg = Guid.NewGuid().ToString().ToUpper();
			var Trans = "1243234";
			var Batch = "54";
			var OrderNumber = "15";
			var TPN = "1212121212";

			var tipAmount = 12.48m;
			var feeAmount = 1.93m;

			result.Add(new XElement("pair", new XAttribute("left", paymentTypeToUpper + " " + cardTypeToUpper), new XAttribute("right", account)));
			result.Add(new XElement("pair", new XAttribute("left", "ORDER NUMBER"), new XAttribute("right", "#" + OrderNumber)));

			result.Add(new XElement("left", "RefID:" + RefId));
			result.Add(new XElement("pair", new XAttribute("left", "Resp:"), new XAttribute("right", "APPROVAL " + ResponseMsg)));

			// With tip 12.48, fee 1.93 and amount 100, all four lines print and TOTAL AMOUNT shows
			// "USD $114.41".
			AddAmountsData(result, tipAmount, feeAmount, 100m);

			result.Add(new XElement("pair", new XAttribute("left", "Trans #" + Trans + " TPN:" + TPN), new XAttribute("right", "Batch #" + Batch)));
		}

		/// <summary>
		/// Each line is added only when its value is positive. Values use two decimals, so a tip of
		/// 12.5 prints as "USD $12.50".
		/// </summary>
		public static void AddAmountsData(this XElement result, decimal tip, decimal fee, decimal amount)
		{
			if (tip > 0)
			{
				result.Add(new XElement("pair", new XAttribute("left", "TIP AMOUNT"), new XAttribute("right", $"USD ${tip:F2}")));
			}
			if (fee > 0)
			{
				result.Add(new XElement("pair", new XAttribute("left", "NON-CASH ADJ. FEE AMOUNT"), new XAttribute("right", $"USD ${fee:F2}")));
			}

			if (amount > 0)
			{
				result.Add(new XElement("pair", new XAttribute("left", "ORDER PAYMENT AMOUNT"), new XAttribute("right", $"USD ${amount:F2}")));
			}

			// The parameter is reused as the running total after its own line is written. A zero
			// order amount with a positive tip or fee still gets a TOTAL line.
			amount += fee + tip;
			if (amount > 0)
			{
				result.Add(new XElement("pair", new XAttribute("left", "TOTAL AMOUNT"), new XAttribute("right", $"USD ${amount:F2}")));
			}
		}

		/// <summary>
		/// Unlike AddPaymentData, this method adds the restaurant header and merchant-copy title
		/// itself, so callers must not add them first.
		/// </summary>
		public static void AddResponseData(this XElement result, string description, IOperationService operationService)
		{
			AddRestaurantData(result, operationService);
			result.Add(new XElement("center", new XElement("f2", "Merchant Copy".ToUpper())));

			if (string.IsNullOrWhiteSpace(description))
			{
				result.Add(new XElement("left", description ?? string.Empty));
			}

			var detailedMessageToUpper = "detailed_Message".ToUpper();
			result.Add(new XElement("left", new XElement("f2", detailedMessageToUpper)));
			result.Add(new XElement("left", description));

			var message = "message";
			var statusCode = "status_Code";

			result.Add(new XElement("np"));
			result.Add(new XElement("pair", new XAttribute("left", "Resp: " + message), new XAttribute("right", "Code: " + statusCode)));
			result.Add(new XElement("np"));
			// Uses the local clock and the current culture's short date pattern, with a 12-hour
			// time.
			result.Add(new XElement("pair", new XAttribute("left", DateTime.Now.ToString("d")), new XAttribute("right", DateTime.Now.ToString("hh:mm tt"))));

			result.Add(new XElement("np"));
			var cardTypeToUpper = "card_Type".ToUpper();
			var paymentTypeToUpper = "payment_Type".ToUpper();
			var accountNumber = "3221";
			// The "*" prefix is added only to a non-blank number, so a blank account never shows
			// as a lone asterisk.
			if (!string.IsNullOrWhiteSpace(accountNumber))
			{
				accountNumber = "*" + accountNumber;
			}
			result.Add(new XElement("pair", new XAttribute("left", paymentTypeToUpper + " " + cardTypeToUpper), new XAttribute("right", accountNumber)));
			var referenceId = Guid.NewGuid().ToString();
			if (!string.IsNullOrWhiteSpace(referenceId))
			{
				result.Add(new XElement("left", "RefID:" + referenceId));
			}

			// Total traced: 120 + 1.2 + 10.2 prints "USD $131.40".
			AddAmountsData(result, 10.2m, 1.2m, 120m);
			
			var left = "123124124123";
			var right = "133";
			if (!string.IsNullOrWhiteSpace(left))
			{
				left = "Trans #" + left;
			}
			if (!string.IsNullOrWhiteSpace(right))
			{
				right = "Batch #" + right;
			}
			result.Add(new XElement("pair", new XAttribute("left", left), new XAttribute("right", right)));

			var generalResponseMessage = "general_Response_Message".ToUpper();
			result.Add(new XElement("center", new XElement("f2", generalResponseMessage)));
		}

		/// <summary>
		/// Appends nothing when GetHostRestaurant returns null. A null name or address prints as
		/// empty text between the two horizontal lines.
		/// </summary>
		public static void AddRestaurantData(this XElement result, IOperationService operationService)
		{
			var restaurant = operationService.GetHostRestaurant();
			if (restaurant != null)
			{
				result.Add(new XElement("line"));
				result.Add(new XElement("center", new XElement("f2", restaurant.Name ?? string.Empty)));
				result.Add(new XElement("center", restaurant.Address ?? string.Empty));
				result.Add(new XElement("line"));
			}
		}

		/// <summary>
		/// Because tip is fixed at 0, both tip &lt;= 0 branches always run: blank tip and total
		/// lines, the signature line, then the suggestion table.
		/// </summary>
		public static void AddTipAreaForManuallySpecifying(this XElement element)
		{
			var tip = 0m;
			if (tip <= 0)
			{
				element.Add(new XElement("np"));

				element.Add(new XElement("pair", new XAttribute("left", "TIP AMT"), new XAttribute("right", "$_____,___")));

				element.Add(new XElement("np"));

				element.Add(new XElement("pair", new XAttribute("left", "TOTAL AMT"), new XAttribute("right", "$_____,___")));
			}

			element.Add(new XElement("np"));
			element.Add(new XElement("center", "________________________"));

			element.Add(new XElement("center", "signature"));

			if (tip <= 0)
			{
				element.Add(new XElement("np"));

				var amountWithoutVat = 200m;
				// For each percentage, the tip is taken on 200 and the total is 150 + tip + 1.2;
				// for 15% that gives "$30.00" and "$181.20". Each row yields five cells to match
				// the five table columns.
				var items = new[] { 10m / 100, 15m / 100, 20m / 100 }
					.SelectMany(percent =>
					{
						var tipAmount = amountWithoutVat * percent;
						var totalWithTip = 150m + tipAmount + 1.2m;

						return new object[]
						{
							new XElement("ct", string.Empty), 
							new XElement("ct", $"{percent * 100:F0}%"),
							new XElement("ct", $"${tipAmount:F2}"), 
							new XElement("ct", $"${totalWithTip:F2}"), 
							new XElement("ct", string.Empty)
						};
					}).ToArray();

				// The outer width-4 columns hold empty cells and the three middle columns are
				// centred. The header row comes first, and the flattened items then fill the rest
				// of the rows, five cells at a time.
				var table = new XElement("table",
					new XElement("columns",
						new XElement("column", new XAttribute("width", 4)),
						new XElement("column", new XAttribute("align", "center")),
						new XElement("column", new XAttribute("align", "center")),
						new XElement("column", new XAttribute("align", "center")),
						new XElement("column", new XAttribute("width", 4))),
					new XElement("cells",
						new XElement("ct", string.Empty),
						new XElement("ct", "Percent"),
						new XElement("ct", "Tip"),
						new XElement("ct", "Total"),
						new XElement("ct", string.Empty),
						items));
				element.Add(table);
			}
		}
	}
}
