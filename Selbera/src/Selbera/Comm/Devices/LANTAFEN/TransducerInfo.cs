/*
 * Describes a transducer as a protobuf-net contract: transfer function, input unit, input type and
 * range, output type and range, calibration schedule, serial number and note. GetNominalOutput
 * inverts the transfer function, mapping a measured output back into the input range. PowerN
 * supplies the curve for the square and square-root cases. NextCalDate is derived from the
 * calibration date and validity days and is not serialized. The static pair encodes to bytes with
 * a Base64 copy and a CRCEntity checksum, and decodes back, giving null on a parse failure.
 */
using Selbera.Comm.Commander;
using ProtoBuf;
using System;
using System.IO;
using System.Linq;

namespace Selbera.Comm.Devices.LANTAFEN
{
    [ProtoContract]
    public class TransducerInfo
    {
        private Guid _Id;
        private String _name = String.Empty;
        /// <summary>
        /// Defaults are Linear, Other and Current with all four range bounds at zero, so a fresh
        /// instance takes the zero-span branch of GetNominalOutput.
        /// </summary>
        private FuncType functionType = FuncType.Linear;
        private int _inputUnitId;
        private String _inputUnitName;
        private InputType inputType = InputType.Other;
        private double _inputLrv = 0.0; 
        private double _inputUrv = 0.0;
        private OutputType outputUnitType = OutputType.Current;
        private double _outputLrv = 0.0;
        private double _outputUrv = 0.0;
        private DateTime _CalibrateDate;
        private int _indateDays;
        private DateTime _nextCalDate;
        private String _sn = String.Empty;
        private String _note = String.Empty;


        public TransducerInfo()
        {

        }

        /// <summary>
        /// Copies every argument into its property. Unlike TemperatureSensorInfo there is no
        /// read-only flag, and both constructors are public.
        /// </summary>
        public TransducerInfo(Guid id, String name, FuncType type, int inputUnitId, string inputUnitName,
            InputType kinputType, double kinputLrv, double kinputUrv,
            OutputType koutputType, double koutputLrv, double koutputUrv,
            DateTime calDate, int indateDays,
            String sn, String note)
        {
            this.Id = id;
            this.Name = name;
            this.FunctionType = type;
            this.InputUnitId = inputUnitId;
            this.InputUnitName = inputUnitName;
            this.InputType = kinputType;
            this.InputLRV = kinputLrv;
            this.InputURV = kinputUrv;
            this.OutputType = koutputType;
            this.OutputURV = koutputUrv;
            this.OutputLRV = koutputLrv;
            this.CalibrateDate = calDate;
            this.IndateDays = indateDays;
            this.SN = sn;
            this.Note = note;
        }


        [ProtoMember(1)]
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [ProtoMember(2)]
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// IsRequired on FunctionType, InputType and OutputType makes protobuf-net write each of
        /// them even at its default value.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public FuncType FunctionType
        {
            get { return functionType; }
            set { functionType = value; }
        }

        [ProtoMember(4)]
        public int InputUnitId
        {
            get { return _inputUnitId; }
            set { _inputUnitId = value; }
        }

        [ProtoMember(5)]
        public String InputUnitName
        {
            get { return _inputUnitName; }
            set { _inputUnitName = value; }
        }


        [ProtoMember(6, IsRequired = true)]
        public InputType InputType
        {
            get { return inputType; }
            set { inputType = value; }
        }


        [ProtoMember(7)]
        public double InputLRV
        {
            get { return _inputLrv; }
            set { _inputLrv = value; }
        }

        [ProtoMember(8)]
        public double InputURV
        {
            get { return _inputUrv; }
            set { _inputUrv = value; }
        }


        [ProtoMember(9, IsRequired = true)]
        public OutputType OutputType
        {
            get { return outputUnitType; }
            set { outputUnitType = value; }
        }


        [ProtoMember(10)]
        public double OutputLRV
        {
            get { return _outputLrv; }
            set { _outputLrv = value; }
        }


        [ProtoMember(11)]
        public double OutputURV
        {
            get { return _outputUrv; }
            set { _outputUrv = value; }
        }

        [ProtoMember(12)]
        public DateTime CalibrateDate
        {
            get { return _CalibrateDate; }
            set { _CalibrateDate = value; }
        }

        [ProtoMember(13)]
        public int IndateDays
        {
            get { return _indateDays; }
            set { _indateDays = value; }
        }

