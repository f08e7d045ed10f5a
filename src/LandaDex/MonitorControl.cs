/*
 * Provides a serial monitor panel with a read-only rich text log, a one-line input box and a small
 * command builder. Pressing Enter in the input box raises SendCommand with the typed text, or
 * echoes the text locally when nothing subscribes. The last line sent by Enter is kept in prev, so
 * Ctrl+R can resend it and Ctrl+F can recall it. The two combo boxes feed make_command, which uses
 * a lookup table built once and shared through LookupTables.SubCommandIndex to write a command
 * string into textBox1. The Copy button moves the start of that string into the input box, and
 * ToMonitor and ShowException write colored text to the log.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using JH.CommBase;
//---------------------------------------------------

namespace LandaDex
{
    /// <summary>
    /// Host code calls OnOpen and OnClose to show the port state and subscribes to SendCommand to
    /// do the sending. It pushes output to the log through ToMonitor, ShowMsg and ShowException.
    /// </summary>
    public class MonitorControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Owns the ToolTip, which is created with this container, so disposing the container
        /// disposes the tooltip too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The line last sent with Enter. It is null until the first Enter, and an empty Enter sets
        /// it to "".
        /// </summary>
        string prev;
        private TextBox textBoxS;
        private RichTextBox textBoxR;
        private Button buttonClr;
        private ToolTip toolTip;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private Button buttonCommand;
        /// <summary>
        /// Read-only display of the command built by make_command. buttonCommand_Click copies from
        /// it, and it is left empty whenever no valid command exists.
        /// </summary>
        private TextBox textBox1;
        public MonitorControl()
        {
            InitializeComponent();
		}

        /// <summary>
        /// Runs the usual WinForms dispose pattern: managed components are released only on an
        /// explicit dispose, never from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MonitorControl));
            this.textBoxS = new System.Windows.Forms.TextBox();
            this.textBoxR = new System.Windows.Forms.RichTextBox();
            this.buttonClr = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonCommand = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // textBoxS
            // 
            this.textBoxS.BackColor = System.Drawing.Color.White;
            this.textBoxS.CausesValidation = false;
            this.textBoxS.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxS.Location = new System.Drawing.Point(0, 176);
            this.textBoxS.Name = "textBoxS";
            this.textBoxS.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.textBoxS.Size = new System.Drawing.Size(368, 22);
            this.textBoxS.TabIndex = 4;
            this.textBoxS.Text = "";
            this.toolTip.SetToolTip(this.textBoxS, "Press ENTER to send!");
            this.textBoxS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxS_KeyDown);
            this.textBoxS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxS_KeyPress);
            // 
            // textBoxR
            // 
            this.textBoxR.BackColor = System.Drawing.Color.LightGray;
            this.textBoxR.DetectUrls = false;
            this.textBoxR.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxR.HideSelection = false;
            this.textBoxR.Location = new System.Drawing.Point(0, 0);
            this.textBoxR.Name = "textBoxR";
            this.textBoxR.ReadOnly = true;
            this.textBoxR.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.textBoxR.ShowSelectionMargin = true;
            this.textBoxR.Size = new System.Drawing.Size(512, 170);
            this.textBoxR.TabIndex = 0;
            this.textBoxR.TabStop = false;
            this.textBoxR.Text = "";
            this.toolTip.SetToolTip(this.textBoxR, "The Monitor Box (For sent and received Command)");
            // 
            // buttonClr
            // 
            this.buttonClr.Location = new System.Drawing.Point(412, 176);
            this.buttonClr.Name = "buttonClr";
            this.buttonClr.Size = new System.Drawing.Size(100, 23);
            this.buttonClr.TabIndex = 0;
            this.buttonClr.TabStop = false;
            this.buttonClr.Text = "Clear Monitor";
            this.toolTip.SetToolTip(this.buttonClr, "Press to clear the Monitor Box");
            this.buttonClr.Click += new System.EventHandler(this.buttonClr_Click);
            // 
            // buttonCommand
            // 
            this.buttonCommand.Enabled = false;
            this.buttonCommand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCommand.Location = new System.Drawing.Point(452, 208);
            this.buttonCommand.Name = "buttonCommand";
            this.buttonCommand.Size = new System.Drawing.Size(60, 24);
            this.buttonCommand.TabIndex = 3;
            this.buttonCommand.Text = "Copy";
            this.toolTip.SetToolTip(this.buttonCommand, "Press to copy the command to Input Box");
            this.buttonCommand.Click += new System.EventHandler(this.buttonCommand_Click);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(280, 212);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(168, 14);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "";
            this.toolTip.SetToolTip(this.textBox1, "Description of selected command");
            // 
            // comboBox1
            // 
            this.comboBox1.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.Items.AddRange(new object[] {
            "State",
            "Chang",
            "Nudge"});
            this.comboBox1.Location = new System.Drawing.Point(0, 208);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(72, 23);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.Tag = "";
            this.comboBox1.Text = "command";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox2.Items.AddRange(new object[] {
            "========================",
            "0x01  Version",
            "========================",
            "0x11  Source",
            "0x12  Source Name",
            "0x13  IR Frequency",
            "0x14  EXT IR Frequency",
            "0x15  MacroIndex",
            "========================",
            "0x21  Back Light Color",
            "0x22  Back Light Bright",
            "0x23  Amp Output",
            "0x24  Speaker Resistance",
            "0x25  Door",
            "0x26  Phone",
            "0x27  Outlet Switch",
            "========================",
            "0x31  Volume",
            "0x32  Balance",
            "0x33  Mute",
            "0x34  Loudness",
            "0x35  3D Effect",
            "0x36  Equalizer",
            "========================",
            "0x41  Preset Nmae",
            "0x42  FM Frequency",
            "0x43  Tuning Mode",
            "0x44  Preset",
            "0x45  Tuning",
            "0x46  Spacing",
            "0x47  Sensitivity",
            "0x48  Emphasis",
            "0x49  Reception",
            "0x4A  Preset Frequency",
            "========================"});
            this.comboBox2.Location = new System.Drawing.Point(80, 208);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(191, 23);
            this.comboBox2.TabIndex = 2;
            this.comboBox2.Text = "sub_command";
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // MonitorControl
            // 
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.buttonCommand);
            this.Controls.Add(this.buttonClr);
            this.Controls.Add(this.textBoxR);
            this.Controls.Add(this.textBoxS);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.textBox1);
            this.Name = "MonitorControl";
            this.Size = new System.Drawing.Size(512, 235);
            this.Load += new System.EventHandler(this.MonitorControl_Load);
            this.ResumeLayout(false);

        }

        #endregion
		private void MonitorControl_Load(object sender, System.EventArgs e)
		{
		}

		private void textBoxS_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// clear input on ESCAPE key
			if(e.KeyCode == Keys.Escape)
			{
				textBoxS.Text = "";
				// Marking the key handled keeps it from reaching the text box after the text has
				// been cleared.
				e.Handled = true;
			}
        }
 		/// <summary>
 		/// KeyPress reports Ctrl plus a letter as that letter's position in the alphabet, so Ctrl+R
 		/// arrives as 18 and Ctrl+F as 6. Enter arrives as carriage return 13.
 		/// </summary>
 		private void textBoxS_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
 		{
            string par;
            int val = e.KeyChar;

            // send command when RETURN/ENTER key pressed
            if(val == 13)
            {
                par = textBoxS.Text;
                // With no subscriber nothing leaves the control. The text is only echoed to the
                // log in dark slate blue with a ">> " prefix.
                if (SendCommand != null)
                {
                    SendCommand(this, new RalsaNiaSimple_EventArgs(par));
                }
                else
                {
                    ShowMsg(">> " + par);
                }
                // prev is stored only on this Enter path, so a Ctrl+R resend does not change what
                // later recalls return.
                prev = par;
                par = "";
                textBoxS.Clear();
                // Handled stops the Enter character from being processed further by the
                // single-line box.
                e.Handled = true;
                return;
            }
            if ( val == 18 )    // CTRL_R
            {
                // Resends prev without touching the input box. If nothing was sent yet, par is
                // null and the local echo shows just ">> ".
                par = prev;
                if (SendCommand != null)
                {
                    SendCommand(this, new RalsaNiaSimple_EventArgs(par));
                }
                else
                {
                    ShowMsg(">> " + par);
                }
                par = "";
                e.Handled = true;
                return;
            }
            if ( val == 6 )    // CTRL_F
            {
                // Puts the previous line back into the input box for editing but does not send it.
                textBoxS.Text = prev;
                e.Handled = true;
                return;
            }
        }

		private void checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			BaseTerm.term.OPClick((CheckBox)sender);
		}

		/// <summary>
		/// Clears both the input and the monitor log and resets the input background to white.
		/// </summary>
		private void buttonClr_Click(object sender, System.EventArgs e)
		{
			textBoxS.Text = "";
 			textBoxR.Text = "";

			textBoxS.BackColor = Color.White;
		}

        /// <summary>
        /// Raised with the input line's text on Enter or Ctrl+R. The subscriber decides what
        /// actually goes out over the port.
        /// </summary>
        public event RalsaNiaSimple_EventHandler SendCommand;

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Copy button is enabled only while the current pair of selections forms a valid
            // command.
            buttonCommand.Enabled = make_command();
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonCommand.Enabled = make_command();
        }

        private void buttonCommand_Click(object sender, EventArgs e)
        {
            // Copies at most the first nine characters. "Chang/31/Z/V" gives "Chang/31/", while an
            // eight-character result such as "State/25" is copied whole.
            if(textBox1.Text.Length > 8)
                textBoxS.Text = textBox1.Text.Substring(0, 9);
            else
                textBoxS.Text = textBox1.Text;
        }

		public void OnOpen()
		{
			// The log turns white while the port is open and goes back to light gray on close.
			// Light gray matches the designer setting, so the control starts with the closed look.
			textBoxR.BackColor = Color.White;
		}

		public void OnClose()
		{
			textBoxR.BackColor = Color.LightGray;
		}

        public void ShowException(CommPortException e)
        {
            // The current selection color is saved and restored at the end so that later appends
            // do not stay red.
            Color save = textBoxR.SelectionColor;
            textBoxR.SelectionColor = Color.Red;
            textBoxR.AppendText("\r\n>>>> EXCEPTION\r\n");
            textBoxR.SelectionColor = Color.Red;
            textBoxR.AppendText(e.Message);
            // Only one level of inner exception is shown; deeper nested exceptions are not walked.
            if (e.InnerException != null)
            {
                textBoxR.AppendText("\r\n");
                textBoxR.SelectionColor = Color.Red;
                textBoxR.AppendText(e.InnerException.Message);
            }
            textBoxR.SelectionColor = Color.Red;
            textBoxR.AppendText("\r\n>>>> END EXCEPTION\r\n");
            textBoxR.SelectionColor = save;
        }

        public void ShowMsg(string s)
        {
            // Uses style 3, the dark slate blue line, which is also how local echoes of unsent
            // commands appear.
            ToMonitor(s, 3);
        }

        /// <summary>
        /// t selects the style. 1 appends s and a newline in the current color, and 2 appends s
        /// with no newline. 3 and 5 append a line in dark slate blue or dark red and then restore
        /// the color. 4 and any other value drop the text.
        /// </summary>
        public void ToMonitor(string s, int t)
        {
            Color save;
            switch (t)
            {
                case 1:
                    textBoxR.AppendText(s);
                    textBoxR.AppendText("\r\n");
                    break;
                case 2:
                    textBoxR.AppendText(s);
                    break;
                case 3:
                    save = textBoxR.SelectionColor;
                    textBoxR.SelectionColor = Color.DarkSlateBlue;
                    textBoxR.AppendText(s + "\r\n");
                    textBoxR.SelectionColor = save;
                    break;
                case 4:
                    break;
                case 5:
                    save = textBoxR.SelectionColor;
                    textBoxR.SelectionColor = Color.DarkRed;
                    textBoxR.AppendText(s + "\r\n");
                    textBoxR.SelectionColor = save;
                    break;
                default:
                    break;
            }
        }
        //---------------------------
        private bool make_command()
        {
            // Built on the first call only and stored in the shared table, so later calls reuse
            // it. It maps each two-character code from the list to its position among the
            // non-separator rows, from "01" to 0 through "4A" to 28.
            if (LookupTables.SubCommandIndex == null)
            {
                Hashtable myHashtable = new Hashtable(60, 0.5F);
                myHashtable.Add("01", 0); // "Version",
                myHashtable.Add("11", 1); // "Source",
                myHashtable.Add("12", 2); // "Source Name",
                myHashtable.Add("13", 3); // "IR Frequency",
                myHashtable.Add("14", 4); // "EXT IR Frequency",
                myHashtable.Add("15", 5); // "MacroIndex",
                myHashtable.Add("21", 6); // "Back Light Color",
                myHashtable.Add("22", 7); // "Back Light Bright",
                myHashtable.Add("23", 8); // "Amp Output",
                myHashtable.Add("24", 9); // "Speaker Resistance",
                myHashtable.Add("25", 10); // "Door",
                myHashtable.Add("26", 11); // "Phone",
                myHashtable.Add("27", 12); // "Outlet Switch",
                myHashtable.Add("31", 13); // "Volume",
                myHashtable.Add("32", 14); // "Balance",
                myHashtable.Add("33", 15); // "Mute",
                myHashtable.Add("34", 16); // "Loudness",
                myHashtable.Add("35", 17); // "3D Effect",
                myHashtable.Add("36", 18); // "Equalizer",
                myHashtable.Add("41", 19); // "Preset Nmae",
                myHashtable.Add("42", 20); // "FM Frequency",
                myHashtable.Add("43", 21); // "Tuning Mode",
                myHashtable.Add("44", 22); // "Preset",
                myHashtable.Add("45", 23); // "Tuning",
                myHashtable.Add("46", 24); // "Spacing",
                myHashtable.Add("47", 25); // "Sensitivity",
                myHashtable.Add("48", 26); // "Emphasis",
                myHashtable.Add("49", 27); // "Reception",
                myHashtable.Add("4A", 28); // "Preset Frequency",
                LookupTables.SubCommandIndex = myHashtable;
            }
            string com;
            string sub;
            string cmd = "";

            // Cleared first so that every early return false leaves no stale command behind.
            textBox1.Text = "";
            com = comboBox1.Text;
            // The command must match one of the three list items exactly, so the initial text
            // "command" or any typed text is rejected.
            if (com != "State" && com != "Chang" && com != "Nudge") return false;
            // Takes the two characters after the leading "0x", so "0x31  Volume" gives "31". A
            // separator row gives "==", which is not a key, and free text shorter than four
            // characters forms no command.
            if (comboBox2.Text.Length < 4) return false;
            sub = comboBox2.Text.Substring(2, 2);
            object index = LookupTables.SubCommandIndex[sub];
            // The Hashtable indexer returns null for a missing key, which rejects separator rows
            // ("==") and unknown typed codes.
            if (index == null) return false;
            // Each index picks a suffix for the chosen command. Most rows give "Z" for State,
            // "Z/<letter>" for Chang and "Z/D" for Nudge, and a few rows reject one of the
            // commands.
            switch ((int)index)
            {
                case 0:
                    // Version is only valid as State, and its suffix is "Z".
                    if (com != "State") return false; cmd = "Z";
                    break;
                case 1:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/S";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 2:
                    if (com == "State") cmd = "Z/S";
                    else if (com == "Chang") cmd = "Z/S/N";
                    else if (com == "Nudge") cmd = "Z/S/D";
                    break;
                case 3:
                    if (com == "State") cmd = "S";
                    else if (com == "Chang") cmd = "S/I";
                    else if (com == "Nudge") cmd = "S/D";
                    break;
                case 4:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/I";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 5:
                    if (com == "State") cmd = "S/K";
                    else if (com == "Chang") cmd = "S/K/M";
                    else if (com == "Nudge") cmd = "S/K/D";
                    break;
                case 6:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/C";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 7:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/B";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 8:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/A";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 9:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/S";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 10:
                    // For Door, Phone and Outlet Switch, State leaves cmd empty, so the result is
                    // only "State/25", "State/26" or "State/27".
                    if (com == "State") cmd = "";
                    else if (com == "Chang") cmd = "O";
                    else if (com == "Nudge") cmd = "D";
                    break;
                case 11:
                    if (com == "State") cmd = "";
                    else if (com == "Chang") cmd = "O";
                    else if (com == "Nudge") cmd = "D";
                    break;
                case 12:
                    if (com == "State") cmd = "";
                    else if (com == "Chang") cmd = "O";
                    else if (com == "Nudge") cmd = "D";
                    break;
                case 13:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/V";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 14:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/B";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 15:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/O";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 16:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/O";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 17:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/O";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 18:
                    if (com == "State") cmd = "Z/B";
                    else if (com == "Chang") cmd = "Z/B/V";
                    else if (com == "Nudge") cmd = "Z/B/D";
                    break;
                case 19:
                    if (com == "State") cmd = "Z/P";
                    else if (com == "Chang") cmd = "Z/P/N";
                    else if (com == "Nudge") cmd = "Z/P/D";
                    break;
                case 20:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/F";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 21:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/M";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 22:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/P";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 23:
                    // Tuning has no State form; Chang and Nudge both produce "Z/D".
                    if (com == "State") return false; cmd = "Z/D";
                    break;
                case 24:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/S";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 25:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/S";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 26:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/E";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 27:
                    if (com == "State") cmd = "Z";
                    else if (com == "Chang") cmd = "Z/F";
                    else if (com == "Nudge") cmd = "Z/D";
                    break;
                case 28:
                    if (com == "State") cmd = "Z/P";
                    else if (com == "Chang") cmd = "Z/P/F";
                    else if (com == "Nudge") return false;
                    break;
                default:
                    return false;
            }
            // The result is command/code plus the suffix when there is one. For example, Chang
            // with "0x31  Volume" gives "Chang/31/Z/V".
            textBox1.Text = com + "/" + sub;
            if (cmd.Length > 0) textBox1.Text += "/" + cmd;
            return true;
        }
    }
}
