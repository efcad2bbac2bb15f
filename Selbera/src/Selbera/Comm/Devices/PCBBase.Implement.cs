using System;
namespace Selbera.Comm.Devices
{
	public partial class PCBBase : SCPI_ECHO_BaseDevice, Selbera.Comm.Devices.Interface.IResettable, Selbera.Comm.Devices.Interface.IVersionStringReadable, Selbera.Comm.Devices.Interface.ISerialNumberModifiable, Selbera.Comm.Devices.Interface.IDevTypeModifiable, Selbera.Comm.Devices.Interface.IKeyboardLockable, Selbera.Comm.Devices.Interface.ISystemDateTimeModifiable
	{
		private sealed partial class PCBAnalyseParsers
		{
			/// <summary>
			/// Expects "lower,upper,unitCode". A field that is exactly one space means that bound
			/// is absent and leaves it NaN, so " ,100,1" gives an open lower bound. Result stays
			/// partly filled when the method returns false.
			/// </summary>
			internal bool TryParseTemperatureRange(string[] returnValue, out Selbera.Domain.Thermology.TemperatureRange Result)
			{
				Result = default(Selbera.Domain.Thermology.TemperatureRange);
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				if (fields.Length >= 3)
				{
					bool ok = true;
					Result.UpperValue = double.NaN;
					Result.LowerValue = double.NaN;
					if (fields[0] != " ")
					{
						double lower;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[0], out lower))
						{
							Result.LowerValue = lower;
						}
						else
						{
							ok = false;
						}
					}
					if (fields[1] != " ")
					{
						double upper;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[1], out upper))
						{
							Result.UpperValue = upper;
						}
						else
						{
							ok = false;
						}
					}
					int unitType;
					// The unit travels as an integer code that Unit.Parse maps to a unit.
					if (int.TryParse(fields[2], out unitType))
					{
						Result.Unit = Selbera.Domain.Unit.Parse(unitType);
					}
					else
					{
						ok = false;
					}
					if (ok)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Expects at least four fields, with the unit code in the fourth and the third field
			/// never read. Every value must parse or nothing is used, and on failure Result becomes
			/// a NaN range with an unknown unit.
			/// </summary>
			internal bool TryParseFourFieldTemperatureRange(string[] returnValue, out Selbera.Domain.Thermology.TemperatureRange Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				if (fields.Length >= 4)
				{
					int unitType = 0;
					double upper = 0.0;
					double lower = 0.0;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[0], out lower) && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[1], out upper) && int.TryParse(fields[3], out unitType))
					{
						Selbera.Domain.Unit unit = Selbera.Domain.Unit.Parse(unitType);
						Result = new Selbera.Domain.Thermology.TemperatureRange(lower, upper, unit);
						return true;
					}
				}
				Result = new Selbera.Domain.Thermology.TemperatureRange(double.NaN, double.NaN, Selbera.Domain.Unit.unknown);
				return false;
			}

			/// <summary>
			/// Only an entry that is exactly "1" becomes true; "0", "1 " or any other text becomes
			/// false. Empty entries are dropped, so "1,,0" gives [true, false]. An empty reply
			/// gives null and false.
			/// </summary>
			internal bool TryParseFlagList(string[] returnValue, out System.Collections.Generic.List<bool> result)
			{
				string text = returnValue[0];
				bool parsed;
				if (text.Length > 0)
				{
					result = new System.Collections.Generic.List<bool>();
					string[] fields = text.Split(new char[]
					{
						','
					}, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < fields.Length; i++)
					{
						string field = fields[i];
						if (field.Equals("1"))
						{
							result.Add(true);
						}
						else
						{
							result.Add(false);
						}
					}
					parsed = true;
				}
				else
				{
					result = null;
					parsed = false;
				}
				return parsed;
			}

			internal bool TryParseTemperature(string[] returnVaule, out Selbera.Domain.Thermology.Temperature result)
			{
				string[] fields = returnVaule[0].Split(new char[]
				{
					','
				});
				result = default(Selbera.Domain.Thermology.Temperature);
				bool parsed;
				if (fields.Length >= 2)
				{
					result.Value = Convert.ToDouble(fields[0]);
					result.Unit = Selbera.Domain.Unit.Parse(fields[1]);
					parsed = true;
				}
				else
				{
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Field 0 is the vendor id and field 1 the product id, both plain hex without a "0x"
			/// prefix; "0483" reads as 1155. A reply with fewer than two fields throws on the
			/// index.
			/// </summary>
			internal bool TryParseUsbDeviceLocations(string[] returnValue, out System.Collections.Generic.List<string> result)
			{
				result = new System.Collections.Generic.List<string>();
				ushort pid;
				ushort vid = 0;
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				string vidText = fields[0];
				string pidText = fields[1];
				// Note the argument order: Find takes the product id before the vendor id. The
				// method returns false if either id fails to parse or Find reports no match.
				if (ushort.TryParse(pidText, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out pid) && ushort.TryParse(vidText, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out vid))
				{
					System.Collections.Generic.List<Selbera.IO.USB.DeviceProperties> devices = new System.Collections.Generic.List<Selbera.IO.USB.DeviceProperties>();
					bool addedAny = false;
					if (Selbera.IO.USB.USBDevice.Find(pid, vid, ref devices))
					{
						// Each location is added once, in the order Find returned the devices, so
						// two interfaces at the same location give one entry.
						foreach (Selbera.IO.USB.DeviceProperties device in devices)
						{
							if (!result.Contains(device.DeviceLocation))
							{
								result.Add(device.DeviceLocation);
								addedAny = true;
							}
						}
						// result starts empty, so the loop adds at least the first device's
						// location whenever devices is non-empty.
						if (!addedAny)
						{
							result.Add(devices[0].DeviceLocation);
						}
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Needs more than one field, so a single-entry reply fails even if it names a logo.
			/// Each field is matched by substring against the two known logo names and unmatched
			/// fields are skipped. Duplicates are kept, and the method fails if nothing matched.
			/// </summary>
			internal bool TryParseStartupLogos(string[] returnValue, out System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.StartupLogosModel> result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				result = new System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.StartupLogosModel>();
				bool parsed;
				if (fields.Length > 1)
				{
					for (int i = 0; i < fields.Length; i++)
					{
						string field = fields[i];
						if (field.Contains("Telveria"))
						{
							result.Add(Selbera.Comm.Devices.PCB.Data.StartupLogosModel.Telveria);
						}
						else
						{
							if (field.Contains("ConST"))
							{
								result.Add(Selbera.Comm.Devices.PCB.Data.StartupLogosModel.ConST);
							}
						}
					}
					if (result.Count != 0)
					{
						parsed = true;
					}
					else
					{
						parsed = false;
					}
				}
				else
				{
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Reads four readings in a fixed order. A field that does not parse leaves that
			/// property at the value MEASureData's constructor gave it, yet the method still
			/// returns true once four fields are present.
			/// </summary>
			internal bool TryParseMEASureData(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.MEASureData result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				result = new Selbera.Comm.Devices.PCB.Data.MEASureData();
				bool parsed;
				if (fields.Length >= 4)
				{
					double controlBoard = double.NaN;
					double channelA = double.NaN;
					double channelB = double.NaN;
					double externalPRT = double.NaN;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[0], out controlBoard))
					{
						result.ControlBoard = controlBoard;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[1], out channelA))
					{
						result.ChannelA = channelA;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[2], out channelB))
					{
						result.ChannelB = channelB;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[3], out externalPRT))
					{
						result.ExternalPRT = externalPRT;
					}
					parsed = true;
				}
				else
				{
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Same field layout and rules as TryParseMEASureData.
			/// </summary>
			internal bool TryParseMEASureData2(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.MEASureData result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				result = new Selbera.Comm.Devices.PCB.Data.MEASureData();
				bool parsed;
				if (fields.Length >= 4)
				{
					double controlBoard = double.NaN;
					double channelA = double.NaN;
					double channelB = double.NaN;
					double externalPRT = double.NaN;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[0], out controlBoard))
					{
						result.ControlBoard = controlBoard;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[1], out channelA))
					{
						result.ChannelA = channelA;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[2], out channelB))
					{
						result.ChannelB = channelB;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[3], out externalPRT))
					{
						result.ExternalPRT = externalPRT;
					}
					parsed = true;
				}
				else
				{
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Matches the whole reply exactly, with no trimming: "0" is closed and "1" is open.
			/// Anything else gives the unknown state and false.
			/// </summary>
			internal bool TryParseOpenCloseState(string[] returnValue, out Selbera.Comm.Data.Common.OpenCloseState result)
			{
				bool parsed;
				if (returnValue[0] == "0")
				{
					result = Selbera.Comm.Data.Common.OpenCloseState.Close;
					parsed = true;
				}
				else
				{
					if (returnValue[0] == "1")
					{
						result = Selbera.Comm.Data.Common.OpenCloseState.Open;
						parsed = true;
					}
					else
					{
						result = Selbera.Comm.Data.Common.OpenCloseState.UnKnow;
						parsed = false;
					}
				}
				return parsed;
			}

			/// <summary>
			/// Decodes the reply as Base64 and returns its third byte; "AAEC" decodes to 00 01 02
			/// and gives 2. Convert.FromBase64String throws on text that is not valid Base64.
			/// </summary>
			internal bool TryParseSingleByte2(string[] returnValue, out byte result)
			{
				byte[] bytes = Convert.FromBase64String(returnValue[0]);
				result = 0;
				bool parsed;
				if (bytes.Length >= 3)
				{
					result = bytes[2];
					parsed = true;
				}
				else
				{
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// The device sends date parts separated by commas, which become slashes before
			/// DateTime.TryParse reads them with the current culture. A lone "?" gives
			/// DateTime.MaxValue, and unparseable text gives DateTime.MinValue. Both still return
			/// true; only an empty reply returns false.
			/// </summary>
			internal bool TryParseElectricalDate(string[] returnValue, out DateTime result)
			{
				bool parsed;
				if (returnValue[0].Length > 0)
				{
					string s = returnValue[0].Replace(",", "/");
					if (s == "?")
					{
						result = DateTime.MaxValue;
					}
					else
					{
						if (!DateTime.TryParse(s, out result))
						{
							result = DateTime.MinValue;
						}
					}
					parsed = true;
				}
				else
				{
					result = DateTime.MinValue;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Same rules as TryParseElectricalDate: "?" maps to MaxValue, unreadable text to
			/// MinValue, and only an empty reply returns false.
			/// </summary>
			internal bool TryParseDateTime(string[] returnValue, out DateTime result)
			{
				bool parsed;
				if (returnValue[0].Length > 0)
				{
					string s = returnValue[0].Replace(",", "/");
					if (s == "?")
					{
						result = DateTime.MaxValue;
					}
					else
					{
						if (!DateTime.TryParse(s, out result))
						{
							result = DateTime.MinValue;
						}
					}
					parsed = true;
				}
				else
				{
					result = DateTime.MinValue;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Entries that do not parse are skipped, so "1.5,x,2" gives [1.5, 2] and positions can
			/// shift. An empty reply returns an empty list, not null, with false.
			/// </summary>
			internal bool TryParseDoubleGroup(string[] returnValue, out System.Collections.Generic.List<double> result)
			{
				System.Collections.Generic.List<double> list = new System.Collections.Generic.List<double>();
				bool parsed;
				if (returnValue[0].Length > 0)
				{
					double value;
					string[] fields = returnValue[0].Split(new char[]
					{
						','
					});
					for (int i = 0; i < fields.Length; i++)
					{
						string field = fields[i];
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(field, out value))
						{
							list.Add(value);
						}
					}
					result = list;
					parsed = true;
				}
				else
				{
					result = list;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Field 0 is a status code and must be "0"; field 1 is the payload, so "0,abc" gives
			/// "abc" and "1,abc" fails. Because of the comma split, a payload that contains a comma
			/// is cut at that comma, and later fields are ignored.
			/// </summary>
			internal bool TryParseString(string[] returnValue, out string result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				result = string.Empty;
				bool parsed;
				if (fields.Length >= 2 && fields[0].Equals("0"))
				{
					result = fields[1];
					parsed = true;
				}
				else
				{
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// The Base64 bytes are wrapped in a CDatagram, and its Block bytes are read as ASCII.
			/// Encoding.ASCII replaces bytes above 0x7F with '?'. An empty block gives an empty
			/// string and false.
			/// </summary>
			internal bool TryParseElectricalLoaderVersion(string[] returnValue, out string result)
			{
				Selbera.Comm.Commander.CPPI.CDatagram cDatagram = new Selbera.Comm.Commander.CPPI.CDatagram(Convert.FromBase64String(returnValue[0]));
				bool parsed;
				if (cDatagram.Block.Length != 0)
				{
					result = System.Text.Encoding.ASCII.GetString(cDatagram.Block);
					parsed = true;
				}
				else
				{
					result = string.Empty;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Only the exact culture codes "zh-CN" and "en-US" are recognised; anything else is
			/// Unknow and false.
			/// </summary>
			internal bool TryParseLanguage(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.MachineLanguages result)
			{
				bool parsed;
				if (returnValue[0] == "zh-CN")
				{
					result = Selbera.Comm.Devices.PCB.Data.MachineLanguages.zh_CN;
					parsed = true;
				}
				else
				{
					if (returnValue[0] == "en-US")
					{
						result = Selbera.Comm.Devices.PCB.Data.MachineLanguages.en_US;
						parsed = true;
					}
					else
					{
						result = Selbera.Comm.Devices.PCB.Data.MachineLanguages.Unknow;
						parsed = false;
					}
				}
				return parsed;
			}

			/// <summary>
			/// Needs at least 20 fields, positions 0 to 19. Fields 1, 2 and 16 are copied as raw
			/// text, and the rest are numbers. A number that does not parse leaves its property at
			/// the ControllerRunInfo default while the method still returns true.
			/// </summary>
			internal bool TryParseControllerRunInfo(string[] returnValue, out Selbera.Comm.Data.PCB.ControllerRunInfo Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = new Selbera.Comm.Data.PCB.ControllerRunInfo();
				bool result;
				if (fields.Length > 19)
				{
					double tickCounter;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[0], out tickCounter))
					{
						Result.TickCounter = tickCounter;
					}
					Result.ControlMode = fields[1];
					Result.MeasureConfiguration = fields[2];
					// One temporary is reused for every numeric field; each property is set only
					// inside its own successful-parse branch, so a failed read never carries an
					// earlier value forward.
					double value;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[3], out value))
					{
						Result.Tint2 = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[4], out value))
					{
						Result.Tint1 = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[5], out value))
					{
						Result.Tex = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[6], out value))
					{
						Result.DTex = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[7], out value))
					{
						Result.DTex2 = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[8], out value))
					{
						Result.Tair = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[9], out value))
					{
						Result.Atmos = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[10], out value))
					{
						Result.OL = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[11], out value))
					{
						Result.OH = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[12], out value))
					{
						Result.OH2 = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[13], out value))
					{
						Result.OF = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[14], out value))
					{
						Result.OM = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[15], out value))
					{
						Result.RPM = value;
					}
					Result.ErrorCode = fields[16];
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[17], out value))
					{
						Result.Tint0 = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[18], out value))
					{
						Result.V = value;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[19], out value))
					{
						Result.I = value;
					}
					result = true;
				}
				else
				{
					result = false;
				}
				return result;
			}

			/// <summary>
			/// This and the following single-value readers take one field from the same
			/// comma-separated status line; they need 16 fields and return false if the chosen
			/// field does not parse. This one reads position 10.
			/// </summary>
			internal bool TryParseControllerLowerPower(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[10], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 11 of a line with at least 16 fields.
			/// </summary>
			internal bool TryParseControllerHighPower(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[11], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 13, after the fan output reader's position 12.
			/// </summary>
			internal bool TryParseControllerFanOpen(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[13], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 12 of a line with at least 16 fields.
			/// </summary>
			internal bool TryParseControllerFanOutput(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[12], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 14 of a line with at least 16 fields.
			/// </summary>
			internal bool TryParseControllerFanSpeed(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[14], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 5 of a line with at least 16 fields.
			/// </summary>
			internal bool TryParseControllerTemperatureDifference(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[5], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 3 of a line with at least 16 fields.
			/// </summary>
			internal bool TryParseControllerRevisedTemperature(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[3], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 16 but requires at least 20 fields, the longer line form.
			/// </summary>
			internal bool TryParseControllerSensorTemperature(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 20)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[16], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 9 of a line with at least 16 fields.
			/// </summary>
			internal bool TryParseControllerAtmosValue(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[9], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Position 15 holds status bytes joined by '-', and at least four are required. Bit
			/// 0x20 of the first byte set means false, so "32-0-0-0" gives false and "0-0-0-0"
			/// gives true. byte.Parse throws on a part that is not a number from 0 to 255.
			/// </summary>
			internal bool TryParseControllerAtmosState(string[] returnValue, out bool Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = true;
				if (fields.Length >= 16)
				{
					string[] statusBytes = fields[15].Split(new char[]
					{
						'-'
					});
					if (statusBytes.Length >= 4)
					{
						if ((byte.Parse(statusBytes[0]) & 32) == 32)
						{
							Result = false;
						}
						else
						{
							Result = true;
						}
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Uses bit 0x01 of the second status byte in position 15: "0-1-0-0" gives true and
			/// "0-2-0-0" gives false. Result starts true but is overwritten whenever the method
			/// returns true.
			/// </summary>
			internal bool TryParseControllerTemperatureAlarmStatus(string[] returnValue, out bool Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = true;
				if (fields.Length >= 16)
				{
					string[] statusBytes = fields[15].Split(new char[]
					{
						'-'
					});
					if (statusBytes.Length >= 4)
					{
						if ((byte.Parse(statusBytes[1]) & 1) == 1)
						{
							Result = true;
						}
						else
						{
							Result = false;
						}
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Copies field 15 as raw text when present. The return value is true only when it is present.
			/// </summary>
			internal bool TryParseControllerAlarm(string[] returnValue, out string Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = "";
				if (fields.Length >= 16)
				{
					Result = fields[15];
					return true;
				}
				return false;
			}

			/// <summary>
			/// Reads position 18 of a line with at least 20 fields.
			/// </summary>
			internal bool TryParseControllerAlternatingVoltage(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 20)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[18], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 19 of a line with at least 20 fields.
			/// </summary>
			internal bool TryParseControllerPowerCurrent(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 20)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[19], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// This reader and the next four need the longest line form, at least 22 fields, and
			/// read positions 16 to 20 in turn. This one reads 16.
			/// </summary>
			internal bool TryParseControllerPCBTemperature(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[16], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 17 of a line with at least 22 fields.
			/// </summary>
			internal bool TryParseController12V(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[17], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 18 of a line with at least 22 fields.
			/// </summary>
			internal bool TryParseController5_85V(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[18], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 19 of a line with at least 22 fields.
			/// </summary>
			internal bool TryParseController5V(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[19], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads position 20 of a line with at least 22 fields.
			/// </summary>
			internal bool TryParseController24V(string[] returnValue, out double Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (fields.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[20], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseSystemVoltage(string[] returnValue, out double result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				bool parsed;
				if (fields.Length >= 4)
				{
					result = Convert.ToDouble(fields[1]);
					parsed = true;
				}
				else
				{
					result = 0.0;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Reads position 3 of the four-field voltage reply.
			/// </summary>
			internal bool TryParseSystem5V(string[] returnValue, out double result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				bool parsed;
				if (fields.Length >= 4)
				{
					result = Convert.ToDouble(fields[3]);
					parsed = true;
				}
				else
				{
					result = 0.0;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Reads position 2 of the four-field voltage reply.
			/// </summary>
			internal bool TryParseSystem12V(string[] returnValue, out double result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				bool parsed;
				if (fields.Length >= 4)
				{
					result = Convert.ToDouble(fields[2]);
					parsed = true;
				}
				else
				{
					result = 0.0;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Reads position 0 of the four-field voltage reply.
			/// </summary>
			internal bool TryParseSystem3_3V(string[] returnValue, out double result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				bool parsed;
				if (fields.Length >= 4)
				{
					result = Convert.ToDouble(fields[0]);
					parsed = true;
				}
				else
				{
					result = 0.0;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// The Base64 reply must decode to at least three bytes, and the result then holds
			/// exactly three labels in order: test item, progress, outcome. Bytes 01 01 00 give the
			/// touch item, test completion and test failure.
			/// </summary>
			internal bool TryParseCheckerState(string[] returnValue, out System.Collections.Generic.List<string> result)
			{
				System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
				byte[] bytes = Convert.FromBase64String(returnValue[0]);
				bool parsed;
				if (bytes.Length >= 3)
				{
					// Byte 0 selects the test item: 0 and 1 have their own labels, and every other
					// value falls to the third label.
					if (bytes[0] == 0)
					{
						list.Add("Badpixel");
					}
					else
					{
						if (bytes[0] == 1)
						{
							list.Add("Touch");
						}
						else
						{
							list.Add("Speaker");
						}
					}
					// Any non-zero progress or outcome byte counts as completed or successful.
					if (bytes[1] == 0)
					{
						list.Add("BeingTested");
					}
					else
					{
						list.Add("TestCompletion");
					}
					if (bytes[2] == 0)
					{
						list.Add("TestFailure");
					}
					else
					{
						list.Add("TestSuccess");
					}
					result = list;
					parsed = true;
				}
				else
				{
					result = list;
					parsed = false;
				}
				return parsed;
			}

			/// <summary>
			/// Layout is "N" followed by three blocks of N values: set points, then external
			/// readings, then reference readings. With N = 2, "2,a,b,c,d,e,f" gives items (a, c, e)
			/// and (b, d, f). A reply shorter than 1 + 3N fields throws on the index.
			/// </summary>
			internal bool TryParseTemperatureTestData(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.TemperatureTestData Result)
			{
				string[] fields = returnValue[0].Split(new char[]
				{
					','
				});
				Result = new Selbera.Comm.Devices.PCB.Data.TemperatureTestData();
				if (fields.Length != 0)
				{
					bool ok = true;
					int dataCount;
					// If the count does not parse, int.TryParse leaves it 0, so the loop adds no
					// items and the method returns false.
					if (int.TryParse(fields[0], out dataCount))
					{
						Result.DataCount = dataCount;
					}
					else
					{
						ok = false;
					}
					System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.TemperatureTestItem> list = new System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.TemperatureTestItem>();
					for (int i = 1; i < dataCount + 1; i++)
					{
						Selbera.Comm.Devices.PCB.Data.TemperatureTestItem temperatureTestItem = new Selbera.Comm.Devices.PCB.Data.TemperatureTestItem();
						double setPoint;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[i], out setPoint))
						{
							temperatureTestItem.SetPoint = setPoint;
						}
						else
						{
							ok = false;
						}
						double eXTTemperatureValue;
						// Offsetting by dataCount and 2 * dataCount steps into the second and
						// third blocks at the same position as the set point.
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[i + dataCount], out eXTTemperatureValue))
						{
							temperatureTestItem.EXTTemperatureValue = eXTTemperatureValue;
						}
						else
						{
							ok = false;
						}
						double referenceTemperatureValue;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(fields[i + dataCount * 2], out referenceTemperatureValue))
						{
							temperatureTestItem.ReferenceTemperatureValue = referenceTemperatureValue;
						}
						else
						{
							ok = false;
						}
						list.Add(temperatureTestItem);
					}
					// DataList and DataCount are kept even when a value failed and the method
					// returns false.
					Result.DataList = list;
					if (ok)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads at least four fields: stage, state, calibration number and spot. Stage "1" or
			/// "2" selects a stage and anything else means closed. State "0", "1" or "2" maps
			/// directly and anything else is an error.
			/// </summary>
			internal bool TryParseTemperatureCalibrationState(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.TemperatureCalibrationState result)
			{
				bool ok = true;
				result = new Selbera.Comm.Devices.PCB.Data.TemperatureCalibrationState();
				if (System.Linq.Enumerable.Count<string>(returnValue) > 0)
				{
					string[] fields = returnValue[0].Split(new char[]
					{
						','
					});
					if (fields[0] == "1")
					{
						result.CurrentCalibrationStage = Selbera.Comm.Devices.PCB.Data.CalibrationStage.StageOne;
					}
					else
					{
						if (fields[0] == "2")
						{
							result.CurrentCalibrationStage = Selbera.Comm.Devices.PCB.Data.CalibrationStage.StageTwo;
						}
						else
						{
							result.CurrentCalibrationStage = Selbera.Comm.Devices.PCB.Data.CalibrationStage.StageClose;
						}
					}
					if (fields[1] == "0")
					{
						result.CurrentCalibrationState = Selbera.Comm.Devices.PCB.Data.CalibrationState.StateClose;
					}
					else
					{
						if (fields[1] == "1")
						{
							result.CurrentCalibrationState = Selbera.Comm.Devices.PCB.Data.CalibrationState.StateRuning;
						}
						else
						{
							if (fields[1] == "2")
							{
								result.CurrentCalibrationState = Selbera.Comm.Devices.PCB.Data.CalibrationState.StateComplete;
							}
							else
							{
								result.CurrentCalibrationState = Selbera.Comm.Devices.PCB.Data.CalibrationState.StateError;
							}
						}
					}
					int currentCalibrationNumber;
					// Only the calibration number must parse for success; an unreadable spot falls
					// back to 0 without failing.
					if (int.TryParse(fields[2], out currentCalibrationNumber))
					{
						result.CurrentCalibrationNumber = currentCalibrationNumber;
					}
					else
					{
						ok = false;
					}
					int currentCalibrationSpot;
					if (int.TryParse(fields[3], out currentCalibrationSpot))
					{
						result.CurrentCalibrationSpot = currentCalibrationSpot;
					}
					else
					{
						result.CurrentCalibrationSpot = 0;
					}
					if (ok)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// The reply holds two tables separated by ';', a manufacturer table and an axial
			/// table, each ending with year, month and day as its last three fields wherever the
			/// lists end.
			/// </summary>
			internal bool TryParseTemperatureCalibrationData(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.TemperatureCalibrationData Result)
			{
				Result = new Selbera.Comm.Devices.PCB.Data.TemperatureCalibrationData();
				string[] tables = returnValue[0].Split(new char[]
				{
					';'
				});
				if (tables.Length >= 2)
				{
					bool ok = true;
					// Manufacturer layout is "unit,C, C points, C values, year,month,day". With C
					// = 2, "1,2,p1,p2,v1,v2,Y,M,D" pairs p1 with v1 and p2 with v2.
					string[] manufacturerFields = tables[0].Split(new char[]
					{
						','
					});
					Selbera.Comm.Devices.PCB.Data.ManufacturerTemperatureCalibrationData manufacturerTemperatureCalibrationData = new Selbera.Comm.Devices.PCB.Data.ManufacturerTemperatureCalibrationData();
					int nowProjectUnit;
					if (int.TryParse(manufacturerFields[0], out nowProjectUnit))
					{
						manufacturerTemperatureCalibrationData.NowProjectUnit = Selbera.Domain.Unit.Parse(nowProjectUnit);
					}
					else
					{
						ok = false;
					}
					int calibrationCount;
					if (int.TryParse(manufacturerFields[1], out calibrationCount))
					{
						manufacturerTemperatureCalibrationData.CalibrationCount = calibrationCount;
					}
					else
					{
						ok = false;
					}
					System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.StandardCalibration> standardCalibrations = new System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.StandardCalibration>();
					// The loop reads the count back from the data object, which holds 0 if the
					// count did not parse, so no pairs are read then.
					for (int i = 2; i < manufacturerTemperatureCalibrationData.CalibrationCount + 2; i++)
					{
						Selbera.Comm.Devices.PCB.Data.StandardCalibration standardCalibration = new Selbera.Comm.Devices.PCB.Data.StandardCalibration();
						double point;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(manufacturerFields[i], out point))
						{
							standardCalibration.point = point;
						}
						else
						{
							ok = false;
						}
						double value;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(manufacturerFields[i + manufacturerTemperatureCalibrationData.CalibrationCount], out value))
						{
							standardCalibration.value = value;
						}
						else
						{
							ok = false;
						}
						standardCalibrations.Add(standardCalibration);
					}
					manufacturerTemperatureCalibrationData.StandardCalibrations = standardCalibrations;
					int year;
					if (!int.TryParse(manufacturerFields[manufacturerFields.Length - 3], out year))
					{
						ok = false;
					}
					int month;
					if (!int.TryParse(manufacturerFields[manufacturerFields.Length - 2], out month))
					{
						ok = false;
					}
					int day;
					if (!int.TryParse(manufacturerFields[manufacturerFields.Length - 1], out day))
					{
						ok = false;
					}
					// new DateTime throws ArgumentOutOfRangeException when a component is outside
					// the calendar range, such as a month of 0, so the ok flag cannot catch such a
					// date.
					manufacturerTemperatureCalibrationData.Date = new DateTime(year, month, day);
					// Axial layout is "unit,height,ambient,K", then four blocks of K values:
					// points, control differences, kh and kl, followed by the date. With K = 1,
					// position 4 is the point, and positions 5, 6 and 7 are its difference, kh and
					// kl.
					string[] axialFields = tables[1].Split(new char[]
					{
						','
					});
					Selbera.Comm.Devices.PCB.Data.AxialCalibrationData axialCalibrationData = new Selbera.Comm.Devices.PCB.Data.AxialCalibrationData();
					int axialProjectUnit;
					if (int.TryParse(axialFields[0], out axialProjectUnit))
					{
						axialCalibrationData.NowProjectUnit = Selbera.Domain.Unit.Parse(axialProjectUnit);
					}
					else
					{
						ok = false;
					}
					double height;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(axialFields[1], out height))
					{
						axialCalibrationData.Height = height;
					}
					else
					{
						ok = false;
					}
					double ambientTemperature;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(axialFields[2], out ambientTemperature))
					{
						axialCalibrationData.AmbientTemperature = ambientTemperature;
					}
					else
					{
						ok = false;
					}
					int axialCalibrationCount;
					if (int.TryParse(axialFields[3], out axialCalibrationCount))
					{
						axialCalibrationData.CalibrationCount = axialCalibrationCount;
					}
					else
					{
						ok = false;
					}
					System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.CalibrationDataItem> correctionDatas = new System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.CalibrationDataItem>();
					// Each offset of K steps into the next block at the same index, so entry j
					// takes fields j, j+K, j+2K and j+3K.
					for (int j = 4; j < axialCalibrationData.CalibrationCount + 4; j++)
					{
						Selbera.Comm.Devices.PCB.Data.CalibrationDataItem calibrationDataItem = new Selbera.Comm.Devices.PCB.Data.CalibrationDataItem();
						double calibrationPoint;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(axialFields[j], out calibrationPoint))
						{
							calibrationDataItem.CalibrationPoint = calibrationPoint;
						}
						else
						{
							ok = false;
						}
						double controlTemperatureDifference;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(axialFields[j + axialCalibrationData.CalibrationCount], out controlTemperatureDifference))
						{
							calibrationDataItem.ControlTemperatureDifference = controlTemperatureDifference;
						}
						else
						{
							ok = false;
						}
						double kh;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(axialFields[j + 2 * axialCalibrationData.CalibrationCount], out kh))
						{
							calibrationDataItem.kh = kh;
						}
						else
						{
							ok = false;
						}
						double kl;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(axialFields[j + 3 * axialCalibrationData.CalibrationCount], out kl))
						{
							calibrationDataItem.kl = kl;
						}
						else
						{
							ok = false;
						}
						correctionDatas.Add(calibrationDataItem);
					}
					axialCalibrationData.CorrectionDatas = correctionDatas;
					int axialYear;
					if (!int.TryParse(axialFields[axialFields.Length - 3], out axialYear))
					{
						ok = false;
					}
					int axialMonth;
					if (!int.TryParse(axialFields[axialFields.Length - 2], out axialMonth))
					{
						ok = false;
					}
					int axialDay;
					if (!int.TryParse(axialFields[axialFields.Length - 1], out axialDay))
					{
						ok = false;
					}
					// Same calendar-range rule as the manufacturer date: invalid components throw
					// here.
					axialCalibrationData.Date = new DateTime(axialYear, axialMonth, axialDay);
					// Both tables are attached to Result even when some field failed and the
					// method returns false.
					Result.AxialCalibrationDataItem = axialCalibrationData;
					Result.CorrectionData = manufacturerTemperatureCalibrationData;
					if (ok)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
}
