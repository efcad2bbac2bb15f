/*
 * Exercises the HPC's stored records through its network client: the identity string, the task
 * store with its results, and the data logger. The simulator starts with three tasks of two
 * results each and two logged curves. A fresh instance per test means deletes in one test never
 * affect another. Each test lists records first, then reads or deletes using the Guids from that
 * listing, and then lists again to check counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.DataLogger;
using Selbera.Comm.Devices.HPCTask;
using Xunit;

namespace Selbera.Tests
{
    /// <summary>
    /// The HPC console's jobs on the instrument's records (006 hpcInstrument through iHPC): its identity by
    /// *IDN?, the task store (query, instrument, results, deletes) and the data logger, against the simulator
    /// (three tasks: dial gauge, transmitter, switch, two results each; two logged curves).
    /// </summary>
    public class HpcRecordsTests : IDisposable
    {
        private readonly InstrumentSimulator _simulator;
        private readonly HPC _hpc;

        public HpcRecordsTests()
        {
            _simulator = new InstrumentSimulator("hpc", "serial=HPC0042", "model=HPC-MP", "product=P27b");
            _hpc = new HPC(_simulator.Address, _simulator.Port);
        }

        public void Dispose()
        {
            _hpc.Close();
            _simulator.Dispose();
        }

        private static DIQueryInstumentConditions Categories(params InstrumentCategory[] categories)
        {
            // The text fields are empty and the last argument is 0, so only the categories narrow
            // the query; an empty category list matches every task.
            return new DIQueryInstumentConditions(categories.ToList(), "", "", "", "", 0);
        }

        [Fact]
        public void IdentificationNamesTheProductKey()
        {
            iResponse<string> idn = _hpc.IDN();
            Assert.True(idn.IsCorrect);
            // The product key given to the simulator leads the IDN reply, followed by a comma.
            Assert.StartsWith("P27b,", idn.Result);
            Assert.Contains("HPC0042", idn.Result);
            Assert.Equal("HPC0042", _hpc.GetP27SerialNumber().Result);
        }

        [Fact]
        public void QueriesTasksByCategoryAndReadsAResultsCycles()
        {
            DIQueryInstumentConditions conditions = Categories(InstrumentCategory.Gauges, InstrumentCategory.Switches);
            Assert.Equal(2, _hpc.GetQueryTaskCount(conditions).Result);
            List<DIInstrumentBriefInfo> tasks = _hpc.GetQueryTaskBriefInfo(conditions, 0, 25).Result;
            // The switch task is listed before the gauge.
            Assert.Equal(new[] { "Switch PS-3", "Gauge PT-1" }, tasks.Select(t => t.Name).ToArray());
            // Querying by the Switches group returns the task under its specific category,
            // PressureSwitch.
            Assert.Equal(InstrumentCategory.PressureSwitch, tasks[0].Category);

            DIInstrument instrument = _hpc.GetTaskInstrument(tasks[0].InstrumentID).Result;
            // The returned instrument is the subtype for its category.
            Assert.IsType<DIInstrumentPressureSwitch>(instrument);
            Assert.Equal("UUT003", instrument.SN);
            Assert.Equal(2, _hpc.GetTaskInstrumentResultCount(tasks[0].InstrumentID).Result);
            List<DITestResultInfoHeader> headers = _hpc.GetTaskInstrumentResultHeader(tasks[0].InstrumentID, 0, 10).Result;
            Assert.Equal(new[] { "Li", "Wang" }, headers.Select(h => h.Operator).ToArray());

            DITestResultInfo result = _hpc.GetTaskAResult(headers[1].Id).Result;
            Assert.Equal(headers[1].Id, result.Id);
            Assert.Equal(2, result.ProcessDatas.Length);
            // This result's outputs lie 3.0 above the points in cycle 1 and 6.0 in cycle 2 (up stroke).
            Assert.Equal(new float[] { 6f, 256f, 506f, 756f, 1006f }, result.ProcessDatas[1].OutputUpDatas);
        }

        [Fact]
        public void DeletesResultsAndTasks()
        {
            List<DIInstrumentBriefInfo> tasks = _hpc.GetQueryTaskBriefInfo(Categories(), 0, 25).Result;
            // Categories() with no arguments lists all three tasks, so exactly one dial gauge is
            // found.
            Guid gauge = tasks.Single(t => t.Category == InstrumentCategory.PressureDialGauge).InstrumentID;
            List<DITestResultInfoHeader> headers = _hpc.GetTaskInstrumentResultHeader(gauge, 0, 10).Result;

            Assert.True(_hpc.DeleteTaskResults(new List<Guid> { headers[0].Id }).IsCorrect);
            Assert.Equal(1, _hpc.GetTaskInstrumentResultCount(gauge).Result);
            // ClearTaskResults removes every remaining result of one task.
            Assert.True(_hpc.ClearTaskResults(gauge).IsCorrect);
            Assert.Equal(0, _hpc.GetTaskInstrumentResultCount(gauge).Result);

            Assert.True(_hpc.DeleteTaskInstruments(tasks.Take(2).Select(t => t.InstrumentID).ToList()).IsCorrect);
            // Deleting the first two tasks leaves one.
            Assert.Equal(1, _hpc.GetQueryTaskCount(Categories()).Result);
            Assert.True(_hpc.DeleteAllInstruments().IsCorrect);
            Assert.Equal(0, _hpc.GetQueryTaskCount(Categories()).Result);
        }

        [Fact]
        public void ReadsALoggedCurveInChunksAndDeletesTheLogger()
        {
            Assert.Equal(2, _hpc.GetDataLoggerCount().Result);
            List<LoggerSqliteBriefInfo> loggers = _hpc.GetDataLoggerBriefInfo(0, 2).Result;
            LoggerSqliteBriefInfo second = loggers[1];
            Assert.Equal("Log 2", second.Name);
            Assert.Equal(1600, second.DataLength);
            Assert.Equal(1000, _hpc.GetDataLoggerInfo(second.Guid).Result.Interval);

            // 1600 bytes come as two 700-byte chunks and a 200-byte tail: 400 values.
            float[] values = _hpc.GetDataLoggerDatas(second.Guid, second.DataLength);
            // 1600 bytes give 400 floats of 4 bytes each.
            Assert.Equal(400, values.Length);
            Assert.Equal(101f, values[0]);
            StatisticsDataToSave statistics = _hpc.GetSTATistical(second.Guid).Result;
            // The device's own statistics agree with values computed here from the downloaded
            // curve.
            Assert.Equal(values.Max(), statistics.Max);
            Assert.Equal(values.Average(v => (double)v), statistics.Average, 3);

            Assert.True(_hpc.DeleteDataLogger(second.Guid).IsCorrect);
            Assert.Equal(1, _hpc.GetDataLoggerCount().Result);
            // A second delete of the same logger fails because it is already gone.
            Assert.False(_hpc.DeleteDataLogger(second.Guid).IsCorrect);
            Assert.True(_hpc.DeleteAllDataLoggers().IsCorrect);
            Assert.Equal(0, _hpc.GetDataLoggerCount().Result);
        }
    }
}
