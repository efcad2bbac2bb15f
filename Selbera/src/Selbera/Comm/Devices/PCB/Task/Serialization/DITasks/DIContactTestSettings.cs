/*
 * Carries the slew rate and the lower and upper setpoints for a contact test as optional float
 * members.
 */
using ProtoBuf;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DITasks
{
    [ProtoContract]//序列化属性
    public class DIContactTestSettings
    {
        private float _SlewRate;
        [ProtoMember(1)]
        public float SlewRate
        {
            get { return _SlewRate; }
            set { _SlewRate = value; }
        }

        /// <summary>
        /// Nothing here checks that the lower setpoint is below the upper one; both start at zero.
        /// </summary>
        private float _SetpointLower;
        [ProtoMember(2)]
        public float SetpointLower
        {
            get { return _SetpointLower; }
            set { _SetpointLower = value; }
        }

        private float _SetpointUpper;
        [ProtoMember(3)]
        public float SetpointUpper
        {
            get { return _SetpointUpper; }
            set { _SetpointUpper = value; }
        }
    }
}
