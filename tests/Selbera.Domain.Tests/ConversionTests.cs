/*
 * Pins down the conversion behaviour the device libraries rely on. Pressure and temperature values
 * convert through ToUnit and UnitConverter, and unit codes and names parse to shared unit
 * instances. DataConverter reads and writes frame bytes big-endian unless asked otherwise. Number
 * text is written and parsed with a period whatever the thread culture. The culture test restores
 * the saved culture in finally so later code on the thread is unaffected.
 */
using System;
using System.Globalization;
using System.Threading;
using Selbera.Comm.Data.Common;
using Selbera.Domain;
using Selbera.Domain.DataProcessing;
using Selbera.Domain.Electricity;
using Selbera.Domain.Mechanics;
using Selbera.Domain.Thermology;
using Xunit;

namespace Selbera.Domain.Tests
{
    /// <summary>
    /// The conversion rules the device libraries rest on: pressure and temperature units, unit codes,
    /// the byte order of the binary frames and the invariant number text.
    /// </summary>
    public class ConversionTests
    {
        [Fact]
        public void PressureConvertsBetweenUnitsAndCodesNameTheUnits()
        {
            // Worked values: 1 bar is 100 kPa, 100 kPa is about 14.503774 psi, and 101.325 kPa is
            // 760 mmHg. The last argument is the number of decimal places compared.
            Assert.Equal(100.0, new Pressure(1, PressureUnit.bar).ToUnit(PressureUnit.kPa).Value, 9);
            Assert.Equal(14.503774, new Pressure(100, PressureUnit.kPa).ToUnit(PressureUnit.psi).Value, 5);
            Assert.Equal(760.0, new Pressure(101.325, PressureUnit.kPa).ToUnit(PressureUnit.mmHg).Value, 2);
            // A range converts both bounds, so -1..2 bar becomes -0.1..0.2 MPa.
            PressureRange range = new PressureRange(-1, 2, PressureUnit.bar).ToUnit(PressureUnit.MPa);
            Assert.Equal(-0.1, range.LowerValue, 9);
            Assert.Equal(0.2, range.UpperValue, 9);
            // Comparison works across units: 1 bar is 100 kPa, which exceeds 99 kPa.
            Assert.True(new Pressure(1, PressureUnit.bar) > new Pressure(99, PressureUnit.kPa));

            // The instruments send unit codes; the holders restrict parsing to their own kind. Parsing finds
            // the units of holders no code has touched yet (no test uses the resistance or percent holders).
            Assert.Equal(1284, Unit.Parse("kΩ").ID);
            Assert.Equal(1342, Unit.Parse("%").ID);
            // Parse accepts a code either as an int or as digit text and returns the very instance
            // held by the unit class, hence Assert.Same.
            Assert.Same(PressureUnit.kPa, Unit.Parse(1133));
            Assert.Same(PressureUnit.kPa, Unit.Parse("1133"));
            Assert.Same(TemperatureUnit.C, Unit.Parse(1001));
            Assert.Same(CurrentUnit.mA, Unit.Parse("mA"));
            Assert.Same(VoltageUnit.mV, Unit.Parse("mV"));
            // A code nothing matches gives the shared unknown unit instead of throwing.
            Assert.Same(Unit.unknown, Unit.Parse(4711));
            Assert.False(PressureUnit.IsUnit("mA"));
            Assert.Same(PressureUnit.kg_cm2, PressureUnit.Parse("kgf/cm2"));
            Assert.Throws<InvalidOperationException>(() => new Pressure(1, PressureUnit.kPa).ToUnit(TemperatureUnit.C));
        }

