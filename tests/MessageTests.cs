/*
 * Feeds hand-built server answers into Message's buffer as a socket receive would. It checks that
 * whole, back-to-back and split frames come out in order, that a bad length resets the buffer, and
 * how PackData lays out a request.
 */
using System.Text;
using Common;
using Xunit;

/// <summary>
/// The client's framing of the server's answers, which every job's request rests on.
/// </summary>
public class MessageTests
{
    /// <summary>
    /// The frame is a 4-byte length counting the action code plus the body, then the action code,
    /// then the UTF-8 body; "0&amp;7" gives length 7 and 11 bytes in all.
    /// </summary>
    private static byte[] Answer(ActionCode action, string body)
    {
        byte[] data = Encoding.UTF8.GetBytes(body);
        return BitConverter.GetBytes(4 + data.Length).Concat(BitConverter.GetBytes((int)action)).Concat(data).ToArray();
    }

    private static List<string> Receive(Message message, byte[] bytes)
    {
        List<string> got = new List<string>();
        Array.Copy(bytes, 0, message.Data, message.StartIndex, bytes.Length);
        message.ReadMessage(bytes.Length, (action, body) => got.Add(action + " " + body));
        return got;
    }

    [Fact]
    public void WholeAndSplitFramesAreCutOutInOrder()
    {
        Message message = new Message();
        byte[] two = Answer(ActionCode.Register, "0&7").Concat(Answer(ActionCode.Login, "0&7")).ToArray();
        Assert.Equal(new[] { "Register 0&7", "Login 0&7" }, Receive(message, two));

        byte[] split = Answer(ActionCode.InitDialogue, "2&0$笔记");
        // Six bytes hold the length and half the action code, so nothing is returned until the
        // rest arrives.
        Assert.Empty(Receive(message, split.Take(6).ToArray()));
        Assert.Equal(new[] { "InitDialogue 2&0$笔记" }, Receive(message, split.Skip(6).ToArray()));
        Assert.Equal(0, message.StartIndex);
    }

    [Fact]
    public void AnImpossibleLengthDropsTheBuffer()
    {
        Message message = new Message();
        Assert.Empty(Receive(message, BitConverter.GetBytes(5000).Concat(new byte[4]).ToArray()));
        Assert.Equal(0, message.StartIndex);
        Assert.Equal(new[] { "Login 1" }, Receive(message, Answer(ActionCode.Login, "1")));
    }

    [Fact]
    public void RequestsCountCodesAndBodyInTheirLength()
    {
        byte[] packed = Message.PackData(RequestCode.User, ActionCode.Login, "12");
        // Length 10 is the request code (4) plus the action code (4) plus the body (2); the prefix
        // makes 14 and puts the action code at offset 8.
        Assert.Equal(14, packed.Length);
        Assert.Equal(10, BitConverter.ToInt32(packed, 0));
        Assert.Equal((int)ActionCode.Login, BitConverter.ToInt32(packed, 8));
    }
}
