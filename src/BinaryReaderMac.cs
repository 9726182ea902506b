/*
 * Reads from a stream like BinaryReader, but reverses the two bytes of each unsigned 16-bit value
 * before converting.
 */
using System.IO;

public class BinaryReaderMac : BinaryReader
{
    public BinaryReaderMac(Stream stream) : base(stream){  }

    public override ushort ReadUInt16()
    {
        var bytes = ReadBytes(2);
        System.Array.Reverse(bytes);

        return System.BitConverter.ToUInt16(bytes, 0);
    }
}
