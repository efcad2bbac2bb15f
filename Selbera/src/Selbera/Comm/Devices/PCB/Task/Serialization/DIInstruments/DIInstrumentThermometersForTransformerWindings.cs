/*
 * Settings for a transformer-winding thermometer added to DIInstrument for protobuf-net. It has
 * the same members, defaults and tags as DIInstrumentTemperatureController: a contact count, two
 * contacts each with lower and upper bounds, and a scale interval that defaults to 1.
 */
using Selbera.Comm.Data.Common;

namespace Selbera.Comm.Devices.PCB.Task.Serialization.DIInstruments
{
	using ProtoBuf;
	using System;
	using Selbera.Comm.Devices.PCB.Task.Types;

	[Serializable, ProtoContract]
	public class DIInstrumentThermometersForTransformerWindings : DIInstrument
	{
		private int _contactCount = 0;
		private double _firstContact;
		private double _secondContact;
		private double _scaleInterval = 1;
		private double _firstContactLower;
		private double _firstContactUpper;
		private double _secondContactLower;
		private double _secondContactUpper;

		/// <summary>
		/// Tag numbers here define the wire layout; keep them as they are so stored data still
		/// reads back.
		/// </summary>
		[ProtoMember(1)]
		public int ContactCount
		{
			get { return _contactCount; }
			set { _contactCount = value; }
		}

		[ProtoMember(2)]
		public double FirstContact
		{
			get { return _firstContact; }
			set { _firstContact = value; }
		}

		[ProtoMember(3)]
		public double SecondContact
		{
			get { return _secondContact; }
			set { _secondContact = value; }
		}

		/// <summary>
		/// Defaults to 1 rather than 0, unlike every other numeric field here.
		/// </summary>
		[ProtoMember(4)]
		public double ScaleInterval
		{
			get { return _scaleInterval; }
			set { _scaleInterval = value; }
		}

		[ProtoMember(5)]
		public double FirstContactLower
		{
			get { return _firstContactLower; }
			set { _firstContactLower = value; }
		}

		[ProtoMember(6)]
		public double FirstContactUpper
		{
			get { return _firstContactUpper; }
			set { _firstContactUpper = value; }
		}

		[ProtoMember(7)]
		public double SecondContactLower
		{
			get { return _secondContactLower; }
			set { _secondContactLower = value; }
		}

		[ProtoMember(8)]
		public double SecondContactUpper
		{
			get { return _secondContactUpper; }
			set { _secondContactUpper = value; }
		}
	}
}
