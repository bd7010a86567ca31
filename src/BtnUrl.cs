/*
 * Opens a store page when OpenGameURL is called, choosing the link from Application.companyName.
 * For each company name, the spaced and unspaced spellings are both accepted.
 */
using UnityEngine;

public class BtnUrl : MonoBehaviour {

	public bool isMoreGames = false;

    public void OpenGameURL()
    {

		if( !isMoreGames )
		{
			// Opens this app's own listing by bundle identifier. Every publisher gets the Android
			// market scheme except one, which gets an Amazon appstore link instead.
			if( Application.companyName != "Maple Forge" && Application.companyName != "MapleForge" )
				Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			
			else
				Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);

		}
		else
		{
			// The more-games path opens a publisher's developer or brand page, again chosen by
			// company name. A name that matches none of these branches opens nothing.
			if( Application.companyName == "Maple Forge" || Application.companyName == "MapleForge")
				Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Maple%20Forge&node=2350149011");

			else if( Application.companyName == "Quartz Lane" || Application.companyName == "QuartzLane" )
				Application.OpenURL("https://play.google.com/store/apps/developer?id=QuartzLane");

			else if( Application.companyName == "Cobalt Ridge" || Application.companyName == "CobaltRidge" )
				Application.OpenURL("https://play.google.com/store/apps/developer?id=CobaltRidge");

			else if(Application.companyName == "Ember Cove" || Application.companyName == "EmberCove" )
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Ember%20Cove");

			else if( Application.companyName == "XQZ"  )
				Application.OpenURL("https://play.google.com/store/apps/developer?id=XQZ,+Llc");

			else if( Application.companyName == "Lumen Wharf" || Application.companyName == "LumenWharf"  )
				Application.OpenURL("https://play.google.com/store/apps/developer?id=LumenWharf");

			else if( Application.companyName == "Tidal Owl" || Application.companyName == "TidalOwl"  )
				Application.OpenURL("https://play.google.com/store/apps/developer?id=TidalOwl");

			else if( Application.companyName == "Birch Hollow" || Application.companyName == "BirchHollow"  )
				Application.OpenURL("https://play.google.com/store/apps/developer?id=BirchHollow");

		}
    }
}
