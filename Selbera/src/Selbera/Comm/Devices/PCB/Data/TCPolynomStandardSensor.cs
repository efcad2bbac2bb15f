/*
 * Adds the two PolynomSegment lists EmfToTempPolynomSegments and TempToEmfPolynomSegments under
 * tags 3 and 4, after TCStandardSensor's tags 1 and 2. Both lists start empty, so they are
 * non-null unless a caller sets them to null.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;
namespace Selbera.Comm.Devices.PCB.Data
{
    [ProtoContract]
    public class TCPolynomStandardSensor : TCStandardSensor
    {
        private List<PolynomSegment> _emfToTempPolynomSegments =new List<PolynomSegment>();
        [ProtoMember(3)]
        public List<PolynomSegment> EmfToTempPolynomSegments
        {
            get { return _emfToTempPolynomSegments; }
            set { _emfToTempPolynomSegments = value; }
        }

        private List<PolynomSegment> _tempToEmfPolynomSegments = new List<PolynomSegment>();
        [ProtoMember(4)]
        public List<PolynomSegment> TempToEmfPolynomSegments
        {
            get { return _tempToEmfPolynomSegments; }
            set { _tempToEmfPolynomSegments = value; }
        }
    }
}
