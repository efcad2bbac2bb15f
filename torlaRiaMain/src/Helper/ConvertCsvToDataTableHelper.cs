/*
 * Parses delimited text into a DataTable, splitting each line on commas and tabs with no handling
 * of quotes. Both overloads add columns whenever a line has more fields than any line before it,
 * so lines of different lengths fit. The file overload reads UTF-16 text, names columns by
 * position and keeps every line as a row. The reader overload names columns from the fields of the
 * first line and does not store that line as data.
 */
using System;
using System.Text;
using System.Data;
using System.IO;

namespace torlaRia.Main.Helper
{
    public class ConvertCsvToDataTableHelper
    {
        /// <summary>   
        /// csv 文件到 DataTable   
        /// </summary>   
        public static System.Data.DataTable ConvertCsvToDataTable(string fileName)
        {
            DataTable dt = new DataTable();

            // Encoding.Unicode is UTF-16 little endian. A byte order mark for another encoding
            // overrides it, because this StreamReader constructor detects byte order marks.
            FileStream fs = new FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.Unicode);
            //记录每次读取的一行记录   
            string strLine = "";
            //记录每行记录中的各字段内容   
            string[] aryLine;
            //标示列数   
            int columnCount = 0;
            //标示是否是读取的第一行   
            int i = 0;

            while ((strLine = sr.ReadLine()) != null)
            {
                // Split keeps empty fields, so "a,,b" gives three fields and a blank line gives
                // one empty field.
                aryLine = strLine.Split(new char[] { ',', '\t' });
                columnCount = aryLine.Length;

                // i holds the widest field count seen so far. For example, lines of 3 and then 5
                // fields add columns "0"-"2" and then "3"-"4", and a later 2-field line leaves
                // columns 3 and 4 as DBNull.
                if (i < columnCount)
                {
                    for (int j = 0; j < columnCount - i; j++)
                    {
                        DataColumn dc = new DataColumn((i + j).ToString());//每次动态加载i根datacolumn对象  
                        dt.Columns.Add(dc);

                    }
                    i = columnCount;

                }

                DataRow dr = dt.NewRow();
                // Only the line's own fields are set, so the cells past a short line's end stay
                // empty.
                for (int j = 0; j < columnCount; j++)
                {
                    dr[j] = aryLine[j];
                }
                dt.Rows.Add(dr);
            }
            sr.Close();
            fs.Close();

            return dt;
        }

        /// <summary>   
        /// csv 文件到 DataTable   
        /// </summary>      
        public static System.Data.DataTable ConvertCsvToDataTable(StreamReader sr)
        {
            DataTable dt = new DataTable();
            //记录每次读取的一行记录   
            string strLine = "";
            //记录每行记录中的各字段内容   
            string[] aryLine;
            //标示列数   
            int columnCount = 0;
            //标示是否是读取的第一行   
            int i = 0;
            while ((strLine = sr.ReadLine()) != null)
            {
                aryLine = strLine.Split(new char[] { ',', '\t' });
                columnCount = aryLine.Length;
                // The first line names the columns and is not stored as a data row.
                bool isHeader = i == 0;

                // When a later line is wider than the header, the new columns take their names
                // from that line's leading fields, aryLine[0] onward, not from its trailing
                // fields.
                if (i < columnCount)
                {
                    for (int j = 0; j < columnCount - i; j++)
                    {
                        // Column names come from the fields of the line being read. Repeated
                        // header text makes Add throw.
                        DataColumn dc = new DataColumn((aryLine[j]));//每次动态加载i根datacolumn对象  
                        dt.Columns.Add(dc);
                    }
                    i = columnCount;
                }
                if (isHeader)
                    continue;
                DataRow dr = dt.NewRow();
                for (int j = 0; j < columnCount; j++)
                {
                    dr[j] = aryLine[j];
                }
                dt.Rows.Add(dr);
            }
            sr.Close();
            return dt;
        }

    }
}
