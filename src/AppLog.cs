using System;

namespace Lorvolin.Bus.AdminConsole.AcDocument
{
	/// <summary>
	/// ログ出力クラス
	/// </summary>
	public static class AppLog
	{
		/// <summary>ログを標準エラー出力に１行書き出す</summary>
		/// <param name="message">ログ内容</param>
		public static void Write(string message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
