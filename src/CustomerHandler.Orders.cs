using System.Collections.Generic;
using UnityEngine;

public partial class CustomerHandler : MonoBehaviour
{
    /// <summary>
    /// Takes the order of customer customerIndex, shown by figure figureIndex at place placeID: one
    /// bubble per ordered item is added to the figure (after its default children, top to bottom),
    /// the customer is marked ordered, and a dessert the customer will be offered is noted on the
    /// figure.
    /// </summary>
    private void GetOrder(int customerIndex, int figureIndex, int placeID)
    {
        CustomerDetail detail = customerDetails[customerIndex];
        Transform figure = Customers[figureIndex];

        for (int j = 0; j < detail.ItemID.Count; j++)
        {
            CreateOrderBubble(detail.ItemID[j], figure, j);
        }

        detail.IsOrdered = true;
        customerDetailsForTotal[customerIndex].IsOrdered = true;

        MoveCustomer mc = figure.GetComponent<MoveCustomer>();
        mc.customerOrderedSpecialItem = null;
        if (detail.IsOrderedSpecialItem)
        {
            SpecialItemDetail special = new SpecialItemDetail(detail.SpecialItemID, customerIndex);
            mc.customerOrderedSpecialItem = new List<SpecialItemDetail>();
            mc.customerOrderedSpecialItem.Add(special);
            customerOrderedSpecialItem.Add(special);
        }
    }

    /// <summary>
    /// Adds the bubble of one item (the item prefab whose ProductDetails ID is itemID, else
    /// item[itemID]) to a customer figure at row row, drawn at the item's current upgrade look.
    /// </summary>
    public GameObject CreateOrderBubble(int itemID, Transform figure, int row)
    {
        GameObject prefab = null;
        for (int i = 0; i < item.Length; i++)
        {
            if (item[i] != null && item[i].GetComponent<ProductDetails>() != null && item[i].GetComponent<ProductDetails>().ID == itemID)
            {
                prefab = item[i];
                break;
            }
        }
        if (prefab == null && itemID >= 0 && itemID < item.Length)
        {
            prefab = item[itemID];
        }

        GameObject bubble = Instantiate(prefab, figure);
        bubble.SetActive(true);
        // Bubbles are told apart by name (the item id), as ResetCustomerOrderScale does.
        bubble.name = itemID.ToString();
        bubble.GetComponent<ProductDetails>().ID = itemID;

        // Each city's bubble rows sit at their own heights; some cities also set the column.
        float[] rowsY = offsetY;
        float[] rowsX = null;
        switch (Global.cityID)
        {
            case 2: rowsY = offsetY_TexMex; rowsX = offsetX_TexMex; break;
            case 3: rowsY = offsetY_Bakery; break;
            case 4: rowsY = offsetY_Sandwich; break;
            case 7: rowsY = offsetY_Breakfast; rowsX = offsetX_Breakfast; break;
            case 8: rowsY = offsetYWaffle; break;
            case 9: rowsY = offsetYIcecream; break;
            case 10: rowsY = offsetYBubbleTea; break;
            case 14: rowsY = offsetY_SpaceStreet; rowsX = offsetX_SpaceStreet; break;
        }
        row = Mathf.Min(row, rowsY.Length - 1);
        Vector3 position = bubble.transform.localPosition;
        bubble.transform.localPosition = new Vector3(rowsX != null ? rowsX[row] : position.x, rowsY[row], position.z);

        if (Global.cityID == 12)
        {
            ChangeCustomerCallOutItemSpriteAccordingToUpgradeLevelAlpineStreet(bubble.transform, false);
        }
        else if (Global.cityID == 13)
        {
            int catagory = Global.Catagory_Desert;
            if (itemID >= (int)TapasTypes.ACucFresca && itemID <= (int)TapasTypes.AWateMelonFresca)
            {
                catagory = Global.Catagory_Drink;
            }
            else if (bubble.transform.childCount > 0 && bubble.transform.GetChild(0).GetComponent<IngredientDetails>() != null &&
                bubble.transform.GetChild(0).GetComponent<IngredientDetails>().ID == Global.croquetteID)
            {
                catagory = Global.Catagory_Main;
            }
            ChangeCustomerCallOutItemSpriteAccordingToUpgradeLevelForTapasStreet(bubble.transform, catagory, itemID);
        }
        return bubble;
    }
}
