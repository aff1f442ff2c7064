using UnityEngine;

public partial class PotatoWedgesManager : MonoBehaviour
{
    /// <summary>
    /// Product slots of the appetizer, as indexes in a city's product table. Nested, so that it
    /// does not hide the store's ProductType elsewhere.
    /// </summary>
    public enum ProductType
    {
        Appetizer = 1
    }
}
