namespace Selbera.Comm.Devices.PCB.Data.AirValveTool
{
    /// <summary>
    /// Values 1 to 6 address one valve position, 7 addresses all positions at once; there is no 0.
    /// </summary>
    public enum Location
    {
        /// <summary>
        /// 风阀位置1
        /// </summary>
        one = 1,
        /// <summary>
        /// 风阀位置2
        /// </summary>
        two = 2,
        /// <summary>
        /// 风阀位置3
        /// </summary>
        three = 3,
        /// <summary>
        /// 风阀位置4
        /// </summary>
        four = 4,
        /// <summary>
        /// 风阀位置5
        /// </summary>
        five = 5,
        /// <summary>
        /// 风阀位置6
        /// </summary>
        six = 6,
        /// <summary>
        /// 所有风阀位置
        /// </summary>
        all = 7
    }

    /// <summary>
    /// Each valve position reports its own close and open switch, so a position has two flags
    /// rather than one state.
    /// </summary>
    public class RunningData
    {
        /// <summary>
        /// 风阀位置1里关闭开关
        /// </summary>
        public bool CloseSwitch_01 { get; set; }

        /// <summary>
        /// 风阀位置2里关闭开关
        /// </summary>
        public bool CloseSwitch_02 { get; set; }

        /// <summary>
        /// 风阀位置3里关闭开关
        /// </summary>
        public bool CloseSwitch_03 { get; set; }

        /// <summary>
        /// 风阀位置4里关闭开关
        /// </summary>
        public bool CloseSwitch_04 { get; set; }

        /// <summary>
        /// 风阀位置5里关闭开关
        /// </summary>
        public bool CloseSwitch_05 { get; set; }

        /// <summary>
        /// 风阀位置6里关闭开关
        /// </summary>
        public bool CloseSwitch_06 { get; set; }

        /// <summary>
        /// 风阀位置1里打开开关
        /// </summary>
        public bool OpenSwitch_01 { get; set; }

        /// <summary>
        /// 风阀位置2里打开开关
        /// </summary>
        public bool OpenSwitch_02 { get; set; }

        /// <summary>
        /// 风阀位置3里打开开关
        /// </summary>
        public bool OpenSwitch_03 { get; set; }

        /// <summary>
        /// 风阀位置4里打开开关
        /// </summary>
        public bool OpenSwitch_04 { get; set; }

        /// <summary>
        /// 风阀位置5里打开开关
        /// </summary>
        public bool OpenSwitch_05 { get; set; }

        /// <summary>
        /// 风阀位置6里打开开关
        /// </summary>
        public bool OpenSwitch_06 { get; set; }

        /// <summary>
        /// 风扇速度
        /// </summary>
        public double Fanspeed { get; set; }
    }
}
