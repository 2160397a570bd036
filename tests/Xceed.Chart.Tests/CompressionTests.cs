/*
 * Checks the Xceed.Compression streams and compressors by round trips through outside tools: gzip
 * and python3 are run with /bin/sh inside a temporary folder. The constructor builds the input
 * every test uses, 3000 short ASCII lines that repeat a lot, so the data really compresses. xUnit
 * makes a new instance for each test, so each test gets its own folder, and Dispose deletes that
 * folder with all its contents. Shell fails the test when a command runs longer than a minute or
 * exits with a non-zero code, so a tool's own check (a CRC, a length, a header) counts as an
 * assertion.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xceed.Compression;
using Xceed.Compression.Formats;
using Xunit;

namespace Xceed.Chart.Tests
{
	// Part 015 (Xceed.Compression), checked against Debian's gzip and Python's zlib.
	public class CompressionTests : IDisposable
	{
		private readonly string m_Dir;
		private readonly byte[] m_Data;

		public CompressionTests()
		{
			// The GUID in "N" form is 32 hex digits with no dashes, so the folder name is one
			// plain token and no two tests share a folder.
			m_Dir = Path.Combine(Path.GetTempPath(), "xceedzip" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_Dir);
			StringBuilder sb = new StringBuilder();
			// The number i * 7919 % 1000 runs through 0..999 in a scrambled order: i = 1 gives
			// 919, and i = 2 gives 15838 % 1000 = 838. Every third line (i % 3 == 0) ends in "
			// bankroll", the others in " session".
			for (int i = 0; i < 3000; i++)
				sb.Append("line ").Append(i * 7919 % 1000).Append(i % 3 == 0 ? " bankroll\n" : " session\n");
			m_Data = Encoding.ASCII.GetBytes(sb.ToString());
		}

		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}

		private void Shell(string command)
		{
			// .NET splits this argument string itself: the outer double quotes make the whole
			// command a single argument after -c, and a backslash-quote inside it becomes a plain
			// quote. This is why the Python command below escapes its inner quotes.
			ProcessStartInfo info = new ProcessStartInfo("/bin/sh", "-c \"" + command + "\"");
			info.WorkingDirectory = m_Dir;
			info.UseShellExecute = false;
			using (Process p = Process.Start(info))
			{
				// WaitForExit returns false when the 60000 ms run out; the command text becomes
				// the assertion's message.
				Assert.True(p.WaitForExit(60000), command);
				Assert.Equal(0, p.ExitCode);
			}
		}

		[Fact]
		public void GZipOutput_GzipChecksHeaderAndDecompressesToSameBytes()
		{
			// The file name and the comment set here are checked twice later, once by gzip's
			// listing and once by reading the header back through the stream.
			GZipHeader header = new GZipHeader(false, true, new DateTime(2020, 5, 17, 10, 0, 0), null, "report.txt", "bankroll chart data");
			using (FileStream file = File.Create(Path.Combine(m_Dir, "ours.gz")))
			using (GZipCompressedStream gzip = new GZipCompressedStream(file, header, CompressionLevel.Highest))
			{
				// The input is split over two writes at byte 1000, so the compressor state and the
				// running checksum must carry across Write calls for gzip to accept the result as
				// one member.
				gzip.Write(m_Data, 0, 1000);
				gzip.Write(m_Data, 1000, m_Data.Length - 1000);
			}

			// a stream opened for writing and closed with nothing written: an empty member
			using (GZipCompressedStream gzip = new GZipCompressedStream(File.Create(Path.Combine(m_Dir, "empty.gz")), CompressionLevel.Highest))
			{
			}

			// The commands are joined with &&, so the first failure stops the chain with a
			// non-zero exit. gzip -t verifies the stored CRC and length, and -lN lists the name
			// stored in the header, which is why report.txt must appear in list.txt.
			Shell("gzip -t ours.gz && gzip -dc ours.gz > ours.out && gzip -lN ours.gz > list.txt && gzip -t empty.gz && gzip -dc empty.gz > empty.out");
			Assert.Equal(m_Data, File.ReadAllBytes(Path.Combine(m_Dir, "ours.out")));
			Assert.Empty(File.ReadAllBytes(Path.Combine(m_Dir, "empty.out")));
			Assert.Contains("report.txt", File.ReadAllText(Path.Combine(m_Dir, "list.txt")));

			// The comment (gzip keeps it but shows it nowhere) reads back through the stream itself.
			using (FileStream file = File.OpenRead(Path.Combine(m_Dir, "ours.gz")))
			using (GZipCompressedStream gzip = new GZipCompressedStream(file, CompressionLevel.Highest, true))
			{
				Assert.Equal("bankroll chart data", gzip.Header.Comment);
				Assert.Equal("report.txt", gzip.Header.FileName);
			}
		}

		[Fact]
		public void GZipInput_FromGzipWithFileName_DecompressesToSameBytes()
		{
			File.WriteAllBytes(Path.Combine(m_Dir, "sample.txt"), m_Data);
			// -N stores the source file name in the header, -9 is gzip's highest level, and -c
			// writes to standard output.
			Shell("gzip -N -9 -c sample.txt > sample.gz");

			byte[] compressed = File.ReadAllBytes(Path.Combine(m_Dir, "sample.gz"));
			Assert.Equal(m_Data, GZipCompressedStream.Decompress(compressed));

			using (MemoryStream input = new MemoryStream(compressed))
			using (GZipCompressedStream gzip = new GZipCompressedStream(input, CompressionLevel.Highest, true))
				Assert.Equal("sample.txt", gzip.Header.FileName);
		}

		[Fact]
		public void GZipInput_CorruptedBody_FailsTheChecksum()
		{
			byte[] compressed = GZipCompressedStream.Compress(m_Data);
			// A gzip member ends with 8 bytes, the CRC-32 and then the input size, so Length - 8
			// is the first CRC byte. XOR with 0x55 changes that byte, and the expected checksum no
			// longer matches the decompressed data.
			compressed[compressed.Length - 8] ^= 0x55;

			Assert.Throws<IOException>(() => GZipCompressedStream.Decompress(compressed));
		}

		[Fact]
		public void ManagedDeflateCompressor_BlocksWithSyncFlush_InflateBackToInput()
		{
			ManagedDeflateCompressor compressor = new ManagedDeflateCompressor(6);
			MemoryStream deflated = new MemoryStream();
			byte[] output;
			// The output buffer is valid only up to the returned length and is written out at
			// once. The zero-length call in the middle must still leave one deflate stream that
			// stays valid, and only the last call passes true.
			int length = compressor.Compress(m_Data, 0, 20000, false, out output);
			deflated.Write(output, 0, length);
			length = compressor.Compress(m_Data, 0, 0, false, out output);
			deflated.Write(output, 0, length);
			length = compressor.Compress(m_Data, 20000, m_Data.Length - 20000, true, out output);
			deflated.Write(output, 0, length);

			// The stream is rewound, because the inflater reads from the current position, which
			// is at the end after the writes.
			deflated.Position = 0;
			MemoryStream inflated = new MemoryStream();
			// DeflateStream reads raw deflate with no zlib wrapper, so this also checks that the
			// compressor made with one argument writes no header.
			using (System.IO.Compression.DeflateStream inflate = new System.IO.Compression.DeflateStream(deflated, System.IO.Compression.CompressionMode.Decompress))
				inflate.CopyTo(inflated);
			Assert.Equal(m_Data, inflated.ToArray());
		}

		[Fact]
		public void ManagedDeflateCompressor_ZlibHeaders_PythonZlibInflatesBack()
		{
			byte[] output;
			// zlib.decompress in Python expects the zlib wrapper (a two-byte header and an
			// Adler-32 trailer) by default, so this passes only if the second argument true
			// produced it.
			int length = new ManagedDeflateCompressor(9, true).Compress(m_Data, 0, m_Data.Length, true, out output);
			using (FileStream file = File.Create(Path.Combine(m_Dir, "data.z")))
				file.Write(output, 0, length);

			// After .NET's splitting, each \\\" in the source becomes a plain double quote, so
			// Python sees open("data.z","rb") inside the single-quoted program.
			Shell("python3 -c 'import zlib,sys; sys.stdout.buffer.write(zlib.decompress(open(\\\"data.z\\\",\\\"rb\\\").read()))' > data.out");
			Assert.Equal(m_Data, File.ReadAllBytes(Path.Combine(m_Dir, "data.out")));
		}

		[Fact]
		public void ManagedDeflate64Compressor_HasNoEngine_ThrowsCompressionException()
		{
			// The constructor itself throws, before any data is given.
			Assert.Throws<CompressionException>(() => new ManagedDeflate64Compressor(6));
		}
	}
}
