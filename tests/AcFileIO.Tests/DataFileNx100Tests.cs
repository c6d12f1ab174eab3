/*
 * Tests DataFileNx100's helpers through a minimal subclass that fixes the software version at
 * 64753 and the size at 107164 and stubs the remaining hooks to 3000. The tests cover the
 * checksum, the NX4 size lookup, the version and size checks, and a save that inverts the bytes
 * followed by a load that restores them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvolin.Bus.AdminConsole.AcDocument;
using Xunit;

namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
	/// <summary>
	/// NX100倉庫出し検査用データファイルの基本クラス
	/// </summary>
	public class DataFileNx100Tests : TempFolder
	{
		/// <summary>検査用データファイルの最小のサブクラス</summary>
		private class InspectionFile : DataFileNx100
		{
			protected override UInt16 GetSoftwareVersion() { return 64753; }
			protected override int GeFileSizeNx4() { return 107164; }
			protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model) { return 3000; }
			protected override unsafe int SetupVerBin(void* pDat) { return 3000; }
			protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen) { return 3000; }
			protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen) { return 3000; }

			/// <summary>
			/// These wrappers expose the protected helpers of the base class to the tests.
			/// </summary>
			public unsafe UInt16 SumValue(byte* dataPtr, uint uiDataSize) { return SETUP_SumValue(dataPtr, uiDataSize); }
			public UInt16 SizeNx4(int len, ref string model) { return CheckSizeBinNx4(len, ref model); }
			public int Version(UInt16 fileVersion) { return CheckVerBin(fileVersion); }
			public int Size(int len) { return CheckSizeBin(len); }
		}

		/// <summary>
		/// xUnit creates a new test class instance for each test, so each test gets its own m_file.
		/// </summary>
		private readonly InspectionFile m_file = new InspectionFile();

		[Fact]
		public unsafe void SumValueIsTheOnesComplementSumOfTheWords()
		{
			byte[] data = { 0x01, 0x02, 0x03, 0x04 };
			// 32770 bytes of 0x01 cross a 32768-byte boundary, which the fold traced below depends
			// on.
			byte[] big = Enumerable.Repeat((byte)0x01, 32770).ToArray();

			fixed (byte* p = data) {
				// 0x0201 + 0x0403
				Assert.Equal(0x0604, m_file.SumValue(p, 4));
				Assert.Equal(0xFFFF, m_file.SumValue(p, 0));
				// 奇数アドレス: 0x0200 (先頭バイトは上位) + 0x0403
				Assert.Equal(0x0603, m_file.SumValue(p + 1, 3));
			}
			fixed (byte* p = big) {
				// 32768 バイト: 16384 * 0x0101 = 0x404000 → 0x4040、補数 0xBFBF
				// 残り 2 バイト: 0x0101、補数 0xFEFE
				// 0xBFBF + 0xFEFE = 0x1BEBD → 0xBEBE、補数 0x4141
				Assert.Equal(0x4141, m_file.SumValue(p, 32770));
			}
		}

		[Fact]
		public void CheckSizeBinNx4KnowsOnlyTheNx100Size()
		{
			string model = "unknown";

			// 107163, one byte short, gives 65535 and leaves model untouched. Only the exact size
			// sets the model and returns the subclass's software version.
			Assert.Equal(65535, m_file.SizeNx4(107163, ref model));
			Assert.Equal("unknown", model);
			Assert.Equal(64753, m_file.SizeNx4(107164, ref model));
			Assert.Equal("NX100", model);
		}

		[Fact]
		public void ChecksAcceptOnlyTheSubclassVersionAndSize()
		{
			Assert.Equal(3000, m_file.Version(64753));
			Assert.Equal(3028, m_file.Version(64752));
			Assert.Equal(3000, m_file.Size(107164));
			Assert.Equal(3026, m_file.Size(107165));
		}

		[Fact]
		public void SavesInvertedAndLoadsTheOriginalBack()
		{
			RecProperties propRec = new RecProperties { SetupData = (byte[])s_data.Clone() };
			RecProperties loaded = new RecProperties();

			Assert.Equal(3000, m_file.Save(propRec, PathOf("nx4.bin")));
			Assert.Equal(s_data.Select(b => (byte)~b), File.ReadAllBytes(PathOf("nx4.bin")));
			// The file on disk is inverted, yet the loaded data equals s_data, so loading reverses
			// the inversion.
			Assert.Equal(3000, m_file.Load(PathOf("nx4.bin"), loaded));
			Assert.Equal(s_data, loaded.SetupData);
		}
	}
}
