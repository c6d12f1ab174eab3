/*
 * Checks saving. An NX100 class writes each held byte inverted, while an NX200 class writes them
 * unchanged, and neither alters SetupData. An NX100 file that is loaded and then saved yields an
 * identical file.
 */
using System;
using System.IO;
using System.Linq;
using Lorvolin.Bus.AdminConsole.AcDocument;
using Xunit;

namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
	/// <summary>
	/// 設定ファイルの書き出し
	/// </summary>
	public class SaveTests : TempFolder
	{
		[Fact]
		public void Nx100WritesEveryByteInvertedAndNx200AsHeld()
		{
			RecProperties propRec = new RecProperties { SetupData = (byte[])s_data.Clone() };

			Assert.Equal(3000, new DataFileNv25v12x().Save(propRec, PathOf("nx100.bin")));
			Assert.Equal(3000, new DataFileNv30v12x().Save(propRec, PathOf("nx200.bin")));
			Assert.Equal(s_data.Select(b => (byte)~b), File.ReadAllBytes(PathOf("nx100.bin")));
			Assert.Equal(s_data, File.ReadAllBytes(PathOf("nx200.bin")));
			// Both saves read the same propRec, so this shows that the NX100 inversion left the
			// held array unchanged.
			Assert.Equal(s_data, propRec.SetupData);
		}

		[Fact]
		public void Nx100FileLoadedAndSavedBackIsTheSameFile()
		{
			// 103268 and 65533 are the size and version DataFileNv25v10x accepts in ChainTests.
			string fileName = MakeSetupFile(103268, 65533);
			DataFileNv25v10x dataFile = new DataFileNv25v10x();
			RecProperties propRec = new RecProperties();

			Assert.Equal(3000, dataFile.Load(fileName, propRec));
			Assert.Equal(3000, dataFile.Save(propRec, PathOf("copy.bin")));
			Assert.Equal(File.ReadAllBytes(fileName), File.ReadAllBytes(PathOf("copy.bin")));
		}
	}
}
