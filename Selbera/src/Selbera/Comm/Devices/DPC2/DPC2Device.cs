// The DPC2 (006 iDPC2, USB PID 0x00E2): DPC2Base and the task store (folders, tasks as the APC2 task schema's
// instruments, results, queries), written from its callers. Records are protobuf-net messages as Base64.
// Commands and replies: stubs/devices/README.md, section DPC2.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selbera.Comm.Commander;
using Selbera.Comm.Core;
using Selbera.Comm.Devices.APC2.Task.Serialization;
using Selbera.Comm.Devices.APC2.Task.Serialization.Base;
using Selbera.Comm.Devices.APC2.Task.Serialization.Instruments;

namespace Selbera.Comm.Devices
{
    /// <summary>
    /// Every command here goes through the base's OnExecute or OnExecuteCheckError. Record queries
    /// pass ParseProto with the expected type, count queries pass ToInt32, and writes serialise
    /// their record with ToBase64 so it travels as one text argument.
    /// </summary>
    public class DPC2Device : DPC2Base
    {
        /// <summary>
        /// Opens the device by USB vendor ID, product ID and location, all handed to DPC2Base
        /// unchanged.
        /// </summary>
        public DPC2Device(ushort vid, ushort pid, string location)
            : base(vid, pid, location)
        {
        }

        /// <summary>
        /// Wraps a communication client that is already open, as DPC2Base does.
        /// </summary>
        public DPC2Device(ICommClient commInstance)
            : base(commInstance)
        {
        }

        /// <summary>A DPC2 names itself in its version ("DPC2 V1.02"); a DDT does not.</summary>
        public override bool IsExist()
        {
            // The match ignores case, so a reply of "dpc2 v1.02" also counts, and a failed query
            // gives false rather than an error.
            iResponse<string> res = OnExecute("DIAGnostic:VERSion?");
            return res.IsCorrect && res.Result.ToUpperInvariant().Contains("DPC2");
        }

        #region 文件夹

        public iResponse<int> GetFoldersCount()
        {
            // GetFolderNameAndIDs uses this count to size its single catalog read.
            return OnExecute<int>(ToInt32, "TASK:FOLDER:COUNt?");
        }

        /// <summary>The folders below parentID; every folder when parentID is empty.</summary>
        public iResponse<List<DITGroup>> GetFolderList(int startIndex, int readCount, string parentID)
        {
            // Example: startIndex 0, readCount 5 and parent "abc" give "TASK:FOLDER:CATalog?
            // 0,5,abc"; with a null or empty parent the third argument is left off.
            string scpi = string.Format("TASK:FOLDER:CATalog? {0},{1}", startIndex, readCount);
            if (!string.IsNullOrEmpty(parentID))
                scpi += "," + parentID;
            return OnExecute<List<DITGroup>>(ParseProto<List<DITGroup>>, scpi);
        }

        /// <summary>Every folder: its GUID and its name.</summary>
        public iResponse<Dictionary<string, string>> GetFolderNameAndIDs()
        {
            // This takes two round trips: the count first, then one catalog read of exactly that
            // many folders from index 0 with no parent, so every folder comes back in one reply.
            iResponse<int> count = GetFoldersCount();
            // A failed step passes on its content and error code under the dictionary's response
            // type, with no result.
            if (!count.IsCorrect)
                return new iResponse<Dictionary<string, string>>(count.Content, count.ErrorCode);
            iResponse<List<DITGroup>> folders = GetFolderList(0, count.Result, null);
            if (!folders.IsCorrect)
                return new iResponse<Dictionary<string, string>>(folders.Content, folders.ErrorCode);
            // Keys are ID.ToString() and values the names; ToDictionary throws on a repeated key,
            // so each folder ID must appear once in the reply.
            return new iResponse<Dictionary<string, string>>(folders.Content, folders.Result.ToDictionary(g => g.ID.ToString(), g => g.Name));
        }

        /// <summary>A folder below parentID (the root when it is empty).</summary>
        public iResponse AddFolder(string folderName, string parentID)
        {
            // A null or empty parentID is replaced by Guid.Empty's string, so the command always
            // carries two arguments.
            return OnExecuteCheckError(string.Format("TASK:FOLDER:ADD {0},{1}", folderName, string.IsNullOrEmpty(parentID) ? Guid.Empty.ToString() : parentID));
        }

