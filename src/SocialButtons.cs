/*
 * Shows optional Facebook and Twitter buttons in the bottom corners, each opening its link. Start
 * first reads a "links" text resource of alias;facebook;twitter lines, then compares each alias
 * with a prefix of the "bundle" resource text. Only a matching row with a non-empty link turns a
 * button on. LoadLinks must run before SetLinks, which reads the arrays it fills.
 */
using UnityEngine;

public class SocialButtons : MonoBehaviour {

	private bool facebookEnabled;
	private bool twitterEnabled;
	private Texture2D facebookButton;
	private Texture2D twitterButton;
	private Rect facebookRect;
	private Rect twitterRect;
	private string facebookLink;
	private string twitterLink;
	private string[] aliases;
	private string[] fb_links;
	private string[] tw_links;

	// Use this for initialization
	void Start () {
		facebookButton = Interface.GetTexture("facebookButton");
		twitterButton = Interface.GetTexture("twitterButton");

		facebookRect = new Rect(10, Interface.FullScreen.height - Interface.defaultButtonSizeY * 1.25f, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		twitterRect = new Rect(Interface.FullScreen.width - Interface.defaultButtonSizeX - 10, Interface.FullScreen.height - Interface.defaultButtonSizeY * 1.25f, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
	
		LoadLinks();
		SetLinks();
	}

	void LoadLinks()
	{
		TextAsset bindata = Resources.Load("links") as TextAsset;
		if(bindata != null)
		{
			string content = bindata.text;
			
			// Arrays are sized by line count, so an index matches its line in all three arrays.
			// Empty lines leave null slots, which never equal the alias in SetLinks.
			string[] lines = content.Split('\n');
			aliases = new string[lines.Length];
			fb_links = new string[lines.Length];
			tw_links = new string[lines.Length];
			
			for(int i=0;i<lines.Length;i++)
			{
				string link = lines[i];
				if(!string.IsNullOrEmpty(link))
				{
					string[] splits = link.Split(';');
					
					// Missing fields become empty strings, so a line with only an alias enables no
					// button.
					string _alias = string.Empty;
					if(splits.Length > 0)
						_alias = splits[0];
					
					string fb = string.Empty;
					if(splits.Length > 1)
						fb = splits[1];
					
					string tw = string.Empty;
					if(splits.Length > 2)
						tw = splits[2];
					
					aliases[i] = _alias;
					fb_links[i] = fb;
					tw_links[i] = tw;
				}
			}
		}
	}

	void SetLinks()
	{
		if(aliases.Length > 0)
		{
			TextAsset bindata = Resources.Load("bundle") as TextAsset;
			if(bindata != null)
			{
				string content = bindata.text;
				// Keeps the first two dot-separated parts: "a.b.c" gives "a.b", "a.b" gives just
				// "a", and text with no dot gives an empty alias.
				string[] splits = content.Split('.');
				string content_alias = string.Empty;
				
				if(splits.Length > 1)
					content_alias+=splits[0];
				
				if(splits.Length > 2)
					content_alias+="."+splits[1];
				
				for(int i=0;i<aliases.Length;i++)
				{
					// Every matching row is applied, so a later duplicate alias replaces earlier
					// links, but its empty fields do not clear them.
					if( aliases[i] == content_alias)
					{
						if(fb_links[i] != string.Empty)
						{
							facebookEnabled = true;
							facebookLink = fb_links[i];
						}
						
						if(tw_links[i] != string.Empty)
						{
							twitterEnabled = true;
							twitterLink = tw_links[i];
						}
					}
				}
			}
		}
	}

	void OnGUI()
	{
		if(facebookEnabled)
		{
			if( Interface.Button(facebookRect, facebookButton, true))
			{
				Application.OpenURL(facebookLink);
			}
		}
		if(twitterEnabled)
		{
			if( Interface.Button(twitterRect, twitterButton, true))
			{
				Application.OpenURL(twitterLink);
			}
		}
	}
}
