using System.Text;

namespace SOLRETOR.Restaurant.Utility
{
    /// <summary>
    /// The pinyin initials of a title ("宫保鸡丁" gives "GBJD"), the shortcut that the order screens
    /// search. Letters and digits stay, upper-cased; a character is found by its GB2312 code, whose
    /// first level is in pinyin order; other characters are left out.
    /// </summary>
    public static class ConvertToPinYin
    {
        static readonly int[] Starts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7,
            0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        public static string Convert(string chinese)
        {
            var result = new StringBuilder();
            if (chinese == null) return "";
            var gb = Encoding.GetEncoding(936);
            foreach (char c in chinese)
            {
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c)) result.Append(char.ToUpperInvariant(c));
                    continue;
                }
                byte[] b = gb.GetBytes(c.ToString());
                if (b.Length != 2) continue;
                int code = b[0] << 8 | b[1];
                for (int i = 0; i < Letters.Length; i++)
                    if (code >= Starts[i] && code < Starts[i + 1]) { result.Append(Letters[i]); break; }
            }
            return result.ToString();
        }
    }
}
