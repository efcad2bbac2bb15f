/*
 * Holds a calibration record as read-only value types with fixed-size fields. There is an as-found
 * and an as-left CalDataStruct, and each has a date, 22 input and 22 output floats (11 rising
 * points, then 11 falling), a 20-byte zero-terminated text field and a special-parameter block.
 * The shown members never write these private fields, so their values come from filling the
 * struct's memory as a whole. The point-list getters copy the fixed buffers into new lists on
 * every call. StandardList and IndicatorList fold the rising and falling points into one sequence,
 * IndicatorErrorPercentList turns that sequence into percent-of-range errors, and MaxErrorPercent,
 * MaxHysteresisErrorPercent, MaxSpanError and the deadband methods reduce lists to single figures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace torlaRia.Main.Instrument
{
    /// <summary>
    /// CPPI 校准数据结构体
    /// </summary>
    public struct TaskCPPICalDataStruct
    {
        /// <summary>
        /// 原始记录
        /// </summary>
        private CalDataStruct AsFoundData;

        /// <summary>
        /// 调整后的记录
        /// </summary>
        private CalDataStruct AsLeftData;

        /// <summary>
        /// 获取原始记录
        /// </summary>
        public CalDataStruct CalDataAsFound
        {
            get
            {
                // CalDataStruct is a struct, so the caller gets a copy, and changing it does not
                // change this record.
                return this.AsFoundData;
            }
        }

        /// <summary>
        /// 获取调整后的记录
        /// </summary>
        public CalDataStruct CalDataAsLeft
        {
            get
            {
                return this.AsLeftData;
            }
        }
    }

    /// <summary>
    ///  校准数据结构体
    /// </summary>
    public unsafe struct CalDataStruct
    {
        /// <summary>
        /// 校准日期
        /// </summary>
        private CalDateTime UpdateDateTime;

        /// <summary>
        /// 递增和递减过程各11个校准点输入数据
        /// </summary>
        private fixed float InputPointList[22];

        /// <summary>
        /// 递增和递减过程各11个校准点输出数据
        /// </summary>
        private fixed float OutputPointList[22];

        /// <summary>
        /// PMSn
        /// </summary>
        private fixed byte PMSn[20];

        /// <summary>
        /// 特殊的参数
        /// </summary>
        private CalDataSpecialParameter SpecialParam;

        /// <summary>
        /// 获得校准日期
        /// </summary>
        public DateTime CalDataUpdateDateTime
        {
            get
            {
                // A zero year, month or day becomes 1, so an all-zero date yields 0001-01-01
                // 00:00:00 instead of throwing. Hour, minute and second pass through as stored, so
                // a value such as hour 24 or month 13 still throws ArgumentOutOfRangeException.
                return new DateTime(
                         this.UpdateDateTime.DateYear == 0 ? 1 : this.UpdateDateTime.DateYear,
                        this.UpdateDateTime.DateMonth == 0 ? 1 : this.UpdateDateTime.DateMonth,
                        this.UpdateDateTime.DateDay == 0 ? 1 : this.UpdateDateTime.DateDay,
                        this.UpdateDateTime.DateHour,
                        this.UpdateDateTime.DateMinute,
                        this.UpdateDateTime.DateSecond);
            }
        }

        /// <summary>
        /// 递增过程的11个校准点输入数据
        /// </summary>
        public List<float> UpProcessInputPointList
        {
            get
            {
                List<float> list = new List<float>();
                float[] buffer = new float[11];
                // Both buffers are pinned: the managed array and the fixed buffer inside this
                // struct. Elements 0 to 10 of InputPointList are the rising points.
                fixed (float* buffer2 = buffer, buffer3 = this.InputPointList)
                {
                    // The byte count is 11 * 4 = 44, the size of 11 floats, taken from the start
                    // of the buffer.
                    Win32.memcpy(buffer2, buffer3, buffer.Length * 4);
                }
                list.AddRange(buffer);
                return list;
            }
        }

        /// <summary>
        /// 递减过程的11个校准点输入数据
        /// </summary>
        public List<float> DownProcessInputPointList
        {
            get
            {
                List<float> list = new List<float>();
                float[] buffer = new float[11];
                fixed (float* buffer2 = buffer, buffer3 = this.InputPointList)
                {
                    // The offset of 11 floats starts at element 11, the falling half, which is
                    // read in stored order.
                    Win32.memcpy(buffer2, buffer3 + 11, buffer.Length * 4);
                }
                list.AddRange(buffer);
                return list;
            }
        }

        /// <summary>
        /// 递增过程的11个校准点输出数据
        /// </summary>
        public List<float> UpProcessOutputPointList
        {
            get
            {
                List<float> list = new List<float>();
                float[] buffer = new float[11];
                fixed (float* buffer2 = buffer, buffer3 = this.OutputPointList)
                {
                    // This works like the rising input list, but reads elements 0 to 10 of
                    // OutputPointList.
                    Win32.memcpy(buffer2, buffer3, buffer.Length * 4);
                }
                list.AddRange(buffer);
                return list;
            }
        }

        /// <summary>
        /// 递减过程的11个校准点输出数据
        /// </summary>
        public List<float> DownProcessOutputPointList
        {
            get
            {
                List<float> list = new List<float>();
                float[] buffer = new float[11];
                fixed (float* buffer2 = buffer, buffer3 = this.OutputPointList)
                {
                    // This reads elements 11 to 21 of OutputPointList, the falling output points.
                    Win32.memcpy(buffer2, buffer3 + 11, buffer.Length * 4);
                }
                list.AddRange(buffer);
                return list;
            }
        }

        /// <summary>
        /// 获取11个校准点的上行过程误差
        /// </summary>
        public List<float> UpIndicatorErrorList(float standardValue)
        {
            // All 11 rising outputs are used whatever the point count, and one standard value is
            // subtracted from each. For example, an output of 4.02 with a standard of 4 gives
            // about 0.02.
            return this.UpProcessOutputPointList.Select(s => s - standardValue).ToList();
        }

        /// <summary>
        /// 获取11个校准点的下行过程误差
        /// </summary>
        public List<float> DownIndicatorErrorList(float standardValue)
        {
            return this.DownProcessOutputPointList.Select(s => s - standardValue).ToList();
        }

        /// <summary>
        /// 获取最大误差值
        /// </summary>
        public float MaxIndicatorError(List<float> errorList)
        {
            return MaxErrorPercent(errorList);
        }

        /// <summary>
        /// 切换式显示的误差值
        /// </summary>
        public float SwitchMaxIndicatorError(List<float> errorList)
        {
            // SwitchMaxError averages the list rather than taking its largest entry.
            return SwitchMaxError(errorList);
        }

        /// <summary>
        /// 获取最大百分比误差
        /// </summary>
        public float MaxErrorPercent(List<float> errorList)
        {
            // Starting at 0 means an empty list returns 0.
            float result = 0;
            for (int i = 0; i < errorList.Count; i++)
            {
                // This keeps the signed value with the largest magnitude. Because of >=, a later
                // tie wins, so [-2, 2] gives 2. A NaN entry never passes the comparison and is
                // ignored.
                if (System.Math.Abs(errorList[i]) >= System.Math.Abs(result))
                {
                    result = errorList[i];
                }
            }
            return result;
        }

        /// <summary>
        /// 最大切换式误差
        /// </summary>
        public float SwitchMaxError(List<float> errorList)
        {
            // NaN entries are dropped first. If none remain, Average throws
            // InvalidOperationException.
            float result = errorList.Where(error => !double.IsNaN(error)).Average();
            return result;
        }

        /// <summary>
        /// 获取最大回差误差百分比
        /// </summary>
        public float MaxHysteresisErrorPercent(TaskCalPointMode calPointMode, int calPointCount, List<float> indicatorErrorPercentList)
        {
            // This half count matches OneWayDataList. For example, dissymmetric with 9 points
            // gives 5, and other modes with 10 points give 5.
            int maxCalPointCount = calPointMode == TaskCalPointMode.Dissymmetric ? (calPointCount + 1) / 2 : calPointCount / 2;
            List<float> hysteresisList = new List<float>();
            for (int i = 0; i < maxCalPointCount; i++)
            {
                // Each rising entry i is paired with its mirror at Count-1-i, where the folded
                // list places the falling value for the same point. With 10 entries, i=0 pairs
                // index 0 with index 9. In dissymmetric mode with 9 entries, the middle pair is
                // index 4 with itself and gives 0.
                hysteresisList.Add(System.Math.Abs(indicatorErrorPercentList[indicatorErrorPercentList.Count - 1 - i] - indicatorErrorPercentList[i]));
            }
            return MaxErrorPercent(hysteresisList);
        }

        /// <summary>
        /// 获取最大跨区误差百分比
        /// </summary>
        public float MaxSpanError(float outputMin, float outputMax, int realPointCount)
        {
            float fSpan = outputMax - outputMin;
            // realPointCount - 1 indexes the last point actually used. A count of 0 or above 11
            // throws ArgumentOutOfRangeException.
            float spanUp = UpProcessOutputPointList[realPointCount - 1] - UpProcessOutputPointList[0];
            float spanDown = DownProcessOutputPointList[realPointCount - 1] - DownProcessOutputPointList[0];
            // This picks whichever measured span deviates more from the nominal span, and the
            // rising span wins a tie. Example: min 4, max 20 gives fSpan 16. With spanUp 16.1 and
            // spanDown 15.95, 0.1 >= 0.05 selects 16.1, so the error is (16.1 - 16) / 16 * 100 =
            // 0.625.
            float spanMax = System.Math.Abs(spanUp - fSpan) >= System.Math.Abs(spanDown - fSpan) ? spanUp : spanDown;
            float maxSpanError = (spanMax - System.Math.Abs(outputMax - outputMin)) / System.Math.Abs(outputMax - outputMin) * 100;
            return maxSpanError;
        }

        /// <summary>
        /// 此方法用于转换数据格式  上行数据在前，下行数据倒序在后
        /// </summary>
        private List<float> OneWayDataList(TaskCalPointMode calPointMode, int calPointCount, List<float> upList, List<float> downList)
        {
            List<float> list = new List<float>();
            // For dissymmetric 9: the half count is 5, and the list is up[0..4] then down[3..0], 9
            // entries with the top point once. For other modes with 10: the half count is 5, and
            // the list is up[0..4] then down[4..0], 10 entries. The length is always 2 * half,
            // minus 1 in dissymmetric mode.
            int calPointHalfCount = calPointMode == TaskCalPointMode.Dissymmetric ? (calPointCount + 1) / 2 : calPointCount / 2;
            for (int i = 0; i < calPointHalfCount; i++)
            {
                list.Add(upList[i]);
            }
            for (int i = calPointHalfCount - 1; i >= 0; i--)
            {
                // In dissymmetric mode the top falling point is skipped, so the rising top point
                // stands alone at the peak.
                if (i == (calPointHalfCount - 1) && calPointMode == TaskCalPointMode.Dissymmetric)
                {
                    //非奇对称
                }
                else
                    list.Add(downList[i]);
            }
            return list;
        }

        /// <summary>
        /// 获取标准值集合
        /// </summary>
        public List<float> StandardList(TaskCalPointMode calPointMode, int calPointCount)
        {
            return OneWayDataList(calPointMode, calPointCount, UpProcessInputPointList, DownProcessInputPointList);
        }

        /// <summary>
        /// 获取指示值集合
        /// </summary>
        public List<float> IndicatorList(TaskCalPointMode calPointMode, int calPointCount)
        {
            return OneWayDataList(calPointMode, calPointCount, UpProcessOutputPointList, DownProcessOutputPointList);
        }

        /// <summary>
        /// 获取精度等级集合
        /// </summary>
        public List<float> accuracyList(TaskCalPointMode calPointMode, int calPointCount, float fsAccuracy, float rdAccuracy, int fsPercent, float inputRangeValue)
        {
            List<float> list = new List<float>();
            // Half count as in OneWayDataList, so each limit lines up with the standard and
            // indicator value of the same index.
            int calPointHalfCount = calPointMode == TaskCalPointMode.Dissymmetric ? (calPointCount + 1) / 2 : calPointCount / 2;
            for (int i = 0; i < calPointHalfCount; i++)
            {
                // At or below inputRangeValue * fsPercent / 100, the limit is the full-scale accuracy.
                // Above it, the reading accuracy is scaled by input / range. For example, with
                // rdAccuracy 0.1 at 80 of 100, the limit is 0.08.
                if (UpProcessInputPointList[i] <= inputRangeValue * fsPercent / 100f)
                {
                    list.Add(fsAccuracy);
                }
                else
                {
                    // Limits for the falling half below are also computed from
                    // UpProcessInputPointList at the same index.
                    list.Add(rdAccuracy * UpProcessInputPointList[i] / inputRangeValue);
                }
            }
            // Runs from the top point down to 0. In dissymmetric mode the top point is skipped,
            // matching the single top point in OneWayDataList.
            for (int i = calPointHalfCount - 1; i >= 0; i--)
            {
                if (i == (calPointHalfCount - 1) && calPointMode == TaskCalPointMode.Dissymmetric)
                {
                    //非奇对称
                }
                else
                {
                    if (UpProcessInputPointList[i] <= inputRangeValue * fsPercent / 100f)
                    {
                        list.Add(fsAccuracy);
                    }
                    else
                    {
                        list.Add(rdAccuracy * UpProcessInputPointList[i] / inputRangeValue);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取测量点示值误差百分比
        /// </summary>
        public List<float> IndicatorErrorPercentList(TaskCalPointMode calPointMode, int calPointCount, List<float> calPointList, List<float> calPointExpectList, float inputRangeValue, float outputRangeValue)
        {
            List<float> list = new List<float>();
            List<float> standardList = StandardList(calPointMode, calPointCount);
            List<float> indicatorValueList = IndicatorList(calPointMode, calPointCount);
            // This indexes all four lists up to calPointCount. The folded lists must be that long,
            // and they fall short when dissymmetric mode gets an even count. For example, 10 folds
            // to 9 entries, and the loop then throws ArgumentOutOfRangeException.
            for (int i = 0; i < calPointCount; i++)
            {
                float value = 0;
                // The output deviation as a fraction of the output range has the input deviation
                // as a fraction of the input range taken from it, and the result is scaled to
                // percent. Example: indicator 12.1, expected 12, output range 16, and standard
                // equal to its cal point, gives (0.1 / 16 - 0) * 100 = 0.625.
                value = ((indicatorValueList[i] - calPointExpectList[i]) / outputRangeValue - (standardList[i] - calPointList[i]) / inputRangeValue) * 100;
                list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// 最大误差
        /// </summary>
        public float MaxIndicatorErrorPercent(List<float> errorList)
        {
            return MaxErrorPercent(errorList);
        }

        /// <summary>
        /// 死点
        /// </summary>
        public float Deadband(int calPointCount)
        {
            float deadband = 0;
            // Only the first three points count, or fewer if calPointCount is smaller. Each check
            // reads the list getters again, and each read makes a fresh copy.
            for (int j = 0; j < calPointCount; j++)
            {
                if (j >= 3)
                {
                    break;
                }
                // A point where either direction is NaN is skipped. If every point is skipped, the
                // result stays 0.
                if (float.IsNaN(UpProcessOutputPointList[j]) || float.IsNaN(DownProcessOutputPointList[j]))
                {
                    continue;
                }
                else
                {
                    // For example, rising [4.00, 8.02] and falling [4.01, 7.98] give 0.01 and then
                    // 0.04, so 0.04 is kept.
                    float deadband1 = System.Math.Abs(UpProcessOutputPointList[j] - DownProcessOutputPointList[j]);
                    if (System.Math.Abs(deadband1) >= System.Math.Abs(deadband))
                    {
                        deadband = deadband1;
                    }
                }
            }

            return deadband;
        }

        /// <summary>
        /// 死点误差
        /// </summary>
        public float DeadbandError(int calPointCount, float deadbandMin, float deadbandMax)
        {
            float deadband = Deadband(calPointCount);
            // For example, a deadband of 0.04 with a min of 0 and a max of 0.05 gives |0.04 -
            // 0.05| = 0.01.
            float deadbandSpan = System.Math.Abs(deadbandMax - deadbandMin);
            float deadbandResult = deadband - deadbandSpan;
            return System.Math.Abs(deadbandResult);
        }

        /// <summary>
        /// PMSN参考值
        /// </summary>
        public string CalDataReferencePMSN
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                fixed (byte* buffer = this.PMSn)
                {

                    // This reads at most 20 bytes and stops at the first zero. If there is no
                    // zero, all 20 bytes are used.
                    for (int i = 0; i < 20; i++)
                    {
                        if (buffer[i] == 0)
                        {
                            break;
                        }
                        // Each byte becomes the char of the same value, so bytes 0x80 to 0xFF map
                        // to U+0080 to U+00FF. Multi-byte encodings are not decoded.
                        sb.Append((char)buffer[i]);
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        ///  特殊的参数
        /// </summary>
        public CalDataSpecialParameter CalDataSpecialParam
        {
            // This returns a copy of the value-type block.
            get { return this.SpecialParam; }
        }
    }

    /// <summary>
    /// 校准时间
    /// </summary>
    public struct CalDateTime
    {
        /// <summary>
        /// 年
        /// </summary>
        private ushort Year;

        /// <summary>
        /// 月
        /// </summary>
        private byte Month;

        /// <summary>
        /// 日
        /// </summary>
        private byte Day;

        /// <summary>
        /// 周
        /// </summary>
        private byte Week;

        /// <summary>
        /// 小时
        /// </summary>
        private byte Hour;

        /// <summary>
        /// 分钟
        /// </summary>
        private byte Minute;

        /// <summary>
        /// 秒
        /// </summary>
        private byte Second;

        /// <summary>
        /// 年
        /// </summary>
        public int DateYear
        {
            get
            {
                return this.Year;
            }
            set
            {
                // The int is narrowed to ushort, which keeps only the low 16 bits in an unchecked
                // context. For example, 70000 is stored as 4464.
                this.Year = (ushort)value;
            }
        }

        /// <summary>
        /// 月
        /// </summary>
        public int DateMonth
        {
            get
            {
                return this.Month;
            }
            set
            {
                // The byte cast keeps only the low 8 bits in an unchecked context. For example,
                // 256 is stored as 0 and -1 as 255. DateDay, DateWeek, DateHour, DateMinute and
                // DateSecond work the same way.
                this.Month = (byte)value;
            }
        }

        /// <summary>
        /// 日
        /// </summary>
        public int DateDay
        {
            get
            {
                return this.Day;
            }
            set
            {
                this.Day = (byte)value;
            }
        }

        /// <summary>
        /// 周
        /// </summary>
        public int DateWeek
        {
            get
            {
                return this.Week;
            }
            set
            {
                this.Week = (byte)value;
            }
        }

        /// <summary>
        /// 时
        /// </summary>
        public int DateHour
        {
            get
            {
                return this.Hour;
            }
            set
            {
                this.Hour = (byte)value;
            }
        }

        /// <summary>
        /// 分
        /// </summary>
        public int DateMinute
        {
            get
            {
                return this.Minute;
            }
            set
            {
                this.Minute = (byte)value;
            }
        }

        /// <summary>
        /// 秒
        /// </summary>
        public int DateSecond
        {
            get
            {
                return this.Second;
            }
            set
            {
                this.Second = (byte)value;
            }
        }
    }

    /// <summary>
    /// 校准数据中特殊的参数
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct CalDataSpecialParameter
    {
        /// <summary>
        /// HART信息参数
        /// </summary>
        [FieldOffset(0)]
        private HartInfoStruct _HartInfo;

        /// <summary>
        /// HART信息参数
        /// </summary>
        public HartInfoStruct HartInfo
        {
            // Because of the explicit layout, _HartInfo starts at byte 0 of this block.
            get { return this._HartInfo; }
        }
    }

    /// <summary>
    /// 校准数据中特殊的参数_Hart
    /// </summary>
    public unsafe struct HartInfoStruct
    {
        /// <summary>
        /// Hart设备ID
        /// </summary>
        private UInt32 DeviceId;

        /// <summary>
        /// Hart计的位标签值
        /// </summary>
        private fixed byte Tag[9];

        /// <summary>
        /// Hart设备ID
        /// </summary>
        public int HartDeviceID
        {
            // In an unchecked context, a device ID above int.MaxValue comes back negative.
            get { return (int)this.DeviceId; }
        }

        /// <summary>
        /// Hart计的位标签值
        /// </summary>
        public string HartTag
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                fixed (byte* buffer = this.Tag)
                {
                    // This works like CalDataReferencePMSN: it reads up to 9 bytes, stops at the
                    // first zero, and maps each byte straight to a char.
                    for (int i = 0; i < 9; i++)
                    {
                        if (buffer[i] == 0)
                        {
                            break;
                        }
                        sb.Append((char)buffer[i]);
                    }
                }
                return sb.ToString();
            }
        }
    }
}
