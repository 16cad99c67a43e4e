using System;
using UnityEngine;

/// <summary>
/// Opens the privacy policy, the app's store page or the publisher's store listing, picking URLs by
/// the normalised company name.
/// </summary>
public class BtnUrl : MonoBehaviour
{
	[SerializeField]
	private bool isMoreGames;
    private string companyName;

    public void Start()
    {
        // Lower-cased, trimmed and space-stripped so the switch labels below match regardless of
        // how the company name is typed in player settings.
        companyName = Application.companyName.ToLower().Trim().Replace(" ", string.Empty);
    }

    public void OpenPolicy()
	{
        // A returned URL of 10 or more characters is used as is; anything shorter counts as unset
        // and falls back to the table below.
        string result = GBNHZinit.GetPrivacyPolicyUrl();

        // Length is read without a null check, so GetPrivacyPolicyUrl must return a non-null
        // string.
        if (result.Length < 10)
        {
           // companyName is set in Start, so this relies on Start having run before the button is
           // pressed.
           string str = companyName;

           if (str != null)
           {
                // A name missing from this table leaves the short result from GetPrivacyPolicyUrl
                // unchanged, and that is what gets opened.
                switch (str)
                {

                  case "dorsatix":
                    result = "https://publisher01.example/privacy-policy";
                    break;

                    case "sydavel":
                    result = "http://publisher02.example/privacy-policy";
                    break;

                    case "fenvivo":
                    result = "https://publisher03.example/privacy-policy";
                    break;

                    case "zendevex":
                    result = "https://publisher04.example/privacy-policy";
                    break;

                    case "valdatix":
                    result = "https://publisher05.example/privacy-policy";
                    break;

                    case "briberio":
                    result = "https://publisher06.example/privacy-policy";
                    break;

                    case "galravo":
                      result = "http://publisher07.example/privacy-policy";
                     break;

                    case "quasato":
                      result = "https://publisher08.example/privacy-policy";
                     break;

                   case "talnedex":
                    result = "http://publisher09.example/privacy-policy";
                    break;

                   case "evvenor":
                    result = "https://publisher10.example/privacy-policy";
                    break;

                   case "lanridor":
                    result = "http://publisher11.example/privacy-policy";
                    break;

                   case "calrolor":
                    result = "https://publisher12.example/privacy-policy";
                    break;
 
                   case "dralevan":
                    result = "https://publisher13.example/privacy-policy";
                    break;

                   case "melvevan":
                    result = "https://publisher14.example/privacy-policy";
                    break;

                   case "melleto":
                    result = "https://publisher15.example/privacy-policy";
                    break;

                   case "talnelor":
                    result = "http://publisher16.example/privacy-policy";
                    break;

                   case "galnonor":
                    result = "https://publisher17.example/privacy-policy";
                    break;

                   case "lannovex":
                    result = "https://publisher18.example/privacy-policy";
                    break;

                   case "fensazo":
                    result = "http://publisher19.example/privacy-policy";
                    break;

                   case "branonex":
                    result = "https://publisher20.example/privacy-policy";
                    break;

                   case "zenvidex":
                    result = "http://publisher21.example/privacy-policy";
                    break;

                   case "torsavia":
                    result = "https://publisher22.example/privacy-policy";
                    break;

                   case "norrotec":
                    result = "https://publisher23.example/privacy-policy";
                    break;

                   case "dalbevex":
                    result = "http://publisher24.example/privacy-policy";
                    break;

                   case "valreza":
                    result = "https://publisher25.example/privacy-policy";
                    break;

                   case "calmevex":
                    result = "https://publisher26.example/privacy-policy";
                    break;

                   case "obbeza":
                    result = "http://publisher27.example/privacy-policy";
                    break;

                   case "ixsaro":
                    result = "https://publisher28.example/privacy-policy";
                    break;

                   case "torrovik":
                    result = "https://publisher29.example/privacy-policy";
                    break;

                   case "branotor":
                    result = "https://publisher30.example/privacy-policy";
                    break;
                }
            }
        }

        // Called for every press, including when no table entry matched.
        Application.OpenURL(result);

	}

