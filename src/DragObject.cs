/*
 * Lets the user drag an object with the mouse and slides it back to its start when released.
 * OnMouseDown picks the hit object, or a clone of it when isCreateClone is set, and OnMouseDrag
 * moves it under the cursor at depth offsetZ. OnMouseUp starts ResetDragableObject, which returns
 * the object to its start and destroys any clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragObject : MonoBehaviour
{
    private GameObject dragableObject;
    public bool isCreateClone;
   
    private Ray ray;
    private RaycastHit hit;
    private Vector3 sourcePosition;
    private bool isDragingObject;

    public float offsetZ;
    private float positionResetSpeed = 120f;

    private void OnMouseDown()
    {
        if (isDragingObject)
            return;

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit ))
        {
            dragableObject = this.gameObject;
            if (isCreateClone)
            {
                // Create Clone and Reset source position
                dragableObject = Instantiate(hit.transform.gameObject);
                // The clone's collider is turned off so raycasts pass through it.
                dragableObject.GetComponent<BoxCollider>().enabled = false;
            }
            dragableObject.transform.position = hit.transform.position;
            sourcePosition = hit.transform.position;

            dragableObject.name = hit.transform.name;
        }
    }

    private void OnMouseDrag()
    {
        // Errors, such as a drag before any object was picked, are ignored.
        try
        {
            // Generate Z Position
            Vector3 objectPoz = new Vector3(Input.mousePosition.x, Input.mousePosition.y, offsetZ);

            // Get TargetPosition
            Vector3 targetPosition = Camera.main.ScreenToWorldPoint(objectPoz);

            // Set new object position
            dragableObject.transform.position = targetPosition;
        }
        catch
        {
        }

    }
    private void OnMouseUp()
    {
        StartCoroutine(ResetDragableObject());
    }
    IEnumerator ResetDragableObject()
    {
        while (dragableObject != null && !dragableObject.transform.position.Equals(sourcePosition))
        {
            // MoveTowards never overshoots, so the object ends exactly on sourcePosition and the
            // loop stops; each step covers fixedDeltaTime times 120, which is 2.4 units at 0.02.
            dragableObject.transform.position = Vector3.MoveTowards(dragableObject.transform.position, sourcePosition, Time.fixedDeltaTime * positionResetSpeed);
            yield return new WaitForSeconds(0.01f);
        }

        if (isCreateClone)
            Destroy(dragableObject);

        isDragingObject = false;
    }
}
