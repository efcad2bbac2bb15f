/*
 * Wire counts valued at their own number, each tagged with a description key.
 */
namespace Selbera.Comm.Devices.PCB.Task.Types {
    public enum Wire {
        [EnumDescription ("ATCU_Task_TwoWires")]
        Two = 2 ,
        [EnumDescription ("ATCU_Task_ThreeWires")]
        Three = 3 ,
        [EnumDescription ("ATCU_Task_FourWires")]
        Four = 4 ,
    }
}
