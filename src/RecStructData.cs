namespace Lorvolin.Bus.AdminConsole.AcDocument
{
	/// <summary>
	/// 録画プロパティストラクト
	/// </summary>
	public class RecStructData
	{
	}
}
