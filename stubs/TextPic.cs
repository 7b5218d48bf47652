// Stands in for the UI Extensions TextPic (UnityEngine.UI.Extensions.TextPic): a text whose <a href=NAME> links
// raise onHrefClick with the link's name when clicked.
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	public class TextPic : Text
	{
		public class HrefClickEvent : UnityEvent<string> { }

		public HrefClickEvent onHrefClick = new HrefClickEvent ();

		// Host-facing: clicks the link of that name; false if the text has no such link.
		public bool ClickHref (string hrefName)
		{
			foreach (Match m in Regex.Matches (text, "<a href=([^>]+)>"))
				if (m.Groups [1].Value.Trim ('"', '\'') == hrefName) {
					onHrefClick.Invoke (hrefName);
					return true;
				}
			return false;
		}
	}
}
