/*
 * Tests the static AlviriaFormat helpers with xUnit, where each InlineData row feeds one input to
 * one call along with the number or text it must give back. Parsed numbers are compared to nine
 * decimal places and formatted text must match exactly.
 */
using System;
using Xunit;

namespace VariableResistorDesign
{
    public class AlviriaFormatTests
    {
        [Theory]
        [InlineData("4.7k", 4700.0)]
        [InlineData("500u", 0.0005)]
        [InlineData("2.2M", 2200000.0)]
        [InlineData("10", 10.0)]            // no prefix
        [InlineData("", 42.0)]              // no number, so the default
        [InlineData("xyz", 42.0)]           // no number and no prefix we know
        public void EngineeringToDoubleReadsPrefixesOrGivesDefault(string inStr, double expected)
        {
            // Comparing to nine decimal places lets 500u pass as 0.0005 even though the parsed
            // product may be off in its last binary digits.
            Assert.Equal(expected, AlviriaFormat.EngineeringToDouble(inStr, 42.0), 9);
        }

        [Theory]
        [InlineData(1234.5678, 3, "1235")]
        [InlineData(0.00012345, 3, "0.000123")]
        [InlineData(0.0, 3, "0")]
        [InlineData(double.NaN, 3, "NaN")]
        public void Num2StringNiceDoubleKeepsSigDigits(double x, int sigDigits, string expected)
        {
            // This overload leaves the prefix bounds at their defaults, so 1234.5678 comes back as
            // plain 1235 with no prefix.
            Assert.Equal(expected, AlviriaFormat.Num2StringNiceDouble(x, sigDigits));
        }

        [Theory]
        [InlineData(4700000.0, 2, 1e6, 1e-6, "4.7M")]       // fewer than three sig digits reformats the mantissa
        [InlineData(0.00012345, 4, 1e3, 1e-3, "123.5u")]
        public void Num2StringNiceDoubleUsesPrefixPastBounds(double x, int sigDigits, double large, double small, string expected)
        {
            Assert.Equal(expected, AlviriaFormat.Num2StringNiceDouble(x, sigDigits, large, small));
        }

        [Theory]
        [InlineData(0.0, 4, "0.00")]
        [InlineData(1234567.0, 4, "1234567.")]      // no room for a decimal
        [InlineData(123.456, 7, "123.456")]
        [InlineData(3.14159, 4, "3.14")]
        [InlineData(-0.5, 4, "-0.5")]
        [InlineData(-1.25, 7, "-1.25")]
        [InlineData(5.999, 4, "6")]                 // the fraction rounds up to one and carries
        [InlineData(-0.999, 4, "-1")]
        [InlineData(3e9, 12, "3000000000")]         // beyond an int
        public void Num2StringFixedWidthFillsWidth(double num, int nCharWidth, string expected)
        {
            // The expected text is never padded: the width only caps the length, so 3.14159 in
            // four characters gives 3.14.
            Assert.Equal(expected, AlviriaFormat.Num2StringFixedWidth(num, nCharWidth));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(13)]
        public void Num2StringFixedWidthRejectsWidthOutside2To12(int nCharWidth)
        {
            // Assert.Throws accepts only the exact Exception type, so a subclass thrown for widths
            // 1 or 13 would fail the test.
            Assert.Throws<Exception>(() => AlviriaFormat.Num2StringFixedWidth(1.5, nCharWidth));
        }

        [Theory]
        [InlineData(4700.0, "4.70k")]
        [InlineData(0.000123, "123u")]
        [InlineData(-0.0022, "-2.20m")]
        [InlineData(0.0, "0.00")]
        public void EngFormatWritesSIPrefix(double x, string expected)
        {
            Assert.Equal(expected, AlviriaFormat.EngFormat(x));
        }

        [Fact]
        public void EngFormatAddsUnitAndKeepsPrefixRange()
        {
            Assert.Equal("4.700kΩ", AlviriaFormat.EngFormat(4700.0, 4, "Ω"));
            // The prefix range tops out at 3, so the largest prefix allowed is k and 1234567 stays
            // in kilo as 1235k instead of 1.23M.
            Assert.Equal("1235kHz", AlviriaFormat.EngFormat(1234567.0, 3, "Hz", -24, 3));
            // A precision of two is expected to throw here, unlike in Num2StringNiceDouble.
            Assert.Throws<Exception>(() => AlviriaFormat.EngFormat(4700.0, 2));
        }
    }
}
