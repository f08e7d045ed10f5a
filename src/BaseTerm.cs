using System;
using System.Windows.Forms;

using JH.CommBase;

/// <summary>
/// The start: the port settings and the terminal exist before TermForm is made, and the terminal
/// until it is disposed after the window closes.
/// </summary>
public class BaseTerm
{
	public static CommBaseSettings settings;
	public static Terminal term;
	public static TermForm form;
	// The program keeps no settings file.
	public static string settingsFileName = "";

	[STAThread]
	static void Main()
	{
		Application.Run(Start());
		term.Dispose();
	}

	public static TermForm Start()
	{
		settings = new CommBaseSettings();
		term = new Terminal();
		form = new TermForm();
		return form;
	}
}

/// <summary>
/// The port as TermForm sees it: sends its bytes and hands it every received one.
/// </summary>
public class Terminal : CommBase
{
	// buttonImm starts with Tag "1", immediate.
	public bool Immediate { get; set; } = true;

	protected override CommBaseSettings CommSettings()
	{
		return BaseTerm.settings;
	}

	protected override void AfterOpen()
	{
		BaseTerm.form.OnOpen();
	}

	protected override void BeforeClose()
	{
		BaseTerm.form.OnClose();
	}

	protected override void OnRxChar(byte c)
	{
		BaseTerm.form.OnReceiveChar(((char)c).ToString(), c == 13);
	}

	protected override void OnRxException(Exception e)
	{
		BaseTerm.form.BeginInvoke(new MethodInvoker(delegate { BaseTerm.form.ShowException(e as CommPortException ?? new CommPortException(e)); }));
	}

	public void SendChar(byte c)
	{
		if( Immediate ) SendImmediate(c);
		else Send(c);
	}

	/// <summary>
	/// Sets the RTS or DTR line, named by the check box's Text, to its Checked state.
	/// </summary>
	public void OPClick(CheckBox box)
	{
		SetModemLine(box.Text, box.Checked);
	}

	/// <summary>
	/// Edits the port name, baud rate and handshake that the next Open uses.
	/// </summary>
	public void Settings()
	{
		Form dialog = new Form();
		PropertyGrid grid = new PropertyGrid();
		grid.Dock = DockStyle.Fill;
		grid.SelectedObject = BaseTerm.settings;
		Button ok = new Button();
		ok.Dock = DockStyle.Bottom;
		ok.Text = "OK";
		ok.DialogResult = DialogResult.OK;
		dialog.Text = "Settings";
		dialog.AcceptButton = ok;
		dialog.Controls.Add(grid);
		dialog.Controls.Add(ok);
		dialog.ShowDialog();
		dialog.Dispose();
	}
}
