/*
 * Each fact drives the shown window through the harness as a user and as the device would. The
 * test acts on a control or has the device end reply with a line, then waits for the line the
 * program writes or for a control to show a value. Most tests first go online. BaseTerm.settings
 * and BaseTerm.term are reached through the type, so their state is shared by every test; each
 * test sets the port it needs before pressing Online.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, in its order.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for every fact, so each test gets its own socat pseudo-terminal,
	/// temp folder and freshly started window.
	/// </summary>
	private readonly Harness h = new Harness();

	/// <summary>
	/// xUnit calls this after each fact; it closes the window, kills socat and deletes the folder
	/// with its files.
	/// </summary>
	public void Dispose()
	{
		h.Dispose();
	}

	[Fact]
	public void StartOpensOfflineWindow()
	{
		Assert.EndsWith(": Offline", h.form.Text);
		// The window has six room panels, numbered 1 to 6, and each starts disabled until the
		// device reports on it.
		for( int i = 1; i <= 6; i++ )
		{
			Assert.False(h.Room(i).Enabled);
			Assert.Equal("Not Connected", h.Value(h.Room(i), "groupBox1"));
		}
		Assert.True(h.Find(h.form, "irControl").Visible);
		Assert.True(h.Find(h.form, "monitorControl").Visible);
		Assert.Equal("Offline", h.Value(h.form, "buttonO"));
		Assert.Equal("ADC Version", h.Value(h.form, "labelADCVer"));
	}

	[Fact]
	public void SettingsChooseThePortThatOnlineOpens()
	{
		h.WhenDialog(delegate(Form dialog)
		{
			// The settings window's first control is taken to be a PropertyGrid; setting "port"
			// through its property descriptor changes the object the grid edits.
			object settings = ((PropertyGrid)dialog.Controls[0]).SelectedObject;
			TypeDescriptor.GetProperties(settings)["port"].SetValue(settings, h.port);
			dialog.Close();
		});
		// The handler set up above fills in the port and closes the settings window, so the next
		// press opens that port.
		h.Press("buttonSet");
		h.Press("buttonO");
		Assert.EndsWith(": Online " + h.port, h.form.Text);
		// Settings cannot be changed while the port is open.
		Assert.False(h.Find(h.form, "buttonSet").Enabled);
	}

	[Fact]
	public void OnlineAndOffline()
	{
		h.Online();
		// Going online also writes State/01/0, besides the State/12/0/R that Online waits for.
		h.Expect("State/01/0");
		Assert.EndsWith(": Online " + h.port, h.form.Text);
		Assert.Equal(Color.White, h.Find(h.form, "textBoxR").BackColor);

		// A second press goes offline, and Event/31/0/0 is still written to the device.
		h.Press("buttonO");
		h.Expect("Event/31/0/0");
		Assert.False(BaseTerm.term.Online);
		Assert.EndsWith(": Offline", h.form.Text);

		// This path does not exist in the folder, so opening fails and only the monitor reports
		// it.
		BaseTerm.settings.port = Path.Combine(h.folder, "none");
		h.Press("buttonO");
		Assert.Contains(">>>> PORT UNAVAILABLE", h.Monitor);
	}

	[Fact]
	public void RepliesSetThePanels()
	{
		h.Online();
		// Code 31 with room 2 and value 20 sets room 2's volume, and any report on a room enables
		// its panel.
		h.Reply("State/31/2/20");
		h.Show(h.Room(2), "VolumeControl", "20");
		Assert.True(h.Room(2).Enabled);
		// A panel set from a reply does not echo a Chang request back to the device.
		Assert.False(h.Sent("Chang/31/2/20"));
		h.Reply("StatVer/0/12");
		h.Show(h.form, "labelADCVer", "ADC Ver. 12");
		Assert.Contains("State/31/2/20", h.Monitor);
		// Lines the program sends are echoed in the monitor after ">> "; received lines appear as
		// they came.
		Assert.Contains(">> State/12/0/R", h.Monitor);
	}

	[Fact]
	public void EventSubscriptionAndEvents()
	{
		h.Online();
		((CheckBox)h.Find(h.form, "checkBoxEvent")).Checked = true;
		// Checking the box subscribes to these six event codes, one line each.
		foreach( string line in new string[] { "Event/11/1", "Event/12/0/1", "Event/21/0/1", "Event/31/0/1", "Event/41/0/1", "Event/42/0/1" } )
			h.Expect(line);

		// One event line carries all of room 3's audio values in order: volume 20, balance 5 shown
		// as R-3, mute 1, loudness 0, 3D 1, then five EQ bands 10 to 14 shown as value minus 13,
		// so 10 is -3 and 14 is 1.
		h.Reply("Event/31/3/20/5/1/0/1/10/11/12/13/14");
		h.Show(h.Room(3), "Eq10kControl", "1");
		Assert.Equal("20", h.Value(h.Room(3), "VolumeControl"));
		Assert.Equal("R-3", h.Value(h.Room(3), "BalanceControl"));
		Assert.Equal("On", h.Value(h.Room(3), "MuteControl"));
		// The mute control's text box shows the same On as its selected item.
		Assert.Equal("On", h.Find(h.Find(h.Room(3), "MuteControl"), "textBoxValue").Text);
		Assert.Equal("Off", h.Value(h.Room(3), "LoudControl"));
		Assert.Equal("On", h.Value(h.Room(3), "ThreeDControl"));
		Assert.Equal("-3", h.Value(h.Room(3), "Eq100Control"));
		Assert.Equal("0", h.Value(h.Room(3), "Eq3kControl"));
	}

	[Fact]
	public void RoomPanelRequests()
	{
		h.Online();
		// Code 11 for room 2 enables that panel, which the requests below need.
		h.Reply("State/11/2/1");
		Harness.Assert(h.Until(delegate { return h.Room(2).Enabled; }), "room 2 live");

		// Balance R-3 goes out as 5 under code 32.
		h.Pick(h.Room(2), "BalanceControl", "R-3");
		h.Expect("Chang/32/2/5");
		h.Nudge(h.Room(2), "VolumeControl", true);
		h.Expect("Nudge/31/2/1");
		// Clicking a control's label asks the device for that value's state.
		h.ClickLabel(h.Room(2), "VolumeControl");
		h.Expect("State/31/2");

		((CheckBox)h.Find(h.form, "checkBoxBroad")).Checked = true;
		// With broadcast checked, the nudge goes to room 0, and down is sent as 0.
		h.Nudge(h.Room(2), "VolumeControl", false);
		h.Expect("Nudge/31/0/0");
	}

	[Fact]
	public void RoomSettingsView()
	{
		h.Online();
		h.Reply("State/11/4/1");
		Harness.Assert(h.Until(delegate { return h.Room(4).Enabled; }), "room 4 live");

		((Button)h.Find(h.Room(4), "SettingButton")).PerformClick();
		// The settings button asks for codes 01 and 14 of room 4 and moves groupBox2 to (2, 120).
		h.Expect("State/01/4");
		h.Expect("State/14/4");
		Assert.Equal(new Point(2, 120), h.Find(h.Room(4), "groupBox2").Location);
		h.Reply("State/14/4/1");
		// External IR value 1 shows as 56.
		h.Show(h.Room(4), "ExtIRControl", "56");

		h.Pick(h.Room(4), "SourceNameControl", "CD");
		// A source name picked before a source slot is chosen is not sent; the monitor only warns.
		Harness.Assert(h.Until(delegate { return h.Monitor.Contains(">>>> Select Source First!"); }), "warning");
		h.Pick(h.Room(4), "SourceSelectControl", "EXT");
		h.Expect("State/12/4/E");
		// The reply for slot E with name index 3 shows TAPE; picking CD afterwards sends index 1.
		h.Reply("State/12/4/E/3");
		h.Show(h.Room(4), "SourceNameControl", "TAPE");
		h.Pick(h.Room(4), "SourceNameControl", "CD");
		h.Expect("Chang/12/4/E/1");

		((Button)h.Find(h.Room(4), "StatusButton")).PerformClick();
		Assert.Equal(new Point(2, 410), h.Find(h.Room(4), "groupBox2").Location);
	}

	[Fact]
	public void MonitorSendsAndDescribes()
	{
		h.Type("State/31/1", '\r');
		// Typing while offline sends nothing and writes a warning to the monitor.
		Assert.Contains(">>>> It's OffLine!!!", h.Monitor);

		h.Online();
		h.Type("State/31/1", '\r');
		h.Expect("State/31/1");
		Assert.Contains(">> State/31/1", h.Monitor);
		// Character 18 (Ctrl+R) resends the last line, so it is counted twice.
		h.Type("", (char)18);
		Harness.Assert(h.Until(delegate { return h.Count("State/31/1") == 2; }), "resent");
		// Character 6 (Ctrl+F) puts the last sent line back in the input box, and Escape clears
		// it.
		h.Type("", (char)6);
		Assert.Equal("State/31/1", h.Value(h.form, "textBoxS"));
		Harness.Raise(h.Find(h.form, "textBoxS"), "OnKeyDown", new KeyEventArgs(Keys.Escape));
		Assert.Equal("", h.Value(h.form, "textBoxS"));

		((ComboBox)h.Find(h.form, "comboBox1")).SelectedItem = "Chang";
		((ComboBox)h.Find(h.form, "comboBox2")).SelectedItem = "0x31  Volume";
		// Picking a command and a subcode shows a template; the copy button puts only its command
		// and code part, "Chang/31/", into the input box.
		Assert.Equal("Chang/31/Z/V", h.Value(h.form, "textBox1"));
		h.Press("buttonCommand");
		Assert.Equal("Chang/31/", h.Value(h.form, "textBoxS"));
		((ComboBox)h.Find(h.form, "comboBox2")).Text = "0x";
		((ComboBox)h.Find(h.form, "comboBox1")).SelectedItem = "State";
		Assert.False(h.Find(h.form, "buttonCommand").Enabled);
		h.Press("buttonClr");
		Assert.Equal("", h.Monitor);
	}

	[Fact]
	public void IRPanelAndCodeSetTransfers()
	{
		h.Online();
		Control ir = h.Find(h.form, "irControl");
		h.Pick(ir, "SourceControl", "1");
		h.Expect("State/13/1");
		h.Reply("State/13/1/1");
		// IR frequency 1 shows as 56, and picking 38 sends 0.
		h.Show(ir, "IRFreqControl", "56");
		h.Pick(ir, "IRFreqControl", "38");
		h.Expect("Chang/13/1/0");
		h.Pick(ir, "KeyControl", "3");
		h.Expect("State/15/1/3");
		h.Reply("State/15/1/3/7");
		h.Show(ir, "MacroControl", "7");
		h.Nudge(ir, "MacroControl", true);
		h.Expect("Nudge/15/1/3/1");

		string codes = Path.Combine(h.folder, "codes");
		// Writes 61 block files, .ir00 to .ir60.
		for( int n = 0; n <= 60; n++ ) File.WriteAllText(codes + ".ir" + n.ToString("d2"), "C" + n + "\n");
		h.Type("IR_Up/File/1/" + codes + ".ir00", '\r');
		h.Expect("IR_Up/1/0/12/C0");
		// Without an acknowledgement the second block stays unsent after 300 ms.
		System.Threading.Thread.Sleep(300);
		Application.DoEvents();
		Assert.False(h.Sent("IR_Up/1/1/160/C1"));
		// Each acknowledgement IR_Up/1/n releases block n + 1, up to block 60.
		for( int n = 0; n < 60; n++ )
		{
			h.Reply("IR_Up/1/" + n);
			h.Expect("IR_Up/1/" + (n + 1) + "/160/C" + (n + 1));
		}

		string down = Path.Combine(h.folder, "down");
		h.Type("IR_Dn/File/1/" + down + ".ir00", '\r');
		// The download asks for each block in turn; the test answers with D and the block number
		// as its data.
		for( int n = 0; n <= 60; n++ )
		{
			h.Expect("IR_Dn/1/" + n);
			h.Reply("IR_Dn/1/" + n + "/160/D" + n);
		}
		Harness.Assert(h.Until(delegate { return File.Exists(down + ".ir60"); }), "last block written");
		// Each block file keeps only the data after the reply's prefix.
		Assert.Equal("D0", File.ReadAllText(down + ".ir00"));
		Assert.Equal("D60", File.ReadAllText(down + ".ir60"));
	}
}
