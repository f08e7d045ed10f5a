namespace RalsaNiaControls
{
    /// <summary>
    /// Handlers take the sending control and its event data, following the standard
    /// sender-and-arguments pattern.
    /// </summary>
    public delegate void RalsaNiaControl1_EventHandler(object sender,
        RalsaNiaControl1_EventArgs e);

    /// <summary>
    /// The picked item, or "Up" or "Down" for a nudge.
    /// </summary>
    public class RalsaNiaControl1_EventArgs : System.EventArgs
    {
        public readonly object Item;

        public RalsaNiaControl1_EventArgs(object item)
        {
            Item = item;
        }
    }

}
