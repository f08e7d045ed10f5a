namespace LandaDex
{
	/// <summary>
	/// Listeners receive the raising object and event data; each delegate fixes the argument type
	/// its handlers accept.
	/// </summary>
	public delegate void RalsaNiaControl_EventHandler(object sender, RalsaNiaControl_EventArgs e);
	public delegate void RalsaNiaSimple_EventHandler(object sender, RalsaNiaSimple_EventArgs e);

	/// <summary>
	/// A request of a panel: the field, the room (zone or IR source), an optional selector such as
	/// a name slot or key, and the value; none is null.
	/// </summary>
	public class RalsaNiaControl_EventArgs : System.EventArgs
	{
		public readonly string Field;
		public readonly string Room;
		public readonly string Parameter;
		public readonly string Data;

		public RalsaNiaControl_EventArgs(string field, string room) : this(field, room, "", "") { }

		public RalsaNiaControl_EventArgs(string field, string room, string data) : this(field, room, "", data) { }

		public RalsaNiaControl_EventArgs(string field, string room, string parameter, string data)
		{
			Field = field ?? "";
			Room = room ?? "";
			Parameter = parameter ?? "";
			Data = data ?? "";
		}
	}

	/// <summary>
	/// A command line to send, or a warning starting with ">>>>" to show.
	/// </summary>
	public class RalsaNiaSimple_EventArgs : System.EventArgs
	{
		public readonly string Text;

		public RalsaNiaSimple_EventArgs(string text)
		{
			Text = text;
		}
	}

	}
