using UnityEngine;

//this class keeps the chase camera behind and above the car the player drives.
public class ChaseCamera : MonoBehaviour
{
    public float distance = 6f;
    public float height = 2f;

    private Transform carTrans;

    public void ActivateCamera(Transform car)
    {
        carTrans = car;
    }

    void LateUpdate()
    {
        transform.position = carTrans.position - carTrans.forward * distance + Vector3.up * height;
        transform.eulerAngles = new Vector3(0, carTrans.eulerAngles.y, 0);
    }
}
