using System;
using UnityEngine;

/// <summary>
/// Star rating panel: shows the picked number of stars, then sends scores below 4 to a feedback
/// e-mail and higher ones to the store.
/// </summary>
public class RateAs : MonoBehaviour
{
	public GameObject[] starsOn;

	public GameObject[] starsOff;

	private string email = "feedback@mail.example";

	/// <summary>
	/// Resets all five stars to off so the panel reopens empty; both arrays need at least 5
	/// entries.
	/// </summary>
	private void OnDisable()
	{
		for (int i = 0; i < 5; i++)
		{
			this.starsOn[i].SetActive(false);
			this.starsOff[i].SetActive(true);
		}
	}

	private void Awake()
	{
		this.email = this.GetEmail();
	}

	private string GetEmail()
	{
		// Normalised the same way as in BtnUrl so these names line up with its switch labels.
		string empty = Application.companyName.ToLower().Trim().Replace(" ", string.Empty);


		if (empty != null)
		{
				if (empty == "dorsatix")
				{
					empty = "contact@publisher01.example";
				}
                else if (empty == "sydavel")
				{
					empty = "contact@publisher02.example";
				}
                 else if (empty == "fenvivo")
				{
					empty = "contact@publisher03.example";
				}
				else if (empty == "zendevex")
				{
					empty = "contact@publisher04.example";
				}
				else if (empty == "valdatix")
				{
					empty = "contact@publisher05.example";
				}
				else if (empty == "briberio")
				{
					empty = "contact@publisher06.example";
				}
                else if (empty == "galravo")
				{
					empty = "contact@publisher07.example";
				}
                else if (empty == "talnedex")
				{
					empty = "contact@publisher09.example";
				}
				else if (empty == "evvenor")
				{
					empty = "contact@publisher10.example";
				}
				else if (empty == "lanridor")
				{
					empty = "contact@publisher11.example";
				}
				else if (empty == "calrolor")
				{
					empty = "contact@publisher12.example";
				}
				else if (empty == "dralevan")
				{
					empty = "contact@publisher13.example";

				}
				else if (empty == "melvevan")
				{
					empty = "contact@publisher14.example";
				}
				else if (empty == "melleto")
				{
					empty = "contact@publisher15.example";
				}
				else if (empty == "talnelor")
				{
					empty = "contact@publisher16.example";
				}
				else if (empty == "galnonor")
				{
					empty = "contact@publisher17.example";
				}
				else if (empty == "lannovex")
				{
					empty = "contact@publisher18.example";

				}
				else if (empty == "fensazo")
				{
					empty = "contact@publisher19.example";
				}
				else if (empty == "branonex")
				{
					empty = "contact@publisher20.example";
				}
				else if (empty == "zenvidex")
				{
					empty = "contact@publisher21.example";
				}

				else if (empty == "torsavia")
				{
					empty = "contact@publisher22.example";
				}
				else if (empty == "norrotec")
				{
					empty = "contact@publisher23.example";
				}
				else if (empty == "dalbevex")
				{
					empty = "contact@publisher24.example";
				}
				else if (empty == "valreza")
				{
					empty = "contact@publisher25.example";
				}
				else if (empty == "calmevex")
				{
					empty = "contact@publisher26.example";
				}
				else if (empty == "obbeza")
				{
					empty = "contact@publisher27.example";
				}

				else if (empty == "ixsaro")
				{
					empty = "contact@publisher28.example";
				}
				else if (empty == "torrovik")
				{
					empty = "contact@publisher29.example";
				}
				else if (empty == "branotor")
				{
					empty = "contact@publisher30.example";
				}
				else if (empty == "quasato")
				{
					empty = "contact@publisher08.example";
				}
				else 
				{
					// An unlisted company gets an empty address, so the mailto link has no
					// recipient.
					empty = string.Empty;
				}
			}

		return empty;
	}

	/// <summary>
	/// n is the number of stars chosen, from 0 to 5; a value above 5 indexes past the star arrays.
	/// </summary>
	public void RateAsButton(int n)
	{
		for (int i = 0; i < n; i++)
		{
			this.starsOn[i].SetActive(true);
			this.starsOff[i].SetActive(false);
		}
		for (int j = n; j < 5; j++)
		{
			this.starsOn[j].SetActive(false);
			this.starsOff[j].SetActive(true);
		}

            // Compared as raw text, unlike the normalised names elsewhere, so exact casing and
            // spaces matter here.
            string str = Application.companyName;

            if (str != "Amazing Games" && str != "ValnoNix")
            {
                // 1 to 3 stars open an e-mail draft; 4 or 5 open the store page.
                bool flag = n < 4;
                
                if (flag)
                {
                    Application.OpenURL(string.Concat(new object[]
                    {
                        "mailto:",
                        this.GetEmail(),
                        "?subject=",
                        Application.productName,
                        "&body=I rate this game at ",
                        n
                    }));
                }
                else
                {
                    Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
                }
            }
            else
            {
                // These two company names always go to Amazon, whatever score was picked.
                Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
            }
	}
}
