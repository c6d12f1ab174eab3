/*
 * Tests DataFileNv2V15x. A load with a wrong version returns 3028 and one with a wrong size
 * returns 3026, and neither writes to standard error. A matching file loads whole and is saved
 * with every byte inverted.
 */
using System;
using System.IO;
using System.Linq;
using Lorvolin.Bus.AdminConsole.AcDocument;
using Xunit;

// 標準エラー出力を差し替えるテストがあるため、並列実行しない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
	/// <summary>
	/// NX100V1.5x用データファイルのロードとセーブ
	/// </summary>
	public class DataFileNv2V15xTests : TempFolder
	{
		[Fact]
		public void LoadsAndChecksItsFileWithoutLogAndSavesItInverted()
		{
			DataFileNv2V15x dataFile = new DataFileNv2V15x();
			RecProperties propRec = new RecProperties();
			StringWriter log = new StringWriter();
			TextWriter stderr = Console.Error;

			// Standard error is swapped for a StringWriter and restored in finally, so a failed
			// assertion cannot leave later tests writing into it.
			Console.SetError(log);
			try {
				Assert.Equal(3028, dataFile.Load(MakeSetupFile(35168, 65529), propRec));
				Assert.Equal(3026, dataFile.Load(MakeSetupFile(133924, 65530), propRec));
			} finally {
				Console.SetError(stderr);
			}
			Assert.Equal("", log.ToString());
			Assert.Null(propRec.SetupData);

			string fileName = MakeSetupFile(35168, 65530);
			Assert.Equal(3000, dataFile.Load(fileName, propRec));
			Assert.Equal(35168, propRec.SetupData.Length);
			Assert.Equal(3000, dataFile.Save(propRec, PathOf("copy.bin")));
			Assert.Equal(propRec.SetupData.Select(b => (byte)~b), File.ReadAllBytes(PathOf("copy.bin")));
		}
	}
}
