/*
 * Defines a fixed set of task kinds as shared static instances, each holding a numeric ID and a
 * resource key. The static constructor builds UnknowTask (0), AsFound (10), AsLeft (20) and
 * AsFoundAsLeft (30) before any member is used. ToString passes LanguageRes to iResource.GetString
 * each time it is called. GetAllJourney reads the public static properties, so an instance swapped
 * in through a setter is what callers get back.
 */
using System.Collections.Generic;
using System.Text;
using torlaRia.Main.Resource;

namespace torlaRia.Main.Base
{
    /// <summary>
    /// 任务类型
    /// </summary>
    public class TaskDataType
    {
        /// <summary>
        /// ID
        /// </summary>
        private int _ID;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        private string _Describtion;
        /// <summary>
        /// 描述
        /// </summary>
        public string Describtion
        {
            get { return _Describtion; }
            set { _Describtion = value; }
        }
        /// <summary>
        /// 资源描述
        /// </summary>
        private string _LanguageRes;
        /// <summary>
        /// 资源描述
        /// </summary>
        public string LanguageRes
        {
            get { return _LanguageRes; }
            set { _LanguageRes = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="languageRes">描述资源</param>
        private TaskDataType(int id, string languageRes)
        {
            ID = id;
            LanguageRes = languageRes;
        }


        /// <summary>
        /// 初始化工作
        /// </summary>
        static TaskDataType()
        {
            // Every kind starts with an empty resource key, and only a later LanguageRes
            // assignment changes what ToString looks up.
            _UnknowTask = new TaskDataType(0, "");
            _AsFound = new TaskDataType(10, "");
            _AsLeft = new TaskDataType(20, "");
            _AsFoundAsLeft = new TaskDataType(30, "");
        }
        /// <summary>
        /// 找到任务 10
        /// </summary>
        private static TaskDataType _AsFound;

        /// <summary>
        /// 找到任务 10
        /// </summary>
        public static TaskDataType AsFound
        {
            get { return TaskDataType._AsFound; }
            // The public setter replaces the shared instance, so GetAllJourney and every later
            // reader see the new object.
            set { TaskDataType._AsFound = value; }
        }
        /// <summary>
        /// 完成任务
        /// </summary>
        private static TaskDataType _AsLeft;
        /// <summary>
        /// 完成任务
        /// </summary>
        public static TaskDataType AsLeft
        {
            get { return TaskDataType._AsLeft; }
            set { TaskDataType._AsLeft = value; }
        }
        /// <summary>
        /// 左找右完成
        /// </summary>
        private static TaskDataType _AsFoundAsLeft;
        /// <summary>
        /// 左找右完成
        /// </summary>
        public static TaskDataType AsFoundAsLeft
        {
            get { return TaskDataType._AsFoundAsLeft; }
            set { TaskDataType._AsFoundAsLeft = value; }
        }


        /// <summary>
        /// 未知类型
        /// </summary>
        private static TaskDataType _UnknowTask;
        /// <summary>
        /// 未知类型
        /// </summary>
        public static TaskDataType UnknowTask
        {
            get { return TaskDataType._UnknowTask; }
            set { TaskDataType._UnknowTask = value; }
        }

        /// <summary>
        /// 返回描述
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The text is looked up on each call rather than cached, so the result follows
            // whatever iResource returns at that moment.
            return iResource.GetString(LanguageRes);
        }
        /// <summary>
        /// 获得所有类型
        /// </summary>
        /// <returns>所有任务类型</returns>
        public static List<TaskDataType> GetAllJourney()
        {
            // Builds a new list on each call, in the order AsFound, AsLeft, AsFoundAsLeft, and
            // leaves UnknowTask out. Changing the list does not touch the statics, but the items
            // in it are the shared objects.
            return new List<TaskDataType>()
            {
                TaskDataType.AsFound,
                TaskDataType.AsLeft,
                TaskDataType.AsFoundAsLeft
            };
        }

    }
}