        [Fact]
        public void TemperatureConvertsBetweenScales()
        {
            // Worked values: 100 °C is 212 °F and 80 in unit Re; 32 °F is 0 °C, hence 273.15 K;
            // -40 is equal in C and F; 0 °C is 491.67 in unit R.
            Assert.Equal(212.0, new Temperature(100, TemperatureUnit.C).ToUnit(TemperatureUnit.F).Value, 9);
            Assert.Equal(273.15, new Temperature(32, TemperatureUnit.F).ToUnit(TemperatureUnit.K).Value, 9);
            Assert.Equal(80.0, new Temperature(100, TemperatureUnit.C).ToUnit(TemperatureUnit.Re).Value, 9);
            Assert.Equal(-40.0, UnitConverter.Transfer(-40, TemperatureUnit.C, TemperatureUnit.F), 9);
            Assert.Equal(491.67, new Temperature(0, TemperatureUnit.C).ToUnit(TemperatureUnit.R).Value, 9);
        }

        [Fact]
        public void FramesAreBigEndianUnlessLittleEndianIsAsked()
        {
            byte[] frame = { 0xAA, 0x41, 0x20, 0x00, 0x00, 0x12, 0x34 };
            // Bytes 1 to 4 read big-endian form the single 10.0f, and the overload with no flag
            // reads them the same way.
            Assert.Equal(10.0f, DataConverter.ToSingle(frame, 1, false));
            Assert.Equal(10.0f, DataConverter.ToSingle(frame, 1));
            Assert.Equal((ushort)0x1234, DataConverter.ToUInt16(frame, 5, false));
            // At offset 5, the bytes 0x12 0x34 give 0x1234 big-endian and 0x3412 little-endian;
            // GetBytes mirrors this when writing.
            Assert.Equal((ushort)0x3412, DataConverter.ToUInt16(frame, 5, true));
            Assert.Equal(new byte[] { 0x41, 0x20, 0x00, 0x00 }, DataConverter.GetBytes(10.0f, false));
            Assert.Equal(new byte[] { 0x00, 0x00, 0x20, 0x41 }, DataConverter.GetBytes(10.0f, true));
            Assert.Equal(new byte[] { 0xFF, 0xFE }, DataConverter.GetBytes((short)-2, false));
            // ByteReverse takes 3 bytes from offset 4 (0x00, 0x12, 0x34) and returns them in
            // reverse order.
            Assert.Equal(new byte[] { 0x34, 0x12, 0x00 }, DataConverter.ByteReverse(frame, 4, 3));
        }

        [Fact]
        public void NumberTextIsInvariantAndVersionsAreRead()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE writes a decimal comma, so a period in the results shows that formatting
                // and parsing ignore the thread culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal("1.5", DataConverter.DoubleToICString(1.5));
                Assert.Equal("0.13", DataConverter.DoubleToICString(0.125, 2));
                double value;
                Assert.True(iAnalyzer.ICStringToDouble("-12.5", out value));
                Assert.Equal(-12.5, value);
                // Empty text fails to parse, non-numeric text gives 0 from ICStringToInt32, and
                // GetIntValue falls back to the supplied default.
                Assert.False(iAnalyzer.ICStringToDouble("", out value));
                Assert.Equal(0, DataConverter.ICStringToInt32("x"));
                Assert.Equal(-1, iAnalyzer.GetIntValue("busy", -1));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }

            iVersion v = iAnalyzer.CSTVersionToiVersion("HPC-LLP V1.2.30");
            Assert.Equal("HPC-LLP", v.Prefix);
            Assert.Equal(1, v.MajorVersion);
            Assert.Equal(2, v.MinorVersion);
            Assert.Equal(30, v.BuildNumber);
            Assert.Equal("CPU-BOARD", iAnalyzer.CSTVersionToiVersion("CPU-BOARD").Prefix);
            // Versions order by their numbers, not by the prefix.
            Assert.True(iAnalyzer.CSTVersionToiVersion("PGC-HOST V0.0.4.10") <= new iVersion("PGC-HOST", 0, 0, 4, 10));
            Assert.True(new iVersion("A", 0, 1, 0, 0) > new iVersion("B", 0, 0, 4, 10));
            Assert.False(new iVersion("A", 1, 2, 3, 4) < new iVersion("A", 1, 2, 3, 4));
        }
    }
}
