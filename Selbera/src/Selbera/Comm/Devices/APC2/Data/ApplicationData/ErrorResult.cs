/*
 * Holds the outcome of one error check on a segment: the segment error record, lower and upper
 * tolerance bounds, the ideal value, the absolute and real errors with their units, and a
 * deviation figure. The constructor fixes all values, and afterwards only the tolerance bounds and
 * RealError can be changed. The text properties are rebuilt on every read, so setting RealError
 * changes RealErrorText at once. IsOver turns the deviation into an over-limit flag.
 */
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Range;
using Selbera.Comm.Devices.APC2.Task.Serialization.Error;
using Selbera.Comm.Devices.APC2.Task.Serialization.Tolerance;
using Selbera.Comm.Devices.APC2.Task.AMFlow;

namespace Selbera.Comm.Devices.APC2.Data.ApplicationData
{
    public class ErrorResult
    {
        private DISegmentError _segmentError;

        public DISegmentError SegmentError
        {
            get { return _segmentError; }
        }

        private double _toleranceLower;

        public double ToleranceLower
        {
            get { return _toleranceLower; }
            set { _toleranceLower = value; }
        }

        private double _toleranceUpper;

        public double ToleranceUpper
        {
            get { return _toleranceUpper; }
            set { _toleranceUpper = value; }
        }

        /// <summary>
        /// Reads through to the tolerance of SegmentError, so it needs a non-null segment error; a
        /// null one throws NullReferenceException.
        /// </summary>
        public string ToleranceText
        {
            get { return SegmentError.Tolerace.GetToleranceStr(); }
        }

        private TValue _idealValue;

        public TValue IdealValue
        {
            get { return _idealValue; }
        }

        private TValue _absoluteError;

        public TValue AbsoluteError
        {
            get { return _absoluteError; }
        }

        private DIUnit _absoluteErrorUnit;

        public DIUnit AbsoluteErrorUnit
        {
            get { return _absoluteErrorUnit; }
        }

        public string AbsoluteErrorText
        {
            get
            {
                // Narrows AbsoluteError to float and formats it with its own decimal count, then
                // appends the unit name with no space between them.
                return string.Format("{0}{1}", TextConverter.Format((float)AbsoluteError, AbsoluteError.Decimals, false), AbsoluteErrorUnit.Name);
            }
        }

        public string AbsoluteErrorTextWithoutUnit
        {
            get {
                return TextConverter.Format((float)AbsoluteError, AbsoluteError.Decimals, false);
            }
        }

        private TValue _realError;

        public TValue RealError
        {
            get { return _realError; }
            set { _realError = value; }
        }

        private DIUnit _realErrorUnit;

        public DIUnit RealErrorUnit
        {
            get { return _realErrorUnit; }
        }

        private double _errorDeviation;

        public double ErrorDeviation
        {
            get { return _errorDeviation; }
        }

        public string RealErrorText
        {
            get
            {
                // Unlike the absolute error, the real error is converted to double and goes
                // through the two-argument Format overload, then the unit name is appended
                // directly.
                return string.Format("{0}{1}", TextConverter.Format((double)RealError, RealError.Decimals), RealErrorUnit.Name);
            }
        } 

        public string RealErrorTextWithoutUnit
        {
            get
            {
                return TextConverter.Format((double)RealError, RealError.Decimals);
            }
        }

        public bool IsOver
        {
            get
            {
                // True only for a real number outside the closed range 0 to 1. For example, 1.2 or
                // -0.1 gives true, while 0, 0.5 and 1 give false. NaN gives false because the NaN
                // test runs first.
                return !double.IsNaN(ErrorDeviation) && (!(ErrorDeviation >= 0) || !(ErrorDeviation <= 1)) ? true : false;
            }
        }

        public ErrorResult(DISegmentError tolerance, double toleranceLow, double toleranceUp,
            TValue idealValue, TValue absoluteError, DIUnit absoluteErrorUnit,
            TValue realError, DIUnit realErrorUnit, double errorDeviation)
        {
            // The parameter named tolerance is the segment error record; the numeric bounds come
            // from toleranceLow and toleranceUp.
            _segmentError = tolerance;
            _toleranceLower = toleranceLow;
            _toleranceUpper = toleranceUp;
            _idealValue = idealValue;
            _absoluteError = absoluteError;
            _absoluteErrorUnit = absoluteErrorUnit;
            _realError = realError;
            _realErrorUnit = realErrorUnit;
            _errorDeviation = errorDeviation;
        }
    }
}
