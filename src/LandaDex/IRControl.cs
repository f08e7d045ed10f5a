/*
 * Turns picks in its source list (1 to 6), key list (1 to 60) and macro list (0 to 60) into
 * requests raised through Stated, Changed and Nudged. Each request carries a field name, the
 * picked source and key as its address, and a value. Answers come back through SetData. Warnings
 * and file commands go out as plain text through SendCommand.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandaDex
{
	/// <summary>
	/// IR panel: the IR frequency of an IR source (13), the macro of a source's key (15), and the
	/// upload and download of a source's IR code set, one file a block.
	/// </summary>
	public class IRControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private RalsaNiaControls.RalsaNiaControl1 SourceControl;
		private RalsaNiaControls.RalsaNiaControl1 IRFreqControl;
		private RalsaNiaControls.RalsaNiaControl1 KeyControl;
		private RalsaNiaControls.RalsaNiaControl1 MacroControl;
		private System.Windows.Forms.Button UploadButton;
		private System.Windows.Forms.Button DownloadButton;
		public event RalsaNiaSimple_EventHandler SendCommand;
		public event RalsaNiaControl_EventHandler Stated;
		public event RalsaNiaControl_EventHandler Changed;
		public event RalsaNiaControl_EventHandler Nudged;

		public IRControl() {
			InitializeComponent();
			int i;
			for (i = 1; i <= 6; i++) {
				SourceControl.AddItem(i.ToString());
			}
			IRFreqControl.AddItems(new object[] {"38", "56"});
			// One key a block of the code set after block 0.
			for (i = 1; i <= 60; i++) {
				KeyControl.AddItem(i.ToString());
			}
			for (i = 0; i <= 60; i++) {
				MacroControl.AddItem(i.ToString());
			}
		}

		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SourceControl = new RalsaNiaControls.RalsaNiaControl1();
			this.IRFreqControl = new RalsaNiaControls.RalsaNiaControl1();
			this.KeyControl = new RalsaNiaControls.RalsaNiaControl1();
			this.MacroControl = new RalsaNiaControls.RalsaNiaControl1();
			this.UploadButton = new System.Windows.Forms.Button();
			this.DownloadButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this.DownloadButton);
			this.groupBox1.Controls.Add(this.UploadButton);
			this.groupBox1.Controls.Add(this.MacroControl);
			this.groupBox1.Controls.Add(this.KeyControl);
			this.groupBox1.Controls.Add(this.IRFreqControl);
			this.groupBox1.Controls.Add(this.SourceControl);
			this.groupBox1.Location = new System.Drawing.Point(2, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(124, 235);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "IR";
			// 
			// SourceControl
			// 
			this.SourceControl.DisplaySize = 40;
			this.SourceControl.DropDownView = true;
			this.SourceControl.Index = -1;
			this.SourceControl.Label = "Source";
			this.SourceControl.Location = new System.Drawing.Point(1, 15);
			this.SourceControl.MultiLine = false;
			this.SourceControl.Name = "SourceControl";
			this.SourceControl.NudgeView = false;
			this.SourceControl.RequestState = false;
			this.SourceControl.SelectedItem = null;
			this.SourceControl.Size = new System.Drawing.Size(120, 19);
			this.SourceControl.TabIndex = 1;
			this.SourceControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			// 
			// IRFreqControl
			// 
			this.IRFreqControl.DisplaySize = 40;
			this.IRFreqControl.DropDownView = true;
			this.IRFreqControl.Index = -1;
			this.IRFreqControl.Label = "IR kHz";
			this.IRFreqControl.Location = new System.Drawing.Point(1, 35);
			this.IRFreqControl.MultiLine = false;
			this.IRFreqControl.Name = "IRFreqControl";
			this.IRFreqControl.NudgeView = true;
			this.IRFreqControl.RequestState = true;
			this.IRFreqControl.SelectedItem = null;
			this.IRFreqControl.Size = new System.Drawing.Size(120, 19);
			this.IRFreqControl.TabIndex = 2;
			this.IRFreqControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.IRFreqControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.IRFreqControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// KeyControl
			// 
			this.KeyControl.DisplaySize = 40;
			this.KeyControl.DropDownView = true;
			this.KeyControl.Index = -1;
			this.KeyControl.Label = "Key";
			this.KeyControl.Location = new System.Drawing.Point(1, 55);
			this.KeyControl.MultiLine = false;
			this.KeyControl.Name = "KeyControl";
			this.KeyControl.NudgeView = false;
			this.KeyControl.RequestState = false;
			this.KeyControl.SelectedItem = null;
			this.KeyControl.Size = new System.Drawing.Size(120, 19);
			this.KeyControl.TabIndex = 3;
			this.KeyControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			// 
			// MacroControl
			// 
			this.MacroControl.DisplaySize = 40;
			this.MacroControl.DropDownView = true;
			this.MacroControl.Index = -1;
			this.MacroControl.Label = "Macro";
			this.MacroControl.Location = new System.Drawing.Point(1, 75);
			this.MacroControl.MultiLine = false;
			this.MacroControl.Name = "MacroControl";
			this.MacroControl.NudgeView = true;
			this.MacroControl.RequestState = true;
			this.MacroControl.SelectedItem = null;
			this.MacroControl.Size = new System.Drawing.Size(120, 19);
			this.MacroControl.TabIndex = 4;
			this.MacroControl.Changed += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Changed);
			this.MacroControl.Nudged += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Nudged);
			this.MacroControl.Stated += new RalsaNiaControls.RalsaNiaControl1_EventHandler(this.RalsaNiaControl1_Stated);
			// 
			// UploadButton
			// 
			this.UploadButton.Location = new System.Drawing.Point(1, 100);
			this.UploadButton.Name = "UploadButton";
			this.UploadButton.Size = new System.Drawing.Size(122, 25);
			this.UploadButton.TabIndex = 5;
			this.UploadButton.Text = "Upload";
			this.UploadButton.Click += new System.EventHandler(this.FileButton_Click);
			// 
			// DownloadButton
			// 
			this.DownloadButton.Location = new System.Drawing.Point(1, 130);
			this.DownloadButton.Name = "DownloadButton";
			this.DownloadButton.Size = new System.Drawing.Size(122, 25);
			this.DownloadButton.TabIndex = 6;
			this.DownloadButton.Text = "Download";
			this.DownloadButton.Click += new System.EventHandler(this.FileButton_Click);
			// 
			// IRControl
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "IRControl";
			this.Size = new System.Drawing.Size(128, 235);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Picking a source asks for its IR frequency, picking a key for its macro.
		/// </summary>
		private void RalsaNiaControl1_Changed(object sender, RalsaNiaControls.RalsaNiaControl1_EventArgs e)
		{
			// A new source or key changes what the frequency and macro values refer to, so their
			// current values are asked for instead of sending the pick. Only IRFreqControl and
			// MacroControl reach the else branch.
			if (sender == SourceControl) {
				Request(Stated, "IRFreq", "");
			} else if (sender == KeyControl) {
				Request(Stated, "Macro", "");
			} else {
				Request(Changed, sender == IRFreqControl ? "IRFreq" : "Macro", (string) e.Item);
			}
		}

		private void RalsaNiaControl1_Nudged(object sender, RalsaNiaControls.RalsaNiaControl1_EventArgs e)
		{
			// e.Item is "Down" or "Up", from the inner control's two buttons.
			Request(Nudged, sender == IRFreqControl ? "IRFreq" : "Macro", (string) e.Item);
		}

		private void RalsaNiaControl1_Stated(object sender, RalsaNiaControls.RalsaNiaControl1_EventArgs e)
		{
			// A label click asks for the current value, so no data is sent.
			Request(Stated, sender == IRFreqControl ? "IRFreq" : "Macro", "");
		}

		/// <summary>
		/// IRFreq carries the source as Parameter and no room; Macro the source as Room and the
		/// key as Parameter.
		/// </summary>
		private void Request(RalsaNiaControl_EventHandler handler, string field, string data)
		{
			// With no subscriber the request is dropped before any selection check, so no warning
			// is shown either.
			if (handler == null) {
				return;
			}
			string source = (string) SourceControl.SelectedItem;
			if (source == null) {
				Warn(">>>> Select Source First!");
			} else if (field == "IRFreq") {
				handler(this, new RalsaNiaControl_EventArgs(field, "", source, data));
			} else if (KeyControl.SelectedItem == null) {
				// The key is checked only for Macro, and only after a source has been picked.
				Warn(">>>> Select Key First!");
			} else {
				handler(this, new RalsaNiaControl_EventArgs(field, source, (string) KeyControl.SelectedItem, data));
			}
		}

		private void Warn(string text)
		{
			if (SendCommand != null) {
				SendCommand(this, new RalsaNiaSimple_EventArgs(text));
			}
		}

		/// <summary>
		/// Asks for the IR code file of the picked source, then sends IR_Up/File or IR_Dn/File.
		/// </summary>
		private void FileButton_Click(object sender, System.EventArgs e)
		{
			string source = (string) SourceControl.SelectedItem;
			if (source == null) {
				Warn(">>>> Select Source First!");
				return;
			}
			FileDialog dialog;
			if (sender == UploadButton) {
				dialog = new OpenFileDialog();
			} else {
				dialog = new SaveFileDialog();
			}
			dialog.Filter = "IR code files (*.ir00)|*.ir00|All files (*.*)|*.*";
			if (dialog.ShowDialog(this) == DialogResult.OK && SendCommand != null) {
				// Example: uploading /tmp/a.ir00 for source 2 gives "IR_Up/File/2//tmp/a.ir00".
				// Cancelling the dialog sends nothing.
				string command = (sender == UploadButton ? "IR_Up" : "IR_Dn") + "/File/" + source + "/" + dialog.FileName;
				SendCommand(this, new RalsaNiaSimple_EventArgs(command));
			}
			dialog.Dispose();
		}

		/// <summary>
		/// "IRFreq" takes "source/raw" (0 shows 38, 1 shows 56), "Macro" "source/key/value"; each
		/// shows only while that source (and key) is picked.
		/// </summary>
		public void SetData(string field, string data)
		{
			string[] token = data.Split('/');
			// Split always yields at least one token. With no source picked, the comparison
			// against null fails, so nothing is shown.
			if (token[0] != (string) SourceControl.SelectedItem) {
				return;
			}
			if (field == "IRFreq" && token.Length == 2) {
				// Example: "3/1" while source 3 is picked shows 56. Any raw value other than 0 or
				// 1 leaves the shown frequency as it is.
				if (token[1] == "0") {
					IRFreqControl.SelectedItem = "38";
				} else if (token[1] == "1") {
					IRFreqControl.SelectedItem = "56";
				}
			} else if (field == "Macro" && token.Length == 3 && token[1] == (string) KeyControl.SelectedItem) {
				// Example: "2/15/7" while source 2 and key 15 are picked selects 7. Values set
				// from code raise no Changed event, so the answer is not sent back to the device.
				MacroControl.SelectedItem = token[2];
			}
		}
	}
}
