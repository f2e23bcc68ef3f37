/*
 * Tests that push byte chunks into packageBreaker.dataInport and collect what its PkgOut event
 * hands on, using frames built by Frame.
 */
using APP_Interface;
using Xunit;

namespace Tests
{
    public class PackageBreakerTests
    {
        // AB CD, 4-byte little-endian length (cmd + data + checksum), cmd, data, checksum
        static byte[] Frame(byte cmd, params byte[] data)
        {
            var f = new List<byte> { 0xAB, 0xCD };
            // Length counts the command, data and checksum bytes: for three data bytes it is 5,
            // written little-endian by BitConverter.
            f.AddRange(BitConverter.GetBytes(data.Length + 2));
            f.Add(cmd);
            f.AddRange(data);
            // The checksum is the low byte of the sum of every byte before it, including the
            // header and length.
            f.Add((byte)f.Sum(b => b));
            return f.ToArray();
        }

        [Fact]
        public void Frame_arriving_in_pieces_is_cut_and_handed_on()
        {
            var got = new List<(string, byte, byte[])>();
            var pb = new packageBreaker("peer");
            pb.PkgOut += (p, c, d) => got.Add((p, c, d));
            byte[] f = Frame(0x05, 0x65, 0x01, 0x02);
            // Two stray bytes come before the header, and the chunks split the frame inside its
            // length field.
            pb.dataInport(new byte[] { 0x00, 0x13 }.Concat(f.Take(3)).ToArray());
            pb.dataInport(f.Skip(3).Take(4).ToArray());
            Assert.Empty(got);
            pb.dataInport(f.Skip(7).ToArray());
            Assert.Single(got);
            Assert.Equal(("peer", (byte)0x05), (got[0].Item1, got[0].Item2));
            Assert.Equal(new byte[] { 0x65, 0x01, 0x02 }, got[0].Item3);
            // The buffer is empty once the complete frame has been cut out.
            Assert.Equal(0, pb.bufLen);
        }

        [Fact]
        public void Frame_with_wrong_checksum_is_dropped_and_next_frame_still_handed_on()
        {
            var got = new List<byte>();
            var pb = new packageBreaker(null);
            pb.PkgOut += (p, c, d) => got.Add(c);
            byte[] bad = Frame(0x01, 0x10);
            // Changing the last byte breaks the checksum.
            bad[bad.Length - 1]++;
            pb.dataInport(bad.Concat(Frame(0x02)).ToArray());
            Assert.Equal(new byte[] { 0x02 }, got.ToArray());
        }
    }
}
