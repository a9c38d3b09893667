// Stand-in for the studio's news service (ObtavelPushService), which can't be reached: it answers whether
// news has been delivered to it, and nothing but a test delivers any.
public class ObtavelPushService
{
	public static ObtavelPushService Instance = new ObtavelPushService();
	bool delivered;

	public bool AreNewsAvailable()
	{
		return delivered;
	}

	internal void Deliver()
	{
		delivered = true;
	}
}
