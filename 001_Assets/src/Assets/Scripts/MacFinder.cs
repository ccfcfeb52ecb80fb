using System.Collections.Generic;
using System.Net.NetworkInformation;

public class MacFinder
{
	// Hardware addresses of this computer's network interfaces, upper-case hex
	public static string[] GetMacAddress()
	{
		List<string> macs=new List<string>();
		foreach(NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
		{
			string mac=ni.GetPhysicalAddress().ToString();
			if(mac!="") macs.Add(mac);
		}
		return macs.ToArray();
	}
}
