/*
 * Lets an enum member carry display text through the EnumDescription attribute and reads that text
 * back by reflection, falling back to the member's own name when no attribute is found.
 */
using System;

namespace Selbera.Comm.Devices.LANTAFEN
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
            var memInfo = type.GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                var attrs = memInfo[0].GetCustomAttributes(typeof(EnumDescription),
                                                           false);
                if (attrs != null && attrs.Length > 0)
                    return ((EnumDescription) attrs[0]).Text;
            }
            // Values with no single matching member, such as an undefined number 5 or a
            // combination of flags, reach this line and return their ToString text.
            return en.ToString();
        }
    }
}
