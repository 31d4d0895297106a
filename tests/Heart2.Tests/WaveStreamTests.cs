/*
 * Checks that WaveStream plays back a 16-bit mono PCM file with the same length and header while
 * scaling each sample by Volume. The helper writes the 44-byte header by hand.
 */
using System;
using System.IO;
using System.Text;
using Heart2;
using Xunit;

namespace Heart2.Tests
{
    public class WaveStreamTests
    {
        /// <summary>
        /// Writes a 44-byte header: RIFF size 36 plus the data length, a 16-byte fmt chunk, PCM
        /// format 1, one channel, 8000 Hz, 16000 bytes per second, block align 2 and 16 bits.
        /// </summary>
        static byte[] Wav(byte[] samples)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            w.Write(36 + samples.Length);
            w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(8000);
            w.Write(16000);
            w.Write((short)2);
            w.Write((short)16);
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(samples.Length);
            w.Write(samples);
            return ms.ToArray();
        }

        static byte[] ReadAll(Stream s)
        {
            var ms = new MemoryStream();
            s.CopyTo(ms);
            return ms.ToArray();
        }

        [Fact]
        public void VolumeScales16BitSamplesAndKeepsTheHeader()
        {
            var samples = new byte[8];
            Buffer.BlockCopy(new short[] { 1000, -1000, 32767, -32768 }, 0, samples, 0, 8);
            byte[] wav = Wav(samples);

            var ws = new WaveStream(new MemoryStream(wav)) { Volume = 50 };
            byte[] played = ReadAll(ws);

            Assert.Equal(wav.Length, played.Length);
            // The first 44 bytes are the header and must pass through untouched.
            Assert.Equal(wav[..44], played[..44]);
            var got = new short[4];
            Buffer.BlockCopy(played, 44, got, 0, 8);
            // Volume 50 halves each sample: 32767 drops its half to 16383, while -32768 halves
            // exactly to -16384.
            Assert.Equal(new short[] { 500, -500, 16383, -16384 }, got);
        }
    }
}
