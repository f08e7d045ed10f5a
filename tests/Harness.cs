using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The window as BaseTerm starts it, and the device end of a socat pseudo-terminal: what the
/// program writes is read back line by line, and replies are written to it.
/// </summary>
public class Harness : IDisposable
{
	public readonly TermForm form;
	public readonly string folder;
	public readonly string port;
	private readonly Process socat;
	private readonly List<string> written = new List<string>();

	[DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
	[DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);

	/// <summary>
	/// Waits until the display answers before Windows Forms first opens it: a failed first open
	/// (seen now and then here, right after another X client ends) would fail every test.
	/// </summary>
	static Harness()
	{
		for( int i = 0; i < 50; i++ )
		{
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			if( display != IntPtr.Zero )
			{
				XCloseDisplay(display);
				return;
			}
			Thread.Sleep(100);
		}
	}

	public Harness()
	{
		folder = Path.Combine(Path.GetTempPath(), "baseterm" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		port = Path.Combine(folder, "COMT");
		ProcessStartInfo info = new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + port + " STDIO");
		info.UseShellExecute = false;
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		socat = Process.Start(info);
		socat.OutputDataReceived += delegate(object s, DataReceivedEventArgs e) { if( e.Data != null ) lock( written ) written.Add(e.Data); };
		socat.BeginOutputReadLine();
		for( int i = 0; i < 100 && !File.Exists(port); i++ ) Thread.Sleep(20);

		form = BaseTerm.Start();
		form.Show();
	}

	public void Dispose()
	{
		form.Dispose();
		socat.Kill();
		Directory.Delete(folder, true);
	}

	public void Online()
	{
		BaseTerm.settings.port = port;
		Press("buttonO");
		Assert(Until(delegate { return BaseTerm.term.Online && Sent("State/12/0/R"); }), "online");
	}

	public void Reply(string line)
	{
		socat.StandardInput.Write(line + "\r");
		socat.StandardInput.Flush();
	}

	/// <summary>Pumps the window's messages until the condition holds, five seconds at most.</summary>
	public bool Until(Func<bool> condition)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while( watch.ElapsedMilliseconds < 5000 )
		{
			Application.DoEvents();
			if( condition() ) return true;
			Thread.Sleep(10);
		}
		return false;
	}

	public bool Sent(string line)
	{
		lock( written ) return written.Contains(line);
	}

	public int Count(string line)
	{
		lock( written ) return written.FindAll(delegate(string l) { return l == line; }).Count;
	}

	/// <summary>Waits until the program has written the line.</summary>
	public void Expect(string line)
	{
		Assert(Until(delegate { return Sent(line); }), "expected " + line);
	}

	public void Show(Control control, string name, string text)
	{
		Assert(Until(delegate { return (Value(control, name) ?? "").ToString() == text; }), name + " shows " + text);
	}

	public string Monitor
	{
		get { return Find(form, "textBoxR").Text; }
	}

	public Control Find(Control parent, string name)
	{
		return parent.Controls.Find(name, true)[0];
	}

	public Control Room(int n)
	{
		return Find(form, "roomControl" + n);
	}

	/// <summary>The shown item of a RalsaNiaControl1, or the text of any other control.</summary>
	public object Value(Control parent, string name)
	{
		Control c = Find(parent, name);
		RalsaNiaControls.RalsaNiaControl1 r = c as RalsaNiaControls.RalsaNiaControl1;
		return r != null ? r.SelectedItem : c.Text;
	}

	/// <summary>Picks an item from a RalsaNiaControl1's list, as the user does.</summary>
	public void Pick(Control parent, string name, string item)
	{
		((ComboBox)Find(Find(parent, name), "comboBoxValue")).SelectedItem = item;
	}

	public void Nudge(Control parent, string name, bool up)
	{
		((Button)Find(Find(parent, name), up ? "buttonUp" : "buttonDown")).PerformClick();
	}

	public void ClickLabel(Control parent, string name)
	{
		Raise(Find(Find(parent, name), "labelName"), "OnClick", EventArgs.Empty);
	}

	public void Press(string name)
	{
		((Button)Find(form, name)).PerformClick();
	}

	/// <summary>Types into the monitor's input box and presses the key with that character.</summary>
	public void Type(string text, char key)
	{
		Control box = Find(form, "textBoxS");
		box.Text = text;
		Raise(box, "OnKeyPress", new KeyPressEventArgs(key));
	}

	public static void Raise(Control control, string method, EventArgs e)
	{
		typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
	}

	/// <summary>Once a second window is open, hands it to the action (to fill in and close).</summary>
	public void WhenDialog(Action<Form> action)
	{
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach( Form f in Application.OpenForms )
			{
				if( f == form ) continue;
				timer.Stop();
				action(f);
				return;
			}
		};
		timer.Start();
	}

	public static void Assert(bool condition, string what)
	{
		Xunit.Assert.True(condition, what);
	}
}
