using System;
using System.Collections.Generic;
using Selbera.Comm.Core;
using Selbera.Comm.Core.Data;

namespace Selbera.IO.BLECommon
{
    /// <summary>
    /// Host-side BLE contract; each operation comes in a blocking form and a Task form.
    /// </summary>
    public interface IHostBLEDevice : IDisposable
    {
        /// <summary>
        /// 发现从机设备
        /// </summary>
        void StartDiscovery();

        /// <summary>
        /// Task form of StartDiscovery.
        /// </summary>
        System.Threading.Tasks.Task StartDiscoveryAsync();


        /// <summary>
        /// 停止发现从机设备
        /// </summary>
        void StopDiscovery();

        /// <summary>
        /// Task form of StopDiscovery.
        /// </summary>
        System.Threading.Tasks.Task StopDiscoveryAsync();

        /// <summary>
        /// 获取扫描到的站
        /// </summary>
        /// <returns></returns>
        IList<BLEStation> GetScanedStations();

        /// <summary>
        /// 连接到远程BLE设备。连接成功后将中断超时
        /// </summary>
        /// <param name="station"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        ICommClient Connect(BLEStation station, BLECommSettings settings);

        /// <summary>
        /// Task form of Connect, resolving to the connected client.
        /// </summary>
        System.Threading.Tasks.Task<ICommClient> ConnectAsync(BLEStation station, BLECommSettings settings);

        /// <summary>
        /// 连接BLE设备，并获取所有服务以及打开服务下第一个
        /// characteristic
        /// </summary>
        /// <param name="station"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        ICommClient ConnectAndOpenDefaultCharacteristic(BLEStation station, BLECommSettings settings);

        /// <summary>
        /// Task form of ConnectAndOpenDefaultCharacteristic.
        /// </summary>
        System.Threading.Tasks.Task<ICommClient> ConnectAndOpenDefaultCharacteristicAsync(BLEStation station, BLECommSettings settings);

        /// <summary>
        /// 断开已连接的BLE设备
        /// </summary>
        /// <param name="client"></param>
        void DisConnect(ICommClient client);
        
        /// <summary>
        /// Task form of DisConnect.
        /// </summary>
        System.Threading.Tasks.Task DisConnectAsync(ICommClient client);

        /// <summary>
        /// 读取服务。服务必须先通讯获取BLEService(搜索)
        /// </summary>
        /// <param name="comm"></param>
        /// <returns></returns>
        IList<BLEGattService> GetServices(ICommClient comm);
        
        /// <summary>
        /// Task form of GetServices; it expects the same prior service discovery.
        /// </summary>
        System.Threading.Tasks.Task<IList<BLEGattService>> GetServicesAsync(ICommClient comm);

        /// <summary>
        /// 读取指定服务的Characteristic。服务必须先通讯获取BLEService(搜索)
        /// </summary>
        /// <param name="comm"></param>
        /// <param name="service"></param>
        /// <returns></returns>
        IList<BLEGattCharacteristic> GetCharacteristics(ICommClient comm, BLEGattService service);

        /// <summary>
        /// Task form of GetCharacteristics; the service must come from a prior GetServices result.
        /// </summary>
        System.Threading.Tasks.Task<IList<BLEGattCharacteristic>> GetCharacteristicsAsync(ICommClient comm, BLEGattService service);

        /// <summary>
        /// 指定通讯使用的Characteristic
        /// </summary>
        /// <param name="comm"></param>
        /// <param name="characteristicUuid"></param>
        /// <param name="serviceUuid"></param>
        bool SetCurrentCharacteristic(ICommClient comm, Guid characteristicUuid, Guid serviceUuid);

        /// <summary>
        /// Task form of SetCurrentCharacteristic; both UUIDs must belong to the connected device.
        /// </summary>
        System.Threading.Tasks.Task<bool> SetCurrentCharacteristicAsync(ICommClient comm, Guid characteristicUuid, Guid serviceUuid);

        /// <summary>
        /// 打开对Characteristic notify的监听
        /// </summary>
        /// <param name="comm"></param>
        /// <param name="characteristic"></param>
        /// <returns></returns>
        bool OpenNotify(ICommClient comm, Guid characteristic);

        /// <summary>
        /// Task form of OpenNotify; the result reports whether notifications were enabled.
        /// </summary>
        System.Threading.Tasks.Task<bool> OpenNotifyAsync(ICommClient comm, Guid characteristic);
        
    }
}
