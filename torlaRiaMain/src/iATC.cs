/*
 * Wraps an ATC device object reached over USB or a TCP socket, applying retry and timeout settings
 * from GlobalParameters right after the device object is set in either constructor. Update reads
 * identity fields, or fills fixed strings in test mode, and closes the connection afterwards. The
 * query methods share one pattern: ask the device for a count, then fetch that many headers from
 * offset 0, returning an empty list whenever either response is not correct. Device exceptions in
 * Update, Open, Close, Dispose and IsNetwork are logged instead of thrown.
 */
using torlaRia.Main.Instrument;
using torlaRia.Main.Instrument.iInstrumentApp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Selbera.Comm.Core;
using Selbera.Comm.Data.Common;
using Selbera.Comm.Devices;
using Selbera.Comm.Devices.ATC.Task.Serialization;
using Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments;
using Selbera.Comm.Devices.ATC.Task.Serialization.SearchCandition;
using Selbera.Domain.Mechanics;

namespace torlaRia . Main . Instrument
{
	public class iATC : iInstrument , INetwork
	{
		private ATCBase _DeviceInstance ;

		public ATCBase DeviceInstance
		{
			get
			{
				return _DeviceInstance ;
			}

			set
			{
				_DeviceInstance = value ;
			}
		}

		public override Image Image
		{
			get
			{
				return Properties . Resources . iATC ;
			}
		}

		/// <summary>
		/// Timing and retry values are read from GlobalParameters on every access, so
		/// SetConfiguration uses whatever is current when it runs.
		/// </summary>
		public int TryCount
		{
			get
			{ return GlobalParameters . GetTryCount ( ) ; }
		}

		public int RequestDelauMs
		{
			get
			{ return GlobalParameters . GetRequestDelauMs ( ) ; }
		}

		public int ReceiveDelayMs
		{
			get
			{ return GlobalParameters . GetReceiveDelayMs ( ) ; }
		}

		public int ResponseDelayMs
		{
			get
			{ return GlobalParameters . GetResponseDelayMs ( ) ; }
		}

		public override Type InstrumentType
		{
			get
			{ return typeof ( atcInstrument ) ; }
		}

		public iATC ( int vid , int pid , ATCBase usbDevice ) : base ( vid , pid )
		{
			DeviceInstance = usbDevice ;
			// Needs DeviceInstance set first, since it writes into its Policy.
			SetConfiguration ( ) ;
			IsAvailable = true ;
		}

		/// <summary>
		/// Network construction goes through the parameterless base constructor, so
		/// CommunicationInstance keeps its default value.
		/// </summary>
		public iATC ( Main . Base . NetworkCommunicationSeting setting )
		{
			// IPAddress.Parse and Int32.Parse throw on a malformed address or port before any
			// device object exists; ResponseDelayMs becomes the connect timeout in milliseconds,
			// e.g. 3000 gives three seconds.
			SocketCommSettings settings = new SocketCommSettings ( System . Net . IPAddress . Parse ( setting . IP ) , Int32 . Parse ( setting . Port ) , true ) ;
			settings . SocketConnectTimeout = new TimeSpan ( 0 , 0 , 0 , 0 , ResponseDelayMs ) ;
			DeviceInstance = new Selbera . Comm . Devices . ATCBase ( settings ) ;
			SetConfiguration ( ) ;
			IsAvailable = true ;
		}

