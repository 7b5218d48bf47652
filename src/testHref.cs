/*
 * Logs the name of any link clicked in the TextPic on the same object, subscribing on enable and
 * unsubscribing on disable.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class testHref : MonoBehaviour {

	public TextPic textPic;

    private void Awake()
    {
		textPic = GetComponent<TextPic> ();
    }

    private void OnEnable()
    {
        textPic.onHrefClick.AddListener(OnHrefClick);
    }

    private void OnDisable()
    {
        textPic.onHrefClick.RemoveListener(OnHrefClick);
    }

    private void OnHrefClick(string hrefName)
    {
        Debug.Log("Click on the " + hrefName);
    }
}
