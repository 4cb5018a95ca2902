/*
 * Tests of text formatting, a weighted gray image effect, RC4 encryption and MD5 hashing against
 * fixed expected values.
 */
using System;
using System.Data;
using System.Drawing;
using BRIRITOR.Common.Drawing;
using BRIRITOR.Common.Security;
using BRIRITOR.Common.Text;
using Xunit;

namespace BRIRITOR.Tests.P014
{
    public class TextAndSecurityTests
    {
        [Fact]
        public void FormattingText()
        {
            MStockItem item = new MStockItem { ItemName = "Bolt", Qty = 7 };
            // Placeholders in braces take the named property's value; ItemId is unset, so its slot
            // comes out empty.
            Assert.Equal("Bolt x7 ()", FormatText.Instance.GetFormatText(item, "{ItemName} x{Qty} ({ItemId})"));

            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Num", typeof(int));
            table.Rows.Add("Nut", 3);
            // The same placeholders resolve against a DataRowView's columns.
            Assert.Equal("Nut/3", FormatText.Instance.GetFormatText(table.DefaultView[0], "{Name}/{Num}"));

            Assert.Equal("AB 1", FormatText.Instance.ToDBC("\uFF21\uFF22\u3000\uFF11"));
            // The count is 5: one for 'a' and two for each of the two wide characters; cutting at
            // 2 keeps only 'a', as the next character would bring the total to 3.
            Assert.Equal(5, FormatText.Instance.GetCharCountByString("a\u4E2D\u6587"));
            Assert.Equal("a", FormatText.Instance.GetAppointCharCount("a\u4E2D\u6587", 2));
            Assert.Throws<TextException>(() => FormatText.Instance.GetFormatText(item, ""));
        }

        [Fact]
        public void WeightedGrayShowsGreenBrighterThanRed()
        {
            using (Bitmap source = new Bitmap(2, 1))
            {
                source.SetPixel(0, 0, Color.FromArgb(255, 0, 0));
                source.SetPixel(1, 0, Color.FromArgb(0, 255, 0));
                // Pure green must come out brighter than pure red, which a plain average of the
                // channels would make equal.
                using (Bitmap gray = ImageEffect.GetBAndWEffect(source))
                    Assert.True(gray.GetPixel(1, 0).R > gray.GetPixel(0, 0).R);
            }
        }

        [Fact]
        public void Rc4AndMd5GiveKnownValues()
        {
            RC4 rc4 = new RC4();
            // RC4("Key", "Plaintext") = BB F3 16 E8 D9 40 AF 0A D3.
            Assert.Equal(Convert.ToBase64String(new byte[] { 0xBB, 0xF3, 0x16, 0xE8, 0xD9, 0x40, 0xAF, 0x0A, 0xD3 }), rc4.Encrypt("Plaintext", "Key"));
            // A round trip through the Base64 text keeps non-ASCII characters; an empty key
            // throws.
            Assert.Equal("Server=.;Pwd=\u5BC6", rc4.Decrypt(rc4.Encrypt("Server=.;Pwd=\u5BC6", "k1"), "k1"));
            Assert.Throws<DataSecurityException>(() => rc4.Encrypt("x", ""));

            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Irreversible.GetMd5("abc"));
            // Offset 1 and count 3 hash only the bytes 97, 98 and 99, skipping the zero padding,
            // so the digest equals that of "abc".
            Assert.Equal(Irreversible.GetMd5("abc"), Irreversible.GetMd5(new byte[] { 0, 97, 98, 99, 0 }, 1, 3));
        }
    }
}
