/*
 * Polls BaseTerm.term through a 250 ms timer and writes both queue counts into one two-line label.
 * The timer belongs to components, so disposing the form also stops the polling.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Shows the port's transmit queue (bytes queued, not yet written) and receive queue (bytes read,
/// not yet handed to the terminal), refreshed while open.
/// </summary>
public class InfoForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label labelQueues;
	private System.Windows.Forms.Timer timerRefresh;

	public InfoForm()
	{
		InitializeComponent();
		// Fills the label at once, so it is not blank until the first tick.
		timerRefresh_Tick(this, EventArgs.Empty);
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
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
		this.labelQueues = new System.Windows.Forms.Label();
		this.timerRefresh = new System.Windows.Forms.Timer(this.components);
		this.SuspendLayout();
		// 
		// labelQueues
		// 
		this.labelQueues.Location = new System.Drawing.Point(8, 8);
		this.labelQueues.Name = "labelQueues";
		this.labelQueues.Size = new System.Drawing.Size(224, 40);
		this.labelQueues.TabIndex = 0;
		// 
		// timerRefresh
		// 
		this.timerRefresh.Enabled = true;
		this.timerRefresh.Interval = 250;
		this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
		// 
		// InfoForm
		// 
		this.ClientSize = new System.Drawing.Size(240, 56);
		this.Controls.Add(this.labelQueues);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.Name = "InfoForm";
		this.Text = "Queue Status";
		this.ResumeLayout(false);

	}

	private void timerRefresh_Tick(object sender, System.EventArgs e)
	{
		labelQueues.Text = "Transmit queue: " + BaseTerm.term.TransmitQueue + " bytes\r\n"
			+ "Receive queue: " + BaseTerm.term.ReceiveQueue + " bytes";
	}
}
