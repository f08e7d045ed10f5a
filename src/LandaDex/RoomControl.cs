/*
 * Shows and edits one room's audio state as a column of RalsaNiaControl1 pickers, passing user
 * actions outward as events and taking device values inward through SetData. Every picker's
 * Changed, Nudged and Stated events go to three shared handlers. Each handler takes a field name
 * from the picker's Name and re-raises this control's own event with that field and RoomNumber.
 * Source and preset name or frequency edits are tied to the slot chosen in the two select pickers;
 * if no slot is chosen, a prompt goes out through SendCommand instead. SetData finds pickers by
 * field in colHash, so InitializeFurther must run before any data arrives.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace LandaDex
{
	public class RoomControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Shared name table for source and preset names. Outgoing events and SetData both use
		/// 1-based positions into it, so "1" means "CD". Reordering or inserting entries changes
		/// what every stored number means on both sides.
		/// </summary>
		public static string[] StoredNames = new string[] {"CD", "AUX", "TAPE", "TUNER", 
														   "XiVA", "AM", "FM", "MP3", 
														   "BLUES", "CHILDREN", "CLASSIC", "COUNTRY",
														   "DAD", "DANCE", "DVD", "LIGHTS",
														   "INTERNET", "JAZZ", "REQUEST", "MOM",
														   "XMRADIO", "POP", "R&B", "RAP",
														   "RADIO", "ROCK", "SAT", "ESCIENT",
														   "SOUL", "iPod", "TALK", "NEWS",
														   "SIRIUS", "TRAFFIC", "WEATHER", "SPORTS",
														   "NPR", "DSS", "M-SERVER", "DISH",
														   "NULL", "EXTAUDIO", "MASTER", "BEDROOM",
														   "KITCHEN", "DINING", "LIVING", "FAMILY",
														   "GREAT", "STUDY", "OUTSIDE", "ROOM"};
		private RalsaNiaControls.RalsaNiaControl1 VolumeControl;
		private RalsaNiaControls.RalsaNiaControl1 BalanceControl;
		private RalsaNiaControls.RalsaNiaControl1 SourceControl;
		private System.Windows.Forms.GroupBox groupBox1;
		private RalsaNiaControls.RalsaNiaControl1 ColorControl;
		private RalsaNiaControls.RalsaNiaControl1 BrightControl;
		private RalsaNiaControls.RalsaNiaControl1 MuteControl;
		private RalsaNiaControls.RalsaNiaControl1 LoudControl;
		private RalsaNiaControls.RalsaNiaControl1 ThreeDControl;
		private RalsaNiaControls.RalsaNiaControl1 Eq100Control;
		private RalsaNiaControls.RalsaNiaControl1 Eq300Control;
		private RalsaNiaControls.RalsaNiaControl1 Eq1kControl;
		private RalsaNiaControls.RalsaNiaControl1 Eq3kControl;
		private RalsaNiaControls.RalsaNiaControl1 Eq10kControl;
		private System.Windows.Forms.TextBox PresetNameBox;
		private RalsaNiaControls.RalsaNiaControl1 PresetControl;
		private RalsaNiaControls.RalsaNiaControl1 ModeControl;
		private RalsaNiaControls.RalsaNiaControl1 TuningControl;
		private RalsaNiaControls.RalsaNiaControl1 SensitivityControl;
		private RalsaNiaControls.RalsaNiaControl1 FMFreqControl;
		private System.Windows.Forms.TextBox LevelBox;
		private System.Windows.Forms.TextBox StereoBox;
		private System.Windows.Forms.Button SettingButton;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox VersionBox;
		private RalsaNiaControls.RalsaNiaControl1 SourceSelectControl;
		private RalsaNiaControls.RalsaNiaControl1 SourceNameControl;
		private RalsaNiaControls.RalsaNiaControl1 ExtIRControl;
		private RalsaNiaControls.RalsaNiaControl1 AmpOutControl;
		private RalsaNiaControls.RalsaNiaControl1 SpeakerControl;
		private RalsaNiaControls.RalsaNiaControl1 PresetSelectControl;
		private RalsaNiaControls.RalsaNiaControl1 PresetNameControl;
		private RalsaNiaControls.RalsaNiaControl1 SpacingControl;
		private RalsaNiaControls.RalsaNiaControl1 EmphasisControl;
		private System.Windows.Forms.Button StatusButton;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Maps a field name to its picker. InitializeFurther fills it and the generic path of
		/// SetData reads it.
		/// </summary>
		private System.Collections.Hashtable colHash;
		private System.Windows.Forms.TextBox SourceNameBox;
		private RalsaNiaControls.RalsaNiaControl1 PresetFreqControl;
		/// <summary>
		/// In the code shown, used only to carry the "Select ... First!" prompts.
		/// </summary>
		public event RalsaNiaSimple_EventHandler SendCommand;
		public event RalsaNiaControl_EventHandler Stated;
		public event RalsaNiaControl_EventHandler Changed;
		public event RalsaNiaControl_EventHandler Nudged;
		/// <summary>
		/// True while the settings layout is shown; written by ShowSetting and by the two buttons.
		/// </summary>
		private bool setting = false;
		/// <summary>
		/// Sent with every outgoing event; it stays empty until RoomNumber is set.
		/// </summary>
		private string room_number="";


		public RoomControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because it fills pickers that InitializeComponent
			// creates.
			InitializeFurther();
			// Stays disabled until SetData receives anything other than Source "X".
			Enabled = false;
		}
		public string RoomNumber {
			get { return room_number; }
			set { 
				room_number = value;
			}
		}
		/// <summary>
		/// Applies the same two layouts as the buttons. At height 115, groupBox1 shows only Source
		/// through Balance (the last row ends at y 114), with groupBox2 moved up to y 120. Unlike
		/// SettingButton_Click, it requests no data.
		/// </summary>
		public bool ShowSetting {
			get {return setting; }
			set { 

				setting = value;
				if (value) {
					groupBox1.Size = new Size(124, 115);
					groupBox2.Location = new Point(2, 120);
				} else {
					groupBox1.Size = new Size(124, 405);
					groupBox2.Location = new Point(2, 410);
				}
			}
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.VolumeControl = new RalsaNiaControls.RalsaNiaControl1();
			this.BalanceControl = new RalsaNiaControls.RalsaNiaControl1();
			this.SourceControl = new RalsaNiaControls.RalsaNiaControl1();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SettingButton = new System.Windows.Forms.Button();
			this.StereoBox = new System.Windows.Forms.TextBox();
			this.LevelBox = new System.Windows.Forms.TextBox();
			this.FMFreqControl = new RalsaNiaControls.RalsaNiaControl1();
			this.SensitivityControl = new RalsaNiaControls.RalsaNiaControl1();
			this.TuningControl = new RalsaNiaControls.RalsaNiaControl1();
			this.ModeControl = new RalsaNiaControls.RalsaNiaControl1();
			this.PresetControl = new RalsaNiaControls.RalsaNiaControl1();
			this.PresetNameBox = new System.Windows.Forms.TextBox();
			this.SourceNameBox = new System.Windows.Forms.TextBox();
			this.Eq10kControl = new RalsaNiaControls.RalsaNiaControl1();
			this.Eq3kControl = new RalsaNiaControls.RalsaNiaControl1();
			this.Eq1kControl = new RalsaNiaControls.RalsaNiaControl1();
			this.Eq300Control = new RalsaNiaControls.RalsaNiaControl1();
			this.Eq100Control = new RalsaNiaControls.RalsaNiaControl1();
			this.ThreeDControl = new RalsaNiaControls.RalsaNiaControl1();
			this.LoudControl = new RalsaNiaControls.RalsaNiaControl1();
			this.MuteControl = new RalsaNiaControls.RalsaNiaControl1();
			this.BrightControl = new RalsaNiaControls.RalsaNiaControl1();
			this.ColorControl = new RalsaNiaControls.RalsaNiaControl1();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.StatusButton = new System.Windows.Forms.Button();
			this.EmphasisControl = new RalsaNiaControls.RalsaNiaControl1();
			this.SpacingControl = new RalsaNiaControls.RalsaNiaControl1();
			this.PresetFreqControl = new RalsaNiaControls.RalsaNiaControl1();
			this.PresetNameControl = new RalsaNiaControls.RalsaNiaControl1();
			this.PresetSelectControl = new RalsaNiaControls.RalsaNiaControl1();
			this.SpeakerControl = new RalsaNiaControls.RalsaNiaControl1();
			this.AmpOutControl = new RalsaNiaControls.RalsaNiaControl1();
			this.ExtIRControl = new RalsaNiaControls.RalsaNiaControl1();
			this.SourceNameControl = new RalsaNiaControls.RalsaNiaControl1();
			this.SourceSelectControl = new RalsaNiaControls.RalsaNiaControl1();
			this.VersionBox = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// VolumeControl
			// 
			this.VolumeControl.DisplaySize = 40;
			this.VolumeControl.DropDownView = true;
			this.VolumeControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.VolumeControl.Index = -1;
			this.VolumeControl.Label = "Volume";
			this.VolumeControl.Location = new System.Drawing.Point(1, 75);
			this.VolumeControl.MultiLine = false;
			this.VolumeControl.Name = "VolumeControl";
			this.VolumeControl.NudgeView = true;
			this.VolumeControl.RequestState = true;
			this.VolumeControl.SelectedItem = null;
			this.VolumeControl.Size = new System.Drawing.Size(120, 19);
			this.VolumeControl.TabIndex = 4;
			this.VolumeControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.VolumeControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.VolumeControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// BalanceControl
			// 
			this.BalanceControl.DisplaySize = 40;
			this.BalanceControl.DropDownView = true;
			this.BalanceControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BalanceControl.Index = -1;
			this.BalanceControl.Label = "Balance";
			this.BalanceControl.Location = new System.Drawing.Point(1, 95);
			this.BalanceControl.MultiLine = false;
			this.BalanceControl.Name = "BalanceControl";
			this.BalanceControl.NudgeView = true;
			this.BalanceControl.RequestState = true;
			this.BalanceControl.SelectedItem = null;
			this.BalanceControl.Size = new System.Drawing.Size(120, 19);
			this.BalanceControl.TabIndex = 5;
			this.BalanceControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.BalanceControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.BalanceControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// SourceControl
			// 
			this.SourceControl.DisplaySize = 40;
			this.SourceControl.DropDownView = true;
			this.SourceControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SourceControl.Index = -1;
			this.SourceControl.Label = "Source";
			this.SourceControl.Location = new System.Drawing.Point(1, 15);
			this.SourceControl.MultiLine = false;
			this.SourceControl.Name = "SourceControl";
			this.SourceControl.NudgeView = true;
			this.SourceControl.RequestState = true;
			this.SourceControl.SelectedItem = null;
			this.SourceControl.Size = new System.Drawing.Size(120, 19);
			this.SourceControl.TabIndex = 1;
			this.SourceControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.SourceControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.SourceControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.SettingButton);
			this.groupBox1.Controls.Add(this.StereoBox);
			this.groupBox1.Controls.Add(this.LevelBox);
			this.groupBox1.Controls.Add(this.FMFreqControl);
			this.groupBox1.Controls.Add(this.SensitivityControl);
			this.groupBox1.Controls.Add(this.TuningControl);
			this.groupBox1.Controls.Add(this.ModeControl);
			this.groupBox1.Controls.Add(this.PresetControl);
			this.groupBox1.Controls.Add(this.Eq10kControl);
			this.groupBox1.Controls.Add(this.Eq3kControl);
			this.groupBox1.Controls.Add(this.Eq1kControl);
			this.groupBox1.Controls.Add(this.Eq300Control);
			this.groupBox1.Controls.Add(this.Eq100Control);
			this.groupBox1.Controls.Add(this.ThreeDControl);
			this.groupBox1.Controls.Add(this.LoudControl);
			this.groupBox1.Controls.Add(this.MuteControl);
			this.groupBox1.Controls.Add(this.BrightControl);
			this.groupBox1.Controls.Add(this.ColorControl);
			this.groupBox1.Controls.Add(this.VolumeControl);
			this.groupBox1.Controls.Add(this.BalanceControl);
			this.groupBox1.Controls.Add(this.SourceControl);
			this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox1.Location = new System.Drawing.Point(2, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(124, 405);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Not Connected";
			// 
			// SettingButton
			// 
			this.SettingButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SettingButton.ForeColor = System.Drawing.Color.MediumBlue;
			this.SettingButton.Location = new System.Drawing.Point(1, 375);
			this.SettingButton.Name = "SettingButton";
			this.SettingButton.Size = new System.Drawing.Size(122, 25);
			this.SettingButton.TabIndex = 21;
			this.SettingButton.Text = "Setting";
			this.SettingButton.Click += new System.EventHandler(this.SettingButton_Click);
			// 
			// StereoBox
			// 
			this.StereoBox.BackColor = System.Drawing.SystemColors.Control;
			this.StereoBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.StereoBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.StereoBox.ForeColor = System.Drawing.Color.DarkGreen;
			this.StereoBox.Location = new System.Drawing.Point(81, 275);
			this.StereoBox.Name = "StereoBox";
			this.StereoBox.ReadOnly = true;
			this.StereoBox.Size = new System.Drawing.Size(40, 14);
			this.StereoBox.TabIndex = 20;
			this.StereoBox.TabStop = false;
			this.StereoBox.Text = "";
			this.StereoBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LevelBox
			// 
			this.LevelBox.BackColor = System.Drawing.SystemColors.Control;
			this.LevelBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.LevelBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LevelBox.ForeColor = System.Drawing.Color.DarkGreen;
			this.LevelBox.Location = new System.Drawing.Point(81, 258);
			this.LevelBox.Name = "LevelBox";
			this.LevelBox.ReadOnly = true;
			this.LevelBox.Size = new System.Drawing.Size(40, 14);
			this.LevelBox.TabIndex = 0;
			this.LevelBox.TabStop = false;
			this.LevelBox.Text = "";
			this.LevelBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// FMFreqControl
			// 
			this.FMFreqControl.DisplaySize = 60;
			this.FMFreqControl.DropDownView = true;
			this.FMFreqControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FMFreqControl.Index = -1;
			this.FMFreqControl.Label = "FM Feq(kHz)";
			this.FMFreqControl.Location = new System.Drawing.Point(1, 255);
			this.FMFreqControl.MultiLine = true;
			this.FMFreqControl.Name = "FMFreqControl";
			this.FMFreqControl.NudgeView = true;
			this.FMFreqControl.RequestState = true;
			this.FMFreqControl.SelectedItem = null;
			this.FMFreqControl.Size = new System.Drawing.Size(79, 36);
			this.FMFreqControl.TabIndex = 14;
			this.FMFreqControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.FMFreqControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.FMFreqControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// SensitivityControl
			// 
			this.SensitivityControl.DisplaySize = 40;
			this.SensitivityControl.DropDownView = true;
			this.SensitivityControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SensitivityControl.Index = -1;
			this.SensitivityControl.Label = "Sensitivity";
			this.SensitivityControl.Location = new System.Drawing.Point(1, 355);
			this.SensitivityControl.MultiLine = false;
			this.SensitivityControl.Name = "SensitivityControl";
			this.SensitivityControl.NudgeView = true;
			this.SensitivityControl.RequestState = true;
			this.SensitivityControl.SelectedItem = null;
			this.SensitivityControl.Size = new System.Drawing.Size(120, 19);
			this.SensitivityControl.TabIndex = 18;
			this.SensitivityControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.SensitivityControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.SensitivityControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// TuningControl
			// 
			this.TuningControl.DisplaySize = 40;
			this.TuningControl.DropDownView = true;
			this.TuningControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TuningControl.Index = -1;
			this.TuningControl.Label = "Tuning";
			this.TuningControl.Location = new System.Drawing.Point(1, 335);
			this.TuningControl.MultiLine = false;
			this.TuningControl.Name = "TuningControl";
			this.TuningControl.NudgeView = true;
			this.TuningControl.RequestState = true;
			this.TuningControl.SelectedItem = null;
			this.TuningControl.Size = new System.Drawing.Size(120, 19);
			this.TuningControl.TabIndex = 17;
			this.TuningControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.TuningControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.TuningControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// ModeControl
			// 
			this.ModeControl.DisplaySize = 40;
			this.ModeControl.DropDownView = true;
			this.ModeControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ModeControl.Index = -1;
			this.ModeControl.Label = "Mode";
			this.ModeControl.Location = new System.Drawing.Point(1, 315);
			this.ModeControl.MultiLine = false;
			this.ModeControl.Name = "ModeControl";
			this.ModeControl.NudgeView = true;
			this.ModeControl.RequestState = true;
			this.ModeControl.SelectedItem = null;
			this.ModeControl.Size = new System.Drawing.Size(120, 19);
			this.ModeControl.TabIndex = 16;
			this.ModeControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.ModeControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.ModeControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// PresetControl
			// 
			this.PresetControl.DisplaySize = 40;
			this.PresetControl.DropDownView = true;
			this.PresetControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PresetControl.Index = -1;
			this.PresetControl.Label = "Preset";
			this.PresetControl.Location = new System.Drawing.Point(1, 295);
			this.PresetControl.MultiLine = false;
			this.PresetControl.Name = "PresetControl";
			this.PresetControl.NudgeView = true;
			this.PresetControl.RequestState = true;
			this.PresetControl.SelectedItem = null;
			this.PresetControl.Size = new System.Drawing.Size(120, 19);
			this.PresetControl.TabIndex = 15;
			this.PresetControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.PresetControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.PresetControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// PresetNameBox
			// 
			this.PresetNameBox.BackColor = System.Drawing.SystemColors.Control;
			this.PresetNameBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PresetNameBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PresetNameBox.ForeColor = System.Drawing.Color.Indigo;
			this.PresetNameBox.Location = new System.Drawing.Point(64, 760);
			this.PresetNameBox.Name = "PresetNameBox";
			this.PresetNameBox.ReadOnly = true;
			this.PresetNameBox.Size = new System.Drawing.Size(55, 21);
			this.PresetNameBox.TabIndex = 0;
			this.PresetNameBox.TabStop = false;
			this.PresetNameBox.Text = "";
			this.PresetNameBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// SourceNameBox
			// 
			this.SourceNameBox.BackColor = System.Drawing.SystemColors.Control;
			this.SourceNameBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SourceNameBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SourceNameBox.ForeColor = System.Drawing.Color.Indigo;
			this.SourceNameBox.Location = new System.Drawing.Point(64, 720);
			this.SourceNameBox.Name = "SourceNameBox";
			this.SourceNameBox.ReadOnly = true;
			this.SourceNameBox.Size = new System.Drawing.Size(55, 21);
			this.SourceNameBox.TabIndex = 0;
			this.SourceNameBox.TabStop = false;
			this.SourceNameBox.Text = "";
			this.SourceNameBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// Eq10kControl
			// 
			this.Eq10kControl.DisplaySize = 40;
			this.Eq10kControl.DropDownView = true;
			this.Eq10kControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Eq10kControl.Index = -1;
			this.Eq10kControl.Label = "Eq 10kHz";
			this.Eq10kControl.Location = new System.Drawing.Point(1, 235);
			this.Eq10kControl.MultiLine = false;
			this.Eq10kControl.Name = "Eq10kControl";
			this.Eq10kControl.NudgeView = true;
			this.Eq10kControl.RequestState = true;
			this.Eq10kControl.SelectedItem = null;
			this.Eq10kControl.Size = new System.Drawing.Size(120, 19);
			this.Eq10kControl.TabIndex = 13;
			this.Eq10kControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.Eq10kControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.Eq10kControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// Eq3kControl
			// 
			this.Eq3kControl.DisplaySize = 40;
			this.Eq3kControl.DropDownView = true;
			this.Eq3kControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Eq3kControl.Index = -1;
			this.Eq3kControl.Label = "Eq  3kHz";
			this.Eq3kControl.Location = new System.Drawing.Point(1, 215);
			this.Eq3kControl.MultiLine = false;
			this.Eq3kControl.Name = "Eq3kControl";
			this.Eq3kControl.NudgeView = true;
			this.Eq3kControl.RequestState = true;
			this.Eq3kControl.SelectedItem = null;
			this.Eq3kControl.Size = new System.Drawing.Size(120, 19);
			this.Eq3kControl.TabIndex = 12;
			this.Eq3kControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.Eq3kControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.Eq3kControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// Eq1kControl
			// 
			this.Eq1kControl.DisplaySize = 40;
			this.Eq1kControl.DropDownView = true;
			this.Eq1kControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Eq1kControl.Index = -1;
			this.Eq1kControl.Label = "Eq  1kHz";
			this.Eq1kControl.Location = new System.Drawing.Point(1, 195);
			this.Eq1kControl.MultiLine = false;
			this.Eq1kControl.Name = "Eq1kControl";
			this.Eq1kControl.NudgeView = true;
			this.Eq1kControl.RequestState = true;
			this.Eq1kControl.SelectedItem = null;
			this.Eq1kControl.Size = new System.Drawing.Size(120, 19);
			this.Eq1kControl.TabIndex = 11;
			this.Eq1kControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.Eq1kControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.Eq1kControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// Eq300Control
			// 
			this.Eq300Control.DisplaySize = 40;
			this.Eq300Control.DropDownView = true;
			this.Eq300Control.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Eq300Control.Index = -1;
			this.Eq300Control.Label = "Eq 300Hz";
			this.Eq300Control.Location = new System.Drawing.Point(1, 175);
			this.Eq300Control.MultiLine = false;
			this.Eq300Control.Name = "Eq300Control";
			this.Eq300Control.NudgeView = true;
			this.Eq300Control.RequestState = true;
			this.Eq300Control.SelectedItem = null;
			this.Eq300Control.Size = new System.Drawing.Size(120, 19);
			this.Eq300Control.TabIndex = 10;
			this.Eq300Control.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.Eq300Control.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.Eq300Control.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// Eq100Control
			// 
			this.Eq100Control.DisplaySize = 40;
			this.Eq100Control.DropDownView = true;
			this.Eq100Control.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Eq100Control.Index = -1;
			this.Eq100Control.Label = "Eq 100Hz";
			this.Eq100Control.Location = new System.Drawing.Point(1, 155);
			this.Eq100Control.MultiLine = false;
			this.Eq100Control.Name = "Eq100Control";
			this.Eq100Control.NudgeView = true;
			this.Eq100Control.RequestState = true;
			this.Eq100Control.SelectedItem = null;
			this.Eq100Control.Size = new System.Drawing.Size(120, 19);
			this.Eq100Control.TabIndex = 9;
			this.Eq100Control.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.Eq100Control.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.Eq100Control.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// ThreeDControl
			// 
			this.ThreeDControl.DisplaySize = 20;
			this.ThreeDControl.DropDownView = false;
			this.ThreeDControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ThreeDControl.Index = -1;
			this.ThreeDControl.Label = "3D";
			this.ThreeDControl.Location = new System.Drawing.Point(82, 115);
			this.ThreeDControl.MultiLine = true;
			this.ThreeDControl.Name = "ThreeDControl";
			this.ThreeDControl.NudgeView = true;
			this.ThreeDControl.RequestState = true;
			this.ThreeDControl.SelectedItem = null;
			this.ThreeDControl.Size = new System.Drawing.Size(40, 36);
			this.ThreeDControl.TabIndex = 8;
			this.ThreeDControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.ThreeDControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.ThreeDControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// LoudControl
			// 
			this.LoudControl.DisplaySize = 20;
			this.LoudControl.DropDownView = false;
			this.LoudControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.LoudControl.Index = -1;
			this.LoudControl.Label = "Loud";
			this.LoudControl.Location = new System.Drawing.Point(41, 115);
			this.LoudControl.MultiLine = true;
			this.LoudControl.Name = "LoudControl";
			this.LoudControl.NudgeView = true;
			this.LoudControl.RequestState = true;
			this.LoudControl.SelectedItem = null;
			this.LoudControl.Size = new System.Drawing.Size(40, 36);
			this.LoudControl.TabIndex = 7;
			this.LoudControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.LoudControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.LoudControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// MuteControl
			// 
			this.MuteControl.DisplaySize = 20;
			this.MuteControl.DropDownView = false;
			this.MuteControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.MuteControl.Index = -1;
			this.MuteControl.Label = "Mute";
			this.MuteControl.Location = new System.Drawing.Point(1, 115);
			this.MuteControl.MultiLine = true;
			this.MuteControl.Name = "MuteControl";
			this.MuteControl.NudgeView = true;
			this.MuteControl.RequestState = true;
			this.MuteControl.SelectedItem = null;
			this.MuteControl.Size = new System.Drawing.Size(40, 36);
			this.MuteControl.TabIndex = 6;
			this.MuteControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.MuteControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.MuteControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// BrightControl
			// 
			this.BrightControl.DisplaySize = 40;
			this.BrightControl.DropDownView = true;
			this.BrightControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BrightControl.Index = -1;
			this.BrightControl.Label = "Bright";
			this.BrightControl.Location = new System.Drawing.Point(1, 55);
			this.BrightControl.MultiLine = false;
			this.BrightControl.Name = "BrightControl";
			this.BrightControl.NudgeView = true;
			this.BrightControl.RequestState = true;
			this.BrightControl.SelectedItem = null;
			this.BrightControl.Size = new System.Drawing.Size(120, 19);
			this.BrightControl.TabIndex = 3;
			this.BrightControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.BrightControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.BrightControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// ColorControl
			// 
			this.ColorControl.DisplaySize = 40;
			this.ColorControl.DropDownView = true;
			this.ColorControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ColorControl.Index = -1;
			this.ColorControl.Label = "Color";
			this.ColorControl.Location = new System.Drawing.Point(1, 35);
			this.ColorControl.MultiLine = false;
			this.ColorControl.Name = "ColorControl";
			this.ColorControl.NudgeView = true;
			this.ColorControl.RequestState = true;
			this.ColorControl.SelectedItem = null;
			this.ColorControl.Size = new System.Drawing.Size(120, 19);
			this.ColorControl.TabIndex = 2;
			this.ColorControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.ColorControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.ColorControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.StatusButton);
			this.groupBox2.Controls.Add(this.EmphasisControl);
			this.groupBox2.Controls.Add(this.SpacingControl);
			this.groupBox2.Controls.Add(this.PresetFreqControl);
			this.groupBox2.Controls.Add(this.PresetNameControl);
			this.groupBox2.Controls.Add(this.PresetSelectControl);
			this.groupBox2.Controls.Add(this.SpeakerControl);
			this.groupBox2.Controls.Add(this.AmpOutControl);
			this.groupBox2.Controls.Add(this.ExtIRControl);
			this.groupBox2.Controls.Add(this.SourceNameControl);
			this.groupBox2.Controls.Add(this.SourceSelectControl);
			this.groupBox2.Controls.Add(this.VersionBox);
			this.groupBox2.ForeColor = System.Drawing.Color.MediumBlue;
			this.groupBox2.Location = new System.Drawing.Point(2, 410);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(124, 285);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Settings";
			// 
			// StatusButton
			// 
			this.StatusButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.StatusButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this.StatusButton.Location = new System.Drawing.Point(1, 255);
			this.StatusButton.Name = "StatusButton";
			this.StatusButton.Size = new System.Drawing.Size(122, 25);
			this.StatusButton.TabIndex = 22;
			this.StatusButton.Text = "Status";
			this.StatusButton.Click += new System.EventHandler(this.StatusButton_Click);
			// 
			// EmphasisControl
			// 
			this.EmphasisControl.DisplaySize = 40;
			this.EmphasisControl.DropDownView = true;
			this.EmphasisControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.EmphasisControl.Index = -1;
			this.EmphasisControl.Label = "Emphasis";
			this.EmphasisControl.Location = new System.Drawing.Point(1, 230);
			this.EmphasisControl.MultiLine = false;
			this.EmphasisControl.Name = "EmphasisControl";
			this.EmphasisControl.NudgeView = true;
			this.EmphasisControl.RequestState = true;
			this.EmphasisControl.SelectedItem = null;
			this.EmphasisControl.Size = new System.Drawing.Size(120, 19);
			this.EmphasisControl.TabIndex = 12;
			this.EmphasisControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.EmphasisControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.EmphasisControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// SpacingControl
			// 
			this.SpacingControl.DisplaySize = 40;
			this.SpacingControl.DropDownView = true;
			this.SpacingControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SpacingControl.Index = -1;
			this.SpacingControl.Label = "Spacing";
			this.SpacingControl.Location = new System.Drawing.Point(1, 210);
			this.SpacingControl.MultiLine = false;
			this.SpacingControl.Name = "SpacingControl";
			this.SpacingControl.NudgeView = true;
			this.SpacingControl.RequestState = true;
			this.SpacingControl.SelectedItem = null;
			this.SpacingControl.Size = new System.Drawing.Size(120, 19);
			this.SpacingControl.TabIndex = 11;
			this.SpacingControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.SpacingControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.SpacingControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// PresetFreqControl
			// 
			this.PresetFreqControl.DisplaySize = 76;
			this.PresetFreqControl.DropDownView = true;
			this.PresetFreqControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PresetFreqControl.Index = -1;
			this.PresetFreqControl.Label = "Fq";
			this.PresetFreqControl.Location = new System.Drawing.Point(1, 185);
			this.PresetFreqControl.MultiLine = false;
			this.PresetFreqControl.Name = "PresetFreqControl";
			this.PresetFreqControl.NudgeView = false;
			this.PresetFreqControl.RequestState = true;
			this.PresetFreqControl.SelectedItem = null;
			this.PresetFreqControl.Size = new System.Drawing.Size(120, 19);
			this.PresetFreqControl.TabIndex = 10;
			this.PresetFreqControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.PresetFreqControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.PresetFreqControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// PresetNameControl
			// 
			this.PresetNameControl.DisplaySize = 76;
			this.PresetNameControl.DropDownView = true;
			this.PresetNameControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PresetNameControl.Index = -1;
			this.PresetNameControl.Label = "Nm";
			this.PresetNameControl.Location = new System.Drawing.Point(1, 165);
			this.PresetNameControl.MultiLine = false;
			this.PresetNameControl.Name = "PresetNameControl";
			this.PresetNameControl.NudgeView = true;
			this.PresetNameControl.RequestState = true;
			this.PresetNameControl.SelectedItem = null;
			this.PresetNameControl.Size = new System.Drawing.Size(120, 19);
			this.PresetNameControl.TabIndex = 9;
			this.PresetNameControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.PresetNameControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.PresetNameControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// PresetSelectControl
			// 
			this.PresetSelectControl.DisplaySize = 35;
			this.PresetSelectControl.DropDownView = true;
			this.PresetSelectControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.PresetSelectControl.Index = -1;
			this.PresetSelectControl.Label = "Preset";
			this.PresetSelectControl.Location = new System.Drawing.Point(1, 145);
			this.PresetSelectControl.MultiLine = false;
			this.PresetSelectControl.Name = "PresetSelectControl";
			this.PresetSelectControl.NudgeView = true;
			this.PresetSelectControl.RequestState = false;
			this.PresetSelectControl.SelectedItem = null;
			this.PresetSelectControl.Size = new System.Drawing.Size(100, 19);
			this.PresetSelectControl.TabIndex = 8;
			this.PresetSelectControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.PresetSelectControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			// 
			// SpeakerControl
			// 
			this.SpeakerControl.DisplaySize = 40;
			this.SpeakerControl.DropDownView = true;
			this.SpeakerControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SpeakerControl.Index = -1;
			this.SpeakerControl.Label = "Speaker";
			this.SpeakerControl.Location = new System.Drawing.Point(1, 120);
			this.SpeakerControl.MultiLine = false;
			this.SpeakerControl.Name = "SpeakerControl";
			this.SpeakerControl.NudgeView = true;
			this.SpeakerControl.RequestState = true;
			this.SpeakerControl.SelectedItem = null;
			this.SpeakerControl.Size = new System.Drawing.Size(120, 19);
			this.SpeakerControl.TabIndex = 7;
			this.SpeakerControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.SpeakerControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.SpeakerControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// AmpOutControl
			// 
			this.AmpOutControl.DisplaySize = 40;
			this.AmpOutControl.DropDownView = true;
			this.AmpOutControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AmpOutControl.Index = -1;
			this.AmpOutControl.Label = "Amp Out";
			this.AmpOutControl.Location = new System.Drawing.Point(1, 100);
			this.AmpOutControl.MultiLine = false;
			this.AmpOutControl.Name = "AmpOutControl";
			this.AmpOutControl.NudgeView = true;
			this.AmpOutControl.RequestState = true;
			this.AmpOutControl.SelectedItem = null;
			this.AmpOutControl.Size = new System.Drawing.Size(120, 19);
			this.AmpOutControl.TabIndex = 4;
			this.AmpOutControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.AmpOutControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.AmpOutControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// ExtIRControl
			// 
			this.ExtIRControl.DisplaySize = 40;
			this.ExtIRControl.DropDownView = true;
			this.ExtIRControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ExtIRControl.Index = -1;
			this.ExtIRControl.Label = "Ext IR";
			this.ExtIRControl.Location = new System.Drawing.Point(1, 80);
			this.ExtIRControl.MultiLine = false;
			this.ExtIRControl.Name = "ExtIRControl";
			this.ExtIRControl.NudgeView = true;
			this.ExtIRControl.RequestState = true;
			this.ExtIRControl.SelectedItem = null;
			this.ExtIRControl.Size = new System.Drawing.Size(120, 19);
			this.ExtIRControl.TabIndex = 3;
			this.ExtIRControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.ExtIRControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.ExtIRControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// SourceNameControl
			// 
			this.SourceNameControl.DisplaySize = 76;
			this.SourceNameControl.DropDownView = true;
			this.SourceNameControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SourceNameControl.Index = -1;
			this.SourceNameControl.Label = "Nm";
			this.SourceNameControl.Location = new System.Drawing.Point(1, 55);
			this.SourceNameControl.MultiLine = false;
			this.SourceNameControl.Name = "SourceNameControl";
			this.SourceNameControl.NudgeView = true;
			this.SourceNameControl.RequestState = true;
			this.SourceNameControl.SelectedItem = null;
			this.SourceNameControl.Size = new System.Drawing.Size(120, 19);
			this.SourceNameControl.TabIndex = 2;
			this.SourceNameControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.SourceNameControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.SourceNameControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// SourceSelectControl
			// 
			this.SourceSelectControl.DisplaySize = 35;
			this.SourceSelectControl.DropDownView = true;
			this.SourceSelectControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.SourceSelectControl.Index = -1;
			this.SourceSelectControl.Label = "Source";
			this.SourceSelectControl.Location = new System.Drawing.Point(1, 35);
			this.SourceSelectControl.MultiLine = false;
			this.SourceSelectControl.Name = "SourceSelectControl";
			this.SourceSelectControl.NudgeView = true;
			this.SourceSelectControl.RequestState = false;
			this.SourceSelectControl.SelectedItem = null;
			this.SourceSelectControl.Size = new System.Drawing.Size(100, 19);
			this.SourceSelectControl.TabIndex = 1;
			this.SourceSelectControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.SourceSelectControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			// 
			// VersionBox
			// 
			this.VersionBox.BackColor = System.Drawing.SystemColors.Control;
			this.VersionBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.VersionBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.VersionBox.ForeColor = System.Drawing.Color.Indigo;
			this.VersionBox.Location = new System.Drawing.Point(1, 14);
			this.VersionBox.Name = "VersionBox";
			this.VersionBox.ReadOnly = true;
			this.VersionBox.Size = new System.Drawing.Size(120, 14);
			this.VersionBox.TabIndex = 0;
			this.VersionBox.TabStop = false;
			this.VersionBox.Text = "";
			this.VersionBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// RoomControl
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.SourceNameBox);
			this.Controls.Add(this.PresetNameBox);
			this.Name = "RoomControl";
			this.Size = new System.Drawing.Size(128, 808);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Each colHash key is the field name SetData receives and also what the event handlers
		/// derive from control names, so the two must match. Source select and preset select are
		/// left out, so SetData cannot set them.
		/// </summary>
		private void InitializeFurther()
		{
			colHash = new Hashtable();
			// Index order matters: SetData selects by text, and "X" is not an item here.
			SourceControl.AddItems(new object[] {"Off", "1", "2", "3", "4", "EXT", "FM", "N"});

			colHash.Add("Source", SourceControl);

			ColorControl.AddItems(new object[] {"1", "2"});
			colHash.Add("Color", ColorControl);
			BrightControl.AddItems(new object[] {"0", "13", "25", "38", "50", "63", "75", "88", "100"});
			colHash.Add("Bright", BrightControl);
			int i;
			// Gives 36 items, 0 through 35.
			for (i = 0; i <= 35; i++) {
				VolumeControl.AddItem(i.ToString());
			}
			colHash.Add("Volume", VolumeControl);
			// Gives 15 items, with "0" at index 7.
			BalanceControl.AddItems(new object[] {"L-7", "L-6", "L-5", "L-4", "L-3", "L-2", "L-1", "0",
													"R-1", "R-2", "R-3", "R-4", "R-5", "R-6", "R-7"});
			colHash.Add("Balance", BalanceControl);
			MuteControl.AddItems(new object[] {"On", "Off"});
			colHash.Add("Mute", MuteControl);
			LoudControl.AddItems(new object[] {"On", "Off"});
			colHash.Add("Loud", LoudControl);
			ThreeDControl.AddItems(new object[] {"On", "Off"});
			colHash.Add("3D", ThreeDControl);
			// Each equalizer band gets 25 items, -12 through 12.
			for (i = -12; i <= 12; i++) {
				Eq100Control.AddItem(i.ToString());
			}
			colHash.Add("Eq100", Eq100Control);
			for (i = -12; i <= 12; i++) {
				Eq300Control.AddItem(i.ToString());
			}
			colHash.Add("Eq300", Eq300Control);
			for (i = -12; i <= 12; i++) {
				Eq1kControl.AddItem(i.ToString());
			}
			colHash.Add("Eq1k", Eq1kControl);
			for (i = -12; i <= 12; i++) {
				Eq3kControl.AddItem(i.ToString());
			}
			colHash.Add("Eq3k", Eq3kControl);
			for (i = -12; i <= 12; i++) {
				Eq10kControl.AddItem(i.ToString());
			}
			colHash.Add("Eq10k", Eq10kControl);
			// Stepping by 5 in hundredths from 8810 to 10790 gives 397 entries: 88.1, 88.15, and
			// so on up to 107.9. double.ToString uses the current culture's decimal separator, so
			// SetData must send text in the same form.
			for (i = 8810; i <= 10790; i = i + 5) {
				double dval = i / 100.0;
				FMFreqControl.AddItem(dval.ToString());
			}
			colHash.Add("FMFreq", FMFreqControl);
			PresetControl.AddItems(new object[] {"1", "2", "3", "4", "5", "6", "7", "8"});
			colHash.Add("Preset", PresetControl);
			ModeControl.AddItems(new object[] {"MT", "SE", "SC", "PR"});
			colHash.Add("Mode", ModeControl);

			TuningControl.AddItems(new object[] {"Down", "Up", "Stop"});
			// Preselects "Stop".
			TuningControl.Index = 2;
			colHash.Add("Tuning", TuningControl);
			SensitivityControl.AddItems(new object[] {"Low", "Middle", "High"});
			
			colHash.Add("Sensitivity", SensitivityControl);
			// "RN" is the slot that SetData's SourceName branch uses to title groupBox1 with the
			// room's name.
			SourceSelectControl.AddItems(new object[] {"1", "2", "3", "4", "EXT", "RN"});
			
			// Both name pickers list StoredNames, so a picker Index is also a StoredNames
			// position.
			SourceNameControl.AddItems(StoredNames);
			colHash.Add("SourceName", SourceNameControl);
			ExtIRControl.AddItems(new object[] {"38", "56"});
			colHash.Add("ExtIR", ExtIRControl);
			AmpOutControl.AddItems(new object[] {"I", "I+E", "EV", "EF"});
			colHash.Add("AmpOut", AmpOutControl);
			SpeakerControl.AddItems(new object[] {"4", "6", "8"});
			colHash.Add("Speaker", SpeakerControl);
			PresetSelectControl.AddItems(new object[] {"1", "2", "3", "4", "5", "6", "7", "8"});
			PresetNameControl.AddItems(StoredNames);
			colHash.Add("PresetName", PresetNameControl);
			for (i = 8810; i <= 10790; i = i + 5) {
				double dval = i / 100.0;
				PresetFreqControl.AddItem(dval.ToString());
			}
			colHash.Add("PresetFreq", PresetFreqControl);
			SpacingControl.AddItems(new object[] {"50", "100", "200"});
			colHash.Add("Spacing", SpacingControl);
			EmphasisControl.AddItems(new object[] {"50", "75"});
			colHash.Add("Emphasis", EmphasisControl);
		}


		/// <summary>
		/// Switches to the settings layout and asks for the version and ExtIR values, so the panel
		/// fills in.
		/// </summary>
		private void SettingButton_Click(object sender, System.EventArgs e)
		{
			setting = true;
			groupBox1.Size = new Size(124, 115);
			groupBox2.Location = new Point(2, 120);
			Stated(this, new RalsaNiaControl_EventArgs("Version", "", room_number, ""));
			Stated(this, new RalsaNiaControl_EventArgs("ExtIR", room_number));
		}

		/// <summary>
		/// Returns to the full status layout; nothing is requested.
		/// </summary>
		private void StatusButton_Click(object sender, System.EventArgs e)
		{
			setting = false;
			groupBox1.Size = new Size(124, 405);
			groupBox2.Location = new Point(2, 410);
		}

		/// <summary>
		/// Turns a picker's request for current state into a Stated event.
		/// </summary>
		private void RalsaNiaControl1_Stated(object sender, RalsaNiaControls.RalsaNiaControl1_EventArgs e)
		{
			if (Stated == null) {
				return;
			}
			string field = ((RalsaNiaControls.RalsaNiaControl1) sender).Name;
			// For example, "Eq10kControl" becomes "Eq10k", which matches its colHash key. Every
			// wired picker's name must contain "Control", or Substring throws.
			field = field.Substring(0, field.IndexOf("Control"));
			// Maps the field to "3D" to match the colHash key and SetData.
			if (field == "ThreeD") {
				field="3D";
			}
			// Name and frequency requests carry the chosen slot. For example, with SourceSelect on
			// "EXT" this raises Stated("SourceName", room, "EXT", "").
			if (field == "SourceName") {
				if (SourceSelectControl.Index < 0) {
					if (SendCommand != null) {
						SendCommand(this, new RalsaNiaSimple_EventArgs(">>>> Select Source First!"));
					}
					return;
				} else {
					Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
															(string) SourceSelectControl.SelectedItem, ""));
					return;
				}
			} else if (field == "PresetName") {
				if (PresetSelectControl.Index < 0) {
					if (SendCommand != null) {
						SendCommand(this, new RalsaNiaSimple_EventArgs(">>>> Select Preset First!"));
					}
					return;
				} else {
					Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
															(string) PresetSelectControl.SelectedItem, ""));
					return;
				}
			} else if (field == "PresetFreq") {
				if (PresetSelectControl.Index < 0) {
					if (SendCommand != null) {
						SendCommand(this, new RalsaNiaSimple_EventArgs(">>>> Select Preset First!"));
					}
					return;
				} else {
					Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
															(string) PresetSelectControl.SelectedItem, ""));
					return;
				}
			} else {
				// All other fields are requested by field and room alone.
				Stated(this, new RalsaNiaControl_EventArgs(field, room_number));
			}
		}

		private void RalsaNiaControl1_Nudged(object sender, RalsaNiaControls.RalsaNiaControl1_EventArgs e)
		{
			if (Nudged == null) {
				return;
			}
			// The picker reports "Up" or "Down" as its item.
			string direction = (string) e.Item;
			string field = ((RalsaNiaControls.RalsaNiaControl1) sender).Name;
			field = field.Substring(0, field.IndexOf("Control"));
			if (field == "ThreeD") {
				field="3D";
			}
			// The select pickers step locally and wrap around, then request the name for the new
			// slot instead of raising Nudged. With 6 items, Up from index 5 goes to 0. Down from
			// -1 (nothing selected) goes to -2 and wraps to 5, which is "RN".
			if (field == "SourceSelect") {
				int index = SourceSelectControl.Index;
				if (SourceSelectControl.Count == 0) {
					return;
				}
				if (direction == "Up") {
					index++;
					if (index >= SourceSelectControl.Count) {
						index = 0;
					}
				} else if (direction == "Down") {
					index--;
					if (index < 0) {
						index = SourceSelectControl.Count - 1;
					}
				} else {
					// Any other direction leaves the selection unchanged.
					return;
				}
				SourceSelectControl.Index = index;
	
				field = "SourceName";

				Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
														(string) SourceSelectControl.SelectedItem, ""));
				return;
			} else if (field == "PresetSelect") {
				int index = PresetSelectControl.Index;
				if (PresetSelectControl.Count == 0) {
					return;
				}
				if (direction == "Up") {
					index++;
					if (index >= PresetSelectControl.Count) {
						index = 0;
					}
				} else if (direction == "Down") {
					index--;
					if (index < 0) {
						index = PresetSelectControl.Count - 1;
					}
				} else {
					return;
				}

				PresetSelectControl.Index = index;
				field = "PresetName";
				Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
														(string) PresetSelectControl.SelectedItem, ""));
				// A preset slot change requests both its name and its frequency.
				field = "PresetFreq";
				Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
														(string) PresetSelectControl.SelectedItem, ""));
				return;
			} else if (field == "SourceName") {
				if (SourceSelectControl.Index < 0) {
					if (SendCommand != null) {
						SendCommand(this, new RalsaNiaSimple_EventArgs(">>>> Select Source First!"));
					}
					return;
				} else {
					Nudged(this, new RalsaNiaControl_EventArgs(field, room_number,
															(string) SourceSelectControl.SelectedItem, direction));
					return;
				}
			} else if (field == "PresetName") {
				if (PresetSelectControl.Index < 0) {
					if (SendCommand != null) {
						SendCommand(this, new RalsaNiaSimple_EventArgs(">>>> Select Preset First!"));
					}
					return;
				} else {
					Nudged(this, new RalsaNiaControl_EventArgs(field, room_number,
															(string) PresetSelectControl.SelectedItem, direction));
					return;
				}
			} else if (field == "PresetFreq") {
				// Frequency nudges are dropped; this picker is also built with NudgeView false.
				return;
			} else
				Nudged(this, new RalsaNiaControl_EventArgs(field, room_number, direction));
		}

		/// <summary>
		/// Turns a picker selection into a Changed event, except that choosing a slot in a select
		/// picker becomes a Stated request for that slot.
		/// </summary>
		private void RalsaNiaControl1_Changed(object sender, RalsaNiaControls.RalsaNiaControl1_EventArgs e)
		{
			if (Changed == null) {
				return;
			}
			string item = (string) e.Item;
			string field = ((RalsaNiaControls.RalsaNiaControl1) sender).Name;
			field = field.Substring(0, field.IndexOf("Control"));
			if (field == "ThreeD") {
				field="3D";
			}
			if (field == "SourceSelect") {
				field = "SourceName";
				Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
														(string) SourceSelectControl.SelectedItem, ""));
				return;
			} else if (field == "PresetSelect") {
				field = "PresetName";
				Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
														(string) PresetSelectControl.SelectedItem, ""));
				field = "PresetFreq";
				Stated(this, new RalsaNiaControl_EventArgs(field, room_number,
														(string) PresetSelectControl.SelectedItem, ""));
				return;
			} else if (field == "SourceName") {
				// Sends a 1-based StoredNames position. Choosing "TAPE" (index 2) sends "3", and
				// SetData subtracts 1 when the value comes back.
				int spos = SourceNameControl.Index + 1;
				if (SourceSelectControl.Index < 0) {
					if (SendCommand != null) {
						SendCommand(this, new RalsaNiaSimple_EventArgs(">>>> Select Source First!"));
					}
					return;
				} else {
					Changed(this, new RalsaNiaControl_EventArgs(field, room_number,
															(string) SourceSelectControl.SelectedItem, spos.ToString()));
					return;
				}
			} else if (field == "PresetName") {
				int spos = PresetNameControl.Index + 1;
				if (PresetSelectControl.Index < 0) {
					if (SendCommand != null) {
						SendCommand(this, new RalsaNiaSimple_EventArgs(">>>> Select Preset First!"));
					}
					return;
				}
				Changed(this, new RalsaNiaControl_EventArgs(field, room_number,
														(string) PresetSelectControl.SelectedItem, spos.ToString()));
				return;
			} else if (field == "PresetFreq") {
				if (PresetSelectControl.Index < 0) {
					if (SendCommand != null) {
						SendCommand(this, new RalsaNiaSimple_EventArgs(">>>> Select Preset First!"));
					}
					return;
				} else {
					// The frequency goes out as the picker's text, for example "98.5".
					Changed(this, new RalsaNiaControl_EventArgs(field, room_number,
															(string) PresetSelectControl.SelectedItem, item));
					
				}
			} else 
				Changed(this, new RalsaNiaControl_EventArgs(field, room_number, item));
		}

		/// <summary>
		/// Applies one value from the device. Name replies have the form "slot/number"; for
		/// example, "EXT/3" names slot EXT as StoredNames[2], "TAPE".
		/// </summary>
		public void SetData(string field, string data)
		{
			// Any data enables the control, except Source "X", which the switch below disables
			// again.
			if ((field != "Source") || (data != "X")) {
				Enabled = true;
			}
			if (field == "SourceName") {
				// The split is limited to 3 parts so that text with extra slashes yields 3 tokens
				// and is rejected by the count check.
				string[] token = data.Split(new char[] {'/'}, 3);
				if (token.Length != 2) {
					return;
				}
				// token[1] must be an integer string, because Convert.ToInt32 throws otherwise.
				int m = Convert.ToInt32(token[1])-1;
				// Accepts numbers 1 through StoredNames.Length; anything else is ignored.
				if ((m < 0) || (StoredNames.Length <= m)) {
					return;
				}
				// Slot "RN" titles the status group. For example, "RN/45" with room "3" gives
				// "KITCHEN 3".
				if (token[0] == "RN") {
					if (StoredNames[m].Length > 0) {
						groupBox1.Text = StoredNames[m] + " " + room_number;
					} else {
						groupBox1.Text = "";
					}
				}
				// One reply can update both the status box and the settings picker if its slot
				// matches both current selections.
				if (token[0] == (string) SourceControl.SelectedItem) {
					SourceNameBox.Text = StoredNames[m];
				}
				if (token[0] == (string) SourceSelectControl.SelectedItem) {
					SourceNameControl.Index = m;
				}
				return;
			} else if (field == "PresetName") {
				string[] token = data.Split(new char[] {'/'}, 3);
				if (token.Length != 2) {
					return;
				}
				int m = Convert.ToInt32(token[1])-1;
				if ((m < 0) || (StoredNames.Length <= m)) {
					return;
				}
				if (token[0] == (string) PresetControl.SelectedItem) {
					PresetNameBox.Text = StoredNames[m];
				}
				if (token[0] == (string) PresetSelectControl.SelectedItem) {
					PresetNameControl.Index = m;
				}
				return;
			} else if (field == "Level") {
				LevelBox.Text = data;
				return;
			} else if (field == "Stereo") {
				StereoBox.Text = data;
				return;
			} else if (field == "Version") {
				VersionBox.Text = " Ver. " + data;
				return;
			} else if (field == "PresetFreq") {
				// The frequency text is applied only when its slot is the one shown in the preset
				// select picker.
				string[] token = data.Split(new char[] {'/'}, 3);
				if (token.Length != 2) {
					return;
				}
				
				if (token[0] == (string) PresetSelectControl.SelectedItem) {
					PresetFreqControl.SelectedItem = token[1];
				}
				return;
			}
			// For an unknown field, the hashtable returns null and setting SelectedItem throws
			// NullReferenceException. That is shown in a message box, and the source and preset
			// side effects are skipped.
			try {
				((RalsaNiaControls.RalsaNiaControl1) colHash[field]).SelectedItem = data;
			}
			catch (NullReferenceException e) {
				MessageBox.Show(this, e.Message);
				return;
			}
			// "X" disables the whole control, and Off and FM get fixed text. Numbered sources and
			// EXT only change the color, so their names come from a later SourceName reply.
			if (field == "Source") {
				switch (data) {
					case "X":
						Enabled = false;
						break;
					case "Off":
						SourceNameBox.ForeColor = Color.Red;
						SourceNameBox.Text = "OFF";
						break;
					case "FM":
						SourceNameBox.ForeColor = Color.Blue;
						SourceNameBox.Text = "FM Radio";
						break;
					case "1":
					case "2":
					case "3":
					case "4":
					case "EXT":
						SourceNameBox.ForeColor = Color.Indigo;
						break;
				}
			} else if (field == "Preset") {
				// Preset "X" clears both the selection and the shown name.
				if (data == "X") {
					PresetControl.Index = -1;
					PresetNameBox.Text = "";
				}
			}
		}
	}
}
