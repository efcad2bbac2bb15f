/*
 * Describes one stored result file for listing: its application type, name, full path, operator,
 * size and update time, with ClassName fixed in the constructor. It has no serialization
 * attributes and no logic beyond field-backed properties.
 */
using Selbera.Comm.Core;
using System;

namespace Selbera.Comm.Data.LANTAFEN
{
    public class FileResultItem : DIClassName
    {
        public const char SEPARATOR_NAME = '_';
        private DateTime updateTime;

        /// <summary>
        /// Public as a field and also exposed through ApplicationType, so both paths change the
        /// same value; it starts at ApplicationTypes.None.
        /// </summary>
        public ApplicationTypes applicationType = ApplicationTypes.None;

        private string name = string.Empty;

        private string _operator = string.Empty;

        public FileResultItem()
        {
            this.ClassName = "FileResultItem";
        }

        public ApplicationTypes ApplicationType
        {
            get { return applicationType; }
            set { applicationType = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        public string FileFullName
        {
            get;
            set;
        }

        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        public double Length
        {
            get;
            set;
        }

        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }



    }
}
