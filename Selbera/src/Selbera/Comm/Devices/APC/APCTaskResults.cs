using System;

namespace Selbera.Comm.Data.APC
{
    /// <summary>
    /// The result tables of a task: the task's result values hold the as-found table (3 cycles of
    /// 6 blocks of MAX_CAL_POINT_COUNT values) and then the as-left table of the same size.
    /// </summary>
    public unsafe partial struct BPTask
    {
        private const int RESULT_TABLE_COLUMNS = 6 * MAX_CAL_POINT_COUNT;

        public float[,] AsFoundCalibrationData
        {
            get
            {
                fixed (float* p = this._calibrationPointResultValue)
                    return TaskResultTable.Read(p, 0, RESULT_TABLE_COLUMNS);
            }
        }

        public float[,] AsLeftCalibrationData
        {
            get
            {
                fixed (float* p = this._calibrationPointResultValue)
                    return TaskResultTable.Read(p, 3 * RESULT_TABLE_COLUMNS, RESULT_TABLE_COLUMNS);
            }
        }
    }

    public unsafe partial struct Task
    {
        private const int RESULT_TABLE_COLUMNS = 6 * MAX_CAL_POINT_COUNT;

        public float[,] AsFoundCalibrationData
        {
            get
            {
                fixed (float* p = this._calibrationPointResultValue)
                    return TaskResultTable.Read(p, 0, RESULT_TABLE_COLUMNS);
            }
        }

        public float[,] AsLeftCalibrationData
        {
            get
            {
                fixed (float* p = this._calibrationPointResultValue)
                    return TaskResultTable.Read(p, 3 * RESULT_TABLE_COLUMNS, RESULT_TABLE_COLUMNS);
            }
        }
    }

    internal static class TaskResultTable
    {
        /// <summary>
        /// 3 rows (the cycles) of the given number of values, from the given offset on.
        /// </summary>
        public static unsafe float[,] Read(float* values, int offset, int columns)
        {
            float[,] table = new float[3, columns];
            for (int cycle = 0; cycle < 3; cycle++)
                for (int i = 0; i < columns; i++)
                    table[cycle, i] = values[offset + cycle * columns + i];
            return table;
        }
    }
}
