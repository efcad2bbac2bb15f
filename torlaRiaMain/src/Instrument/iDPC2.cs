/*
 * Wraps a DPC2Base device connection as an instrument. The constructors either receive the
 * concrete device or detect it, then copy the retry and timeout settings from GlobalParameters
 * into its Policy. The instance then serves folder, task, result, query and stored-file requests.
 * Each of those device calls runs under one shared lock, logs an incorrect response or a thrown
 * exception, and returns the response's Result or IsCorrect, or a zero, false, null or empty
 * fallback when the call throws. Stored-file readback and the error calculations run without the
 * lock; most calculations delegate to TErrorCalculation and gather their partial results into a
 * TaskCalculate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DPC2;
using Selbera.Comm.Devices.APC2.Data.ApplicationData;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;
using Selbera.Comm.Devices.APC2.Task.Types;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Core;

namespace torlaRia.Main.Instrument
{
  /// <summary>
  /// Both IBuildinXmasCommObject members are implemented explicitly, so Open and Close below can be
  /// reached only through a reference of that interface type; Update, Dispose and UsbDeviceClose
  /// override the iInstrument base.
  /// </summary>
  public class iDPC2 : iInstrument, IBuildinXmasCommObject
  {
    /// <summary>
    /// Most folder, task, result and query wrappers cast this to DPC2Device with as, so when it
    /// holds a DDTDevice the cast gives null, the call throws inside the try, and the wrapper
    /// returns its fallback. The data-reading and readback members call DPC2Base members directly.
    /// Assigning a new device through this setter skips SetConfiguration.
    /// </summary>
    public DPC2Base DeviceInstance { get; set; }

    /// <summary>
    /// Read from GlobalParameters on every get, not cached; SetConfiguration copies it into the
    /// device Policy only when a constructor runs, so later changes in GlobalParameters do not
    /// reach an instance that is already built.
    /// </summary>
    public int TryCount
    {
      get
      {
        return GlobalParameters.GetTryCount();
      }
    }

    /// <summary>
    /// Copied into Policy.RequestTimeOut by SetConfiguration.
    /// </summary>
    public int RequestDelauMs
    {
      get
      {
        return GlobalParameters.GetRequestDelauMs();
      }
    }

    /// <summary>
    /// Copied into Policy.ReceiveIdleTimeOut by SetConfiguration.
    /// </summary>
    public int ReceiveDelayMs
    {
      get
      {
        return GlobalParameters.GetReceiveDelayMs();
      }
    }

    public int ResponseDelayMs
    {
      get
      {
        return GlobalParameters.GetResponseDelayMs();
      }
    }

    /// <summary>
    /// The icon depends on the runtime type of DeviceInstance: a DDTDevice gets the iDDT resource,
    /// and anything else, a null DeviceInstance included, gets iDPC2.
    /// </summary>
    public override System.Drawing.Image Image
    {
      get
      {
        if( this.DeviceInstance is DDTDevice )
        {
          return Properties.Resources.iDDT;
        }
        else
          return Properties.Resources.iDPC2;
      }
    }

    /// <summary>
    /// Reports DPC2Instrument whether DeviceInstance is a DPC2Device or a DDTDevice.
    /// </summary>
    public override Type InstrumentType { get { return typeof( DPC2Instrument ); } }

    #region 构造函数
    /// <summary>
    /// The DPC2Base, DPC2Device and DDTDevice overloads do the same three steps: store the device,
    /// apply the GlobalParameters timeouts and retry count to its Policy, then mark the instrument
    /// available. SetConfiguration has to run after DeviceInstance is assigned because it
    /// dereferences DeviceInstance.Policy.
    /// </summary>
    public iDPC2( int vid, int pid, DPC2Base usbDevice )
      : base( vid, pid )
    {
      this.DeviceInstance = usbDevice;
      this.SetConfiguration();
      this.IsAvailable = true;
    }
    /// <summary>
    /// Same three steps as the DPC2Base overload.
    /// </summary>
    public iDPC2( int vid, int pid, DPC2Device usbDevice )
      : base( vid, pid )
    {
      this.DeviceInstance = usbDevice;
      this.SetConfiguration();
      this.IsAvailable = true;
    }
    /// <summary>
    /// Same three steps; a DDTDevice stored here makes Image return the iDDT picture and makes the
    /// DPC2Device-cast wrappers return their fallbacks.
    /// </summary>
    public iDPC2( int vid, int pid, DDTDevice usbDevice )
      : base( vid, pid )
    {
      this.DeviceInstance = usbDevice;
      this.SetConfiguration();
      this.IsAvailable = true;
    }
    /// <summary>
    /// Detects the device type on a comm client. It probes with a DPC2Device and keeps it if
    /// IsExist reports true; otherwise it builds a DDTDevice on the same client. No base(vid, pid)
    /// call is made here, so the base class's parameterless constructor runs.
    /// </summary>
    public iDPC2( ICommClient commInstance )
    {
      DPC2Device device = new DPC2Device( commInstance );
      bool exist = device.IsExist();
      // Closed straight after the probe in both outcomes, so a DPC2Device kept on success is
      // handed on in the closed state.
      device.Close();
      if( exist )
        this.DeviceInstance = device;
      else
      {
        device = null;
        // The DDTDevice fallback is stored without any existence check of its own.
        this.DeviceInstance = new DDTDevice( commInstance );
      }
      // Both branches reach this point, so the Policy is set on whichever device was kept.
      this.SetConfiguration();
      this.IsAvailable = true;
    }

    #endregion

    #region xmascomm IF
    /// <summary>
    /// An exception from opening is logged and reported as false, so callers get one failure signal
    /// for both a refused open and a throwing open.
    /// </summary>
    bool IBuildinXmasCommObject.Open()
    {
      try
      {
        return this.DeviceInstance.Open();
      } catch( Exception e )
      {
        LogWrapper.Exception( e );
        return false;
      }
    }
    /// <summary>
    /// A throwing close is logged and swallowed, so device exceptions from closing are not passed
    /// on to the caller.
    /// </summary>
    void IBuildinXmasCommObject.Close()
    {
      try
      {
        this.DeviceInstance.Close();
      } catch( Exception e )
      {
        LogWrapper.Exception( e );
      }
    } 
    #endregion

    /// <summary>
    /// Refreshes Model, SerialNumber and Version.Text in that order. If any read throws, the fields
    /// set before it keep their new values, the later ones keep their old values, and false is
    /// returned. The finally block closes the device after both success and failure, so each Update
    /// leaves the device closed.
    /// </summary>
    public override bool Update()
    {
      try
      {
        // 型号
        this.Model = this.DeviceInstance.GetDevType().Result;
        // 序列号
        this.SerialNumber = this.DeviceInstance.GetSN();
        // 软件版本
        iVersion ver = this.DeviceInstance.GetiVersion().Result;
        this.Version.Text = ver.ToString();
        return true;
      } catch( Exception ec )
      {
        LogWrapper.Exception( ec );
        return false;
      } finally
      {
        // The close has its own try so that a failing close cannot replace the method's true or
        // false result with an exception.
        try
        {
          this.DeviceInstance.Close();
        } catch( Exception ec )
        {
          LogWrapper.Exception( ec );
        }
      }
    }
    protected override void Dispose(bool isDisposing)
    {
      // Only the disposing path closes the device and calls base.Dispose. With isDisposing false,
      // neither the device close nor the base class's Dispose logic runs.
      if( isDisposing )
      {
        this.DeviceInstance.Close();
        base.Dispose( isDisposing );
      }
    }

    #region DPC2 调用的接口

    /// <summary>
    /// Shared by every device-call wrapper from the folder region through the data-reading region,
    /// so these methods send only one exchange at a time through DeviceInstance. Readback, Update,
    /// Open, Close and the calculations do not take it.
    /// </summary>
    object _Lock = new object();
    #region 文件管理
    /// <summary>
    /// 取得文件夹数量
    /// </summary>
    /// <returns></returns>
    public int GetFoldersCount()
    {
      // The wrappers below share this shape: lock, call the device, log an incorrect response as
      // an exception built from its content, then return. The response is returned even when it is
      // incorrect.
      lock( _Lock )
      {
        try
        {
          iResponse<int> res = (this.DeviceInstance as DPC2Device).GetFoldersCount();
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // Returned even when IsCorrect is false; only a thrown exception yields 0, so a 0 can
          // mean either no folders or a failed call.
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return 0;
        }
      }
    }
    /// <summary>
    /// 用于获取当前文件夹的 GUID+文件夹名称的Dictionary
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> GetFolderGuid()
    {
      lock( _Lock )
      {
        try
        {
          // On a throw a new, empty dictionary is returned, so callers can enumerate without a
          // null check in that case; an incorrect response returns res.Result as it is.
          iResponse<Dictionary<string, string>> res = (this.DeviceInstance as DPC2Device).GetFolderNameAndIDs();
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new Dictionary<string, string>();
        }
      }
    }

    /// <summary>
    /// 获取【指定文件夹】列表
    /// </summary>
    public List<DITGroup> GetFolderList( int startIndex, int readCount, string parentID )
    {
      lock( _Lock )
      {
        try
        {
          // startIndex and readCount page through the folders under parentID and go to the device
          // unchecked, unlike GetTaskHeaderOfFolder, which guards readCount.
          iResponse<List<DITGroup>> res = (this.DeviceInstance as DPC2Device).GetFolderList( startIndex, readCount, parentID );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DITGroup>();
        }
      }
    }

    /// <summary>
    /// 添加文件夹
    /// </summary>
    public bool AddFolder( string folderName, string parentID )
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = (this.DeviceInstance as DPC2Device).AddFolder( folderName, parentID );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // Returns IsCorrect directly: an incorrect response gives false after being logged, and
          // a thrown exception gives false with no response at all.
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 删除【指定文件夹】
    /// </summary>
    public bool DeleteFolder( string folderGuid )
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = (this.DeviceInstance as DPC2Device).DeleteFolder( folderGuid );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }

    }

    /// <summary>
    /// 获取【指定文件夹】下的任务
    /// </summary>
    public List<DITTaskHeader> GetTaskHeaderOfFolder( string folderGuid, int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // A zero or negative readCount returns an empty list before any device traffic; for
          // example, readCount 0 gives an empty list and sends no request. The guard sits inside
          // the lock, so it still waits for any call already in progress.
          if( readCount <= 0 )
          {
            return new List<DITTaskHeader>();
          }

          iResponse<List<DITTaskHeader>> res = (this.DeviceInstance as DPC2Device).GetTaskHeaderOfFolder( folderGuid, startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DITTaskHeader>();
        }
      }

    }

    /// <summary>
    /// 判断文件夹是否存在
    /// </summary>
    public bool ExistFolder( string folderGuid )
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = (this.DeviceInstance as DPC2Device).ExistFolder( folderGuid );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // Existence is read from IsCorrect alone, so false covers both an absent folder and a
          // failed or thrown exchange, and every false that comes from a response is also logged.
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 改变文件夹名
    /// </summary>
    public bool UpDateFolder( string folderGuid, string folderName )
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = (this.DeviceInstance as DPC2Device).UpDateFolder( folderGuid, folderName );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // Reports only whether the device accepted the rename; the new name is not read back.
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }
    #endregion

    #region 任务列表
    /// <summary>
    /// 获取【所有】文件夹中任务的个数
    /// </summary>
    public int GetAllTaskCount()
    {
      lock( _Lock )
      {
        try
        {
          // Counts tasks across every folder. GetAllTaskHeader pages through the same set; for
          // example, a count of 25 read 10 at a time takes three calls.
          iResponse<int> res = (this.DeviceInstance as DPC2Device).GetAllTaskCount();
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return 0;
        }
      }
    }

    /// <summary>
    /// 取得【所有】文件夹中任务头部
    /// </summary>
    public List<DITTaskHeader> GetAllTaskHeader( int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // Forwards to the device method named GetTaskHeader, with startIndex and readCount
          // passed through unchecked.
          iResponse<List<DITTaskHeader>> res = (this.DeviceInstance as DPC2Device).GetTaskHeader( startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DITTaskHeader>();
        }
      }
    }

    /// <summary>
    /// 取得【指定任务】的【任务内容】
    /// </summary>
    /// <param name="instrumentId">仪表Guid</param>
    /// <returns></returns>
    public DIInstrument GetTaskInstrument( string instrumentId )
    {
      lock( _Lock )
      {
        try
        {
          iResponse<DIInstrument> res = ( this.DeviceInstance as DPC2Device ).GetTaskInstrument( instrumentId );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // The catch returns null here, unlike the list wrappers, so callers must check for null
          // before using the instrument.
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return null;
        }
      }
    }

    /// <summary>
    /// 取得【指定任务】结果集个数
    /// </summary>
    /// <param name="taskId">任务Guid</param>
    /// <returns></returns>
    public int GetTaskResultCount( string taskId )
    {
      lock( _Lock )
      {
        try
        {
          iResponse<int> res = ( this.DeviceInstance as DPC2Device ).GetTaskResultCount( taskId );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // The catch returns 0, so a task with no results and a failed call look the same.
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return 0;
        }
      }
    }

    /// <summary>
    /// 取得【指定任务】结果集头部
    /// </summary>
    /// <param name="taskId">任务Guid</param>
    /// <param name="startIndex">索引起始位置</param>
    /// <param name="readCount">读取条数，该值是大于1的数</param>
    /// <returns></returns>
    public List<DITRsultInfoHeader> GetTaskResultHeader( string taskId, int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // startIndex and readCount reach the device as given; this wrapper does no range check.
          iResponse<List<DITRsultInfoHeader>> res = ( this.DeviceInstance as DPC2Device ).GetTaskResultHeader( taskId, startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DITRsultInfoHeader>();
        }
      }
    }

    /// <summary>
    /// 删除【指定任务】下的【所有结果集】
    /// </summary>
    /// <param name="taskId">任务Guid</param>
    public bool DeleteTaskAllResults( string taskId )
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = ( this.DeviceInstance as DPC2Device ).DeleteTaskAllResults( taskId );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // Scoped to the one taskId passed in; success is the single IsCorrect of the device
          // reply.
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 取得【指定任务结果集】的【结果内容】
    /// </summary>
    /// <param name="resultId">结果集Guid</param>
    /// <returns></returns>
    public DITResultInfo GetTaskResult( string resultId )
    {
      lock( _Lock )
      {
        try
        {
          iResponse<DITResultInfo> res = ( this.DeviceInstance as DPC2Device ).GetTaskResult( resultId );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // On a throw a new, empty DITResultInfo is returned rather than null, so a null check
          // does not detect a thrown failure here.
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new DITResultInfo();
        }
      }
    }
    #endregion

    #region 结果集列表
    /// <summary>
    /// 获取【所有】文件夹中的【结果集总数】
    /// </summary>
    /// <returns></returns>
    public int GetAllTaskResultCount()
    {
      lock( _Lock )
      {
        try
        {
          iResponse<int> res = ( this.DeviceInstance as DPC2Device ).GetAllTaskResultCount();
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return 0;
        }
      }
    }
    #endregion

    #region 删除功能
    /// <summary>
    /// 删除指定任务
    /// </summary>
    /// <param name="taskId">任务Guid</param>
    /// <returns></returns>
    public bool DeleteTask( string taskId )
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = ( this.DeviceInstance as DPC2Device ).DeleteTask( taskId );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          // Deletes one task; the overload taking a list sends all IDs in one request.
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 删除指定任务,可删除多条
    /// </summary>
    /// <param name="taskIds">待删除的任务集合</param>
    /// <returns></returns>
    public bool DeleteTask( List<string> taskIds )
    {
      lock( _Lock )
      {
        try
        {
          // The list is forwarded to DeleteTasks in a single device call, so the method reports
          // one IsCorrect for the whole batch and gives no result for each ID.
          iResponse res = ( this.DeviceInstance as DPC2Device ).DeleteTasks( taskIds );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 删除所有任务
    /// </summary>
    /// <returns></returns>
    public bool DeleteTaskAll()
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = ( this.DeviceInstance as DPC2Device ).DeleteTaskAll();
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 添加任务,提交校准任务
    /// </summary>
    public bool AddTaskInstrument( DIInstrument instrument )
    {
      lock( _Lock )
      {
        try
        {
          // The instrument object goes to the device as given; nothing is validated here, and the
          // outcome is reduced to IsCorrect.
          iResponse res = ( this.DeviceInstance as DPC2Device ).AddTaskInstrument( instrument );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 删除指定Result
    /// </summary>
    /// <param name="resultId">结果集Guid</param>
    /// <returns></returns>
    public bool DeleteResult( string resultId )
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = ( this.DeviceInstance as DPC2Device ).DeleteResult( resultId );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 删除指定结果集
    /// </summary>
    /// <param name="resultIds">待删除的结果集集合</param>
    /// <returns></returns>
    public bool DeleteResult( List<string> resultIds )
    {
      lock( _Lock )
      {
        try
        {
          // Batch delete in one request, reported as a single IsCorrect for the whole list.
          iResponse res = ( this.DeviceInstance as DPC2Device ).DeleteResults( resultIds );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 删除所有的Result
    /// </summary>
    /// <returns></returns>
    public bool DeleteResultAll()
    {
      lock( _Lock )
      {
        try
        {
          iResponse res = ( this.DeviceInstance as DPC2Device ).DeleteResultAll();
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 保存结果集,提交校准任务
    /// </summary>
    public bool AddTaskResult( DITResultData resultData )
    {
      lock( _Lock )
      {
        try
        {
          // The result data goes to the device unchanged; success is the IsCorrect of the single
          // reply.
          iResponse res = ( this.DeviceInstance as DPC2Device ).AddTaskResult( resultData );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }
    #endregion

    #region 查询功能
    /// <summary>
    /// 查询符合一定查询条件的任务个数
    /// </summary>
    /// <param name="conditionList">查询条件</param>
    /// <returns></returns>
    public int GetQueryTaskCount( Dictionary<int, string> conditionList )
    {
      lock( _Lock )
      {
        try
        {
          // conditionList is passed to the device unchanged, so the meaning of its int keys is set
          // by DPC2Device.
          iResponse<int> res = ( this.DeviceInstance as DPC2Device ).GetQueryTaskCount( conditionList );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return 0;
        }
      }
    }

    /// <summary>
    /// 按指定查询条件,查询任务头部
    /// </summary>
    /// <param name="conditionList">查询条件</param>
    /// <param name="startIndex">起始位置</param>
    /// <param name="readCount">读取数量</param>
    /// <returns></returns>
    public List<DITTaskHeader> GetQueryTaskHeader( Dictionary<int, string> conditionList, int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // Passing the same conditionList used with GetQueryTaskCount keeps the page bounds
          // consistent with that count.
          iResponse<List<DITTaskHeader>> res = ( this.DeviceInstance as DPC2Device ).GetQueryTaskHeader( conditionList, startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DITTaskHeader>();
        }
      }
    }

    /// <summary>
    /// 按指定查询条件,查询结果集个数
    /// </summary>
    /// <param name="conditionList">查询条件</param>
    /// <returns></returns>
    public int GetQueryResultCount( Dictionary<int, string> conditionList )
    {
      lock( _Lock )
      {
        try
        {
          iResponse<int> res = ( this.DeviceInstance as DPC2Device ).GetQueryResultCount( conditionList );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return 0;
        }
      }
    }

    /// <summary>
    /// 按指定查询条件,查询结果集头部
    /// </summary>
    /// <param name="conditionList">查询条件</param>
    /// <param name="startIndex">起始位置</param>
    /// <param name="readCount">读取数量</param>
    /// <returns></returns>
    public List<DITRsultInfoHeader> GetQueryResultHeader( Dictionary<int, string> conditionList, int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // Pages query results with the same conditionList semantics as GetQueryResultCount.
          iResponse<List<DITRsultInfoHeader>> res = (this.DeviceInstance as DPC2Device).GetQueryResultHeader( conditionList, startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DITRsultInfoHeader>();
        }
      }
    }

    /// <summary>
    /// 按指定GUID列表,查询任务头部
    /// </summary>
    /// <param name="taskIds"></param>
    /// <returns></returns>
    public List<DITTaskHeader> GetQueryTaskHeader( List<string> taskIds )
    {
      lock( _Lock )
      {
        try
        {
          // The GUID-list overload has no paging: one call asks for the headers of every listed
          // ID.
          iResponse<List<DITTaskHeader>> res = ( this.DeviceInstance as DPC2Device ).GetQueryTaskHeader( taskIds );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DITTaskHeader>();
        }
      }
    }

    /// <summary>
    /// 按指定GUID列表,查询结果头部
    /// </summary>
    /// <param name="resultIds"></param>
    /// <returns></returns>
    public List<DITRsultInfoHeader> GetQueryResultHeader( List<string> resultIds )
    {
      lock( _Lock )
      {

        try
        {
          // Like the task GUID overload, one request covers all listed result IDs.
          iResponse<List<DITRsultInfoHeader>> res = ( this.DeviceInstance as DPC2Device ).GetQueryResultHeader( resultIds );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DITRsultInfoHeader>();
        }
      }
    }
    #endregion

    #region 数据读取功能
    /// <summary>
    /// 取得指定类型的文件个数
    /// </summary>
    /// <param name="managerType"></param>
    /// <returns></returns>
    public int GetFileCount( DataManagerType managerType )
    {
      lock( _Lock )
      {
        try
        {
          // managerType selects the stored-file category; this class uses DATALOGGER, LEAKTEST and
          // SNAPSHOT.
          iResponse<int> res = this.DeviceInstance.GetFileCount( managerType );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return 0;
        }
      }
    }

    /// <summary>
    /// 取得指定文件大小
    /// </summary>
    public int GetFileDataLength( string fileGuid, DataManagerType dataType = DataManagerType.DATALOGGER, FileType fileType = FileType.Binary )
    {
      lock( _Lock )
      {
        try
        {
          // The argument order changes: the wrapper takes fileGuid first with defaults for the
          // types, while the device call takes the types first. Leaving both types out asks for
          // the length of a binary DATALOGGER file.
          iResponse<int> res = this.DeviceInstance.GetFileDataLength( dataType, fileType, fileGuid );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return 0;
        }
      }
    }

    /// <summary>
    /// 删除指定名称的文件
    /// </summary>
    /// <param name="fileGuid"></param>
    /// <returns></returns>
    public bool DeleteFileByGuid( string fileGuid, DataManagerType dataType = DataManagerType.DATALOGGER )
    {
      lock( _Lock )
      {
        try
        {
          // dataType defaults to DATALOGGER, so deleting a file of another category needs dataType
          // passed explicitly.
          iResponse res = this.DeviceInstance.DeleteFile( dataType, fileGuid );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 删除指定类型的所有文件
    /// </summary>
    /// <param name="managerType"></param>
    /// <returns></returns>
    public bool DeleteAllFiles( DataManagerType managerType )
    {
      lock( _Lock )
      {
        try
        {
          // The device answers with iResponse<bool>, but only IsCorrect is reported; res.Result is
          // not read.
          iResponse<bool> res = this.DeviceInstance.DeleteAllFile( managerType );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.IsCorrect;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return false;
        }
      }
    }

    /// <summary>
    /// 取得指定文件的GUID列表
    /// </summary>
    /// <param name="startIndex"></param>
    /// <param name="readCount"></param>
    /// <returns></returns>
    public List<DataLoggerFileInfo> GetDataLoggerInfos( int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // The DataLoggerFileInfo items returned here are what GetDataLoggerStruct takes to read
          // a file back.
          iResponse<List<DataLoggerFileInfo>> res = this.DeviceInstance.GetDataLoggerInfos( startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<DataLoggerFileInfo>();
        }
      }
    }

    /// <summary>
    /// 取得指定文件的GUID列表
    /// </summary>
    /// <param name="startIndex"></param>
    /// <param name="readCount"></param>
    /// <returns></returns>
    public List<LeakTestFileInfo> GetLeakTestInfos( int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // The LeakTestFileInfo items returned here feed GetLeakTestStruct, which also uses their
          // Guid to fetch the stored image.
          iResponse<List<LeakTestFileInfo>> res = this.DeviceInstance.GetLeakTestInfos( startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<LeakTestFileInfo>();
        }
      }
    }

    /// <summary>
    /// 取得指定文件的GUID列表
    /// </summary>
    /// <param name="startIndex"></param>
    /// <param name="readCount"></param>
    /// <returns></returns>
    public List<SnapShotFileInfo> GetSnapShotInfos( int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // GetSnapShotStruct builds its struct from one of these items plus the image read by its
          // Guid, with no separate data read.
          iResponse<List<SnapShotFileInfo>> res = this.DeviceInstance.GetSnapShotInfos( startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<SnapShotFileInfo>();
        }
      }
    }

    /// <summary>
    /// 取得指定文件的GUID列表
    /// </summary>
    /// <param name="startIndex"></param>
    /// <param name="readCount"></param>
    /// <returns></returns>
    public List<PSVTestFileInfo> GetPSVTestInfos( int startIndex, int readCount )
    {
      lock( _Lock )
      {
        try
        {
          // The PSVTestFileInfo items returned here feed GetPSVTestStruct.
          iResponse<List<PSVTestFileInfo>> res = this.DeviceInstance.GetPSVTestInfos( startIndex, readCount );
          if( !res.IsCorrect )
          {
            LogWrapper.Exception( new Exception( res.GetContent( true, true ) ) );
          }
          return res.Result;
        } catch( Exception ex )
        {
          LogWrapper.Exception( ex );
          return new List<PSVTestFileInfo>();
        }
      }
    }
    #endregion

    #region 数据回读功能
    /// <summary>
    /// 读取指定的DataLogger文件
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <returns></returns>
    public DataLoggerStruct GetDataLoggerStruct( DataLoggerFileInfo fileInfo )
    {
      // Readback runs outside _Lock, unlike the wrappers above. On a throw, the empty struct
      // constructed here is what comes back.
      DataLoggerStruct structs = new DataLoggerStruct();
      try
      {
        structs = this.DeviceInstance.GetDataLoggerDatas( fileInfo );
        return structs;
      } catch( Exception ex )
      {
        LogWrapper.Exception( ex );
        return structs;
      }
    }

    /// <summary>
    /// 读取指定的LeakTest文件
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <returns></returns>
    public LeakTestStruct GetLeakTestStruct( LeakTestFileInfo fileInfo )
    {
      LeakTestStruct structs = new LeakTestStruct();
      try
      {
        structs = this.DeviceInstance.GetLeakTestDatas( fileInfo );
        // A second device read fetches the image. If it throws, structs already holds the data
        // from the first read, so the catch returns that data without an image rather than an
        // empty struct.
        structs.LeakTestImage = this.DeviceInstance.GetDataManagerImage( DataManagerType.LEAKTEST, fileInfo.Guid );
        return structs;
      } catch( Exception ex )
      {
        LogWrapper.Exception( ex );
        return structs;
      }
    }

    /// <summary>
    /// 读取指定的PSVTest文件
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <returns></returns>
    public PSVTestStruct GetPSVTestStruct( PSVTestFileInfo fileInfo )
    {
      PSVTestStruct structs = new PSVTestStruct();
      try
      {
        // A throw leaves structs as the freshly constructed value, which is then returned.
        structs = this.DeviceInstance.GetPSVTestDatas( fileInfo );
        return structs;
      } catch( Exception ex )
      {
        LogWrapper.Exception( ex );
        return structs;
      }
    }

    /// <summary>
    /// 读取指定的SnapShot文件数据
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <returns></returns>
    public SnapShotStruct GetSnapShotStruct( SnapShotFileInfo fileInfo )
    {
      SnapShotStruct structs = new SnapShotStruct();
      try
      {
        // Set before the image read, so a failed image fetch still returns a struct that names its
        // file. A null fileInfo is stored here, then fileInfo.Guid throws, and the struct comes
        // back with a null SnapShotFileInfo.
        structs.SnapShotFileInfo = fileInfo;
        structs.SnapShotImage = this.DeviceInstance.GetDataManagerImage( DataManagerType.SNAPSHOT, fileInfo.Guid );
        return structs;
      } catch( Exception ex )
      {
        LogWrapper.Exception( ex );
        return structs;
      }
    }
    #endregion

    #region 通信相关
    /// <summary>
    /// 根据用户的通信设置修改通信参数
    /// </summary>
    private void SetConfiguration()
    {

      //通信超时
      this.DeviceInstance.Policy.RequestTimeOut = this.RequestDelauMs;
      //接收发送超时
      this.DeviceInstance.Policy.ReceiveIdleTimeOut = this.ReceiveDelayMs;
      //最大通信次数
      this.DeviceInstance.Policy.TryCount = this.TryCount;
    }
    #endregion

    #region 实验数据处理

    /// <summary>
    /// 得到当前的DIInstrument信息
    /// </summary>
    public TaskCalculate GetTaskCalculate( DIInstrument device, DITResultProcessPointList resultList )
    {
      // Starts from a default TaskCalculate, and each metric is copied in only when its
      // calculation produced a value. A failed metric leaves its field at the default while the
      // others still fill in.
      TaskCalculate struc = new TaskCalculate();
      try
      {
        // 最大误差
        ErrorResult dataMax = this.CalculateMaxError( device, resultList );
        if( dataMax != null )
          struc.MaxError = (double)dataMax.RealError;
        // Each Calculate helper catches its own exceptions and returns null, so a failure skips
        // only this field; the outer catch covers what remains, such as the casts.
        ErrorResult hysteresis = this.CalculateMaxHysteresis( device, resultList );
        if( hysteresis != null )
          struc.MaxHysteresis = (double)hysteresis.RealError;
        // Zero & Span Error
        Tuple<ErrorResult, ErrorResult> spanErrors = this.CalculateZeroSpanError( device, resultList );
        if( spanErrors != null )
        {
          // CalculateZeroSpanError returns a tuple of two nulls on failure, not null, and either
          // item can be null, so each one is checked before use.
          if( spanErrors.Item1 != null )
            struc.ZeroError = (double)spanErrors.Item1.RealError;
          if( spanErrors.Item2 != null )
            struc.FullError = (double)spanErrors.Item2.RealError;
        }
        return struc;
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return struc;
      }
    }

    /// <summary>
    /// 得到当前的DIInstrument信息 Tap功能专用
    /// </summary>
    /// <returns></returns>
    public TaskCalculate GetTapTaskCalculate( DIInstrument device, DITResultProcessPointList resultList )
    {
      // Same accumulation as the process variant, but it uses the tapped error helpers. It also
      // adds TappingTolerance, taken from the device alone, and MaxTappingShift, the largest
      // tapped displacement in resultList.
      TaskCalculate struc = new TaskCalculate();
      try
      {
        // 最大误差
        ErrorResult dataMax = this.CalculateMaxTappedError( device, resultList );
        if( dataMax != null )
          struc.MaxError = (double)dataMax.RealError;
        // 最大回差
        ErrorResult hysteresis = this.CalcMaxTappedHysteresis( device, resultList );
        if( hysteresis != null )
          struc.MaxHysteresis = (double)hysteresis.RealError;
        Tuple<ErrorResult, ErrorResult> spanErrors = this.CalcTappedZeroSpanError( device, resultList );
        if( spanErrors != null )
        {
          // 这里会出现一个为空、一个不为空的情况
          if( spanErrors.Item1 != null )
            struc.ZeroError = (double)spanErrors.Item1.RealError;
          if( spanErrors.Item2 != null )
            struc.FullError = (double)spanErrors.Item2.RealError;
        }
        // TEC的容差
        TValue tapTol = this.GetTappingDisplacementTolerance( device );
        // Only TValue.Value is stored, so the decimal count carried by the TValue is not kept.
        if( tapTol != null )
          struc.TappingTolerance = tapTol.Value;
        // 当前测试数据的最大Tap值s
        TValue tapMax = this.GetMaxTappingDisplacement( device, resultList );
        if( tapMax != null )
          struc.MaxTappingShift = tapMax.Value;
        return struc;
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return struc;
      }
    }

    /// <summary>
    /// 得到当前的DIInstrument信息 开关功能
    /// </summary>
    /// <returns></returns>
    public TaskCalculate GetTaskCalculate( DIInstrument device, double setPoint, SwitchSetActionType actionType, DITResultContactPointList resultList )
    {
      TaskCalculate struc = new TaskCalculate();
      try
      {
        // diff receives the out value of both averaging calls below. The second call overwrites
        // the first, so the repeatability step sees the max-minus-min spread of the points matched
        // by the second status.
        double diff = 0;
        // With actionType Low, the action average comes from Closed points and the reset average
        // from Open points; any other actionType swaps them. For example, Low with Closed points
        // at 2.0, 2.2 and 2.1 gives an action average of 2.1.
        TValue actionValueAvg = this.GetSwitchingValueAvg( resultList, actionType == SwitchSetActionType.Low ? DISwitchStatus.Closed : DISwitchStatus.Open, out diff );
        TValue resetValueAvg = this.GetSwitchingValueAvg( resultList, actionType == SwitchSetActionType.Low ? DISwitchStatus.Open : DISwitchStatus.Closed, out diff );
        // 设定点偏离误差
        ErrorResult spError = this.CalculateSwitchSetPointDiviationError( device, setPoint, resetValueAvg );
        // The setpoint deviation is measured against the reset average, and the double setPoint
        // converts to TValue when it is passed in. If no points matched, a null average reaches
        // the helper, and any exception there gives null here.
        if( spError != null )
          struc.SetpointError = (double)spError.RealError;
        // 重复性功能
        ErrorResult repError = this.CalculateSwitchRepeatability( device, setPoint, diff );
        // By this point diff is the spread of the reset-status points, or 0 when none matched.
        if( repError != null )
          struc.RepeatError = (double)repError.RealError;
        // 不感带
        Tuple<double?, double?> dbDbError = this.CalculateSwitchDeadband( device, resetValueAvg, actionValueAvg );
        // The reset average fills the helper's actionValueAvg parameter and the action average
        // fills its resetValueAvg parameter. The helper takes the absolute difference, so the
        // deadband value is the same either way, but its decimals come from the reset average. On
        // failure the helper returns a pair of nulls, so the HasValue checks decide what gets
        // copied.
        if( dbDbError != null )
        {
          if( dbDbError.Item1.HasValue ) struc.Deadband = dbDbError.Item1.Value;
          if( dbDbError.Item2.HasValue ) struc.DeadbandError = dbDbError.Item2.Value;
        }
        return struc;
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return struc;
      }
    }

    /// <summary>
    /// 计算体积流量计
    /// </summary>
    /// <param name="kParameter"></param>
    /// <param name="totalFlow"></param>
    /// <param name="input"></param>
    /// <param name="output"></param>
    /// <returns></returns>
    public TaskCalculate CalculateError_VolumeTotalizers( double kParameter, double totalFlow, double input, double output )
    {
      TaskCalculate item = new TaskCalculate();
      try
      {
        // Error of one totalizer reading is output minus k times input. For example, k 2.0, input
        // 5.0 and output 10.4 give 10.4 - 10.0 = 0.4; NaN inputs give NaN.
        item.SetpointError = output - ( kParameter * input );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
      }
      return item;
    }
    /// <summary>
    /// 计算体积流量计
    /// </summary>
    /// <param name="kParameter"></param>
    /// <param name="totalFlow"></param>
    /// <param name="results"></param>
    /// <returns></returns>
    public TaskCalculate CalculateMaxError_VolumeTotalizers( double kParameter, double totalFlow, DITResultProcessPointList results )
    {
      TaskCalculate maxItem = new TaskCalculate();
      try
      {
        for( int i = 0; i < results.ResultPoints.Count; i++ )
        {
          TaskCalculate item = CalculateError_VolumeTotalizers( kParameter, totalFlow, results.ResultPoints[ i ].InputValue, results.ResultPoints[ i ].OutputValue );
          // Keeps the item with the largest absolute SetpointError. Because the test is strict, on
          // equal magnitudes the newer item replaces the kept one. For example, errors -0.6 then
          // 0.4 keep -0.6, sign included. An empty ResultPoints returns the starting default item,
          // and a throw part way through returns the best item found so far.
          maxItem = Math.Abs( maxItem.SetpointError ) > Math.Abs( item.SetpointError ) ? maxItem : item;
        }
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
      }
      return maxItem;
    }

    #region Tapped的误差系列
    /// <summary>
    /// 取得Tapping跳变位移的值
    /// </summary>
    /// <param name="device"></param>
    /// <returns></returns>
    public TValue GetTappingDisplacementTolerance( DIInstrument device )
    {
      try
      {
        // TErrorCalculation does the work; any exception becomes a logged null, which
        // GetTapTaskCalculate treats as a field to leave unset.
        return TErrorCalculation.GetTappingDisplacementTolerance( device );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    /// <summary>
    /// 取得Tap值
    /// </summary>
    /// <param name="point"></param>
    /// <returns></returns>
    public TValue GetTappedDisplacement( DITResultProcessPoint point )
    {
      try
      {
        // Displacement of a single point; GetMaxTappingDisplacement works over a whole list
        // instead.
        return TErrorCalculation.GetTappedDisplacement( point );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    /// <summary>
    /// 取得所有值中的Tap最大值
    /// </summary>
    /// <param name="device"></param>
    /// <param name="resultList"></param>
    /// <returns></returns>
    public TValue GetMaxTappingDisplacement( DIInstrument device, DITResultProcessPointList resultList )
    {
      try
      {
        // Returns a logged null on any exception, so GetTapTaskCalculate then leaves
        // MaxTappingShift unset.
        return TErrorCalculation.GetMaxTappingDisplacement( device, resultList );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    #endregion

    /// <summary>
    /// 计算误差
    /// </summary>
    public ErrorResult CalculateError( DIInstrument instrument, TValue input, TValue output )
    {
      try
      {
        // Error for one input/output pair. It returns null on any exception, so callers must check
        // for null before reading RealError.
        return TErrorCalculation.CalculateError( instrument, input, output );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    /// <summary>
    /// 计算最大误差
    /// </summary>
    public ErrorResult CalculateMaxError( DIInstrument device, DITResultProcessPointList resultList )
    {
      try
      {
        return TErrorCalculation.CalculateMaxError( device, resultList );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    /// <summary>
    /// 计算最大回差
    /// </summary>
    public ErrorResult CalculateMaxHysteresis( DIInstrument device, DITResultProcessPointList resultList )
    {
      try
      {
        return TErrorCalculation.CalcMaxHysteresis( device, resultList );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    /// <summary>
    /// 计算ZeroSpanError
    /// </summary>
    public Tuple<ErrorResult, ErrorResult> CalculateZeroSpanError( DIInstrument device, DITResultProcessPointList resultList )
    {
      try
      {
        ErrorResult[] result = TErrorCalculation.CalcZeroSpanError( device, resultList );
        // Index 0 becomes Item1, which GetTaskCalculate reads as the zero error, and index 1
        // becomes Item2, read as the full-scale error. A null array, or an array shorter than two,
        // throws here and is turned into the pair of nulls.
        return new Tuple<ErrorResult, ErrorResult>( result[ 0 ], result[ 1 ] );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return new Tuple<ErrorResult, ErrorResult>( null, null );
      }
    }
    /// <summary>
    /// 计算【Tap模式】下的最大误差
    /// </summary>
    public ErrorResult CalculateMaxTappedError( DIInstrument device, DITResultProcessPointList resultList )
    {
      try
      {
        return TErrorCalculation.CalculateMaxTappedError( device, resultList );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    /// <summary>
    /// 计算最大回差
    /// </summary>
    public ErrorResult CalcMaxTappedHysteresis( DIInstrument device, DITResultProcessPointList resultList )
    {
      try
      {
        return TErrorCalculation.CalcMaxTappedHysteresis( device, resultList );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    /// <summary>
    /// 计算ZeroSpanError
    /// </summary>
    public Tuple<ErrorResult, ErrorResult> CalcTappedZeroSpanError( DIInstrument device, DITResultProcessPointList resultList )
    {
      try
      {
        ErrorResult[] result = TErrorCalculation.CalcTappedZeroSpanError( device, resultList );
        // Same index mapping as CalculateZeroSpanError, applied to the tapped data.
        return new Tuple<ErrorResult, ErrorResult>( result[ 0 ], result[ 1 ] );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return new Tuple<ErrorResult, ErrorResult>( null, null );
      }
    }
    /// <summary>
    /// 计算【开关模式】下的设定点偏离误差
    /// </summary>
    public ErrorResult CalculateSwitchSetPointDiviationError( DIInstrument device, TValue setpoint, TValue switchingValueAvg )
    {
      try
      {
        return TErrorCalculation.CalculateSwitchSetPointDiviationError( device, setpoint, switchingValueAvg );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }
    /// <summary>
    /// 计算重复性
    /// </summary>
    public ErrorResult CalculateSwitchRepeatability( DIInstrument device, TValue setpoint, double maxDiff )
    {
      try
      {
        return TErrorCalculation.CalculateSwitchRepeatability( device, setpoint, maxDiff );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return null;
      }
    }

    /// <summary>
    /// 计算不感带
    /// </summary>
    private Tuple<double?, double?> CalculateSwitchDeadband( DIInstrument device, TValue actionValueAvg, TValue resetValueAvg )
    {
      // The spec limits come from the first matching type among DILimitSwitch, DIPressureSwitch
      // and DITemperatureSwitchWithSensor; for any other device type both limits stay NaN.
      try
      {
        double diffSpec_Min = double.NaN, diffSpec_Max = double.NaN;
        DILimitSwitch limitSwitch = device as DILimitSwitch;
        if( limitSwitch != null )
        {
          diffSpec_Min = limitSwitch.DeadbandMin;
          diffSpec_Max = limitSwitch.DeadbandMax;
        } else
        {
          DIPressureSwitch pressureSwitch = device as DIPressureSwitch;
          if( pressureSwitch != null )
          {
            diffSpec_Min = pressureSwitch.DeadbandMin;
            diffSpec_Max = pressureSwitch.DeadbandMax;
          } else
          {
            DITemperatureSwitchWithSensor temperatureSwitch = device as DITemperatureSwitchWithSensor;
            if( temperatureSwitch != null )
            {
              diffSpec_Min = temperatureSwitch.DeadbandMin;
              diffSpec_Max = temperatureSwitch.DeadbandMax;
            }
          }
        }
        // The measured deadband is the absolute gap between the two averages, cast to float before
        // Math.Abs and tagged with the first argument's decimals. A null first argument makes this
        // line throw, and the catch then returns a pair of nulls.
        TValue diffMeasured = new TValue( Math.Abs( (float)( actionValueAvg - resetValueAvg ) ), actionValueAvg.Decimals );
        double dbDbError = 0;
        // The error is the distance outside the min..max spec band, and 0 inside it. For example,
        // averages 10.5 and 9.8 give 0.7: a spec of 1.0..2.0 gives 1.0 - 0.7 = 0.3, 0.2..0.5 gives
        // 0.7 - 0.5 = 0.2, and 0.5..1.0 leaves 0.
        if( diffMeasured < diffSpec_Min )
        {
          dbDbError = Math.Abs( (float)( ( (TValue)diffSpec_Min ) - diffMeasured ) );
        } else if( diffMeasured > diffSpec_Max )
        {
          dbDbError = Math.Abs( (float)( diffMeasured - ( (TValue)diffSpec_Max ) ) );
        }
        // Item1 is the measured deadband converted from TValue to double?, and Item2 is its error.
        return new Tuple<double?, double?>( diffMeasured, dbDbError );
      } catch( Exception eee )
      {
        LogWrapper.Exception( eee );
        return new Tuple<double?, double?>( null, null );
      }
    }
    /// <summary>
    /// 取得平均值
    /// </summary>
    public TValue GetSwitchingValueAvg( DITResultContactPointList resultList, DISwitchStatus status, out double maxDiff )
    {
      double sum = 0;
      int count = 0;
      int decimals = 0;
      maxDiff = 0;
      double max = 0;
      double min = 0;
      // Selects the points with the requested switch status and averages their ActionValue,
      // tracking min and max for the spread. For example, Closed points 1.0, 1.2 and 1.1 give sum
      // 3.3, count 3, average 1.1 and maxDiff 0.2. There is no try here, so a null resultList or
      // ResultPoints throws to the caller.
      List<DITResultContactPoint> statusValues = resultList.ResultPoints.Where( item => item.SwStatus == status ).ToList();
      if( statusValues != null )
      {
        foreach( DITResultContactPoint dic in statusValues )
        {
          if( dic != null )
          {
            // The first non-null point seeds both max and min, so the zero initial values never
            // enter the spread; all-negative values still give the right min and max.
            if( count == 0 ) max = min = dic.ActionValue;
            else
            {
              if( max < dic.ActionValue ) max = dic.ActionValue;
              if( min > dic.ActionValue ) min = dic.ActionValue;
            }
            sum += dic.ActionValue;
            count++;
            // Overwritten on each point, so the result uses the decimals of the last matching
            // point.
            decimals = dic.ActionValueDecimal;
          }
        }
        // With no matching non-null point, count stays 0, null is returned and maxDiff stays 0;
        // GetTaskCalculate passes that null on to the error helpers.
        if( count > 0 )
        {
          maxDiff = Math.Abs( max - min );
          return new TValue( sum / count, decimals );
        }
      }

      return null;
    }
    #endregion

    #region USB掉线

    public override void UsbDeviceClose()
    {
      // Runs the base handling before closing the device. Unlike Dispose it does not depend on a
      // disposing flag, and unlike the explicit Close it does not catch an exception thrown while
      // closing.
      base.UsbDeviceClose();
      this.DeviceInstance.Close();
    }
    #endregion

    #endregion
  }
}
