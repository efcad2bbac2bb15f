/*
 * Mutable record of one calibration result: the channel it applies to, whether the box is
 * embedded, its role type, whether it is in effect, when it was taken and the offset value. Each
 * value is exposed through a get/set property that does no checks.
 */
using System;

namespace Selbera.Comm.Data.LANTAFEN
{
    public class CJCCalibrationData
    {
        private CalChannelMode _CurrentChannel;
        private bool _IsEmbeddedBox;
        private RoleType _DataType;
        private bool _IsEffective;
        private DateTime _CalibrationDateTime;
        private double _OffSet;

        public CalChannelMode CurrentChannel { get => _CurrentChannel; set => _CurrentChannel = value; }

        public bool IsEmbeddedBox { get => _IsEmbeddedBox; set => _IsEmbeddedBox = value; }

        public RoleType DataType { get => _DataType; set => _DataType = value; }

        public bool IsEffective { get => _IsEffective; set => _IsEffective = value; }

        public DateTime CalibrationDateTime { get => _CalibrationDateTime; set => _CalibrationDateTime = value; }

        public double OffSet { get => _OffSet; set => _OffSet = value; }
    }
}
