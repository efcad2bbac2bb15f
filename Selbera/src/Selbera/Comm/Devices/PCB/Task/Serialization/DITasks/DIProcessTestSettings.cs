/*
 * Extends DITestInfo with the settings of a process test: mode, repeats, dwell time, reading count
 * and interval, and up to four lists of test points. The tags jump from 5 to 11, leaving a gap
 * between the scalar settings and the point lists.
 */
using System.Collections.Generic;
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITasks
{
    [ProtoContract]//序列化属性
    public class DIProcessTestSettings : DITestInfo
    {
        private ProcessMode _ProcessMode = ProcessMode.NUpNDown;
        /// <summary>
        /// IsRequired makes the mode go on the wire even when it equals the NUpNDown default.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public ProcessMode ProcessMode
        {
            get { return _ProcessMode; }
            set { _ProcessMode = value; }
        }  

         private ushort _repeats = 1;
        /// <summary>
        /// 重复次数重复测试的次数
        /// </summary>
        [ProtoMember(2)]
        public ushort Repeats
        {
            get { return _repeats; }
            set { _repeats = value; }
        }

        /// <summary>
        /// Dwell and interval times are whole seconds held in ushort, so they range from 0 to
        /// 65535.
        /// </summary>
        private ushort _dwellTimeSeconds;
        [ProtoMember(3)]
        public ushort DwellTimeSeconds
        {
            get { return _dwellTimeSeconds; }
            set { _dwellTimeSeconds = value; }
        }

        private ushort _readingTimes = 1; 
        /// <summary>
        /// 读数次数每个调准点读取数值完成后读数次数的读数总和每个调准点执行的次数。
        /// </summary>
        [ProtoMember(4)]
        public ushort ReadingTimes
        {
            get { return _readingTimes; }
            set { _readingTimes = value; }
        }

        private ushort _readingIntervalSeconds;
        [ProtoMember(5)]
        public ushort ReadingIntervalSeconds
        {
            get { return _readingIntervalSeconds; }
            set { _readingIntervalSeconds = value; }
        }

        /// <summary>
        /// Each list can hold DIResultPoint objects, since DIPoint declares that subtype. Each list
        /// starts null, and a list sent empty may read back as null, so readers should check for
        /// null.
        /// </summary>
        private List<DIPoint> _FirstTestPoints;
        [ProtoMember(11)]
        public List<DIPoint> FirstTestPoints
        {
            get { return _FirstTestPoints; }
            set { _FirstTestPoints = value; }
        }

        private List<DIPoint> _SecondTestPoints;
        [ProtoMember(12)]
        public List<DIPoint> SecondTestPoints
        {
            get { return _SecondTestPoints; }
            set { _SecondTestPoints = value; }
        }

        private List<DIPoint> _ThirdTestPoints;
        [ProtoMember(13)]
        public List<DIPoint> ThirdTestPoints
        {
            get { return _ThirdTestPoints; }
            set { _ThirdTestPoints = value; }
        }

        private List<DIPoint> _FourthTestPoints;
        [ProtoMember(14)]
        public List<DIPoint> FourthTestPoints
        {
            get { return _FourthTestPoints; }
            set { _FourthTestPoints = value; }
        }
    }
}
