/*
 * Checks each NX100 and NX200 release class against setup files built by MakeSetupFile. Each
 * release loads a file with its own version and size and keeps every byte. An earlier release
 * refuses the next release's version with 3028 and its size with 3026, and a file wrong in both
 * gives the version result.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;
using Xunit;

namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
	/// <summary>
	/// NX100（DataFileNv25v1xx）とNX200（DataFileNv30v1xx）のリリースごとのロード
	/// </summary>
	public class ChainTests : TempFolder
	{
		private int Load(Type type, string fileName, RecProperties propRec)
		{
			// Each call creates a fresh instance through the parameterless constructor, so no load
			// shares an object with another.
			return ((DataFileCtrl)Activator.CreateInstance(type)).Load(fileName, propRec);
		}

		[Theory]
		[InlineData(typeof(DataFileNv25v10x), 65533, 103268)]
		[InlineData(typeof(DataFileNv25v11x), 65532, 103304)]
		[InlineData(typeof(DataFileNv25v12x), 65531, 133836)]
		[InlineData(typeof(DataFileNv25v13x), 65530, 133916)]
		[InlineData(typeof(DataFileNv25v14x), 65529, 133924)]
		[InlineData(typeof(DataFileNv30v10x), 65534, 103256)]
		[InlineData(typeof(DataFileNv30v11x), 65533, 103300)]
		[InlineData(typeof(DataFileNv30v12x), 65532, 133832)]
		[InlineData(typeof(DataFileNv30v13x), 65531, 133912)]
		[InlineData(typeof(DataFileNv30v14x), 65530, 133920)]
		public void EachReleaseLoadsItsOwnFile(Type type, int version, int size)
		{
			RecProperties propRec = new RecProperties();

			Assert.Equal(3000, Load(type, MakeSetupFile(size, version), propRec));
			// Load stores the whole file in SetupData, so its length equals the file size.
			Assert.Equal(size, propRec.SetupData.Length);
		}

		[Theory]
		[InlineData(typeof(DataFileNv25v10x), 65533, 103268, 65532, 103304)]
		[InlineData(typeof(DataFileNv25v11x), 65532, 103304, 65531, 133836)]
		[InlineData(typeof(DataFileNv25v12x), 65531, 133836, 65530, 133916)]
		[InlineData(typeof(DataFileNv25v13x), 65530, 133916, 65529, 133924)]
		[InlineData(typeof(DataFileNv30v10x), 65534, 103256, 65533, 103300)]
		[InlineData(typeof(DataFileNv30v11x), 65533, 103300, 65532, 133832)]
		[InlineData(typeof(DataFileNv30v12x), 65532, 133832, 65531, 133912)]
		[InlineData(typeof(DataFileNv30v13x), 65531, 133912, 65530, 133920)]
		public void EarlierReleaseRefusesTheNextOnesVersionAndSize(Type type, int version, int size, int nextVersion, int nextSize)
		{
			RecProperties propRec = new RecProperties();

			Assert.Equal(3028, Load(type, MakeSetupFile(size, nextVersion), propRec));
			Assert.Equal(3026, Load(type, MakeSetupFile(nextSize, version), propRec));
			// バージョンが先にチェックされる
			Assert.Equal(3028, Load(type, MakeSetupFile(nextSize, nextVersion), propRec));
			// The same propRec is reused across three refused loads, and it stays null because
			// Load sets SetupData only when the result is 3000.
			Assert.Null(propRec.SetupData);
		}
	}
}