        public iResponse DeleteFolder(string folderGuid)
        {
            // Like every write here, the response reflects OnExecuteCheckError's check of the
            // device rather than a parsed reply.
            return OnExecuteCheckError("TASK:FOLDER:DELEte " + folderGuid);
        }

        /// <summary>Correct when the folder exists.</summary>
        public iResponse ExistFolder(string folderGuid)
        {
            // The device answers 1 for an existing folder. Any other number on a correct reply
            // becomes Fault3002, while a failed query is returned as it came.
            iResponse<int> res = OnExecute<int>(ToInt32, "TASK:FOLDER:EXISt? " + folderGuid);
            return res.IsCorrect && res.Result != 1 ? new iResponse(res.Content, iErrorCode.Fault3002) : res;
        }

        public iResponse UpDateFolder(string folderGuid, string folderName)
        {
            // The folder keeps its GUID; only the name sent after the comma changes.
            return OnExecuteCheckError(string.Format("TASK:FOLDER:UPDate {0},{1}", folderGuid, folderName));
        }

        public iResponse<List<DITTaskHeader>> GetTaskHeaderOfFolder(string folderGuid, int startIndex, int readCount)
        {
            // This pages through one folder's task headers, readCount at a time from startIndex,
            // in the same way GetTaskHeader pages through all tasks.
            return OnExecute<List<DITTaskHeader>>(ParseProto<List<DITTaskHeader>>, string.Format("TASK:FOLDER:INSTrument:CATalog? {0},{1},{2}", folderGuid, startIndex, readCount));
        }

        #endregion

        #region 任务与结果

        public iResponse<int> GetAllTaskCount()
        {
            // This count bounds the startIndex and readCount paging of GetTaskHeader.
            return OnExecute<int>(ToInt32, "TASK:COUNt?");
        }

        public iResponse<List<DITTaskHeader>> GetTaskHeader(int startIndex, int readCount)
        {
            return OnExecute<List<DITTaskHeader>>(ParseProto<List<DITTaskHeader>>, string.Format("TASK:CATalog? {0},{1}", startIndex, readCount));
        }

        public iResponse<DIInstrument> GetTaskInstrument(string instrumentId)
        {
            // The reply is parsed by ParseProto as DIInstrument, the type requested here.
            return OnExecute<DIInstrument>(ParseProto<DIInstrument>, "TASK:INSTrument? " + instrumentId);
        }

        public iResponse<int> GetTaskResultCount(string taskId)
        {
            // This count bounds the paging of GetTaskResultHeader for the same taskId.
            return OnExecute<int>(ToInt32, "TASK:INSTrument:RESult:COUNt? " + taskId);
        }

        public iResponse<List<DITRsultInfoHeader>> GetTaskResultHeader(string taskId, int startIndex, int readCount)
        {
            return OnExecute<List<DITRsultInfoHeader>>(ParseProto<List<DITRsultInfoHeader>>, string.Format("TASK:INSTrument:RESult:CATalog? {0},{1},{2}", taskId, startIndex, readCount));
        }

        public iResponse DeleteTaskAllResults(string taskId)
        {
            return OnExecuteCheckError("TASK:INSTrument:RESult:CLEar " + taskId);
        }

        public iResponse<DITResultInfo> GetTaskResult(string resultId)
        {
            return OnExecute<DITResultInfo>(ParseProto<DITResultInfo>, "TASK:RESult? " + resultId);
        }

        public iResponse<int> GetAllTaskResultCount()
        {
            return OnExecute<int>(ToInt32, "TASK:RESult:COUNt?");
        }

        public iResponse DeleteTask(string taskId)
        {
            // A single ID is sent as a one-element list, so the command becomes "TASK:DELete
            // TASK,<id>".
            return DeleteTasks(new List<string> { taskId });
        }

        public iResponse DeleteTasks(List<string> taskIds)
        {
            // IDs are comma-joined after the TASK keyword: ["a","b"] gives "TASK:DELete TASK,a,b",
            // and an empty list sends the keyword and a trailing comma with no ID.
            return OnExecuteCheckError("TASK:DELete TASK," + string.Join(",", taskIds));
        }

