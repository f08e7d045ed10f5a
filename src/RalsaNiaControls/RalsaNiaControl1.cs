using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalsaNiaControls
{
	/// <summary>
	/// A labelled value: the label left of it, or above it when MultiLine, a drop-down list to pick
	/// from (read-only without DropDownView) and, with NudgeView, down and up buttons. Values set
	/// from code raise no event, so values from the device are not sent back.
	/// </summary>
	public class RalsaNiaControl1 : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.ComboBox comboBoxValue;
		private System.Windows.Forms.TextBox textBoxValue;
		private System.Windows.Forms.Button buttonDown;
		private System.Windows.Forms.Button buttonUp;
		public event RalsaNiaControl1_EventHandler Changed;
		public event RalsaNiaControl1_EventHandler Nudged;
		public event RalsaNiaControl1_EventHandler Stated;
		private int displaySize = 40;
		private bool multiLine = false;
		private bool nudgeView = true;
		private bool requestState = true;
		private bool dropDownView = true;
		private bool fromCode = false;

		public RalsaNiaControl1() {
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.comboBoxValue = new System.Windows.Forms.ComboBox();
			this.textBoxValue = new System.Windows.Forms.TextBox();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Name = "labelName";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelName.Click += new System.EventHandler(this.labelName_Click);
			// 
			// comboBoxValue
			// 
			this.comboBoxValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxValue.Name = "comboBoxValue";
			this.comboBoxValue.TabIndex = 0;
			this.comboBoxValue.SelectedIndexChanged += new System.EventHandler(this.comboBoxValue_SelectedIndexChanged);
			// 
			// textBoxValue
			// 
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.ReadOnly = true;
			this.textBoxValue.TabStop = false;
			this.textBoxValue.Visible = false;
			// 
			// buttonDown
			// 
			this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonDown.Font = new System.Drawing.Font("Arial", 6F);
			this.buttonDown.Padding = new System.Windows.Forms.Padding(0);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.TabIndex = 1;
			this.buttonDown.Text = "<";
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// buttonUp
			// 
			this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonUp.Font = new System.Drawing.Font("Arial", 6F);
			this.buttonUp.Padding = new System.Windows.Forms.Padding(0);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.TabIndex = 2;
			this.buttonUp.Text = ">";
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// RalsaNiaControl1
			// 
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.comboBoxValue);
			this.Controls.Add(this.textBoxValue);
			this.Controls.Add(this.buttonDown);
			this.Controls.Add(this.buttonUp);
			this.Name = "RalsaNiaControl1";
			this.Size = new System.Drawing.Size(120, 19);
			this.ResumeLayout(false);

		}

		public string Label {
			get { return labelName.Text; }
			set { labelName.Text = value; }
		}
		/// <summary>
		/// Width of the value in pixels.
		/// </summary>
		public int DisplaySize {
			get { return displaySize; }
			set { displaySize = value; Arrange(); }
		}
		public bool MultiLine {
			get { return multiLine; }
			set { multiLine = value; Arrange(); }
		}
		public bool NudgeView {
			get { return nudgeView; }
			set { nudgeView = value; Arrange(); }
		}
		/// <summary>
		/// Without it the value is only shown, in a read-only box; it changes by nudging or from
		/// the device.
		/// </summary>
		public bool DropDownView {
			get { return dropDownView; }
			set {
				dropDownView = value;
				comboBoxValue.Visible = value;
				textBoxValue.Visible = !value;
			}
		}
		/// <summary>
		/// With it a click on the label raises Stated.
		/// </summary>
		public bool RequestState {
			get { return requestState; }
			set { requestState = value; }
		}
		public int Count {
			get { return comboBoxValue.Items.Count; }
		}
		public int Index {
			get { return comboBoxValue.SelectedIndex; }
			set {
				fromCode = true;
				comboBoxValue.SelectedIndex = value;
				fromCode = false;
			}
		}
		/// <summary>
		/// An item not in the list leaves the selection as it is; null clears it.
		/// </summary>
		public object SelectedItem {
			get { return comboBoxValue.SelectedItem; }
			set {
				if (value == null) {
					Index = -1;
				} else if (comboBoxValue.Items.IndexOf(value) >= 0) {
					Index = comboBoxValue.Items.IndexOf(value);
				}
			}
		}

		public void AddItem(object item)
		{
			comboBoxValue.Items.Add(item);
		}

		public void AddItems(object[] items)
		{
			comboBoxValue.Items.AddRange(items);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Arrange();
		}

		/// <summary>
		/// Lays the parts out in the current Size: label, value of DisplaySize, then the two
		/// buttons; when MultiLine the label takes the upper half.
		/// </summary>
		private void Arrange()
		{
			int button = nudgeView ? 12 : 0;
			int top = 0;
			int height = Height;
			int left;
			if (multiLine) {
				height = Height / 2;
				top = Height - height;
				button = nudgeView ? (Width - displaySize) / 2 : 0;
				labelName.SetBounds(0, 0, Width, top);
				left = 0;
			} else {
				left = Width - displaySize - 2 * button;
				labelName.SetBounds(0, 0, left, Height);
			}
			comboBoxValue.SetBounds(left, top, displaySize, height);
			textBoxValue.SetBounds(left, top, displaySize, height);
			buttonDown.SetBounds(left + displaySize, top, button, height);
			buttonUp.SetBounds(left + displaySize + button, top, button, height);
			buttonDown.Visible = nudgeView;
			buttonUp.Visible = nudgeView;
		}

		private void comboBoxValue_SelectedIndexChanged(object sender, EventArgs e)
		{
			textBoxValue.Text = Convert.ToString(comboBoxValue.SelectedItem);
			if (!fromCode && Changed != null) {
				Changed(this, new RalsaNiaControl1_EventArgs(comboBoxValue.SelectedItem));
			}
		}

		private void buttonDown_Click(object sender, EventArgs e)
		{
			if (Nudged != null) {
				Nudged(this, new RalsaNiaControl1_EventArgs("Down"));
			}
		}

		private void buttonUp_Click(object sender, EventArgs e)
		{
			if (Nudged != null) {
				Nudged(this, new RalsaNiaControl1_EventArgs("Up"));
			}
		}

		private void labelName_Click(object sender, EventArgs e)
		{
			if (requestState && Stated != null) {
				Stated(this, new RalsaNiaControl1_EventArgs(Label));
			}
		}
	}
}
