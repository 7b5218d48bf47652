// Stands in for the native dialog plugins (AndroidDialog, MobileNativeRateUs): each dialog is printed and stays
// open until the host answers it through NativeDialogs.Answer.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO }

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class AndroidDialog
{
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create (string title, string message, string yes, string no)
	{
		AndroidDialog d = new AndroidDialog ();
		NativeDialogs.Show ((title + " " + message).Trim () + " [" + yes + "/" + no + "]", answer => {
			if (answer != "yes" && answer != "no") return false;
			if (d.ActionComplete != null) d.ActionComplete (answer == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
			return true;
		});
		return d;
	}
}

public class MobileNativeRateUs
{
	public string title, message, yes, no, later, appleId, androidAppUrl;
	public event Action<MNDialogResult> OnComplete;

	public MobileNativeRateUs (string title, string message)
	{
		this.title = title;
		this.message = message;
	}

	public void SetAppleId (string id)
	{
		appleId = id;
	}

	public void SetAndroidAppUrl (string url)
	{
		androidAppUrl = url;
	}

	public void Start ()
	{
		NativeDialogs.Show ((title + " " + message).Trim () + " [" + yes + "/" + no + "/" + later + "]", answer => {
			if (answer != "yes" && answer != "no" && answer != "later") return false;
			MNDialogResult r = answer == "yes" ? MNDialogResult.RATED : answer == "no" ? MNDialogResult.DECLINED : MNDialogResult.REMIND;
			if (OnComplete != null) OnComplete (r);
			return true;
		});
	}
}

// Host-facing: the open dialogs, the last opened on top.
public static class NativeDialogs
{
	static readonly List<KeyValuePair<string, Func<string, bool>>> open = new List<KeyValuePair<string, Func<string, bool>>> ();

	// Description of the dialog on top, or null when none is open.
	public static string Open { get { return open.Count > 0 ? open [open.Count - 1].Key : null; } }

	internal static void Show (string description, Func<string, bool> answer)
	{
		open.Add (new KeyValuePair<string, Func<string, bool>> (description, answer));
		Host.Out.WriteLine ("Dialog: " + description);
	}

	// Answers the dialog on top with "yes", "no" or "later"; false if none is open or it has no such button.
	public static bool Answer (string yesNoLater)
	{
		if (open.Count == 0) return false;
		KeyValuePair<string, Func<string, bool>> d = open [open.Count - 1];
		open.RemoveAt (open.Count - 1);
		if (d.Value (yesNoLater)) return true;
		open.Add (d);
		return false;
	}

	public static void HostReset ()
	{
		open.Clear ();
	}
}
