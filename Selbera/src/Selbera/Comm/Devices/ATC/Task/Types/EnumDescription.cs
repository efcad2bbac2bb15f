/*
 * Attaches display text to enum members and reads it back. GetEnumDescription looks up the member
 * named by the value's ToString and returns the first EnumDescription text found on it. It falls
 * back to the ToString text when there is no such member or attribute, for example with an
 * undefined number.
 */
using System;

namespace Selbera.Comm.Devices.ATC.Task.Types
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
            System.Reflection.MemberInfo[] memInfo = type.GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(EnumDescription), false);

                if (attrs != null && attrs.Length > 0)
                    return ((EnumDescription)attrs[0]).Text;
            }
            return en.ToString();
        }
    }
}
