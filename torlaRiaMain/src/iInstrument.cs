/*
 * Base for the instruments: holds identity fields, connection kind and pressure settings on top of
 * the serial port, and PingInstrument probes a port to decide which subclass to build. It sends a
 * version query, cleans the reply and matches the fourth colon field against known model tags in a
 * fixed order, with version numbers choosing between older and newer subclasses. A reply that is
 * empty, an error or lacks OVER leads to a second query form. Subclasses override Update, Image
 * and InstrumentType.
 */
using System;
using System.IO.Ports;
using System.Linq;
using torlaRia.Main.Base;
using Selbera.Comm.Data.Common;
using Selbera.Domain.Mechanics;

namespace torlaRia . Main . Instrument
{
    /// <summary>
    /// 通用串口仪器类
    /// </summary>
    public class iInstrument : iSerialPort
    {
        public virtual CommunicationType CommunicationInstance { get ; set ; } = CommunicationType . Unknow;
        public PressureRange PressureRange { get ; set ; }

        public PressureType PressureType { get ; set ; } = PressureType . Gauge;

        public string Model { get; set; }
		public string SerialNumber { get; set; }

        public string CustomName { get ; set ; }

		public bool IsAvailable { get; set; } = false;

		/// <summary>
		/// Declared new, hiding any base member named Version; code holding the object as its base
		/// type reaches that member instead.
		/// </summary>
		public new aVersion Version { get; set; } = new aVersion();

        public virtual Type InstrumentType => typeof(iInstrument);

        public virtual System . Drawing . Image Image => Properties . Resources . iXPC ;

        //仪器通用构造函数，必须先构造完所有参数，才可以打开串口
        public iInstrument ( )
        {
        }

        //USB构造函数
        public iInstrument ( int vid , int pid )
        { CommunicationInstance = CommunicationType . USBType ; }

        //串口构造函数
        public iInstrument ( string portName , int baudRate , Parity parity , int dataBits , StopBits stopBits )
            : base ( portName , baudRate , parity , dataBits , stopBits )
        {
            // Serial instruments set WriteTimeout to 1000; the USB constructor only records its
            // connection type.
            CommunicationInstance = CommunicationType . SerialPortType;
			WriteTimeout = 1000;
		}

        public virtual bool Update ( )
        {
            // Default identity is all placeholders and always reports success.
            Version . Text = SerialNumber = Model = "???";
            return true;
        }

