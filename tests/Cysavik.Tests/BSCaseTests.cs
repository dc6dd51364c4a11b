using System.Text;
using Cysavik.Kernel;
using Xunit;

namespace Cysavik.Tests
{
	public class BSCaseTests
	{
		[Fact]
		public void MatchFindsTheFirstOccurrenceOfTheRequestInTheWindow()
		{
			BSCase c = new BSCase { Request = "OK" };
			byte[] frame = Encoding.ASCII.GetBytes("xxOKyyOK");

			Assert.Equal(BSCaseMatchResult.Matched, c.Match(frame, 0, frame.Length, out int at, out int len));
			Assert.Equal(2, at);
			Assert.Equal(2, len);
			Assert.Equal(BSCaseMatchResult.Matched, c.Match(frame, 3, frame.Length, out at, out len));
			Assert.Equal(6, at);
			// The window ends before the second "OK" is complete, and an empty request never matches.
			Assert.Equal(BSCaseMatchResult.NoMatch, c.Match(frame, 3, 4));
			Assert.Equal(BSCaseMatchResult.NoMatch, new BSCase().Match(frame, 0, frame.Length));
		}

		[Fact]
		public void FrameUnitsAreParsedReadAndWrittenByFormat()
		{
			BSCase c = new BSCase();
			string format = new string(new[] { (char)CodeFormat.Hex, (char)CodeFormat.INT });
			byte[] frame = { 0x01, 0x02, 0xFF, 0xFF };

			Assert.Equal("01-02 -1", c.Parse(frame, 2, format));
			Assert.Equal("-1", c.Parse(frame, 2, format, 1));
			Assert.Equal("", c.Parse(frame, 2, format, 2));

			Assert.Equal(0xF0 + 2, c.SetUnitData(frame, 2, format, 1, "258"));
			Assert.Equal(new byte[] { 0x02, 0x01 }, c.GetUnitData(frame, 2, format, 1));
			Assert.Null(c.GetUnitData(frame, 2, format, 2));
		}

		[Fact]
		public void UpdateFillsTheRespondChannelsInUnitOrder()
		{
			BSCase c = new BSCase();
			string format = new string((char)CodeFormat.INT, 4);

			Assert.Equal(BSCase.BSCASE_RESPOND_COUNT, c.Update(new byte[] { 1, 2, 3, 4 }, 1, format));
			Assert.Equal(new[] { "1", "2", "3" }, c.Respond);
		}
	}
}
