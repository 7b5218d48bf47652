// Stands in for the iOS haptic feedback plugin (iOSHapticFeedback): no device here, Trigger prints the type.
using UnityEngine;

public class iOSHapticFeedback
{
	public enum iOSFeedbackType { SelectionChange, ImpactLight, ImpactMedium, ImpactHeavy, Success, Warning, Failure }

	public static readonly iOSHapticFeedback Instance = new iOSHapticFeedback ();

	public void Trigger (iOSFeedbackType feedbackType)
	{
		Host.Out.WriteLine ("Haptic: " + feedbackType);
	}
}
