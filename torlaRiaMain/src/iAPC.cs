/*
 * Talks to an APC instrument over a serial port with colon-separated text commands addressed to
 * 255, R for reads and W for writes. Update reads model, serial number and version in turn, and
 * each getter checks that the reply echoes the queried keyword before taking the fourth colon
 * field as the value. The device numbers snapshots and tasks from one, so every index method adds
 * one to the zero-based index it receives. The parsed Version.Major picks which snapshot parser
 * reads a reply.
 */
using torlaRia.Main.Instrument.Tasking;
using System;
using System.Globalization;
using System.IO.Ports;

namespace torlaRia . Main . Instrument
{
    public class iAPC : iInstrument
    {
        public override System . Drawing . Image Image { get { return Properties . Resources . iAPC ; } }

        public iAPC ( string portName , int baudRate , Parity parity , int dataBits , StopBits stopBits )
            : base ( portName , baudRate , parity , dataBits , stopBits )
        {
            IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get { return typeof ( apcInstrument ) ; }
        }

        public override bool Update ( )
        {
            // Placeholders come first, so a failed query or a short reply leaves "???" rather than
            // an earlier value; the method stops at the first reply lacking its keyword and
            // returns false.
            Version . Text = SerialNumber = Model = "???" ;

            string retVal ;

            retVal = SendCommand ( "255:R:OTYPE" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:OTYPE" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;
                // A reply such as "a:F:OTYPE:v" splits into four fields and gives "v"; with three
                // or fewer the model stays "???" but the method goes on.
                if ( vals != null && vals . Length > 3 )
                {
                    Model = vals [ 3 ] ;
                }
            }
            else { return false ; }

            retVal = SendCommand ( "255:R:ODEVSN" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:ODEVSN" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;
                if ( vals != null && vals . Length > 3 )
                {
                    SerialNumber = vals [ 3 ] ;
                }
            }
            else { return false ; }

            retVal = SendCommand ( "255:R:OSOFTVER" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:OSOFTVER" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;

                if ( vals != null && vals . Length > 3 )
                {
                    Version . Text = vals [ 3 ] ;
                }
            }
            else { return false ; }
            return true ;
        }

        public bool GetSnapshotCount ( out int value )
        {
            value = 0 ;
            string retVal ;
            retVal = SendCommand ( "255:R:OSNAPCOUNT" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:OSNAPCOUNT" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;

                if ( vals . Length > 3 )
                {
                    // Only a reply with the keyword, at least four fields and a numeric fourth
                    // field gives true; otherwise value stays 0.
                    if ( Int32 . TryParse ( vals [ 3 ] , NumberStyles . Any , new CultureInfo ( "zh-CHS" ) , out value ) )
                        return true ;
                }
            }
            return false ;
        }

        public bool GetSnapshot ( int index , out Snapshot snap )
        {
            // The call passes "DONE" where the single-value queries pass "\0", and allows ten
            // tries; index 0 requests snapshot 1.
            string retVal = SendCommand ( string . Format ( "255:R:OSNAPFILE:{0}" , ( index + 1 ) ) , "DONE" , retryCount : 10 ) ;
            // Major version 1 goes to the LPM parser, every other major to the HPM parser.
            if ( Version . Major == 1 )
            { return Snapshot . TryParseApcLPM ( retVal , out snap ) ; }
            else
            { return Snapshot . TryParseApcHPM ( retVal , out snap ) ; }
        }

        public bool DeleteSnapshot ( int index )
        {
            string retVal = SendCommand ( string . Format ( "255:W:ODELSNAPFILE:{0}" , ( index + 1 ) ) , "\0" , retryCount : 3 ) ;
            // Success is any reply containing "OK"; an empty or error reply gives false.
            if ( retVal . Contains ( "OK" ) )
                return true ;
            return false ;
        }

        public bool DeleteAllSnapshots ( )
        {
            string retVal = SendCommand ( "255:W:OSNAPFORMAT" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "OK" ) )
                return true ;
            return false ;
        }

        public bool GetTaskCount ( out int value )
        {
            value = 0 ;
            // Same as the typed overload, with 0 sent as the type number.
            string retVal = SendCommand ( "255:R:OTASKCOUNT:0" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:OTASKCOUNT" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;

                if ( vals != null && vals . Length >= 4 )
                {
                    // TryParse's result is returned directly, so a non-numeric field gives false
                    // with value 0.
                    return Int32 . TryParse ( vals [ 3 ] , NumberStyles . Any , new CultureInfo ( "zh-CHS" ) , out value ) ;
                }
            }
            return false ;
        }

        public bool GetTaskCount ( Tasking . iAPC . UUTType type , out int value )
        {
            value = 0 ;
            string retVal = SendCommand ( string . Format ( "255:R:OTASKCOUNT:{0}" , ( int ) type ) , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:OTASKCOUNT" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;

                if ( vals != null && vals . Length >= 4 )
                {
                    return Int32 . TryParse ( vals [ 3 ] , NumberStyles . Any , new CultureInfo ( "zh-CHS" ) , out value ) ;
                }
            }
            return false ;
        }

        public bool GetTask ( Tasking . iAPC . UUTType type , int index , out Tasking . iAPC . Tapc t )
        {
            t = new Tasking . iAPC . Tapc ( ) ;
            // The enum's integer and the one-based index form the command, e.g. type 2 and index 4
            // send "255:R:OTASKFILE:2:5".
            string retVal = SendCommand ( string . Format ( "255:R:OTASKFILE:{0}:{1}" , ( int ) type , ( index + 1 ) ) , "DONE" , retryCount : 3 ) ;

            // Each known type replaces t with the matching subclass parser's output; an unlisted
            // type returns false with t left as a plain Tapc.
            if ( type == Tasking . iAPC . UUTType . Gauges )
            {
                t = new Tasking . iAPC . TGauge ( ) ;
                return Tasking . iAPC . TGauge . TryParse ( retVal , out t ) ;
            }
            else if ( type == Tasking . iAPC . UUTType . DigitalGauges )
            {
                t = new Tasking . iAPC . TDigitalGauge ( ) ;
                return Tasking . iAPC . TDigitalGauge . TryParse ( retVal , out t ) ;
            }
            else if ( type == Tasking . iAPC . UUTType . Transmitters )
            {
                t = new Tasking . iAPC . TTransmitter ( ) ;
                return Tasking . iAPC . TTransmitter . TryParse ( retVal , out t ) ;
            }
            else if ( type == Tasking . iAPC . UUTType . Switches )
            {
                t = new Tasking . iAPC . TSwitch ( ) ;
                return Tasking . iAPC . TSwitch . TryParse ( retVal , out t ) ;
            }
            else if ( type == Tasking . iAPC . UUTType . IPConverters )
            {
                t = new Tasking . iAPC . TIPConverter ( ) ;
                return Tasking . iAPC . TIPConverter . TryParse ( retVal , out t ) ;
            }
            return false ;
        }

        public bool DeleteTask ( Tasking . iAPC . UUTType type , int index )
        {
            // Both numbers follow GetTask: the type as its integer and the index plus one.
            string retVal = SendCommand ( string . Format ( "255:W:ODELTASK:{0}:{1}" , ( int ) type , ( index + 1 ) ) , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "OK" ) )
                return true ;
            return false ;
        }

        public bool DeleteAllTasks ( )
        {
            // Sent with three tries; "OK" anywhere in the reply counts as success.
            string retVal = SendCommand ( "255:W:OTASKFORMAT" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "OK" ) )
                return true ;
            return false ;
        }
    }
}
