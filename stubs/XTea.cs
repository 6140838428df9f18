// Replacement for the TeaCrypto library's XTea class (outside code that no registry serves),
// written from its callers in CECopyProtect/FormCopyProtect.cs: XTEA (64 rounds, 128-bit key) over
// the UTF-8 text, the key being the first 16 UTF-8 bytes of the key string padded with zeros. The
// cipher text is kept as text (Base64), so Decrypt gives back what EncryptString took.
using System;
using System.Text;

namespace TeaCrypto
{
    public class XTea
    {
        const uint Delta = 0x9E3779B9;
        const int Cycles = 32;

        static uint[] MakeKey(string Key)
        {
            byte[] KeyBytes = new byte[16];
            byte[] Given = Encoding.UTF8.GetBytes(Key);
            Array.Copy(Given, KeyBytes, Math.Min(Given.Length, 16));
            uint[] K = new uint[4];
            for (int i = 0; i < 4; i++)
                K[i] = BitConverter.ToUInt32(KeyBytes, i * 4);
            return K;
        }

        static void EncipherBlock(byte[] Data, int Offset, uint[] K)
        {
            uint V0 = BitConverter.ToUInt32(Data, Offset), V1 = BitConverter.ToUInt32(Data, Offset + 4), Sum = 0;
            for (int i = 0; i < Cycles; i++)
            {
                V0 += (((V1 << 4) ^ (V1 >> 5)) + V1) ^ (Sum + K[Sum & 3]);
                Sum += Delta;
                V1 += (((V0 << 4) ^ (V0 >> 5)) + V0) ^ (Sum + K[(Sum >> 11) & 3]);
            }
            Array.Copy(BitConverter.GetBytes(V0), 0, Data, Offset, 4);
            Array.Copy(BitConverter.GetBytes(V1), 0, Data, Offset + 4, 4);
        }

        static void DecipherBlock(byte[] Data, int Offset, uint[] K)
        {
            uint V0 = BitConverter.ToUInt32(Data, Offset), V1 = BitConverter.ToUInt32(Data, Offset + 4), Sum = unchecked(Delta * Cycles);
            for (int i = 0; i < Cycles; i++)
            {
                V1 -= (((V0 << 4) ^ (V0 >> 5)) + V0) ^ (Sum + K[(Sum >> 11) & 3]);
                Sum -= Delta;
                V0 -= (((V1 << 4) ^ (V1 >> 5)) + V1) ^ (Sum + K[Sum & 3]);
            }
            Array.Copy(BitConverter.GetBytes(V0), 0, Data, Offset, 4);
            Array.Copy(BitConverter.GetBytes(V1), 0, Data, Offset + 4, 4);
        }

        /// <summary>
        /// The text's length (4 bytes) and its UTF-8 bytes, padded to whole blocks, enciphered and
        /// written as Base64.
        /// </summary>
        public string EncryptString(string Data, string Key)
        {
            byte[] Text = Encoding.UTF8.GetBytes(Data);
            byte[] Plain = new byte[(Text.Length + 4 + 7) / 8 * 8];
            Array.Copy(BitConverter.GetBytes(Text.Length), Plain, 4);
            Array.Copy(Text, 0, Plain, 4, Text.Length);
            uint[] K = MakeKey(Key);
            for (int Offset = 0; Offset < Plain.Length; Offset += 8)
                EncipherBlock(Plain, Offset, K);
            return Convert.ToBase64String(Plain);
        }

        /// <summary>
        /// Gives back the text EncryptString took; "" for text that is not such a cipher text.
        /// </summary>
        public string Decrypt(string Data, string Key)
        {
            try
            {
                byte[] Plain = Convert.FromBase64String(Data.Trim());
                if (Plain.Length == 0 || Plain.Length % 8 != 0)
                    return "";
                uint[] K = MakeKey(Key);
                for (int Offset = 0; Offset < Plain.Length; Offset += 8)
                    DecipherBlock(Plain, Offset, K);
                int Length = BitConverter.ToInt32(Plain, 0);
                if (Length < 0 || Length > Plain.Length - 4)
                    return "";
                return Encoding.UTF8.GetString(Plain, 4, Length);
            }
            catch (FormatException)
            {
                return "";
            }
        }
    }
}
