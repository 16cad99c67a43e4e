/*
 * Opens external pages from UI buttons, choosing each address by the app's company name. Start
 * stores that name lowercased, trimmed and with spaces removed, and both button handlers read it
 * afterwards. OpenPolicy takes the privacy-policy address from GBNHZinit and uses a per-company
 * table only when that address is under ten characters long. OpenGameURL opens either this app's
 * own store listing or, when isMoreGames is set, the publisher's store page looked up by the same
 * name. A name with no match leaves each handler's starting value unchanged.
 */
using System;
using UnityEngine;

public class BtnUrl : MonoBehaviour
{
	/// <summary>
	/// Set in the Inspector to choose what OpenGameURL opens: false for this app's own listing,
	/// true for the publisher's list of apps.
	/// </summary>
	[SerializeField]
	private bool isMoreGames;
    /// <summary>
    /// Stays null until Start runs, so a button pressed before then skips every name lookup below.
    /// </summary>
    private string companyName;

    public void Start()
    {
        // Lowercasing, trimming and removing inner spaces turn " My Games " into "mygames", which
        // is the form every case label below is written in.
        companyName = Application.companyName.ToLower().Trim().Replace(" ", string.Empty);
    }

    /// <summary>
    /// Opens the privacy policy page, preferring the address GBNHZinit returns and using the table
    /// below only as a fallback.
    /// </summary>
    public void OpenPolicy()
	{
        string result = GBNHZinit.GetPrivacyPolicyUrl();

        // A returned string of fewer than ten characters, including an empty one, counts as no
        // usable address; ten or more is opened as returned.
        if (result.Length < 10)
        {
           if (companyName != null)
           {
                // A name with no case here leaves result as the short string from GBNHZinit, and
                // that string is what gets opened.
                switch (companyName)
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

        // Runs in every case, whichever branch filled result.
        Application.OpenURL(result);

	}

	/// <summary>
	/// url starts empty, so a name with no case in the publisher branch opens an empty address.
	/// </summary>
	public void OpenGameURL()
	{
		string url = string.Empty;

		if (!this.isMoreGames)
		{
			// The comparison is exact, so it depends on the normalization done in Start; only this
			// name gets an Amazon app-store link.
			if (companyName == "valnonix")
			{
				url = "http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier;
			}
			else
			{
				// The market: scheme addresses the store listing by this app's bundle identifier
				// instead of by a web page.
				url = "market://details?id=" + Application.bundleIdentifier;
			}
		}
		else
		{
			if (companyName != null)
			{
				// Only "valnonix" goes to Amazon here; every other listed name goes to its Google
				// Play developer page.
				switch (companyName)
				{
					case "valnonix":
					url = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Publisher31&node=2350149011";
					break;

					case "dorsatix":
					url = "https://play.google.com/store/apps/developer?id=Publisher01";
					break;

					case "sydavel":
					url = "https://play.google.com/store/apps/developer?id=Publisher02";
					break;

					case "fenvivo":
					url = "https://play.google.com/store/apps/developer?id=Publisher03";
					break;

					case "zendevex":
					url = "https://play.google.com/store/apps/developer?id=Publisher04";
					break;

					case "valdatix":
					url = "https://play.google.com/store/apps/developer?id=Publisher05";
					break;

					case "briberio":
					url = "https://play.google.com/store/apps/developer?id=Publisher06";
					break;

					case "galravo":
					url = "https://play.google.com/store/apps/developer?id=Publisher07";
					break;

					case "quasato":
					url = "https://play.google.com/store/apps/developer?id=Publisher08";
					break;

					case "talnedex":
					url = "https://play.google.com/store/apps/developer?id=Publisher09";
					break;

					case "evvenor":
					url = "https://play.google.com/store/apps/developer?id=Publisher10";
					break;

					case "lanridor":
					url = "https://play.google.com/store/apps/developer?id=Publisher11";
					break;

					case "calrolor":
					url = "https://play.google.com/store/apps/developer?id=Publisher12";
					break;

					case "dralevan":
					url = "https://play.google.com/store/apps/developer?id=Publisher13";
					break;

					case "melvevan":
					url = "https://play.google.com/store/apps/developer?id=Publisher14";
					break;

					case "melleto":
					url = "https://play.google.com/store/apps/developer?id=Publisher15";
					break;

					case "talnelor":
					url = "https://play.google.com/store/apps/developer?id=Publisher16";
					break;

					case "galnonor":
					url = "https://play.google.com/store/apps/developer?id=Publisher17";
					break;

					case "lannovex":
					url = "https://play.google.com/store/apps/developer?id=Publisher18";
					break;

					case "fensazo":
					url = "https://play.google.com/store/apps/developer?id=Publisher19";
					break;

					case "branonex":
					url = "https://play.google.com/store/apps/developer?id=Publisher20";
					break;

					case "zenvidex":
					url = "https://play.google.com/store/apps/developer?id=Publisher21";
					break;

					case "torsavia":
					// This case and the last one use the numeric dev?id form of the developer
					// page; the other Google Play cases use developer?id with a name.
					url = "https://play.google.com/store/apps/dev?id=1000000000000000022";
					break;

					case "norrotec":
					url = "https://play.google.com/store/apps/developer?id=Publisher23";
					break;

					case "dalbevex":
					url = "https://play.google.com/store/apps/developer?id=Publisher24";
					break;

					case "valreza":
					url = "https://play.google.com/store/apps/developer?id=Publisher25";
					break;

					case "calmevex":
					url = "https://play.google.com/store/apps/developer?id=Publisher26";
					break;

					case "obbeza":
					url = "https://play.google.com/store/apps/developer?id=Publisher27";
					break;

					case "ixsaro":
					url = "https://play.google.com/store/apps/developer?id=Publisher28";
					break;

					case "torrovik":
					url = "https://play.google.com/store/apps/developer?id=Publisher29";
					break;

					case "branotor":
					url = "https://play.google.com/store/apps/dev?id=1000000000000000030";
					break;
				}
			}
		}
		// Reached by every path; with no matching name in the publisher branch url is still the
		// empty string.
		Application.OpenURL(url);
	}
}
