/*
 * Numbers channel groups from 1, one above the matching ChannelEnum position: CHRef 1 pairs with
 * EXT 0 and CHD 5 with CH4 4.
 */
using Selbera.Comm.Devices.PCB.Data;
using Selbera.Comm.Devices.PCB.Task.Types;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITasks
{
    public enum ChannelGroup
    {
        [EnumDescription("EXT.REF")]
        CHRef = 1,
        [EnumDescription("CH1")]
        CHA = 2, //电性通道是1和2，热性通道是3和4 所以这里是A和B
        [EnumDescription("CH2")]
        CHB = 3,
        [EnumDescription("CH3")]
        CHC = 4,
        [EnumDescription("CH4")]
        CHD = 5
    }
}
