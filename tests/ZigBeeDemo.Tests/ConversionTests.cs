using ZigBeeDemo;
using Xunit;

namespace ZigBeeDemo.Tests
{
    /// <summary>
    /// The digits a reading is shown with (DataConvert.GetDigit: five digits of the range in the shown unit),
    /// across the unit spellings the gauges send and the labels shown, and for units that do not convert.
    /// </summary>
    public class ConversionTests
    {
        [Fact]
        public void DigitsFollowTheRangeInTheShownUnit()
        {
            PressureRange range = new PressureRange() { Down = 0, Up = 400, Unit = "kPa" };
            Assert.Equal(2, DataConvert.GetDigit(range, "kPa", 5));
            Assert.Equal(3, DataConvert.GetDigit(range, "psi", 5));
            Assert.Equal(4, DataConvert.GetDigit(range, "MPa", 5));
            // 400 kPa is 40789 mmH2O: five integer digits leave no decimals. The gauge's code ("H2O") and the
            // label ("mmH2O") name the same unit.
            Assert.Equal(0, DataConvert.GetDigit(range, "mmH2O", 5));
            Assert.Equal(2, DataConvert.GetDigit(new PressureRange() { Down = 0, Up = 400, Unit = "H2O" }, "mmH2O", 5));
            // A custom unit does not convert: the range's own digits are kept.
            Assert.Equal(2, DataConvert.GetDigit(range, "CUSTOM", 5));
        }
    }
}
