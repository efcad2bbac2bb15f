using System;
using System.Collections.Generic;

namespace Selbera.Comm.Commander.CPPI
{
    /// <summary>
    /// A CPPI binary frame: address, control, instruction (2 bytes, little-endian), payload length
    /// (2 bytes, little-endian), payload, then CRC-16/CCITT (start 0) of everything before it, little-endian.
    /// A reply has the same layout, its control byte one less than the request's.
    /// </summary>
    public class iCPPICommand : iCommand
    {
        public const byte DefaultControl = 0x02;
        public const int HeaderLength = 6;

        public iCPPICommand(int address, int instruction)
            : this(address, DefaultControl, instruction, null)
        {
        }

        public iCPPICommand(int address, int instruction, byte[] data)
            : this(address, DefaultControl, instruction, data)
        {
        }

        public iCPPICommand(int address, byte control, int instruction, byte[] data)
        {
            Address = (byte)address;
            Control = control;
            Instruction = (ushort)instruction;
            Payload = data ?? new byte[0];
            Data = Frame(Address, Control, Instruction, Payload);
        }

        public byte Address { get; private set; }
        public byte Control { get; private set; }
        public ushort Instruction { get; private set; }
        public byte[] Payload { get; private set; }

        public static byte[] Frame(byte address, byte control, ushort instruction, byte[] payload)
        {
            List<byte> frame = new List<byte>();
            frame.Add(address);
            frame.Add(control);
            frame.Add((byte)instruction);
            frame.Add((byte)(instruction >> 8));
            frame.Add((byte)payload.Length);
            frame.Add((byte)(payload.Length >> 8));
            frame.AddRange(payload);
            ushort crc = new CRCEntity(CRCCoding.CCITT).SumCcitt(frame.ToArray());
            frame.Add((byte)crc);
            frame.Add((byte)(crc >> 8));
            return frame.ToArray();
        }
    }

    /// <summary>
    /// A received CPPI frame (layout: iCPPICommand); Block is its payload.
    /// </summary>
    public class CDatagram
    {
        public CDatagram(byte[] frame)
        {
            Frame = frame ?? new byte[0];
            Block = new byte[0];
            if (Frame.Length < iCPPICommand.HeaderLength + 2)
                return;
            Address = Frame[0];
            Control = Frame[1];
            Instruction = (ushort)(Frame[2] | (Frame[3] << 8));
            int length = Frame[4] | (Frame[5] << 8);
            if (Frame.Length < iCPPICommand.HeaderLength + length + 2)
                return;
            Block = new byte[length];
            Array.Copy(Frame, iCPPICommand.HeaderLength, Block, 0, length);
            byte[] body = new byte[iCPPICommand.HeaderLength + length];
            Array.Copy(Frame, body, body.Length);
            ushort crc = new CRCEntity(CRCCoding.CCITT).SumCcitt(body);
            IsCorrect = Frame[body.Length] == (byte)crc && Frame[body.Length + 1] == (byte)(crc >> 8);
        }

        public byte[] Frame { get; private set; }
        public byte Address { get; private set; }
        public byte Control { get; private set; }
        public ushort Instruction { get; private set; }
        public byte[] Block { get; private set; }
        public bool IsCorrect { get; private set; }
    }
}
