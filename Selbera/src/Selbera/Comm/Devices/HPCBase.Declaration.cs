using Selbera.Common.Application;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.Interface;
using Selbera.Domain;
using Selbera.Comm.Devices.Command.SCPI;
using Selbera.Domain.Net;
using Selbera.Comm.Command;
using Selbera.Comm.Devices.Data;
using Selbera.Domain.Electricity;
using Selbera.Domain.Mechanics;
using Selbera.Comm.Data.Common;
using Selbera.Comm.DataProtocol;
using Selbera.Comm.Devices.Data.Common;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// 压力校验仪通用设备
    /// </summary>
    /// <remarks>
    /// 压力校验仪通用设备
    /// </remarks>
    public partial class HPCBase : SCPI_ECHO_BaseDevice, IResettable, IVersionStringReadable, ISerialNumberModifiable, IDevTypeModifiable, IKeyboardLockable, ISystemDateTimeModifiable, IBuzzerSettable,
                                      IPressureControllerDataReadable_AllData, ISupplyPressureMeasurementReadable, IVacuumPressureMeasurementReadable, IAtmosReadable, IPressureControlRangeModifiable,
                                      IPressureSetValueModifiable, IPressureControlModeModifiable, IMeasureValueReadable_Switch, IPressureStableStateReadable, IVentPressureModifiable, IMeasureItemChangable_mA,
                                      IMeasureItemChangable_V, IMeasureItemChangable_Switch, IMeasureValueReadable, I24VStateChangable
    {
    }
}
