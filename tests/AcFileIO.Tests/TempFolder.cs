/*
 * Gives each test its own temporary folder, deleted recursively on Dispose, with helpers to name
 * files in it and to write setup files of a chosen size and version.
 */
using System;
using System.IO;

namespace Lorvolin.Bus.AdminConsole.AcFileIO.Tests
{
	/// <summary>
	/// テストごとの一時フォルダと設定ファイルの作成
	/// </summary>
	public abstract class TempFolder : IDisposable
	{
		/// <summary>一時フォルダ</summary>
		protected readonly string m_folder = Directory.CreateTempSubdirectory("AcFileIO").FullName;

		/// <summary>セーブ用の設定データ</summary>
		protected static readonly byte[] s_data = { 0x00, 0x01, 0x7F, 0x80, 0xFF, 0x5A };

		/// <summary>一時フォルダ内のファイル名</summary>
		protected string PathOf(string name)
		{
			return Path.Combine(m_folder, name);
		}

		/// <summary>オフセット4にビッグエンディアンのバージョンを持つ設定ファイルを作る</summary>
		protected string MakeSetupFile(int size, int version)
		{
			byte[] data = new byte[size];
			for (int i = 0; i < size; i++) {
				data[i] = (byte)(i * 7);
			}
			// Sizes below 6 throw here, and the version is written high byte first.
			data[4] = (byte)(version >> 8);
			data[5] = (byte)version;
			// Each call overwrites the same setup.bin.
			string fileName = PathOf("setup.bin");
			File.WriteAllBytes(fileName, data);
			return fileName;
		}

		/// <summary>一時フォルダを削除する</summary>
		public void Dispose()
		{
			Directory.Delete(m_folder, true);
		}
	}
}
