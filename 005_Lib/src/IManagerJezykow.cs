namespace Lib
{
	/// <summary>
	/// Tłumaczenie komunikatów dla jednego właściciela (klasy, dialogu lub kontrolki)
	/// </summary>
	public interface IManagerJezykow
	{
		string GetMsg(string id, params object[] p);
	}
}
