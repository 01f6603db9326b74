namespace Common
{
    /// <summary>
    /// The first field of an answer, sent as its number.
    /// </summary>
    public enum ReturnCode
    {
        Success,
        Fail,
        InitSuccess,
    }
}
