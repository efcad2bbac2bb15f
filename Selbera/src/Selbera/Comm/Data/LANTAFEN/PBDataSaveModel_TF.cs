/*
 * Holds one temperature-field test as a protobuf-net contract and renders it as tab-separated text
 * through GetCsvFromPB. IsStabilityTestData picks the layout. The stability layout dumps the
 * DPoint pairs from DataItems, while the normal layout walks the nested Data grid of ReadingData
 * by test index and record index. In the normal layout TestCount and RecordCount set the grid
 * bounds that are read, so they must agree with what Data holds. The ProtoMember numbers are the
 * wire tags, so renumbering them stops saved data from mapping back onto the same properties.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Data.TF;

namespace Selbera.Comm.Data.LANTAFEN
{
    /// <summary>
    /// datasave model
    /// </summary>
    [ProtoContract]
    public class PBDataSaveModel_TF : PBDataSaveModelBase
    {
        private string testName = "";
        private string _operator = "";
        /// <summary>
        /// StartTime and LastUpdateTime both start at the moment of construction, so a fresh record
        /// already carries two equal times.
        /// </summary>
        private DateTime startTime = DateTime.Now;

        private DateTime lastUpdateTime = DateTime.Now;
        private string note = "";
        private string _ref1Name = "";
        private string _ref2Name = "";
        /// <summary>
        /// The defaults give an 8 by 4 grid: 8 test indices times 4 records each, which is 32 rows
        /// in the normal layout.
        /// </summary>
        private int _testCount = 8;
        private int _recondCount = 4;
        private bool tempSourceEnable = false;

        private string temperatureSourceSN = null;
        private double testDurationMinute = 10.0;

        /// <summary>
        /// Both collections are created here, so a fresh instance never has a null Data or
        /// DataItems.
        /// </summary>
        public PBDataSaveModel_TF()
        {

            this.Data = new Dictionary<int, Dictionary<int, ReadingData>>();
            DataItems = new List<StatbilityTestDataItem>();
        }

     

        [ProtoMember(1)]
        public override string TestName { get => testName; set => testName = value; }
        [ProtoMember(2)]
        public override string Operator { get => _operator; set => _operator = value; }
        [ProtoMember(3)]
        public override DateTime StartTime { get => startTime; set => startTime = value; }

        [ProtoMember(4)]
        public override DateTime LastUpdateTime { get => lastUpdateTime; set => lastUpdateTime = value; }

        [ProtoMember(5)]
        public override string Note { get => note; set => note = value; }

        [ProtoMember(6)]
        public string Ref1Name { get => _ref1Name; set => _ref1Name = value; }

        [ProtoMember(7)]
        public string Ref1ConfigInfo { get; set; }

        [ProtoMember(8)]
        public string Ref2Name { get => _ref2Name; set => _ref2Name = value; }

        [ProtoMember(9)]
        public string Ref2ConfigInfo { get; set; }

        [ProtoMember(10)]
        public int TestCount { get => _testCount; set => _testCount = value; }

        [ProtoMember(11)]
        public int RecordCount { get => _recondCount; set => _recondCount = value; }

        [ProtoMember(12)]
        public bool TempSourceEnable { get => tempSourceEnable; set => tempSourceEnable = value; }

        /// <summary>
        /// Written out only when TempSourceEnable is true, and a null serial appends nothing.
        /// </summary>
        [ProtoMember(13)]
        public string TemperatureSourceSN { get => temperatureSourceSN; set => temperatureSourceSN = value; }

        [ProtoMember(14)]
        public string Ref1SensorInfo { get; set; }

        [ProtoMember(15)]
        public string Ref2SensorInfo { get; set; }
        /// <summary>
        /// Printed only in the stability layout, through ToString, so the decimal separator follows
        /// the current culture.
        /// </summary>
        [ProtoMember(16)]
        public double TestDurationMinute { get => testDurationMinute; set => testDurationMinute = value; }

        /// <summary>
        /// The outer key is the test index (0 to TestCount-1) and the inner key is the record index
        /// (0 to RecordCount-1). The normal layout reads Data[i][j] for every pair, so any missing
        /// key throws KeyNotFoundException.
        /// </summary>
        [ProtoMember(17)]
        public Dictionary<int, Dictionary<int, ReadingData>> Data { get; set; }
        [ProtoMember(18)]
        public List<StatbilityTestDataItem> DataItems { get; set; }

        /// <summary>
        /// Selects the output layout in GetCsvFromPB: true dumps the DataItems points, false walks
        /// the Data grid.
        /// </summary>
        [ProtoMember(19)]
        public bool IsStabilityTestData { get; set; }

        [ProtoMember(20)]
        public override Guid FileGuid { get; set; }

        public override string GetCsvFromPB()
        {
            StringBuilder stringBuilder = new StringBuilder();
            var item = this;

            //1 stability test
            //2  normal test
            if (item.IsStabilityTestData)
            {
                // Both layouts open with the same header: a row of column names, a row with name,
                // operator, note and both times in 24-hour yyyy-MM-dd HH:mm:ss form, then a blank
                // line.
                stringBuilder.Append("Documenting_Name\t");
                stringBuilder.Append("Operator\t");
                stringBuilder.Append("LANTAFEN_Note\t");
                stringBuilder.Append("StartTime\t");
                stringBuilder.Append("EndTime\t");
                stringBuilder.Append("\n");
                stringBuilder.Append(item.TestName + "\t");
                stringBuilder.Append(item.Operator + "\t");
                stringBuilder.Append(item.Note + "\t");
                stringBuilder.Append(item.StartTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
                stringBuilder.Append(item.LastUpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
                stringBuilder.Append("\n");
                stringBuilder.Append("\n");

                // The reference line appears only when Ref1Name is non-empty, and it ends with a
                // tab rather than a newline.
                if (!String.IsNullOrEmpty(item.Ref1Name))
                {
                    stringBuilder.Append("Ref:");
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref1Name);
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref1ConfigInfo);
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref1SensorInfo);
                    stringBuilder.Append("\t");
                }

                // The temperature-source entry opens with its own newline so it always starts a
                // fresh line.
                if (item.TempSourceEnable)
                {
                    stringBuilder.Append("\n");
                    stringBuilder.Append("Temperature_Sources:" + "\t");
                    stringBuilder.Append(item.TemperatureSourceSN);
                }

                stringBuilder.Append("\n");
                stringBuilder.Append("LANTAFEN_Apps_TestDuration(min):" + "\t");
                stringBuilder.Append(item.TestDurationMinute.ToString());

                stringBuilder.Append("\n");
                stringBuilder.Append("\n");

                // The column header puts x over the first reference name, matching the X and Y
                // pair written for each point below.
                stringBuilder.Append("x" + "\t");
                stringBuilder.Append(item.Ref1Name);
                stringBuilder.Append("\n");

                List<StatbilityTestDataItem> items = item.DataItems;

                // Points from every item are joined in list order under this one header, with
                // nothing between items. X and Y go through default double-to-string conversion,
                // unrounded.
                foreach (var itemx in items)
                {
                    List<DPoint> points = itemx.ItemPoints;

                    foreach (var pnt in points)
                    {
                        stringBuilder.Append(pnt.X + "\t");
                        stringBuilder.Append(pnt.Y);
                        stringBuilder.Append("\n");
                    }
                }
            }
            else
            {
                stringBuilder.Append("Documenting_Name\t");
                stringBuilder.Append("Operator\t");
                stringBuilder.Append("LANTAFEN_Note\t");
                stringBuilder.Append("StartTime\t");
                stringBuilder.Append("EndTime\t");
                stringBuilder.Append("\n");
                stringBuilder.Append(item.TestName + "\t");
                stringBuilder.Append(item.Operator + "\t");
                stringBuilder.Append(item.Note + "\t");
                stringBuilder.Append(item.StartTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
                stringBuilder.Append(item.LastUpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "\t");
                stringBuilder.Append("\n");
                stringBuilder.Append("\n");
                if (!String.IsNullOrEmpty(item.Ref1Name))
                {
                    stringBuilder.Append("Ref-1:");
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref1Name);
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref1ConfigInfo);
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref1SensorInfo);
                }

                // This block starts with a tab instead of a newline, so both references share one
                // line, for example Ref-1, A, its config and sensor info, then Ref-2, B and its
                // own.
                if (!String.IsNullOrEmpty(item.Ref2Name))
                {
                    stringBuilder.Append("\t");
                    stringBuilder.Append("Ref-2:");
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref2Name);
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref2ConfigInfo);
                    stringBuilder.Append("\t");
                    stringBuilder.Append(item.Ref2SensorInfo);
                }
                if (item.TempSourceEnable)
                {
                    stringBuilder.Append("\n");
                    stringBuilder.Append("Temperature_Sources:" + "\t");
                    stringBuilder.Append(item.TemperatureSourceSN);
                }
                stringBuilder.Append("\n");
                stringBuilder.Append("\n");
                // The extra tab leaves an empty column, so the two reference names sit above the
                // value columns, after the letter and record columns.
                stringBuilder.Append("Documenting_Test_ReadingTimes" + "\t");
                stringBuilder.Append("\t");
                stringBuilder.Append(item.Ref1Name);
                stringBuilder.Append("\t");
                stringBuilder.Append(item.Ref2Name);
                stringBuilder.Append("\t");
                stringBuilder.Append("\n");
                // Each row holds one test and record. The test index becomes a letter from 'a'
                // (i=0 gives a, i=2 gives c), followed by the record index and both readings. With
                // the defaults this yields rows a 0 through h 3.
                for (int i = 0; i < item.TestCount; i++)
                {
                    for (int j = 0; j < item.RecordCount; j++)
                    {
                        stringBuilder.Append(Convert.ToString((char)(97 + i)) + "\t");
                        stringBuilder.Append(j + "\t");
                        ReadingData rdo = item.Data[i][j];
                        // Each reading is passed with 5 to iAnalyzer.Round before it is appended.
                        // A cell whose UpdateData was never called still holds NaN from the
                        // ReadingData constructor.
                        stringBuilder.Append(iAnalyzer.Round(rdo.Ref1Value, 5));
                        stringBuilder.Append("\t");
                        stringBuilder.Append(iAnalyzer.Round(rdo.Ref2Value, 5));
                        stringBuilder.Append("\n");
                    }
                }
            }
           

            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// A series of points from a stability test. ItemPoints has no initializer, so it stays null
    /// until it is assigned.
    /// </summary>
    [ProtoContract]
    public class StatbilityTestDataItem
    {
        [ProtoMember(1)]
        public List<DPoint> ItemPoints
        {
            get;set;
        }
    }
    /// <summary>
    /// An X/Y pair. Because it is a struct it is copied by value, so changing a DPoint taken out of
    /// ItemPoints does not change the list entry.
    /// </summary>
    [ProtoContract]
    public struct DPoint
    {
        private double x;
        private double y;

        public DPoint(double x,double y)
        {
            this.x = x;
            this.y = y;
        }

        [ProtoMember(1)]
        public double X { get => x; set => x = value; }
        [ProtoMember(2)]
        public double Y { get => y; set => y = value; }
    }

    /// <summary>
    /// The pair of readings for one grid cell. Both start as NaN so an unfilled cell can be told
    /// apart from a real zero, and the private setters leave UpdateData as the only public way to
    /// change them.
    /// </summary>
    [ProtoContract]
    public class ReadingData
    {
        /// <summary>
        /// IsRequired makes protobuf-net write the value even when it equals the default. Without
        /// it, a real 0.0 reading would be skipped on save and come back as NaN from the
        /// constructor.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public double Ref1Value
        {
            get => _ref1Value;
            private set => _ref1Value = value;
        }

        [ProtoMember(2, IsRequired = true)]
        public double Ref2Value
        {
            get => _ref2Value;
            private set => _ref2Value = value;
        }

        private double _ref1Value = double.NaN;

        private double _ref2Value = double.NaN;

        /// <summary>
        /// Constructor
        /// </summary>
        public ReadingData()
        {
            _ref1Value = double.NaN;
            _ref2Value = double.NaN;
        }

        /// <summary>
        /// Update data
        /// </summary>
        /// <param name="vRef1">Reference 1 reading</param>
        /// <param name="vRef2">Reference 2 reading</param>
        public void UpdateData(double vRef1, double vRef2)
        {
            Ref1Value = vRef1;
            Ref2Value = vRef2;
        }
    }
}
