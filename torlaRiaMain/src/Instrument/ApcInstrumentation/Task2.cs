/*
 * Decodes one APC2 task from a fixed-size binary record and exposes it as read-only values.
 * FromBytes checks the length and reads the 132-byte header into the public properties. It then
 * calls ReadPhase twice, first for the as-found block and then for the as-left block, each filling
 * a private Phase object. The AsFound and AsLeft properties read through those two objects. The
 * two Get...CalibrationData methods turn one cycle of a phase's reading cube into one
 * ProcessCalibrationData per point. Fields are read in a fixed order at fixed offsets, so the read
 * sequence must match the record layout byte for byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace torlaRia.Main.Instrument.ApcInstrumentation
{
    /// <summary>
    /// One calibration point of an APC2 task cycle: the standard, the reading and (tapping tasks) the reading
    /// before tapping, up and down.
    /// </summary>
    public class ProcessCalibrationData
    {
        /// <summary>
        /// These are filled from single-precision floats in the record, so they carry only float
        /// precision.
        /// </summary>
        public double StandardValueUp;
        public double ReadingValueUp;
        public double ReadingValueNoTappedUp;
        public double StandardValueDown;
        public double ReadingValueDown;
        public double ReadingValueNoTappedDown;
    }

    /// <summary>
    /// One cycle of a pressure switch task: set and reset points with the contact type of each.
    /// </summary>
    public class PressureSwitchCalibrationData
    {
        public SwitchState SwitchTypeI;
        public SwitchState SwitchTypeII;
        public double SwitchValueI;
        public double SwitchValueII;
    }

    /// <summary>
    /// APC2 任务 (read from the record of an OTASKFILE telegram, little-endian, packed):
    /// name (16 ASCII), PForm, Status, IsTapped, XmittransferFuncion, STActionType, ResolutionBit, Cycles,
    /// CalibrationPointNum (bytes), twelve floats (input low/high, output low/high, range error, read error,
    /// FS percent, resolution, switch set point, dead band min/max, tolerance), input and output unit (8 ASCII
    /// each), the points (11 floats), then the as-found and the as-left block (see ReadPhase).
    /// </summary>
    public class Task2
    {
        /// <summary>
        /// These two constants fix the array sizes in the record, which always has room for 11
        /// points and 3 cycles, whatever the task uses.
        /// </summary>
        public const int MaxPoints = 11;
        public const int MaxCycles = 3;
        /// <summary>
        /// 8 bytes of phase header, 8 of time and 8 of temperature and humidity, then 3*11*6 floats
        /// of 4 bytes (792) and three 12-byte switch records (36), which totals 852.
        /// </summary>
        public const int PhaseLength = 8 + 8 + 8 + MaxCycles * MaxPoints * 6 * 4 + MaxCycles * 12;
        /// <summary>
        /// The header is 16 name bytes, 8 single bytes, 12 floats (48), two 8-byte units and 11
        /// point floats (44), which makes 132. With two phases this gives 132 + 2*852 = 1836 bytes.
        /// </summary>
        public const int RecordLength = 132 + 2 * PhaseLength;

        /// <summary>
        /// The shape of one measurement block. asFound and asLeft both use it, and ReadPhase fills
        /// them the same way.
        /// </summary>
        private class Phase
        {
            public TaskProcessMode ProcessMode;
            public TaskProcessDirection Direction;
            public int Cycles, CalPointCount, StandarBit, CouloMBitNum, CouloSBitNum;
            public DateTime Time;
            public double Temperature, Humidity;
            /// <summary>
            /// Indexed [cycle, point, k], where k runs standard, reading, untapped reading for the
            /// up stroke, then the same three for the down stroke. CalibrationData relies on this
            /// order.
            /// </summary>
            public float[,,] Readings = new float[MaxCycles, MaxPoints, 6];
            /// <summary>
            /// ReadPhase appends one entry per cycle slot, three in all, even for cycles not done.
            /// </summary>
            public List<PressureSwitchCalibrationData> Switches = new List<PressureSwitchCalibrationData>();
        }

        private Phase asFound = new Phase(), asLeft = new Phase();

        public string TaskName { get; private set; }
        public PressureForm PForm { get; private set; }
        public TaskDoingStatus Status { get; private set; }
        public bool IsTapped { get; private set; }
        public int XmittransferFuncion { get; private set; }
        public int STActionType { get; private set; }
        public int ResolutionBit { get; private set; }
        public int Cycles { get; private set; }
        public int CalibrationPointNum { get; private set; }
        public double InputingLow { get; private set; }
        public double InputingHigh { get; private set; }
        public double OutputingLow { get; private set; }
        public double OutputingHigh { get; private set; }
        public double RangeErrorValue { get; private set; }
        public double ReadErrorValue { get; private set; }
        public double FSPercent { get; private set; }
        public double Resolution { get; private set; }
        public double STSetpoint { get; private set; }
        public double STDeadbandMin { get; private set; }
        public double STDeadbandMax { get; private set; }
        public double STTolerance { get; private set; }
        public string InputingUnit { get; private set; }
        public string OutputingUnit { get; private set; }
        /// <summary>
        /// This array always has MaxPoints entries after FromBytes. Entries past
        /// CalibrationPointNum hold whatever the record stored.
        /// </summary>
        public double[] CalibrationPointValue { get; private set; }

        public TaskProcessMode AsFoundProcessMode { get { return asFound.ProcessMode; } }
        public TaskProcessMode AsLeftProcessMode { get { return asLeft.ProcessMode; } }
        public TaskProcessDirection AsFoundDirection { get { return asFound.Direction; } }
        public TaskProcessDirection AsLeftDirection { get { return asLeft.Direction; } }
        /// <summary>Complete cycles done.</summary>
        public int AsFoundCycles { get { return asFound.Cycles; } }
        public int AsLeftCycles { get { return asLeft.Cycles; } }
        /// <summary>Points done in the cycle under way.</summary>
        public int AsFoundCalPointCount { get { return asFound.CalPointCount; } }
        public int AsLeftCalPointCount { get { return asLeft.CalPointCount; } }
        public int AsFoundStandarBit { get { return asFound.StandarBit; } }
        public int AsLeftStandarBit { get { return asLeft.StandarBit; } }
        public int AsFoundCouloMBitNum { get { return asFound.CouloMBitNum; } }
        public int AsLeftCouloMBitNum { get { return asLeft.CouloMBitNum; } }
        public int AsFoundCouloSBitNum { get { return asFound.CouloSBitNum; } }
        public int AsLeftCouloSBitNum { get { return asLeft.CouloSBitNum; } }
        public DateTime AsFoundTime { get { return asFound.Time; } }
        public DateTime AsLeftTime { get { return asLeft.Time; } }
        public double AsFoundTemperature { get { return asFound.Temperature; } }
        public double AsLeftTemperature { get { return asLeft.Temperature; } }
        public double AsFoundHumidity { get { return asFound.Humidity; } }
        public double AsLeftHumidity { get { return asLeft.Humidity; } }
        public List<PressureSwitchCalibrationData> AsFoundPressureSwitchCalData { get { return asFound.Switches; } }
        public List<PressureSwitchCalibrationData> AsLeftPressureSwitchCalData { get { return asLeft.Switches; } }

        public List<ProcessCalibrationData> GetAsFoundCalibrationData(int points, int cycle)
        {
            return CalibrationData(asFound, points, cycle);
        }

        public List<ProcessCalibrationData> GetAsLeftCalibrationData(int points, int cycle)
        {
            return CalibrationData(asLeft, points, cycle);
        }

        /// <summary>
        /// Returns at most MaxPoints entries for one cycle. A points value of zero or less gives an
        /// empty list. cycle is a zero-based array index and must be 0 to 2, or the access throws
        /// IndexOutOfRangeException. For example, points 5 and cycle 1 reads r[1, 0..4, 0..5].
        /// </summary>
        private static List<ProcessCalibrationData> CalibrationData(Phase phase, int points, int cycle)
        {
            List<ProcessCalibrationData> list = new List<ProcessCalibrationData>();
            for (int i = 0; i < points && i < MaxPoints; i++)
            {
                float[,,] r = phase.Readings;
                list.Add(new ProcessCalibrationData
                {
                    StandardValueUp = r[cycle, i, 0], ReadingValueUp = r[cycle, i, 1], ReadingValueNoTappedUp = r[cycle, i, 2],
                    StandardValueDown = r[cycle, i, 3], ReadingValueDown = r[cycle, i, 4], ReadingValueNoTappedDown = r[cycle, i, 5],
                });
            }
            return list;
        }

        /// <summary>
        /// Consumes exactly length bytes even when the text is shorter, so later offsets stay
        /// fixed. Trailing NUL padding is cut, so five characters followed by 11 zero bytes come
        /// back as five characters.
        /// </summary>
        private static string Ascii(BinaryReader reader, int length)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(length)).TrimEnd('\0');
        }

        /// <summary>
        /// Builds the task from its record; a record shorter than RecordLength throws.
        /// </summary>
        public static Task2 FromBytes(byte[] record)
        {
            // Null or short input throws before any read. A longer record is accepted, and its
            // extra bytes are ignored.
            if (record == null || record.Length < RecordLength)
                throw new InvalidDataException("Short task record");
            // BinaryReader reads multi-byte values little-endian, which matches the record.
            BinaryReader reader = new BinaryReader(new MemoryStream(record));
            Task2 t = new Task2();
            t.TaskName = Ascii(reader, 16);
            // A byte that matches no enum member is still cast and kept as an unnamed value.
            t.PForm = (PressureForm)reader.ReadByte();
            t.Status = (TaskDoingStatus)reader.ReadByte();
            t.IsTapped = reader.ReadByte() != 0;
            t.XmittransferFuncion = reader.ReadByte();
            t.STActionType = reader.ReadByte();
            t.ResolutionBit = reader.ReadByte();
            t.Cycles = reader.ReadByte();
            // Clamped to MaxPoints, so a stored 15 becomes 11. Cycles is not clamped.
            t.CalibrationPointNum = Math.Min((int)reader.ReadByte(), MaxPoints);
            t.InputingLow = reader.ReadSingle();
            t.InputingHigh = reader.ReadSingle();
            t.OutputingLow = reader.ReadSingle();
            t.OutputingHigh = reader.ReadSingle();
            t.RangeErrorValue = reader.ReadSingle();
            t.ReadErrorValue = reader.ReadSingle();
            t.FSPercent = reader.ReadSingle();
            t.Resolution = reader.ReadSingle();
            t.STSetpoint = reader.ReadSingle();
            t.STDeadbandMin = reader.ReadSingle();
            t.STDeadbandMax = reader.ReadSingle();
            t.STTolerance = reader.ReadSingle();
            t.InputingUnit = Ascii(reader, 8);
            t.OutputingUnit = Ascii(reader, 8);
            // All 11 point floats are read whatever CalibrationPointNum holds, so the phases
            // always start at offset 132.
            t.CalibrationPointValue = new double[MaxPoints];
            for (int i = 0; i < MaxPoints; i++)
                t.CalibrationPointValue[i] = reader.ReadSingle();
            // The as-found block comes before the as-left block in the record, so these calls must
            // stay in this order.
            ReadPhase(reader, t.asFound);
            ReadPhase(reader, t.asLeft);
            return t;
        }

        /// <summary>
        /// A phase: process mode, direction, cycles, points of the open cycle, standard decimals, the two
        /// electrical decimals, a pad byte; the time (year u16, month, day, hour, minute, second, pad);
        /// temperature and humidity (floats); per cycle and point six floats (standard, reading, untapped
        /// reading, up then down); per cycle a switch record (type I, type II, two pad bytes, values I and II).
        /// </summary>
        private static void ReadPhase(BinaryReader reader, Phase p)
        {
            p.ProcessMode = (TaskProcessMode)reader.ReadByte();
            p.Direction = (TaskProcessDirection)reader.ReadByte();
            p.Cycles = reader.ReadByte();
            p.CalPointCount = reader.ReadByte();
            p.StandarBit = reader.ReadByte();
            p.CouloMBitNum = reader.ReadByte();
            p.CouloSBitNum = reader.ReadByte();
            // This pad byte keeps the time block at offset 8 within the phase.
            reader.ReadByte();
            int year = reader.ReadUInt16();
            int month = reader.ReadByte(), day = reader.ReadByte(), hour = reader.ReadByte(), minute = reader.ReadByte(), second = reader.ReadByte();
            reader.ReadByte();
            // A year of 0 marks an unset time and becomes DateTime.MinValue. With any other year,
            // an out-of-range month, day, hour, minute or second makes the DateTime constructor
            // throw ArgumentOutOfRangeException.
            p.Time = year == 0 ? DateTime.MinValue : new DateTime(year, month, day, hour, minute, second);
            p.Temperature = reader.ReadSingle();
            p.Humidity = reader.ReadSingle();
            // Every cycle and point slot is read, even unused ones, so the switch records start at
            // offset 24 + 792 = 816 within the phase.
            for (int c = 0; c < MaxCycles; c++)
                for (int i = 0; i < MaxPoints; i++)
                    for (int k = 0; k < 6; k++)
                        p.Readings[c, i, k] = reader.ReadSingle();
            for (int c = 0; c < MaxCycles; c++)
            {
                PressureSwitchCalibrationData s = new PressureSwitchCalibrationData();
                s.SwitchTypeI = (SwitchState)reader.ReadByte();
                s.SwitchTypeII = (SwitchState)reader.ReadByte();
                // These two pad bytes sit between the contact types and the two float values.
                reader.ReadUInt16();
                s.SwitchValueI = reader.ReadSingle();
                s.SwitchValueII = reader.ReadSingle();
                p.Switches.Add(s);
            }
        }
    }
}
