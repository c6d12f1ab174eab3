/*
 * Picks a DataFileCtrl subclass by the name in args[0], loads args[1] into a RecProperties, prints
 * the result, and saves a copy to args[2] only when Load returned 3000.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;
using Lorvolin.Bus.AdminConsole.AcFileIO;

namespace Lorvolin.Bus.AdminConsole.Example
{
	/// <summary>
	/// 設定ファイルを読み込み、コピーに書き出すサンプル
	/// </summary>
	public static class Program
	{
		/// <summary>使い方: &lt;クラス名&gt; &lt;設定ファイル&gt; &lt;コピー先ファイル&gt;</summary>
		/// <param name="args">コマンドライン引数</param>
		public static void Main(string[] args)
		{
			// Passing true makes GetType throw when no class of that name exists.
			Type type = typeof(DataFileCtrl).Assembly.GetType("Lorvolin.Bus.AdminConsole.AcFileIO." + args[0], true);
			DataFileCtrl dataFile = (DataFileCtrl)Activator.CreateInstance(type);
			RecProperties propRec = new RecProperties();
			int ret = dataFile.Load(args[1], propRec);

			Console.WriteLine(ret);
			if (3000 == ret) {
				Console.WriteLine(dataFile.Save(propRec, args[2]));
			}
		}
	}
}
