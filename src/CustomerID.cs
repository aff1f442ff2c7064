using UnityEngine;
using UnityEngine.UI;

public class CustomerID : MonoBehaviour
{
    /// <summary>
    /// Inspector-set identifier for this customer.
    /// </summary>
    public int ID;
    // Start is called before the first frame update
    void Start()
    {
        
    }

}