		public override bool Update ( )
		{
			// Test mode skips the device: a zh-CHS UI culture gives one fixed name in all three
			// fields, any other culture another.
			if ( GlobalParameters . IsTestModel )
			{
				switch ( System . Threading . Thread . CurrentThread . CurrentUICulture . Name )
				{
					case "zh-CHS":
						Version . Text = SerialNumber = Model = "ConST660" ;
						break ;

					default:
						Version . Text = SerialNumber = Model = "ADTxxx" ;
						break ;
				}
				return true ;
			}
			else
			{
				try
				{
					// .Result blocks until each device call completes.
					Model = DeviceInstance . GetDevType ( ) . Result ;
					SerialNumber = DeviceInstance . GetSerialNumber ( ) . Result ;
					string [ ]
					system = DeviceInstance . GetVersion ( ) . Result . Split ( new char [ ] { ' ' } ) ;   //SoftwareVer  V 1.0.0.2
					if ( system . Length == 2 )
					{
						Version . Text = system [ 1 ] . Replace ( "\0" , "" ) . Trim ( ) ;
					}
					DeviceInstance . Close ( ) ;
					// Success needs a non-empty serial number or version; the model alone is not
					// enough.
					if ( SerialNumber . Length > 0 || Version . Text . Length > 0 )
					{ return true ; }
					return false ;
				}
				catch ( Exception e )
				{
					LogWrapper . Debug ( e . ToString ( ) ) ;
					// A failure disposes this wrapper, closing the device, before returning false.
					Dispose ( true ) ;
					return false ;
				}
			}
		}

		public bool Close ( )
		{
			try
			{ DeviceInstance . Close ( ) ; }
			catch ( Exception e )
			{ LogWrapper . Debug ( e . ToString ( ) ) ; }
			// Always true, even when the close threw; the exception only reaches the debug log.
			return true ;
		}

		public bool Open ( )
		{
			try
			{ DeviceInstance . Open ( ) ; }
			catch ( Exception e )
			{ LogWrapper . Debug ( e . ToString ( ) ) ; }
			return true ;
		}

		protected override void Dispose ( bool disposing )
		{
			try
			{
				// The device is closed directly and again through Close; an exception from the
				// first call skips base.Dispose and is only logged.
				DeviceInstance . Close ( ) ;
				Close ( ) ;
				base . Dispose ( disposing ) ;
			}
			catch ( Exception e )
			{ LogWrapper . Debug ( e . ToString ( ) ) ; }
		}

		public void SetConfiguration ( )
		{
			DeviceInstance . Policy . RequestTimeOut = RequestDelauMs ;
			DeviceInstance . Policy . ReceiveIdleTimeOut = ReceiveDelayMs ;
			DeviceInstance . Policy . TryCount = TryCount ;
		}

		public bool IsVersionOver0016 ( )
		{
			bool version = false ;
			iResponse<iVersion> response = DeviceInstance . GetiVersion_Application ( ) ;
			if ( response . IsCorrect )
			{
				Version standversion = new Version ( "1.0.0.16" ) ;
				Version thisVersion = new Version ( response . Result . MajorVersion , response . Result . MinorVersion , response . Result . BuildNumber , response . Result . Revision ) ;
				if ( thisVersion >= standversion )
					return true ;
				return version ; //default false
			}
			return version ;
		}

		public List<DIInstrumentHeader> GetQueryInstruments ( DIInstrumentSearchCandition DUTConditions )
		{
			int cout = 0 ;
			List<DIInstrumentHeader> DUTResult = new List<DIInstrumentHeader> ( ) ;
			iResponse<int> DUTResponse = DeviceInstance . GetInstrumentCount ( DUTConditions ) ;
			if ( DUTResponse . IsCorrect )
			{
				cout = DUTResponse . Result ;
				if ( cout != 0 )
				{
					// Headers are fetched in one request from offset 0 with the reported count as
					// the length.
					iResponse<List<DIInstrumentHeader>> DUTsResponse = DeviceInstance . GetInstrumentHeaders ( DUTConditions , 0 , cout ) ;
					if ( DUTsResponse . IsCorrect )
					{
						DUTResult = DUTsResponse . Result ;
						return DUTResult ;
					}
				}
			}
			return DUTResult ;
		}

		public List<ATC . Documenting . Serialization . DITasks . DITask> GetQueryTasks ( Selbera . Comm . Devices . PCB . Task . Serialization . SearchCandition . DITaskSearchCandition condition )
		{
			int taskCount = 0 ;
			List<ATC . Documenting . Serialization . DITasks . DITask> result = new List<ATC . Documenting . Serialization . DITasks . DITask> ( ) ;
			iResponse<int> response = DeviceInstance . GetTaskCount ( condition ) ;
			if ( response . IsCorrect )
			{
				taskCount = response . Result ;
				if ( taskCount != 0 )
				{
					iResponse<List<ATC . Documenting . Serialization . DITasks . DITask>> tasksResponse = DeviceInstance . GetTaskHeaders ( condition , 0 , taskCount ) ;
					if ( tasksResponse . IsCorrect )
					{
						result = tasksResponse . Result ;
						return result ;
					}
				}
			}
			return result ;
		}

