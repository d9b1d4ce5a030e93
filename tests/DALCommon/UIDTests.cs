/*
 * Checks the check-digit test of VAT identification numbers and how the member state is read from
 * their country prefix.
 */
using DAL.Common;
using Xunit;

namespace GalleLin.Tests.DALCommon
{
	public class UIDTests
	{
		/// <summary>
		/// Spaces and lower case pass, and CH123 and XX count as valid, while AT without U or a
		/// letter among the digits fails.
		/// </summary>
		[Theory]
		[InlineData("DE 136 695 976", true)]
		[InlineData("DE136695977", false)]
		[InlineData("atu13585627", true)]
		[InlineData("ATU13585628", false)]
		[InlineData("AT13585627", false)]
		[InlineData("D", false)]
		[InlineData("DE13669X976", false)]
		[InlineData("CH123", true)]
		[InlineData("XX", true)]
		public void PrüfzifferDerUIDNummer(string UIDNr, bool Gültig)
		{
			Assert.Equal(Gültig, UID.Check(UIDNr));
		}

		[Fact]
		public void StaatAusDemLänderkürzel()
		{
			Assert.Equal(EUStaat.Österreich, UID.GetEUStaat(" at u1"));
			Assert.Equal(EUStaat.Griechenland, UID.GetEUStaat("EL094259216"));
			Assert.Equal(EUStaat.KeineUIDNrPrüfung, UID.GetEUStaat("US1"));
		}
	}
}
