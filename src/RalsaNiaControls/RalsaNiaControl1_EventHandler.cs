namespace RalsaNiaControls
{
    /// <summary>
    /// Handlers take the sending control and its event data, following the standard
    /// sender-and-arguments pattern.
    /// </summary>
    public delegate void RalsaNiaControl1_EventHandler(object sender,
        RalsaNiaControl1_EventArgs e);

}
