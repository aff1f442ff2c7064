using UnityEngine;

/// <summary>
/// The party bus slot machine. A 0 to 100 roll picks the combo (comboChances holds each combo's
/// upper bound, ascending), then the reels roll to it.
/// </summary>
public class SlotMachine : MonoBehaviour
{
    public SlotMachineState slotMachineState;
    public float[] comboChances;
    public Animator[] reels;

    [HideInInspector]
    public int comboType;

    public void SetComboType(float randomValue)
    {
        comboType = 0;
        while (comboChances != null && comboType < comboChances.Length - 1 && randomValue >= comboChances[comboType])
        {
            comboType++;
        }
    }

    public void DoRoll()
    {
        foreach (Animator reel in reels)
        {
            reel.SetInteger("Combo", comboType);
            reel.SetTrigger("Roll");
        }
    }
}

/// <summary>
/// The fortune wheel shown with the slot machine.
/// </summary>
public class FortuneWheelManager : MonoBehaviour
{
    public Animator wheelAnimator;

    public void TurnWheel()
    {
        wheelAnimator.SetTrigger("Turn");
    }
}