	public void OpenGameURL()
	{
		string empty = string.Empty;

		if (!this.isMoreGames)
		{
			string str = companyName;
			if (str != null && str == "valnonix")
			{
				empty = "http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier;
			}
			else
			{
				empty = "market://details?id=" + Application.bundleIdentifier;
			}
		}
		else
		{
            string str2 = companyName;
			if (str2 != null)
			{
				// Only "valnonix" goes to Amazon here; every other listed name goes to its Google
				// Play developer page.
				switch (str2)
				{
					case "valnonix":
					empty = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Publisher31&node=2350149011";
					break;

					case "dorsatix":
					empty = "https://play.google.com/store/apps/developer?id=Publisher01";
					break;

					case "sydavel":
					empty = "https://play.google.com/store/apps/developer?id=Publisher02";
					break;

					case "fenvivo":
					empty = "https://play.google.com/store/apps/developer?id=Publisher03";
					break;

					case "zendevex":
					empty = "https://play.google.com/store/apps/developer?id=Publisher04";
					break;

					case "valdatix":
					empty = "https://play.google.com/store/apps/developer?id=Publisher05";
					break;

					case "briberio":
					empty = "https://play.google.com/store/apps/developer?id=Publisher06";
					break;

					case "galravo":
					empty = "https://play.google.com/store/apps/developer?id=Publisher07";
					break;

					case "quasato":
					empty = "https://play.google.com/store/apps/developer?id=Publisher08";
					break;

					case "talnedex":
					empty = "https://play.google.com/store/apps/developer?id=Publisher09";
					break;

					case "evvenor":
					empty = "https://play.google.com/store/apps/developer?id=Publisher10";
					break;

					case "lanridor":
					empty = "https://play.google.com/store/apps/developer?id=Publisher11";
					break;

					case "calrolor":
					empty = "https://play.google.com/store/apps/developer?id=Publisher12";
					break;

					case "dralevan":
					empty = "https://play.google.com/store/apps/developer?id=Publisher13";
					break;

					case "melvevan":
					empty = "https://play.google.com/store/apps/developer?id=Publisher14";
					break;

					case "melleto":
					empty = "https://play.google.com/store/apps/developer?id=Publisher15";
					break;

					case "talnelor":
					empty = "https://play.google.com/store/apps/developer?id=Publisher16";
					break;

					case "galnonor":
					empty = "https://play.google.com/store/apps/developer?id=Publisher17";
					break;

					case "lannovex":
					empty = "https://play.google.com/store/apps/developer?id=Publisher18";
					break;

					case "fensazo":
					empty = "https://play.google.com/store/apps/developer?id=Publisher19";
					break;

					case "branonex":
					empty = "https://play.google.com/store/apps/developer?id=Publisher20";
					break;

					case "zenvidex":
					empty = "https://play.google.com/store/apps/developer?id=Publisher21";
					break;

					case "torsavia":
					empty = "https://play.google.com/store/apps/dev?id=1000000000000000022";
					break;

					case "norrotec":
					empty = "https://play.google.com/store/apps/developer?id=Publisher23";
					break;

					case "dalbevex":
					empty = "https://play.google.com/store/apps/developer?id=Publisher24";
					break;

					case "valreza":
					empty = "https://play.google.com/store/apps/developer?id=Publisher25";
					break;

					case "calmevex":
					empty = "https://play.google.com/store/apps/developer?id=Publisher26";
					break;

					case "obbeza":
					empty = "https://play.google.com/store/apps/developer?id=Publisher27";
					break;

					case "ixsaro":
					empty = "https://play.google.com/store/apps/developer?id=Publisher28";
					break;

					case "torrovik":
					empty = "https://play.google.com/store/apps/developer?id=Publisher29";
					break;

					case "branotor":
					empty = "https://play.google.com/store/apps/dev?id=1000000000000000030";
					break;
				}
			}
		}
		// A name not in the table reaches this call with an empty string.
		Application.OpenURL(empty);
	}
}
