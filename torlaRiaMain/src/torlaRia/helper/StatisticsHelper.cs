/*
 * Computes statistics for one channel of data-logger rows, where index picks one entry of each
 * row's ChnnelDatas. The maximum and minimum each come from a single pass, and their time variants
 * return the ChannelTime of the first row that holds the extreme. GetAvg and the deviation both
 * work on the column built by GetListValue and round their results to five decimal places. Every
 * method except GetPTP and GetListValue logs an exception through LogWrapper and returns 0.0 or an
 * empty string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Devices.DPCEX;
using torlaRia.Main;

namespace torlaRia.helper
{
    public class StatisticsHelper
    {
        /// <summary>
        /// 获得最大值
        /// </summary>
        /// <param name="rows">One-ChannelDatas.Length</param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static double GetMaxValue(List<DataLoggerFileData> rows, int index)
        {
            try
            {
                // The column is projected first, so an index beyond a row's ChnnelDatas throws
                // here and the catch returns 0.0.
                List<double> listValue = rows.Select(t => t.ChnnelDatas[index]).ToList();

                // Starting from double.MinValue means an empty rows list returns double.MinValue
                // rather than 0.0.
                double max = double.MinValue;
                for (int i = 0; i < rows.Count; i++)
                {
                    if (listValue[i] > max)
                    {
                        max = listValue[i];
                    }
                }
                return max;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return 0.0;
            }
        }

        /// <summary>
        /// 获得最大值时间
        /// </summary>
        /// <param name="rows">One-ChannelDatas.Length</param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetMaxValueTime(List<DataLoggerFileData> rows, int index)
        {
            try
            {
                double max = double.MinValue;
                // The strict > keeps the earliest row when the maximum appears more than once. An
                // empty list gives an empty string.
                string result = string.Empty;
                for (int i = 0; i < rows.Count; i++)
                {
                    if (rows[i].ChnnelDatas[index] > max)
                    {
                        max = rows[i].ChnnelDatas[index];
                        result = rows[i].ChannelTime;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return string.Empty;
            }
        }
        /// <summary>
        /// 获得最小值
        /// </summary>
        /// <param name="rows">One-ChannelDatas.Length</param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static double GetMinValue(List<DataLoggerFileData> rows, int index)
        {
            try
            {
                List<double> listValue = rows.Select(t => t.ChnnelDatas[index]).ToList();

                // An empty rows list returns double.MaxValue.
                double min = double.MaxValue;
                for (int i = 0; i < rows.Count; i++)
                {
                    if (listValue[i] < min)
                    {
                        min = listValue[i];
                    }
                }
                return min;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return 0.0;
            }
        }

        /// <summary>
        /// 获得最小值时间
        /// </summary>
        /// <param name="rows">One-ChannelDatas.Length</param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetMinValueTime(List<DataLoggerFileData> rows, int index)
        {
            try
            {
                double min = double.MaxValue;
                string result = string.Empty;
                for (int i = 0; i < rows.Count; i++)
                {
                    // The time of the first minimum is kept.
                    if (rows[i].ChnnelDatas[index] < min)
                    {
                        min = rows[i].ChnnelDatas[index];
                        result = rows[i].ChannelTime;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// 求极差
        /// </summary>
        /// <param name="rows">One-ChannelDatas.Length</param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static double GetPTP(List<DataLoggerFileData> rows, int index)
        {
            // For example, values {2, 5, 3} give 5 − 2 = 3. An empty list gives double.MinValue −
            // double.MaxValue, which is negative infinity. If either call fails, its 0.0 fallback
            // is used in the subtraction.
            return GetMaxValue(rows, index) - GetMinValue(rows, index);

        }

        /// <summary>
        /// 求平均值（四舍五入保留小数点后五位）
        /// </summary>
        /// <param name="rows">One-ChannelDatas.Length</param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static double GetAvg(List<DataLoggerFileData> rows, int index)
        {
            try
            {
                List<double> listValue = GetListValue(rows, index);
                // For example, {1, 2, 4} gives 7 / 3 = 2.333333…, which rounds to 2.33333. An
                // empty list divides 0 by 0 and returns NaN without throwing.
                return Math.Round((listValue.Sum() / listValue.Count), 5);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return 0.0;
            }
        }

        /// <summary>
        /// 标准偏差值计算
        /// </summary>
        /// <param name="rows">One-ChannelDatas.Length</param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static double GetCalculateStandardDeviation(List<DataLoggerFileData> rows, int index)
        {
            try
            {
                List<double> listValue = GetListValue(rows, index);

                int count = listValue.Count;
                // Empty input gives NaN here as well, and the NaN carries through the variance and
                // square root to the result.
                double mean = listValue.Sum() / count;//平均值mean=(x1+x2+...+xn)/n
                double sum = listValue.Sum(v => Math.Pow(v - mean, 2));// 按照标准偏差的公式，需要各个数值平方的总和
                // Divides by n, not n−1: this is the population deviation. For example {1, 3}
                // gives mean 2, sum 2, variance 1 and result 1.
                double variance = sum / count;
                double deviation = Math.Sqrt(variance);

                // Rounded to five decimal places, like GetAvg.
                return Math.Round(deviation, 5);
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return 0.0;
            }

        }

        /// <summary>
        /// Returns a new list of the column's values in row order. The projection runs outside the
        /// try, so an out-of-range index throws to the caller, where GetAvg and the deviation catch
        /// it.
        /// </summary>
        public static List<double> GetListValue(List<DataLoggerFileData> rows, int index)
        {
            List<double> rawList = rows.Select(t => t.ChnnelDatas[index]).ToList();
            List<double> listValue = new List<double>();

            try
            {
                for (int i = 0; i < rawList.Count; i++)
                {
                    listValue.Add(rawList[i]);
                }
                return listValue;
            }
            catch (Exception ex)
            {
                LogWrapper.Exception(ex);
                return listValue;
            }
        }

    }
}