        /// <summary>
        /// 默认连接命令
        /// </summary>
        /// <param name="isAccordCDP">是否需要符合CDP型号的仪表</param>
        public virtual bool PingInstrument ( int retryCount , out Type gaugeType , bool isAccordCDP = false )
        {
            LogWrapper . Info ( "Scan port :" + PortName) ;

            gaugeType = typeof(iInstrument);
            int i = 0 ;
            string retVal = string . Empty ;

            // Resends until a reply is non-empty or retryCount rounds pass; i grows on every
            // check, so e.g. retryCount 3 allows at most three sends.
            while ( string . IsNullOrEmpty ( retVal ) && i ++ < retryCount )
            {
                retVal = SendCommand ( "255:R:OVER" , "\0" , retryCount , 50 ) ;
            }

            if ( ! string . IsNullOrEmpty ( retVal ) && ! retVal . Contains ( "ERROR" ) &&
                retVal . Contains ( "OVER" ) )
            {
                string [ ]
                vals = retVal . Replace ( " " , "" ) . Replace ( "\0" , "" ) . Split ( ':' ) ;
                if ( vals . Length >= 4 )
                {
                    Version = new aVersion ( vals [ 3 ] ) ;
                    LogWrapper . Info ( "Connect the device :" + PortName + "  " + vals [ 3 ] ) ;

                    // Upper-casing makes tag matching case-insensitive. The branches are tested in
                    // order and the first match wins, e.g. DPGV2 is caught before the general DPG
                    // test.
                    var oType = vals [ 3 ] . ToUpper ( ) ;

                    if ( oType . Contains ( "APC" ) )
                    {
                        gaugeType = typeof ( iAPC ) ;
                        // && binds tighter than ||: 2.4 or 1.9 gives iAPC2, 2.3 or 1.8 stays iAPC,
                        // and any major 4 or 5 gives iAPC2.
                        if ( Version . Major == 2 && Version . Minor >= 4 || Version . Major == 1 && Version . Minor >= 9 || Version . Major == 4 || Version.Major==5)
                            gaugeType = typeof ( iAPC2 ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "DPC" ) && ! oType . Contains ( "DPC-EX" ) && ! oType . Contains ( "DPC V" ) )
                    {
                        gaugeType = typeof ( iDPC ) ;
                        // Version 2.38 and later, e.g. 2.40, uses iDPCA; 2.37 or any other major
                        // stays iDPC.
                        if ( Version . Major == 2 && Version . Minor >= 38 )
                            gaugeType = typeof ( iDPCA ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "CONST273" ) )
                    {
                        gaugeType = typeof ( iPGC ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "DPGV2" ) )
                    {
                        gaugeType = typeof ( iDPG2 ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "DPGV3" ) || oType . Contains ( "DPGAV3" ) )
                    {
                        gaugeType = typeof ( iDPG3 ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "DPGV4" ) )
                    {
                        try
                        {
                            // DPGV4 is refined by the fourth comma field of the *idn? reply; an
                            // unmatched prefix leaves gaugeType as iInstrument and returns
                            // false.
                            string [ ]
                            idn = SendCommand ( "*idn?" , "\0" , retryCount , 50 ) . Split ( ',' ) ;
                            if ( idn . Count ( ) > 3 )
                            {
                                if ( idn [ 3 ] . StartsWith ( "P26b" ) )
                                {
                                    gaugeType = typeof ( iTelveria601 ) ;
                                }
                                if ( idn [ 3 ] . StartsWith ( "P26c" ) )
                                {
                                    gaugeType = typeof ( iTelveria680A ) ;
                                }
                                if ( idn [ 3 ] . StartsWith ( "P26d" ) )
                                {
                                    gaugeType = typeof ( iTelveria680P ) ;
                                }
                            }
                            else
                                gaugeType = typeof ( iDPG4 ) ;
                            return gaugeType != typeof ( iInstrument ) ;
                        }
                        catch ( Exception ex )
                        {
                            // If the *idn? query throws, the device is still accepted as a plain
                            // iDPG4.
                            LogWrapper . Exception ( ex ) ;
                            gaugeType = typeof ( iDPG4) ;
                            return true ;
                        }
                    }
                    else if ( oType . Contains ( "DPG" ) && ! oType . Contains ( "DPGV2" ) || oType . Contains ( "CONST211" ) )
                    {
                        // CONST211 matches regardless of the DPG test, and DPGV2 tags never reach
                        // here because their branch comes first.
                        gaugeType = typeof ( iDPG ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "PGC-HOST" ) )
                    {
                        gaugeType = typeof ( iPGC2 ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "DPC V" ) )
                    {
                        gaugeType = typeof ( iDPCEX ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "DPC-EX" ) || oType . Contains ( "PGC-EX" ) || oType . Contains ( "PTR-EX" ) )
                    {
                        gaugeType = typeof ( iDPCEX ) ;
                        return true ;
                    }
                    else if ( oType . Contains ( "DPS" ) || oType . Contains ( "CDP" ) || oType . Contains ( "PMK" ) || oType . Contains ( "DS" ) )
                    {
                        // Being last and matching the short tag "DS", this branch takes any
                        // remaining tag containing those letters.
                        gaugeType = typeof ( iDPSEX ) ;
                        return true ;
                    }
                    // Four fields but no known tag: gaugeType stays iInstrument.
                    return false ;
                }
            }
            else
            {
                // Only reached when the first reply was empty, contained ERROR or lacked OVER; that
                // reply is dropped, so the version query is sent and its reply checked for "DPC-EX".
                i = 0 ;
                retVal = string . Empty ;
                while ( string . IsNullOrEmpty ( retVal ) && i++ < retryCount )
                {
                    retVal = SendCommand ( "SYSTem:VERSion?" , "\0" , retryCount , 50 ) ;
                }
                if ( ! string . IsNullOrEmpty ( retVal ) )
				{
					// Only a DPC-EX reply to the second query is recognised; anything else falls
					// through to false.
					if ( retVal . Contains ( "DPC-EX" ) )
					{
						gaugeType = typeof ( iDPCEX ) ;
						return true ;
					}
				}
			}
			// Also reached when the first reply had fewer than four fields; gaugeType is still
			// iInstrument.
			return false ;
        }

        /// <summary>
        /// Empty by default; a USB-backed subclass can override it.
        /// </summary>
        public virtual void UsbDeviceClose ( )
        { }
    }
}
