/*
 * Declares empty interfaces that serve only as markers. None has members, so a class can list any
 * number of them without implementing anything, and what they signal can only be learned by
 * testing a type against them. Adding a member to one would require every class that lists it to
 * implement that member.
 */
using System;

namespace Selbera.Comm.Devices.Interface
{
    // Capability markers of the device classes: the classes list them in their base lists; nothing calls
    // through them, so they carry no members.
    public interface IAtmosReadable
    {
    }

    public interface IBuzzerSettable
    {
    }

    public interface IContinuousUploadable
    {
    }

    public interface IDevGUIDModifiable
    {
    }

    public interface IDevTypeModifiable
    {
    }

    public interface IExternalPressureModuleSupportable
    {
    }

    public interface IKeyboardLockable
    {
    }

    public interface IManufactureDateModifiable
    {
    }

    /// <summary>
    /// The _Switch, _V and _mA forms, here and among the readable markers below, are separate
    /// interfaces, so a class can list any subset of them.
    /// </summary>
    public interface IMeasureItemChangable_Switch
    {
    }

    public interface IMeasureItemChangable_V
    {
    }

    public interface IMeasureItemChangable_mA
    {
    }

    public interface IMeasureValueReadable
    {
    }

    public interface IMeasureValueReadable_Switch
    {
    }

    public interface IMeasureValueReadable_V
    {
    }

    public interface IMeasureValueReadable_mA
    {
    }

    public interface IPressureControlModeModifiable
    {
    }

    public interface IPressureControlRangeModifiable
    {
    }

    /// <summary>
    /// These two markers are distinct, so listing one implies nothing about the other.
    /// </summary>
    public interface IPressureControllerDataReadable_AllData
    {
    }

    public interface IPressureControllerDataReadable_PressureData
    {
    }

    public interface IPressureMeasurementReadable
    {
    }

    public interface IPressureRangeDetailedInfoReadable
    {
    }

    public interface IPressureRangeReadable
    {
    }

    public interface IPressureSetValueModifiable
    {
    }

    public interface IPressureStableStateReadable
    {
    }

    public interface IPressureTypeModifiable
    {
    }

    public interface IPressureUnitModifiable
    {
    }

    public interface IPressureZeroable
    {
    }

    public interface IResettable
    {
    }

    public interface IRestartable
    {
    }

    public interface ISerialNumberModifiable
    {
    }

    /// <summary>
    /// These two are likewise independent, and a class may list either or both.
    /// </summary>
    public interface ISourceItemChangable_mAByExternalPower
    {
    }

    public interface ISourceItemChangable_mAByInnerPower
    {
    }

    public interface ISourceValueModifiable_mA
    {
    }

    public interface ISupplyPressureMeasurementReadable
    {
    }

    public interface ISystemDateTimeModifiable
    {
    }

    public interface IVacuumPressureMeasurementReadable
    {
    }

    public interface IVentPressureModifiable
    {
    }

    public interface IVentable
    {
    }

    public interface IVersionReadable
    {
    }

    public interface IVersionStringReadable
    {
    }

    public interface I24VStateChangable
    {
    }
}
