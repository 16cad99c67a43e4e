/*
 * Handles a five-star rating control and where a rating is sent. RateAsButton lights the first n
 * stars, then opens either a mail draft to the company's contact address or a store page.
 * OnDisable turns all stars back off. The contact address comes from GetEmail, which matches the
 * normalized company name against a fixed table.
 */
using System;
using UnityEngine;

public class RateAs : MonoBehaviour
{
	/// <summary>
	/// starsOn and starsOff are paired by index, and each needs at least five entries because the
	/// loops here run to 5.
	/// </summary>
	public GameObject[] starsOn;

	public GameObject[] starsOff;

	/// <summary>
	/// Awake overwrites this with the result of GetEmail.
	/// </summary>
	private string email = "feedback@mail.example";

	/// <summary>
	/// Resets the stars so the control starts empty the next time it is shown.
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
		// Normalized as in BtnUrl, so "Some Co" is matched as "someco".
		string result = Application.companyName.ToLower().Trim().Replace(" ", string.Empty);


		if (result != null)
		{
				if (result == "dorsatix")
				{
					result = "contact@publisher01.example";
				}
                else if (result == "sydavel")
				{
					result = "contact@publisher02.example";
				}
                 else if (result == "fenvivo")
				{
					result = "contact@publisher03.example";
				}
				else if (result == "zendevex")
				{
					result = "contact@publisher04.example";
				}
				else if (result == "valdatix")
				{
					result = "contact@publisher05.example";
				}
				else if (result == "briberio")
				{
					result = "contact@publisher06.example";
				}
                else if (result == "galravo")
				{
					result = "contact@publisher07.example";
				}
                else if (result == "talnedex")
				{
					result = "contact@publisher09.example";
				}
				else if (result == "evvenor")
				{
					result = "contact@publisher10.example";
				}
				else if (result == "lanridor")
				{
					result = "contact@publisher11.example";
				}
				else if (result == "calrolor")
				{
					result = "contact@publisher12.example";
				}
				else if (result == "dralevan")
				{
					result = "contact@publisher13.example";

				}
				else if (result == "melvevan")
				{
					result = "contact@publisher14.example";
				}
				else if (result == "melleto")
				{
					result = "contact@publisher15.example";
				}
				else if (result == "talnelor")
				{
					result = "contact@publisher16.example";
				}
				else if (result == "galnonor")
				{
					result = "contact@publisher17.example";
				}
				else if (result == "lannovex")
				{
					result = "contact@publisher18.example";

				}
				else if (result == "fensazo")
				{
					result = "contact@publisher19.example";
				}
				else if (result == "branonex")
				{
					result = "contact@publisher20.example";
				}
				else if (result == "zenvidex")
				{
					result = "contact@publisher21.example";
				}

				else if (result == "torsavia")
				{
					result = "contact@publisher22.example";
				}
				else if (result == "norrotec")
				{
					result = "contact@publisher23.example";
				}
				else if (result == "dalbevex")
				{
					result = "contact@publisher24.example";
				}
				else if (result == "valreza")
				{
					result = "contact@publisher25.example";
				}
				else if (result == "calmevex")
				{
					result = "contact@publisher26.example";
				}
				else if (result == "obbeza")
				{
					result = "contact@publisher27.example";
				}

				else if (result == "ixsaro")
				{
					result = "contact@publisher28.example";
				}
				else if (result == "torrovik")
				{
					result = "contact@publisher29.example";
				}
				else if (result == "branotor")
				{
					result = "contact@publisher30.example";
				}
				else if (result == "quasato")
				{
					result = "contact@publisher08.example";
				}
				else 
				{
					// A name not in the table gives an empty address rather than the name itself.
					result = string.Empty;
				}
			}

		return result;
	}

	/// <summary>
	/// n is the number of stars chosen, from 0 to 5. Example: n = 3 lights stars 0 to 2 and turns 3
	/// and 4 off, then, outside the two excluded names, opens a mail draft; 4 or 5 opens the store
	/// listing instead.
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

            // This check compares the raw company name, not the normalized one, so spelling and
            // spacing must match exactly.
            if (Application.companyName != "Amazing Games" && Application.companyName != "ValnoNix")
            {
                if (n < 4)
                {
                    // The subject is the product name and the body carries the star count.
                    Application.OpenURL("mailto:" + this.GetEmail() + "?subject=" + Application.productName + "&body=I rate this game at " + n);
                }
                else
                {
                    Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
                }
            }
            else
            {
                Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
            }
	}
}
