using ZigBeeDemo;
using Xunit;

namespace ZigBeeDemo.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void GetDigitKeepsFiveDigitsOfTheRangeInTheShownUnit()
        {
            PressureRange range = new PressureRange() { Down = 0, Up = 400, Unit = "kPa" };
            Assert.Equal(2, DataConvert.GetDigit(range, "kPa", 5));
            Assert.Equal(3, DataConvert.GetDigit(range, "psi", 5));
        }
    }
}
