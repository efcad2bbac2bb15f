using Selbera.Comm.Common;
using Selbera.Comm.Devices.ATC.Task.Types;

namespace Selbera.Comm.Devices.ATC.Data
{
    /// <summary>
    /// 测试系统枚举
    /// </summary>
    public enum TestProjectCode
    {
        /// <summary>
        /// Members take values 0, 1, 2 and up in declaration order, so inserting, removing or
        /// reordering any member shifts the number of every later one. Most kinds come as a _1/_2
        /// pair, and both halves of a pair must stay next to each other.
        /// </summary>
        MES_MA_1,
        MES_MA_2,

        /// <summary>
        /// 测 温度热电偶电压 mV
        /// </summary>
        TC_MV_1,
        TC_MV_2,

        TC_COLD_1,
        TC_COLD_2,

        /// <summary>
        /// 测 电阻式温度检测器 RTD
        /// </summary>
        _400_2W_1,
        _400_2W_2,

        _400_3W_1,
        _400_3W_2,

        _400_4W_1,
        _400_4W_2,

        /// <summary>
        /// 测 热敏电阻 mV
        /// </summary>
        _4k_2W_1,
        _4k_2W_2,

        _4k_3W_1,
        _4k_3W_2,

        _4k_4W_1,
        _4k_4W_2,

        MES_STD_RTD,

        /// <summary>
        /// 测 温度开关 MA
        /// </summary>
        MES_SW_1,
        MES_SW_2,

        HART_1,
        HART_2,

        /// <summary>
        /// 测 (直流电压)DC-mV
        /// </summary>
        MES_V_1,
        MES_V_2,

        /// <summary>
        /// 测 (直流电压)DC-30V
        /// </summary>
        MES_V30_1,
        MES_V30_2,

        MES_SW_NPN_1,
        MES_SW_NPN_2,
        MES_SW_PNP_1,
        MES_SW_PNP_2,
        MES_SW_V_1,
        MES_SW_V_2
    }

    /// <summary>
    /// 用途类型
    /// </summary>
    public enum TypeOfUse
    {
        /// <summary>
        /// 未确定
        /// </summary>
        none,
        /// <summary>
        /// 厂家
        /// </summary>
        Manufactor,
        /// <summary>
        /// 用户
        /// </summary>
        User
    }


    /// <summary>
    /// None is 0 and so is the default, meaning no sign has been chosen.
    /// </summary>
    public enum VoltagePlusMinus
    {
        None,
        /// <summary>
        /// "+"
        /// </summary>
        Positive,
        /// <summary>
        /// "-"
        /// </summary>
        Negative
    }

    /// <summary>
    /// None is 0 and so is the default. Volt12 is 1 and Volt30 is 2, not the voltage itself.
    /// </summary>
    public enum VoltageType
    {
        None,
        Volt12,
        Volt30
    }

    /// <summary>
    /// Each value equals its wire count, so a cast gives 2, 3 or 4 directly. The default, 0,
    /// matches no member. The task Wire enum uses the same names and numbers.
    /// </summary>
    public enum Wire
    {
        /// <summary>
        /// 两线制
        /// </summary>
        [EnumDescription("ATC_Task_TwoWires")]
        Two = 2,

        /// <summary>
        /// 三线制
        /// </summary>
        [EnumDescription("ATC_Task_ThreeWires")]
        Three = 3,

        /// <summary>
        /// 四线制
        /// </summary>
        [EnumDescription("ATC_Task_FourWires")]
        Four = 4,
    }
}
