// Stands in for the Unity engine's UnityEngine.EventSystems: the scene's EventSystem, pointer event data
// and the drag handler interfaces. The host decides what a touch reaches; nothing is raycast here.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		// The scene's event system while its object is active, as in Unity.
		public static EventSystem current { get; set; }

		void OnEnable () { current = this; }

		void OnDisable ()
		{
			if (current == this)
				current = null;
		}
	}

	public class BaseEventData
	{
		public BaseEventData (EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData (EventSystem eventSystem) : base (eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }
}
