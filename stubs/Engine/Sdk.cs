// Stand-in for the store SDKs: Steamworks.NET (Steam is not running here) and Oculus.Platform
// (it initialises, then the entitlement check refuses). Neither ever unlocks the game.
namespace Steamworks
{
	public struct AppId_t
	{
		public uint m_AppId;
		public AppId_t(uint value) { m_AppId = value; }
	}

	public static class SteamAPI
	{
		public static bool Init() => false;
	}

	public static class SteamApps
	{
		public static bool BIsSubscribedApp(AppId_t appID) => false;
	}
}

namespace Oculus.Platform.Models
{
	public class Error
	{
		public string Message;
		public override string ToString() => Message;
	}
}

namespace Oculus.Platform
{
	using Oculus.Platform.Models;

	public class Message
	{
		public delegate void Callback(Message message);
		readonly Error error;
		internal Message(Error error) { this.error = error; }
		public bool IsError => error != null;
		public Error GetError() => error;
	}

	// Answers at once, on the caller's thread.
	public class Request
	{
		readonly Message answer;
		internal Request(Message answer) { this.answer = answer; }
		public Request OnComplete(Message.Callback callback) { callback(answer); return this; }
	}

	public static class Core
	{
		public static Request AsyncInitialize(string appId = null) => new Request(new Message(null));
	}

	public static class Entitlements
	{
		public static Request IsUserEntitledToApplication() => new Request(new Message(new Error { Message = "The user is not entitled to this application." }));
	}
}
