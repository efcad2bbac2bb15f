/*
 * Computes statistics for one column of rows of text cells. Each method reads the cell at the
 * given index from every row's Item array, keeps only cells that double.TryParse accepts and skips
 * the rest. GetMaxAtIndex and GetMinAtIndex return the whole row holding the extreme value.
 * GetAvgAtIndex and GetCalculateStandardDeviation work on the numbers collected by GetArrayIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace torlaRia.Main.Instrument.iInstrumentApp.IDPG2
{
    public class StatisticsHelper
    {
        /// <summary>
        /// Returns the row's own Item array, not a copy, for the cell that parses to the largest
        /// number; the strict comparison means the first of equal maxima wins. If no cell parses,
        /// the result is a new array of nulls sized like the first row, and an empty list throws at
        /// the first-row lookup.
        /// </summary>
        public static string[] GetMaxAtIndex(List<ReplaceListViewItem> replaceListViewItems, int index)
        {
            string[] strInfo = new string[replaceListViewItems[0].Item.Length];
            double maxValue = double.MinValue;
            for (int i = 0; i < replaceListViewItems.Count; i++)
            {
                double temp = 0;
                bool isformat = double.TryParse(replaceListViewItems[i].Item[index], out temp);
                if (isformat)
                {
                    if (temp > maxValue)
                    {
                        maxValue = temp;
                        strInfo = replaceListViewItems[i].Item;
                    }
                }
            }
            return strInfo;
        }

        /// <summary>
        /// Works like GetMaxAtIndex but with a strict less-than test, so it returns the first row
        /// holding the smallest parsed value.
        /// </summary>
        public static string[] GetMinAtIndex(List<ReplaceListViewItem> replaceListViewItems, int index)
        {
            string[] strInfo = new string[replaceListViewItems[0].Item.Length];
            double minValue = double.MaxValue;
            for (int i = 0; i < replaceListViewItems.Count; i++)
            {
                double temp = 0.0;
                bool isformat = double.TryParse(replaceListViewItems[i].Item[index], out temp);
                if (isformat)
                {
                    if (temp < minValue)
                    {
                        minValue = temp;
                        strInfo = replaceListViewItems[i].Item;
                    }
                }
            }
            return strInfo;
        }

        public static double GetAvgAtIndex(List<ReplaceListViewItem> replaceListViewItems, int index)
        {
            List<double> arrInfo = GetArrayIndex(replaceListViewItems, index);
            // With no parsable cells the sum and the count are both zero, so the result is NaN
            // rather than an exception.
            return arrInfo.Sum() / arrInfo.Count();
        }

        public static double GetCalculateStandardDeviation(List<ReplaceListViewItem> replaceListViewItems, int index)
        {
            List<double> arrInfo = GetArrayIndex(replaceListViewItems, index);
            double mean = arrInfo.Sum() / arrInfo.Count;
            double sum = arrInfo.Sum(d => Math.Pow(d - mean, 2));
            // Divides by N, not N−1, which gives the population deviation; e.g. values 2 and 4
            // have mean 3, squared deviations summing to 2, variance 1 and deviation 1.
            double varianceN = (double)sum / (arrInfo.Count);
            double stdDevN = Math.Sqrt(varianceN);
            return stdDevN;
        }

        public static List<double> GetArrayIndex(List<ReplaceListViewItem> replaceListViewItems, int index)
        {
            List<double> arrInfo = new List<double>();
            for (int i = 0; i < replaceListViewItems.Count; i++)
            {
                double temp = 0.0;
                bool isformat = double.TryParse(replaceListViewItems[i].Item[index], out temp);
                if (isformat)
                {
                    arrInfo.Add(temp);
                }
            }
            return arrInfo;
        }

    }

}
