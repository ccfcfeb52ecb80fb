using UnityEngine;

public class UIAbout : MonoBehaviour
{
	public	static	bool	unlocked=false;
	public	static	int		koins=0;
	public	static	bool	coincharged=false;
	public	static	bool	unibill=false;
	public	static	AppSStore	appStore=AppSStore.NONE;
	public	static	string	expiration="";

	// Licence servers: subscription, pay per play (koins left, charge one) and the key's registered computer
	public	static	string	thesaddress="https://www.quabetix.com/Licenses/subscription.php";
	public	static	string	thepaddress="https://www.quabetix.com/Licenses/payperplay.php";
	public	static	string	theppaddress="https://www.quabetix.com/Licenses/payperplaycharge.php";
	public	static	string	themaddress="https://www.quabetix.com/Licenses/validate.php";

	// Key code of an e-mail for a product (a game's name, "Subscription" or "PayPerPlay")
	public static string generatePassword(string email, string product)
	{
		return Md5.Md5Sum(email.Trim().ToLower()+product+"KEY_SALT_PLACEHOLDER").Substring(0,16).ToUpper();
	}
}
