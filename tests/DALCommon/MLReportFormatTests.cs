/*
 * Pins the German culture, then checks the text that the report helpers give for amounts,
 * quantities and prices, including the trailing minus sign.
 */
using System.Globalization;
using System.Threading;
using DAL.Common.Reports;
using Xunit;

namespace GalleLin.Tests.DALCommon
{
	public class MLReportFormatTests
	{
		public MLReportFormatTests()
		{
			// xUnit creates one instance per fact, so every fact runs with comma decimals and dot
			// grouping.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		}

		[Fact]
		public void BeträgeUndMengenMitMinusHinten()
		{
			Assert.Equal("1.234,50", MLReport.BetragString(1234.5));
			Assert.Equal("0,05-", MLReport.BetragString(-0.05));
			Assert.Equal("0,05", MLReport.BetragString(-0.05, false));
			Assert.Equal("2,500-", MLReport.MengenString(-2.5, 3));
			Assert.Equal("3", MLReport.MengenString(2.5001, 0));
			Assert.Equal("12,50/100", MLReport.PreisString(12.5, 100));
			Assert.Equal("12,50", MLReport.PreisString(12.5, 0));
		}
	}
}
