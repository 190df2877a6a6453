/*
 * Shows or hides the keypad canvas by switching its Canvas component on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasInteract : MonoBehaviour
{
    [SerializeField]
    private Canvas keyPadCanvas;

    // キャンバスを表示する関数
    public void CanvasOn()
    {
        keyPadCanvas.enabled = true;
    }

    // キャンバスを隠す関数
    public void CanvasOff()
    {
        keyPadCanvas.enabled = false;
    }
}
