// A plain stand-in for the Flurry analytics SDK: events are logged with Debug.Log, not sent.
public class FlurryAgent
{
    public static FlurryAgent Instance { get; } = new FlurryAgent();

    public void logEvent(string eventName) => UnityEngine.Debug.Log("Flurry event: " + eventName);
}
