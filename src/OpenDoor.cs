/*
 * Eases the door each frame toward an open or a closed rotation, chosen by the public open flag,
 * which other code can set.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    [SerializeField]
    private float smooth = 3.0f;
    // Amount in degrees you want to move
    [SerializeField]
    private int DoorOpenAngle = -90;

    public bool open;
    private Vector3 defaultRot;
    private Vector3 openRot;

    // Use this for initialization
    private void Start()
    {
        // The closed pose is the rotation the door has at start, and the open pose adds
        // DoorOpenAngle to its y angle.
        defaultRot = transform.eulerAngles;
        openRot = new Vector3(defaultRot.x, defaultRot.y + DoorOpenAngle, defaultRot.z);
    }

    // Update is called once per frame
    private void Update()
    {
        if (open)
        {
            // Smoothly rotate towards the target point.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(openRot), Time.deltaTime * smooth);
        }
        else if (!open)
        {
            // Smoothly rotate towards the target point.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(defaultRot), Time.deltaTime * smooth);
        }
    }
}
