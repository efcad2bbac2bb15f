/*
 * Plain data holder that pairs an integer ID with a display name, each kept in a private backing
 * field with an unrestricted getter and setter.
 */
namespace UpdateWMDToHID
{
    /// <summary>
    /// 接口信息
    /// </summary>
    public class Devices
    {
        private int _ID;
        private string _Name;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
