using System;
using System.Text;
using Newtonsoft.Json;

namespace CommonLibrary.Extensions
{
    public static class StringExtensions
    {
        public static string ToJson(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// The UTF-8 bytes of the text as hexadecimal digits.
        /// </summary>
        public static string ToHex(this string text)
        {
            var builder = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(text))
            {
                builder.Append(b.ToString("X2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// The text whose UTF-8 bytes the hexadecimal digits hold (the inverse of ToHex).
        /// </summary>
        public static string FromHex(this string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Combines every character with the key's character at the same place (the key repeats);
        /// applying it twice with the same key gives the text back.
        /// </summary>
        public static string LoTransform(this string text, string key)
        {
            var builder = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                builder.Append((char)(text[i] ^ (key[i % key.Length] & 0x7F)));
            }
            return builder.ToString();
        }
    }
}
