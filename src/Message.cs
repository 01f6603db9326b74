/*
 * Buffers received bytes and splits them into framed messages. An incoming frame is a 4-byte
 * length, a 4-byte action code and a UTF-8 body, and the length counts the code plus the body.
 * Frames built by PackData also carry the request code. StartIndex counts the bytes held, and
 * ReadMessage passes each complete frame to the callback, then moves the leftover bytes to the
 * front.
 */
using System;
using System.Text;
using Common;
using System.Linq;

public class Message
{
    private byte[] byteData = new byte[1024]; // 客户端接收缓冲区

    public byte[] Data => byteData; // 外部只读

    public int StartIndex { get; private set; }

    public int RemainSize => Data.Length - StartIndex;

    /// <summary>
    /// 解析数据
    /// </summary>
    /// <param name="newDataAmount"></param>
    /// <param name="processDataCallback"></param>
    public void ReadMessage(int newDataAmount, Action<ActionCode, string> processDataCallback)
    {
        // The caller has written newDataAmount bytes at the old StartIndex; RemainSize is the free
        // space left for the next write.
        StartIndex += newDataAmount;
        // 解析数据
        while (true)
        {
            // Four or fewer bytes hold at most the length prefix, so parsing waits for more.
            if (StartIndex <= 4)
            {
                break;
            }

            // BitConverter reads in the machine's byte order, so both ends must use the same
            // order.
            int count = BitConverter.ToInt32(Data, 0);
            // A count outside 4 to 1020 cannot fit in the 1024-byte buffer together with its
            // prefix, so the buffer is reset and its bytes are lost.
            if (count < 4 || count > Data.Length - 4)
            {
                // 长度不合法，丢弃缓冲区中的数据
                StartIndex = 0;
                break;
            }

            // Incomplete frame: count 9 needs 13 bytes, so with 10 bytes buffered the loop waits.
            if (StartIndex - 4 < count)
            {
                break;
            }

            ActionCode actionCode = (ActionCode)BitConverter.ToInt32(Data, 4);
            string s = Encoding.UTF8.GetString(Data, 8, count - 4);
            processDataCallback(actionCode, s);
            // 将 Data 中 count + 4 之后的数据拷贝到 Data 开头
            Array.Copy(Data, count + 4, Data, 0, StartIndex - count - 4);
            StartIndex -= count + 4;
        }
    }

    public static byte[] PackData(RequestCode requestCode, ActionCode actionCode, string data)
    {
        byte[] requestCodeBytes = BitConverter.GetBytes((int)requestCode);
        byte[] actionCodeBytes = BitConverter.GetBytes((int)actionCode);
        byte[] dataBytes = Encoding.UTF8.GetBytes(data);
        // Example: data "ab" gives a length prefix of 10 (4 + 4 + 2), so 14 bytes go out.
        return BitConverter.GetBytes(requestCodeBytes.Length + actionCodeBytes.Length + dataBytes.Length).Concat(requestCodeBytes.Concat(actionCodeBytes.Concat(dataBytes))).ToArray();
    }
}
