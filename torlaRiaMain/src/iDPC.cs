/*
 * Talks to a DPC instrument over a serial port with colon-separated commands addressed to 255, R
 * for reads and W for writes. Update reads model, code and version, each value being the fourth
 * colon field of a reply that echoes the keyword. Snapshot and task indexes are sent to the device
 * exactly as given, with no offset added.
 */
using System;
using System.Globalization;
using System.IO.Ports;

namespace torlaRia . Main . Instrument
{
    public class iDPC : iInstrument
    {
        public iDPC ( string portName , int baudRate , Parity parity , int dataBits , StopBits stopBits ) :
            base ( portName , baudRate , parity , dataBits , stopBits )
        {
            IsAvailable = true;
        }

        public override Type InstrumentType
        {
            get { return typeof ( DPCInstrument ) ; }
        }

        public override System . Drawing . Image Image { get { return Properties . Resources . iDPC ; } }

        public override bool Update ( )
        {
            // No placeholders are set first, so a query that fails returns false and leaves that
            // field and the ones after it holding their earlier values.
            string retVal ;
            retVal = SendCommand ( "255:R:OMODEL" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:OMODEL" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;
                if ( vals != null && vals . Length > 3 )
                {
                    Model = vals [ 3 ] ;
                }
            }
            else { return false ; }

            retVal = SendCommand ( "255:R:OCODE" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:OCODE" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;
                if ( vals != null && vals . Length > 3 )
                {
                    SerialNumber = vals [ 3 ] ;
                }
            }
            else { return false ; }

            retVal = SendCommand ( "255:R:VERSION" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:VERSION" ) )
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
            retVal = SendCommand ( "255:R:SNAPCOUNT" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:SNAPCOUNT" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;
                if ( vals . Length > 3 )
                {
                    // GetCultureInfo returns a cached read-only culture; any reply without the
                    // keyword, four fields and a number gives false and 0.
                    if ( Int32 . TryParse ( vals [ 3 ] , NumberStyles . Any , CultureInfo . GetCultureInfo ( "zh-CHS" ) , out value ) )
                        return true ;
                }
            }
            return false ;
        }

        public bool GetSnapshot ( int index , out Snapshot snap )
        {
            // The index is sent unchanged and ten tries are allowed; the whole reply goes to the
            // DPC snapshot parser.
            string retVal = SendCommand ( string . Format ( "255:R:SNAPSHOT:{0}" , index ) , "\0" , retryCount : 10 ) ;
            return Snapshot . TryParseDpc ( retVal , out snap ) ;
        }

        public bool DeleteSnapshot ( int index )
        {
            // Success is judged only by "OK" appearing in the reply.
            string retVal = SendCommand ( string . Format ( "255:W:DELETESNAP:{0}" , index ) , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "OK" ) )
                return true ;
            return false ;
        }

        public bool DeleteAllSnapshots ( )
        {
            // Erase-all snapshot command; like the other writes it succeeds only on an "OK" reply.
            string retVal = SendCommand ( "255:W:OERASESNAP" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "OK" ) )
                return true ;
            return false ;
        }

        public bool GetTaskCount ( out int value )
        {
            value = 0 ;
            // The reply must echo TASKCOUNT and carry a numeric fourth field for true.
            string retVal = SendCommand ( "255:R:TASKCOUNT" , "\0" , retryCount : 3 ) ;
            if ( retVal . Contains ( "F:TASKCOUNT" ) )
            {
                string [ ]
                vals = retVal . Split ( ':' ) ;
                if ( vals != null && vals . Length > 3 )
                {
                    if ( Int32 . TryParse ( vals [ 3 ] , 
                        NumberStyles . Any , 
                        new CultureInfo ( "zh-CHS" ) , out value ) )
                    {
                        return true ;
                    }
                }
            }
            return false ;
        }

        public bool GetTask ( int index , out Task t )
        {
            // Task.TryParse decides success from the raw reply; no keyword check is made here.
            string retVal = SendCommand ( string . Format ( "255:R:TASK:{0}" , index ) , "\0" , retryCount : 3 ) ;
            return Task . TryParse ( retVal , out t ) ;
        }

        public bool DeleteTask ( int index )
        {
            // Deleting one task allows five tries and erasing all allows ten, where most commands
            // here allow three.
            string retVal = SendCommand ( string . Format ( "255:W:DELETETASK:{0}" , index ) , "\0" , retryCount : 5 ) ;
            if ( retVal . Contains ( "OK" ) )
                return true ;
            return false ;
        }

        public bool DeleteAllTasks ( )
        {
            string retVal = SendCommand ( "255:W:ERASETASK" , "\0" , retryCount : 10 ) ;
            if ( retVal . Contains ( "OK" ) )
                return true ;
            return false ;
        }
    }
}
