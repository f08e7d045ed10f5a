namespace LandaDex
{
	/// <summary>
	/// Listeners receive the raising object and event data; each delegate fixes the argument type
	/// its handlers accept.
	/// </summary>
	public delegate void RalsaNiaControl_EventHandler(object sender, RalsaNiaControl_EventArgs e);
	public delegate void RalsaNiaSimple_EventHandler(object sender, RalsaNiaSimple_EventArgs e);

	}
