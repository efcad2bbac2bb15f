/*
 * Groups the settings and conditions of a test run for protobuf-net. It covers process-test
 * settings, a list of contact-test settings, the standard-device settings, three enable flags,
 * operator and time, and the ambient temperature, its unit id and humidity. DITask carries it as
 * TestInfo. Field initializers give every new or deserialized instance a non-null empty contact
 * list and fixed starting ambient values. Those values remain whenever the stream has nothing for
 * them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Selbera.Comm.Devices.PCB.Task.Serialization.DITasks;

namespace ATC.Documenting.Serialization.DITasks
{
[ProtoContract]
public class DITestInfo
{
    /// <summary>
    /// 过程检测参数
    /// </summary>
    [ProtoMember(1)]
    public DIProcessTestSettings ProcessTestSetting
    {
        get
        {
            return this._ProcessTestSetting;
        }
        set
        {
            this._ProcessTestSetting = value;
        }
    }
    /// <summary>
    /// protobuf-net adds the stream's items to the list the initializer already created. The
    /// property is therefore not null after deserialization even when no items were stored, unless
    /// a caller sets it to null.
    /// </summary>
    [ProtoMember(2)]
    public List<DIContactTestSettings> ContactTestSettingList
    {
        get
        {
            return this._ContactTestSettingList;
        }
        set
        {
            this._ContactTestSettingList = value;
        }
    }
    /// <summary>
    /// 使用的标准设备设置
    /// </summary>
    [ProtoMember(3)]
    public DIStandardSettings StandardSettings
    {
        get
        {
            return this._StandardSettings;
        }
        set
        {
            this._StandardSettings = value;
        }
    }
    /// <summary>
    /// 是否进行指示(仅仪器类型为开关执行器时有效)
    /// </summary>
    [ProtoMember(4)]
    public bool IndicationEnable
    {
        // The flag setters take any value, and nothing in this class looks at the instrument type,
        // so all three flags are stored as given for every category.
        get
        {
            return this._indicationEnable;
        }
        set
        {
            this._indicationEnable = value;
        }
    }
    /// <summary>
    /// 是否输出接点检测(仅仪器类型为开关执行器时有效)
    /// </summary>
    [ProtoMember(5)]
    public bool ContactEnable
    {
        get
        {
            return this._contactEnable;
        }
        set
        {
            this._contactEnable = value;
        }
    }
    /// <summary>
    /// 是否输出模拟量(仅仪器类型为开关执行器时有效)
    /// </summary>
    [ProtoMember(6)]
    public bool AnalogEnable
    {
        get
        {
            return this._analogEnable;
        }
        set
        {
            this._analogEnable = value;
        }
    }
    /// <summary>
    /// Operator and ExecuteDateTime share names with DIResult's tags 5 and 6, but they are separate
    /// values and nothing here links them.
    /// </summary>
    [ProtoMember(11)]
    public string Operator
    {
        get
        {
            return this._Operator;
        }
        set
        {
            this._Operator = value;
        }
    }
    [ProtoMember(12)]
    public DateTime ExecuteDateTime
    {
        get
        {
            return this._ExecuteDateTime;
        }
        set
        {
            this._ExecuteDateTime = value;
        }
    }
    
    [ProtoMember(13)]
    public Single Temperature
    {
        get
        {
            return this._Temperature;
        }
        set
        {
            this._Temperature = value;
        }
    }
    /// <summary>
    /// 温度单位
    /// </summary>
    [ProtoMember(14)]
    public Int32 TemperatureUnitId
    {
        get
        {
            return this._TemperatureUnitId;
        }
        set
        {
            this._TemperatureUnitId = value;
        }
    }

    /// <summary>
    /// 湿度
    /// </summary>
    [ProtoMember(15)]
    public Int32 Humidity
    {
        get
        {
            return this._Humidity;
        }
        set
        {
            this._Humidity = value;
        }
    }

    private DIProcessTestSettings _ProcessTestSetting;
    private DIStandardSettings _StandardSettings;
    private bool _indicationEnable;
    private bool _contactEnable;
    private bool _analogEnable;
    private string _Operator;
    private DateTime _ExecuteDateTime;

    private List<DIContactTestSettings> _ContactTestSettingList = new List<DIContactTestSettings>();

    /// <summary>
    /// Initial values 25, 1001 and 60 fill the ambient fields on construction, and a message
    /// without tags 13 to 15 leaves them in place.
    /// </summary>
    private Single _Temperature = 25;
    private Int32 _TemperatureUnitId = 1001;
    private Int32 _Humidity = 60;
}
}
