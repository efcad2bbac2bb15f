/*
 * Attribute that attaches display text to enum members, with a static lookup that returns that
 * text or falls back to the member's name.
 */
using System;
using Selbera.Comm.Data.Common; 
using System.Reflection; 

namespace Selbera.Comm.Devices.HPCTask
{
    public class EnumDescription : System.Attribute
    {
        public string Text;

        public EnumDescription(string text)
        {
            this.Text = text;
        }

        public static string GetEnumDescription(Enum en)
        {
            Type type = en.GetType();

            // A combined flags value or a number with no named member formats as text that matches
            // no member, so the method returns ToString's output.
            MemberInfo[] memInfo = type.GetMember(en.ToString());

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
