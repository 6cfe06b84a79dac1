using UnityEngine;

//The wheels go jumping around, when moving too fast.
//This script sets the maximum rotation speed of the wheels to 2, which is fast enough.
public class Gunga : MonoBehaviour
{
    void Awake()
    {
        Rigidbody colBody = gameObject.GetComponent<Rigidbody>();
        // Radians per second: 2 is about 0.32 turns a second. This needs a Rigidbody on this
        // object.
        colBody.maxAngularVelocity = 2;
    }

    void Update()
    {

    }
}
