/*
 * Checks the rules behind the jobs, each test with its own harness: encodings between picked or
 * shown values and the numbers on the wire, the reply parser's limits, the IR upload's
 * acknowledgements, the command builder's refusals, the wrapping slot pickers and a port that
 * fails to open. Most tests first enable a room with a source report, then pair an action with the
 * exact line sent or the value shown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The rules the jobs rest on: value encodings, the reply parser's limits, the IR transfer's
/// handshake, the command builder's refusals, the slot pickers and the port's failures.
/// </summary>
public class RuleTests : IDisposable
{
	private readonly Harness h = new Harness();

	public void Dispose()
	{
		h.Dispose();
	}

	/// <summary>
	/// Goes online and reports a source for the room, which enables its panel so that picks and
	/// nudges are accepted.
	/// </summary>
	private void Live(int room)
	{
		h.Online();
		h.Reply("State/11/" + room + "/1");
		Harness.Assert(h.Until(delegate { return h.Room(room).Enabled; }), "room live");
	}

	[Fact]
	public void ValueEncodingsOutAndBack()
	{
		Live(2);
		Control room = h.Room(2);
		// Triples of control, picked item and expected line: balance L-3 is 11 and centre is 8, EQ
		// band 3 at 2 is 15, FM 89.5 MHz is 8950 (times 100), and IR 56 is 1.
		string[] picks = {
			"SourceControl", "EXT", "Chang/11/2/E",
			"SourceControl", "Off", "Chang/11/2/0",
			"BalanceControl", "L-3", "Chang/32/2/11",
			"BalanceControl", "0", "Chang/32/2/8",
			"Eq1kControl", "2", "Chang/36/2/3/15",
			"BrightControl", "38", "Chang/22/2/3",
			"FMFreqControl", "89.5", "Chang/49/2/8950",
			"AmpOutControl", "EV", "Chang/23/2/2",
			"ExtIRControl", "56", "Chang/14/2/1" };
		for( int i = 0; i < picks.Length; i += 3 )
		{
			h.Pick(room, picks[i], picks[i + 1]);
			h.Expect(picks[i + 2]);
		}

		// Triples of reply, control and shown value: balance 5 is R-3, EQ 10 is -3, FM 10010 is
		// 100.1, source F is FM and IR 0 is 38.
		string[] replies = {
			"State/32/2/5", "BalanceControl", "R-3",
			"State/36/2/3/10", "Eq1kControl", "-3",
			"State/22/2/3", "BrightControl", "38",
			"State/49/2/10010/7/0", "FMFreqControl", "100.1",
			"State/11/2/F", "SourceControl", "FM",
			"State/14/2/0", "ExtIRControl", "38",
			"State/24/2/2", "SpeakerControl", "8" };
		for( int i = 0; i < replies.Length; i += 3 )
		{
			h.Reply(replies[i]);
			h.Show(room, replies[i + 1], replies[i + 2]);
		}
		Assert.Equal("L 7", h.Value(room, "LevelBox"));
		Assert.Equal("Mono", h.Value(room, "StereoBox"));
		Assert.Equal("FM Radio", h.Value(room, "SourceNameBox"));

		// One code-11 event lists the sources of rooms 1 to 6: room 3 gets F (FM), room 4 gets E
		// (EXT) and room 6 gets 0 (Off).
		h.Reply("Event/11/1/0/F/E/2/0");
		h.Show(h.Room(6), "SourceControl", "Off");
		Assert.Equal("FM", h.Value(h.Room(3), "SourceControl"));
		Assert.Equal("EXT", h.Value(h.Room(4), "SourceControl"));

		Control ir = h.Find(h.form, "irControl");
		h.Pick(ir, "SourceControl", "2");
		h.Pick(ir, "IRFreqControl", "56");
		h.Expect("Chang/13/2/1");
		h.Reply("State/13/2/0");
		h.Show(ir, "IRFreqControl", "38");
	}

	[Fact]
	public void ReplyParserDropsBadLinesAndCapsLength()
	{
		Live(2);
		// A '.' drops the partial line; the short rest must not spoil the next line.
		h.Reply("State/31/2/2.5");
		h.Reply("State/31/2/9");
		h.Show(h.Room(2), "VolumeControl", "9");
		// The monitor still shows the dropped line up to and including the dot.
		Assert.Contains("State/31/2/2.", h.Monitor);
		// Nor may a short reply of six or seven characters.
		h.Reply("Error/1");
		h.Reply("State/31/2/7");
		h.Show(h.Room(2), "VolumeControl", "7");

		string down = Path.Combine(h.folder, "cap");
		// Without an .irNN ending, the first block still goes to cap.ir00.
		h.Type("IR_Dn/File/1/" + down, '\r');
		h.Expect("IR_Dn/1/0");
		h.Reply("IR_Dn/1/0/12/" + new string('A', 700));
		h.Expect("IR_Dn/1/1");
		// The line is cut at 664 characters, so after the 13-character prefix the file keeps 651
		// characters.
		Assert.Equal(664 - "IR_Dn/1/0/12/".Length, File.ReadAllText(down + ".ir00").Length);
	}

	[Fact]
	public void IRUploadWaitsForTheRightAcknowledgementAndStopsAtAMissingBlock()
	{
		h.Online();
		string codes = Path.Combine(h.folder, "codes");
		// Only blocks 0, 1 and 3 exist, so block 2 is missing.
		foreach( int n in new int[] { 0, 1, 3 } ) File.WriteAllText(codes + ".ir" + n.ToString("d2"), "C" + n);
		h.Type("IR_Up/File/3/" + codes, '\r');
		h.Expect("IR_Up/3/0/12/C0");
		// Neither a wrong block number nor a wrong slot counts as the acknowledgement of block 0.
		h.Reply("IR_Up/3/5");
		h.Reply("IR_Up/2/0");
		// The typed line is a marker: once it has been sent, block 1 must still be unsent.
		h.Type("State/31/1", '\r');
		h.Expect("State/31/1");
		Assert.False(h.Sent("IR_Up/3/1/160/C1"));
		h.Reply("IR_Up/3/0");
		h.Expect("IR_Up/3/1/160/C1");

		bool shown = false;
		h.WhenDialog(delegate(Form box) { shown = true; box.Close(); });
		// Acknowledging block 1 makes the program look for block 2, and the missing file opens a
		// second window.
		h.Reply("IR_Up/3/1");
		Harness.Assert(h.Until(delegate { return shown; }), "missing block reported");
		h.Reply("IR_Up/3/2");
		h.Type("State/31/2", '\r');
		h.Expect("State/31/2");
		// The upload stops at the missing block, so block 3 is never sent, even after block 2 is
		// acknowledged.
		Assert.False(h.Sent("IR_Up/3/3/160/C3"));
	}

	[Fact]
	public void CommandBuilderRefusesWhatTheDeviceDoesNotTake()
	{
		ComboBox command = (ComboBox)h.Find(h.form, "comboBox1");
		ComboBox sub = (ComboBox)h.Find(h.form, "comboBox2");
		Control copy = h.Find(h.form, "buttonCommand");
		string[] cases = { "Chang", "0x01  Version", "State", "0x45  Tuning", "Nudge", "0x4A  Preset Frequency" };
		// Each pair is a command that the builder refuses together with that subcode.
		for( int i = 0; i < cases.Length; i += 2 )
		{
			command.SelectedItem = cases[i];
			sub.SelectedItem = cases[i + 1];
			Assert.False(copy.Enabled, cases[i] + " " + cases[i + 1]);
		}
		command.SelectedItem = "State";
		sub.SelectedItem = "0x4A  Preset Frequency";
		Assert.True(copy.Enabled);
		Assert.Equal("State/4A/Z/P", h.Value(h.form, "textBox1"));
	}

	[Fact]
	public void SlotPickersWrapAround()
	{
		Live(5);
		Control room = h.Room(5);
		// RN is one end of the source slot list: up from RN wraps to 1, and down from 1 comes back
		// to RN.
		h.Pick(room, "SourceSelectControl", "RN");
		h.Expect("State/12/5/R");
		h.Nudge(room, "SourceSelectControl", true);
		h.Expect("State/12/5/1");
		h.Nudge(room, "SourceSelectControl", false);
		// Down on the preset picker wraps to 8 and asks for both code 41 and code 4A.
		h.Nudge(room, "PresetSelectControl", false);
		h.Expect("State/41/5/8");
		h.Expect("State/4A/5/8");
		Assert.Equal("RN", h.Value(room, "SourceSelectControl"));
	}

	[Fact]
	public void PortThatFailsShowsTheExceptionInRed()
	{
		string plain = Path.Combine(h.folder, "plain");
		// An empty ordinary file is a port path that exists but cannot be opened as a port, so
		// opening it throws.
		File.WriteAllText(plain, "");
		BaseTerm.settings.port = plain;
		h.Press("buttonO");
		RichTextBox monitor = (RichTextBox)h.Find(h.form, "textBoxR");
		Assert.Contains(">>>> EXCEPTION", monitor.Text);
		monitor.Select(monitor.Text.IndexOf(">>>> EXCEPTION"), 4);
		// ARGB values are compared because Color equality also compares whether a colour is named.
		Assert.Equal(Color.Red.ToArgb(), monitor.SelectionColor.ToArgb());
		Assert.False(BaseTerm.term.Online);
		Assert.Equal("Offline", h.Value(h.form, "buttonO"));
	}
}
