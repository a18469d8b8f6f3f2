// Stand-in for Kochava's event tracker (an analytics service): prints the event.
namespace Kochava
{
    public static class Tracker
    {
        public static void SendEvent(string eventName) => SendEvent(eventName, string.Empty);

        public static void SendEvent(string eventName, string eventData) => System.Console.WriteLine($"[kochava] {eventName} {eventData}");
    }
}
