using UnityEngine;

public partial class PizzaKitchenManager : MonoBehaviour
{
    public static int selectedSlab = -1;

    public static float[] increaseWaitingTime = new float[3] { 0, 10, 15 };

    /// <summary>
    /// Set when a pizza with olives is served; the onboarding reads and clears it.
    /// </summary>
    public static bool isPizzaWithOliveServedToCustomer;

    public void EnableItem()
    {
        if (itemSelected != null)
        {
            itemSelected.SetActive(true);

            // An object named "Item" draws through its parent's renderer.
            if (itemSelected.transform.name.Equals("Item"))
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            else
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;

            itemSelected = null;
        }
        isItemSelected = false;
    }

    public void DestroySelected()
    {
        KitchenShared.DestroySelected(ref selectedObject, ref scaleX, ref scaleY, ref doScale, slab, platesOrignalScale);
    }

    void DisablePlateParticle()
    {
        for (int i = 0; i < slab.Length; i++)
        {
            // A plate's particle turns off only when its dish is gone.
            if (!slab[i].GetChild(0).gameObject.activeSelf)
            {
                plateParticleObject[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plates holding a pizza base glow while something is being carried.
    /// </summary>
    void EnablePlateParticle()
    {
        for (int i = 0; i < slab.Length; i++)
        {
            ProductManager temp = slab[i].GetChild(0).GetComponent<ProductManager>();
            if (temp.productID != -1)
            {
                plateParticleObject[i].SetActive(true);
            }
        }
    }

    public void DisableAllParticles()
    {
        for (int i = 0; i < plateParticleObject.Length; i++)
        {
            plateParticleObject[i].SetActive(false);
        }
    }

    public void EnableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = true;
    }

    public void DisableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = false;
    }

    bool CheckForAllPastaOnPlates()
    {
        for (int i = 0; i < slab.Length; i++)
        {
            if (slab[i].GetChild(0).GetComponent<ProductManager>().productID == -1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when the table top holds at least two different dishes.
    /// </summary>
    bool CheckTableTopForDifferentDishes()
    {
        int first = -1;
        for (int i = 0; i < slab.Length; i++)
        {
            int id = slab[i].GetChild(0).GetComponent<ProductManager>().productID;
            if (id == -1)
            {
                continue;
            }
            if (first == -1)
            {
                first = id;
            }
            else if (id != first)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each oven's "Light" shows red while it holds a pizza and green while it is free.
    /// </summary>
    void SetPizzaOvenOnOffLight()
    {
        for (int i = 0; i < pizzaOven.Length; i++)
        {
            Transform light = pizzaOven[i].Find("Light");
            PizzaOven oven = pizzaOven[i].GetComponent<PizzaOven>();
            if (light != null && oven != null)
            {
                light.GetComponent<SpriteRenderer>().sprite = oven.IsEmpty ? greenlightSprite : redlightSprite;
            }
        }
    }
}
