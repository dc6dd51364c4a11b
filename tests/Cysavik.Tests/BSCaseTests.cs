/*
 * Unit tests of BSCase on its own: finding a request inside a byte window, reading and writing
 * frame units by a format string, linking a case into and out of a parent's children, binary
 * serialization with listeners attached, and filling the respond channels. Each test builds its
 * cases by hand, with no registry, so only the links the test sets exist.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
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

			// "OK" first occurs at byte 2 of "xxOKyyOK"; the out values give its position and
			// length.
			Assert.Equal(BSCaseMatchResult.Matched, c.Match(frame, 0, frame.Length, out int at, out int len));
			Assert.Equal(2, at);
			Assert.Equal(2, len);
			// A start offset of 3 passes the first "OK", so the one at 6 is found.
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
			// The format holds one CodeFormat value per unit, cast to char: a hex unit, then an
			// INT unit, each 2 bytes long.
			string format = new string(new[] { (char)CodeFormat.Hex, (char)CodeFormat.INT });
			byte[] frame = { 0x01, 0x02, 0xFF, 0xFF };

			// With no index, every unit is shown, joined by a space: 01 02 as hex gives "01-02"
			// and FF FF as INT gives -1. An index past the last unit gives "".
			Assert.Equal("01-02 -1", c.Parse(frame, 2, format));
			Assert.Equal("01-02", c.Parse(frame, 2, format, 0));
			Assert.Equal("-1", c.Parse(frame, 2, format, 1));
			Assert.Equal("", c.Parse(frame, 2, format, 2));

			// 258 is 0x0102, stored low byte first as 02 01, as GetUnitData shows. The test
			// expects 0xF0 + 2 back here and 0xF0 for unit 0 below.
			Assert.Equal(0xF0 + 2, c.SetUnitData(frame, 2, format, 1, "258"));
			Assert.Equal(new byte[] { 0x02, 0x01 }, c.GetUnitData(frame, 2, format, 1));
			// Where Parse gives "" for an index past the last unit, GetUnitData gives null.
			Assert.Null(c.GetUnitData(frame, 2, format, 2));

			// A leading separator is no unit, as in Parse.
			Assert.Equal(new byte[] { 0x01, 0x02 }, c.GetUnitData(frame, 2, "," + format, 0));
			Assert.Equal(0xF0, c.SetUnitData(frame, 2, ",I", 0, "3"));
			// Only unit 0 is rewritten, 3 going in as 03 00; bytes 2 and 3 keep the 02 01 written
			// earlier.
			Assert.Equal(new byte[] { 0x03, 0x00, 0x02, 0x01 }, frame);
			// Text longer than its unit is cut at the unit's length.
			byte[] text = Encoding.UTF8.GetBytes("abcd");
			c.SetUnitData(text, 2, "88", 0, "xyz");
			Assert.Equal("xycd", Encoding.UTF8.GetString(text));
		}

		[Fact]
		public void AttachToAnIndexLinksTheCaseToTheTargetAndTheFollowingSiblingsToItsNewId()
		{
			BSCase p = new BSCase { Id = 10 };
			BSCase a = new BSCase { Id = 11, ParentId = 10 }, b = new BSCase { Id = 12, ParentId = 10 };
			p.Children.Add(a);
			p.Children.Add(b);

			BSCase x = new BSCase { Id = 13 };
			// x goes in at index 1 with id 20. b, which follows it, takes 20 as ParentId, while a,
			// before it, keeps 10.
			x.AttachTo(p, 1, 20);
			Assert.Equal(new[] { a, x, b }, p.Children);
			Assert.Same(p, x.Parent);
			Assert.Equal(new[] { 20, 10 }, new[] { x.Id, x.ParentId });
			Assert.Equal(10, a.ParentId);
			Assert.Equal(20, b.ParentId);
		}

		[Fact]
		public void DetachHandsTheChildrenToASiblingAndNeverToTheCaseItself()
		{
			// Both overloads are run: Detach() through the Parent link, and Detach(list) with the
			// list given.
			foreach (bool fromList in new[] { false, true })
			{
				BSCase p = new BSCase { Id = 1 };
				BSCase c2 = new BSCase { Id = 2, ParentId = 1, Parent = p }, c3 = new BSCase { Id = 3, ParentId = 1, Parent = p };
				BSCase child = new BSCase { Id = 4, ParentId = 2, Parent = c2 };
				c2.Children.Add(child);
				p.Children.Add(c2);
				p.Children.Add(c3);

				// The five-second bound makes a Detach that never returns fail the test instead of
				// hanging it. c3 takes over c2's id 2 and its child, so the child's ParentId of 2
				// still holds.
				Assert.True(Task.Run(() => { if (fromList) c2.Detach(p.Children); else c2.Detach(); }).Wait(5000));
				Assert.Equal(new[] { c3 }, p.Children);
				Assert.Equal(new[] { 2, 1 }, new[] { c3.Id, c3.ParentId });
				Assert.Equal(new[] { child }, c3.Children);
				Assert.Equal(2, child.ParentId);
			}
		}

		[Fact]
		public void CasesAndSignalsSerializeWithAListenerAttached()
		{
			BSCase c = new BSCase { Name = "c" };
			BSSignal s = new BSSignal { Name = "s" };
			c.PropertyChanged += OnChanged;
			s.PropertyChanged += OnChanged;
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			// The handlers belong to this test class, which is not serializable, so serializing
			// succeeds only if the listeners are left out.
			formatter.Serialize(stream, c);
			formatter.Serialize(stream, s);
			stream.Position = 0;
			Assert.Equal("c", ((BSCase)formatter.Deserialize(stream)).Name);
			Assert.Equal("s", ((BSSignal)formatter.Deserialize(stream)).Name);
		}

		void OnChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		[Fact]
		public void UpdateFillsTheRespondChannelsInUnitOrder()
		{
			BSCase c = new BSCase();
			string format = new string((char)CodeFormat.INT, 4);

			// Four INT units of 1 byte each over a 4-byte frame. Update fills only
			// BSCASE_RESPOND_COUNT channels, returns that count, and leaves the fourth byte
			// unused.
			Assert.Equal(BSCase.BSCASE_RESPOND_COUNT, c.Update(new byte[] { 1, 2, 3, 4 }, 1, format));
			Assert.Equal(new[] { "1", "2", "3" }, c.Respond);
		}
	}
}
