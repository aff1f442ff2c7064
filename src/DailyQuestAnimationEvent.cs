/*
 * Calls enableInput on the shared DailyQuestUIHandler instance, restoring daily quest input.
 */
using UnityEngine;

public class DailyQuestAnimationEvent : MonoBehaviour 
{
    public void onAnimationEventComplete()
    {
        DailyQuestUIHandler.Instance.enableInput();
    }
}
