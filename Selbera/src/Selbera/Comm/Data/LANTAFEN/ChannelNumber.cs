/*
 * Converts a channel identity between its box, channel and sub-channel indices, a numeric code of
 * box*100 + channel + (sub-1)*10, and a display name. Box 0 is a reference channel named "REF<n>";
 * other boxes are named "CH<box>-<channel two digits>" with an "A" or "B" suffix for sub-channels
 * 1 and 2. The two index constructors build the name and number from the indices, and the string
 * constructor parses a name back into them. GetChannelNumber reverses the numeric code. For
 * example, box 2, channel 5, sub 2 gives "CH2-05B" and 215.
 */
using System;
using System.Diagnostics.Contracts;
using System.Text.RegularExpressions;

namespace Selbera.Comm.Data.LANTAFEN
{
    /// <summary>
    /// Identifies one acquisition channel by box, channel and optional sub-channel, and keeps three
    /// equivalent forms: the indices, a numeric LANTAFENNumber and a display name LANTAFENName.
    /// </summary>
    public struct ChannelNumber
    {
        public byte BoxIndex { get; private set; }
        public byte ChannelIndex { get; private set; }
        public byte? SubChannelIndex { get; private set; }
        public ushort LANTAFENNumber { get; private set; }
        public string LANTAFENName { get; set; }

        /// <summary>
        /// this() zero-initializes every backing field so the property setters may be called inside
        /// the struct constructor.
        /// </summary>
        public ChannelNumber(byte boxIndex, byte channelIndex)
            : this()
        {
            BoxIndex = boxIndex;
            ChannelIndex = channelIndex;
            SubChannelIndex = null;
            if (BoxIndex == 0)
            {
                LANTAFENName = string.Format("REF{0}", channelIndex);
            }
            else
            {
                LANTAFENName = string.Format("CH{0}-{1:D2}", boxIndex, channelIndex);
            }

            // For example, box 3, channel 7 gives 307 and "CH3-07", while box 0, channel 4 gives 4
            // and "REF4".
            LANTAFENNumber = (ushort)(BoxIndex * 100 + ChannelIndex);
        }

        public ChannelNumber(byte boxIndex, byte channelIndex, byte subChannelIndex)
            : this()
        {
            BoxIndex = boxIndex;
            ChannelIndex = channelIndex;
            SubChannelIndex = subChannelIndex;

            string sbChName = "";

            if (BoxIndex == 0)
            {
                LANTAFENName = string.Format("REF{0}", channelIndex);
            }
            else
            {
                // Only sub-channels 1 and 2 get a letter suffix; any other value leaves the name
                // without one but still shifts the number.
                if (subChannelIndex == 1)
                    sbChName = "A";
                else if (subChannelIndex == 2)
                    sbChName = "B";
                LANTAFENName = string.Format("CH{0}-{1:D2}{2}", boxIndex, channelIndex, sbChName);
            }

            // For example, box 2, channel 5, sub 1 gives 205 and sub 2 gives 215, so sub-channel B
            // sits ten above A.
            LANTAFENNumber = (ushort)(BoxIndex * 100 + ChannelIndex + (SubChannelIndex.Value - 1) * 10);
        }

        /// <summary>
        /// The name must not be null, since Contains is called on it; unparsable parts leave the
        /// indices at 0.
        /// </summary>
        public ChannelNumber(String lantafenName)
            : this()
        {
            LANTAFENName = lantafenName;
            BoxIndex = ChannelIndex = 0;
            SubChannelIndex = null;

            if (lantafenName.Contains("REF"))
            {
                string tname = lantafenName.Replace("REF", "");
                byte chIndex;
                if (Byte.TryParse(tname, out chIndex))
                  ChannelIndex = chIndex;
            }
            else
            {
                // Group 1 is the box digits, group 2 the channel digits, and groups 3 and 4 an
                // optional A and B. The pattern is unanchored, so the first match anywhere in the
                // string is used.
                Regex regex = new Regex(@"CH(\d+)-(\d+)([A]?)([B]?)", RegexOptions.Compiled);
                Match match = regex.Match(lantafenName);
                // When the pattern does not match, these groups come back empty, TryParse fails
                // and the indices stay 0, giving LANTAFENNumber 0.
                string textExtractedByRegex = match.Groups[1].Value;
                string textExtractedByRegex2 = match.Groups[2].Value;
                string textExtractedByRegex3 = match.Groups[3].Value;
                string textExtractedByRegex4 = match.Groups[4].Value;

                byte boxIndex, chIndex;
                if (Byte.TryParse(textExtractedByRegex, out boxIndex) && Byte.TryParse(textExtractedByRegex2, out chIndex))
                {
                    BoxIndex = boxIndex;
                    ChannelIndex = chIndex;

                    if (textExtractedByRegex3.Equals("A"))
                        SubChannelIndex = 1;

                    // B is checked after A, so a name like "CH1-02AB" ends up as sub-channel 2.
                    if (textExtractedByRegex4.Equals("B"))
                        SubChannelIndex = 2;

                }
            }

            // Without a sub-channel the offset is 0, so "CH3-07" gives 307 while "CH3-07A" also
            // gives 307 and "CH3-07B" gives 317.
            LANTAFENNumber = (ushort)(BoxIndex * 100 + ChannelIndex + (!SubChannelIndex.HasValue ? 0 : (SubChannelIndex.Value - 1) * 10));
        }

        /// <summary>
        /// Uses only its arguments, not this instance's fields, so it works on any ChannelNumber
        /// value.
        /// </summary>
        public ChannelNumber GetChannelNumber(ushort lantafenNumber, bool ishavesub = false)
        {
            byte _boxIndex = (byte)(lantafenNumber / 100);
            // This is the last decimal digit. A 0 is taken as channel 10, so 210 gives box 2,
            // channel 10.
            byte _channelIndex = (byte)((lantafenNumber % 100) % 10);
            if (_channelIndex == 0)
            {
                _channelIndex = 10;
            }

            if (ishavesub)
            {
                // Removes the channel part from the low two digits, then counts tens. 215 gives
                // (15-5)/10+1 = sub 2, and 210 gives (10-10)/10+1 = sub 1.
                byte _subchannelIndex = (byte)((lantafenNumber % 100 - _channelIndex) / 10 + 1);
                return new ChannelNumber(_boxIndex, _channelIndex, _subchannelIndex);
            }
            else
            {
                return new ChannelNumber(_boxIndex, _channelIndex);
            }
        }
    }
}
