// The documentor of the DPCEX family: its task library (catalogue, the tasks' instrument settings and results,
// deletion), written from its callers in 006 (iDPCEX). Commands: stubs/devices/README.md, "DPCEX".
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.DPCEX;

namespace Selbera.Comm.Devices
{
    public class DPCEXDocumentorDevice : DPCEXBase
    {
        public DPCEXDocumentorDevice(string portName)
            : base(portName)
        {
        }

        public DPCEXDocumentorDevice(ICommClient commInstance)
            : base(commInstance)
        {
        }

        private static string Number(InstrumentCategory category)
        {
            return ((int)category).ToString(CultureInfo.InvariantCulture);
        }

        public iResponse<int> GetTaskCount(InstrumentCategory category)
        {
            return Query(ToInt, "TASK:COUNt? " + Number(category));
        }

        /// <summary>The headers of readCount tasks of the category from the readStart-th; an IOException when the read fails.</summary>
        public List<TTask> GetTaskCatalogList(InstrumentCategory category, int readStart, int readCount)
        {
            iResponse<List<TTask>> response = Query(FromJson<List<TTask>>, string.Format(CultureInfo.InvariantCulture, "TASK:CATalog? {0},{1},{2}", Number(category), readStart, readCount));
            if (!response.IsCorrect)
                throw new IOException(response.GetContent());
            return response.Result;
        }

        /// <summary>part: 0 the instrument's settings, 1 its results, 2 both.</summary>
        private iResponse<TaskInstrument> GetTaskInstrument(TTask task, int part)
        {
            return Query(FromJson<TaskInstrument>, string.Format(CultureInfo.InvariantCulture, "TASK:INSTrument? {0},{1}", Quote(task.Id), part));
        }

        public iResponse<TaskInstrument> GetTaskInstrumentOnly(TTask task)
        {
            return GetTaskInstrument(task, 0);
        }

        public iResponse<TaskInstrument> GetTaskInstrumentData(TTask task)
        {
            return GetTaskInstrument(task, 1);
        }

        public iResponse<TaskInstrument> GetTaskInstrumentAll(TTask task)
        {
            return GetTaskInstrument(task, 2);
        }

        /// <summary>Deletes the tasks of the given ids; fileCount says how many there are.</summary>
        public iResponse DeleteTaskByGuid(int fileCount, List<string> taskIds)
        {
            return OnExecuteCheckError(string.Format(CultureInfo.InvariantCulture, "TASK:DELete {0},{1}", fileCount, Quote(string.Join("|", taskIds))));
        }

        public iResponse DeleteTaskByCategory(InstrumentCategory category)
        {
            return OnExecuteCheckError("TASK:DELete:CATegory " + Number(category));
        }
    }
}