        public iResponse DeleteTaskAll()
        {
            return OnExecuteCheckError("TASK:DELete:ALL TASK");
        }

        public iResponse DeleteResult(string resultId)
        {
            // This is sent as a one-element list, so it becomes "TASK:DELete RESULT,<id>".
            return DeleteResults(new List<string> { resultId });
        }

        public iResponse DeleteResults(List<string> resultIds)
        {
            // The IDs are joined exactly as in DeleteTasks, but after the RESULT keyword.
            return OnExecuteCheckError("TASK:DELete RESULT," + string.Join(",", resultIds));
        }

        public iResponse DeleteResultAll()
        {
            return OnExecuteCheckError("TASK:DELete:ALL RESULT");
        }

        public iResponse AddTaskInstrument(DIInstrument instrument)
        {
            // The instrument goes out as protobuf-net bytes in Base64, which keeps the command on
            // one text line.
            return OnExecuteCheckError("TASK:ADD:INSTrument " + ToBase64(instrument));
        }

        public iResponse AddTaskResult(DITResultData resultData)
        {
            // This is encoded the same way as AddTaskInstrument, with the result record as the
            // payload.
            return OnExecuteCheckError("TASK:ADD:RESult " + ToBase64(resultData));
        }

        private static string ToBase64<T>(T record)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, record);
                // ToArray copies only the bytes written, not the stream's unused capacity.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        #endregion

        #region 查询

        /// <summary>The conditions as one quoted argument "key,value,key,value" (keys: README, section DPC2).</summary>
        private static string Condition(Dictionary<int, string> conditionList)
        {
            // Example: {1:"a", 5:"b"} gives "\"1,a,5,b\"", in the dictionary's enumeration order.
            // A null or empty dictionary still sends a pair of quotes, so the argument is never
            // missing.
            return "\"" + string.Join(",", (conditionList ?? new Dictionary<int, string>()).Select(c => c.Key + "," + c.Value)) + "\"";
        }

        public iResponse<int> GetQueryTaskCount(Dictionary<int, string> conditionList)
        {
            // Use the same conditions for this count and for GetQueryTaskHeader's pages, so that
            // the count bounds the paging.
            return OnExecute<int>(ToInt32, "TASK:Query:INSTrument:COUNt? " + Condition(conditionList));
        }

        public iResponse<List<DITTaskHeader>> GetQueryTaskHeader(Dictionary<int, string> conditionList, int startIndex, int readCount)
        {
            // Example: conditions {2:"x"}, start 0 and count 10 send TASK:Query:INSTrument?
            // "2,x",0,10.
            return OnExecute<List<DITTaskHeader>>(ParseProto<List<DITTaskHeader>>, string.Format("TASK:Query:INSTrument? {0},{1},{2}", Condition(conditionList), startIndex, readCount));
        }

        public iResponse<int> GetQueryResultCount(Dictionary<int, string> conditionList)
        {
            // This counts results matching the conditions and bounds GetQueryResultHeader's
            // paging.
            return OnExecute<int>(ToInt32, "TASK:Query:Result:COUNt? " + Condition(conditionList));
        }

        public iResponse<List<DITRsultInfoHeader>> GetQueryResultHeader(Dictionary<int, string> conditionList, int startIndex, int readCount)
        {
            return OnExecute<List<DITRsultInfoHeader>>(ParseProto<List<DITRsultInfoHeader>>, string.Format("TASK:Query:Result? {0},{1},{2}", Condition(conditionList), startIndex, readCount));
        }

        public iResponse<List<DITTaskHeader>> GetQueryTaskHeader(List<string> taskIds)
        {
            // Headers are looked up by explicit IDs, comma-joined without quotes, instead of by
            // conditions.
            return OnExecute<List<DITTaskHeader>>(ParseProto<List<DITTaskHeader>>, "TASK:INSTrument:HEADer? " + string.Join(",", taskIds));
        }

        public iResponse<List<DITRsultInfoHeader>> GetQueryResultHeader(List<string> resultIds)
        {
            // Like the task lookup above, but for result IDs.
            return OnExecute<List<DITRsultInfoHeader>>(ParseProto<List<DITRsultInfoHeader>>, "TASK:RESult:HEADer? " + string.Join(",", resultIds));
        }

        #endregion
    }
}
