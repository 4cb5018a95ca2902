using System.Collections.Generic;
using System.Drawing;
using BRIRITOR.Common.BarCode;
using Xunit;

namespace BRIRITOR.Tests.P014
{
    public class BarCodeTests
    {
        private static List<int> BlackRuns(Bitmap bitmap, int y)
        {
            // Lengths of the alternating black and white runs along one row, starting with black.
            List<int> runs = new List<int>();
            bool black = true;
            int length = 0;
            for (int x = 0; x < bitmap.Width; x++)
            {
                Color c = bitmap.GetPixel(x, y);
                bool isBlack = c.R < 128 && c.G < 128 && c.B < 128;
                if (isBlack == black) length++;
                else { runs.Add(length); black = isBlack; length = 1; }
            }
            runs.Add(length);
            return runs;
        }

        private static List<int> ModuleRuns(string modules, int unit)
        {
            // Expected runs of a pattern written one character per module, '1' a bar and '0' a space.
            List<int> runs = new List<int>();
            for (int i = 0; i < modules.Length; i++)
                if (i > 0 && modules[i] == modules[i - 1]) runs[runs.Count - 1] += unit;
                else runs.Add(unit);
            return runs;
        }

        private static List<int> Code39Runs(string value, int unit)
        {
            // Expected runs of a Code 39 value: each character's nine elements ('1' wide, three units)
            // and a narrow gap, the start and stop '*' (010010100) included.
            Dictionary<char, string> elements = new Dictionary<char, string> { { '*', "010010100" }, { '1', "100100001" },
                { '/', "010100010" }, { 'A', "100001001" }, { '7', "000100101" },
                { 'Z', "011010000" }, { '4', "000110001" }, { '$', "010101000" } };
            List<int> runs = new List<int>();
            foreach (char c in value)
                foreach (char e in elements[c] + "0") runs.Add(e == '1' ? 3 * unit : unit);
            return runs;
        }

        private static Bitmap Print(CodeTypes type, string value, int width)
        {
            IPrintBarCode printer = new BarCodeFactory().CreateBarCodePrinter(type);
            printer.DisplayValue = false;
            printer.BothSideSpace = 0;
            Bitmap bitmap = new Bitmap(width, 40);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                printer.PrintBarCode(g, new Rectangle(0, 0, width, 40), value);
            }
            return bitmap;
        }

        [Fact]
        public void Code128DrawnToBitmap()
        {
            // Start B, "A", "B", "C", check value 1 ((104 + 33 + 34*2 + 35*3) % 103), stop: 68 modules.
            string pattern = "211214" + "111323" + "131123" + "131321" + "222122" + "2331112";
            using (Bitmap bitmap = Print(CodeTypes.Code128B, "ABC", 68 * 3))
            {
                List<int> expected = new List<int>();
                foreach (char c in pattern) expected.Add((c - '0') * 3);
                Assert.Equal(expected, BlackRuns(bitmap, 20));
            }
        }

        [Fact]
        public void Code39DrawsAnAlphanumericValue()
        {
            using (Bitmap bitmap = Print(CodeTypes.Code39, "ab-12", 400))
                Assert.True(BlackRuns(bitmap, 20).Count > 20, "no bars drawn");
        }

        [Fact]
        public void InvalidValueDrawsNoBars()
        {
            using (Bitmap bitmap = Print(CodeTypes.Code128C, "12A4", 200))
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, 2);
                    Assert.False(c.R < 128 && c.G < 128 && c.B < 128, "bar drawn at " + x);
                }
            }
        }

        [Fact]
        public void Code128CFindsEveryDigitPair()
        {
            // Pairs 12 and 34 and check value 82 are each found in the table: a bar is drawn, not the error text.
            using (Bitmap bitmap = Print(CodeTypes.Code128C, "1234", 400))
                Assert.NotEqual(0, BlackRuns(bitmap, 20)[0]);
        }

        [Fact]
        public void Code128CCheckValues100And101AreFound()
        {
            // (105 + 98) % 103 = 100 and (105 + 99) % 103 = 101: a bar is drawn, not the error text.
            foreach (string value in new[] { "98", "99" })
                using (Bitmap bitmap = Print(CodeTypes.Code128C, value, 400))
                    Assert.NotEqual(0, BlackRuns(bitmap, 20)[0]);
        }

        // Start, the value, check C, check K, then the stop pattern and the termination bar: 46 modules.
        [Theory]
        [InlineData("1", "101001000" + "101001000" + "101000010")] // value 1, C = 1, K = 1*2 + 1*1 = 3: the stop
        [InlineData("a", "110101000" + "110101000" + "110010110")] // "A" is 10, C = 10, K = 30 ("U"): letters
        [InlineData("+", "101110110" + "101110110" + "110100110")] // value 41, C = 41, K = 123 % 47 = 29 ("T"): 41's own pattern
        public void Code93DrawsStartValueChecksAndStop(string value, string valueAndChecks)
        {
            string modules = "101011110" + valueAndChecks + "1010111101";
            using (Bitmap bitmap = Print(CodeTypes.Code93, value, 46 * 3))
                Assert.Equal(ModuleRuns(modules, 3), BlackRuns(bitmap, 20));
        }

        [Fact]
        public void Code39DrawsTheStandardPatterns()
        {
            // "*1*": three characters of 15 units and a one-unit gap each, 48 units of 2 pixels.
            using (Bitmap bitmap = Print(CodeTypes.Code39, "1", 48 * 2))
                Assert.Equal(Code39Runs("*1*", 2), BlackRuns(bitmap, 20));
        }

        [Fact]
        public void Code39CheckCharacterHasItsStandardValue()
        {
            // "A" is 10 and "/" is 40, (10 + 40) % 43 = 7: "*A/7*", 80 units of 2 pixels.
            using (Bitmap bitmap = Print(CodeTypes.Code39Check, "A/", 80 * 2))
                Assert.Equal(Code39Runs("*A/7*", 2), BlackRuns(bitmap, 20));
        }

        [Fact]
        public void Code39CheckCharacterIsDrawn()
        {
            // (35 + 4) % 43 = 39, the check character "$": "*Z4$*", 80 units of 2 pixels.
            using (Bitmap bitmap = Print(CodeTypes.Code39Check, "Z4", 80 * 2))
                Assert.Equal(Code39Runs("*Z4$*", 2), BlackRuns(bitmap, 20));
        }

        [Fact]
        public void Code39RefusesACharacterOutsideItsSet()
        {
            // "#" has no Code 39 pattern: the error text is drawn instead of bars, nothing is thrown.
            using (Bitmap bitmap = Print(CodeTypes.Code39Check, "A#1", 200))
                Assert.Equal(new List<int> { 0, 200 }, BlackRuns(bitmap, 20));
        }
    }
}
