using System;
namespace Selbera.Comm.Devices
{
	public partial class PCBBase : SCPI_ECHO_BaseDevice, Selbera.Comm.Devices.Interface.IResettable, Selbera.Comm.Devices.Interface.IVersionStringReadable, Selbera.Comm.Devices.Interface.ISerialNumberModifiable, Selbera.Comm.Devices.Interface.IDevTypeModifiable, Selbera.Comm.Devices.Interface.IKeyboardLockable, Selbera.Comm.Devices.Interface.ISystemDateTimeModifiable
	{
		private sealed partial class PCBAnalyseParsers
		{
			/// <summary>
			/// Reads "lower,upper,unit". A field that is exactly one space means "not set" and
			/// leaves that bound as NaN without failing. Any other field that cannot be parsed
			/// makes the result false.
			/// </summary>
			internal bool TryParseTemperatureRange(string[] returnValue, out Selbera.Domain.Thermology.TemperatureRange Result)
			{
				Result = default(Selbera.Domain.Thermology.TemperatureRange);
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				if (array.Length >= 3)
				{
					bool flag = true;
					Result.UpperValue = double.NaN;
					Result.LowerValue = double.NaN;
					if (array[0] != " ")
					{
						double num;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[0], out num))
						{
							Result.LowerValue = num;
						}
						else
						{
							flag = false;
						}
					}
					if (array[1] != " ")
					{
						double num2;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[1], out num2))
						{
							Result.UpperValue = num2;
						}
						else
						{
							flag = false;
						}
					}
					int unitType;
					if (int.TryParse(array[2], out unitType))
					{
						Result.Unit = Selbera.Domain.Unit.Parse(unitType);
					}
					else
					{
						flag = false;
					}
					if (flag)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads "lower,upper,?,unit" with at least four fields. Field 2 is skipped. On
			/// failure, both bounds are NaN and the unit is unknown.
			/// </summary>
			internal bool TryParseFourFieldTemperatureRange(string[] returnValue, out Selbera.Domain.Thermology.TemperatureRange Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Selbera.Domain.Thermology.TemperatureRange result;
				if (array.Length >= 4)
				{
					int unitType = 0;
					double value = 0.0;
					double value2 = 0.0;
					// The && chain stops at the first failure, so later out values stay at their
					// defaults. That does not matter, because failure replaces Result.
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[0], out value2) && Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[1], out value) && int.TryParse(array[3], out unitType))
					{
						Selbera.Domain.Unit unit = Selbera.Domain.Unit.Parse(unitType);
						Result = new Selbera.Domain.Thermology.TemperatureRange(value2, value, unit);
						result = Result;
						return true;
					}
				}
				result = new Selbera.Domain.Thermology.TemperatureRange(double.NaN, double.NaN, Selbera.Domain.Unit.unknown);
				Result = result;
				return false;
			}

			/// <summary>
			/// Turns a comma list into flags. Only the exact text "1" becomes true, so "01" or " 1"
			/// become false. An empty reply yields null and false.
			/// </summary>
			internal bool TryParseFlagList(string[] returnValue, out System.Collections.Generic.List<bool> result)
			{
				string text = returnValue[0];
				bool result2;
				if (text.Length > 0)
				{
					result = new System.Collections.Generic.List<bool>();
					string[] array = text.Split(new char[]
					{
						','
					}, StringSplitOptions.RemoveEmptyEntries);
					for (int i = 0; i < array.Length; i++)
					{
						string text2 = array[i];
						if (text2.Equals("1"))
						{
							result.Add(true);
						}
						else
						{
							result.Add(false);
						}
					}
					result2 = true;
				}
				else
				{
					result = null;
					result2 = false;
				}
				return result2;
			}

			internal bool TryParseTemperature(string[] returnVaule, out Selbera.Domain.Thermology.Temperature result)
			{
				string[] array = returnVaule[0].Split(new char[]
				{
					','
				});
				result = default(Selbera.Domain.Thermology.Temperature);
				bool result3;
				if (array.Length >= 2)
				{
					result.Value = Convert.ToDouble(array[0]);
					result.Unit = Selbera.Domain.Unit.Parse(array[1]);
					result3 = true;
				}
				else
				{
					result3 = false;
				}
				return result3;
			}

			/// <summary>
			/// Field 0 is the vendor id and field 1 the product id, both in hex. The product id is
			/// parsed first, and both are passed to Find in (pid, vid) order.
			/// </summary>
			internal bool TryParseUsbDeviceLocations(string[] returnValue, out System.Collections.Generic.List<string> result)
			{
				result = new System.Collections.Generic.List<string>();
				ushort pid;
				ushort vid = 0;
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				string value = array[0];
				string value2 = array[1];
				if (ushort.TryParse(value2, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out pid) && ushort.TryParse(value, System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out vid))
				{
					System.Collections.Generic.List<Selbera.IO.USB.DeviceProperties> list = new System.Collections.Generic.List<Selbera.IO.USB.DeviceProperties>();
					bool flag2 = false;
					if (Selbera.IO.USB.USBDevice.Find((int)pid, (int)vid, ref list))
					{
						foreach (Selbera.IO.USB.DeviceProperties current in list)
						{
							// Locations are de-duplicated. If nothing new was added, the first
							// found device's location is still returned, so a successful Find
							// always yields at least one entry.
							if (!result.Contains(current.DeviceLocation))
							{
								result.Add(current.DeviceLocation);
								flag2 = true;
							}
						}
						if (!flag2)
						{
							result.Add(list[0].DeviceLocation);
						}
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Needs at least two fields. Fields containing neither logo name are skipped, and the
			/// method succeeds only if at least one logo was recognised.
			/// </summary>
			internal bool TryParseStartupLogos(string[] returnValue, out System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.StartupLogosModel> result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				result = new System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.StartupLogosModel>();
				bool result2;
				if (array.Length > 1)
				{
					string[] array2 = array;
					for (int i = 0; i < array2.Length; i++)
					{
						string text = array2[i];
						if (text.Contains("Telveria"))
						{
							result.Add(Selbera.Comm.Devices.PCB.Data.StartupLogosModel.Telveria);
						}
						else
						{
							if (text.Contains("ConST"))
							{
								result.Add(Selbera.Comm.Devices.PCB.Data.StartupLogosModel.ConST);
							}
						}
					}
					if (result.Count != 0)
					{
						result2 = true;
					}
					else
					{
						result2 = false;
					}
				}
				else
				{
					result2 = false;
				}
				return result2;
			}

			/// <summary>
			/// Fields 0 to 3 are control board, channel A, channel B and external PRT. Fields that
			/// fail to parse keep the value the new MEASureData starts with, and the method still
			/// returns true.
			/// </summary>
			internal bool TryParseMEASureData(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.MEASureData result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				result = new Selbera.Comm.Devices.PCB.Data.MEASureData();
				bool result2;
				if (array.Length >= 4)
				{
					double controlBoard = double.NaN;
					double channelA = double.NaN;
					double channelB = double.NaN;
					double externalPRT = double.NaN;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[0], out controlBoard))
					{
						result.ControlBoard = controlBoard;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[1], out channelA))
					{
						result.ChannelA = channelA;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[2], out channelB))
					{
						result.ChannelB = channelB;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[3], out externalPRT))
					{
						result.ExternalPRT = externalPRT;
					}
					result2 = true;
				}
				else
				{
					result2 = false;
				}
				return result2;
			}

			internal bool TryParseMEASureData2(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.MEASureData result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				result = new Selbera.Comm.Devices.PCB.Data.MEASureData();
				bool result2;
				if (array.Length >= 4)
				{
					double controlBoard = double.NaN;
					double channelA = double.NaN;
					double channelB = double.NaN;
					double externalPRT = double.NaN;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[0], out controlBoard))
					{
						result.ControlBoard = controlBoard;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[1], out channelA))
					{
						result.ChannelA = channelA;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[2], out channelB))
					{
						result.ChannelB = channelB;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[3], out externalPRT))
					{
						result.ExternalPRT = externalPRT;
					}
					result2 = true;
				}
				else
				{
					result2 = false;
				}
				return result2;
			}

			internal bool TryParseOpenCloseState(string[] returnValue, out Selbera.Comm.Data.Common.OpenCloseState result)
			{
				bool result2;
				if (returnValue[0] == "0")
				{
					result = Selbera.Comm.Data.Common.OpenCloseState.Close;
					result2 = true;
				}
				else
				{
					if (returnValue[0] == "1")
					{
						result = Selbera.Comm.Data.Common.OpenCloseState.Open;
						result2 = true;
					}
					else
					{
						result = Selbera.Comm.Data.Common.OpenCloseState.UnKnow;
						result2 = false;
					}
				}
				return result2;
			}

			/// <summary>
			/// The reply is Base64. Only the third decoded byte is returned, and decoded data
			/// shorter than 3 bytes fails. Invalid Base64 throws.
			/// </summary>
			internal bool TryParseSingleByte2(string[] returnValue, out byte result)
			{
				byte[] array = Convert.FromBase64String(returnValue[0]);
				result = 0;
				bool result2;
				if (array.Length >= 3)
				{
					result = array[2];
					result2 = true;
				}
				else
				{
					result2 = false;
				}
				return result2;
			}

			/// <summary>
			/// Commas in the date are turned into slashes before parsing. "?" maps to
			/// DateTime.MaxValue, and text that cannot be parsed maps to MinValue while still
			/// returning true. Only an empty reply returns false.
			/// </summary>
			internal bool TryParseElectricalDate(string[] returnValue, out DateTime result)
			{
				bool result2;
				if (returnValue[0].Length > 0)
				{
					string s = returnValue[0].Replace(",", "/");
					if (s == "?")
					{
						result = DateTime.MaxValue;
					}
					else
					{
						// DateTime.TryParse uses the current culture, so the order of day and
						// month depends on the machine's settings.
						if (!DateTime.TryParse(s, out result))
						{
							result = DateTime.MinValue;
						}
					}
					result2 = true;
				}
				else
				{
					result = DateTime.MinValue;
					result2 = false;
				}
				return result2;
			}

			internal bool TryParseDateTime(string[] returnValue, out DateTime result)
			{
				bool result2;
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
					result2 = true;
				}
				else
				{
					result = DateTime.MinValue;
					result2 = false;
				}
				return result2;
			}

			/// <summary>
			/// Entries that cannot be parsed are dropped silently, so the list can be shorter than
			/// the field count. Any non-empty reply returns true.
			/// </summary>
			internal bool TryParseDoubleGroup(string[] returnValue, out System.Collections.Generic.List<double> result)
			{
				System.Collections.Generic.List<double> list = new System.Collections.Generic.List<double>();
				bool result2;
				if (returnValue[0].Length > 0)
				{
					double value;
					string[] array = returnValue[0].Split(new char[]
					{
						','
					});
					for (int i = 0; i < array.Length; i++)
					{
						string text = array[i];
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(text, out value))
						{
							list.Add(value);
						}
					}
					result = list;
					result2 = true;
				}
				else
				{
					result = list;
					result2 = false;
				}
				return result2;
			}

			/// <summary>
			/// Succeeds only when the first field is exactly "0". The second field is then the text
			/// returned.
			/// </summary>
			internal bool TryParseString(string[] returnValue, out string result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				result = string.Empty;
				bool result2;
				if (array.Length >= 2 && array[0].Equals("0"))
				{
					result = array[1];
					result2 = true;
				}
				else
				{
					result2 = false;
				}
				return result2;
			}

			/// <summary>
			/// The reply is Base64 for a CDatagram. Its block is decoded as ASCII, and an empty
			/// block returns false.
			/// </summary>
			internal bool TryParseElectricalLoaderVersion(string[] returnValue, out string result)
			{
				Selbera.Comm.Commander.CPPI.CDatagram cDatagram = new Selbera.Comm.Commander.CPPI.CDatagram(Convert.FromBase64String(returnValue[0]));
				bool result2;
				if (cDatagram.Block.Length != 0)
				{
					result = System.Text.Encoding.ASCII.GetString(cDatagram.Block);
					result2 = true;
				}
				else
				{
					result = string.Empty;
					result2 = false;
				}
				return result2;
			}

			/// <summary>
			/// Only the exact culture names are recognised. Case or extra whitespace gives Unknow.
			/// </summary>
			internal bool TryParseLanguage(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.MachineLanguages result)
			{
				bool result2;
				if (returnValue[0] == "zh-CN")
				{
					result = Selbera.Comm.Devices.PCB.Data.MachineLanguages.zh_CN;
					result2 = true;
				}
				else
				{
					if (returnValue[0] == "en-US")
					{
						result = Selbera.Comm.Devices.PCB.Data.MachineLanguages.en_US;
						result2 = true;
					}
					else
					{
						result = Selbera.Comm.Devices.PCB.Data.MachineLanguages.Unknow;
						result2 = false;
					}
				}
				return result2;
			}

			/// <summary>
			/// Parses the controller run-status line. It needs at least 20 comma-separated fields,
			/// indexed 0 to 19. Numeric fields that fail to parse keep the value the new
			/// ControllerRunInfo starts with, and the method still returns true.
			/// </summary>
			internal bool TryParseControllerRunInfo(string[] returnValue, out Selbera.Comm.Data.PCB.ControllerRunInfo Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = new Selbera.Comm.Data.PCB.ControllerRunInfo();
				bool result;
				if (array.Length > 19)
				{
					double tickCounter;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[0], out tickCounter))
					{
						Result.TickCounter = tickCounter;
					}
					Result.ControlMode = array[1];
					Result.MeasureConfiguration = array[2];
					double tint;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[3], out tint))
					{
						// Field 3 maps to Tint2 and field 4 to Tint1, so the order here is not
						// numeric by name. Keep this mapping if fields are added.
						Result.Tint2 = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[4], out tint))
					{
						Result.Tint1 = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[5], out tint))
					{
						Result.Tex = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[6], out tint))
					{
						Result.DTex = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[7], out tint))
					{
						Result.DTex2 = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[8], out tint))
					{
						Result.Tair = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[9], out tint))
					{
						Result.Atmos = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[10], out tint))
					{
						Result.OL = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[11], out tint))
					{
						Result.OH = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[12], out tint))
					{
						Result.OH2 = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[13], out tint))
					{
						Result.OF = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[14], out tint))
					{
						Result.OM = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[15], out tint))
					{
						Result.RPM = tint;
					}
					// Field 16 is kept as raw text, not converted to a number.
					Result.ErrorCode = array[16];
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[17], out tint))
					{
						Result.Tint0 = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[18], out tint))
					{
						Result.V = tint;
					}
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[19], out tint))
					{
						Result.I = tint;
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
			/// Each of the following single-value readers picks one field from the same
			/// comma-separated status line. A line is accepted once it has at least 16 fields, or
			/// 20 or 22 where noted. On failure Result is 0.0.
			/// </summary>
			internal bool TryParseControllerLowerPower(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[10], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerHighPower(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[11], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerFanOpen(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[13], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerFanOutput(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[12], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerFanSpeed(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[14], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerTemperatureDifference(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[5], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerRevisedTemperature(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[3], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerSensorTemperature(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 20)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[16], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerAtmosValue(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 16)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[9], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Field 15 is a dash-separated group of at least four byte values. Result is false
			/// when bit 0x20 of the first byte is set, and true otherwise.
			/// </summary>
			internal bool TryParseControllerAtmosState(string[] returnValue, out bool Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = true;
				if (array.Length >= 16)
				{
					string[] array2 = array[15].Split(new char[]
					{
						'-'
					});
					if (array2.Length >= 4)
					{
						// byte.Parse throws on non-numeric or out-of-range text instead of
						// returning false.
						if ((byte.Parse(array2[0]) & 32) == 32)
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
			/// Same group as above, but this tests bit 0x01 of the second byte. Result is true when
			/// that bit is set.
			/// </summary>
			internal bool TryParseControllerTemperatureAlarmStatus(string[] returnValue, out bool Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = true;
				if (array.Length >= 16)
				{
					string[] array2 = array[15].Split(new char[]
					{
						'-'
					});
					if (array2.Length >= 4)
					{
						if ((byte.Parse(array2[1]) & 1) == 1)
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
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = "";
				if (array.Length >= 16)
				{
					Result = array[15].ToString();
					return true;
				}
				return false;
			}

			internal bool TryParseControllerAlternatingVoltage(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 20)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[18], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseControllerPowerCurrent(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 20)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[19], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Requires 22 fields, even though it reads field 16, which is also read by the
			/// 20-field reader above.
			/// </summary>
			internal bool TryParseControllerPCBTemperature(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[16], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseController12V(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[17], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseController5_85V(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[18], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseController5V(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[19], out Result))
					{
						return true;
					}
				}
				return false;
			}

			internal bool TryParseController24V(string[] returnValue, out double Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = 0.0;
				if (array.Length >= 22)
				{
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[20], out Result))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// These four readers take fields 1, 3, 2 and 0 of a line with at least four fields.
			/// The conversion throws on bad text instead of returning false.
			/// </summary>
			internal bool TryParseSystemVoltage(string[] returnValue, out double result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				bool result2;
				if (array.Length >= 4)
				{
					result = Convert.ToDouble(array[1]);
					result2 = true;
				}
				else
				{
					result = 0.0;
					result2 = false;
				}
				return result2;
			}

			internal bool TryParseSystem5V(string[] returnValue, out double result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				bool result2;
				if (array.Length >= 4)
				{
					result = Convert.ToDouble(array[3]);
					result2 = true;
				}
				else
				{
					result = 0.0;
					result2 = false;
				}
				return result2;
			}

			internal bool TryParseSystem12V(string[] returnValue, out double result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				bool result2;
				if (array.Length >= 4)
				{
					result = Convert.ToDouble(array[2]);
					result2 = true;
				}
				else
				{
					result = 0.0;
					result2 = false;
				}
				return result2;
			}

			internal bool TryParseSystem3_3V(string[] returnValue, out double result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				bool result2;
				if (array.Length >= 4)
				{
					result = Convert.ToDouble(array[0]);
					result2 = true;
				}
				else
				{
					result = 0.0;
					result2 = false;
				}
				return result2;
			}

			/// <summary>
			/// Three Base64-decoded bytes become labels in a fixed order: test item, progress,
			/// outcome. For the first byte, 0 and 1 are named, and any other value maps to
			/// "Speaker". For the other two, any non-zero value counts as completion or success.
			/// </summary>
			internal bool TryParseCheckerState(string[] returnValue, out System.Collections.Generic.List<string> result)
			{
				System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
				byte[] array = Convert.FromBase64String(returnValue[0]);
				bool result2;
				if (array.Length >= 3)
				{
					if (array[0] == 0)
					{
						list.Add("Badpixel");
					}
					else
					{
						if (array[0] == 1)
						{
							list.Add("Touch");
						}
						else
						{
							list.Add("Speaker");
						}
					}
					if (array[1] == 0)
					{
						list.Add("BeingTested");
					}
					else
					{
						list.Add("TestCompletion");
					}
					if (array[2] == 0)
					{
						list.Add("TestFailure");
					}
					else
					{
						list.Add("TestSuccess");
					}
					result = list;
					result2 = true;
				}
				else
				{
					result = list;
					result2 = false;
				}
				return result2;
			}

			/// <summary>
			/// The first field is a count D, followed by D set points, D external readings and D
			/// reference readings. Example: "2,a,b,c,d,e,f" pairs a with c and e, and b with d and
			/// f.
			/// </summary>
			internal bool TryParseTemperatureTestData(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.TemperatureTestData Result)
			{
				string[] array = returnValue[0].Split(new char[]
				{
					','
				});
				Result = new Selbera.Comm.Devices.PCB.Data.TemperatureTestData();
				if (array.Length != 0)
				{
					bool flag2 = true;
					int dataCount;
					// If the count fails to parse, it is left at 0, so the loop adds no items and
					// the method returns false.
					if (int.TryParse(array[0], out dataCount))
					{
						Result.DataCount = dataCount;
					}
					else
					{
						flag2 = false;
					}
					System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.TemperatureTestItem> list = new System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.TemperatureTestItem>();
					// The loop does not check the array length against D, so a reply shorter than
					// 3·D+1 fields can go out of range.
					for (int i = 1; i < dataCount + 1; i++)
					{
						Selbera.Comm.Devices.PCB.Data.TemperatureTestItem temperatureTestItem = new Selbera.Comm.Devices.PCB.Data.TemperatureTestItem();
						double setPoint;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[i], out setPoint))
						{
							temperatureTestItem.SetPoint = setPoint;
						}
						else
						{
							flag2 = false;
						}
						double eXTTemperatureValue;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[i + dataCount], out eXTTemperatureValue))
						{
							temperatureTestItem.EXTTemperatureValue = eXTTemperatureValue;
						}
						else
						{
							flag2 = false;
						}
						double referenceTemperatureValue;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array[i + dataCount * 2], out referenceTemperatureValue))
						{
							temperatureTestItem.ReferenceTemperatureValue = referenceTemperatureValue;
						}
						else
						{
							flag2 = false;
						}
						list.Add(temperatureTestItem);
					}
					Result.DataList = list;
					if (flag2)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads the calibration stage, state, run number and current spot. Any stage code
			/// other than "1" or "2" maps to StageClose, and any state code outside 0 to 2 maps to
			/// StateError.
			/// </summary>
			internal bool TryParseTemperatureCalibrationState(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.TemperatureCalibrationState result)
			{
				bool flag = true;
				result = new Selbera.Comm.Devices.PCB.Data.TemperatureCalibrationState();
				if (System.Linq.Enumerable.Count<string>(returnValue) > 0)
				{
					string[] array = returnValue[0].Split(new char[]
					{
						','
					});
					// Only fields 0 and 1 are compared as text. Only the run number in field 2
					// decides whether the method returns true.
					if (array[0] == "1")
					{
						result.CurrentCalibrationStage = Selbera.Comm.Devices.PCB.Data.CalibrationStage.StageOne;
					}
					else
					{
						if (array[0] == "2")
						{
							result.CurrentCalibrationStage = Selbera.Comm.Devices.PCB.Data.CalibrationStage.StageTwo;
						}
						else
						{
							result.CurrentCalibrationStage = Selbera.Comm.Devices.PCB.Data.CalibrationStage.StageClose;
						}
					}
					if (array[1] == "0")
					{
						result.CurrentCalibrationState = Selbera.Comm.Devices.PCB.Data.CalibrationState.StateClose;
					}
					else
					{
						if (array[1] == "1")
						{
							result.CurrentCalibrationState = Selbera.Comm.Devices.PCB.Data.CalibrationState.StateRuning;
						}
						else
						{
							if (array[1] == "2")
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
					if (int.TryParse(array[2], out currentCalibrationNumber))
					{
						result.CurrentCalibrationNumber = currentCalibrationNumber;
					}
					else
					{
						flag = false;
					}
					int currentCalibrationSpot;
					if (int.TryParse(array[3], out currentCalibrationSpot))
					{
						result.CurrentCalibrationSpot = currentCalibrationSpot;
					}
					else
					{
						// A spot that cannot be parsed falls back to 0 and does not mark the reply
						// as failed.
						result.CurrentCalibrationSpot = 0;
					}
					if (flag)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Reads two stored calibration tables separated by ';'. The first is the manufacturer
			/// table: unit, count N, N points, N values, then year, month and day as the last three
			/// fields. The second is the axial table: unit, height, ambient temperature, count M,
			/// then four blocks of M values, then year, month and day. Example:
			/// "1,2,10,20,0.1,0.2,2020,5,6" gives N=2, points 10 and 20, values 0.1 and 0.2.
			/// </summary>
			internal bool TryParseTemperatureCalibrationData(string[] returnValue, out Selbera.Comm.Devices.PCB.Data.TemperatureCalibrationData Result)
			{
				Result = new Selbera.Comm.Devices.PCB.Data.TemperatureCalibrationData();
				string[] array = returnValue[0].Split(new char[]
				{
					';'
				});
				if (array.Length >= 2)
				{
					bool flag2 = true;
					string[] array2 = array[0].Split(new char[]
					{
						','
					});
					Selbera.Comm.Devices.PCB.Data.ManufacturerTemperatureCalibrationData manufacturerTemperatureCalibrationData = new Selbera.Comm.Devices.PCB.Data.ManufacturerTemperatureCalibrationData();
					int nowProjectUnit;
					if (int.TryParse(array2[0], out nowProjectUnit))
					{
						manufacturerTemperatureCalibrationData.NowProjectUnit = Selbera.Domain.Unit.Parse(nowProjectUnit);
					}
					else
					{
						flag2 = false;
					}
					int calibrationCount;
					if (int.TryParse(array2[1], out calibrationCount))
					{
						manufacturerTemperatureCalibrationData.CalibrationCount = calibrationCount;
					}
					else
					{
						flag2 = false;
					}
					System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.StandardCalibration> list = new System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.StandardCalibration>();
					// Points start at index 2, and each value sits N places after its point. A
					// reply with fewer fields than the count promises will index past the end of
					// the array.
					for (int i = 2; i < manufacturerTemperatureCalibrationData.CalibrationCount + 2; i++)
					{
						Selbera.Comm.Devices.PCB.Data.StandardCalibration standardCalibration = new Selbera.Comm.Devices.PCB.Data.StandardCalibration();
						double point;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array2[i], out point))
						{
							standardCalibration.point = point;
						}
						else
						{
							flag2 = false;
						}
						double value;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array2[i + manufacturerTemperatureCalibrationData.CalibrationCount], out value))
						{
							standardCalibration.value = value;
						}
						else
						{
							flag2 = false;
						}
						list.Add(standardCalibration);
					}
					manufacturerTemperatureCalibrationData.StandardCalibrations = list;
					int year;
					// The date is taken from the end of the field list, so it does not depend on
					// how many points come before it.
					if (!int.TryParse(array2[array2.Length - 3], out year))
					{
						flag2 = false;
					}
					int month;
					if (!int.TryParse(array2[array2.Length - 2], out month))
					{
						flag2 = false;
					}
					int day;
					if (!int.TryParse(array2[array2.Length - 1], out day))
					{
						flag2 = false;
					}
					// DateTime rejects out-of-range parts, so a field that failed to parse and was
					// left at 0 makes this constructor throw instead of returning false.
					manufacturerTemperatureCalibrationData.Date = new DateTime(year, month, day);
					string[] array3 = array[1].Split(new char[]
					{
						','
					});
					Selbera.Comm.Devices.PCB.Data.AxialCalibrationData axialCalibrationData = new Selbera.Comm.Devices.PCB.Data.AxialCalibrationData();
					int nowProjectUnit2;
					if (int.TryParse(array3[0], out nowProjectUnit2))
					{
						axialCalibrationData.NowProjectUnit = Selbera.Domain.Unit.Parse(nowProjectUnit2);
					}
					else
					{
						flag2 = false;
					}
					double height;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array3[1], out height))
					{
						axialCalibrationData.Height = height;
					}
					else
					{
						flag2 = false;
					}
					double ambientTemperature;
					if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array3[2], out ambientTemperature))
					{
						axialCalibrationData.AmbientTemperature = ambientTemperature;
					}
					else
					{
						flag2 = false;
					}
					int calibrationCount2;
					if (int.TryParse(array3[3], out calibrationCount2))
					{
						axialCalibrationData.CalibrationCount = calibrationCount2;
					}
					else
					{
						flag2 = false;
					}
					System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.CalibrationDataItem> list2 = new System.Collections.Generic.List<Selbera.Comm.Devices.PCB.Data.CalibrationDataItem>();
					// Axial items start at index 4. Their point, control difference, kh and kl are
					// spread across four blocks of M. Example: for M=2 and j=4, the fields read
					// are 4, 6, 8 and 10.
					for (int j = 4; j < axialCalibrationData.CalibrationCount + 4; j++)
					{
						Selbera.Comm.Devices.PCB.Data.CalibrationDataItem calibrationDataItem = new Selbera.Comm.Devices.PCB.Data.CalibrationDataItem();
						double calibrationPoint;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array3[j], out calibrationPoint))
						{
							calibrationDataItem.CalibrationPoint = calibrationPoint;
						}
						else
						{
							flag2 = false;
						}
						double controlTemperatureDifference;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array3[j + axialCalibrationData.CalibrationCount], out controlTemperatureDifference))
						{
							calibrationDataItem.ControlTemperatureDifference = controlTemperatureDifference;
						}
						else
						{
							flag2 = false;
						}
						double kh;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array3[j + 2 * axialCalibrationData.CalibrationCount], out kh))
						{
							calibrationDataItem.kh = kh;
						}
						else
						{
							flag2 = false;
						}
						double kl;
						if (Selbera.Comm.Data.Common.iAnalyzer.ICStringToDouble(array3[j + 3 * axialCalibrationData.CalibrationCount], out kl))
						{
							calibrationDataItem.kl = kl;
						}
						else
						{
							flag2 = false;
						}
						list2.Add(calibrationDataItem);
					}
					axialCalibrationData.CorrectionDatas = list2;
					int year2;
					if (!int.TryParse(array3[array3.Length - 3], out year2))
					{
						flag2 = false;
					}
					int month2;
					if (!int.TryParse(array3[array3.Length - 2], out month2))
					{
						flag2 = false;
					}
					int day2;
					if (!int.TryParse(array3[array3.Length - 1], out day2))
					{
						flag2 = false;
					}
					axialCalibrationData.Date = new DateTime(year2, month2, day2);
					Result.AxialCalibrationDataItem = axialCalibrationData;
					// Both tables are attached to Result even when a field failed, so callers
					// still see partial data alongside a false return.
					Result.CorrectionData = manufacturerTemperatureCalibrationData;
					if (flag2)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
}
