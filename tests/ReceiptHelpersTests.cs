/*
 * Tests the XElement receipt helpers by calling them on an empty element and reading back the
 * child elements, with "pair" elements flattened to "left right" strings.
 */
using System.Linq;
using System.Xml.Linq;
using Plugin.App.EventHandlers;
using Resto.Front.Api.Data.Organization;
using Stubs.Host;
using Xunit;

namespace Tests
{
	public class ReceiptHelpersTests
	{
		/// <summary>
		/// Throws if a pair lacks either attribute.
		/// </summary>
		private static string[] Pairs(XElement element)
		{
			return element.Elements("pair").Select(pair => pair.Attribute("left").Value + " " + pair.Attribute("right").Value).ToArray();
		}

		[Fact]
		public void AddAmountsData_PrintsALineOnlyForAValueAboveZero_AndATotalOfAmountFeeAndTip()
		{
			var all = new XElement("left");
			// Lines come in the order tip, fee, order payment, then total: 12.48 + 1.93 + 100 =
			// 114.41.
			all.AddAmountsData(12.48m, 1.93m, 100m);
			Assert.Equal(new[] { "TIP AMOUNT USD $12.48", "NON-CASH ADJ. FEE AMOUNT USD $1.93", "ORDER PAYMENT AMOUNT USD $100.00", "TOTAL AMOUNT USD $114.41" }, Pairs(all));

			var noTipOrFee = new XElement("left");
			noTipOrFee.AddAmountsData(0m, 0m, 100m);
			Assert.Equal(new[] { "ORDER PAYMENT AMOUNT USD $100.00", "TOTAL AMOUNT USD $100.00" }, Pairs(noTipOrFee));

			// When every amount is zero, not even a total line is added.
			var nothing = new XElement("left");
			nothing.AddAmountsData(0m, 0m, 0m);
			Assert.Empty(nothing.Elements());
		}

		[Fact]
		public void AddResponseData_PrintsTheDescriptionUnderDetailedMessage()
		{
			var result = new XElement("left");
			// The host's output writer is null, so only its restaurant is usable here; any print
			// through this host would throw.
			result.AddResponseData("Card declined", new FrontHost(new string[0], new Restaurant { Name = "Cafe Uno" }, null));

			var lines = result.Elements().Select(element => element.Value).ToList();
			// The restaurant name is expected as the second element.
			Assert.Equal("Cafe Uno", lines[1]);
			Assert.Equal("Card declined", lines[lines.IndexOf("DETAILED_MESSAGE") + 1]);
			Assert.Contains("TOTAL AMOUNT USD $131.40", Pairs(result));
		}
	}
}
