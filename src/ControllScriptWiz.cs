/*
 * A component with no behaviour; both Unity callbacks are empty.
 */
using UnityEngine;

public class ControllScriptWiz : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
