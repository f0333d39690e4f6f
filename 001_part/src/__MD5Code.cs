/*
 * Encodes text reversibly, like base64: the UTF-8 bytes are split into 6-bit groups and each group
 * gets 60 added to form one output byte. Decode subtracts 60 and packs each four groups back into
 * three bytes.
 */
using System;
using System.Text;
using System.Collections;

class __MD5Code
{
    /// <summary>
    /// 获取编码串
    /// </summary>
    public static string Encode(string source)
    {
        byte[] temSource = Encoding.UTF8.GetBytes(source);
        byte[] buffer;
        //创建输出字符串缓冲区,每3个字节为一组
        if (temSource.Length % 3 == 0)
            buffer = new byte[temSource.Length * 4 / 3];
        else//补全3个字节
            buffer = new byte[temSource.Length * 4 / 3 + 1];
        byte[] temByte = new byte[1];
        // BitArray stores each byte lowest bit first, so the loop below reverses each byte to read
        // bits highest first.
        BitArray tempSBit = new BitArray(temSource);
        BitArray base64 = new BitArray(6, false);
        BitArray cutSource = new BitArray(tempSBit.Length, false);
        int i = 0;
        int j = tempSBit.Length / 8;
        for (; i < j; i++)
        {
            for (int t = 7; t >= 0; t--)
                cutSource[i * 8 + t] = tempSBit[i * 8 + 7 - t];
        }
        i = 0; j = tempSBit.Length / 6;
        for (; i < j; i++)
        {
            for (int t = 0; t < 6; t++)
            {
                // Reversing again puts each group's first bit into bit 5, so CopyTo packs the
                // group into the low 6 bits of one byte.
                base64[5 - t] = cutSource[i * 6 + t];
            }
            base64.CopyTo(temByte, 0);
            buffer[i] = temByte[0];
        }
        if (temSource.Length % 3 == 1)
            buffer[buffer.Length - 1] = (byte)((byte)(temSource[temSource.Length - 1] << 6) >> 2);
        else if (temSource.Length % 3 == 2)
            buffer[buffer.Length - 1] = (byte)((byte)(temSource[temSource.Length - 1] << 4) >> 2);
        //将组中的每6个位放的容器的低6位，高两位置0，在+60
        i = 0;
        for (; i < buffer.Length; i++)
            buffer[i] = (byte)(buffer[i] + 60);
        return Encoding.UTF8.GetString(buffer);
    }
    /// <summary>
    /// 获取编码串的解码串
    /// </summary>
    public static string Decode(string source)
    {
        byte[] temSource = Encoding.UTF8.GetBytes(source);
        byte[] buffer = new byte[temSource.Length * 3 / 4];
        int i = 0;
        //减去60恢复base64的编码到组中前两位为00
        for (; i < temSource.Length; i++)
            temSource[i] = (byte)(temSource[i] - 60);
        i = 0;
        for (int j = temSource.Length / 4; i < j; i++)
        {
            // Each four groups become three bytes: the first byte is group 0's 6 bits plus the top
            // 2 of group 1, and so on.
            buffer[i * 3] = (byte)((byte)(temSource[i * 4] << 2) + (byte)(temSource[i * 4 + 1] >> 4));
            buffer[i * 3 + 1] = (byte)((byte)(temSource[i * 4 + 1] << 4) + (byte)(temSource[i * 4 + 2] >> 2));
            buffer[i * 3 + 2] = (byte)((byte)(temSource[i * 4 + 2] << 6) + temSource[i * 4 + 3]);
        }
        // Trailing groups are decoded separately: 6 characters give 4 bytes, one full triple plus
        // a last byte built from the final two groups.
        if (buffer.Length % 3 == 2)
        {
            buffer[buffer.Length - 2] = (byte)((byte)(temSource[temSource.Length - 3] << 2) + (byte)(temSource[temSource.Length - 2] >> 4));
            buffer[buffer.Length - 1] = (byte)((byte)(temSource[temSource.Length - 2] << 4) + (byte)(temSource[temSource.Length - 1] >> 2));
        }
        else if (buffer.Length % 3 == 1)
            buffer[buffer.Length - 1] = (byte)((byte)(temSource[temSource.Length - 2] << 2) + (byte)(temSource[temSource.Length - 1] >> 4));
        return Encoding.UTF8.GetString(buffer);
    }
}
