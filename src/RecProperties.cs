namespace Lorvolin.Bus.AdminConsole.AcDocument
{
	/// <summary>
	/// 録画設定プロパティ情報
	/// </summary>
	public class RecProperties
	{
		/// <summary>設定ファイルの内容</summary>
		public byte[] SetupData;
	}
}
