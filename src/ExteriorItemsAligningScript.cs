/*
 * Sets the local position, rotation and scale of named children from the myChild list, after
 * trimming spaces from every direct child's name so that names match.
 */
using System;
using UnityEngine;

/// <summary>
/// Code is Just for Aligning Script of Map After MAp Shifted up in Exterior Creation Time;
/// </summary>
public class ExteriorItemsAligningScript : MonoBehaviour
{
    public ExteriorItemsChild[] myChild;

    public void OnAlignmentChild()
    {

        foreach (Transform item in this.transform)
        {
            string names = item.name;
            item.name = names.Trim();
        }

        Transform Tempchild;
        int maxChild = myChild.Length;
        for (int i = 0; i < maxChild; i++)
        {
            print("childNames [" + i + "] " + myChild[i]);
            string childsName = myChild[i].childNames.Trim();

            // Transform.Find with a plain name searches direct children only; a name with one
            // trailing space is tried as a fallback.
            if (this.transform.Find(childsName))
            {
                Tempchild = this.transform.Find(childsName).transform;
                Tempchild.transform.localPosition = myChild[i].childPos;
                Tempchild.transform.localScale = myChild[i].chilScale;
                Tempchild.transform.localRotation = Quaternion.Euler(myChild[i].chilRot);
            }
            else if (this.transform.Find(childsName + " "))
            {
                Tempchild = this.transform.Find(childsName + " ").transform;
                Tempchild.transform.localPosition = myChild[i].childPos;
                Tempchild.transform.localScale = myChild[i].chilScale;
                Tempchild.transform.localRotation = Quaternion.Euler(myChild[i].chilRot);
            }

        }
    }
}


[Serializable]
public class ExteriorItemsChild
{
    public string childNames;  
    public Vector3 childPos;
    public Vector3 chilRot;
    /// <summary>
    /// Defaults to one so entries without a set scale keep their normal size.
    /// </summary>
    public Vector3 chilScale = Vector3.one;
}
