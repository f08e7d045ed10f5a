/*
 * Serves as a serial control panel for a multi-room audio device, working through the shared
 * BaseTerm.term port. The six room controls, the IR control and the monitor raise events, and the
 * Request* handlers turn each one into a slash-separated text command. SendCommand writes that
 * command byte by byte, ends it with a CR, and is held back while online is false. Received
 * characters reach InvokeFunction on the UI thread and are collected in respond until a CR
 * arrives. The line is then dispatched by its prefix, and the dispatchers convert the device codes
 * back into display text and push it into the controls with SetData. IR file transfers advance one
 * chunk per matching reply, with their state kept in the ir_data fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using JH.CommBase;
using LandaDex;

/// <summary>
/// Owns every control of the panel and all protocol state, and relies on OnOpen and OnClose to keep
/// online in step with the port.
/// </summary>
public class TermForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Appears in the title bar through ToString("f2"), so 3.0 is shown as "3.00".
	/// </summary>
	private const double ver = 3.0;
	/// <summary>
	/// Created on first use by buttonStatus_Click, then closed and dropped when the port is taken
	/// offline.
	/// </summary>
	private InfoForm info;

	private System.Windows.Forms.Button buttonO;
	private System.Windows.Forms.Button buttonStatus;
	private System.Windows.Forms.Button buttonSet;
	private System.Windows.Forms.ToolTip toolTip;
	private System.Windows.Forms.Button buttonImm;
	private LandaDex.RoomControl roomControl1;
	private LandaDex.RoomControl roomControl2;
	private LandaDex.RoomControl roomControl3;
	private LandaDex.MonitorControl monitorControl;
	private System.ComponentModel.IContainer components;
	private LandaDex.RoomControl roomControl4;
	private LandaDex.RoomControl roomControl5;
	private LandaDex.RoomControl roomControl6;
	private System.Windows.Forms.CheckBox checkBoxBroad;
	private System.Windows.Forms.CheckBox checkBoxEvent;
	private System.Windows.Forms.Label labelADCVer;
	/// <summary>
	/// Set by OnOpen and cleared by OnClose; while it is false, SendCommand only shows a warning.
	/// </summary>
	private bool online = false;

	private LandaDex.IRControl irControl;
	private System.Windows.Forms.Label label1;
	/// <summary>
	/// One-shot 10 ms timer (AutoReset is false) synchronised to this form, so timer1_Elapsed runs
	/// on the UI thread and must re-arm itself.
	/// </summary>
	private System.Timers.Timer timer1;

	/// <summary>
	/// Holds the received line as it is built; InvokeFunction clears it after each CR and on any
	/// character it does not accept.
	/// </summary>
	private string respond;
	/// <summary>
	/// Holds "IR_Up" or "IR_Dn" while a file transfer runs in that direction, and is empty
	/// otherwise; each IR dispatcher ignores replies unless this matches its direction.
	/// </summary>
	private string ir_data = "";
	/// <summary>
	/// Transfer path with its extension removed; chunk n lives in this path plus ".ir" and a
	/// two-digit index, e.g. "tv" gives "tv.ir05" for chunk 5.
	/// </summary>
	private string ir_data_file = "";
	/// <summary>
	/// Number of the current chunk; transfers start at 0 and stop after 60.
	/// </summary>
	private int ir_data_index = 0;
	/// <summary>
	/// Source field of the running transfer; a reply must echo it before the transfer advances.
	/// </summary>
	private string ir_data_source = "";
	/// <summary>
	/// Pacing counter that SendCommand sets to 7 after each send; the timer lowers it by one every
	/// 10 ms, and SendCommand waits for it before the next send.
	/// </summary>
	private int busy = 0;

	/// <summary>
	/// Builds the controls and sets the default port settings (COM1, 9600, no handshake) before any
	/// port is opened.
	/// </summary>
	public TermForm()
	{
		InitializeComponent();

		BaseTerm.settings.SetStandard("COM1", 9600, CommBase.Handshake.none);
		respond = "";

		Text = "Commtest v" + ver.ToString("f2") + " : Offline"; 
	}

	/// <summary>
	/// Closes the terminal port before releasing the designer components.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			BaseTerm.term.Close();
			if( components != null )
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TermForm));
		this.buttonO = new System.Windows.Forms.Button();
		this.buttonStatus = new System.Windows.Forms.Button();
		this.buttonSet = new System.Windows.Forms.Button();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.buttonImm = new System.Windows.Forms.Button();
		this.checkBoxBroad = new System.Windows.Forms.CheckBox();
		this.checkBoxEvent = new System.Windows.Forms.CheckBox();
		this.labelADCVer = new System.Windows.Forms.Label();
		this.monitorControl = new LandaDex.MonitorControl();
		this.roomControl1 = new LandaDex.RoomControl();
		this.roomControl2 = new LandaDex.RoomControl();
		this.roomControl3 = new LandaDex.RoomControl();
		this.roomControl4 = new LandaDex.RoomControl();
		this.roomControl5 = new LandaDex.RoomControl();
		this.roomControl6 = new LandaDex.RoomControl();
		this.irControl = new LandaDex.IRControl();
		this.label1 = new System.Windows.Forms.Label();
		this.timer1 = new System.Timers.Timer();
		((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
		this.SuspendLayout();
		// 
		// buttonO
		// 
		this.buttonO.BackColor = System.Drawing.SystemColors.Control;
		this.buttonO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonO.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.buttonO.ForeColor = System.Drawing.Color.DarkRed;
		this.buttonO.Location = new System.Drawing.Point(650, 600);
		this.buttonO.Name = "buttonO";
		this.buttonO.Size = new System.Drawing.Size(108, 40);
		this.buttonO.TabIndex = 1;
		this.buttonO.Tag = "0";
		this.buttonO.Text = "Offline";
		this.toolTip.SetToolTip(this.buttonO, "Press to change between Offline and Online");
		this.buttonO.Click += new System.EventHandler(this.buttonO_Click);
		// 
		// buttonStatus
		// 
		this.buttonStatus.Enabled = false;
		this.buttonStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonStatus.Location = new System.Drawing.Point(656, 528);
		this.buttonStatus.Name = "buttonStatus";
		this.buttonStatus.Size = new System.Drawing.Size(96, 27);
		this.buttonStatus.TabIndex = 3;
		this.buttonStatus.Text = "Status";
		this.toolTip.SetToolTip(this.buttonStatus, "Press to show the status of the transmission and reception queues");
		this.buttonStatus.Visible = false;
		this.buttonStatus.Click += new System.EventHandler(this.buttonStatus_Click);
		// 
		// buttonSet
		// 
		this.buttonSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.buttonSet.ForeColor = System.Drawing.Color.DarkBlue;
		this.buttonSet.Location = new System.Drawing.Point(650, 562);
		this.buttonSet.Name = "buttonSet";
		this.buttonSet.Size = new System.Drawing.Size(108, 27);
		this.buttonSet.TabIndex = 2;
		this.buttonSet.Text = "Settings";
		this.toolTip.SetToolTip(this.buttonSet, "Press to adjust Communications Settings");
		this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
		// 
		// buttonImm
		// 
		this.buttonImm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonImm.Location = new System.Drawing.Point(656, 504);
		this.buttonImm.Name = "buttonImm";
		this.buttonImm.Size = new System.Drawing.Size(96, 27);
		this.buttonImm.TabIndex = 4;
		this.buttonImm.Tag = "1";
		this.buttonImm.Text = "Immediate";
		this.toolTip.SetToolTip(this.buttonImm, "Press to change between Queued and Immediate transmission.");
		this.buttonImm.Visible = false;
		this.buttonImm.Click += new System.EventHandler(this.buttonImm_Click);
		// 
		// checkBoxBroad
		// 
		this.checkBoxBroad.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.checkBoxBroad.Location = new System.Drawing.Point(644, 440);
		this.checkBoxBroad.Name = "checkBoxBroad";
		this.checkBoxBroad.Size = new System.Drawing.Size(120, 24);
		this.checkBoxBroad.TabIndex = 25;
		this.checkBoxBroad.Text = "Global Command";
		this.toolTip.SetToolTip(this.checkBoxBroad, "Toggles single zone / multi zone command mode");
		// 
		// checkBoxEvent
		// 
		this.checkBoxEvent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.checkBoxEvent.Location = new System.Drawing.Point(644, 464);
		this.checkBoxEvent.Name = "checkBoxEvent";
		this.checkBoxEvent.Size = new System.Drawing.Size(120, 27);
		this.checkBoxEvent.TabIndex = 26;
		this.checkBoxEvent.Text = "Event Subscribe";
		this.toolTip.SetToolTip(this.checkBoxEvent, "Toggle Event Status Subscription");
		this.checkBoxEvent.CheckedChanged += new System.EventHandler(this.checkBoxEvent_CheckedChanged);
		// 
		// labelADCVer
		// 
		this.labelADCVer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.labelADCVer.ForeColor = System.Drawing.Color.DarkBlue;
		this.labelADCVer.Location = new System.Drawing.Point(644, 416);
		this.labelADCVer.Name = "labelADCVer";
		this.labelADCVer.Size = new System.Drawing.Size(120, 24);
		this.labelADCVer.TabIndex = 27;
		this.labelADCVer.Text = "ADC Version";
		this.labelADCVer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.toolTip.SetToolTip(this.labelADCVer, "Current ADC firmware version");
		// 
		// monitorControl
		// 
		this.monitorControl.BackColor = System.Drawing.SystemColors.ActiveBorder;
		this.monitorControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("monitorControl.BackgroundImage")));
		this.monitorControl.Location = new System.Drawing.Point(128, 410);
		this.monitorControl.Name = "monitorControl";
		this.monitorControl.Size = new System.Drawing.Size(512, 235);
		this.monitorControl.TabIndex = 19;
		this.monitorControl.Load += new System.EventHandler(this.monitorControl_Load);
		this.monitorControl.SendCommand += new LandaDex.RalsaNiaSimple_EventHandler(this.RequestCommand);
		// 
		// roomControl1
		// 
		this.roomControl1.Enabled = false;
		this.roomControl1.Location = new System.Drawing.Point(0, 0);
		this.roomControl1.Name = "roomControl1";
		this.roomControl1.RoomNumber = "1";
		this.roomControl1.ShowSetting = false;
		this.roomControl1.Size = new System.Drawing.Size(128, 405);
		this.roomControl1.TabIndex = 20;
		this.roomControl1.Changed += new LandaDex.RalsaNiaControl_EventHandler(this.RequestChange);
		this.roomControl1.Nudged += new LandaDex.RalsaNiaControl_EventHandler(this.RequestNudge);
		this.roomControl1.Stated += new LandaDex.RalsaNiaControl_EventHandler(this.RequestState);
		this.roomControl1.SendCommand += new LandaDex.RalsaNiaSimple_EventHandler(this.RequestCommand);
		// 
		// roomControl2
		// 
		this.roomControl2.Enabled = false;
		this.roomControl2.Location = new System.Drawing.Point(128, 0);
		this.roomControl2.Name = "roomControl2";
		this.roomControl2.RoomNumber = "2";
		this.roomControl2.ShowSetting = false;
		this.roomControl2.Size = new System.Drawing.Size(128, 405);
		this.roomControl2.TabIndex = 21;
		this.roomControl2.Changed += new LandaDex.RalsaNiaControl_EventHandler(this.RequestChange);
		this.roomControl2.Nudged += new LandaDex.RalsaNiaControl_EventHandler(this.RequestNudge);
		this.roomControl2.Stated += new LandaDex.RalsaNiaControl_EventHandler(this.RequestState);
		this.roomControl2.SendCommand += new LandaDex.RalsaNiaSimple_EventHandler(this.RequestCommand);
		// 
		// roomControl3
		// 
		this.roomControl3.Enabled = false;
		this.roomControl3.Location = new System.Drawing.Point(256, 0);
		this.roomControl3.Name = "roomControl3";
		this.roomControl3.RoomNumber = "3";
		this.roomControl3.ShowSetting = false;
		this.roomControl3.Size = new System.Drawing.Size(128, 405);
		this.roomControl3.TabIndex = 22;
		this.roomControl3.Changed += new LandaDex.RalsaNiaControl_EventHandler(this.RequestChange);
		this.roomControl3.Nudged += new LandaDex.RalsaNiaControl_EventHandler(this.RequestNudge);
		this.roomControl3.Stated += new LandaDex.RalsaNiaControl_EventHandler(this.RequestState);
		this.roomControl3.SendCommand += new LandaDex.RalsaNiaSimple_EventHandler(this.RequestCommand);
		// 
		// roomControl4
		// 
		this.roomControl4.Enabled = false;
		this.roomControl4.Location = new System.Drawing.Point(384, 0);
		this.roomControl4.Name = "roomControl4";
		this.roomControl4.RoomNumber = "4";
		this.roomControl4.ShowSetting = false;
		this.roomControl4.Size = new System.Drawing.Size(128, 405);
		this.roomControl4.TabIndex = 23;
		this.roomControl4.Changed += new LandaDex.RalsaNiaControl_EventHandler(this.RequestChange);
		this.roomControl4.Nudged += new LandaDex.RalsaNiaControl_EventHandler(this.RequestNudge);
		this.roomControl4.Stated += new LandaDex.RalsaNiaControl_EventHandler(this.RequestState);
		this.roomControl4.SendCommand += new LandaDex.RalsaNiaSimple_EventHandler(this.RequestCommand);
		// 
		// roomControl5
		// 
		this.roomControl5.Enabled = false;
		this.roomControl5.Location = new System.Drawing.Point(512, 0);
		this.roomControl5.Name = "roomControl5";
		this.roomControl5.RoomNumber = "5";
		this.roomControl5.ShowSetting = false;
		this.roomControl5.Size = new System.Drawing.Size(128, 405);
		this.roomControl5.TabIndex = 24;
		this.roomControl5.Changed += new LandaDex.RalsaNiaControl_EventHandler(this.RequestChange);
		this.roomControl5.Nudged += new LandaDex.RalsaNiaControl_EventHandler(this.RequestNudge);
		this.roomControl5.Stated += new LandaDex.RalsaNiaControl_EventHandler(this.RequestState);
		this.roomControl5.SendCommand += new LandaDex.RalsaNiaSimple_EventHandler(this.RequestCommand);
		// 
		// roomControl6
		// 
		this.roomControl6.Enabled = false;
		this.roomControl6.Location = new System.Drawing.Point(640, 0);
		this.roomControl6.Name = "roomControl6";
		this.roomControl6.RoomNumber = "6";
		this.roomControl6.ShowSetting = false;
		this.roomControl6.Size = new System.Drawing.Size(128, 405);
		this.roomControl6.TabIndex = 0;
		this.roomControl6.Changed += new LandaDex.RalsaNiaControl_EventHandler(this.RequestChange);
		this.roomControl6.Nudged += new LandaDex.RalsaNiaControl_EventHandler(this.RequestNudge);
		this.roomControl6.Stated += new LandaDex.RalsaNiaControl_EventHandler(this.RequestState);
		this.roomControl6.SendCommand += new LandaDex.RalsaNiaSimple_EventHandler(this.RequestCommand);
		// 
		// irControl
		// 
		this.irControl.BackColor = System.Drawing.SystemColors.ActiveBorder;
		this.irControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.irControl.Location = new System.Drawing.Point(0, 410);
		this.irControl.Name = "irControl";
		this.irControl.Size = new System.Drawing.Size(128, 235);
		this.irControl.TabIndex = 28;
		this.irControl.Changed += new LandaDex.RalsaNiaControl_EventHandler(this.RequestChange);
		this.irControl.Nudged += new LandaDex.RalsaNiaControl_EventHandler(this.RequestNudge);
		this.irControl.Stated += new LandaDex.RalsaNiaControl_EventHandler(this.RequestState);
		this.irControl.SendCommand += new LandaDex.RalsaNiaSimple_EventHandler(this.RequestCommand);
		// 
		// label1
		// 
		this.label1.Font = new System.Drawing.Font("Serpentine", 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
		this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
		this.label1.Location = new System.Drawing.Point(640, 496);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(128, 64);
		this.label1.TabIndex = 29;
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.label1.Click += new System.EventHandler(this.label1_Click);
		// 
		// timer1
		// 
		this.timer1.AutoReset = false;
		this.timer1.Interval = 10;
		this.timer1.SynchronizingObject = this;
		this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
		// 
		// TermForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
		this.BackColor = System.Drawing.SystemColors.ActiveBorder;
		this.ClientSize = new System.Drawing.Size(768, 646);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.irControl);
		this.Controls.Add(this.labelADCVer);
		this.Controls.Add(this.checkBoxEvent);
		this.Controls.Add(this.checkBoxBroad);
		this.Controls.Add(this.roomControl6);
		this.Controls.Add(this.roomControl5);
		this.Controls.Add(this.roomControl4);
		this.Controls.Add(this.roomControl3);
		this.Controls.Add(this.roomControl2);
		this.Controls.Add(this.roomControl1);
		this.Controls.Add(this.buttonImm);
		this.Controls.Add(this.buttonSet);
		this.Controls.Add(this.buttonStatus);
		this.Controls.Add(this.buttonO);
		this.Controls.Add(this.monitorControl);
		this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.KeyPreview = true;
		this.MinimumSize = new System.Drawing.Size(434, 180);
		this.Name = "TermForm";
		this.Text = " MusicaTools 3.0";
		this.Load += new System.EventHandler(this.TermForm_Load);
		((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
		this.ResumeLayout(false);

	}

	#region

	/// <summary>
	/// Puts the focus on the Online/Offline button when the window opens.
	/// </summary>
	private void TermForm_Load(object sender, System.EventArgs e)
	{
		buttonO.Focus();
	}


	/// <summary>
	/// Switches the form to online mode, sets up event subscriptions and queries the initial state.
	/// </summary>
	public void OnOpen()
	{
		// Must come first, because the SetEvents and RequestState calls below go through
		// SendCommand, which refuses to send while online is false.
		online = true;

		buttonStatus.Enabled = true;
		// Settings stay locked while the port is open; OnClose unlocks them again.
		buttonSet.Enabled = false;
		Text = "MusicaTools v" + ver.ToString("f2") + " : Online " + BaseTerm.settings.port;

		// for MonitorForm
		monitorControl.OnOpen();

		// Event Send
		SetEvents(this.checkBoxEvent.Checked);

		// StateRequest
		RequestState(this, new RalsaNiaControl_EventArgs("Version", "", "0", ""));
		// Queries the firmware version, whose reply DispatchState shows in labelADCVer, and then
		// the source names, whose reply fills the rooms' source names.
		RequestState(this, new RalsaNiaControl_EventArgs("SourceName", "0", "RN", ""));
	}

	/// <summary>
	/// Returns the form to offline mode; the title shows the loaded settings file name, if there is
	/// one.
	/// </summary>
	public void OnClose()
	{
		buttonStatus.Enabled = false;
		buttonSet.Enabled = true;

		if( BaseTerm.settingsFileName == "" )
		{
			Text = "MusicaTools v" + ver.ToString("f2") + " : Offline"; 
		}
		else
		{
			Text = "MusicaTools v" + ver.ToString("f2") + " : Offline [" + BaseTerm.settingsFileName + "]"; 
		}

		// for MonitorForm
		monitorControl.OnClose();

		// Event Send
		SetEvents(false);

		// Cleared only after SetEvents, so the unsubscribe commands are still sent rather than
		// refused by SendCommand.
		online = false;
	}

	public void ShowException(CommPortException e)
	{
		monitorControl.ShowException(e);
	}

	/// <summary>
	/// Matches InvokeFunction, where t tags the text: 1 for a received character with nl true, 2
	/// for other received characters, 3 for a message, 4 for indicator bits and 5 for a warning.
	/// </summary>
	private delegate void InvokeDelegate(string s, int t);

	/// <summary>
	/// May run off the UI thread; BeginInvoke queues the work for the UI thread without waiting for
	/// it to finish.
	/// </summary>
	public void OnReceiveChar(string s, bool nl)
	{
		int t = nl ? 1 : 2;

		if( InvokeRequired )
		{
			object[] args = new object[2];
			args[0] = s;
			args[1] = t;
			BeginInvoke(new InvokeDelegate(InvokeFunction), args);
		}
		else
		{
			InvokeFunction(s, t);
		}
	}

	public void ShowMsg(string s)
	{
		int t = 3;

		if( InvokeRequired )
		{
			object[] args = new object[2];
			args[0] = s;
			args[1] = t;
			BeginInvoke(new InvokeDelegate(InvokeFunction), args);
		}
		else
		{
			InvokeFunction(s, t);
		}
	}

	public void ShowWarning(string s)
	{
		int t = 5;

		if( InvokeRequired )
		{
			object[] args = new object[2];
			args[0] = s;
			args[1] = t;
			BeginInvoke(new InvokeDelegate(InvokeFunction), args);
		}
		else
		{
			InvokeFunction(s, t);
		}
	}

	/// <summary>
	/// Packs four line states into a string of four 0/1 digits in the order CTS, DSR, RLSD, Rng;
	/// for example, CTS and RLSD on gives "1010".
	/// </summary>
	public void SetIndics(bool CTS, bool DSR, bool RLSD, bool Rng)
	{
		object[] args = new object[2];

		string s = (CTS ?"1":"0") + (DSR ?"1":"0") + (RLSD ?"1":"0") + (Rng ?"1":"0");
		int t = 4;

		args[0] = s;
		args[1] = t;

		if( InvokeRequired )
		{
			BeginInvoke(new InvokeDelegate(InvokeFunction), args);
		}
		else
		{
			InvokeFunction(s, t);
		}
	}

	/// <summary>
	/// Every item is echoed to the monitor, but only received characters (t of 1 or 2) take part in
	/// line parsing, and only the first character of s is read.
	/// </summary>
	private void InvokeFunction(string s, int t)
	{
		monitorControl.ToMonitor(s, t);

		if( t != 1 && t != 2 ) return;

		char c = s[0];
		// Accepts '_', '/' and the digits 0 to 9 (the range '/' to '9'), and ASCII letters.
		if( c == '_' || ('/' <= c && c <= '9') || ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z') )
		{ // 文字格納
			// The buffer is capped at 664 characters; anything past that is dropped until the next
			// CR.
			if( respond.Length < 664 )
			{
				respond += c;
			}
		}
		else if( c == '\r' )
		{ // CR検出
			// A line shorter than 6 characters cannot hold any of the prefixes below, so it is
			// discarded.
			if( respond.Length < 6 ) { respond = ""; return; }

			// Each dispatcher reads respond directly and checks its own prefix and field count.
			switch( respond.Substring(0, 6) )
			{
				case "State/":  DispatchState();    break;
				case "Event/":  DispatchEvent();    break;
				case "IR_Dn/":  DispatchIR_Dn();    break;
				case "IR_Up/":  DispatchIR_Up();    break;
			}

			// Rewrites a "StatVer/" line as a version state: "StatVer/2/1.05" keeps everything
			// from index 7, giving "State/01/2/1.05", which DispatchState then handles.
			if( respond.Length < 8 ) { respond = ""; return; }
			if( respond.Substring(0, 8) == "StatVer/" )
			{
				respond = "State/01" + respond.Substring(7);
				DispatchState();
			}
			respond = "";
		}
		else
		{ // リセット
			// Any other character, such as LF or a space, throws away the partial line; a CR is
			// sent to the monitor display.
			respond = "";
			monitorControl.ShowMsg("\r");
		}
	}

	/// <summary>
	/// Tag "1" means the port is open. Going offline closes the status window and the port. Going
	/// online changes the button only when Open returns true; otherwise a message is shown, and
	/// exceptions go to the monitor.
	/// </summary>
	private void buttonO_Click(object sender, System.EventArgs e)
	{
		if( buttonO.Tag.ToString() == "1" )
		{
			if( info != null ) info.Close();
			info = null;

			BaseTerm.term.Close();

			buttonO.Tag = "0";
			buttonO.Text = "Offline";
			buttonO.ForeColor = System.Drawing.Color.DarkRed;
		}
		else
		{
			try
			{
				if( BaseTerm.term.Open() )
				{
					buttonO.Tag = "1";
					buttonO.Text = "Online";
					buttonO.ForeColor = System.Drawing.Color.DarkBlue;
				}
				else ShowMsg(">>>> PORT UNAVAILABLE");
			}
			catch(CommPortException ee)
			{
				ShowException(ee);
			}
		}
		monitorControl.Focus();
	}

	private void buttonStatus_Click(object sender, System.EventArgs e)
	{
		// A closed status window is disposed, so a new one is created instead of reusing it.
		if( info == null ) info = new InfoForm();

		if( info.IsDisposed ) info = new InfoForm();
		info.Show();

		monitorControl.Focus();
	}

	private void buttonSet_Click(object sender, System.EventArgs e)
	{
		// Opens the terminal's communication settings; this is possible only while offline,
		// because OnOpen disables this button.
		BaseTerm.term.Settings();
		monitorControl.Focus();
	}
	
	/// <summary>
	/// Toggles the terminal between immediate and queued sending; Tag mirrors the current mode and
	/// starts at "1", which is Immediate.
	/// </summary>
	private void buttonImm_Click(object sender, System.EventArgs e)
	{
		if( buttonImm.Tag.ToString() == "0" )
		{
			buttonImm.Tag = "1";
			buttonImm.Text = "Immediate";
			BaseTerm.term.Immediate = true;
		}
		else
		{
			buttonImm.Tag = "0";
			buttonImm.Text = "Queued";
			BaseTerm.term.Immediate = false;
		}
		monitorControl.Focus();
	}

	#endregion

	#region

	/// <summary>
	/// Handles "State/&lt;code&gt;/&lt;zone&gt;/&lt;value&gt;[/&lt;more&gt;]", split into at most
	/// 10 fields with the last one holding the rest. Each code converts the device value into
	/// display text and ends with obj.SetData; values that no branch maps pass through unchanged.
	/// </summary>
	private void DispatchState()
	{
		int n;
		double d;
		string param = "";
		string data  = "";

		string [] token = respond.Split(new char[] { '/' }, 10);
		if( token[0] != "State" ) return;
		if( token.Length < 4 )  return;

		data  = token[3];

		// Zone 0 of code 01 is the ADC firmware version, which goes to the label and not to a
		// room.
		if( token[1] == "01" && token[2] == "0" )
		{
			labelADCVer.Text = "ADC Ver. " + data;
			return;
		}

		// 対象ブロック
		LandaDex.RoomControl obj;
		// Only zones 1 to 6 select a room, so any other zone drops the reply, including the IR
		// codes 13 and 15 below.
		switch( token[2] )
		{
		case "1"  : obj = roomControl1; break;
		case "2"  : obj = roomControl2; break;
		case "3"  : obj = roomControl3; break;
		case "4"  : obj = roomControl4; break;
		case "5"  : obj = roomControl5; break;
		case "6"  : obj = roomControl6; break;
		default   : return;
		}

		switch( token[1] )
		{
		case "01":
			param = "Version";
			break;
		case "11":
			param = "Source";
			if( data == "0" ) data = "Off";
			else if( data == "E" ) data = "EXT";
			else if( data == "F" ) data = "FM";
			break;
		// The slot in token[3] (E becomes EXT, R becomes RN) is joined to the name in token[4];
		// for example, "State/12/2/E/Tuner" gives "EXT/Tuner".
		case "12":
			if( token.Length < 5 ) return;

			param = "SourceName";
			if( data == "E" ) data = "EXT";
			else if( data == "R" ) data = "RN";
			data += "/" + token[4];
			break;
		// IR frequency and macro replies go to irControl as "zone/value" strings and return early,
		// so no room is updated.
		case "13":
			param = "IRFreq";
			data = token[2] + "/" + token[3];

			irControl.SetData(param, data);
			return;
		case "14":
			param = "ExtIR";
			if( data == "0" ) data = "38";
			else if( data == "1" ) data = "56";
			break;
		case "15":
			if( token.Length < 5 ) return;

			irControl.SetData("Macro", token[2] + "/" + token[3] + "/" + token[4]);
			return;
		case "21":
			param = "Color";
			if( data == "0" ) data = "1";
			else if( data == "1" ) data = "2";
			break;
		case "22":
			param = "Bright";
			// Scales the raw value by 12.5 and rounds: 3 gives (375+5)/10 = 38, and 8 gives 100.
			// RequestChange reverses this (38*10/125 = 3).
			n = (Convert.ToInt32(data) * 125 + 5) / 10;
			data = n.ToString();
			break;
		case "23":
			param = "AmpOut";
			if( data == "0" ) data = "I";
			else if( data == "1" ) data = "I+E";
			else if( data == "2" ) data = "EV";
			else if( data == "3" ) data = "EF";
			else return;
			break;
		case "24":
			param = "Speaker";
			if( data == "0" ) data = "4";
			else if( data == "1" ) data = "6";
			else if( data == "2" ) data = "8";
			else return;
			break;
		case "31":
			param = "Volume";
			break;
		case "32":
			param = "Balance";
			// 8 is the centre: 5 gives n = -3 and so "R-3", 11 gives "L-3", and 8 gives "0".
			n = Convert.ToInt32(data) - 8;
			if( n < 0 )
			{
				n *= -1;
				data = "R-" + n.ToString();
			}
			else if( n > 0 )
			{
				data = "L-" + n.ToString();
			}
			else data = n.ToString();
			break;
		case "33":
			param = "Mute";
			if( data == "0" ) data = "Off";
			else if( data == "1" ) data = "On";
			break;
		case "34":
			param = "Loud";
			if( data == "0" ) data = "Off";
			else if( data == "1" ) data = "On";
			break;
		case "35":
			param = "3D";
			if( data == "0" ) data = "Off";
			else if( data == "1" ) data = "On";
			break;
		case "36":
			if( token.Length < 5 ) return;

			// token[3] picks the band (1 to 5), and token[4] holds the level offset by 13, so 13
			// is shown as 0 and 7 as -6.
			if( data == "1" ) param = "Eq100";
			else if( data == "2" ) param = "Eq300";
			else if( data == "3" ) param = "Eq1k";
			else if( data == "4" ) param = "Eq3k";
			else if( data == "5" ) param = "Eq10k";
			n = Convert.ToInt32(token[4]) - 13;
			data = n.ToString();
			break;
		case "41":
			if( token.Length < 5 ) return;

			param = "PresetName";
			data += "/" + token[4];
			break;
		case "42":
			param = "FMFreq";
			// Frequency arrives in hundredths: 8750 is shown as 87.5.
			n = Convert.ToInt32(data);
			d = n / 100.0;
			data = d.ToString();
			break;
		case "43":
			param = "Mode";
			if( data == "0" ) data = "MT";
			else if( data == "1" ) data = "SE";
			else if( data == "2" ) data = "SC";
			else if( data == "3" ) data = "PR";
			break;
		case "44":
			param = "Preset";
			break;
		case "45":
			param = "Tuning";
			if( data == "0" )
				data = "Down";
			else if( data == "1" )
				data = "Up";
			else if( data == "2" )
				data = "Stop";
			break;
		case "46":
			param = "Spacing";
			if( data == "0" ) data = "50";
			else if( data == "1" ) data = "100";
			else if( data == "2" ) data = "200";
			break;
		case "47":
			param = "Sensitivity";
			if( data == "0" ) data = "Low";
			else if( data == "1" ) data = "Middle";
			else if( data == "2" ) data = "High";
			break;
		case "48":
			param = "Emphasis";
			if( data == "0" ) data = "50";
			else if( data == "1" ) data = "75";
			break;
		// The reception reply carries frequency, level and stereo flag; the first two are set
		// here, and the stereo flag is set by the common SetData at the end.
		case "49":
			if( token.Length < 6 ) return;

			param = "FMFreq";
			n = Convert.ToInt32(data);
			d = n / 100.0;
			data = d.ToString();
			obj.SetData(param, data);

			param = "Level";
			data = "L " + token[4];
			obj.SetData(param, data);

			param = "Stereo";
			data = token[5];
			if( data == "0" ) data = "Mono";
			else if( data == "1" ) data = "Stereo";
			break;
		// Joins the preset number to its frequency: value 3 with extra field 8950 gives "3/89.5".
		case "4A":
			param = "PresetFreq";
			if( token.Length < 5 ) return;

			n = Convert.ToInt32(token[4]);
			d = n / 100.0;
			data += "/"+d.ToString();
			break;
		default: return;
		}

		obj.SetData(param, data);
	}

	/// <summary>
	/// Handles unsolicited "Event/..." lines, split into at most 20 fields. Code 11 carries the
	/// sources of all six rooms; every other code names a room in token[2] and carries a whole
	/// block of values. Each length check guards exactly the fields its block reads.
	/// </summary>
	private void DispatchEvent()
	{
		int n;
		double d;
		string param = "";
		string data  = "";

		string [] token = respond.Split(new char[] { '/' }, 20);
		if( token[0] != "Event" ) return;

		// Sources arrive in room order in token[2] through token[7], with no zone field, and each
		// one uses the same mapping as the state reply.
		if( token[1] == "11" )
		{// ソース変更
			if( token.Length < 8 )  return;

			param = "Source";

			data = token[2];
			if( data == "0" ) data = "Off";
			else if( data == "E" ) data = "EXT";
			else if( data == "F" ) data = "FM";
			roomControl1.SetData(param, data);

			data = token[3];
			if( data == "0" ) data = "Off";
			else if( data == "E" ) data = "EXT";
			else if( data == "F" ) data = "FM";
			roomControl2.SetData(param, data);

			data = token[4];
			if( data == "0" ) data = "Off";
			else if( data == "E" ) data = "EXT";
			else if( data == "F" ) data = "FM";
			roomControl3.SetData(param, data);

			data = token[5];
			if( data == "0" ) data = "Off";
			else if( data == "E" ) data = "EXT";
			else if( data == "F" ) data = "FM";
			roomControl4.SetData(param, data);

			data = token[6];
			if( data == "0" ) data = "Off";
			else if( data == "E" ) data = "EXT";
			else if( data == "F" ) data = "FM";
			roomControl5.SetData(param, data);

			data = token[7];
			if( data == "0" ) data = "Off";
			else if( data == "E" ) data = "EXT";
			else if( data == "F" ) data = "FM";
			roomControl6.SetData(param, data);
			return;
		}

		// 対象ブロック
		LandaDex.RoomControl obj;
		switch( token[2] )
		{
		case "1"  : obj = roomControl1; break;
		case "2"  : obj = roomControl2; break;
		case "3"  : obj = roomControl3; break;
		case "4"  : obj = roomControl4; break;
		case "5"  : obj = roomControl5; break;
		case "6"  : obj = roomControl6; break;
		default   : return;
		}

		switch( token[1] )
		{
		// The six names fill the slots 1, 2, 3, 4, EXT and RN in that order, from token[3] through
		// token[8].
		case "12":
			if( token.Length < 9 )  return;

			param = "SourceName";

			obj.SetData(param, "1/" + token[3]);
			obj.SetData(param, "2/" + token[4]);
			obj.SetData(param, "3/" + token[5]);
			obj.SetData(param, "4/" + token[6]);
			obj.SetData(param, "EXT/" + token[7]);
			obj.SetData(param, "RN/" + token[8]);
			break;
		// The status block sets colour, brightness (with the same 12.5 scaling as DispatchState),
		// amplifier output and speaker from token[3] through token[6].
		case "21":
			if( token.Length < 8 )  return;
			param = "Color";
			data = token[3];
			if( data == "0" ) data = "1";
			else if( data == "1" ) data = "2";
			obj.SetData(param, data);

			param = "Bright";
			data = token[4];
			n = (Convert.ToInt32(data) * 125 + 5) / 10;
			data = n.ToString();
			obj.SetData(param, data);

			param = "AmpOut";
			data = token[5];
			if( data == "0" ) data = "I";
			else if( data == "1" ) data = "I+E";
			else if( data == "2" ) data = "EV";
			else if( data == "3" ) data = "EF";
			obj.SetData(param, data);

			param = "Speaker";
			data = token[6];
			if( data == "0" ) data = "4";
			else if( data == "1" ) data = "6";
			else if( data == "2" ) data = "8";
			obj.SetData(param, data);
			break;
		// The sound block sets volume, balance, mute, loudness and 3D, then the five equaliser
		// bands from token[8] through token[12], each reduced by 13.
		case "31":
			if( token.Length < 13 )  return;
			param = "Volume";
			data = token[3];
			obj.SetData(param, data);

			param = "Balance";
			data = token[4];
			n = Convert.ToInt32(data) - 8;
			if( n < 0 )
			{
				n *= -1;
				data = "R-" + n.ToString();
			}
			else if( n > 0 )
			{
				data = "L-" + n.ToString();
			}
			else
			{
				data = n.ToString();
			}
			obj.SetData(param, data);

			param = "Mute";
			data = token[5];
			if( data == "0" ) data = "Off";
			else if( data == "1" ) data = "On";
			obj.SetData(param, data);

			param = "Loud";
			data = token[6];
			if( data == "0" ) data = "Off";
			else if( data == "1" ) data = "On";
			obj.SetData(param, data);

			param = "3D";
			data = token[7];
			if( data == "0" ) data = "Off";
			else if( data == "1" ) data = "On";
			obj.SetData(param, data);

			param = "Eq100";
			n = Convert.ToInt32(token[8]) - 13;
			data = n.ToString();
			obj.SetData(param, data);

			param = "Eq300";
			n = Convert.ToInt32(token[9]) - 13;
			data = n.ToString();
			obj.SetData(param, data);

			param = "Eq1k";
			n = Convert.ToInt32(token[10]) - 13;
			data = n.ToString();
			obj.SetData(param, data);

			param = "Eq3k";
			n = Convert.ToInt32(token[11]) - 13;
			data = n.ToString();
			obj.SetData(param, data);

			param = "Eq10k";
			n = Convert.ToInt32(token[12]) - 13;
			data = n.ToString();
			obj.SetData(param, data);
			break;
		// The tuner block sets frequency in hundredths, level, stereo, mode, preset, spacing,
		// sensitivity and emphasis from token[3] through token[10].
		case "41":
			if( token.Length < 11 )  return;
			param = "FMFreq";
			data = token[3];
			n = Convert.ToInt32(data);
			d = n / 100.0;
			data = d.ToString();
			obj.SetData(param, data);

			param = "Level";
			data = "L " + token[4];
			obj.SetData(param, data);

			param = "Stereo";
			data = token[5];
			if( data == "0" ) data = "Mono";
			else if( data == "1" ) data = "Stereo";
			obj.SetData(param, data);

			param = "Mode";
			data = token[6];
			if( data == "0" ) data = "MT";
			else if( data == "1" ) data = "SE";
			else if( data == "2" ) data = "SC";
			else if( data == "3" ) data = "PR";
			obj.SetData(param, data);

			param = "Preset";
			data = token[7];
			obj.SetData(param, data);

			param = "Spacing";
			data = token[8];
			if( data == "0" ) data = "50";
			else if( data == "1" ) data = "100";
			else if( data == "2" ) data = "200";
			obj.SetData(param, data);

			param = "Sensitivity";
			data = token[9];
			if( data == "0" ) data = "Low";
			else if( data == "1" ) data = "Middle";
			else if( data == "2" ) data = "High";
			obj.SetData(param, data);

			param = "Emphasis";
			data = token[10];
			if( data == "0" ) data = "50";
			else if( data == "1" ) data = "75";
			obj.SetData(param, data);
			break;
		// Preset names 1 to 8 come from token[3] through token[10].
		case "42":
			if( token.Length < 11 )  return;
			param = "PresetName";
			data = "1/" + token[3];
			obj.SetData(param, data);
			data = "2/" + token[4];
			obj.SetData(param, data);
			data = "3/" + token[5];
			obj.SetData(param, data);
			data = "4/" + token[6];
			obj.SetData(param, data);
			data = "5/" + token[7];
			obj.SetData(param, data);
			data = "6/" + token[8];
			obj.SetData(param, data);
			data = "7/" + token[9];
			obj.SetData(param, data);
			data = "8/" + token[10];
			obj.SetData(param, data);
			break;
		}
	}

	/// <summary>
	/// Continues an upload when the device acknowledges "IR_Up/&lt;source&gt;/&lt;index&gt;". On a
	/// match it sends the next chunk; for example, after chunk 4, "IR_Up/A/4" sends chunk 5 read
	/// from "&lt;base&gt;.ir05". A reply that does not match changes nothing.
	/// </summary>
	private void DispatchIR_Up()
	{
		if( ir_data != "IR_Up" ) return; // データ送信中

		string[] token = respond.Split(new char[] { '/' }, 3);

		if( token.Length < 3 ) return;
		if( ir_data_source != token[1] ) return;
		// The index is compared as plain decimal text, so the acknowledgement must say "4" and not
		// "04".
		if( ir_data_index.ToString() != token[2] ) return;
		if( ir_data_index >= 60 ) return;

		ir_data_index++;

		try
		{
			// Only the first line of each chunk file is sent.
			StreamReader sr = File.OpenText(ir_data_file + ".ir" + ir_data_index.ToString("d2"));
			string s = sr.ReadLine();
			sr.Close();

			string command = "IR_Up/" + ir_data_source + "/" + ir_data_index.ToString() + "/160/" + s;
			SendCommand(command);

			// Once chunk 60 has been sent, the transfer state is cleared and later
			// acknowledgements are ignored.
			if( ir_data_index == 60 ) ir_data = "";
		}
		catch( Exception e )
		{
			// Any file error, such as a missing chunk file, ends the transfer and shows the
			// message.
			ir_data = "";
			MessageBox.Show(e.Message);
		}
	}

	/// <summary>
	/// Stores a downloaded chunk and asks for the next one. The reply
	/// "IR_Dn/&lt;source&gt;/&lt;index&gt;/&lt;x&gt;/&lt;payload&gt;" is split into five fields, so
	/// the payload keeps any slashes it contains; token[3] is not used.
	/// </summary>
	private void DispatchIR_Dn()
	{
		if( ir_data != "IR_Dn" ) return; // データ送信中

		string[] token = respond.Split(new char[] { '/' }, 5);

		if( token.Length < 5 ) return;
		if( ir_data_source != token[1] ) return;
		if( ir_data_index.ToString() != token[2] ) return;
		if( ir_data_index > 60 ) return;

		try
		{
			// CreateText replaces any existing chunk file of the same name.
			StreamWriter sw = File.CreateText(ir_data_file + ".ir" + ir_data_index.ToString("d2"));
			sw.Write(token[4]);
			sw.Close();

			// Chunk 60 is the last: after it is written, the transfer ends and no further request
			// is sent.
			if( ir_data_index == 60 )
			{
				ir_data = "";
				return;
			}

			ir_data_index++;
			string command = "IR_Dn/" + ir_data_source + "/" + ir_data_index.ToString();
			SendCommand(command);
		}
		catch( Exception e )
		{
			ir_data = "";
			MessageBox.Show(e.Message);
		}
	}

	/// <summary>
	/// Counts busy down by one per 10 ms tick and re-arms the one-shot timer until busy reaches 0.
	/// </summary>
	private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
	{
		if( 0 < busy )
		{
			busy--;
			timer1.Enabled = true;
		}
	}

	/// <summary>
	/// Writes one command to the port unless the form is offline.
	/// </summary>
	private void SendCommand(string command)
	{
		if( !online )
		{
			ShowWarning(">>>> It's OffLine!!!");
			return;
		}

		while( 0 < busy-- ) System.Threading.Thread.Sleep(10);

		// Before echoing, the loop above sleeps 10 ms for each remaining count (up to 7 × 10 ms
		// right after a send) and leaves busy at -1.
		ShowMsg(">> " + command);
		// Each char goes out as one byte: characters up to 255 pass unchanged and any other as '?'.
		// A CR (13) ends every command.
		for( int i = 0; i < command.Length; i++ ) BaseTerm.term.SendChar(command[i] <= 255 ? (byte)command[i] : (byte)'?');
		BaseTerm.term.SendChar(13);

		// Marks a send as recent, so the next send waits until the timer or the loop above has
		// counted this down.
		busy = 7;
		timer1.Enabled = true;
	}

	/// <summary>
	/// Sends raw text from a control. Text starting with "&gt;&gt;&gt;&gt;" is only shown as a
	/// warning. "IR_Up/File/&lt;source&gt;/&lt;path&gt;" and
	/// "IR_Dn/File/&lt;source&gt;/&lt;path&gt;" start transfers, and any other text starting with
	/// "IR" cancels a transfer in progress.
	/// </summary>
	private void RequestCommand(object sender, RalsaNiaSimple_EventArgs e)
	{
		if( e.Text == null || e.Text.Length == 0 ) return;
		string t = e.Text;

		if( 4 <= t.Length && t.Substring(0, 4) == ">>>>" )
		{
			ShowWarning(t);
			return;
		}

		if( 11 <= t.Length && t.Substring(0, 11) == "IR_Up/File/" )
		{
			string[] token = t.Split(new char[] { '/' }, 4);
			if( token.Length < 4 ) return;

			ir_data = "IR_Up";
			ir_data_index = 0;
			ir_data_source = token[2];

			// Removes the extension at the last '.', so "C:\ir\tv.ir" becomes "C:\ir\tv" and chunk
			// 0 is read from "C:\ir\tv.ir00".
			int n = token[3].LastIndexOf('.');
			if( n < 0 )
				ir_data_file = token[3];
			else
				ir_data_file = token[3].Substring(0, n);

			try
			{
				StreamReader sr = File.OpenText(ir_data_file + ".ir" + ir_data_index.ToString("d2"));
				string s = sr.ReadLine();
				sr.Close();

				// The first upload chunk is sent here; DispatchIR_Up sends the remaining chunks as
				// each one is acknowledged.
				t = "IR_Up/" + ir_data_source + "/" + ir_data_index.ToString() + "/12/" + s;
			}
			catch( Exception e1 )
			{
				ir_data = "";
				MessageBox.Show(e1.Message);
				return;
			}
		}
		else if( 11 <= t.Length && t.Substring(0, 11) == "IR_Dn/File/" )
		{
			string[] token = t.Split(new char[] { '/' }, 4);
			if( token.Length < 4 ) return;

			ir_data = "IR_Dn";
			ir_data_index = 0;
			ir_data_source = token[2];

			int n = token[3].LastIndexOf('.');
			if( n < 0 )
				ir_data_file = token[3];
			else
				ir_data_file = token[3].Substring(0, n);

			// A download starts by asking for chunk 0; for example, source 3 gives "IR_Dn/3/0".
			t = "IR_Dn/" + ir_data_source + "/0";
		}
		else if( 2 <= t.Length && t.Substring(0, 2) == "IR" )
		{
			ir_data = "";
		}

		SendCommand(t);
	}

	/// <summary>
	/// Builds "State/&lt;code&gt;[/&lt;zone&gt;][/&lt;sel&gt;]". The zone is 0 when Global Command
	/// is checked and the room otherwise, and some fields leave it out. For example, Eq1k in room 2
	/// gives "State/36/2/3".
	/// </summary>
	private void RequestState(object sender, RalsaNiaControl_EventArgs e)
	{
		string s, t, z;

		string sel = e.Parameter;
		string param = e.Field;

		if( checkBoxBroad.Checked ) z = "0";
		else z = e.Room;

		switch( param )
		{
		case "Version":     t = "01"; if( sel.Length == 0 ) return; z = "";     break;
		case "Source":      t = "11";                                           break;
		case "SourceName":  t = "12"; if( sel.Length == 0 ) return; 
							 if( sel == "EXT") sel = "E";
							 else if( sel == "RN" ) sel = "R";              break;
		case "IRFreq":      t = "13"; if( sel.Length == 0 ) return; z = "";     break;
		case "ExtIR":       t = "14";                                           break;
		case "Macro":       t = "15"; if( sel.Length == 0 ) return;             break;
		case "Color":       t = "21";                                           break;
		case "Bright":      t = "22";                                           break;
		case "AmpOut":      t = "23";                                           break;
		case "Speaker":     t = "24";                                           break;
		case "Door":        t = "25"; z = "";                                   break;
		case "Phone":       t = "26"; z = "";                                   break;
		case "Switch":      t = "27"; z = "";                                   break;
		case "Volume":      t = "31";                                           break;
		case "Balance":     t = "32";                                           break;
		case "Mute":        t = "33";                                           break;
		case "Loud":        t = "34";                                           break;
		case "3D":          t = "35";                                           break;
		case "Eq100":       t = "36"; sel = "1";                                break;
		case "Eq300":       t = "36"; sel = "2";                                break;
		case "Eq1k":        t = "36"; sel = "3";                                break;
		case "Eq3k":        t = "36"; sel = "4";                                break;
		case "Eq10k":       t = "36"; sel = "5";                                break;
		case "PresetName":  t = "41"; if( sel.Length == 0 ) return;             break;
		case "FMFreq":      t = "42";                                           break;
		case "Mode":        t = "43";                                           break;
		case "Preset":      t = "44";                                           break;
		case "Tuning":      t = "45";                                           break;
		case "Spacing":     t = "46";                                           break;
		case "Sensitivity": t = "47";                                           break;
		case "Emphasis":    t = "48";                                           break;
		case "Reception":   t = "49";                                           break;
		case "PresetFreq":  t = "4A"; if( sel.Length == 0 ) return;             break;
		default: return;
		}

		// Frequency queries go out as code 49, whose reply DispatchState splits into FMFreq, Level
		// and Stereo.
		if( t == "42" ) t = "49";

		s = "State/" + t;
		if( z.Length > 0 ) s += "/" + z;
		if( sel.Length > 0 ) s += "/" + sel;
		SendCommand(s);
	}

	/// <summary>
	/// Builds "Nudge/&lt;code&gt;[/&lt;zone&gt;][/&lt;sel&gt;]/&lt;dir&gt;", where Up is 1 and Down
	/// is 0; Version and PresetFreq cannot be nudged. For example, Volume Up in room 1 gives
	/// "Nudge/31/1/1".
	/// </summary>
	private void RequestNudge(object sender, RalsaNiaControl_EventArgs e)
	{
		string s, t, z;

		string d;
		if( e.Data == "Down" ) d = "0";
		else if( e.Data == "Up" ) d = "1";
		else return;

		string sel = e.Parameter;
		string param = e.Field;

		if( checkBoxBroad.Checked ) z = "0";
		else z = e.Room;

		switch( param )
		{
		case "Version":                                                         return;
		case "Source":      t = "11";                                           break;
		case "SourceName":  t = "12"; if( sel.Length == 0 ) return; 
							 if( sel == "EXT") sel = "E";
							 else if( sel == "RN" ) sel = "R";              break;
		case "IRFreq":      t = "13"; if( sel.Length == 0 ) return; z = "";     break;
		case "ExtIR":       t = "14";                                           break;
		case "Macro":       t = "15"; if( sel.Length == 0 ) return;             break;
		case "Color":       t = "21";                                           break;
		case "Bright":      t = "22";                                           break;
		case "AmpOut":      t = "23";                                           break;
		case "Speaker":     t = "24";                                           break;
		case "Door":        t = "25"; z = "";                                   break;
		case "Phone":       t = "26"; z = "";                                   break;
		case "Switch":      t = "27"; z = "";                                   break;
		case "Volume":      t = "31";                                           break;
		case "Balance":     t = "32";                                           break;
		case "Mute":        t = "33";                                           break;
		case "Loud":        t = "34";                                           break;
		case "3D":          t = "35";                                           break;
		case "Eq100":       t = "36"; sel = "1";                                break;
		case "Eq300":       t = "36"; sel = "2";                                break;
		case "Eq1k":        t = "36"; sel = "3";                                break;
		case "Eq3k":        t = "36"; sel = "4";                                break;
		case "Eq10k":       t = "36"; sel = "5";                                break;
		case "PresetName":  t = "41"; if( sel.Length == 0 ) return;             break;
		case "FMFreq":      t = "42";                                           break;
		case "Mode":        t = "43";                                           break;
		case "Preset":      t = "44";                                           break;
		case "Tuning":      t = "45";                                           break;
		case "Spacing":     t = "46";                                           break;
		case "Sensitivity": t = "47";                                           break;
		case "Emphasis":    t = "48";                                           break;
		case "Reception":   t = "49";                                           break;
		case "PresetFreq":                                                      return;
		default: return;
		}

		if( t == "42" ) t = "49";

		s = "Nudge/" + t;
		if( z.Length > 0 ) s += "/" + z;
		if( sel.Length > 0 ) s += "/" + sel;
		s += "/" + d;
		SendCommand(s);
	}


	/// <summary>
	/// Builds "Chang/&lt;code&gt;[/&lt;zone&gt;][/&lt;sel&gt;]/&lt;value&gt;", turning display text
	/// back into device values, the reverse of DispatchState.
	/// </summary>
	private void RequestChange(object sender, RalsaNiaControl_EventArgs e)
	{
		int n;
		double d;
		string s, t, z;

		if( checkBoxBroad.Checked ) z = "0";
		else z = e.Room;
		
		string data = e.Data;
		string sel = e.Parameter;

		string param = e.Field;

		switch( param )
		{
		case "Version":                                                     return;
		case "Source": t = "11";
					if( data == "Off" ) data = "0";
					else if( data == "EXT" ) data = "E";
					else if( data == "FM" ) data = "F";                     break;
		case "SourceName": t = "12"; if( sel.Length == 0 ) return; 
					if( sel == "EXT") sel = "E";
					else if( sel == "RN" ) sel = "R";              break;
		case "IRFreq": t = "13"; if( sel.Length == 0 ) return; z = "";
					if( data == "38" ) data = "0";
					else if( data == "56" ) data = "1";                     break;
		case "ExtIR": t = "14";
					if( data == "38" ) data = "0";
					else if( data == "56" ) data = "1";                     break;
		case "Macro": t = "15"; if( sel.Length == 0 ) return;               break;
		case "Color": t = "21";
					if( data == "1" ) data = "0";
					else if( data == "2" ) data = "1";                      break;
		// Reverses the brightness scaling with integer division, so 100 becomes 8 and 38 becomes
		// 3.
		case "Bright": t = "22"; n = Convert.ToInt32(data) * 10 / 125; data = n.ToString(); break;
		case "AmpOut": t = "23";
					if( data == "I" ) data = "0";
					else if( data == "I+E" ) data = "1";
					else if( data == "EV" ) data = "2";
					else if( data == "EF" ) data = "3";                     break;
		case "Speaker": t = "24";
					if( data == "4" ) data = "0";
					else if( data == "6" ) data = "1";
					else if( data == "8" ) data = "2";                      break;
		case "Door": t = "25"; z = "";                                      break;
		case "Phone": t = "26"; z = "";                                     break;
		case "Switch": t = "27"; z = "";                                    break;
		case "Volume": t = "31";                                            break;
		case "Balance": t = "32";
					// Reads one digit after "R-" or "L-" and adds it to or subtracts it from the
					// centre value of 8: "R-3" becomes 5 and "L-3" becomes 11.
					if( data[0] == 'R' ) { n = 8 - Convert.ToInt32(data.Substring(2, 1)); data = n.ToString(); }
					else if( data[0] == 'L' ) { n = 8 + Convert.ToInt32(data.Substring(2, 1)); data = n.ToString(); }
					else if( data == "0") data = "8";                       break;
		case "Mute": t = "33";
					if( data == "Off" ) data = "0";
					else if( data == "On" ) data = "1";                     break;
		case "Loud": t = "34";
					if( data == "Off" ) data = "0";
					else if( data == "On" ) data = "1";                     break;
		case "3D": t = "35";
					if( data == "Off" ) data = "0";
					else if( data == "On" ) data = "1";                     break;
		case "Eq100": t = "36"; sel = "1"; n = Convert.ToInt32(data) + 13; data = n.ToString(); break;
		case "Eq300": t = "36"; sel = "2"; n = Convert.ToInt32(data) + 13; data = n.ToString(); break;
		case "Eq1k": t = "36"; sel = "3"; n = Convert.ToInt32(data) + 13; data = n.ToString(); break;
		case "Eq3k": t = "36"; sel = "4"; n = Convert.ToInt32(data) + 13; data = n.ToString(); break;
		case "Eq10k": t = "36"; sel = "5"; n = Convert.ToInt32(data) + 13; data = n.ToString(); break;
		case "PresetName": t = "41"; if( sel.Length == 0 ) return;          break;
		// "87.5" becomes 8750; both FMFreq and Reception end up as code 49 through the remapping
		// below.
		case "FMFreq": t = "42"; d = Convert.ToDouble(data) * 100.0; data = d.ToString(); break;
		case "Mode": t = "43";
					if( data == "MT" ) data = "0";
					else if( data == "SE" ) data = "1";
					else if( data == "SC" ) data = "2";
					else if( data == "PR" ) data = "3";                     break;
		case "Preset": t = "44";                                            break;
		case "Tuning": t = "45";
					if( data == "Down" ) data = "0";
					else if( data == "Up" ) data = "1";
					else if( data == "Stop" ) data = "2";                   break;
		case "Spacing": t = "46";
					if( data == "50" ) data = "0";
					else if( data == "100" ) data = "1";
					else if( data == "200" ) data = "2";                    break;
		case "Sensitivity": t = "47";
					if( data == "Low" ) data = "0";
					else if( data == "Middle" ) data = "1";
					else if( data == "High") data = "2";                    break;
		case "Emphasis": t = "48";
					if( data == "50") data = "0";
					else if( data == "75" ) data = "1";                     break;
		case "Reception": t = "42"; d = Convert.ToDouble(data) * 100.0; data = d.ToString(); break;
		case "PresetFreq": t = "4A"; if( sel.Length == 0 ) return; d = Convert.ToDouble(data) * 100.0; data = d.ToString(); break;
		default: return;
		}

		if( t == "42" ) t = "49";

		s = "Chang/" + t;
		if( z.Length > 0 ) s += "/" + z;
		if( sel.Length > 0 ) s += "/" + sel;
		s += "/" + data;
		SendCommand(s);
	}

	/// <summary>
	/// Sends "Event/&lt;code&gt;[/&lt;room&gt;]/&lt;1|0&gt;" to subscribe or unsubscribe an event
	/// group. Source carries no room, and unknown group names are ignored.
	/// </summary>
	private void RequestEvent(string field, string room, bool TurnOn)
	{
		switch( field )
		{
		case "Source":      field = "11"; room = ""; break;
		case "SourceName":  field = "12";            break;
		case "Status":      field = "21";            break;
		case "Sound":       field = "31";            break;
		case "Tuner":       field = "41";            break;
		case "PresetName":  field = "42";            break;
		default: return;
		}

		string command = "Event/" + field;
		if( room.Length > 0 ) command += "/" + room;

		if( TurnOn ) command += "/1";
		else command += "/0";

		SendCommand(command);
	}

	/// <summary>
	/// Sends six commands, one per group, all with room 0 except Source; for example, Sound gives
	/// "Event/31/0/1" when turning on.
	/// </summary>
	private void SetEvents(bool TurnOn)
	{
		RequestEvent("Source",     "", TurnOn);
		RequestEvent("SourceName", "0", TurnOn);
		RequestEvent("Status",     "0", TurnOn);
		RequestEvent("Sound",      "0", TurnOn);
		RequestEvent("Tuner",      "0", TurnOn);
		RequestEvent("PresetName", "0", TurnOn);
	}

	private void checkBoxEvent_CheckedChanged(object sender, System.EventArgs e)
	{
		// While the terminal is not online, a change only updates the checkbox, and OnOpen applies
		// its state later.
		if( BaseTerm.term.Online ) SetEvents(this.checkBoxEvent.Checked);
	}

	private void label1_Click(object sender, System.EventArgs e)
	{
	}

	private void monitorControl_Load(object sender, System.EventArgs e)
	{
	}

	#endregion
}
