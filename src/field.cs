/*
 * Counts P1-tagged colliders entering this trigger in a static total shared by every field
 * instance, and ignores other tags.
 */
using System;
using UnityEngine;

[Serializable]
public class field : MonoBehaviour
{
    [NonSerialized]
    public static int P1;
    
    public void Start()
    {
    }
    
    public void Update()
    {
    }
    
    public virtual void OnTriggerEnter(Collider otherObj)
    {
        if (otherObj.tag == "P1")
        {
            @field.P1++;
        }
    }
}
