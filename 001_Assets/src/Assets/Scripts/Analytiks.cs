/*
 * Sends analytics to a web service: a one-time device report and one record per event. Start picks
 * a log folder for each platform, reads the run count from PlayerPrefs and starts both coroutines.
 * When no backlog file exists, LogEvent posts the event on its own, and if that post fails it
 * saves the event as a pipe-separated line in EventAnalytics.txt. While that file exists, later
 * events are added to it and the whole backlog is posted as one batch. The static fields are
 * shared by every LogEvent call.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class Analytiks : MonoBehaviour
{
	public	static	int 	totalsessions;
	public	static	int 	runs;
	public	static  string  gameName="Spotter";
	public	static  int     session=1;
	public	static  bool    uploadOk=false;

	/// <summary>
	/// Every LogEvent call overwrites these, so they hold the last event's timestamp and UTC offset
	/// text.
	/// </summary>
	public static string logDate;
	public static string timeZone;
	/// <summary>
	/// LogEvent builds its backlog path from logspath and separator, so it relies on Start having
	/// set them.
	/// </summary>
	public static string logspath;
	public static string separator;

	void Start()
	{
		separator="/";

		// Each platform check is independent. On a platform that none of them matches, logspath
		// keeps its previous value.
		if(Application.platform==RuntimePlatform.OSXEditor)
		{
			logspath=Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)+"/Library/Application Support/quabeTix Games/"+gameName+"/Logs";
			if(!Directory.Exists(logspath)) Directory.CreateDirectory(logspath);
		}

		if(Application.platform==RuntimePlatform.OSXPlayer)
		{
			logspath=Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)+"/Library/Application Support/quabeTix Games/"+gameName+"/Logs";
			if(!Directory.Exists(logspath)) Directory.CreateDirectory(logspath);
		}

		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			logspath=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),"Library/Caches")+"/"+gameName+"/Logs";
			if(!Directory.Exists(logspath)) Directory.CreateDirectory(logspath);
		}
		
		if(Application.platform==RuntimePlatform.VisionOS)
		{
			logspath=Application.persistentDataPath+"/Logs";
			if(!Directory.Exists(logspath)) Directory.CreateDirectory(logspath);
		}

		if(Application.platform==RuntimePlatform.Android)
		{
			logspath=Application.persistentDataPath+"/Logs";
			if(!Directory.Exists(logspath)) Directory.CreateDirectory(logspath);
		}

		if(Application.platform==RuntimePlatform.WindowsPlayer || Application.platform==RuntimePlatform.WindowsEditor)
		{
			// dataPath uses forward slashes, so they are converted to match the backslash
			// separator. CreateDirectory does nothing if the folder already exists, so no Exists
			// check is needed.
			logspath=Application.dataPath.Replace("/","\\")+"\\Logs";
			separator="\\";
			Directory.CreateDirectory(logspath);
		}

		if(Application.platform==RuntimePlatform.LinuxPlayer)
		{
			logspath=Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)+"/Library/Application Support/quabeTix Games/"+gameName+"/Logs";
			if(!Directory.Exists(logspath)) Directory.CreateDirectory(logspath);
		}

		runs=PlayerPrefs.GetInt("Runs",0);

		StartCoroutine(LogEvent("Start Game"));

		StartCoroutine(reportDevice());
	}


	/// <summary>
	/// The PlayerPrefs flag is set only when the result is neither ConnectionError nor
	/// ProtocolError, so a failed report is sent again on the next Start.
	/// </summary>
	static IEnumerator reportDevice()
	{

		if(PlayerPrefs.GetInt("AnalytiksDeviceReported",0)==0)
		{

		string accel="FALSE";
		if(SystemInfo.supportsAccelerometer) accel="TRUE";
		string gyro="FALSE";
		if(SystemInfo.supportsGyroscope) gyro="TRUE";
		string locationService="FALSE";
		if(SystemInfo.supportsLocationService) locationService="TRUE";
		string imageEffects="FALSE";
		if(SystemInfo.supportsImageEffects) imageEffects="TRUE";
		string shadows="FALSE";
		if(SystemInfo.supportsShadows) shadows="TRUE";

		string     url="https://www.gamestudio.example/analytics/adddevice.php";

		// Md5.Md5Sum of the device id joined with a fixed suffix; LogEvent sends the same value as
		// hash.
		string hash=Md5.Md5Sum(SystemInfo.deviceUniqueIdentifier+"HASH_SALT_PLACEHOLDER");

		// The TimeSpan text gets a trailing dot so it always has at least 9 characters before it
		// is cut to 9. If index 8 is that dot, it is dropped. For +2h, 02:00:00 becomes 02:00:00.
		// and then 02:00:00. For -5h, -05:00:00 keeps all 9 characters.
		string tz=((DateTime.Now-DateTime.UtcNow).ToString()+".").Substring(0,9);
		if(tz[8].ToString()==".") tz=tz.Substring(0,8);

		WWWForm deviceReport=new WWWForm();
		deviceReport.AddField("uniqueid",SystemInfo.deviceUniqueIdentifier);
		deviceReport.AddField("devicemodel",SystemInfo.deviceModel);
		deviceReport.AddField("systemmemorysize",SystemInfo.systemMemorySize);
		deviceReport.AddField("graphicsdevicename",SystemInfo.graphicsDeviceName);
		deviceReport.AddField("graphicsmemorysize",SystemInfo.graphicsMemorySize);
		deviceReport.AddField("graphicsshaderlevel",SystemInfo.graphicsShaderLevel);
		deviceReport.AddField("maxtexturesize",SystemInfo.maxTextureSize);
		deviceReport.AddField("processorcount",SystemInfo.processorCount);
		deviceReport.AddField("processortype",SystemInfo.processorType);
		deviceReport.AddField("accelerometer",accel);
		deviceReport.AddField("gyroscope",gyro);
		deviceReport.AddField("locationservice",locationService);
		deviceReport.AddField("imageeffects",imageEffects);
		deviceReport.AddField("shadows",shadows);
		deviceReport.AddField("timezone",tz);
		deviceReport.AddField("hash",hash);


		UnityWebRequest deviceLogPost = UnityWebRequest.Post(url, deviceReport);
		yield return deviceLogPost.SendWebRequest();

		if(deviceLogPost.result!=UnityWebRequest.Result.ConnectionError && deviceLogPost.result!=UnityWebRequest.Result.ProtocolError)
		{
			PlayerPrefs.SetInt("AnalytiksDeviceReported",1);
		}

		deviceLogPost.Dispose();

		}

	}


	//Event
	public static IEnumerator LogEvent(string ev)
	{
		// LogEvent has to be run with StartCoroutine. The scene is read before any yield, so it is
		// the scene that was active when the event was raised.
		string scene=SceneManager.GetActiveScene().name;
	
		string     url="https://www.gamestudio.example/analytics/addevent.php";
		string filename=logspath+separator+"EventAnalytics.txt";
		
		// Platforms not listed below, such as the Windows editor, are sent as Unknown.
		string theplatform="Unknown";
		string hash=Md5.Md5Sum(SystemInfo.deviceUniqueIdentifier+"HASH_SALT_PLACEHOLDER");

		string intext="";
		string     urlbatch="https://www.gamestudio.example/analytics/addbatch.php";

		string outtext="";

		if(Application.platform == RuntimePlatform.OSXEditor) theplatform="Mac OSX Editor";
		if(Application.platform == RuntimePlatform.OSXPlayer) theplatform="Mac OSX";
		if(Application.platform == RuntimePlatform.WindowsPlayer) theplatform="Windows";
		if(Application.platform == RuntimePlatform.LinuxPlayer) theplatform="Linux";
		if(Application.platform == RuntimePlatform.IPhonePlayer) theplatform="iOS";
		if(Application.platform == RuntimePlatform.Android) theplatform="Android";

		// Invariant culture formats this as MM/dd/yyyy HH:mm:ss, so Substring(0,10) gives the date
		// and Substring(11,8) gives the time.
		logDate=DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
		timeZone=((DateTime.Now-DateTime.UtcNow).ToString()+".").Substring(0,9);
		
		if(timeZone[8].ToString()==".") timeZone=timeZone.Substring(0,8);

		UnityWebRequest logPost;

		// Whether the backlog file exists decides the path. If it is absent, this event is posted
		// alone. If it is present, the event joins the backlog and the whole backlog is sent.
		if(!File.Exists(filename))
		{
			WWWForm eventPost = new WWWForm();
			eventPost.AddField("game",gameName);
			eventPost.AddField("platform",theplatform);
			eventPost.AddField("version",PlayIntroSound.gameversion);
			eventPost.AddField("date",logDate.Substring(0,10));
			eventPost.AddField("time",logDate.Substring(11,8));
			eventPost.AddField("tinmezone",timeZone);
			eventPost.AddField("scene",scene);
			eventPost.AddField("event",ev);
			eventPost.AddField("run",runs);
			eventPost.AddField("session",session);
			eventPost.AddField("totalsessions",totalsessions);
			eventPost.AddField("osversion",SystemInfo.operatingSystem);
			eventPost.AddField("language",LanguageManager.langNames[UISettings.defaultLanguage]);
			eventPost.AddField("devicetype",SystemInfo.deviceType.ToString());
			eventPost.AddField("uniqueid",SystemInfo.deviceUniqueIdentifier);
			string store=UIAbout.appStore.ToString();
			eventPost.AddField("store",store);

			eventPost.AddField("hash",hash);

			logPost = UnityWebRequest.Post(url, eventPost);
			yield return logPost.SendWebRequest();

			// Only a failed single post writes the file. The record is one line with the same
			// fields as the form except hash, each followed by a pipe.
			if(logPost.result==UnityWebRequest.Result.ConnectionError || logPost.result==UnityWebRequest.Result.ProtocolError)
			{
				outtext=gameName+"|"+theplatform+"|"+PlayIntroSound.gameversion+"|"+logDate.Substring(0,10)+"|"+logDate.Substring(11,8)+"|"+timeZone+
				"|"+scene+"|"+ev+"|"+runs.ToString()+
				"|"+session.ToString()+"|"+totalsessions.ToString()+"|"+SystemInfo.operatingSystem+"|"+LanguageManager.langNames[UISettings.defaultLanguage]+"|"+SystemInfo.deviceType.ToString()+"|"+
					SystemInfo.deviceUniqueIdentifier+"|"+
					UIAbout.appStore.ToString()+"|";
				File.WriteAllText(filename,outtext);
			}
			logPost.Dispose();
		}
		else
		{
			// The backlog is rewritten with the new line added after a newline before the request
			// is made, so everything stays on disk if the batch post fails.
			intext=File.ReadAllText(filename);
			File.Delete(filename);

			outtext=intext+"\n"+
				gameName+"|"+theplatform+"|"+PlayIntroSound.gameversion+"|"+logDate.Substring(0,10)+"|"+logDate.Substring(11,8)+"|"+timeZone+
				"|"+scene+"|"+ev+"|"+runs.ToString()+
				"|"+session.ToString()+"|"+totalsessions.ToString()+"|"+SystemInfo.operatingSystem+"|"+LanguageManager.langNames[UISettings.defaultLanguage]+"|"+
				SystemInfo.deviceType.ToString()+"|"+
				SystemInfo.deviceUniqueIdentifier+"|"+
				UIAbout.appStore.ToString()+"|";
			File.WriteAllText(filename,outtext);

			WWWForm eventPost = new WWWForm();
			eventPost.AddField("id",SystemInfo.deviceUniqueIdentifier);
			eventPost.AddField("eventstext",outtext);
			eventPost.AddField("hash",hash);

			logPost = UnityWebRequest.Post(urlbatch, eventPost);

			yield return logPost.SendWebRequest();

			if(logPost.result!=UnityWebRequest.Result.ConnectionError && logPost.result!=UnityWebRequest.Result.ProtocolError)
			{
				// The file is deleted only if it still matches what was sent. This keeps any
				// events another LogEvent call added while this request was in flight.
				if(File.Exists(filename) && File.ReadAllText(filename)==outtext) File.Delete(filename);
			}


			logPost.Dispose();

		}

	}

}