        [ProtoMember(20)]
        public String SN
        {
            get { return _sn; }
            set { _sn = value; }
        }

        [ProtoMember(21)]
        public String Note
        {
            get { return _note; }
            set { _note = value; }
        }

        /// <summary>
        /// Recomputed on every read from CalibrateDate plus IndateDays, overwriting any value given
        /// to the internal setter. AddDays throws ArgumentOutOfRangeException if the sum leaves the
        /// DateTime range.
        /// </summary>
        public DateTime NextCalDate
        {
            get
            {
                _nextCalDate = _CalibrateDate.AddDays(IndateDays);
                return _nextCalDate;
            }
            internal set { _nextCalDate = value; }
        }

        /// <summary>
        /// Maps outputValue back to the matching input value. Outputs beyond the output range are
        /// not clamped, so results extend past the input range in proportion.
        /// </summary>
        public double GetNominalOutput(double outputValue)
        {
            //Functions:  {Linear | Square | SquareRoot}
            double k = 0;
            switch (this.FunctionType)
            {
                case FuncType.Linear:
                    // A zero output span would divide by zero, so this branch returns OutputLRV,
                    // an output-side value, as the result.
                    if (OutputURV - OutputLRV == 0)
                    {
                        return OutputLRV;
                    }
                    // Linear inverse: with input 0 to 100 and output 4 to 20, an output of 12
                    // gives 0 + (12 - 4) * 100 / 16 = 50.
                    return InputLRV + (outputValue - OutputLRV) * (InputURV - InputLRV) / (OutputURV - OutputLRV);
                case FuncType.Square:
                case FuncType.SquareRoot:
                    // With a zero input span k stays 0 and the result is InputLRV.
                    if (InputURV - InputLRV != 0)
                    {
                        // For Square with input 0 to 100 and output 4 to 20, an output of 8 gives
                        // fraction 0.25 and square root 0.5, which yields 50. For SquareRoot, an
                        // output of 12 gives 0.5 squared, 0.25, which yields 25.
                        k = PowerN((outputValue - OutputLRV) / (OutputURV - OutputLRV));
                    }
                    double outputDiff = k * (InputURV - InputLRV);
                    // PowerN never returns a negative value here, so the sign comes from comparing
                    // outputValue with OutputLRV. For Square with the same ranges, an output of 0
                    // gives fraction -0.25 and a root of 0.5, and the result is -50.
                    return InputLRV + (outputValue < OutputLRV ? -outputDiff : outputDiff);
                case FuncType.None:
                    break;
            }
            // None and any unlisted function return outputValue unchanged.
            return outputValue;
        }

        /// <summary>
        /// Returns the square root of |x| for Square and x squared for SquareRoot, matching
        /// GetNominalOutput's mapping from output back to input. None, Linear and any other value
        /// pass x through unchanged.
        /// </summary>
        protected double PowerN(double x)
        {
            switch (this.FunctionType)
            {
                case FuncType.None:
                    return x;
                case FuncType.Linear:
                    return x;
                case FuncType.SquareRoot:
                    return x * x;
                case FuncType.Square:
                    return Math.Sqrt(Math.Abs(x));
            }
            return x;
        }


        /// <summary>
        /// A null array throws from the MemoryStream constructor, and a parse exception is
        /// swallowed and yields null; the stream is closed on both paths.
        /// </summary>
        public static TransducerInfo DeserializeTransducerInfo(byte[] data)
        {
            TransducerInfo result = null;
            Stream stream = new MemoryStream(data);
            Type t = typeof(TransducerInfo);
            if (t != null)
            {
                try
                {
                    result = ProtoBuf.Serializer.Deserialize(t, stream) as TransducerInfo;
                }
                catch (Exception)
                {
                }

            }
            stream.Close(); stream.Dispose();
            return result;
        }

        public static byte[] SerializeTransducerInfo(TransducerInfo sensorInfo, out string dataStr, out ushort crc)
        {
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize<TransducerInfo>(ms, sensorInfo);
            ms.Position = 0;
            byte[] data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);
            dataStr = Convert.ToBase64String(data);
            CRCEntity crcCal = new CRCEntity(CRCCoding.XOR);
            // The checksum covers exactly the returned bytes, and dataStr is their Base64 form.
            crc = (ushort)crcCal.Sum(data);
            ms.Close(); ms.Dispose();
            return data;
        }
    }
}
