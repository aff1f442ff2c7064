// Stand-in for Unity's UnityEngine.EventSystems (not Unity): the scripts only import the namespace; the EventSystem
// component keeps the selected object and does no UI raycasting.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UI.UIBehaviour
	{
		public static EventSystem current { get { return Object.FindObjectOfType<EventSystem>(); } }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}
