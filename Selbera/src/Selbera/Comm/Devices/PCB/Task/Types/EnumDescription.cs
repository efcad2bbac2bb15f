/*
 * Attaches display text to enum members and reads it back by reflection, falling back to the
 * member's name.
 */
using System;
using System.Reflection;

namespace Selbera.Comm.Devices.PCB.Task.Types
{
    public class EnumDescription : Attribute
    {

        public string Text;
        public EnumDescription(string text)
        {
            this.Text = text;
        }


        public static string GetEnumDescription(Enum en)
        {
            Type type = en.GetType();
            // For a value with no named member, or a flags combination such as "A, B", GetMember
            // finds nothing and the ToString text is returned as is; a null argument throws at
            // GetType.
            MemberInfo[] memInfo = type.GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(EnumDescription), false);
                if (attrs != null && attrs.Length > 0)
                {
                    return ((EnumDescription)attrs[0]).Text;
                }
            }
            return en.ToString();
        }
    }
}