		public List<ATC . Documenting . Serialization . DIResults . DIResult> GetQueryResults ( Selbera . Comm . Devices . ATC . Task . Serialization . SearchCandition . DIResultSearchCandition condition )
		{
			int ResultCount = 0 ;
			List<ATC . Documenting . Serialization . DIResults . DIResult> result = new List<ATC . Documenting . Serialization . DIResults . DIResult> ( ) ;
			// Same count-then-headers pattern, filtered by the result condition.
			iResponse<int> response = DeviceInstance . GetResultCount ( condition ) ;
			if ( response . IsCorrect )
			{
				ResultCount = response . Result ;
				if ( ResultCount != 0 )
				{
					iResponse<List<ATC . Documenting . Serialization . DIResults . DIResult>> tasksResponse = DeviceInstance . GetResultHeaders ( condition , 0 , ResultCount ) ;
					if ( tasksResponse . IsCorrect )
					{
						result = tasksResponse . Result ;
						return result ;
					}
				}
			}
			return result ;
		}

		public List<ATC . Documenting . Serialization . DIResults . DIResult> GetDUTResultsByGuild ( string guid )
		{
			int ResultCount = 0 ;
			List<ATC . Documenting . Serialization . DIResults . DIResult> result = new List<ATC . Documenting . Serialization . DIResults . DIResult> ( ) ;
			// Count and headers are looked up by the instrument's guid string rather than by a
			// search condition.
			iResponse<int> response = DeviceInstance . GetInstrumentResultCount ( guid ) ;
			if ( response . IsCorrect )
			{
				ResultCount = response . Result ;
				if ( ResultCount != 0 )
				{
					iResponse<List<ATC . Documenting . Serialization . DIResults . DIResult>> tasksResponse = DeviceInstance . GetInstrumentResultHeaders ( guid , 0 , ResultCount ) ;
					if ( tasksResponse . IsCorrect )
					{
						result = tasksResponse . Result ;
						return result ;
					}
				}
			}
			return result ;
		}

		public List<ATC . Documenting . Serialization . DIResults . DIResult> GetTaskResultByTaskGuild ( string guid )
		{
			int ResultCount = 0 ;
			List<ATC . Documenting . Serialization . DIResults . DIResult> result = new List<ATC . Documenting . Serialization . DIResults . DIResult> ( ) ;
			// As above, but keyed by a task guid.
			iResponse<int> response = DeviceInstance . GetTaskResultCount ( guid ) ;
			if ( response . IsCorrect )
			{
				ResultCount = response . Result ;
				if ( ResultCount != 0 )
				{
					iResponse<List<ATC . Documenting . Serialization . DIResults . DIResult>> tasksResponse = DeviceInstance . GetTaskResultHeaders ( guid , 0 , ResultCount ) ;
					if ( tasksResponse . IsCorrect )
					{
						result = tasksResponse . Result ;
						return result ;
					}
				}
			}
			return result ;
		}

		public bool DeleteDataLogging ( string guid )
		{
			// Deletes application data under a fixed category name for the given guid; true only
			// when the device reports a correct response.
			iResponse response = DeviceInstance . DelApplicationData ( "CONTrolcurve" , guid ) ;
			return response . IsCorrect ;
		}

		public bool IsNetwork ( string typeName = "ATC" )
		{
			try
			{
				iResponse<string> response = DeviceInstance . GetVersion ( ) ;
				// The version reply must be correct and contain typeName, matched
				// case-sensitively; a thrown exception is logged and gives false.
				if ( response . IsCorrect && response . Result . Contains ( typeName ) )
				{
					return true ;
				}
				return false ;
			}
			catch ( Exception ex )
			{ LogWrapper . Exception ( ex ) ; return false ; }
		}
	}
}
