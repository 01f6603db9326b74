namespace Common
{
    /// <summary>
    /// Which part of the server handles a request; the client and the server share this order.
    /// </summary>
    public enum RequestCode
    {
        User,
        Dialogue,
        Setting,
        Save,
    }
}
